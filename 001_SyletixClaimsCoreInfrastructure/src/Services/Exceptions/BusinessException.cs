/*
 * Carries a message key and an optional payload. Message returns the key itself, and Data,
 * declared anew, hides Exception.Data, so only callers typed as BusinessException see the payload.
 */
using System;

namespace Syletix.Claims.Core.Infrastructure.Services.Exceptions
{
    public class BusinessException : Exception
    {
        private string _messagekey;
        private object _data;

        public BusinessException(string messagekey, object data = null)
        {
            this._messagekey = messagekey;
            this._data = data;
        }

        public override string Message 
        {
            get
            {
                return _messagekey;
            }
        }

        public object Data { get { return _data; } } 
    }
}
