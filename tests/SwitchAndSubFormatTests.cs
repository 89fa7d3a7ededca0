/*
 * Checks two pieces of configuration logic. CobraConfig.IsEnable passes only when the switch value
 * holds every flag of the tested member. Module1.ComputeSubFormat turns a mode rate and a current
 * sub format into a sub format code.
 */
using System;
using CalriLix.ConfigDll;
using Xunit;

namespace CalriLix.Tests
{
    public class SwitchAndSubFormatTests
    {
        [Fact]
        public void SwitchesNeedEveryFlagOfTheMember()
        {
            CobraConfig config = new CobraConfig();
            Assert.True(CobraConfig.IsEnable(config.Switches, UISwitch.UIS_REPORT));
            Assert.False(CobraConfig.IsEnable(config.Switches, UISwitch.EnableSnmp));
            // A combined member fails unless all of its flags are set.
            Assert.False(CobraConfig.IsEnable(config.Switches, UISwitch.EnableConfig | UISwitch.Enable23ms));
            Assert.True(CobraConfig.IsEnable((UISwitch)5, UISwitch.EnableConfig | UISwitch.UIS_ADVANCED));
            // The options dialog stores the flags by name and reads them back with Enum.Parse.
            UISwitch saved = UISwitch.UIS_CONFIG | UISwitch.UIS_SNMP | UISwitch.UIS_23mS;
            Assert.Equal(saved, (UISwitch)Enum.Parse(typeof(UISwitch), saved.ToString()));
        }

        /// <summary>
        /// Each row is a mode rate, the current sub format and the code expected back;
        /// ComputeSubFormat is called with no object.
        /// </summary>
        [Theory]
        [InlineData(1024, 0, 0x00001000)]
        [InlineData(1025, 0, 0x00101000)]
        [InlineData(768, 0x00035000, 0x00030800)]
        [InlineData(1536, 0x00070000, 0x00074000)]
        [InlineData(1793, 0, 0x00108000)]
        [InlineData(769, 0x00010000, 0x00110000)]
        [InlineData(1000, 0x00020000, 0x00020000)]
        public unsafe void SubFormatCodes(int modeRate, int subFormat, int expected)
        {
            Assert.Equal(expected, Module1.ComputeSubFormat(null, modeRate, subFormat));
        }
    }
}
