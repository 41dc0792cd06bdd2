/*
 * An exception with no message or data; its type alone signals the failure.
 */
using System;

namespace Calculator2.Infrastructure
{
    public class ApiConnectionFailureException : Exception
    {
        public ApiConnectionFailureException()
        {
        }
    }
}
