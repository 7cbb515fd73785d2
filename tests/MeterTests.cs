/*
 * Checks connecting, uploading and live collection against Meter.exe or a test's own Peer on the
 * far end of a Line. The version reply picks the family: a first byte of 0x9C or 0x9D makes
 * Meter.exe answer as a newer meter, any other as an older one. The default records file gives the
 * known first rows, and the older family pads its block to 39 records.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RALNEVAN.Tests
{
    public class MeterTests
    {
        /// <summary>
        /// Covers one version of each family, older "8C 01" and newer "9C 00".
        /// </summary>
        [Theory]
        [InlineData("8C 01")]
        [InlineData("9C 00")]
        public void Connect_enables_upload_and_collection_for_either_family(string version)
        {
            // Ui.Connected already waits for btn_start to be enabled, so the body only checks the
            // other controls.
            Ui.Connected(new Line(version), form =>
            {
                Assert.True(form.Get<Button>("btn_read").Enabled);
                Assert.False(form.Get<Button>("btn_connect").Enabled);
                Assert.True(form.Get<ComboBox>("cb_delay").Enabled);
            });
        }

        [Fact]
        public void Connect_asks_for_the_device_or_for_a_port()
        {
            // With no Line open, PNP_ENTITIES is unset and no device is listed.
            Ui.Window(form =>
            {
                Assert.Equal(new[] { "please open the device and connect to computer first!" }, Ui.Answer(() => form.Press("btn_connect")));
            });
            // A Line without a version lists the port but starts no meter; clearing the selection
            // leaves no port to open.
            using (new Line())
            {
                Ui.Window(form =>
                {
                    form.Get<ComboBox>("cb_port").SelectedIndex = -1;
                    Assert.Equal(new[] { "please choose the port of the device!" }, Ui.Answer(() => form.Press("btn_connect")));
                    Assert.False(Form1.m_SerialPort.IsOpen);
                });
            }
            using (Line line = new Line())
            {
                // A port that cannot be opened, held by another program or, here, gone from its name.
                File.Delete(line.Port);
                Ui.Window(form =>
                {
                    Assert.Equal(new[] { "the port can not be opened, it may be in use by another program!" }, Ui.Answer(() => form.Press("btn_connect")));
                    // cb_port stays enabled so the user can choose again.
                    Assert.True(form.Get<ComboBox>("cb_port").Enabled);
                });
            }
        }

        [Fact]
        public void Upload_lists_the_39_stored_records_against_the_range()
        {
            Ui.Connected(new Line("8C 01"), form =>
            {
                // The default file's six readings are followed by 33 padded no-reading records.
                form.Press("btn_read");
                Assert.True(Ui.Until(() => form.Rows("lv_data").Count == 39));
                string[][] rows = form.Rows("lv_data").Cast<ListViewItem>().Select(Ui.Row).ToArray();
                Assert.Equal(new[] { "1", "1310", "-23.45" }, rows[0]);
                Assert.Equal(new[] { "2", "1550", "-10.20" }, rows[1]);
                Assert.Equal(new[] { "3", "850", "-35.50" }, rows[2]);
                Assert.Equal(new[] { "4", "1300", "5.00" }, rows[3]);
                // With "8C 01", limits follow the second byte 01: a 1490 nm reading below the
                // single-mode minimum shows "LO", and a 1625 nm reading above the maximum shows
                // "HI".
                Assert.Equal(new[] { "5", "1490", "LO" }, rows[4]);
                Assert.Equal(new[] { "6", "1625", "HI" }, rows[5]);
                Assert.All(rows.Skip(6), row => Assert.Equal(new[] { "----", "----" }, row.Skip(1)));
                // 39 records of 6 bytes give 234, so the progress bar counts bytes received.
                Assert.Equal(234, form.Get<ProgressBar>("data_Rx").Value);
                Assert.True(form.Get<Button>("btn_save").Enabled);
            });
        }

        [Fact]
        public void Upload_still_lists_the_records_after_a_poll_finds_the_block_half_arrived()
        {
            // The first record decodes as code 0x03 (1310 nm), sign 0x01 (negative), then digits
            // 2, 3, 4, 5, that is -23.45; the other 38 begin with 0x0A, the no-reading code.
            byte[] block = new byte[234];
            new byte[] { 0x03, 0x01, 0x02, 0x03, 0x04, 0x05 }.CopyTo(block, 0);
            for (int i = 6; i < block.Length; i += 6)
            {
                block[i] = 0x0A;
            }
            Line line = new Line();
            // An older meter that echoes each new command and answers its repeat; its first block
            // stops after 100 bytes for longer than the program's 1 s wait.
            int pending = -1;
            // Only the first block is split, so a repeated upload would arrive whole.
            bool split = true;
            line.Peer((b, output) =>
            {
                if (b != pending)
                {
                    output.WriteByte((byte)b);
                    pending = b;
                    return;
                }
                pending = -1;
                if (b == 0x81)
                {
                    output.Write(new byte[] { 0x8C, 0x01 }, 0, 2);
                    return;
                }
                // Any other repeated command gets the block; 100 bytes now and 134 later make up
                // the 234.
                output.Write(block, 0, 100);
                output.Flush();
                Thread.Sleep(split ? 1500 : 0);
                split = false;
                output.Write(block, 100, 134);
            });
            Ui.Connected(line, form =>
            {
                form.Press("btn_read");
                // An empty list of texts means no error box appeared while the list filled.
                Assert.Empty(Ui.Answer(() => Ui.Until(() => form.Rows("lv_data").Count == 39)));
                Assert.Equal(new[] { "1", "1310", "-23.45" }, form.Rows("lv_data")[0].Row());
            });
        }

        [Fact]
        public void Live_collection_pauses_continues_stops_and_clears()
        {
            Ui.Connected(new Line("8C 01"), form =>
            {
                ListView.ListViewItemCollection rows = form.Rows("lv_rl_data");
                // Selects the first cycle in cb_delay; each new reading adds a row numbered from
                // 1, with the system time in the second column.
                form.Get<ComboBox>("cb_delay").SelectedIndex = 0;
                form.Press("btn_start");
                Assert.True(Ui.Until(() => rows.Count >= 3));
                string[] first = rows[0].Row();
                Assert.Equal("1", first[0]);
                Assert.Equal(new[] { "1310", "-23.45" }, first.Skip(2));
                // Rows follow the records file in turn, because each 0x93 poll gets the next
                // record.
                Assert.Equal(new[] { "1550", "-10.20" }, rows[1].Row().Skip(2));

                form.Press("btn_start");
                Assert.Equal("Continue", form.Get<Button>("btn_start").Text);
                // The first wait lets any poll already sent finish before the count is taken; the
                // count must then hold for 800 ms.
                Ui.Wait(400);
                int paused = rows.Count;
                Ui.Wait(800);
                Assert.Equal(paused, rows.Count);

                form.Press("btn_start");
                Assert.True(Ui.Until(() => rows.Count >= paused + 2));

                // Stop asks for confirmation; after OK, btn_stop becomes CLEAR, and a second press
                // empties the list and resets btn_start.
                Assert.Equal(new[] { "The RT data collection will be stopped! Are you sure to continue?" }, Ui.Answer(() => form.Press("btn_stop")));
                Assert.Equal("CLEAR", form.Get<Button>("btn_stop").Text);
                form.Press("btn_stop");
                Assert.Empty(rows);
                Assert.Equal("Collect RT Data", form.Get<Button>("btn_start").Text);
            });
        }
    }
}
