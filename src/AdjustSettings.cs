using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace FirmwareUpdater
{
    public partial class AdjustSettings : Form
    {
        /// <summary>
        /// Set by Main before ShowDialog: the device's port name, the port that Main left open,
        /// and the firmware version on the device.
        /// </summary>
        public string sASComPort;
        public SerialPort TestPort;
        public string sFW_Ver;

        public AdjustSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the port and firmware version, then asks the device for its settings with 'S'.
        /// The reply is one NAME=VALUE a line.
        /// </summary>
        private void AdjustSettings_Load(object sender, EventArgs e)
        {
            PortLabel.Text = "Port: " + sASComPort;
            FirmwareLabel.Text = "Firmware Version: " + sFW_Ver;
            try
            {
                TestPort.Write("S");
                Thread.Sleep(500);
                SettingsTextBox.Lines = TestPort.ReadExisting().Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }

        /// <summary>
        /// Checks every non-empty line before anything is sent, then writes each as 'W' + line +
        /// '\n'. The device answers '!' when it stored the value.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            string[] sSettings = SettingsTextBox.Lines.Select(s => s.Trim()).Where(s => s != "").ToArray();
            foreach (string sSetting in sSettings)
            {
                int iEquals = sSetting.IndexOf('=');
                if (iEquals < 1 || iEquals == sSetting.Length - 1)
                {
                    MessageBox.Show("Each setting must read NAME=VALUE: " + sSetting, "Advanced Settings");
                    return;
                }
            }
            try
            {
                foreach (string sSetting in sSettings)
                {
                    TestPort.Write("W" + sSetting + "\n");
                    if ((char)TestPort.ReadChar() != '!')
                    {
                        MessageBox.Show("The Lightning Bug Plus™ refused the setting " + sSetting, "Advanced Settings");
                        return;
                    }
                }
                MessageBox.Show("Settings saved", "Advanced Settings");
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
