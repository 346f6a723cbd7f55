/*
 * Defines an application exception for a user who is already logged on; each constructor chains
 * down to the two-argument base constructor.
 */
using System;

namespace FileStorage
{
    public class UserLoggedOnException : ApplicationException
    {
        /// <summary>
        /// Supplies a default message and no inner exception.
        /// </summary>
        public UserLoggedOnException()
          : this("The user is already logged on to the server", null)
        {
        }

        public UserLoggedOnException(string message)
          : this(message, null)
        {
        }

        public UserLoggedOnException(string message, Exception inner)
          : base(message, inner)
        {
        }
    }
}
