using System;
using System.Collections.Generic;
using System.IO;
using CalriLix.ConfigDll;
using CalriLix.Stubs.Device;
using CalriLix.Stubs.Snmp;
using Xunit;

namespace CalriLix.Tests
{
    // The reports ReportAllDialog's write thread writes, through Module1.WriteReports.
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own empty folder, which
        /// Dispose deletes with its contents.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "CalriLixReports" + Guid.NewGuid().ToString("N"));
        private readonly List<string> posted = new List<string>();

        public ReportTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Returns what Module1.WriteReports returns, the number of reports written: 2 for two
        /// answering devices, 1 when one of two addresses is silent, 0 when the report is stopped.
        /// With no retries and a 200 ms timeout, a silent address costs a single short wait.
        /// </summary>
        private unsafe int WriteReports(Action<IntPtr> onStatus, params string[] ips)
        {
            CobraConfig config = new CobraConfig { Timeout = 200, Retries = 0, Delay = 0 };
            config.deviceIPs.AddRange(ips);
            // The report lives in native memory made by Module1.@new and ConstructReport and must
            // be released with Module1.delete, which the finally does even when the write throws.
            CG_Report* report = Module1.ConstructReport((CG_Report*)Module1.@new((ulong)sizeof(CG_Report)), null);
            try
            {
                // Each status line is recorded before onStatus runs, so in posted it comes ahead
                // of any stop the callback issues on the report pointer.
                return Module1.WriteReports(report, config, config.deviceIPs, dir, s => { posted.Add(s); onStatus?.Invoke((IntPtr)report); });
            }
            finally
            {
                Module1.delete(report);
            }
        }

        private static void SetTxBundle(DeviceStandIn device, int bundle)
        {
            SnmpVariable v = new SnmpVariable("1.3.6.1.4.1.2680.1.3.1.1.2.1", 2, bundle);
            Assert.Equal(0, new SnmpClient(device.Address).Set(new[] { v }));
        }

        private string ReportOf(DeviceStandIn device)
        {
            return File.ReadAllText(Path.Combine(dir, Module1.ReportFileName(device.Mac)));
        }

        [Fact]
        public void EachDeviceGetsItsOwnReport()
        {
            using (DeviceStandIn a = new DeviceStandIn("127.0.0.30"))
            using (DeviceStandIn b = new DeviceStandIn("127.0.0.31"))
            {
                a.Start();
                b.Start();
                SetTxBundle(a, 4301);
                SetTxBundle(b, 4302);
                Assert.Equal(2, WriteReports(null, a.Address, b.Address));
                // Six status lines for each device, twelve for the two.
                Assert.Equal(12, posted.Count);
                foreach (DeviceStandIn device in new[] { a, b })
                {
                    string text = ReportOf(device);
                    Assert.Contains("MacAddress = " + device.Mac, text);
                    Assert.Contains("Name = " + device.Name, text);
                    Assert.Contains("TxBundle = " + (device == a ? 4301 : 4302), text);
                    // Every channel of the four receivers, eight channels each
                    Assert.Equal(32, text.Split(new[] { "RxSubMap = " }, StringSplitOptions.None).Length - 1);
                }
            }
        }

        [Fact]
        public unsafe void StoppedReportEndsAfterItsStep()
        {
            using (DeviceStandIn a = new DeviceStandIn("127.0.0.30"))
            {
                a.Start();
                // The callback stops the report at its first status line, so the second step and
                // the second address are never reached and nothing is counted as written.
                Assert.Equal(0, WriteReports(r => Module1.StopReport((CG_Report*)r), a.Address, "127.0.0.39"));
                Assert.Equal(new[] { "127.0.0.30: System settings written", "127.0.0.30: report stopped" }, posted);
                string text = ReportOf(a);
                Assert.Contains("[System settings]", text);
                Assert.DoesNotContain("[Advanced settings]", text);
            }
        }

        [Fact]
        public void SilentAddressDoesNotStopTheNext()
        {
            using (DeviceStandIn a = new DeviceStandIn("127.0.0.30"))
            {
                a.Start();
                // The silent address comes first; its failure is posted and the walk still goes on
                // to the answering device, which gets the only file.
                Assert.Equal(1, WriteReports(null, "127.0.0.39", a.Address));
                Assert.Equal("127.0.0.39: no answer, no report written", posted[0]);
                Assert.Contains("[Receiver channel maps]", ReportOf(a));
                Assert.Single(Directory.GetFiles(dir));
            }
        }
    }
}
