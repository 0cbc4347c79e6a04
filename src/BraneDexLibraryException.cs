using System;

namespace BraneDex.Lib
{
    /// <summary>
    /// Base exceptions class
    /// </summary>
    public class BraneDexLibraryException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BraneDexLibraryException"/> class.
        /// </summary>
        public BraneDexLibraryException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BraneDexLibraryException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public BraneDexLibraryException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BraneDexLibraryException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public BraneDexLibraryException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
