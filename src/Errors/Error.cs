/*
 * An error entry as stored by ErrorList: a message and the exception that caused it, if there was
 * one. Both values are set by the constructor. Because the setters are protected, only this class
 * and its subclasses can change them later.
 */
using System;

namespace BraneDex.Lib.Errors
{
    /// <summary>
    /// Contains information about errors
    /// </summary>
    public class Error
    {
        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message { get; protected set; }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        /// <value>
        /// The exception.
        /// </value>
        public Exception Exception { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Error"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public Error(string message, Exception exception)
        {
            Message = message;
            Exception = exception;
        }
    }
}
