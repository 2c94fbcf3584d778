/*
 * Reads the ProgramFiles and ProgramData environment variables on every access, so changes made at
 * runtime take effect.
 */
using System;

namespace Utilities
{
    public static class ProgramFolders
    {
        public static string ProgramFiles => Environment.GetEnvironmentVariable("ProgramFiles");

        public static string CommonApplicationData => Environment.GetEnvironmentVariable("ProgramData");
    }
}
