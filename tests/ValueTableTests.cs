using System;
using System.Text;
using CalriLix.Stubs.Device;
using Xunit;

namespace CalriLix.Tests
{
    /// <summary>
    /// The device value table on a stand-in device, used as the management dialog uses it.
    /// </summary>
    public unsafe class ValueTableTests : IDisposable
    {
        const string P = "1.3.6.1.4.1.2680.1";
        readonly DeviceStandIn device = new DeviceStandIn("127.0.0.10");
        /// <summary>
        /// Allocated in native memory here and constructed in the constructor; DeleteSnmpObject in
        /// Dispose frees it.
        /// </summary>
        readonly CCobraSNMP* snmp = (CCobraSNMP*)Module1.@new((ulong)sizeof(CCobraSNMP));

        public ValueTableTests()
        {
            device.Start();
            fixed (byte* a = Encoding.ASCII.GetBytes("127.0.0.10\0"))
                Module1.ConstructCobraSnmp(snmp, (sbyte*)a);
            Module1.SetTimeout(snmp, 1000);
            Module1.SetRetries(snmp, 1);
            Module1.SetDelay(snmp, 1);
        }

        public void Dispose()
        {
            Module1.DeleteSnmpObject(snmp, 1u);
            device.Dispose();
        }

        /// <summary>
        /// Reads with flag 0, which a cached value answers once one is held; the starting -1 shows
        /// when the output was never written.
        /// </summary>
        long Read(uint id, uint ix, uint iy = 0)
        {
            long value = -1;
            Assert.Equal(0, Module1.GetValue(snmp, id, 0, ix, iy, &value));
            return value;
        }

        [Fact]
        public void CountsAndBulkReadOfEveryBundle()
        {
            Assert.Equal(4u, Module1.GetTxCount(snmp));
            Assert.Equal(4u, Module1.GetRxCount(snmp));
            for (uint i = 0; i < 4; i++)
            {
                // Index i of id 2 reads i + 1 at first, and index i is OID suffix i + 1 on the
                // device.
                Assert.Equal(i + 1, Read(2, i));
                device.SetValue(P + ".3.1.1.2." + (i + 1), 2, (int)(100 + i));
                device.SetValue(P + ".4.1.1.2." + (i + 1), 2, (int)(200 + i));
            }
            foreach (uint id in new uint[] { 2, 10 })
            {
                // These indexes were already cached by the reads above, so the bulk read has to go
                // past the cache for the later asserts to see 100 + i.
                Module1.BeginBulkRead(snmp);
                for (uint i = 0; i < 4; i++)
                    Module1.AddBulkValue(snmp, id, 1, i, 0);
                Assert.Equal(0, Module1.EndBulkRead(snmp));
            }
            // The flag-1 bulk reads went past the cache and filled it: later device values stay unread.
            for (uint i = 0; i < 4; i++)
            {
                device.SetValue(P + ".3.1.1.2." + (i + 1), 2, 0);
                device.SetValue(P + ".4.1.1.2." + (i + 1), 2, 0);
            }
            for (uint i = 0; i < 4; i++)
            {
                Assert.Equal(100 + i, Read(2, i));
                Assert.Equal(200 + i, Read(10, i));
            }
        }

        [Fact]
        public void WrittenBundleReachesDeviceAndInvalidateRereadsIt()
        {
            // Index 1 of id 2 is device row 2; SetValue changes only the local copy until
            // WriteValue sends it.
            Module1.SetValue(snmp, 2, 77, 1, 0);
            Assert.Equal(0, Module1.WriteValue(snmp, 2, 0, 1, 0));
            Assert.Equal(77, device.ReadValue(P + ".3.1.1.2.2").Value);
            device.SetValue(P + ".3.1.1.2.2", 2, 88);
            // The cached 77 still answers after the device changes to 88, until InvalidateValue
            // drops it.
            Assert.Equal(77, Read(2, 1));
            Module1.InvalidateValue(snmp, 2, 0, 1, 0);
            Assert.Equal(88, Read(2, 1));
            // Flag 1 (SetPersistence) leaves the written value invalidated.
            Module1.SetValue(snmp, 15, 1, 0, 0);
            Assert.Equal(0, Module1.WriteValue(snmp, 15, 1, 0, 0));
            device.SetValue(P + ".2.3.0", 2, 0);
            Assert.Equal(0, Read(15, 0));
        }

        [Fact]
        public void WriteOfReadOnlyOrUnstoredValueFails()
        {
            Module1.SetValue(snmp, 6, 3, 0, 0);
            // The write of id 6 is refused, and the device keeps its 8.
            Assert.NotEqual(0, Module1.WriteValue(snmp, 6, 0, 0, 0));
            Assert.Equal(8, device.ReadValue(P + ".3.1.1.6.1").Value);
            // Index 2 of id 3 was never set locally, so there is nothing to write.
            Assert.NotEqual(0, Module1.WriteValue(snmp, 3, 0, 2, 0));
        }

        [Fact]
        public void UpdateAllChannelsWritesEveryTransmitterSubFormat()
        {
            // Each channel gets its own value, such as 0x2015 for transmitter 2 channel 5, so a
            // value landing on the wrong channel is caught.
            for (uint tx = 0; tx < 4; tx++)
                for (uint ch = 0; ch < 8; ch++)
                    Module1.SetValue(snmp, 1, 0x2000 + tx * 8 + ch, tx, ch);
            Assert.Equal(0, Module1.UpdateAllChannels(null, snmp));
            // Transmitter tx, channel ch is device row tx + 1, ch + 1.
            for (int tx = 0; tx < 4; tx++)
                for (int ch = 0; ch < 8; ch++)
                    Assert.Equal(0x2000 + tx * 8 + ch, device.ReadValue(P + ".3.2.1.3." + (tx + 1) + "." + (ch + 1)).Value);
            // A channel of the first transmitter that cannot be written fails the whole walk.
            Module1.InvalidateValue(snmp, 1, 0, 0, 0);
            Assert.NotEqual(0, Module1.UpdateAllChannels(null, snmp));
        }

        [Theory]
        [InlineData(35u, "00:50:C2:00:12:AB")]
        [InlineData(48u, "255.255.240.0")]
        [InlineData(45u, "Cobra on the bench")]
        [InlineData(33u, "19200")]
        public void TextWrittenReadsBackInItsForm(uint id, string text)
        {
            sbyte* buffer = stackalloc sbyte[64];
            fixed (byte* p = Encoding.ASCII.GetBytes(text + "\0"))
                Assert.Equal(0, Module1.SetText(snmp, id, (sbyte*)p, 0, 0));
            Assert.Equal(0, Module1.WriteValue(snmp, id, 0, 0, 0));
            // Invalidating makes GetText read from the device again, so the text is checked after
            // a round trip through the device; new string stops at the first zero in the 64-byte
            // buffer.
            Module1.InvalidateValue(snmp, id, 0, 0, 0);
            Assert.Equal(0, Module1.GetText(snmp, id, 0, 0, 0, buffer, 64));
            Assert.Equal(text, new string(buffer));
        }
    }
}
