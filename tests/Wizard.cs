using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FirmwareUpdater.Tests
{
    /// <summary>
    /// Drives the real Main form: clicks its buttons, answers its message boxes from a timer
    /// (recording their texts), and plugs in and unplugs the stand-in device (stubs/device.py).
    /// </summary>
    sealed class Wizard : IDisposable
    {
        public readonly Main Form = new Main();
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> DeviceLog = new List<string>();
        /// <summary>Answers for Yes/No boxes, in order; other boxes get OK.</summary>
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        /// <summary>Run once on the Advanced Settings dialog when it shows.</summary>
        public Action<Form> OnDialog;
        /// <summary>
        /// Unplug the device 250 ms after it prints a line starting with this: after a record's
        /// answer is read and before the next record is written.
        /// </summary>
        public string UnplugAt;
        public Process Device;
        readonly HashSet<Form> answered = new HashSet<Form>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

        public Wizard()
        {
            timer.Tick += Answer;
            timer.Start();
            Form.Show();
        }

        void Answer(object sender, EventArgs e)
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!answered.Add(open))
                    continue;
                if (open.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add((string)Get(open, "msgbox_text"));
                    bool yesNo = (MessageBoxButtons)Get(open, "msgbox_buttons") == MessageBoxButtons.YesNo;
                    open.DialogResult = yesNo ? Answers.Dequeue() : DialogResult.OK;
                }
                else if (open is AdjustSettings && OnDialog != null)
                    open.BeginInvoke(OnDialog, open);
                else
                    answered.Remove(open);
            }
        }

        public static object Get(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public T Control<T>(string name) => (T)Get(Form, name);

        public void Click(params string[] buttons)
        {
            foreach (string button in buttons)
                ((Button)Get(Form, button)).PerformClick();
        }

        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        public string[] Log()
        {
            lock (DeviceLog)
                return DeviceLog.ToArray();
        }

        /// <summary>Starts the stand-in device and returns the port it linked.</summary>
        public string Plug(string arguments)
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/device.py");
            Device = new Process { StartInfo = new ProcessStartInfo("python3", script + " " + arguments) { UseShellExecute = false, RedirectStandardOutput = true } };
            Device.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null)
                    return;
                lock (DeviceLog)
                    DeviceLog.Add(e.Data);
                if (UnplugAt != null && e.Data.StartsWith(UnplugAt))
                {
                    Thread.Sleep(250);
                    Unplug();
                }
            };
            Device.Start();
            Device.BeginOutputReadLine();
            WaitFor(() => Log().Length > 0);
            return Log()[0];
        }

        /// <summary>Stops the stand-in with SIGTERM, so that it removes its link.</summary>
        public void Unplug()
        {
            if (Device == null || Device.HasExited)
                return;
            Process.Start("kill", "-TERM " + Device.Id).WaitForExit();
            Device.WaitForExit(5000);
        }

        /// <summary>Steps 1 to 4 with the device plugged in after step 1.</summary>
        public string ToStep5(string arguments)
        {
            Click("Step1NextButton");
            string port = Plug(arguments);
            Click("Step2NextButton", "Step3NextButton", "Step4NextButton");
            return port;
        }

        public void Dispose()
        {
            timer.Dispose();
            Unplug();
            Form.Dispose();
        }
    }
}
