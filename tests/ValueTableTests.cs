using System;
using System.Runtime.InteropServices;
using CalriLix.Stubs.Device;
using Xunit;

namespace CalriLix.Tests
{
    /// <summary>
    /// The device value table on a stand-in device, used as the management dialog uses it; a
    /// second handle plays the device's side.
    /// </summary>
    public unsafe class ValueTableTests : IDisposable
    {
        private readonly DeviceStandIn device = new DeviceStandIn("127.0.0.10");
        private readonly CCobraSNMP* snmp;
        private readonly CCobraSNMP* other;

        public ValueTableTests()
        {
            device.Start();
            snmp = Open("127.0.0.10");
            other = Open("127.0.0.10");
        }

        public void Dispose()
        {
            Module1.DeleteSnmpObject(snmp, 1u);
            Module1.DeleteSnmpObject(other, 1u);
            device.Dispose();
        }

        private static CCobraSNMP* Open(string address)
        {
            CCobraSNMP* c = (CCobraSNMP*)Module1.@new((ulong)sizeof(CCobraSNMP));
            IntPtr a = Marshal.StringToHGlobalAnsi(address);
            Module1.ConstructCobraSnmp(c, (sbyte*)a);
            Marshal.FreeHGlobal(a);
            Module1.SetTimeout(c, 1000);
            Module1.SetRetries(c, 1);
            Module1.SetDelay(c, 1);
            return c;
        }

        private static long Read(CCobraSNMP* c, uint id, uint ix, uint iy = 0)
        {
            long value = -1;
            Assert.Equal(0, Module1.GetValue(c, id, 1, ix, iy, &value));
            return value;
        }

        [Fact]
        public void CountsAndBulkReadOfEveryBundle()
        {
            Assert.Equal(4u, Module1.GetTxCount(snmp));
            Assert.Equal(4u, Module1.GetRxCount(snmp));
            foreach (uint id in new uint[] { 2, 10 })
            {
                Module1.BeginBulkRead(snmp);
                for (uint i = 0; i < 4; i++)
                {
                    Module1.AddBulkValue(snmp, id, 1, i, 0);
                }
                Assert.Equal(0, Module1.EndBulkRead(snmp));
            }
            device.Dispose();
            for (uint i = 0; i < 4; i++)
            {
                long tx = -1, rx = -1;
                Assert.Equal(0, Module1.GetValue(snmp, 2, 0, i, 0, &tx));
                Assert.Equal(0, Module1.GetValue(snmp, 10, 0, i, 0, &rx));
                Assert.Equal(Read(other, 2, i), tx);
            }
        }

        [Fact]
        public void WrittenBundleReachesDeviceAndInvalidateRereadsIt()
        {
            long value = -1;
            Module1.SetValue(snmp, 2, 77, 1, 0);
            Assert.Equal(0, Module1.WriteValue(snmp, 2, 0, 1, 0));
            Assert.Equal(77, Read(other, 2, 1));
            Module1.SetValue(other, 2, 88, 1, 0);
            Assert.Equal(0, Module1.WriteValue(other, 2, 0, 1, 0));
            Assert.Equal(0, Module1.GetValue(snmp, 2, 0, 1, 0, &value));
            Assert.Equal(77, value);
            Module1.InvalidateValue(snmp, 2, 0, 1, 0);
            Assert.Equal(0, Module1.GetValue(snmp, 2, 0, 1, 0, &value));
            Assert.Equal(88, value);
        }

        [Fact]
        public void WriteOfReadOnlyOrUnstoredValueFails()
        {
            Module1.SetValue(snmp, 6, 3, 0, 0);
            Assert.NotEqual(0, Module1.WriteValue(snmp, 6, 0, 0, 0));
            Assert.NotEqual(0, Module1.WriteValue(snmp, 3, 0, 2, 0));
        }

        [Fact]
        public void UpdateAllChannelsWritesEveryTransmitterSubFormat()
        {
            for (uint tx = 0; tx < 4; tx++)
            {
                for (uint ch = 0; ch < 8; ch++)
                {
                    Module1.SetValue(snmp, 1, 0x1000 + tx * 8 + ch, tx, ch);
                }
            }
            Assert.Equal(0, Module1.UpdateAllChannels(null, snmp));
            Module1.BeginBulkRead(other);
            for (uint tx = 0; tx < 4; tx++)
            {
                for (uint ch = 0; ch < 8; ch++)
                {
                    Module1.AddBulkValue(other, 1, 1, tx, ch);
                }
            }
            Assert.Equal(0, Module1.EndBulkRead(other));
            for (uint tx = 0; tx < 4; tx++)
            {
                for (uint ch = 0; ch < 8; ch++)
                {
                    long value = -1;
                    Module1.GetValue(other, 1, 0, tx, ch, &value);
                    Assert.Equal(0x1000 + tx * 8 + ch, value);
                }
            }
        }

        [Theory]
        [InlineData(35u, "00:50:C2:00:12:AB")]
        [InlineData(48u, "255.255.240.0")]
        [InlineData(45u, "Cobra on the bench")]
        [InlineData(33u, "19200")]
        public void TextWrittenReadsBackInItsForm(uint id, string text)
        {
            IntPtr p = Marshal.StringToHGlobalAnsi(text);
            sbyte* buffer = stackalloc sbyte[64];
            try
            {
                Assert.Equal(0, Module1.SetText(snmp, id, (sbyte*)p, 0, 0));
                Assert.Equal(0, Module1.WriteValue(snmp, id, 0, 0, 0));
                Assert.Equal(0, Module1.GetText(other, id, 0, 0, 0, buffer, 64));
                Assert.Equal(text, new string(buffer));
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }
    }
}
