/*
 * Drives Form1 through Ui and Line against Meter.exe answering as an older meter ("8C 01") with
 * the default records file. The upload and live tests save through the save buttons and read the
 * .xls back with NPOI through Sheet and Cells. Other tests cover the backup file, the language
 * menu, the About and Close boxes, and a far end whose replies never fit. The harness runs tests
 * one at a time, because each uses the static Form1.m_SerialPort and the process-wide PNP_ENTITIES
 * variable.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace RALNEVAN.Tests
{
    public class JobTests
    {
        /// <summary>
        /// Text of the message box that either save button is expected to show while its list is
        /// empty.
        /// </summary>
        private const string Empty = "There is no data in the current data list, Please read the data from the device!";

        /// <summary>
        /// Returns the sheet named "Optical Multi Meter", or null if the workbook has none by that
        /// name.
        /// </summary>
        private static ISheet Sheet(string file)
        {
            // The using closes the file, so Line.Dispose can delete the directory that holds it.
            using (FileStream stream = File.OpenRead(file))
            {
                return new HSSFWorkbook(stream).GetSheet("Optical Multi Meter");
            }
        }

        /// <summary>
        /// Reads each cell as text; StringCellValue expects string cells, such as those written
        /// with SetCellValue(string) in ExcelHelper, so "-23.45" compares as text.
        /// </summary>
        private static string[] Cells(IRow row)
        {
            return row.Cells.Select(c => c.StringCellValue).ToArray();
        }

        [Fact]
        public void Save_stored_data_writes_the_list_or_says_it_is_empty()
        {
            // Ui.Connected disposes the line, so the test does not.
            Line line = new Line("8C 01");
            Ui.Connected(line, form =>
            {
                // Enabled by hand, so the click reaches the empty-list check before any upload has
                // enabled the button.
                form.Get<Button>("btn_save").Enabled = true;
                // Answer clicks OK on each box and returns the texts, so exactly one box with the
                // empty message is expected.
                Assert.Equal(new[] { Empty }, Ui.Answer(() => form.Press("btn_save")));

                form.Press("btn_read");
                // The older family's block is padded to 39 records, so 39 rows mean the upload is
                // complete.
                Assert.True(Ui.Until(() => form.Rows("lv_data").Count == 39));
                // The folder box is answered with line.Dir, so the file lands in the directory
                // that Line.Dispose deletes.
                Assert.Equal(new[] { "Data export excel success!" }, Ui.Answer(() => form.Press("btn_save"), DialogResult.OK, line.Dir));
                ISheet sheet = Sheet(Path.Combine(line.Dir, DateTime.Now.ToString("yyyy-MM-dd") + "-Data.xls"));
                Assert.Equal(new[] { "No.", "Wavelength(nm)", "Power(dBm)" }, Cells(sheet.GetRow(0)));
                // Numbering starts at 1; the first record from the default file is 1310 nm at
                // -23.45 dBm.
                Assert.Equal(new[] { "1", "1310", "-23.45" }, Cells(sheet.GetRow(1)));
                // Row 0 is the header, so the 39th record is at row 39; it is a padded record with
                // no reading.
                Assert.Equal(new[] { "39", "----", "----" }, Cells(sheet.GetRow(39)));
            });
        }

        [Fact]
        public void Save_live_data_writes_the_list_or_says_it_is_empty()
        {
            Line line = new Line("8C 01");
            Ui.Connected(line, form =>
            {
                // Selects the first cycle in cb_delay, as every live test does.
                form.Get<ComboBox>("cb_delay").SelectedIndex = 0;
                // The first press starts collection and the second pauses it, leaving lv_rl_data
                // empty for the save check.
                form.Press("btn_start");
                form.Press("btn_start");
                Assert.Equal(new[] { Empty }, Ui.Answer(() => form.Press("btn_data_save")));

                // A third press continues; once two rows are in, collection is paused and 300 ms
                // pass, so no row arrives between the save and the count check.
                form.Press("btn_start");
                Assert.True(Ui.Until(() => form.Rows("lv_rl_data").Count >= 2));
                form.Press("btn_start");
                Ui.Wait(300);
                Assert.Equal(new[] { "Data export excel success!" }, Ui.Answer(() => form.Press("btn_data_save"), DialogResult.OK, line.Dir));
                ISheet sheet = Sheet(Path.Combine(line.Dir, DateTime.Now.ToString("yyyy-MM-dd") + "-RTData.xls"));
                Assert.Equal(new[] { "No.", "System Time", "Wavelength(nm)", "Power(dBm)" }, Cells(sheet.GetRow(0)));
                Assert.Equal(form.Rows("lv_rl_data")[0].Row(), Cells(sheet.GetRow(1)));
                // LastRowNum is the zero-based index of the last row; with the header at row 0,
                // five data rows end at row 5, so it equals the row count.
                Assert.Equal(form.Rows("lv_rl_data").Count, sheet.LastRowNum);
            });
        }

        [Fact]
        public void Backup_keeps_running_after_pause_and_continue_and_writes_RTDataTemp()
        {
            Line line = new Line("8C 01");
            Ui.Connected(line, form =>
            {
                // The backup folder RTDataTemp is expected under the current directory, so the
                // test moves that directory into line.Dir and restores it in finally for later
                // tests.
                string directory = Environment.CurrentDirectory;
                Environment.CurrentDirectory = line.Dir;
                try
                {
                    System.Windows.Forms.Timer backup = form.Get<System.Windows.Forms.Timer>("timer1");
                    form.Get<ComboBox>("cb_delay").SelectedIndex = 0;
                    // Start, pause, continue: the backup timer must still be running after a pause
                    // and a continue.
                    form.Press("btn_start");
                    form.Press("btn_start");
                    form.Press("btn_start");
                    Assert.True(backup.Enabled);

                    Assert.True(Ui.Until(() => form.Rows("lv_rl_data").Count >= 2));
                    // Shortened so a backup is written within the 15 s that Until allows.
                    backup.Interval = 200;
                    string file = Path.Combine(line.Dir, "RTDataTemp", DateTime.Now.ToString("MMdd") + ".xls");
                    Assert.True(Ui.Until(() => File.Exists(file)));
                    // Gives the backup time to finish writing before the file is opened.
                    Ui.Wait(300);
                    Assert.Equal("1", Sheet(file).GetRow(1).GetCell(0).StringCellValue);
                }
                finally
                {
                    Environment.CurrentDirectory = directory;
                }
            });
        }

        [Fact]
        public void Language_menu_relabels_the_window_except_during_a_run()
        {
            // Each menu item relabels both the window title and btn_start at once.
            Ui.Connected(new Line("8C 01"), form =>
            {
                form.Get<ToolStripMenuItem>("tsmi_ch").PerformClick();
                Assert.Equal("手持式仪表分析软件", form.Text);
                Assert.Equal("实时数据", form.Get<Button>("btn_start").Text);
                form.Get<ToolStripMenuItem>("traditionalChineseToolStripMenuItem").PerformClick();
                Assert.Equal("手持式儀錶分析軟件", form.Text);
                Assert.Equal("實時數據", form.Get<Button>("btn_start").Text);
                form.Get<ToolStripMenuItem>("tsmi_en").PerformClick();
                Assert.Equal("Hand-held Instrument Analysis Software", form.Text);

                // Starts collection; a language change is then refused with a message, and the
                // labels, including "PAUSE" on btn_start, stay in English.
                form.Press("btn_start");
                Assert.Equal(new[] { "The software is being tested. Please change the language later." },
                    Ui.Answer(() => form.Get<ToolStripMenuItem>("tsmi_ch").PerformClick()));
                Assert.Equal("Hand-held Instrument Analysis Software", form.Text);
                Assert.Equal("PAUSE", form.Get<Button>("btn_start").Text);
            });
        }

        [Fact]
        public void About_shows_the_version_and_Close_asks_first()
        {
            Ui.Window(form =>
            {
                // The About box text includes a full-width colon, which must match exactly.
                Assert.Equal(new[] { "Software Version：V0.2.5" }, Ui.Answer(() => form.Get<ToolStripMenuItem>("tsmi_about").PerformClick()));
                // Cancelling the confirmation box keeps the window open; OK then disposes it, so
                // Ui.Window's finally skips its own close.
                Assert.Equal(new[] { "The software will be closed! Are you sure to continue?" }, Ui.Answer(form.Close, DialogResult.Cancel));
                Assert.False(form.IsDisposed);
                Assert.True(form.Visible);
                Ui.Answer(form.Close, DialogResult.OK);
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void Malformed_replies_past_the_limit_drop_the_connection()
        {
            // Line() starts no meter, only the pty pair. Ui.Connected is not used because the
            // connection never succeeds.
            using (Line line = new Line())
            {
                // The far end answers every byte with three, which no reply is.
                line.Peer((b, output) => output.Write(new byte[] { 1, 2, 3 }, 0, 3));
                Ui.Window(form =>
                {
                    // Answer wraps both the press and the wait, so the box shown while Until pumps
                    // events is answered and recorded.
                    Assert.Equal(new[] { "Disconnect from device" }, Ui.Answer(() =>
                    {
                        form.Press("btn_connect");
                        Assert.True(Ui.Until(() => !Form1.m_SerialPort.IsOpen));
                    }));
                    // After the drop, the controls return to their unconnected state, so the user
                    // can choose a port and connect again.
                    Assert.True(form.Get<Button>("btn_connect").Enabled);
                    Assert.True(form.Get<ComboBox>("cb_port").Enabled);
                    Assert.False(form.Get<Button>("btn_read").Enabled);
                    Assert.False(form.Get<Button>("btn_start").Enabled);
                });
            }
        }
    }
}
