using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RALNEVAN.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs once per InlineData row, checking the title and connect-button text for each
        /// culture.
        /// </summary>
        [Theory]
        [InlineData("zh-CN", "手持式仪表分析软件", "连接设备")]
        [InlineData("zh-TW", "手持式儀錶分析軟件", "連接設備")]
        [InlineData("en-US", "Hand-held Instrument Analysis Software", "Connect Device")]
        public void Window_speaks_the_culture_and_lists_the_CH340_ports(string culture, string title, string connect)
        {
            // Only the CH340 entry should reach the port list, reduced to the name inside its
            // parentheses; the COM1 entry tests that filtering.
            Environment.SetEnvironmentVariable("PNP_ENTITIES", "Communications Port (COM1);USB-SERIAL CH340 (/dev/ttyUSB7)");
            try
            {
                Ui.Window(form =>
                {
                    Assert.Equal(title, form.Text);
                    Assert.Equal(connect, form.Get<Button>("btn_connect").Text);
                    ComboBox ports = form.Get<ComboBox>("cb_port");
                    Assert.Equal(new object[] { "/dev/ttyUSB7" }, ports.Items.Cast<object>());
                    // With one matching port, it is expected to be preselected.
                    Assert.Equal(0, ports.SelectedIndex);
                }, culture);
            }
            finally
            {
                // Environment variables are process-wide, so clearing this in finally keeps the
                // fake device list out of other tests, even after a failed assertion.
                Environment.SetEnvironmentVariable("PNP_ENTITIES", null);
            }
        }
    }
}
