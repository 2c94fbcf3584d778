/*
 * Runs one update cycle per timer tick. It first deletes leftover .msi files, then launches
 * InstallationProcess.exe once for each configured product and finally once for the updater
 * itself. A mutex held by the running cycle makes overlapping ticks skip their cycle. Failures are
 * caught and logged per package, so one bad package does not stop the rest.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Utilities;
using Process = Utilities.Process;

namespace SoftwareUpdater
{
    class UpdateProcess
    {
        private readonly Log log = new Log();
        private readonly Config config = new Config();
        private readonly Mutex mutex = new Mutex();

        public void Run(object state)
        {
            try
            {
                // A zero timeout makes an overlapping tick return at once instead of queuing
                // behind the cycle that is still running.
                if (!mutex.WaitOne(0))
                    return;
               

                RemoveOldPackages();

                config.GetProducts().ForEach(p =>
                {
                    UpdatePackage(p);
                });

                // The updater's own package is updated last, after every configured product,
                // always on its production branch.
                UpdatePackage(new Package("ElvavanSoftwareUpdater", "production"));

                mutex.ReleaseMutex();
            }
            catch (Exception e)
            {
                log.Info("Service could not complete its update cyclus due to the following error: {}.", e.Message);
                log.Error(e);

                mutex.ReleaseMutex();
            }
            
        }

        private void UpdatePackage(Package product)
        {
            try
            {
                TryUpdatePackage(product);
            }
            catch (ProcessException e)
            {
                // -1073741510 is the signed 32-bit form of 0xC000013A, the code the handler method
                // is named after.
                if (e.ExitCode == -1073741510)
                {
                    Handle0xc000013a();
                }
                else
                {
                    log.Error(e);
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        private void TryUpdatePackage(Package package)
        {
            CreateBuildProcess(package).Run();
        }

        private Process CreateBuildProcess(Package package)
        {
            return Process.CreateNew()
                .ExecuteCommand(Path.Combine(ProgramFolders.ProgramFiles, "InstallationProcess.exe"))
                .WithArguments($"-p \"{package.Name}\" -b \"{package.Branch}\"")
                .Build();
        }

        private void RemoveOldPackages()
        {
            try
            {
                // Only top-level .msi files are matched, and the first delete that throws ends the
                // loop, with its error ignored.
                new DirectoryInfo(ProgramFolders.CommonApplicationData).EnumerateFiles("*.msi").ToList().ForEach(f => f.Delete());
            }
            catch (Exception)
            {
            }
            
        }

        private void Handle0xc000013a()
        {
            // Schedules a one-off deletion of the log files matching this wildcard pattern, 30
            // seconds from now.
            new DeleteFileSheduledTask().SheduleDelete(Path.Combine(ProgramFolders.CommonApplicationData,"ElvavanSoftwareUpdater*msiexec.log") , TimeSpan.FromSeconds(30));
        }
    }
}
