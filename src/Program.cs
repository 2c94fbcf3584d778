/*
 * Entry point that hands a single Service instance to the service control manager, which then
 * calls its start and stop handlers.
 */
using System.ServiceProcess;

namespace SoftwareUpdater
{
    public static class Program
    {
        static void Main()
        {
            ServiceBase[] servicesToRun = new ServiceBase[]
                                              {
                                                  new Service(),
                                              };
            ServiceBase.Run(servicesToRun);
        }
    }
}
