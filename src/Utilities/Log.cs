/*
 * Appends timestamped lines to SoftwareUpdater.log in the ProgramData folder. Info fills each "{}"
 * in its message with the next argument, and Error writes the exception's full ToString text. A
 * static lock serializes appends across all Log instances and threads.
 */
using System;
using System.IO;

namespace Utilities
{
    public class Log
    {
        // Every Log writes to the one file, from any thread.
        private static readonly object sync = new object();

        public void Info(string message, params object[] args)
        {
            int at = 0;
            foreach (object arg in args)
            {
                at = message.IndexOf("{}", at);
                if (at < 0)
                    break;
                string text = Convert.ToString(arg);
                message = message.Remove(at, 2).Insert(at, text);
                // Skipping past the inserted text keeps an argument that contains "{}" from being
                // filled in turn, so Info("{} of {}", 2, 5) gives "2 of 5".
                at += text.Length;
            }
            Write("INFO", message);
        }

        public void Error(Exception e)
        {
            Write("ERROR", e.ToString());
        }

        private void Write(string level, string message)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + " " + message + Environment.NewLine;
            lock (sync)
            {
                File.AppendAllText(Path.Combine(ProgramFolders.CommonApplicationData, "SoftwareUpdater.log"), line);
            }
        }
    }
}
