using System;
using System.Configuration;
using System.Net;
using System.Threading;

namespace Privobex.Agents
{
    /// <summary>
    /// Starts the agent with the settings in Privobex.Agent.exe.config and runs until Ctrl+C or the process is stopped.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var address = IPAddress.Parse(ConfigurationManager.AppSettings["ListenAddress"] ?? "127.0.0.1");
            using (var stop = new ManualResetEventSlim())
            using (var listener = new AgentListener(address))
            {
                Console.CancelKeyPress += (s, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };

                listener.Start();
                Console.WriteLine("Agent listening on " + listener.EndPoint);
                stop.Wait();
            }
        }
    }
}
