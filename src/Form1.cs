/*
 * Drives a handheld optical power meter over a serial port and shows its readings in two list
 * views: one for stored data uploaded from the meter and one for readings sampled live. Connecting
 * sends a check command, and TimerRD then polls the port, classifying each reply only by how many
 * bytes are waiting and sending the next command. The two-byte version reply fixes the power
 * limits, record sizes and wait times that later decoding relies on. The read button and timerTest
 * only send commands and arm TimerRD, so all parsing and list filling happens in TimerRD_Tick;
 * TimerPB follows a long upload on the progress bar and timer1 autosaves the live list. Button
 * captions double as state: the start and stop handlers pick their action by comparing the current
 * caption with its text in all three languages, so any caption change must keep those string lists
 * in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Management;
using System.IO.Ports;

namespace RALNEVAN
{
    public partial class Form1 : Form
    {
        //语言初始化
        int language;
        //选择设备不同语言设置
        string strLanguage = "zh";
        //端口检测变量
        const string DRIVER = "USB-SERIAL CH340";
        /// <summary>
        /// Substring matched against PnP device names on Windows 10 only, where
        /// search_right_com_port accepts any name containing it as well as names containing DRIVER.
        /// </summary>
        string DRIVER_GENERAL_COM = "COM";
        //电源模块版本号
        const string VAL_AOPA = "8C 00";
        /// <summary>
        /// Two-byte version replies. TimerRD_Tick compares the reply text, spaced as
        /// ByteArrayToHexString writes it with the trailing space cut, against these eight. For
        /// this older group the second byte, 00 to 03, picks one of four limit sets.
        /// </summary>
        const string VAL_AOPB = "8C 01";
        const string VAL_AOPC = "8C 02";
        const string VAL_AOPD = "8C 03";
        const string VAL_AOUA = "8D 00";
        const string VAL_AOUB = "8D 01";
        const string VAL_AOUC = "8D 02";
        const string VAL_AOUD = "8D 03";
        /// <summary>
        /// Second group of version replies, marking the newer type. Any of these eight sets a
        /// single fixed limit set, five-byte records and a 1000-record dump, whatever the second
        /// byte is.
        /// </summary>
        const string NEW_VAL_AOPA = "9C 00";
        const string NEW_VAL_AOPB = "9C 01";
        const string NEW_VAL_AOPC = "9C 02";
        const string NEW_VAL_AOPD = "9C 03";
        const string NEW_VAL_AOUA = "9D 00";
        const string NEW_VAL_AOUB = "9D 01";
        const string NEW_VAL_AOUC = "9D 02";
        const string NEW_VAL_AOUD = "9D 03";

        /// <summary>
        /// Consecutive unusable reads that TimerRD_Tick tolerates. The counter must exceed this
        /// value, so with 5 the sixth bad read in a row closes the port.
        /// </summary>
        public static int MAX_ERRRESEND = 5;

        //代表系统可用的硬件
        public enum HardwareEnum
        {
            // 硬件   
            Win32_Processor, // CPU 处理器   
            /// <summary>
            /// Each member is spelled exactly as a WMI class, because GetHardwareInfo builds its
            /// query from the enum value's name; renaming a member changes the query text for that
            /// class.
            /// </summary>
            Win32_PhysicalMemory, // 物理内存条   
            Win32_Keyboard, // 键盘   
            Win32_PointingDevice, // 点输入设备，包括鼠标。   
            Win32_FloppyDrive, // 软盘驱动器   
            Win32_DiskDrive, // 硬盘驱动器   
            Win32_CDROMDrive, // 光盘驱动器   
            Win32_BaseBoard, // 主板   
            Win32_BIOS, // BIOS 芯片   
            Win32_ParallelPort, // 并口   
            Win32_SerialPort, // 串口   
            Win32_SerialPortConfiguration, // 串口配置   
            Win32_SoundDevice, // 多媒体设置，一般指声卡。   
            Win32_SystemSlot, // 主板插槽  (ISA & PCI & AGP)   
            Win32_USBController, // USB 控制器   
            Win32_NetworkAdapter, // 网络适配器   
            Win32_NetworkAdapterConfiguration, // 网络适配器设置   
            Win32_Printer, // 打印机   
            Win32_PrinterConfiguration, // 打印机设置   
            Win32_PrintJob, // 打印机任务   
            Win32_TCPIPPrinterPort, // 打印机端口   
            Win32_POTSModem, // MODEM   
            Win32_POTSModemToSerialPort, // MODEM 端口   
            Win32_DesktopMonitor, // 显示器   
            Win32_DisplayConfiguration, // 显卡   
            Win32_DisplayControllerConfiguration, // 显卡设置   
            Win32_VideoController, // 显卡细节。   
            Win32_VideoSettings, // 显卡支持的显示模式。   

            // 操作系统   
            Win32_TimeZone, // 时区   
            Win32_SystemDriver, // 驱动程序   
            Win32_DiskPartition, // 磁盘分区   
            Win32_LogicalDisk, // 逻辑磁盘   
            Win32_LogicalDiskToPartition, // 逻辑磁盘所在分区及始末位置。   
            Win32_LogicalMemoryConfiguration, // 逻辑内存配置   
            Win32_PageFile, // 系统页文件信息   
            Win32_PageFileSetting, // 页文件设置   
            Win32_BootConfiguration, // 系统启动配置   
            Win32_ComputerSystem, // 计算机信息简要   
            Win32_OperatingSystem, // 操作系统信息   
            Win32_StartupCommand, // 系统自动启动程序   
            Win32_Service, // 系统安装的服务   
            Win32_Group, // 系统管理组   
            Win32_GroupUser, // 系统组帐号   
            Win32_UserAccount, // 用户帐号   
            Win32_Process, // 系统进程   
            Win32_Thread, // 系统线程   
            Win32_Share, // 共享   
            Win32_NetworkClient, // 已安装的网络客户端   
            Win32_NetworkProtocol, // 已安装的网络协议   
            /// <summary>
            /// The only member passed to GetHardwareInfo in this form; its Name property is where
            /// the port search finds the port name in brackets.
            /// </summary>
            Win32_PnPEntity//all device   
        }
        /// <summary>   
        // Gets the hardware info.   
        /// </summary>   
        /// <param name="hardType">Type of the hard.</param>   
        /// <param name="propKey">The prop key.</param>   
        /// <returns>System.String[].</returns>   
        private static string[] GetHardwareInfo(HardwareEnum hardType, string propKey)
        {
            // Collects the requested property from every instance of the class and skips instances
            // where that property is null.
            List<string> strs = new List<string>();
            try
            {
                // The enum value turns into its member name when concatenated, so Win32_PnPEntity
                // gives the query select * from Win32_PnPEntity.
                using (var searcher = new ManagementObjectSearcher("select * from " + hardType))
                {
                    var hardInfos = searcher.Get();
                    foreach (var hardInfo in hardInfos)
                    {
                        if (hardInfo.Properties[propKey].Value != null)
                        {
                            strs.Add(hardInfo.Properties[propKey].Value.ToString());
                        }
                    }
                }
                // The array is built before the finally block runs, so the caller gets every
                // non-null value found; a class with no matching values gives an empty array, not
                // null.
                return strs.ToArray();
            }
            catch
            {
                // Any exception from the WMI query or from reading a property is swallowed here
                // and becomes a null result.
                return null;
            }
            finally
            {
                strs = null;
            }
        }
        /// <summary>
        /// One port object shared by every handler. SetPortParam reconfigures it, btn_connect_Click
        /// reopens it, and TimerRD, TimerPB and SendCommand all check IsOpen on this same instance.
        /// </summary>
        public static SerialPort m_SerialPort = new SerialPort();

        /// <summary>
        /// Hex text of the last command sent. The retry branch of TimerRD_Tick resends it, and when
        /// it holds the live-reading command it marks that a live run was under way when the link
        /// is lost.
        /// </summary>
        string m_LastCmd = "";

        /// <summary>
        /// True from the start of a live run until the run ends by time or by the stop button.
        /// While it is set, timerTest keeps requesting readings and the language menus refuse to
        /// switch.
        /// </summary>
        bool testFlag = false;

        /// <summary>
        /// Length of a live run in minutes, compared with elapsed time in timerTest_Tick;
        /// btn_start_Click sets it from the chosen duration caption.
        /// </summary>
        double testTime = 10;

        /// <summary>
        /// Set while a live run is paused. timerTest keeps ticking but sends nothing, and elapsed
        /// time still counts because start is not moved.
        /// </summary>
        bool isPause = false;

        /// <summary>
        /// Moment the current live run began; timerTest_Tick ends the run once more than testTime
        /// minutes have passed since then.
        /// </summary>
        private DateTime start;

        /// <summary>
        /// Row number for live readings. It is reset to 0 on start and incremented each time
        /// timerTest sends a request, so the first row shown is 1.
        /// </summary>
        private long index;

        /// <summary>
        /// Count of consecutive reads whose byte count matched no expected length; every recognised
        /// reply resets it to 0.
        /// </summary>
        private int m_ErrSendTimes;

        /// <summary>
        /// Set once a stored-data dump has been listed; the pause branch of btn_start_Click uses it
        /// to decide whether to enable the stored-data save button.
        /// </summary>
        private bool isReadCompleted = false;

        /// <summary>
        /// True when the version reply came from the newer group. It selects five-byte float
        /// records instead of six-byte digit records, and the longer live poll delay.
        /// </summary>
        private bool isNewType = false;

        /// <summary>
        /// Enabled states of the start and stop buttons, saved when a stored-data read begins and
        /// restored once the dump is listed, so the controls of a live run survive the read.
        /// </summary>
        private bool backupBtn_start = false;

        private bool backupBtn_stop = false;

        /// <summary>
        /// Exact byte count of a full stored-data dump: 39 records of 6 bytes gives 234 for the
        /// older type, and 1000 records of 5 bytes gives 5000 for the newer one. It stays 0 until a
        /// version reply is seen.
        /// </summary>
        private int dataBytes;

        /// <summary>
        /// Exact byte count of one live reading, 6 or 5 depending on type; TimerRD_Tick decodes a
        /// live reading only when exactly this many bytes are waiting.
        /// </summary>
        private int measureBytes;

        /// <summary>
        /// TimerRD interval in ms used right after the read command: 50 for the older type and
        /// 60000 for the newer. TimerPB_Tick cuts the newer type's wait back to 50 once all bytes
        /// are in.
        /// </summary>
        private int dataRxTime;

        /// <summary>
        /// Command bytes as hex text. A one-byte reply equal to one of these makes TimerRD_Tick
        /// send that same command again.
        /// </summary>
        const string CMD_CHK = "81";

        /// <summary>
        /// Requests the stored-data dump; btn_read_Click sends it.
        /// </summary>
        const string CMD_DCL = "8B";

        /// <summary>
        /// Requests one live reading; timerTest_Tick sends it once per sampling period.
        /// </summary>
        const string CMD_RTD = "93";

        /// <summary>
        /// Upper limit in dBm above which a reading shows as HI; the version reply sets it. For
        /// example, second byte 02 on the older type gives 26.
        /// </summary>
        private double maxPower = 0;

        /// <summary>
        /// Lower limit in dBm for 1310, 1490, 1550 and 1625 nm readings, below which LO is shown.
        /// </summary>
        private double minPowerSM = 0;

        /// <summary>
        /// Lower limit in dBm for 850 and 1300 nm readings, below which LO is shown.
        /// </summary>
        private double minPowerMM = 0;

        /// <summary>
        /// Set after the first stored dump is listed and never cleared in this form, so every later
        /// version reply or end of a live run offers btn_save again.
        /// </summary>
        bool isDataReadCompleted = false;

        /// <summary>
        /// Overlays a four-byte float on its four single bytes, so the newer type's power value can
        /// be rebuilt by writing the bytes and reading the float. The bytes map onto the float in
        /// the machine's own byte order.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct POWER_DATA
        {
            [FieldOffset(0)]
            public Single fdata;

            [FieldOffset(0)]
            public byte cdata1;

            [FieldOffset(1)]
            public byte cdata2;

            [FieldOffset(2)]
            public byte cdata3;

            [FieldOffset(3)]
            public byte cdata4;
        }

        /// <summary>
        /// Scratch overlay reused for every newer-type record. Each decode writes all four bytes
        /// before reading fdata, so nothing carries over from one record to the next.
        /// </summary>
        private POWER_DATA Power_Data;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Picks the UI language from the thread culture, disables every control that needs a
        /// connected meter, and fills the port list. The start and stop captions are first set to
        /// known Simplified Chinese text, so that text_btn_start and text_btn_stop find a state to
        /// translate.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            cb_port.Items.Clear();
            string s = Thread.CurrentThread.CurrentCulture.Name;
            btn_start.Text = "实时数据";
            btn_stop.Text = "停止采集";
            // zh-CN and zh-CNS give Simplified Chinese, zh-TW gives Traditional, and every other
            // culture gives English. language must be assigned before the text routine runs,
            // because the cb_delay event that routine raises reads it.
            if (s == "zh-CN" || s == "zh-CNS")
            {
                language = 0;
                CH_Text();
            }
            else if(s == "zh-TW")
            {
                language = 1;
                CHTW_Text();
            }
            else
            {
                language = 2;
                EN_Text();
            }

            // All device controls start disabled; only a version reply in TimerRD_Tick turns them
            // on.
            btn_read.Enabled = false;
            btn_save.Enabled = false;
            cb_delay.Enabled = false;
            cb_time.Enabled = false;
            btn_start.Enabled = false;
            btn_stop.Enabled = false;
            btn_data_save.Enabled = false;
            // The text routine above has already selected these indexes, so these assignments
            // normally change nothing and raise no selection event.
            cb_delay.SelectedIndex = 1;
            cb_time.SelectedIndex = 0;

            // The boolean result is not used here; an empty port list is reported later by
            // btn_connect_Click.
            search_right_com_port();

            if (cb_port.Items.Count > 0)
            {
                cb_port.SelectedIndex = 0;
            }
        }
        //是否为Win10系统
        private Boolean isSystemWin10()
        {
            OperatingSystem osInfo = System.Environment.OSVersion;
            System.Console.WriteLine("======================" + PlatformID.Win32NT + "=" + osInfo.Platform + "=" + osInfo.Version.Major);
            // Only an NT platform that reports major version 10 counts; any other platform or
            // version gives false.
            if (PlatformID.Win32NT == osInfo.Platform && 10 == osInfo.Version.Major)
            {
                // win 10 system

                return true;
            }
            return false;
        }
        /// <summary>   
        /// 查找端口 如果找到设备端口返回true  
        /// </summary>   
        /// <returns></returns>   
        private bool search_right_com_port()
        {
            bool b = false;
            var s = GetHardwareInfo(HardwareEnum.Win32_PnPEntity, "Name");

            bool isWin10 = isSystemWin10();
            foreach (String str in s)
            {
                if (str.Contains(DRIVER))
                {
                    // The port is the text between the first ( and the last ). For a name such as
                    // Device (COM3), the start is just past the bracket and the length stops
                    // before ), which gives COM3.
                    string com = str.Substring(str.IndexOf("(") + 1, str.LastIndexOf(")") - str.IndexOf("(") - 1);
                    cb_port.Items.Add(com);
                    b = true;
                }else if(isWin10 && (str.Contains(DRIVER_GENERAL_COM)))
                {
                    // On Windows 10 the list also takes any device whose name contains COM, so any
                    // other device named with a COM port appears as well.
                    string com = str.Substring(str.IndexOf("(") + 1, str.LastIndexOf(")") - str.IndexOf("(") - 1);
                    cb_port.Items.Add(com);
                    b = true;
                }
            }
            return b;
        }
        /// <summary>   
        /// 检查是不是可用端口
        /// </summary>    
        /// <returns></returns>   
        private bool Check_COM()
        {
            // Queries the devices again and returns true as soon as any PnP name contains the port
            // text. btn_connect_Click uses it just before opening, to confirm the chosen port is
            // still present.
            bool b = false;
            var s = GetHardwareInfo(HardwareEnum.Win32_PnPEntity, "Name");

            foreach (String str in s)
            {
                if (str.Contains(cb_port.Text))
                {
                    b = true;
                    break;
                }
            }
            return b;
        }
        /// <summary>
        /// 字符是不符合规则检测
        /// </summary>
        /// <param name="target">检测的规则</param>
        /// <param name="inString">需要检测的字符</param>
        /// <returns></returns>
        private bool MatchAString(string target, string inString)
        {
            // An empty pattern or empty input gives false before any regex is built. Otherwise the
            // pattern may match anywhere in the input; for example, 8C is found in 8C 01.
            if ((target.Length == 0) || (inString.Length == 0)) return false;
            Regex rt = new Regex(target);

            if (rt.Match(inString).Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 修改串口的参数
        /// </summary>
        /// <param name="port"></param> 
        public void SetPortParam(string port)
        {
            // Sets 2400 baud, 8 data bits, no parity and one stop bit. PortName is set last, and
            // since SerialPort does not accept a new PortName while open, callers close the port
            // before calling this.
            m_SerialPort.BaudRate = 2400;
            m_SerialPort.DataBits = 8;
            m_SerialPort.StopBits = StopBits.One;
            m_SerialPort.Parity = Parity.None;
            m_SerialPort.WriteTimeout = 100;
            // The 500 ms read timeout bounds each ReadByte call in TimerRD_Tick, although those
            // calls only run once BytesToRead already shows the bytes are present.
            m_SerialPort.ReadTimeout = 500;
            m_SerialPort.ReadBufferSize = 8;
            m_SerialPort.PortName = port;
        }

        /// <summary>   
        /// 读取命令  
        /// </summary>   
        /// <returns></returns>   
        public void SendCommand(string strCmd)
        {
            // On a closed port the send does nothing and throws nothing, so a caller that then
            // arms TimerRD simply sees no reply.
            if (m_SerialPort != null && m_SerialPort.IsOpen)
            {
                m_SerialPort.Write(HexStringToByteArray(strCmd), 0, HexStringToByteArray(strCmd).Length);
            }
        }

        /// <summary>
        /// 字符串转16进制字符数组
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private byte[] HexStringToByteArray(string s)
        {
            // Spaces are removed first, so 8C 01 and 8C01 both give the bytes 0x8C, 0x01. The
            // remaining text needs an even number of hex digits, because each pair becomes one
            // byte.
            s = s.Replace(" ", "");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
            {
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            }
            return buffer;
        }

        private string ByteArrayToHexString(byte[] data)
        {
            // Each byte becomes two lowercase hex digits plus a space before the final
            // upper-casing. For example, {0x8C, 0x01} gives 8C 01 with a trailing space, which
            // TimerRD_Tick trims before comparing.
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
            {
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
            }
            return sb.ToString().ToUpper();
        }

        //中文界面设置
        private void CH_Text()
        {
            // Writes Simplified Chinese text into every control and rebuilds both drop-downs. The
            // delay list is cleared and refilled, so setting its index to 1 raises
            // cb_delay_SelectedIndexChanged, which rebuilds cb_time for the 2 s period in the
            // current language; a language switch therefore resets the period to 2 s.
            this.Text = "手持式仪表分析软件";
            groupBox1.Text = "读取数据";
            groupBox2.Text = "实时采集";
            groupBox3.Text = "设置实时参数";
            groupBox4.Text = "串口号";
            tsmi_about.Text = "关于"; 

            columnHeader1.Text = "序号";
            columnHeader2.Text = "波长(nm)";
            columnHeader3.Text = "功率值(dBm)";

            columnHeader4.Text = "序号";
            columnHeader5.Text = "系统时间";
            columnHeader6.Text = "波长(nm)";
            columnHeader7.Text = "功率值(dBm)";

            btn_connect.Text = "连接设备";
            btn_read.Text = "读取数据";
            btn_save.Text = "另存为";

            label1.Text = "实时周期";
            label2.Text = "采集时间";
            // Translates the start and stop captions in place and keeps whichever state they
            // currently show, because the button handlers decide what to do from the caption.
            text_btn_start();
            text_btn_stop();
            btn_data_save.Text = "另存为";

            cb_delay.Items.Clear();
            // Order matters more than text: btn_start_Click maps index 0 to 200 ms, 1 to 2 s, and
            // so on up to 5 for 10 minutes.
            cb_delay.Items.Add("0.2秒");
            cb_delay.Items.Add("2秒");
            cb_delay.Items.Add("15秒");
            cb_delay.Items.Add("60秒");
            cb_delay.Items.Add("3分钟");
            cb_delay.Items.Add("10分钟");

            cb_time.Items.Clear();
            // The selection event raised below replaces this list straight away, but these texts
            // must still match the captions that btn_start_Click checks.
            cb_time.Items.Add("10 分钟");
            cb_time.Items.Add("30 分钟");
            cb_time.Items.Add("8 小时");
            cb_time.Items.Add("24 小时");

            tsmi_yuyan.Text = "语言";

            cb_delay.SelectedIndex = 1;
            cb_time.SelectedIndex = 0;

        }
        //繁体界面设置
        private void CHTW_Text()
        {
            // Traditional Chinese counterpart of CH_Text, with the same controls in the same order
            // and the same reset of the period to 2 s through the delay selection event.
            this.Text = "手持式儀錶分析軟件";
            groupBox1.Text = "讀取數據";
            groupBox2.Text = "實時採集";
            groupBox3.Text = "設置實時參數";
            groupBox4.Text = "串口號";
            tsmi_about.Text = "關於";

            columnHeader1.Text = "序號";
            columnHeader2.Text = "波長(nm)";
            columnHeader3.Text = "功率值(dBm)";

            columnHeader4.Text = "序號";
            columnHeader5.Text = "系統時間";
            columnHeader6.Text = "波長(nm)";
            columnHeader7.Text = "功率值(dBm)";

            btn_connect.Text = "連接設備";
            btn_read.Text = "讀取數據";
            btn_save.Text = "另存為";

            label1.Text = "實時週期";
            label2.Text = "採集時間";
            // text_btn_start and btn_start_Click both test for these Traditional captions, so a
            // change to one of the texts has to be made in all three places.
            text_btn_start();
            text_btn_stop();
            btn_data_save.Text = "另存為";

            cb_delay.Items.Clear();
            cb_delay.Items.Add("0.2秒");
            cb_delay.Items.Add("2秒");
            cb_delay.Items.Add("15秒");
            cb_delay.Items.Add("60秒");
            cb_delay.Items.Add("3分鐘");
            cb_delay.Items.Add("10分鐘");

            cb_time.Items.Clear();
            cb_time.Items.Add("10 分鐘");
            cb_time.Items.Add("30 分鐘");
            cb_time.Items.Add("8 小時");
            cb_time.Items.Add("24 小時");

            tsmi_yuyan.Text = "語言";

            cb_delay.SelectedIndex = 1;
            cb_time.SelectedIndex = 0;

        }
        //英文界面设置
        private void EN_Text()
        {
            // English counterpart of CH_Text. The duration captions here use m and h, and the day
            // captions added by the selection event use d, matching the strings btn_start_Click
            // compares against.
            this.Text = "Hand-held Instrument Analysis Software";
            groupBox1.Text = "Uploading Data";
            groupBox2.Text = "Real Time Data Collection";
            groupBox3.Text = "Setting RT Parameters";
            groupBox4.Text = "COM";
            tsmi_about.Text = "About";

            columnHeader1.Text = "No.";
            columnHeader2.Text = "Wavelength(nm)";
            columnHeader3.Text = "Power(dBm)";

            columnHeader4.Text = "No.";
            columnHeader5.Text = "System Time";
            columnHeader6.Text = "Wavelength(nm)";
            columnHeader7.Text = "Power(dBm)";

            btn_connect.Text = "Connect Device";
            btn_read.Text = "Upload Data";
            btn_save.Text = "Save";

            label1.Text = "RT Cycle";
            label2.Text = "RT Time";

            text_btn_start();
            text_btn_stop();
            btn_data_save.Text = "Save";

            cb_delay.Items.Clear();
            cb_delay.Items.Add("0.2 s");
            cb_delay.Items.Add("2 s");
            cb_delay.Items.Add("15 s");
            cb_delay.Items.Add("60 s");
            cb_delay.Items.Add("3 m");
            cb_delay.Items.Add("10 m");

            cb_time.Items.Clear();
            cb_time.Items.Add("10 m");
            cb_time.Items.Add("30 m");
            cb_time.Items.Add("8 h");
            cb_time.Items.Add("24 h");

            tsmi_yuyan.Text = "Language";

            cb_delay.SelectedIndex = 1;
            cb_time.SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the selected port and starts the handshake: once the port is open, the check
        /// command is sent and TimerRD polls every 50 ms. The buttons are enabled only later, when
        /// TimerRD_Tick receives a version reply, so a successful open alone does not mean the
        /// meter answered.
        /// </summary>
        private void btn_connect_Click(object sender, EventArgs e)
        {
            bool icomport = false;
            //判断串口是否可用
            if (0 < cb_port.Items.Count)
            {
               // Both a selected entry and that port still appearing among current devices are
               // required; otherwise the user is asked to choose a port.
               icomport=Check_COM();
               if (-1 != cb_port.SelectedIndex && true== icomport)
               {
                   // The port box is locked before opening and unlocked again if opening fails;
                   // TimerRD_Tick unlocks it when the link is lost.
                   cb_port.Enabled = false;
                   //连接串口  
                   string sdSerialPort = cb_port.Text;

                   // A port left open from an earlier connection is closed first, because
                   // SetPortParam changes PortName, which SerialPort does not allow while the port
                   // is open.
                   if (m_SerialPort.IsOpen)
                   {
                       m_SerialPort.Close();
                   }
                   //设置端口号
                   SetPortParam(sdSerialPort);
                   // A port held by another program cannot be opened: Windows refuses access,
                   // Mono reports the device busy.
                   try
                   {
                       m_SerialPort.Open();
                   }
                   catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
                   {
                       cb_port.Enabled = true;
                       if(language == 0)
                           MessageBox.Show("无法打开端口,可能已被其他程序占用!","提示");
                       else if(language == 1)
                           MessageBox.Show("無法打開端口,可能已被其他程式佔用!","提示");
                       else
                           MessageBox.Show("the port can not be opened, it may be in use by another program!", "Tips");
                       return;
                   }
                   //连接串口前先清除串口的缓冲区数据  
                   m_SerialPort.DiscardInBuffer();
                   /* 实时更新界面 */
                   TimerRD.Interval = 50;
                   // m_LastCmd is set before sending, so the retry branch of TimerRD_Tick has a
                   // command to resend if the first reply is garbled.
                   m_LastCmd = CMD_CHK;
                   SendCommand(CMD_CHK);
                   TimerRD.Enabled = true;
                   return;
               }
               // Reached when ports are listed but none is selected, or the selected one is no
               // longer among the devices.
               if(language == 0)
                   MessageBox.Show("请选择设备的端口号!","提示");
               else if(language == 1)
                   MessageBox.Show("請選擇設備的端口號!","提示");
               else
                   MessageBox.Show("please choose the port of the device!", "Tips");
               return;
            }
            // Reached with an empty port list, which is the case when the device search at load
            // found no port.
            if(language == 0)
                MessageBox.Show("请先将设备连接到电脑上并开机!","提示");
            else if(language == 1)
                MessageBox.Show("請選將設備連接到電腦上並開機!","提示");
            else
                MessageBox.Show("please open the device and connect to computer first!", "Tips");
        }

        /// <summary>
        /// Reply poller and decoder for every command. Each tick either finds nothing and waits, or
        /// stops the timer, reads the waiting bytes, and then either sends the next command and
        /// re-arms itself or stays off. A branch that neither sends nor re-arms ends polling until
        /// a button or timerTest sends again.
        /// </summary>
        private void TimerRD_Tick(object sender, EventArgs e)
        {
            if (!m_SerialPort.IsOpen)//没有连接成功时循环  
            {
                // A port found closed, for example after TimerPB_Tick closed it on an error,
                // returns the UI to the disconnected state and stops polling.
                TimerRD.Enabled = false;
                cb_port.Enabled = true;
                btn_connect.Enabled = true;
                btn_read.Enabled = false;
                btn_data_save.Enabled = false;
                btn_start.Enabled = false;
                btn_stop.Enabled = false;
                btn_save.Enabled = false;
                cb_delay.Enabled = false;
                cb_time.Enabled = false;
                
                // If a live run was active, its timers are stopped and the start caption goes back
                // to its idle text, so the next connection starts a fresh run.
                if(m_LastCmd.Contains(CMD_RTD))
                {
                    testFlag = false;
                    timerTest.Enabled = false;
                    timer1.Enabled = false;
                    isPause = false;

                    if (language == 0)
                    {
                        btn_start.Text = "实时数据";
                    }
                    else if(language == 1)
                    {
                        btn_start.Text = "實時數據";
                    }
                    else
                    {
                        btn_start.Text = "Collect RT Data";
                    }
                }
                

                if(language == 0)
                {
                    Console.WriteLine("22222222222222222222222");
                    MessageBox.Show("与设备连接断开", "提示");
                }
                else if(language == 1)
                    MessageBox.Show("與設備連接斷開", "提示");
                else
                    MessageBox.Show("Disconnect from device", "Tips");
                return;
            }

            // The only framing is the number of bytes waiting when the timer fires. One byte is a
            // command echo, two bytes are the version reply, dataBytes is a stored-data dump and
            // measureBytes is one live reading. Any other count goes to the retry branch. A reply
            // caught half-arrived is therefore treated as an error, and its bytes are discarded
            // there so that the next count starts afresh.
            int bytes = m_SerialPort.BytesToRead;//字节  
            if (bytes > 0)
            {
                // Stopping the timer once data is present keeps the same bytes from being handled
                // twice; branches that expect another reply turn it back on.
                TimerRD.Enabled = false;
            }
            else
            {
                // Nothing has arrived yet, so the timer stays enabled and the next tick checks
                // again.
                return;
            }

            if (bytes == 1)
            {
                byte[] ReadBuffer = new byte[1];
                for (int i = 0; i < bytes; i++)
                {
                    ReadBuffer[i] = (byte)m_SerialPort.ReadByte();
                }
                string reply = ByteArrayToHexString(ReadBuffer);
                // Drops the trailing space added by ByteArrayToHexString, so a single byte 0x81
                // compares as 81 with CMD_CHK.
                reply = reply.Substring(0,reply.Length - 1);

                // An echo of the check command sends the check again and keeps polling at the
                // current interval; this repeats while one-byte echoes arrive.
                if (reply == CMD_CHK)
                {
                    m_LastCmd = CMD_CHK;
                    SendCommand(CMD_CHK);
                    TimerRD.Enabled = true;
                    m_ErrSendTimes = 0;
                    return;
                }
                else if (reply == CMD_DCL)
                {
                    m_LastCmd = CMD_DCL;
                    SendCommand(CMD_DCL);
                    // After an echo of the read command, the command is sent again and polling
                    // slows to 1000 ms to give the dump time to build up. A tick that catches the
                    // dump part-way falls through to the retry branch at the end.
                    TimerRD.Interval = 1000;/* 上位机等待时间*/
                    TimerRD.Enabled = true;
                    m_ErrSendTimes = 0;
                    return;
                }
                else if (reply == CMD_RTD)
                {
                    // An echo of the live command resends it and keeps polling, and m_ErrSendTimes
                    // is reset as for any recognised reply.
                    m_LastCmd = CMD_RTD;
                    SendCommand(CMD_RTD);
                    TimerRD.Enabled = true;
                    m_ErrSendTimes = 0;
                    return;
                }
            }
            else if (bytes == 2)//2个字节  
            {
                // Two waiting bytes are read as the version reply; for example, 8C 02 matches the
                // older group and 9C 00 the newer.
                byte[] ReadBuffer = new byte[bytes];
                for (int i = 0; i < bytes; i++)
                {
                    ReadBuffer[i] = (byte)m_SerialPort.ReadByte();
                }
                string reply = ByteArrayToHexString(ReadBuffer);
                reply=reply.Substring(0, reply.Length - 1);
                if (reply == VAL_AOPA
                    || reply == VAL_AOPB
                    || reply == VAL_AOPC
                    || reply == VAL_AOPD
                    || reply == VAL_AOUA
                    || reply == VAL_AOUB
                    || reply == VAL_AOUC
                    || reply == VAL_AOUD)
                {
                    // The second byte picks maxPower, minPowerSM and minPowerMM: 00 gives 8, -69,
                    // -50; 01 gives 18, -59, -40; 02 gives 26, -49, -30; 03 gives 33, -39, -20.
                    // Each test is on the whole text, and for example 8D 01 contains 01 but not
                    // 00, 02 or 03.
                    if (reply.Contains("00"))
                    {
                        maxPower = 8;
                        minPowerSM = -69;
                        minPowerMM = -50;
                    }
                    if (reply.Contains("01"))
                    {
                        maxPower = 18;
                        minPowerSM = -59;
                        minPowerMM = -40;
                    }
                    if (reply.Contains("02"))
                    {
                        maxPower = 26;
                        minPowerSM = -49;
                        minPowerMM = -30;
                    }
                    if (reply.Contains("03"))
                    {
                        maxPower = 33;
                        minPowerSM = -39;
                        minPowerMM = -20;
                    }

                    // Older type: records are 6 bytes, a dump is 234 bytes, and the read command
                    // is followed by a 50 ms poll.
                    isNewType = false;
                    dataBytes = 234;
                    measureBytes = 6;
                    dataRxTime = 50;

                    // The connection is now confirmed: connect is locked, reading and live
                    // sampling are offered, and saving is offered only if a dump was listed
                    // earlier.
                    btn_connect.Enabled = false;
                    btn_read.Enabled = true;

                    if(isDataReadCompleted)
                        btn_save.Enabled = true;
                    else
                        btn_save.Enabled = false;

                    cb_delay.Enabled = true;
                    cb_time.Enabled = true;
                    btn_start.Enabled = true;
                    m_ErrSendTimes = 0;
                    return;
                }else if(reply == NEW_VAL_AOPA 
                    || reply == NEW_VAL_AOPB
                    || reply == NEW_VAL_AOPC
                    || reply == NEW_VAL_AOPD 
                    || reply == NEW_VAL_AOUA 
                    || reply == NEW_VAL_AOUB 
                    || reply == NEW_VAL_AOUC
                    || reply == NEW_VAL_AOUD)
                {
                    // The newer type uses one limit set for every version: readings above 49 dBm
                    // show HI and readings below -79 dBm show LO at any listed wavelength.
                    maxPower = 49;
                    minPowerSM = -79;
                    minPowerMM = -79;

                    isNewType = true;
                    // A 5000-byte dump, 1000 records of 5 bytes, with the first poll 60 s after
                    // the read command; TimerPB_Tick shortens that wait once all bytes have
                    // arrived.
                    dataBytes = 5000;
                    measureBytes = 5;
                    dataRxTime = 60 * 1000;

                    btn_connect.Enabled = false;
                    btn_read.Enabled = true;

                    if (isDataReadCompleted)
                        btn_save.Enabled = true;
                    else
                        btn_save.Enabled = false;

                    cb_delay.Enabled = true;
                    cb_time.Enabled = true;
                    btn_start.Enabled = true;
                    m_ErrSendTimes = 0;
                    return;
                }
            }
            else if (bytes == dataBytes)//存储数据
            {
                Console.WriteLine("dataBytes==================: " + dataBytes);
                List<byte[]> records = new List<byte[]>();

                if (!isNewType)
                {
                    // Exactly dataBytes are waiting, so reading 39 six-byte or 1000 five-byte
                    // records uses up the whole dump without waiting on the port.
                    for (int i = 0; i < 39; i++)
                    {
                        byte[] ReadBuffer = new byte[6];
                        for (int j = 0; j < 6; j++)
                        {
                            ReadBuffer[j] = (byte)m_SerialPort.ReadByte();
                        }
                        records.Add(ReadBuffer);
                    }
                }
                else
                {
                    for (int i = 0; i < 1000; i++)
                    {
                        byte[] ReadBuffer = new byte[5];
                        for (int j = 0; j < 5; j++)
                        {
                            ReadBuffer[j] = (byte)m_SerialPort.ReadByte();
                        }
                        records.Add(ReadBuffer);
                    }
                }
                for (int m = 0; m < records.Count; m++)
                {
                    // Rows are numbered from 1 by their position in the dump.
                    ListViewItem item = new ListViewItem((m + 1).ToString());

                    byte[] buffer = records[m];

                    string s_wavelength = "0";
                    bool noReading = false;//判断是否连接到模块
                    // The first byte selects the wavelength. 0x0A means no reading and shows ----
                    // in both columns; any other unlisted code leaves the wavelength as 0 and
                    // skips the HI and LO checks.
                    if (buffer[0] == 0x01)
                        s_wavelength = "850";
                    else if (buffer[0] == 0x02)
                        s_wavelength = "1300";
                    else if (buffer[0] == 0x03)
                        s_wavelength = "1310";
                    else if (buffer[0] == 0x04)
                        s_wavelength = "1490";
                    else if (buffer[0] == 0x05)
                        s_wavelength = "1550";
                    else if (buffer[0] == 0x06)
                        s_wavelength = "1625";
                    else if(buffer[0] == 0x0A)
                    {
                        s_wavelength = "----";
                        noReading = true;
                    }

                    double power = 0;
                    if (!isNewType)
                    {
                        // Older records hold the magnitude as digits: bytes 2 to 5 weigh 10, 1,
                        // 0.1 and 0.01, and byte 1 equal to 0x01 makes the value negative. For
                        // bytes 03 01 02 03 04 05 that gives 2*10+3+0.4+0.05 = 23.45, negated to
                        // -23.45 at 1310 nm.
                        power = (buffer[2] * 10 + buffer[3] + buffer[4] * 0.1 + buffer[5] * 0.01);

                        if (buffer[1] == 0x01)
                            power = -power;
                    }
                    else
                    {
                        // Newer records hold a four-byte float after the wavelength byte. The
                        // bytes go into the overlay in the order received and are read back as
                        // fdata.
                        Power_Data.cdata1 = buffer[1];
                        Power_Data.cdata2 = buffer[2];
                        Power_Data.cdata3 = buffer[3];
                        Power_Data.cdata4 = buffer[4];
                        power = Power_Data.fdata;
                    }

                    // Formatted with two decimals in the current culture, then possibly replaced
                    // by LO or HI.
                    string s_power = power.ToString("F2");

                    if(noReading)
                        s_power = "----";
                    else
                    {
                        // 850 and 1300 nm are compared with minPowerMM, the other four wavelengths
                        // with minPowerSM, and all with maxPower. With limits 18, -59, -40, a
                        // reading of -45.00 shows LO at 1300 nm but stays a number at 1550 nm.
                        if ((s_wavelength == "850" || s_wavelength =="1300") && power < minPowerMM)
                        {
                            s_power = "LO";
                        }
                        else if ((s_wavelength == "850" || s_wavelength == "1300") && power > maxPower)
                        {
                            s_power = "HI";
                        }

                        if ((s_wavelength == "1310" || s_wavelength == "1490" || s_wavelength == "1550" || s_wavelength == "1625") && power < minPowerSM)
                        {
                            s_power = "LO";
                        }
                        else if ((s_wavelength == "1310" || s_wavelength == "1490" || s_wavelength == "1550" || s_wavelength == "1625") && power > maxPower)
                        {
                            s_power = "HI";
                        }
                    }

                    item.SubItems.Add(s_wavelength);
                    item.SubItems.Add(s_power);
                    lv_data.Items.Add(item);
                    // After the dump is listed, the progress timer stops, reading and saving are
                    // offered again, and the start and stop buttons get back the states
                    // btn_read_Click saved.
                    m_ErrSendTimes = 0;
                    isDataReadCompleted = true;
                    btn_save.Enabled = true;
                    btn_read.Enabled = true;
                    btn_start.Enabled = backupBtn_start;
                    btn_stop.Enabled = backupBtn_stop;
                    TimerPB.Enabled = false;
                    isReadCompleted = true;
                }
                // The dump branch returns without re-arming TimerRD, so polling ends until the
                // next command is sent.
                return;
            }
            else if (bytes == measureBytes)//实时数据
            {
                // Exactly measureBytes waiting means one live reading. It is decoded like a dump
                // record, except that 0x0A has no special case here.
                byte[] ReadBuffer = new byte[bytes];
                for (int i = 0; i < bytes; i++)
                {
                    ReadBuffer[i] = (byte)m_SerialPort.ReadByte();
                }
                // The row number is index as it stands when the reply is handled, which is the
                // count of requests timerTest_Tick has sent so far in this run.
                ListViewItem item = new ListViewItem(index.ToString());

                string s_wavelength = "0";
                if (ReadBuffer[0] == 0x01)
                    s_wavelength = "850";
                else if (ReadBuffer[0] == 0x02)
                    s_wavelength = "1300";
                else if (ReadBuffer[0] == 0x03)
                    s_wavelength = "1310";
                else if (ReadBuffer[0] == 0x04)
                    s_wavelength = "1490";
                else if (ReadBuffer[0] == 0x05)
                    s_wavelength = "1550";
                else if (ReadBuffer[0] == 0x06)
                    s_wavelength = "1625";

                double power = 0;
                if (!isNewType)
                {
                    power = (ReadBuffer[2] * 10 + ReadBuffer[3] + ReadBuffer[4] * 0.1 + ReadBuffer[5] * 0.01);

                    if (ReadBuffer[1] == 0x01)
                        power = -power;
                }
                else
                {
                    Power_Data.cdata1 = ReadBuffer[1];
                    Power_Data.cdata2 = ReadBuffer[2];
                    Power_Data.cdata3 = ReadBuffer[3];
                    Power_Data.cdata4 = ReadBuffer[4];

                    power = Power_Data.fdata;
                }
                string s_power = power.ToString("F2");//保留两位小数

                if ((s_wavelength == "850" || s_wavelength == "1300") && power < minPowerMM)
                {
                    s_power = "LO";
                }
                else if ((s_wavelength == "850" || s_wavelength == "1300") && power > maxPower)
                {
                    s_power = "HI";
                }

                if ((s_wavelength == "1310" || s_wavelength == "1490" || s_wavelength == "1550" || s_wavelength == "1625") && power < minPowerSM)
                {
                    s_power = "LO";
                }
                else if ((s_wavelength == "1310" || s_wavelength == "1490" || s_wavelength == "1550" || s_wavelength == "1625") && power > maxPower)
                {
                    s_power = "HI";
                }


                // The time column is the host clock at the moment the reply is decoded.
                item.SubItems.Add(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                item.SubItems.Add(s_wavelength);
                item.SubItems.Add(s_power);
                lv_rl_data.Items.Add(item);
                // TimerRD is left off here; timerTest_Tick requests the next reading and re-arms
                // it.
                m_ErrSendTimes = 0;
            }
            else
            {
                // Any other count, including a reply that has only partly arrived, counts as one
                // failure, and the receive buffer is cleared so the next poll starts empty.
                m_ErrSendTimes++;
                m_SerialPort.DiscardInBuffer();

                // More failures in a row than MAX_ERRRESEND, which is the sixth with the value 5,
                // close the port and reset the UI as for a lost connection.
                if (m_ErrSendTimes > MAX_ERRRESEND)
                {
                    m_ErrSendTimes = 0;
                    m_SerialPort.Close();
                    cb_port.Enabled = true;
                    btn_connect.Enabled = true;
                    btn_read.Enabled = false;
                    btn_data_save.Enabled = false;
                    btn_start.Enabled = false;
                    btn_stop.Enabled = false;
                    btn_save.Enabled = false;
                    cb_delay.Enabled = false;
                    cb_time.Enabled = false;
                    TimerPB.Enabled = false;

                    if (m_LastCmd.Contains(CMD_RTD))
                    {
                        testFlag = false;
                        timerTest.Enabled = false;
                        timer1.Enabled = false;
                        isPause = false;

                        if (language == 0)
                        {
                            btn_start.Text = "实时数据";
                        }
                        else if (language == 1)
                        {
                            btn_start.Text = "實時數據";
                        }
                        else
                        {
                            btn_start.Text = "Collect RT Data";
                        }
                    }

                    if (language == 0)
                        MessageBox.Show("与设备连接断开", "提示");
                    else if (language == 1)
                        MessageBox.Show("與設備連接斷開", "提示");
                    else
                        MessageBox.Show("Disconnect from device", "Tips");
                    return;
                }

                // Other commands are resent and polled again. Live requests are not, because
                // timerTest_Tick sends the next one on its own schedule.
                if(!(m_LastCmd.Contains(CMD_RTD)))
                {
                    SendCommand(m_LastCmd);
                    TimerRD.Enabled = true;
                }


            }
        }

        /// <summary>
        /// Starts a stored-data upload: clears the list, flushes the receive buffer, sends the read
        /// command and arms TimerRD with the first wait for this type. Start and stop are disabled
        /// during the transfer, and their states are saved so TimerRD_Tick can restore them.
        /// </summary>
        private void btn_read_Click(object sender, EventArgs e)
        {
            lv_data.Items.Clear();

            //发送数据读取命令 8B
            m_SerialPort.DiscardInBuffer();
            m_LastCmd = CMD_DCL;
            SendCommand(CMD_DCL);
            // For the newer type this is 60000 ms. TimerPB_Tick cuts it to 50 ms as soon as all
            // 5000 bytes are waiting, so the list fills without waiting the full minute.
            TimerRD.Interval = dataRxTime;
            TimerRD.Enabled = true;

            btn_save.Enabled = false;
            btn_read.Enabled = false;
            backupBtn_start = btn_start.Enabled;
            backupBtn_stop = btn_stop.Enabled;
            btn_start.Enabled = false;
            btn_stop.Enabled = false;
            data_Rx.Minimum = 0;
            // The bar counts bytes, so it is full at dataBytes, which is 234 or 5000.
            data_Rx.Maximum = dataBytes;
            // TimerPB polls every 10 ms to move the bar forward.
            TimerPB.Interval = 10;
            TimerPB.Enabled = true;
        }

        /// <summary>
        /// Three-state handler keyed on the start caption in any language: the idle caption starts
        /// a run, PAUSE pauses it and Continue resumes it. A caption matching none of these lists
        /// does nothing.
        /// </summary>
        private void btn_start_Click(object sender, EventArgs e)
        {
            if (btn_start.Text == "实时数据" || btn_start.Text == "Collect RT Data" || btn_start.Text == "實時數據")
            {
                //发送实时数据命令
                lv_rl_data.Items.Clear();
                // Period in ms from the delay index: 0 gives 200, 1 gives 2000, 2 gives 15000, 3
                // gives 60000, 4 gives 180000 and 5 gives 600000. An index of -1 keeps 200.
                int interval = 200;
                index = 0;

                if (cb_delay.SelectedIndex == 0)//0.2 s
                {
                    interval = 200;
                }
                else if (cb_delay.SelectedIndex == 1)//2s
                {
                    interval = 2 * 1000;
                }
                else if (cb_delay.SelectedIndex == 2)//15s
                {
                    interval = 15 * 1000;
                }
                else if (cb_delay.SelectedIndex == 3)//60s
                {
                    interval = 60 * 1000;
                }
                else if (cb_delay.SelectedIndex == 4)//3分钟
                {
                    interval = 3 * 60 * 1000;
                }
                else if (cb_delay.SelectedIndex == 5)//10分钟
                {
                    interval = 10 * 60 * 1000;
                }


                // Duration in minutes from the selected caption, which must match one of these
                // texts exactly, including the two spaces in the day captions; if none matches,
                // testTime keeps its previous value. With 2 s and 10 minutes a run sends about
                // 10*60/2 = 300 requests.
                if (cb_time.SelectedItem == "10 分钟" || cb_time.SelectedItem == "10 m" || cb_time.SelectedItem == "10 分鐘")//10 分钟 10 m 10 分鐘
                {
                    testTime = 10;
                }
                else if (cb_time.SelectedItem == "30 分钟" || cb_time.SelectedItem == "30 m" || cb_time.SelectedItem == "30 分鐘")//30 分钟 ,30 m 30 分鐘
                {
                    testTime = 30;
                }
                else if (cb_time.SelectedItem == "1 小时" || cb_time.SelectedItem == "1 h" || cb_time.SelectedItem == "1 小時")//1 小时,1 h 1 小時
                {
                    testTime = 60;
                }
                else if (cb_time.SelectedItem == "8 小时" || cb_time.SelectedItem == "8 h" || cb_time.SelectedItem == "8 小時")//8 小时 8 h 8 小時
                {
                    testTime = 8 * 60;
                }
                else if (cb_time.SelectedItem == "24 小时" || cb_time.SelectedItem == "24 h" || cb_time.SelectedItem == "24 小時")//24 小时 24 h 24 小時
                {
                    testTime = 24 * 60;
                }
                else if (cb_time.SelectedItem == "3  天" || cb_time.SelectedItem == "3  d")//3  天   3  d
                {
                    testTime = 3 * 24 * 60;
                }
                else if (cb_time.SelectedItem == "7  天" || cb_time.SelectedItem == "7  d")//7  天 ,7  d
                {
                    testTime = 7 * 24 * 60;
                }
                else if (cb_time.SelectedItem == "30  天" || cb_time.SelectedItem == "30  d")//30  天 ,30  d
                {
                    testTime = 30 * 24 * 60;
                }
                else if (cb_time.SelectedItem == "120  天" || cb_time.SelectedItem == "120  d")//120  天, 120  d
                {
                    testTime = 120 * 24 * 60;
                }
                else if (cb_time.SelectedItem == "360  天" || cb_time.SelectedItem == "360  d")//360  天,360  d
                {
                    testTime = 360 * 24 * 60;
                }

                // The newer type gets 100 ms between a live request and the first poll; the older
                // type gets 50 ms.
                if (isNewType)
                {
                    TimerRD.Interval = 100;/* 上位机等待时间*/
                }
                else
                {
                    TimerRD.Interval = 50;/* 上位机等待时间*/
                }
                // timerTest sends the requests; TimerRD is armed by each timerTest tick, not here.
                timerTest.Interval = interval;
                testFlag = true;
                // Elapsed time counts from this moment for the whole run, pauses included.
                start = System.DateTime.Now;
                timerTest.Enabled = true;

                btn_read.Enabled = false;
                btn_save.Enabled = false;
                btn_stop.Enabled = true;
                btn_data_save.Enabled = false;
                cb_delay.Enabled = false;
                cb_time.Enabled = false;
                // timer1 is enabled when sampling starts, on pause and on continue.
                timer1.Enabled = true;
                isPause = false;
                m_ErrSendTimes = 0;

                if (language == 0)
                {
                    btn_stop.Text = "停止采集";
                    btn_start.Text = "暂停采集";
                }
                else if (language == 1)
                {
                    btn_stop.Text = "停止採集";
                    btn_start.Text = "暫停採集";
                }
                else
                {
                    btn_stop.Text = "STOP";
                    btn_start.Text = "PAUSE";
                }
                return;
            }

            if (btn_start.Text == "暂停采集" || btn_start.Text == "PAUSE" || btn_start.Text == "暫停採集")//暂停时发送实时数据命令
            {
                // Pausing only sets isPause. timerTest keeps running and the duration keeps
                // counting, while reading stored data and saving the live list are allowed in the
                // meantime.
                isPause = true;
                btn_read.Enabled = true;

                if (isReadCompleted)
                {
                    btn_save.Enabled = true;
                }
                btn_data_save.Enabled = true;
                timer1.Enabled = true;
                m_ErrSendTimes = 0;

                if (language == 0)
                {
                    btn_start.Text = "继续采集";
                }
                else if (language == 1)
                {
                    btn_start.Text = "繼續採集";
                }
                else
                {
                    btn_start.Text = "Continue";
                }
                return;
            }

            if (btn_start.Text == "继续采集" || btn_start.Text == "Continue" || btn_start.Text == "繼續採集")//不暂停时发送实时数据命令
            {

                // Resuming clears isPause and applies the live poll interval again, because a
                // stored-data read during the pause changes TimerRD.Interval.
                isPause = false;
                btn_read.Enabled = false;
                btn_data_save.Enabled = false;
                timer1.Enabled = true;

                if (isNewType)
                {
                    TimerRD.Interval = 100;/* 上位机等待时间*/
                }
                else
                {
                    TimerRD.Interval = 50;/* 上位机等待时间*/
                }

                m_ErrSendTimes = 0;
                if (language == 0)
                {
                    btn_start.Text = "暂停采集";
                }
                else if (language == 1)
                {
                    btn_start.Text = "暫停採集";
                }
                else
                {
                    btn_start.Text = "PAUSE";
                }
                return;
            }

        }

        /// <summary>
        /// Rewrites the start caption in the current language while keeping its state (idle, PAUSE
        /// or Continue). The language routines call it so that btn_start_Click still recognises the
        /// caption afterwards.
        /// </summary>
        private void text_btn_start()
        {
            if (btn_start.Text == "实时数据" || btn_start.Text == "Collect RT Data" || btn_start.Text == "實時數據")
            {
                if (language == 0)
                {
                    btn_start.Text = "实时数据";
                }
                else if (language == 1)
                {
                    btn_start.Text = "實時數據";
                }
                else
                {
                    btn_start.Text = "Collect RT Data";
                }
                return;
            }

            if (btn_start.Text == "暂停采集" || btn_start.Text == "PAUSE" || btn_start.Text == "暫停採集")
            {
                if (language == 0)
                {
                    btn_start.Text = "暂停采集";
                }
                else if (language == 1)
                {
                    btn_start.Text = "暫停採集";
                }
                else
                {
                    btn_start.Text = "PAUSE";
                }

                return;
            }

            if (btn_start.Text == "继续采集" || btn_start.Text == "Continue" || btn_start.Text == "繼續採集")
            {
                if (language == 0)
                {
                    btn_start.Text = "继续采集";
                }
                else if (language == 1)
                {
                    btn_start.Text = "繼續採集";
                }
                else
                {
                    btn_start.Text = "Continue";
                }

                return;
            }
        }

        /// <summary>
        /// Same for the stop button's two states, STOP and CLEAR; the Chinese CLEAR text is
        /// identical in both scripts.
        /// </summary>
        private void text_btn_stop()
        {
            if (btn_stop.Text == "停止采集" || btn_stop.Text == "STOP" || btn_stop.Text == "停止採集")
            {
                if (language == 0)
                {
                    btn_stop.Text = "停止采集";
                }
                else if (language == 1)
                {
                    btn_stop.Text = "停止採集";
                }
                else
                {
                    btn_stop.Text = "STOP";
                }
                return;
            }

            if (btn_stop.Text == "CLEAR" || btn_stop.Text == "清空列表")
            {
                if (language == 0)
                {
                    btn_stop.Text = "清空列表";
                }
                else if (language == 1)
                {
                    btn_stop.Text = "清空列表";
                }
                else
                {
                    btn_stop.Text = "CLEAR";
                }
                return;

            }
        }

        /// <summary>
        /// Paces a live run. While the run is on and no more than testTime minutes have passed,
        /// each unpaused tick numbers and sends one live request and arms TimerRD to collect the
        /// reply. Once time runs out or testFlag is cleared, the run ends: the timer stops, reading
        /// and saving are offered, start is disabled and stop becomes CLEAR.
        /// </summary>
        private void timerTest_Tick(object sender, EventArgs e)
        {
            TimeSpan span = System.DateTime.Now - start;
            // The check is <=, so a tick that lands exactly on the duration still sends; with 10
            // minutes and 2 s, the tick at about 10:00 is the last one.
            if (testFlag && span.TotalMinutes <= testTime)
            {
                if (!isPause)
                {
                    // index is increased before the send, so the reply row carries this request's
                    // count.
                    index++;
                    m_LastCmd = CMD_RTD;
                    SendCommand(CMD_RTD);
                    TimerRD.Enabled = true;
                }
            }
            else
            {
                testFlag = false;
                timerTest.Enabled = false;
                btn_read.Enabled = true;

                if (isDataReadCompleted)
                    btn_save.Enabled = true;
                else
                    btn_save.Enabled = false;

                btn_data_save.Enabled = true;
                // Start is disabled when the run ends; the CLEAR branch of btn_stop_Click enables
                // it again, so a finished list must be cleared before a new run.
                btn_start.Enabled = false;

                if (language == 0)
                {
                    btn_stop.Text = "清空列表";
                }
                else if (language == 1)
                {
                    btn_stop.Text = "清空列表";
                }
                else
                {
                    btn_stop.Text = "CLEAR";
                }
            }
        }

        /// <summary>
        /// In the STOP state, asks for confirmation and ends the run the same way timerTest_Tick
        /// does, and also halts the autosave. In the CLEAR state, empties the live list and returns
        /// the start controls to idle so a new run can be set up.
        /// </summary>
        private void btn_stop_Click(object sender, EventArgs e)
        {
            if (btn_stop.Text == "停止采集" || btn_stop.Text == "STOP" || btn_stop.Text == "停止採集")
            {
                string show_text = "";
                string show_text_title = "";
                if (language == 0)
                {
                    show_text = "是否确定停止实时采集";
                    show_text_title = "提示";
                }
                else if (language == 1)
                {
                    show_text = "是否確定停止實時採集";
                    show_text_title = "提示";
                }
                else
                {
                    show_text = "The RT data collection will be stopped! Are you sure to continue?";
                    show_text_title = "Tips";
                }

                // Cancel leaves the run going unchanged.
                if (MessageBox.Show(show_text, show_text_title, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    testFlag = false;
                    timerTest.Enabled = false;
                    btn_read.Enabled = true;

                    if (isDataReadCompleted)
                        btn_save.Enabled = true;
                    else
                        btn_save.Enabled = false;

                    btn_data_save.Enabled = true;
                    btn_start.Enabled = false;
                    timer1.Enabled = false;

                    if (language == 0)
                    {
                        btn_stop.Text = "清空列表";
                    }
                    else if (language == 1)
                    {
                        btn_stop.Text = "清空列表";
                    }
                    else
                    {
                        btn_stop.Text = "CLEAR";
                    }
                }
            }
            else if (btn_stop.Text == "CLEAR" || btn_stop.Text == "清空列表")
            {
                // Stop stays disabled until the next run enables it.
                btn_stop.Enabled = false;
                btn_start.Enabled = true;
                btn_data_save.Enabled = false;
                lv_rl_data.Items.Clear();
                cb_delay.Enabled = true;
                cb_time.Enabled = true;

                if (language == 0)
                {
                    btn_start.Text = "实时数据";
                }
                else if (language == 1)
                {
                    btn_start.Text = "實時數據";
                }
                else
                {
                    btn_start.Text = "Collect RT Data";
                }
            }
        }

        /// <summary>
        /// Exports the stored-data list. Column headers become DataTable columns, each row's
        /// subitems fill the cells in column order, and ExcelHelper writes an .xls named with
        /// today's date plus -Data in the chosen folder. A return of -1 from DataTableToExcel is
        /// reported as failure.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            if (lv_data.Items.Count <= 0)
            {
                if (language == 0)
                    MessageBox.Show("当前数据列表中无数据，请先从设备中读取数据!", "提示");
                else if (language == 1)
                    MessageBox.Show("當前數據列表中無數據，請先從設備中讀取數據!", "提示");
                else
                    MessageBox.Show("There is no data in the current data list, Please read the data from the device!", "Tips");
                return;
            }

            // 数据源
            DataTable dataTable = new DataTable();  //数据源
            //添加列
            for (int i = 0; i < lv_data.Columns.Count; i++)
            {

                // Headers are trimmed and used as column names, so the sheet headings follow the
                // current language.
                dataTable.Columns.Add(lv_data.Columns[i].Text.Trim());
            }
            //添加行
            for (int i = 0; i < lv_data.Items.Count; i++)
            {
                DataRow dr = dataTable.NewRow();
                //遍历每行的每一列
                for (int j = 0; j < lv_data.Columns.Count; j++)
                {

                    // SubItems[j] lines up with column j because each row was built with its
                    // number, wavelength and power in that order.
                    dr[j] = lv_data.Items[i].SubItems[j].Text.Trim();
                }
                dataTable.Rows.Add(dr);
            }

            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                string path = folderDialog.SelectedPath;
                //设置文件名称
               string name = System.DateTime.Now.ToString("yyyy-MM-dd") + "-Data";

                ExcelHelper helper = new ExcelHelper(Path.Combine(path, name + ".xls"));

                string sheetName;
                if(language == 0)
                {
                    sheetName = "光万用表";
                }
                else if(language == 1)
                {
                    sheetName = "光萬用表";
                }
                else
                {
                    sheetName = "Optical Multi Meter";
                }
                if (-1 != helper.DataTableToExcel(dataTable, sheetName, true))
                {
                    if (language == 0)
                        MessageBox.Show("数据导出excel成功!", "提示");
                    else if (language == 1)
                        MessageBox.Show("數據導出excel成功!", "提示");
                    else
                        MessageBox.Show("Data export excel success!", "Tips");
                }
                else
                {
                    if (language == 0)
                        MessageBox.Show("数据导出excel失败!", "提示");
                    else if (language == 1)
                        MessageBox.Show("數據導出excel失敗!", "提示");
                    else
                        MessageBox.Show("Data export excel failure!", "Tips");
                }
            }
        }

        /// <summary>
        /// Manual export of the live list to the chosen folder, named with today's date plus
        /// -RTData.xls, with result messages shown through mode 1 of saveToExls.
        /// </summary>
        private void btn_data_save_Click(object sender, EventArgs e)
        {
            if (lv_rl_data.Items.Count <= 0)
            {
                if (language == 0)
                    MessageBox.Show("当前数据列表中无数据，请先从设备中读取数据!", "提示");
                else if (language == 1)
                    MessageBox.Show("當前數據列表中無數據，請先從設備中讀取數據!", "提示");
                else
                    MessageBox.Show("There is no data in the current data list, Please read the data from the device!", "Tips");
                return;
            }

            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                string path = folderDialog.SelectedPath;
                //设置文件名称
                string name = System.DateTime.Now.ToString("yyyy-MM-dd") + "-RTData";

                saveToExls(Path.Combine(path, name + ".xls"), 1);
            }
        }

        /// <summary>
        /// Builds a DataTable from the live list in the same way btn_save_Click does for stored
        /// data, and writes it with ExcelHelper. num 1 shows a success or failure message; any
        /// other value, such as the 2 timer1 passes, writes without messages.
        /// </summary>
        private void saveToExls(string path, int num)
        {
            // 数据源
            DataTable dataTable = new DataTable();  //数据源
            //添加列
            for (int i = 0; i < lv_rl_data.Columns.Count; i++)
            {

                dataTable.Columns.Add(lv_rl_data.Columns[i].Text.Trim());
            }
            //添加行
            for (int i = 0; i < lv_rl_data.Items.Count; i++)
            {
                DataRow dr = dataTable.NewRow();
                //遍历每行的每一列
                for (int j = 0; j < lv_rl_data.Columns.Count; j++)
                {

                    dr[j] = lv_rl_data.Items[i].SubItems[j].Text.Trim();
                }
                dataTable.Rows.Add(dr);
            }

            ExcelHelper helper = new ExcelHelper(path);

            string sheetName;
            if (language == 0)
            {
                sheetName = "光万用表";
            }
            else if (language == 1)
            {
                sheetName = "光萬用表";
            }
            else
            {
                sheetName = "Optical Multi Meter";
            }

            if (-1 != helper.DataTableToExcel(dataTable, sheetName, true))
            {
                if (num == 1)
                {
                    if (language == 0)
                        MessageBox.Show("数据导出excel成功!", "提示");
                    else if (language == 1)
                        MessageBox.Show("數據導出excel成功!", "提示");
                    else
                        MessageBox.Show("Data export excel success!", "Tips");
                }
            }
            else
            {
                if (num == 1)
                {
                    if(language == 0)
                        MessageBox.Show("数据导出excel失败!", "提示");
                    else if(language == 1)
                        MessageBox.Show("數據導出excel失敗!", "提示");
                    else
                        MessageBox.Show("Data export excel failure!", "Tips");
                }
            }
        }

        private void tsmi_about_Click(object sender, EventArgs e)
        {
            if (language == 0)
                MessageBox.Show("软件版本：V0.2.5");
            else if (language == 1)
                MessageBox.Show("軟件版本：V0.2.5");
            else
                MessageBox.Show("Software Version：V0.2.5");
        }

        /// <summary>
        /// Asks before closing. On OK, timerTest and TimerRD are stopped and the form closes;
        /// Cancel keeps the form open.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            string s_text = "";
            string s_title = "";

            if (language == 0)
            {
                s_text = "软件将关闭！是否继续？";
                s_title = "提示";
            }
            else if(language == 1)
            {
                s_text = "軟件將關閉！是否繼續？";
                s_title = "提示";
            }
            else
            {
                s_text = "The software will be closed! Are you sure to continue?";
                s_title = "Tips";
            }

            if (MessageBox.Show(s_text, s_title, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                timerTest.Enabled = false;
                TimerRD.Enabled = false;
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Refuses a language change during a live run and answers in the current language;
        /// otherwise switches to English. language is set before EN_Text because the delay
        /// selection event that EN_Text raises reads it.
        /// </summary>
        private void tsmi_en_Click(object sender, EventArgs e)
        {
            if (testFlag)
            {
                string s_text = "";
                string s_title = "";

                if (language == 0)
                {
                    s_text = "软件正在测试中，请稍后修改语言.";
                    s_title = "提示";
                }
                else if (language == 1)
                {
                    s_text = "軟件正在測試中，請稍後修改語言.";
                    s_title = "提示";
                }
                else
                {
                    s_text = "The software is being tested. Please change the language later.";
                    s_title = "Tips";
                }

                MessageBox.Show(s_text, s_title);

            }
            else
            {
                language = 2;
                EN_Text();
            }
        }

        /// <summary>
        /// Simplified Chinese counterpart of the English menu handler, with the same refusal during
        /// a live run.
        /// </summary>
        private void tsmi_ch_Click(object sender, EventArgs e)
        {
            if (testFlag)
            {
                string s_text = "";
                string s_title = "";

                if (language == 0)
                {
                    s_text = "软件正在测试中，请稍后修改语言.";
                    s_title = "提示";
                }
                else if (language == 1)
                {
                    s_text = "軟件正在測試中，請稍後修改語言.";
                    s_title = "提示";
                }
                else
                {
                    s_text = "The software is being tested. Please change the language later.";
                    s_title = "Tips";
                }

                MessageBox.Show(s_text, s_title);

            }
            else
            {
                language = 0;
                CH_Text();
            }
        }

        /// <summary>
        /// Traditional Chinese counterpart of the English menu handler, with the same refusal
        /// during a live run.
        /// </summary>
        private void traditionalChineseToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (testFlag)
            {
                string s_text = "";
                string s_title = "";

                if (language == 0)
                {
                    s_text = "软件正在测试中，请稍后修改语言.";
                    s_title = "提示";
                }
                else if (language == 1)
                {
                    s_text = "軟件正在測試中，請稍後修改語言.";
                    s_title = "提示";
                }
                else
                {
                    s_text = "The software is being tested. Please change the language later.";
                    s_title = "Tips";
                }

                MessageBox.Show(s_text, s_title);

            }
            else
            {
                language = 1;
                CHTW_Text();
            }
        }

        /// <summary>
        /// Offers durations that suit the chosen period, then selects the first one. Short periods
        /// get short runs: 0.2 s offers up to 8 hours, about 144000 requests, while 10 minutes
        /// offers up to 360 days, about 51840. Each caption added here must match a string that
        /// btn_start_Click turns into minutes, or the duration is not applied.
        /// </summary>
        private void cb_delay_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cb_delay.SelectedIndex;
            cb_time.Items.Clear();

            if(index == 0)//0.2 s
            {
                if (language == 0)
                {
                    cb_time.Items.Add("10 分钟");
                    cb_time.Items.Add("30 分钟");
                    cb_time.Items.Add("1 小时");
                    cb_time.Items.Add("8 小时");
                }
                else if(language == 1)
                {
                    cb_time.Items.Add("10 分鐘");
                    cb_time.Items.Add("30 分鐘");
                    cb_time.Items.Add("1 小時");
                    cb_time.Items.Add("8 小時");
                }
                else
                {
                    cb_time.Items.Add("10 m");
                    cb_time.Items.Add("30 m");
                    cb_time.Items.Add("1 h");
                    cb_time.Items.Add("8 h");
                }
            }else if(index == 1)//2s
            {
                if (language == 0)
                {
                    cb_time.Items.Add("10 分钟");
                    cb_time.Items.Add("30 分钟");
                    cb_time.Items.Add("8 小时");
                    cb_time.Items.Add("24 小时");
                }
                else if(language == 1)
                {
                    cb_time.Items.Add("10 分鐘");
                    cb_time.Items.Add("30 分鐘");
                    cb_time.Items.Add("8 小時");
                    cb_time.Items.Add("24 小時");
                }
                else
                {
                    cb_time.Items.Add("10 m");
                    cb_time.Items.Add("30 m");
                    cb_time.Items.Add("8 h");
                    cb_time.Items.Add("24 h");
                }
            }
            else if (index == 2)//15s
            {
                if (language == 0)
                {
                    cb_time.Items.Add("1 小时");
                    cb_time.Items.Add("24 小时");
                    // The day captions put two spaces between number and unit, exactly as
                    // btn_start_Click compares them.
                    cb_time.Items.Add("3  天");
                    cb_time.Items.Add("7  天");
                }
                else if (language == 1)
                {
                    cb_time.Items.Add("1 小時");
                    cb_time.Items.Add("24 小時");
                    cb_time.Items.Add("3  天");
                    cb_time.Items.Add("7  天");
                }
                else
                {
                    cb_time.Items.Add("1 h");
                    cb_time.Items.Add("24 h");
                    cb_time.Items.Add("3  d");
                    cb_time.Items.Add("7  d");
                }
            }
            else if (index == 3)//60s
            {
                if (language == 0)
                {
                    cb_time.Items.Add("1 小时");
                    cb_time.Items.Add("24 小时");
                    cb_time.Items.Add("7  天");
                    cb_time.Items.Add("30  天");
                }
                else if (language == 1)
                {
                    cb_time.Items.Add("1 小時");
                    cb_time.Items.Add("24 小時");
                    cb_time.Items.Add("7  天");
                    cb_time.Items.Add("30  天");
                }
                else
                {
                    cb_time.Items.Add("1 h");
                    cb_time.Items.Add("24 h");
                    cb_time.Items.Add("7  d");
                    cb_time.Items.Add("30  d");
                }
            }
            else if (index == 4)//3分钟
            {
                if (language == 0)
                {
                    cb_time.Items.Add("24 小时");
                    cb_time.Items.Add("7  天");
                    cb_time.Items.Add("30  天");
                    cb_time.Items.Add("120  天");
                }
                else if (language == 1)
                {
                    cb_time.Items.Add("24 小時");
                    cb_time.Items.Add("7  天");
                    cb_time.Items.Add("30  天");
                    cb_time.Items.Add("120  天");
                }
                else
                {
                    cb_time.Items.Add("24 h");
                    cb_time.Items.Add("7  d");
                    cb_time.Items.Add("30  d");
                    cb_time.Items.Add("120  d");
                }
            }
            else if (index == 5)//10分钟
            {
                if (language == 0)
                {
                    cb_time.Items.Add("24 小时");
                    cb_time.Items.Add("7  天");
                    cb_time.Items.Add("30  天");
                    cb_time.Items.Add("360  天");
                }
                else if (language == 1)
                {
                    cb_time.Items.Add("24 小時");
                    cb_time.Items.Add("7  天");
                    cb_time.Items.Add("30  天");
                    cb_time.Items.Add("360  天");
                }
                else
                {
                    cb_time.Items.Add("24 h");
                    cb_time.Items.Add("7  d");
                    cb_time.Items.Add("30  d");
                    cb_time.Items.Add("360  d");
                }
            }

            cb_time.SelectedIndex = 0;
        }

        /// <summary>
        /// Autosaves a non-empty live list every 600000 ms (ten minutes, the interval set in the
        /// designer). The file goes to RTDataTemp under the working directory and is named by month
        /// and day, so every save on the same day targets the same file; saveToExls mode 2 writes
        /// it without messages.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (lv_rl_data.Items.Count > 0)
            {
                //设置文件名称
                string name = System.DateTime.Now.ToString("MMdd");
                // The folder is created on first use.
                string path = Directory.GetCurrentDirectory() + "\\RTDataTemp";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                path = path + "\\" + name + ".xls";
                saveToExls(path, 2);
            }
        }

        /// <summary>
        /// Shows the count of waiting bytes on the progress bar during a dump upload. If reading
        /// the count throws, the port is closed and the UI reset as disconnected, and the next
        /// TimerRD tick then finds the port closed. Once the count reaches dataBytes, TimerRD is
        /// set to 50 ms so a newer-type upload is decoded soon after it completes instead of after
        /// its 60 s wait.
        /// </summary>
        private void TimerPB_Tick(object sender, EventArgs e)
        {
            int ReadBufferlen = 0;
            try
            {
                ReadBufferlen = m_SerialPort.BytesToRead;//字节  
            }
            catch (Exception)
            {
                m_SerialPort.Close();
                cb_port.Enabled = true;
                btn_connect.Enabled = true;
                btn_read.Enabled = false;
                btn_data_save.Enabled = false;
                btn_start.Enabled = false;
                btn_stop.Enabled = false;
                btn_save.Enabled = false;
                cb_delay.Enabled = false;
                cb_time.Enabled = false;
                TimerPB.Enabled = false;

                if (language == 0)
                    MessageBox.Show("与设备连接断开", "提示");
                else if(language == 1)
                    MessageBox.Show("與設備連接斷開", "提示");
                else
                    MessageBox.Show("Disconnect from device", "Tips");
            }

            // After a failed read the bar drops to 0, because ReadBufferlen keeps its starting
            // value.
            data_Rx.Value = ReadBufferlen;
            if(dataBytes == data_Rx.Value)
                TimerRD.Interval = 50;/* 上位机等待时间*/

        }
    }
}
