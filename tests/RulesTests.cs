/*
 * Checks how the version reply sets the range of accepted powers and how readings are decoded, and
 * which durations each cycle offers. Records are built as text lines for Meter.exe with R, and
 * expected powers as list text with F. A power past a limit shows as "LO" or "HI"; one on the
 * limit is shown as a number.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RALNEVAN.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Uses the invariant culture, so the expected text has a point as the decimal separator,
        /// like the list.
        /// </summary>
        private static string F(double power)
        {
            return power.ToString("F2", CultureInfo.InvariantCulture);
        }

        private static string R(string wavelength, double power)
        {
            return wavelength + " " + F(power);
        }

        /// <summary>
        /// The older family's range follows the second version byte; 850 and 1300 nm are held to
        /// the multi-mode minimum, the others to the single-mode one, all to one maximum.
        /// </summary>
        [Theory]
        [InlineData("8C 00", 8, -69, -50)]
        [InlineData("8D 01", 18, -59, -40)]
        [InlineData("8C 02", 26, -49, -30)]
        [InlineData("8D 03", 33, -39, -20)]
        public void Older_version_reply_sets_the_range_of_stored_readings(string version, double max, double minSM, double minMM)
        {
            // With "8C 00", the limits are max 8, single-mode min -69 and multi-mode min -50: 850
            // nm at -50.01 shows "LO", 1300 at -50 shows "-50.00", 1490 at -50.01 passes against
            // -69, and 1625 at 7.63 passes.
            Ui.Connected(new Line(version, R("850", minMM - 0.01), R("1300", minMM), R("850", max + 0.01),
                R("1310", minSM - 0.01), R("1490", minMM - 0.01), R("1550", max + 0.01), R("1625", max - 0.37)), form =>
            {
                form.Press("btn_read");
                Assert.True(Ui.Until(() => form.Rows("lv_data").Count == 39));
                string[] powers = form.Rows("lv_data").Cast<ListViewItem>().Take(7).Select(i => i.Row()[2]).ToArray();
                Assert.Equal(new[] { "LO", F(minMM), "HI", "LO", F(minMM - 0.01), "HI", F(max - 0.37) }, powers);
            });
        }

        /// <summary>
        /// The newer family has one range for every reply and both wavelength groups, and sends
        /// its 1000 stored records and its live readings as floats.
        /// </summary>
        [Fact]
        public void Newer_version_reply_sets_one_range_and_reads_floats()
        {
            // Each extreme value is 0.01 past -79 or 49 in each wavelength group; -52.25 is exact
            // as a float, so it reads back unchanged.
            Ui.Connected(new Line("9C 02", "850 -79.01", "1550 49.01", "1490 -52.25", "1300 49.01", "1310 -79.01"), form =>
            {
                form.Press("btn_read");
                // 1000 records of 5 bytes take longer at the line's speed, so the wait is 40 s.
                Assert.True(Ui.Until(() => form.Rows("lv_data").Count == 1000, 40000));
                string[] stored = form.Rows("lv_data").Cast<ListViewItem>().Select(i => i.Row()[1] + " " + i.Row()[2]).ToArray();
                Assert.Equal(new[] { "850 LO", "1550 HI", "1490 -52.25", "1300 HI", "1310 LO" }, stored.Take(5));
                Assert.All(stored.Skip(5), row => Assert.Equal("---- ----", row));

                form.Get<ComboBox>("cb_delay").SelectedIndex = 0;
                form.Press("btn_start");
                // Live polls decode floats too, and rows follow the records in order.
                Assert.Empty(Ui.Answer(() => Ui.Until(() => form.Rows("lv_rl_data").Count >= 3)));
                string[] rows = form.Rows("lv_rl_data").Cast<ListViewItem>().Select(i => i.Row()[0] + " " + i.Row()[2] + " " + i.Row()[3]).ToArray();
                Assert.Equal(new[] { "1 850 LO", "2 1550 HI", "3 1490 -52.25" }, rows.Take(3));
            });
        }

        [Fact]
        public void Each_cycle_offers_its_own_durations()
        {
            // Double spaces in the day entries are part of the expected item text.
            string[][] durations =
            {
                new[] { "10 m", "30 m", "1 h", "8 h" },
                new[] { "10 m", "30 m", "8 h", "24 h" },
                new[] { "1 h", "24 h", "3  d", "7  d" },
                new[] { "1 h", "24 h", "7  d", "30  d" },
                new[] { "24 h", "7  d", "30  d", "120  d" },
                new[] { "24 h", "7  d", "30  d", "360  d" },
            };
            Ui.Window(form =>
            {
                ComboBox time = form.Get<ComboBox>("cb_time");
                for (int cycle = 0; cycle < durations.Length; cycle++)
                {
                    // Each change of cycle reloads cb_time with its own four durations and selects
                    // the first.
                    form.Get<ComboBox>("cb_delay").SelectedIndex = cycle;
                    Assert.Equal(durations[cycle], time.Items.Cast<string>());
                    Assert.Equal(0, time.SelectedIndex);
                }
            });
        }
    }
}
