using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using CalriLix.Stubs.Device;
using Xunit;

namespace CalriLix.Tests
{
    public unsafe class SnmpRequestTests : IDisposable
    {
        const string P = "1.3.6.1.4.1.2680.1";
        readonly DeviceStandIn device = new DeviceStandIn("127.0.0.2");

        public SnmpRequestTests()
        {
            device.Start();
        }

        public void Dispose()
        {
            device.Dispose();
        }

        /// <summary>
        /// Allocates the native handle and constructs it for the given address; the caller owns it
        /// and must free it with DeleteSnmpHandle.
        /// </summary>
        static SnmpHandle* Open(string address)
        {
            SnmpHandle* h = (SnmpHandle*)Module1.@new((ulong)sizeof(SnmpHandle));
            fixed (byte* a = Text(address))
                Module1.ConstructSnmpHandle(h, (sbyte*)a);
            return h;
        }

        /// <summary>
        /// The native functions take C strings, so the terminating zero is appended here; callers
        /// pin the bytes with fixed for the length of the call.
        /// </summary>
        static byte[] Text(string s)
        {
            return Encoding.ASCII.GetBytes(s + "\0");
        }

        [Fact]
        public void ValueIsSetAndReadBack()
        {
            SnmpHandle* h = Open("127.0.0.2");
            try
            {
                uint rate = 1280, read = 0;
                byte[] buffer = new byte[32];
                fixed (byte* oid = Text(P + ".2.1.0"), location = Text("1.3.6.1.2.1.1.6.0"), text = Text("Rack 7"), b = buffer)
                {
                    Assert.Equal(0, Module1.SetValue(h, (sbyte*)oid, 2, (sbyte*)&rate));
                    Assert.Equal(0, Module1.GetValue(h, (sbyte*)oid, 2, &read));
                    Assert.Equal(0, Module1.SetValue(h, (sbyte*)location, 4, (sbyte*)text));
                    // For text the buffer length goes along with the pointer, while an integer is
                    // written through a uint pointer with no length.
                    Assert.Equal(0, Module1.GetValue(h, (sbyte*)location, 4, (sbyte*)b, buffer.Length));
                }
                Assert.Equal(1280u, read);
                // Seven bytes are compared, so the zero copied after the six characters is checked
                // as well.
                Assert.Equal("Rack 7\0", Encoding.ASCII.GetString(buffer, 0, 7));
            }
            finally
            {
                Module1.DeleteSnmpHandle(h, 1u);
            }
        }

        [Fact]
        public void SeveralValuesComeInOneRequest()
        {
            SnmpHandle* h = Open("127.0.0.2");
            try
            {
                uint tx = 0, mask = 0, hw = 0;
                byte[] name = new byte[8], mac = new byte[8];
                fixed (byte* o1 = Text(P + ".2.2.0"), o2 = Text("1.3.6.1.2.1.1.5.0"), o3 = Text(P + ".2.5.0"), o4 = Text(P + ".2.10.0"), o5 = Text(P + ".1.1.10.0"), n = name, m = mac)
                {
                    Assert.Equal(0, Module1.AddGetValue(h, (sbyte*)o1, 2, &tx));
                    Assert.Equal(0, Module1.AddGetValue(h, (sbyte*)o2, 4, (sbyte*)n, name.Length));
                    Assert.Equal(0, Module1.AddGetValue(h, (sbyte*)o3, 4, (sbyte*)m, mac.Length));
                    Assert.Equal(0, Module1.AddGetValue(h, (sbyte*)o4, 64, &mask));
                    Assert.Equal(0, Module1.GetValue(h, (sbyte*)o5, 2, &hw));
                }
                Assert.Equal(4u, tx);
                // The eight-byte buffer gets seven characters and a terminating zero, so a text
                // longer than the buffer is cut to fit it.
                Assert.Equal("CalriLi\0", Encoding.ASCII.GetString(name));
                // Only the first seven of the eight bytes are compared.
                Assert.Equal(new byte[] { 0, 0x50, 0xC2, 0, 0, 2, 0 }, mac.Take(7));
                Assert.Equal(0x00FFFFFFu, mask);
                Assert.Equal((uint)device.HardwareType, hw);
            }
            finally
            {
                Module1.DeleteSnmpHandle(h, 1u);
            }
        }

        /// <summary>
        /// Each row gives an OID, a syntax, a write community and the code the device refuses the
        /// write with; only the second row uses a different community. SetValue returns that code
        /// as its own result, so the caller sees the device's error rather than a general failure.
        /// </summary>
        [Theory]
        [InlineData(P + ".2.2.0", 2, "Private", 17)]
        [InlineData(P + ".2.1.0", 2, "Nobody", 16)]
        [InlineData("1.3.6.1.2.1.1.6.0", 2, "Private", 7)]
        [InlineData(P + ".2.99.0", 2, "Private", 11)]
        public void RefusedWritesGiveTheDevicesError(string oid, int syntax, string community, int error)
        {
            SnmpHandle* h = Open("127.0.0.2");
            try
            {
                uint value = 5;
                fixed (byte* o = Text(oid), w = Text(community))
                {
                    // The write community is kept on the handle and used by the sets made through
                    // it afterwards.
                    Module1.SetHandleWriteCommunity(h, (sbyte*)w);
                    Assert.Equal(error, Module1.SetValue(h, (sbyte*)o, syntax, (sbyte*)&value));
                }
            }
            finally
            {
                Module1.DeleteSnmpHandle(h, 1u);
            }
        }

        [Fact]
        public void UnknownValueFailsTheGetButTheOthersAreWritten()
        {
            SnmpHandle* h = Open("127.0.0.2");
            try
            {
                uint rate = 0, none = 7;
                fixed (byte* o1 = Text(P + ".2.1.0"), o2 = Text(P + ".3.1.1.2.9"))
                {
                    Assert.Equal(0, Module1.AddGetValue(h, (sbyte*)o1, 2, &rate));
                    // The request fails as a whole because one value is unknown, yet the queued
                    // known value is still filled in with 1024, and the unknown value's
                    // destination keeps its 7.
                    Assert.Equal(2, Module1.GetValue(h, (sbyte*)o2, 2, &none));
                }
                Assert.Equal(1024u, rate);
                Assert.Equal(7u, none);
            }
            finally
            {
                Module1.DeleteSnmpHandle(h, 1u);
            }
        }

        [Fact]
        public void NoDeviceFailsAfterItsRetries()
        {
            SnmpHandle* h = Open("127.0.0.9");
            try
            {
                uint value = 0;
                Module1.SetHandleTimeout(h, 100);
                Module1.SetHandleRetries(h, 3);
                Stopwatch waited = Stopwatch.StartNew();
                fixed (byte* o = Text(P + ".2.1.0"))
                    Assert.Equal(-5, Module1.GetValue(h, (sbyte*)o, 2, &value));
                // One try plus three retries at 100 ms each takes at least 400 ms; the lower bound
                // of 390 leaves room for timer slack, and the upper bound catches a wait that does
                // not end.
                Assert.InRange(waited.ElapsedMilliseconds, 390, 3000);
            }
            finally
            {
                Module1.DeleteSnmpHandle(h, 1u);
            }
        }
    }
}
