/*
 * Carries no message or data; only its type signals the condition.
 */
using System;

namespace Syletix.Claims.Core.Infrastructure.Services.Exceptions
{
    public class InvalidGrantException : Exception
    {
        public InvalidGrantException() { }
    }
}
