// Runs device stand-ins as a program, for a person trying the monitor by hand.
using System;
using System.Collections.Generic;
using System.Threading;
using CalriLix.Stubs.Device;

namespace CalriLix.Stubs
{
    static class Program
    {
        /// <summary>
        /// CalriLix.Stubs.exe address... [--adapter address]: one device on each address until
        /// Enter or Ctrl+C.
        /// </summary>
        static int Main(string[] args)
        {
            List<string> addresses = new List<string>();
            string adapter = "127.0.0.1";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--adapter" && i + 1 < args.Length)
                    adapter = args[++i];
                else
                    addresses.Add(args[i]);
            }
            if (addresses.Count == 0)
            {
                Console.Error.WriteLine("usage: CalriLix.Stubs.exe address... [--adapter address]  (e.g. 127.0.0.2 127.0.0.3)");
                return 1;
            }
            List<DeviceStandIn> devices = new List<DeviceStandIn>();
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            try
            {
                foreach (string address in addresses)
                {
                    DeviceStandIn device = new DeviceStandIn(address, adapter);
                    devices.Add(device);
                    device.Start();
                    Console.WriteLine("device {0}  MAC {1}  name {2}  announcing to {3}", device.Address, device.Mac, device.Name, adapter);
                }
                Console.WriteLine("Enter or Ctrl+C stops.");
                new Thread(() => { if (Console.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
                stop.WaitOne();
                return 0;
            }
            finally
            {
                devices.ForEach(d => d.Dispose());
            }
        }
    }
}
