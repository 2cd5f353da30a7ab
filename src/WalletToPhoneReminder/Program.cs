using System.ServiceProcess;

namespace WalletToPhoneReminder
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new WalletToPhoneReminder()
            };
            // Run blocks and hands control to the Service Control Manager, so this process must be
            // started as a service.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
