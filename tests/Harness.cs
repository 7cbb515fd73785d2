using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALNEVAN.Tests
{
    /// <summary>
    /// A socat pty pair: the program's end is listed in PNP_ENTITIES, and the meter stand-in (or
    /// a test's own peer) answers on the far end.
    /// </summary>
    sealed class Line : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "ralnevan-" + Guid.NewGuid().ToString("N"));
        private readonly List<Process> processes = new List<Process>();

        public string Port { get { return Path.Combine(Dir, "ttyCH340"); } }

        public string Far { get { return Path.Combine(Dir, "ttyMeter"); } }

        public Line(string version = null, params string[] records)
        {
            Directory.CreateDirectory(Dir);
            Run("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + Far);
            Ui.Until(() => File.Exists(Far));
            if (version != null)
            {
                string file = Path.Combine(Dir, "records.txt");
                File.WriteAllLines(file, records.Length > 0 ? records : File.ReadAllLines(Path.Combine(Ui.Root, "stubs", "records.txt")));
                Run("mono", "Meter.exe " + Far + " \"" + version + "\" " + file);
            }
            Environment.SetEnvironmentVariable("PNP_ENTITIES", "USB-SERIAL CH340 (" + Port + ")");
        }

        /// <summary>
        /// Answers on the far end in the test's place: each byte the program sends is handed to
        /// the answer with the far end's output, which is flushed after it.
        /// </summary>
        public void Peer(Action<int, Stream> answer)
        {
            Thread peer = new Thread(() =>
            {
                try
                {
                    using (FileStream input = new FileStream(Far, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (FileStream output = new FileStream(Far, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                    {
                        int b;
                        while ((b = input.ReadByte()) >= 0)
                        {
                            answer(b, output);
                            output.Flush();
                        }
                    }
                }
                catch (IOException)
                {
                }
            }) { IsBackground = true };
            peer.Start();
        }

        private void Run(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments) { UseShellExecute = false };
            info.EnvironmentVariables.Remove("LD_PRELOAD");
            processes.Add(Process.Start(info));
        }

        public void Dispose()
        {
            Form1.m_SerialPort.Close();
            foreach (Process process in processes)
            {
                // socat ends by itself once the program's end of the pair is closed, and the meter with it.
                try
                {
                    process.Kill();
                }
                catch (InvalidOperationException)
                {
                }
                process.WaitForExit();
            }
            Environment.SetEnvironmentVariable("PNP_ENTITIES", null);
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// Drives Form1 as a user would: it is created and shown as Program does, its buttons are
    /// clicked, and its message and folder boxes are answered.
    /// </summary>
    static class Ui
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));

        /// <summary>
        /// Creates and shows Form1 as Program does, runs the body, then closes the window.
        /// </summary>
        public static void Window(Action<Form1> body, string culture = "en-US")
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            try
            {
                body(form);
            }
            finally
            {
                if (!form.IsDisposed)
                {
                    Answer(form.Close);
                }
            }
        }

        /// <summary>
        /// Connects a new window to the far end of the line, runs the body, then closes both.
        /// </summary>
        public static void Connected(Line line, Action<Form1> body)
        {
            using (line)
            {
                Window(form =>
                {
                    form.Press("btn_connect");
                    Assert.True(Until(() => form.Get<Button>("btn_start").Enabled), "connected");
                    body(form);
                });
            }
        }

        public static T Get<T>(this Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Press(this Form1 form, string button)
        {
            form.Get<Button>(button).PerformClick();
        }

        public static ListView.ListViewItemCollection Rows(this Form1 form, string list)
        {
            return form.Get<ListView>(list).Items;
        }

        public static string[] Row(this ListViewItem item)
        {
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        /// <summary>
        /// Pumps events until the condition holds; false when it does not within the time.
        /// </summary>
        public static bool Until(Func<bool> condition, int milliseconds = 15000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void Wait(int milliseconds)
        {
            Until(() => false, milliseconds);
        }

        /// <summary>
        /// Runs the action, answering each message box it opens with the answer and each folder
        /// box with the folder, and returns the messages' texts.
        /// </summary>
        public static List<string> Answer(Action action, DialogResult answer = DialogResult.OK, string folder = null)
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                {
                    BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                    if (box.GetType().Name == "MessageBoxForm")
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", flags).GetValue(box));
                        box.DialogResult = answer;
                    }
                    else if (box.GetType().Name == "DialogForm")
                    {
                        object dialog = box.GetType().GetField("owner", flags).GetValue(box);
                        dialog.GetType().GetField("selectedPath", flags).SetValue(dialog, folder);
                        box.DialogResult = DialogResult.OK;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }
    }
}
