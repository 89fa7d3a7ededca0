extern alias Cobramon;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using CalriLix.Stubs.Device;
using CalriLix.Stubs.Snmp;
using Cobramon::CalriLix.Cobramon;
using Xunit;

namespace CalriLix.Tests
{
    public class PollerTests : IDisposable
    {
        const string Ip = "127.0.0.40", NoDevice = "127.0.0.49", P = "1.3.6.1.4.1.2680.1";
        const string UpTime = "1.3.6.1.2.1.1.3.0", Errors = P + ".1.3.4.0", HwType = P + ".1.1.10.0";
        static readonly string[] Keys = { "Poll Rate", "Timeout", "Retry Count", "Number Of Threads" };
        /// <summary>
        /// Field initializers run before the constructor body, so these are the values from before
        /// the test. A null marks a key that was absent.
        /// </summary>
        readonly string[] shipped = Keys.Select(k => CalriLixConfiguration.GetValue("Poller", k, (string)null)).ToArray();
        readonly DeviceStandIn device = new DeviceStandIn(Ip);
        readonly PollerManager pm = new PollerManager();

        public PollerTests()
        {
            device.Start();
            // The period is set on the poller before Init. The 400 ms minimum in Changes spans two
            // such periods.
            pm.Poller.poll_period = 200;
            // The values follow the order of Keys: poll rate 7, timeout 300, retry count 0 and two
            // threads. The first test expects Init to apply them.
            string[] settings = { "7", "300", "0", "2" };
            for (int i = 0; i < Keys.Length; i++)
                CalriLixConfiguration.SetValue("Poller", Keys[i], settings[i]);
            pm.Init();
        }

        public void Dispose()
        {
            // stop joins the worker threads. Dispose then calls stop again, which finds no
            // workers, and clears the watches.
            pm.Poller.stop();
            pm.Poller.Dispose();
            device.Dispose();
            for (int i = 0; i < Keys.Length; i++)
            {
                // A null here means the key was absent before the test, so it is removed rather
                // than written.
                if (shipped[i] == null)
                    CalriLixConfiguration.Section.Poller.Remove(Keys[i]);
                else
                    CalriLixConfiguration.SetValue("Poller", Keys[i], shipped[i]);
            }
        }

        [Fact]
        public void InitAppliesSettingsAndColumnValuesJoin()
        {
            Assert.Equal(new[] { 7, 300, 0, 2 }, new[] { pm.PollerRate, pm.Poller.timeout, pm.Poller.retry_count, pm.Poller.num_threads });
            // Two INTEGER (tag 2) variables are set on the device directly through SnmpClient, not
            // through the poller. GetOidsValue is then expected to join 3 and 5 as "3/5".
            SnmpVariable[] bundles = { new SnmpVariable(P + ".3.1.1.2.1", 2, 3), new SnmpVariable(P + ".3.1.1.2.2", 2, 5) };
            Assert.Equal(0, new SnmpClient(Ip).Set(bundles));
            Assert.Equal("3/5", pm.GetOidsValue(Ip, bundles.Select(b => b.Oid).ToList()));
        }

        [Fact]
        public void HardwareTypeOrMinusOne()
        {
            Assert.Equal(device.HardwareType, pm.GetHWType(Ip));
            // An address with no device is expected to give -1.
            Assert.Equal(-1, pm.GetHWType(NoDevice));
        }

        [Fact]
        public void WatchedOidsChangeUntilTheirWatchEnds()
        {
            // The expected tags are TimeTicks 67 for UpTime, Counter32 65 for Errors and INTEGER 2
            // for HwType.
            pm.AddWatchOids(Ip, new List<string> { UpTime, Errors, HwType });
            Dictionary<string, int> types = Changes(new[] { UpTime, Errors, HwType });
            Assert.Equal(new[] { 67, 65, 2 }, new[] { types[UpTime], types[Errors], types[HwType] });
            // The call with no OIDs spends 400 ms reading changes. The call after it expects
            // Errors to be the only key, with the ended OIDs absent.
            pm.EndWatchOids(Ip, new List<string> { UpTime, HwType });
            Changes(new string[0]);
            Assert.Equal(new[] { Errors }, Changes(new[] { Errors }).Keys);
        }

        // Collects the device's valid changes over two poll periods, or until all the OIDs came.
        Dictionary<string, int> Changes(string[] oids)
        {
            // Each OID keeps the tag of its latest change, or -1 when that value was not valid.
            Dictionary<string, int> seen = new Dictionary<string, int>();
            Stopwatch clock = Stopwatch.StartNew();
            // The loop runs for at least 400 ms, then goes on until every OID in oids has appeared
            // or 3000 ms have passed. With no OIDs, All is true, so it stops at 400 ms.
            while (clock.ElapsedMilliseconds < 400 || (!oids.All(seen.ContainsKey) && clock.ElapsedMilliseconds < 3000))
            {
                // get_device_changes clears the changed flag of each value it returns, so each
                // call gets only changes polled since the call before.
                var vv = pm.Poller.get_device_changes(Ip);
                for (int i = 0; i < vv.length; i++)
                    seen[vv[i].name] = vv[i].valid ? vv[i].type : -1;
                Thread.Sleep(50);
            }
            return seen;
        }
    }
}
