/*
 * Builds and runs an external command fluently. CreateNew starts the chain, ExecuteCommand and
 * WithArguments store the path and argument string, and Build returns the same instance. Run must
 * come after ExecuteCommand, since it starts whatever command is stored at that moment.
 */
using System.Diagnostics;

namespace Utilities
{
    public class Process
    {
        private string command;
        private string arguments;

        public static Process CreateNew()
        {
            return new Process();
        }

        public Process ExecuteCommand(string path)
        {
            command = path;
            return this;
        }

        public Process WithArguments(string args)
        {
            arguments = args;
            return this;
        }

        public Process Build()
        {
            return this;
        }

        // Starts the command without a shell and waits for it; a non-zero exit code throws.
        public void Run()
        {
            ProcessStartInfo info = new ProcessStartInfo(command, arguments);
            info.UseShellExecute = false;
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(info))
            {
                // Waiting first is needed because ExitCode can only be read once the process has
                // exited.
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new ProcessException(command + " " + arguments + " exited with code " + process.ExitCode + ".", process.ExitCode);
            }
        }
    }
}
