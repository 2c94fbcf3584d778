/*
 * Windows service that logs its start and stop and runs UpdateProcess cycles from a thread-pool
 * timer between them.
 */
using System.ServiceProcess;
using System.Threading;
using System.Timers;
using Timer = System.Threading.Timer;
using Utilities;

namespace SoftwareUpdater
{
    public class Service : ServiceBase
    {
        private readonly Log log = new Log();
        private readonly UpdateProcess updateProcess = new UpdateProcess();
        private Timer timer;

        protected override void OnStart(string[] args)
        {
            log.Info("Starting service...");

            // The first cycle runs 10 seconds after start, then one runs every 1000 * 60 = 60,000
            // ms, one minute.
            timer = new Timer(updateProcess.Run, null, 10000, 1000 * 60);

            log.Info("Service started!");
        }

        protected override void OnStop()
        {
            log.Info("Stopping service...");

            // Disposing the timer stops further ticks from being scheduled.
            timer.Dispose();

            log.Info("Stopped service!");
        }
    }
}
