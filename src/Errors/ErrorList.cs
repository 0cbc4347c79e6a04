/*
 * Collects errors in the order they are added, each pairing a message with an optional exception.
 * The caller can check HasErrors, take the first or last entry, or read every message as a list or
 * as one joined string. All hands out the internal list itself, so it shows errors added later,
 * while GetAllErrorMessages makes a separate snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneDex.Lib.Errors
{
    public class ErrorList : IErrors
    {
        private List<Error> errors = new List<Error>();

        /// <summary>
        /// Checks this instance has errors.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has errors; otherwise, <c>false</c>.
        /// </value>
        public bool HasErrors
        {
            get
            {
                return errors.Count > 0;
            }
        }

        /// <summary>
        /// Gets all errors.
        /// </summary>
        /// <value>
        /// All errors.
        /// </value>
        public IEnumerable<Error> All
        {
            get
            {
                // The live list is returned, not a copy, so an enumeration in progress fails if
                // AddError is called before it finishes.
                return errors;
            }
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        public void AddError(String message, Exception exception = null)
        {
            // The exception defaults to null, so message-only errors are allowed, and the message
            // itself is stored as given without any check.
            errors.Add(new Error(message, exception));
        }

        /// <summary>
        /// Gets the first error.
        /// </summary>
        /// <returns></returns>
        public Error GetFirstError()
        {
            // Returns null when the list is empty, so callers can skip checking HasErrors first.
            if (errors.Count > 0)
            {
                return errors[0];
            }
            return null;
        }

        /// <summary>
        /// Gets the last error.
        /// </summary>
        /// <returns></returns>
        public Error GetLastError()
        {
            if (errors.Count > 0)
            {
                return errors[errors.Count - 1];
            }
            return null;
        }

        /// <summary>
        /// Gets all error messages.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetAllErrorMessages()
        {
            // The capacity is set to the current count because exactly one message is added per
            // error.
            IList<String> messages = new List<String>(errors.Count);
            foreach (Error e in errors)
            {
                messages.Add(e.Message);
            }
            return messages;
        }


        /// <summary>
        /// Gets all error messages as string.
        /// </summary>
        /// <param name="separator">The separator.</param>
        /// <returns></returns>
        public string GetAllErrorMessagesString(string separator = ", ")
        {
            // Messages are joined in insertion order: "a" and "b" give "a, b", and an empty list
            // gives an empty string.
            return String.Join(separator, GetAllErrorMessages().ToArray());
        }
    }
}
