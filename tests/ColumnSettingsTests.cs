/*
 * Tests that the column settings and the configuration values persist. One test saves a changed
 * watch list, loads it into a second OidManager and checks names, order numbers, width, OID count
 * and watch flag, then puts the shipped list back. Another checks that GetValue returns the given
 * default for a missing key, a missing section or text that cannot be read as the default's type.
 * A theory checks IsValidOids against single OIDs and comma lists. Each test that changes shared
 * settings undoes the change in a finally block, whether its asserts pass or fail.
 */
extern alias Cobramon;
using System.Collections.Generic;
using System.Linq;
using Cobramon::CalriLix.Cobramon;
using Xunit;

namespace CalriLix.Tests
{
    public class ColumnSettingsTests
    {
        [Fact]
        public void WatchListSurvivesSaveAndInit()
        {
            OidManager manager = new OidManager();
            manager.Init();
            // The shipped watch list is expected to hold these four columns in this order, with
            // the first one 120 wide.
            Assert.Equal(new[] { "sysName", "sysUpTime", "HW Type", "Error Flags" }, manager.WatchColumns.Select(c => c.Name));
            Assert.Equal(120, manager.WatchColumns[0].Width);
            // A copy taken before any change, because the finally block empties WatchColumns and
            // refills it from this list.
            List<Column> shipped = manager.WatchColumns.ToList();
            Column before = manager.GetByName("sysUpTime");
            Column added = manager.GetByName("Tx Bundles");
            // This keeps Tx Bundles' own width so that the finally block can undo the 77 set
            // below.
            int width = added.Width;
            try
            {
                manager.RemoveColumnFromWatch(before);
                manager.AddColumnToWatch(added);
                added.Width = 77;
                manager.Save();

                // A second manager that loads the saved settings shows what Save wrote, not what
                // the first manager holds in memory.
                OidManager fresh = new OidManager();
                fresh.Init();
                Assert.Equal(manager.WatchColumns.Select(c => c.Name), fresh.WatchColumns.Select(c => c.Name));
                // One column left and one joined a list of four, and the order numbers are still
                // expected to run 0 to 3 with no gap.
                Assert.Equal(new[] { 0, 1, 2, 3 }, fresh.WatchColumns.Select(c => c.Order));
                Assert.Equal(77, fresh.GetByName("Tx Bundles").Width);
                Assert.Equal(2, fresh.GetByName("Tx Bundles").Oids.Count);
                Assert.False(fresh.GetByName("sysUpTime").IsWatching);
            }
            finally
            {
                added.Width = width;
                // ToList walks a copy, so removing columns does not change the collection being
                // walked. Adding the shipped columns in their old order then rebuilds the list,
                // and Save stores it for the tests that share these settings.
                manager.WatchColumns.ToList().ForEach(manager.RemoveColumnFromWatch);
                shipped.ForEach(manager.AddColumnToWatch);
                manager.Save();
            }
        }

        [Fact]
        public void SettingsFallBackToTheDefault()
        {
            // A missing key and a missing section both give back the default, with the default's
            // type.
            Assert.Equal(7, CalriLixConfiguration.GetValue("CommonSetting", "No Such Key", 7));
            Assert.Equal("x", CalriLixConfiguration.GetValue("No Such Section", "Key", "x"));
            // The text "abc" cannot be read as an int, so the default 9 is expected. The text "12"
            // is then read as 12.
            CalriLixConfiguration.SetValue("CommonSetting", "Test Number", "abc");
            try
            {
                Assert.Equal(9, CalriLixConfiguration.GetValue("CommonSetting", "Test Number", 9));
                CalriLixConfiguration.SetValue("CommonSetting", "Test Number", "12");
                Assert.Equal(12, CalriLixConfiguration.GetValue("CommonSetting", "Test Number", 9));
            }
            finally
            {
                // The key is removed, not reset, so CommonSetting holds no Test Number after the
                // test.
                CalriLixConfiguration.Section.CommonSetting.Remove("Test Number");
            }
        }

        /// <summary>
        /// An OID passes, and so does a comma list with a space after the comma. A trailing comma
        /// fails, as do a letter arc, a leading dot, a space inside an OID and text with no dots.
        /// </summary>
        [Theory]
        [InlineData("1.3.6.1.2.1.1.5.0", true)]
        [InlineData("1.3.6.1.2.1.1.5.0, 1.3.6.1.2.1.1.6.0", true)]
        [InlineData("1.3.6.1.2.1.1.5.0,", false)]
        [InlineData("1.3.a.1", false)]
        [InlineData(".1.3", false)]
        [InlineData("1.3.6.1.2.1.1 6.0", false)]
        [InlineData("1x2", false)]
        public void OidListsAreChecked(string oids, bool valid)
        {
            Assert.Equal(valid, OidManager.IsValidOids(oids));
        }
    }
}
