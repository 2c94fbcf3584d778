/*
 * Each test points ProgramData at a fresh temp folder and ProgramFiles at a stubs folder. It then
 * drives UpdateProcess or Service and checks the log and installed.txt in that folder.
 */
using System;
using System.IO;
using System.Threading;
using SoftwareUpdater;
using Xunit;

namespace Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// Each test instance gets its own random folder, because xUnit constructs the class anew
        /// for each test.
        /// </summary>
        private readonly string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public UpdateTests()
        {
            Directory.CreateDirectory(data);
            // These variables are process-wide, and ProgramFolders reads them on each access, so
            // Config and Log resolve their files into this test's folder.
            Environment.SetEnvironmentVariable("ProgramData", data);
            Environment.SetEnvironmentVariable("ProgramFiles", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs")));
        }

        [Fact]
        public void CycleRemovesOldPackagesAndInstallsEachProductThenItself()
        {
            File.WriteAllText(Path.Combine(data, "Products.txt"), "ExampleProduct;production\nMissingProduct;production\n");
            File.WriteAllText(Path.Combine(data, "old.msi"), "");

            // The cycle is expected to delete old.msi and install ExampleProduct, then the updater
            // itself. MissingProduct's exit code 1 is logged as an error and does not stop the
            // cycle.
            new UpdateProcess().Run(null);

            Assert.False(File.Exists(Path.Combine(data, "old.msi")));
            Assert.Equal(new[] { "ExampleProduct production", "ElvavanSoftwareUpdater production" }, File.ReadAllLines(Path.Combine(data, "installed.txt")));
            string log = File.ReadAllText(Path.Combine(data, "SoftwareUpdater.log"));
            Assert.Contains("ERROR Utilities.ProcessException: ", log);
            Assert.Contains("\"MissingProduct\" -b \"production\" exited with code 1.", log);
        }

        [Fact]
        public void FailedCycleIsLoggedAndReleasesTheNextOne()
        {
            UpdateProcess process = new UpdateProcess();

            // No Products.txt exists yet, so this cycle fails and logs the missing file.
            process.Run(null);
            File.WriteAllText(Path.Combine(data, "Products.txt"), "");
            // The second cycle runs on another thread. If installed.txt holds the updater
            // afterwards, the failed cycle did not keep that thread from running.
            Thread other = new Thread(() => process.Run(null));
            other.Start();
            other.Join();

            Assert.Contains("INFO Service could not complete its update cyclus due to the following error: Could not find file", File.ReadAllText(Path.Combine(data, "SoftwareUpdater.log")));
            Assert.Equal(new[] { "ElvavanSoftwareUpdater production" }, File.ReadAllLines(Path.Combine(data, "installed.txt")));
        }

        [Fact]
        public void ServiceLogsStartAndStop()
        {
            TestService service = new TestService();

            service.Start();
            service.Stop();

            // Substring(25) drops the 19-character timestamp, a space, "INFO" and another space.
            Assert.Equal(new[] { "Starting service...", "Service started!", "Stopping service...", "Stopped service!" }, Array.ConvertAll(File.ReadAllLines(Path.Combine(data, "SoftwareUpdater.log")), l => l.Substring(25)));
        }

        /// <summary>
        /// Exposes the protected OnStart and OnStop to the test, and new hides the inherited Stop.
        /// </summary>
        private class TestService : Service
        {
            public void Start()
            {
                OnStart(new string[0]);
            }

            public new void Stop()
            {
                OnStop();
            }
        }
    }
}
