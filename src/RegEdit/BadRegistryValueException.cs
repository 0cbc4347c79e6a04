/*
 * The exception type for a bad registry value, with the three usual constructors: no arguments, a
 * message, or a message and an inner exception. Each one passes its arguments straight on to
 * System.Exception.
 */
using System;

namespace BraneDex.Lib.RegEdit
{
    /// <summary>
    /// This class derives directly from System.Exception, not from BraneDexLibraryException, so a
    /// catch block for BraneDexLibraryException does not catch it.
    /// </summary>
    public class BadRegistryValueException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BadRegistryValueException"/> class.
        /// </summary>
        public BadRegistryValueException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BadRegistryValueException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public BadRegistryValueException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BadRegistryValueException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public BadRegistryValueException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}
