/*
 * Tests drive the configuration screens' logic through Module1 against a DeviceStandIn on its own
 * loopback address. Each test opens a CCobraSNMP handle, reads or sets values by id and x and y
 * index, and writes them. It then opens a second handle to read back what the device holds. The
 * finally blocks free the handles with DeleteSnmpObject and dispose the device even when an assert
 * fails. A theory checks the code that CheckScreenValue returns for texts at and just past each
 * range edge.
 */
using CalriLix.ConfigDll;
using CalriLix.Stubs.Device;
using Xunit;

namespace CalriLix.Tests
{
    public unsafe class ConfigurationScreenTests
    {
        static CCobraSNMP* Open(string ip)
        {
            // Open returns a raw pointer that the caller must pass to DeleteSnmpObject.
            return Module1.OpenCobraSnmp(ip, new CobraConfig { Timeout = 500, Retries = 1, Delay = 0 });
        }

        /// <summary>
        /// InvalidateValue is called on the same id and index, then GetValue, and the test fails
        /// unless GetValue returns 0. The value starts at -1, which is what comes back if GetValue
        /// returns 0 but writes nothing.
        /// </summary>
        static long Read(CCobraSNMP* s, uint id, uint ix, uint iy)
        {
            long value = -1;
            Module1.InvalidateValue(s, id, 0, ix, iy);
            Assert.Equal(0, Module1.GetValue(s, id, 0, ix, iy, &value));
            return value;
        }

        // The transmitter screen: it reads the transmitter, its validator stores the changes, its
        // flush writes them (bundle, then WriteTxChannels), and a fresh table reads the same choice back.
        [Fact]
        public void TransmitterSettingsReachTheDevice()
        {
            DeviceStandIn device = new DeviceStandIn("127.0.0.20");
            device.Start();
            CCobraSNMP* s = Open("127.0.0.20");
            CCobraSNMP* t = null;
            try
            {
                // Id 13 at index 0,0 is the mode rate: the other test reads 1281 there after
                // WriteModeRate. Here its value feeds SubFormatValue.
                int rate = (int)Read(s, 13, 0, 0);
                for (uint id = 3; id <= 5; id++)
                    Read(s, id, 1, 0);
                // Ids 0 and 1 are read for each channel of transmitter 1, as many as
                // GetTxChannelsPerBundle gives, before any value is set.
                for (uint y = 0; y < Module1.GetTxChannelsPerBundle(s, 1); y++)
                {
                    Read(s, 0, 1, y);
                    Read(s, 1, 1, y);
                }
                Module1.SetValue(s, 2, 4321, 1, 0);
                Module1.SetValue(s, 0, 512, 1, 7);
                Module1.SetValue(s, 1, Module1.SubFormatValue(null, rate, Module1.SubFormatWord(19)), 1, 7);
                // Both writes are expected to return 0. WriteValue sends id 2 of transmitter 1,
                // and WriteTxChannels sends that transmitter's channels.
                Assert.Equal(0, Module1.WriteValue(s, 2, 0, 1, 0));
                Assert.Equal(0, Module1.WriteTxChannels(s, 1, 0));

                t = Open("127.0.0.20");
                // These checks go through t, not s, so they show what the device holds.
                Assert.Equal(4321, Read(t, 2, 1, 0));
                Assert.Equal(512, Read(t, 0, 1, 7));
                // Choice 19 is found when the last argument is 21 but gives -1 when it is 18. The
                // mode rate test finds choices 5 and 0 with 18.
                Assert.Equal(19, Module1.SubFormatChoice(null, rate, (int)Read(t, 1, 1, 7), 21));
                Assert.Equal(-1, Module1.SubFormatChoice(null, rate, (int)Read(t, 1, 1, 7), 18));
            }
            finally
            {
                // Each handle is freed with 1u. The handle t is freed only if its Open was
                // reached.
                Module1.DeleteSnmpObject(s, 1u);
                if (t != null)
                    Module1.DeleteSnmpObject(t, 1u);
                device.Dispose();
            }
        }

        // The advanced screen: a new mode rate moves every transmitter channel's sub format to it.
        [Fact]
        public void ModeRateChangeRewritesEveryTransmitterChannel()
        {
            DeviceStandIn device = new DeviceStandIn("127.0.0.21");
            device.Start();
            CCobraSNMP* s = Open("127.0.0.21");
            CCobraSNMP* t = null;
            try
            {
                // Channel 3 of transmitter 2 gets choice 5 at rate 1024 and is written before the
                // rate changes.
                Module1.SetValue(s, 1, Module1.SubFormatValue(null, 1024, Module1.SubFormatWord(5)), 2, 3);
                Assert.Equal(0, Module1.WriteValue(s, 1, 0, 2, 3));
                // Like the SubFormat calls, WriteModeRate takes null as its first argument. It is
                // expected to return 0.
                Assert.Equal(0, Module1.WriteModeRate(null, s, 1281));

                t = Open("127.0.0.21");
                Assert.Equal(1281, Read(t, 13, 0, 0));
                uint count = Module1.GetTxCount(t);
                Assert.Equal(4u, count);
                for (uint x = 0; x < count; x++)
                    for (uint y = 0; y < Module1.GetTxChannelsPerBundle(t, x); y++)
                        Assert.Equal(x == 2 && y == 3 ? 5 : 0, Module1.SubFormatChoice(null, 1281, (int)Read(t, 1, x, y), 18));
            }
            finally
            {
                Module1.DeleteSnmpObject(s, 1u);
                if (t != null)
                    Module1.DeleteSnmpObject(t, 1u);
                device.Dispose();
            }
        }

        // The ranges the transmitter, receiver and advanced validators check.
        [Theory]
        [InlineData(2u, "65535", 0)]
        [InlineData(10u, "65536", 1)]
        [InlineData(2u, "-1", 1)]
        [InlineData(2u, "12a", 1)]
        [InlineData(0u, "512", 0)]
        [InlineData(8u, "513", 1)]
        [InlineData(20u, "256", 1)]
        [InlineData(33u, "299", 1)]
        [InlineData(35u, "00:50:C2:00:00:02", 0)]
        [InlineData(36u, "00:50:C2:00:00", 1)]
        [InlineData(35u, "00:50:C2:00:00:100", 1)]
        [InlineData(48u, "255.255.255.0", 0)]
        [InlineData(48u, "255.255.0", 1)]
        public void ScreenValuesOutOfRangeAreRefused(uint id, string text, int expected)
        {
            long value;
            // Only the return code is checked; the out value is ignored.
            Assert.Equal(expected, Module1.CheckScreenValue(id, text, out value));
        }
    }
}
