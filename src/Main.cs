/*
 * Walks the user through a step-by-step firmware update for a serial-port device, with each step's
 * Next button disabling itself and enabling the next step. Step 1 records the COM port names, Step
 * 4 lists them again and takes the first name not seen before as the device port (sLBCompPort),
 * and Step 5 opens that port into TestPort and asks the device for its version. When an update is
 * started, FW_Update picks an embedded firmware resource from the device's reply, DecodeHexData
 * turns it into Intel HEX records in sHexData2Send, and the records are sent one at a time while
 * the device answers '+'. Step 1 must run before Step 4, and Step 5 before the update, because the
 * later steps read the port snapshot and the open TestPort left by the earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace FirmwareUpdater
{
    public partial class Main : Form
    {
        /// <summary>
        /// The four iFirmwareByte values are parsed from the first eight characters of the firmware
        /// file, and iLineNo is the index of the next record FW_Update sends.
        /// </summary>
        int iFirmwareByteFour, iFirmwareByteThree, iFirmwareByteTwo, iFirmwareByteOne, iLineNo;
        int iOldComPortCount, iNewComPortCount;
        /// <summary>
        /// Each snapshot holds at most 100 port names; the counts are reset on every scan, but the
        /// arrays are not cleared.
        /// </summary>
        string[] sOldComPortArray = new string[100];
        string[] sNewComPortArray = new string[100];
        /// <summary>
        /// Opened by GetFirmwareVersion and left open, so FW_Update and the AdjustSettings dialog
        /// keep using the same connection.
        /// </summary>
        SerialPort TestPort { get; set; }
        /// <summary>
        /// Holds the detected device port name, and is set to "" whenever detection or the version
        /// query fails.
        /// </summary>
        string sLBCompPort;
        /// <summary>
        /// Holds the decoded records followed by one end-of-file record, so a firmware file can
        /// yield at most 24999 data records.
        /// </summary>
        string[] sHexData2Send = new string[25000];
        int iBoardGen;

        public Main()
        {
            InitializeComponent();
        }

        private void Main_Load(object sender, EventArgs e)
        {
            this.Text = "Lightning Bug Plus™ Firmware Utility v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // At start only the Step 1 controls are active, and the progress bar stays hidden
            // until FW_Update shows it.
            this.Step2Label.Enabled = false;
            this.Step3Label.Enabled = false;
            this.Step4Label.Enabled = false;
            this.Step5Label.Enabled = false;
            this.Step6Label.Enabled = false;
            this.Step7Label.Enabled = false;


            this.Step2NextButton.Enabled = false;
            this.Step3NextButton.Enabled = false;
            this.Step4NextButton.Enabled = false;
            this.Step5NextButton.Enabled = false;
            this.Step6NextButton.Enabled = false;
            this.Step7NextButton.Enabled = false;
            this.UpdateButton.Enabled = false;

            this.CurrentFirmwareLabel.Enabled = false;

            this.FWProgressBar.Visible = false;
        }

        /// <summary>
        /// Reads the whole file, takes an eight-character header, and turns the rest into 16-byte
        /// Intel HEX data records at addresses 0, 16, 32 and so on. It returns the number of data
        /// records; the end record stored after them is not counted.
        /// </summary>
        int DecodeHexData(String sFirmwareFile)
        {
            String input = "";
            int checksum = 0;
            int line_count = 0;
            int memlocation = 0;
            string hexData;

            using (FileStream fs = new FileStream(sFirmwareFile, FileMode.Open))
            {
                using (StreamReader sr = new StreamReader(fs))
                {
                    input = sr.ReadToEnd();
                    // Convert.ToInt16 on a string parses decimal text, so each header pair must be
                    // two decimal digits.
                    iFirmwareByteFour = Convert.ToInt16(input.Substring(0, 2));
                    iFirmwareByteThree = Convert.ToInt16(input.Substring(2, 2));
                    iFirmwareByteTwo = Convert.ToInt16(input.Substring(4, 2));
                    iFirmwareByteOne = Convert.ToInt16(input.Substring(6, 2));


                    // Everything after the header is treated as hex text; its length must be a
                    // multiple of 32, or the last Substring throws.
                    input = input.Substring(8);

                    for (int i = 0; i < input.Length; i += 32)
                    {
                        checksum = 0;
                        // Builds byte count 0x10, a four-digit address and record type 00, then 32
                        // hex characters (16 bytes) of data.
                        hexData = "10";
                        hexData += memlocation.ToString("X4");

                        memlocation += 16;

                        hexData += "00";
                        hexData += input.Substring(i, 32);

                        // Adds every byte of the record (count, address, type and data) modulo
                        // 256.
                        for (int j = 0; j < hexData.Length; j += 2)
                        {
                            int val = int.Parse(hexData.Substring(j, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                            checksum = (checksum + val) & 0xff;
                        }

                        // The checksum is the two's complement of that sum; the mask turns 256
                        // into 0 when the sum is 0. Example: record 0 with all-zero data sums to
                        // 0x10, giving 240, so the line is ":10000000" + 32 zeros + "F0".
                        checksum = 256 - (checksum);
                        checksum = checksum & 0xff;
                        sHexData2Send[line_count++] = ":" + hexData + checksum.ToString("X2");
                    }
                }
                fs.Close();

                // The end-of-file record goes in the slot after the last data record, at index
                // line_count, which is where FW_Update reaches it after the data.
                sHexData2Send[line_count] = ":00000001FF";
            }
            return line_count;
        }

        /// <summary>
        /// Takes the port snapshot that Step 4 compares against, so it must run before the device's
        /// port appears.
        /// </summary>
        private void Step1NextButton_Click(object sender, EventArgs e)
        {
            Step2NextButton.Enabled = true;
            Step2Label.Enabled = true;
            Step1NextButton.Enabled = false;
            Step1Label.Enabled = false;

            // Resets only the count; names from an earlier, longer scan can stay in later slots.
            this.iOldComPortCount = 0;
            string sOutBuffer = "";
            foreach (string strPort in SerialPort.GetPortNames())
            {
                this.sOldComPortArray[this.iOldComPortCount++] = strPort;
                sOutBuffer += strPort + Environment.NewLine;
            }
            if (DebugModeCheckbox.Checked)
            {
                MessageBox.Show(sOutBuffer, "Initial Com Ports Found");
            }
        }

        private void Step2NextButton_Click(object sender, EventArgs e)
        {
            Step3NextButton.Enabled = true;
            Step3Label.Enabled = true;
            Step2NextButton.Enabled = false;
            Step2Label.Enabled = false;
        }
        /// <summary>
        /// Busy-waits while pumping Windows messages, so the form keeps repainting and can still
        /// take clicks during serial pauses, unlike Thread.Sleep, which blocks the UI.
        /// </summary>
        private static void PauseForMilliSeconds(int MilliSecondsToPauseFor)
        {
            System.DateTime ThisMoment = System.DateTime.Now;
            System.TimeSpan duration = new System.TimeSpan(0, 0, 0, 0, MilliSecondsToPauseFor);
            System.DateTime AfterWards = ThisMoment.Add(duration);

            // Loops until the current time passes the deadline, so a value of 0 or less returns
            // after one DoEvents call.
            while (AfterWards >= ThisMoment)
            {
                System.Windows.Forms.Application.DoEvents();
                ThisMoment = System.DateTime.Now;

            }
        }
        static string getString(char[] arr)
        {
            return new string(arr);
        }

        private void Step3NextButton_Click(object sender, EventArgs e)
        {
            Step4NextButton.Enabled = true;
            Step4Label.Enabled = true;
            Step3NextButton.Enabled = false;
            Step3Label.Enabled = false;
        }

        /// <summary>
        /// Lists the ports again and picks the first name not in the Step 1 snapshot. On success
        /// Step 5 is enabled; otherwise the wizard returns to Step 1.
        /// </summary>
        private void Step4NextButton_Click(object sender, EventArgs e)
        {
            {
                Step4NextButton.Enabled = false;
                Step4Label.Enabled = false;

                bool bFoundNewComPort = false;
                // With debug mode off the loop runs once. With it on, it repeats until the port
                // count changes or the user declines to retry, which returns to Step 1.
                do
                {
                    // Blocks the UI thread for 1.5 s before each scan.
                    Thread.Sleep(1500);
                    this.iNewComPortCount = 0;
                    string sOutBuffer = "";
                    foreach (string strPort in SerialPort.GetPortNames())
                    {
                        this.sNewComPortArray[this.iNewComPortCount++] = strPort;
                        sOutBuffer += strPort + Environment.NewLine;
                    }

                    if (DebugModeCheckbox.Checked)
                    {

                        if (this.iOldComPortCount != this.iNewComPortCount)
                        {
                            MessageBox.Show(sOutBuffer, "New Com Ports Found");
                            bFoundNewComPort = true;
                        }
                        else
                        {
                            if (MessageBox.Show("Unable to detect your Lightning Bug Plus" + Environment.NewLine + "Do you want to try again?", "Looking for COM port", MessageBoxButtons.YesNo) != DialogResult.Yes)
                            {
                                sLBCompPort = "";
                                MessageBox.Show("Unable to find Lightning Bug Plus™, please start over!");
                                Step1Label.Enabled = true;
                                Step1NextButton.Enabled = true;
                                return;
                            }
                        }
                    }

                } while (DebugModeCheckbox.Checked && !bFoundNewComPort);


                Cursor.Current = Cursors.WaitCursor;
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();

                try
                {
                    if (stopwatch.ElapsedMilliseconds > 10000)
                        throw new Exception();

                    sLBCompPort = "";
                    // Unfilled slots are null in both arrays, so a null entry matches the null
                    // slots of the old snapshot and is skipped; only a real new name is taken.
                    foreach (var NewPort in sNewComPortArray)
                    {
                        if (!this.sOldComPortArray.Contains(NewPort))
                        {
                            sLBCompPort = NewPort;
                            break;
                        }

                    }

                    if (DebugModeCheckbox.Checked)
                    {
                        MessageBox.Show("Assumes Lightning Bug Plus™ was found at " + sLBCompPort);
                    }
                    // The exception only routes control into the catch below, which shares the
                    // "start over" handling.
                    if (sLBCompPort == "")
                        throw new Exception();

                    Step5Label.Enabled = true;
                    Step5NextButton.Enabled = true;

                }
                catch
                {
                    this.sLBCompPort = "";
                    MessageBox.Show("Unable to find Lightning Bug Plus™, please start over!");
                    Step1Label.Enabled = true;
                    Step1NextButton.Enabled = true;
                }

                stopwatch.Stop();
                Cursor.Current = Cursors.Default;

            }

        }

        /// <summary>
        /// Opens the device port, sends 'B', and parses a reply such as "LB+BootFW1.7" into "1.7",
        /// or "LB+Boot" followed by something other than "FW" into "NOFW". It returns "" when the
        /// port fails, nothing is received, or the reply lacks the "LB+Boot" prefix.
        /// </summary>
        String GetFirmwareVersion()
        {
            char[] Outdata = new char[1];
            char[] InData = new char[1000];
            string sFWVersion = "";
            int ibytenum = 0;
            try
            {
                // The new port is stored in TestPort and not closed here, because FW_Update and
                // AdjustSettings write to it later.
                this.TestPort = new SerialPort(sLBCompPort);
                this.TestPort.WriteTimeout = 100;
                TestPort.ReadTimeout = 100;

                TestPort.Open();

                // The line settings (38400 baud, no parity, 8 data bits, one stop bit, no
                // handshake) are applied after Open, and the 100 ms timeouts also govern the later
                // ReadChar calls in FW_Update.
                TestPort.BaudRate = 38400;
                TestPort.Parity = Parity.None;
                TestPort.DataBits = 8;
                TestPort.Handshake = Handshake.None;
                TestPort.StopBits = StopBits.One;

                Outdata[0] = 'B';
                TestPort.Write(Outdata, 0, 1);
                // Gives the device 500 ms to answer before the buffer is checked.
                PauseForMilliSeconds(500);

                if (TestPort.BytesToRead == 0)
                    throw new Exception();

                // Stops after 1000 characters; ibytenum reaches 1000 right after index 999 is
                // filled.
                while (TestPort.BytesToRead > 0)
                {
                    InData[ibytenum++] = (char)TestPort.ReadByte();
                    if (ibytenum > 999)
                        break;
                }

                // getString always builds a 1000-character string (unfilled slots are '\0'), so
                // these Substring calls cannot go out of range even after a short reply.
                if (getString(InData).Substring(0, 7) == "LB+Boot")
                {
                    if (getString(InData).Substring(7, 2) == "FW")
                    {
                        // Takes the three characters after "FW" as the version, such as "1.7".
                        sFWVersion = getString(InData).Substring(9, 3);
                        CurrentFirmwareLabel.Text = "Current Firmware Version: " + sFWVersion;
                        CurrentFirmwareLabel.Visible = true;

                    }
                    else
                    {
                        sFWVersion = "NOFW";
                        CurrentFirmwareLabel.Text = "No Firmware Loaded";
                        CurrentFirmwareLabel.Visible = true;
                    }
                    CurrentFirmwareLabel.Enabled = true;
                }

                // Blocks for 1.5 s after a successful query, before control returns to Step 5.
                System.Threading.Thread.Sleep(1500);
            }
            catch
            {
                return "";
            }
            return sFWVersion;
        }

        private void AbortButton_Click(object sender, EventArgs e)
        {
            // The progress bar shows only while an update runs; closing then would cut the flash short.
            if (this.FWProgressBar.Visible)
                return;
            this.Close();
        }

        private void UpdateButton_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Please Note: The Lightning Bug Plus will automaticallly power down during this step");

            UpdateButton.Text = "! PROCESSING - DO NOT INTERRUPT !";
            // Off while the update runs, so that a click during its pauses cannot start a second one.
            UpdateButton.Enabled = false;

            // FW_Update runs on the UI thread, so the form responds only during its
            // PauseForMilliSeconds calls.
            if (FW_Update())
            {
                Step6Label.Enabled = true;
                Step6NextButton.Enabled = true;
                // The version shown is fixed text, not read back from the device.
                CurrentFirmwareLabel.Text = "Current Firmware Version: 1.7" ;
            }
            else
            {
                // A failed update closes the whole form, so the user has to restart the utility.
                MessageBox.Show("Failed to commplete update, please try again!");
                this.Close();
            }
            // The button stays disabled after an update, so a second update needs the wizard to be
            // run again.
            this.UpdateButton.Text = "START UPDATE";
            this.UpdateButton.Enabled = false;

            this.FWProgressBar.Visible = false;
        }

        /// <summary>
        /// Sends '~' twice and collects the replies, picks generation 1 or 2 from them, extracts
        /// the matching embedded firmware to "tempfw", and decodes it. It then streams the records
        /// while the device keeps answering '+'. It returns true only if the device ends with '!',
        /// after which 'G' is sent.
        /// </summary>
        bool FW_Update()
        {
            char[] outData = new char[1];
            char[] outDataPage = new char[25000];
            char[] inData = new char[25000];

            int ibytenum = 0;
            int iHexDataLines = 0;

            // Minimum 1 with Maximum set to the record count gives one PerformStep per record
            // sent.
            this.FWProgressBar.Minimum = 1;
            this.FWProgressBar.Step = 1;
            this.FWProgressBar.Visible = true;
            bool bProgrammingResult = false;

            this.iLineNo = 0;

            outData[0] = '~';

            try
            {
                TestPort.Write(outData, 0, 1);
                PauseForMilliSeconds(1500);
                // Both replies go into the same buffer through ibytenum, so the second reply
                // follows the first.
                while (TestPort.BytesToRead > 0)
                {
                    inData[ibytenum++] = (char)TestPort.ReadByte();
                    if (ibytenum > 999)
                        break;
                }

                outData[0] = '~';
                TestPort.Write(outData, 0, 1);
                PauseForMilliSeconds(1500);
                while (TestPort.BytesToRead > 0)
                {
                    inData[ibytenum++] = (char)TestPort.ReadByte();
                    if (ibytenum > 999)
                        break;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
                return false;
            }
            char cInChar;

            int ProgramGen;
            // The character at index 11 of the combined reply chooses the generation: '1' gives
            // generation 2, anything else (including '\0' when nothing arrived) gives generation
            // 1.
            if (inData[11] != '1')
                ProgramGen = 1;
            else
                ProgramGen = 2;

            PauseForMilliSeconds(1500);
            int iCount;
            string sHexData;
            System.IO.FileStream fsHexFile;
            string[] sFilenames;
            string[] sManifestResourceNames;
            switch (ProgramGen)
            {
                case 1:
                    iCount = 0;
                    // Writes the firmware to "tempfw" in the current working directory, replacing
                    // any existing file.
                    fsHexFile = System.IO.File.Create("tempfw");
                    sFilenames = new string[100];
                    // Expects at least one manifest resource name containing "GEN1"; the first
                    // match in the listed order is used.
                    sManifestResourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
                    foreach (string sRn in sManifestResourceNames)
                    {
                        if (sRn.Contains("GEN1"))
                        {
                            sFilenames[iCount++] = sRn;
                        }
                    }

                    System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(sFilenames[0]).CopyTo(fsHexFile);

                    fsHexFile.Close();
                    // Fills sHexData2Send and returns the data record count, which also sets the
                    // progress bar's Maximum.
                    iHexDataLines = DecodeHexData("tempfw");
                    this.FWProgressBar.Maximum = iHexDataLines;

                    try
                    {
                        // After 'P', the device's first reply is read with the 100 ms ReadTimeout;
                        // a timeout throws, and the catch below returns false.
                        outData[0] = 'P';
                        TestPort.Write(outData, 0, 1);
                        PauseForMilliSeconds(100);

                        cInChar = (char)TestPort.ReadChar();
                        // Each '+' sends the next record; any other reply, or the index limit
                        // below, ends the loop, and only '!' counts as success.
                        while (cInChar == '+')
                        {
                            this.FWProgressBar.PerformStep();

                            sHexData = this.sHexData2Send[this.iLineNo++];
                            sHexData += "\n";
                            TestPort.Write(sHexData);
                            PauseForMilliSeconds(50);
                            cInChar = (char)TestPort.ReadChar();
                            // The records are indexed from 0 to iHexDataLines (the last is the end
                            // record), and this bound stops the loop once iLineNo passes that
                            // range.
                            if (this.iLineNo > iHexDataLines + 1)
                                break;
                            PauseForMilliSeconds(500);
                        }
                        if (cInChar == '!')
                        {
                            bProgrammingResult = true;
                        }

                        else
                        {
                            bProgrammingResult = false;
                        }
                        if (bProgrammingResult)
                        {
                            PauseForMilliSeconds(100);
                            // 'G' is sent only after a successful '!' reply.
                            outData[0] = 'G';
                            TestPort.Write(outData, 0, 1);
                            PauseForMilliSeconds(100);

                        }
                        // Thread.Sleep blocks the UI for 1.5 s here, unlike the pumped pauses.
                        Thread.Sleep(1500);
                    }
                    catch (Exception Ex)
                    {
                        MessageBox.Show(Ex.Message);
                        return false;
                    }
                    // Failures to delete the temp file are ignored. An exception in the try above
                    // returns before this point and leaves the file in place.
                    try
                    { File.Delete("tempfw"); }
                    catch { }

                    break;

                // Same sequence as generation 1, but uses a "GEN2" resource, ends each record with
                // '@' instead of a newline, and sends it one character at a time.
                case 2:
                    iCount = 0;
                    fsHexFile = System.IO.File.Create("tempfw");
                    sFilenames = new string[100];
                    sManifestResourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
                    foreach (string sRn in sManifestResourceNames)
                    {
                        if (sRn.Contains("GEN2"))
                        {
                            sFilenames[iCount++] = sRn;
                        }
                    }

                    System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(sFilenames[0]).CopyTo(fsHexFile);

                    fsHexFile.Close();
                    iHexDataLines = DecodeHexData("tempfw");
                    this.FWProgressBar.Maximum = iHexDataLines;

                    try
                    {
                        outData[0] = 'P';
                        TestPort.Write(outData, 0, 1);
                        PauseForMilliSeconds(100);

                        cInChar = (char)TestPort.ReadChar();
                        while (cInChar == '+')
                        {
                            this.FWProgressBar.PerformStep();

                            sHexData = this.sHexData2Send[this.iLineNo++];
                            sHexData += "@";
                            // Each character goes out as its own write with a 4 ms pause, so a
                            // 43-character record plus '@' takes at least 176 ms before the reply
                            // wait.
                            foreach (char x in sHexData)
                            {
                                TestPort.Write(x.ToString());
                                PauseForMilliSeconds(4);
                            }

                            PauseForMilliSeconds(50);
                            cInChar = (char)TestPort.ReadChar();
                            if (this.iLineNo > iHexDataLines + 1)
                                break;

                            PauseForMilliSeconds(100);
                        }
                        if (cInChar == '!')
                        {
                            bProgrammingResult = true;
                        }

                        else
                        {
                            bProgrammingResult = false;
                        }
                        if (bProgrammingResult)
                        {
                            PauseForMilliSeconds(100);
                            outData[0] = 'G';
                            TestPort.Write(outData, 0, 1);
                            PauseForMilliSeconds(100);

                        }
                        Thread.Sleep(1500);
                    }
                    catch (Exception Ex)
                    {
                        MessageBox.Show(Ex.Message);
                        return false;
                    }
                    try
                    { File.Delete("tempfw"); }
                    catch { }

                    break;

                default:
                    break;
            }

            return bProgrammingResult;
        }

        private void Step6NextButton_Click(object sender, EventArgs e)
        {
            Step6NextButton.Enabled = false;
            Step6Label.Enabled = false;

            this.Step7NextButton.Enabled = true;
            this.Step7Label.Enabled = true;
        }

        /// <summary>
        /// Blocks for 8.5 s, then queries the device. An outdated version or "NOFW" enables the
        /// update button; "1.7" offers a reload or the settings dialog; an empty result closes the
        /// form.
        /// </summary>
        private void Step5NextButton_Click(object sender, EventArgs e)
        {
            Step5NextButton.Enabled = false;
            Step5Label.Enabled = false;

            Cursor.Current = Cursors.WaitCursor;
            Thread.Sleep(8500);
            String sFWVersion = GetFirmwareVersion();
            if (sFWVersion != "")
            {
                // Trim lets a reply with surrounding spaces still match "1.7".
                if (sFWVersion.Trim() != "1.7")
                {
                    UpdateButton.Visible = true;
                    UpdateButton.Enabled = true;
                }
                else if (MessageBox.Show("Your Lightning Bug Plus™ is already up to date" + Environment.NewLine + "Do you want to re-load the firmware anyways?", "Re-Load Firmware", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    UpdateButton.Visible = true;
                    UpdateButton.Enabled = true;
                }
                else
                {
                    // Taken when the device already runs 1.7 and the user declines a reload, which
                    // ends the wizard without reaching Step 6 or 7.
                    this.CurrentFirmwareLabel.Text = "Current Firmware Version: 1.7";
                    if (MessageBox.Show("Upgrade Complete - Go To Advanced Settings?", "FIRMWARE UP TO DATE", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        MessageBox.Show("Please connect a battery now", "INSTALL BATTERY");
                        // The dialog receives the still-open TestPort together with the port name
                        // and the trimmed version.
                        AdjustSettings popup = new AdjustSettings();
                        popup.sASComPort = sLBCompPort;
                        popup.TestPort = TestPort;
                        popup.sFW_Ver = sFWVersion.Trim();
                        popup.ShowDialog();

                    }
                    else
                    {
                        MessageBox.Show("Your Lightning Bug Plus™\nFirmware Upgrade is Complete!");
                    }
                    this.Close();
                }
            }
            else
            {
                // An empty version covers an open failure, no reply, or a reply without the
                // "LB+Boot" prefix, and the form is closed in each case.
                this.sLBCompPort = "";
                MessageBox.Show("Incorrect Port, please try again!");
                CurrentFirmwareLabel.Visible = false;
                Step1Label.Enabled = true;
                Step1NextButton.Enabled = true;
                Cursor.Current = Cursors.Default;
                this.Close();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Final step after a successful update: optionally opens the settings dialog with the open
        /// TestPort, then closes the form.
        /// </summary>
        private void Step7NextButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Upgrade Complete - Go To Advanced Settings?", "FIRMWARE UP TO DATE", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                MessageBox.Show("Please connect a battery now", "INSTALL BATTERY");
                AdjustSettings popup = new AdjustSettings();
                popup.sASComPort = sLBCompPort;
                popup.TestPort = TestPort;
                // Passes the fixed version that UpdateButton_Click displays, not a value read from
                // the device.
                popup.sFW_Ver = "1.7";
                popup.ShowDialog();
            }
            else
            {
                MessageBox.Show("Your Lightning Bug Plus™\nFirmware Upgrade is Complete!");
            }
            this.Close();
        }

        /// <summary>
        /// Returns the last iCount characters, such as ("ABCDE", 2) giving "DE"; an iCount larger
        /// than the length makes Substring throw.
        /// </summary>
        string RightString(string sStringToConvert, int iCount)
        {
            return sStringToConvert.Substring(sStringToConvert.Length - iCount, iCount);
        }
    }
}
