/*
 * Contract for collecting errors, each with an optional causing exception, and reading them back
 * one at a time, all together or as one joined message string.
 */
using System;
using System.Collections.Generic;

namespace BraneDex.Lib.Errors
{
    public interface IErrors
    {
        bool HasErrors { get; }

        IEnumerable<Error> All { get; }

        void AddError(string message, Exception cause = null);

        Error GetFirstError();

        Error GetLastError();

        IEnumerable<string> GetAllErrorMessages();

        string GetAllErrorMessagesString(string joiningString = ", ");
    }
}
