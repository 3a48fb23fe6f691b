/*
 * Carries no message or data; callers distinguish it by type alone.
 */
using System;

namespace Syletix.Claims.Core.Infrastructure.Services.Exceptions
{
    public class NoInternetConnectionException : Exception
    {
        public NoInternetConnectionException() { }
    }
}
