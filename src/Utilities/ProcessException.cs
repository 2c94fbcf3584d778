/*
 * Exception thrown by Process.Run that keeps the failed command's non-zero exit code.
 */
using System;

namespace Utilities
{
    public class ProcessException : Exception
    {
        public ProcessException(string message, int exitCode) : base(message)
        {
            ExitCode = exitCode;
        }

        public int ExitCode { get; }
    }
}
