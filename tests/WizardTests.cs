/*
 * These xUnit tests drive the real Main wizard through the Wizard helper, which clicks buttons,
 * answers message boxes from a timer and starts or kills a device script. They assert on enabled
 * controls, recorded box texts and lines the device script printed. Most tests reach step 5
 * through ToStep5, which plugs the device only after step 1, so the port found at step 4 has to be
 * the newly linked one. Yes/No answers are queued before the click that raises their box, because
 * the timer dequeues one per Yes/No box in the order the boxes appear.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FirmwareUpdater.Tests
{
    public class WizardTests
    {
        /// <summary>
        /// Each prefix names a pair of form fields, a Label and a Button with the suffixes Label
        /// and NextButton, which Wizard.Control reads by reflection.
        /// </summary>
        static readonly string[] Steps = { "Step1", "Step2", "Step3", "Step4", "Step5", "Step6", "Step7" };

        [Fact]
        public void OpensWithOnlyStepOneLive()
        {
            using (var wizard = new Wizard())
            {
                // The expected title is built from the assembly version at run time, so changing
                // the version does not change what this checks.
                Assert.Equal("Lightning Bug Plus™ Firmware Utility v" + typeof(Main).Assembly.GetName().Version, wizard.Form.Text);
                // The array comparison needs exactly Step1, so every later step must start with
                // its label disabled.
                Assert.Equal(new[] { "Step1" }, Steps.Where(s => wizard.Control<Label>(s + "Label").Enabled).ToArray());
                Assert.Equal(new[] { "Step1" }, Steps.Where(s => wizard.Control<Button>(s + "NextButton").Enabled).ToArray());
                Assert.False(wizard.Control<Button>("UpdateButton").Enabled);
                Assert.False(wizard.Control<ProgressBar>("FWProgressBar").Visible);
            }
        }

        [Fact]
        public void Step4FindsTheDevicePluggedInAfterStep1()
        {
            using (var wizard = new Wizard())
            {
                // The returned port is the first line the device script printed, which Plug takes
                // as the name it linked, and step 4 must have stored that same name.
                string port = wizard.ToStep5("--fw 1.5");
                Assert.Equal(port, Wizard.Get(wizard.Form, "sLBCompPort"));
                Assert.True(wizard.Control<Button>("Step5NextButton").Enabled);
                Assert.Empty(wizard.Messages);
            }
        }

        [Fact]
        public void Step4WithNothingPluggedInStartsOver()
        {
            using (var wizard = new Wizard())
            {
                // No device is running, so step 4's search fails, shows a single box and resets
                // the wizard to step 1.
                wizard.Click("Step1NextButton", "Step2NextButton", "Step3NextButton", "Step4NextButton");
                Assert.Equal(new[] { "Unable to find Lightning Bug Plus™, please start over!" }, wizard.Messages);
                Assert.True(wizard.Control<Button>("Step1NextButton").Enabled);
                Assert.False(wizard.Control<Button>("Step5NextButton").Enabled);
            }
        }

        [Fact]
        public void DebugModeShowsPortsAndAsksToTryAgain()
        {
            using (var wizard = new Wizard())
            {
                wizard.Control<CheckBox>("DebugModeCheckbox").Checked = true;
                // The first box, the port list, is an OK box and takes no answer; this No goes to
                // the second, Yes/No box and declines to try again, which leads to the start-over
                // box.
                wizard.Answers.Enqueue(DialogResult.No);
                wizard.Click("Step1NextButton", "Step2NextButton", "Step3NextButton", "Step4NextButton");
                // The debug box lists each port name followed by a newline, rebuilt here from
                // GetPortNames in the same order.
                Assert.Equal(string.Concat(System.IO.Ports.SerialPort.GetPortNames().Select(p => p + Environment.NewLine)), wizard.Messages[0]);
                Assert.StartsWith("Unable to detect your Lightning Bug Plus", wizard.Messages[1]);
                Assert.Equal("Unable to find Lightning Bug Plus™, please start over!", wizard.Messages[2]);
                Assert.True(wizard.Control<Button>("Step1NextButton").Enabled);
            }
        }

        /// <summary>
        /// With no arguments the device script reports no firmware, and the label says so; both
        /// cases leave the update enabled and show no box.
        /// </summary>
        [Theory]
        [InlineData("--fw 1.5", "Current Firmware Version: 1.5")]
        [InlineData("", "No Firmware Loaded")]
        public void Step5ReadsTheVersionAndOffersTheUpdate(string arguments, string label)
        {
            using (var wizard = new Wizard())
            {
                wizard.ToStep5(arguments);
                wizard.Click("Step5NextButton");
                Assert.Equal(label, wizard.Control<Label>("CurrentFirmwareLabel").Text);
                Assert.True(wizard.Control<Button>("UpdateButton").Enabled);
                Assert.Empty(wizard.Messages);
            }
        }

        [Fact]
        public void Step5AtCurrentVersionOffersReload()
        {
            using (var wizard = new Wizard())
            {
                // The device is already at 1.7, the version the update writes, as the generation
                // test checks after flashing, so step 5 asks whether to reload.
                wizard.ToStep5("--fw 1.7");
                wizard.Answers.Enqueue(DialogResult.Yes);
                wizard.Click("Step5NextButton");
                Assert.StartsWith("Your Lightning Bug Plus™ is already up to date", wizard.Messages.Single());
                Assert.True(wizard.Control<Button>("UpdateButton").Enabled);
            }
        }

        [Fact]
        public void Step5AtCurrentVersionWithoutReloadFinishes()
        {
            using (var wizard = new Wizard())
            {
                wizard.ToStep5("--fw 1.7");
                // The first No declines the reload and the second declines the Advanced Settings
                // offer; the other test makes the same two asks, No then Yes, to open the dialog.
                wizard.Answers.Enqueue(DialogResult.No);
                wizard.Answers.Enqueue(DialogResult.No);
                wizard.Click("Step5NextButton");
                Assert.Equal("Your Lightning Bug Plus™\nFirmware Upgrade is Complete!", wizard.Messages.Last());
                Assert.True(wizard.Form.IsDisposed);
            }
        }

        [Fact]
        public void Step5WithTheDeviceUnpluggedSaysIncorrectPort()
        {
            using (var wizard = new Wizard())
            {
                wizard.ToStep5("--fw 1.5");
                // The device is killed after step 4 chose its port, so step 5 cannot talk to it,
                // shows one box and closes the form.
                wizard.Unplug();
                wizard.Click("Step5NextButton");
                Assert.Equal(new[] { "Incorrect Port, please try again!" }, wizard.Messages);
                Assert.True(wizard.Form.IsDisposed);
            }
        }

        /// <summary>Steps 1 to 5 and START UPDATE on a device of the given generation.</summary>
        static void Update(Wizard wizard, int generation, string settings = "")
        {
            // Extra settings become more arguments for the script; with the empty default the
            // argument string just ends in a space.
            wizard.ToStep5("--fw 1.5 --gen " + generation + " " + settings);
            wizard.Click("Step5NextButton", "UpdateButton");
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void UpdateFlashesTheImageOfTheBoardsGeneration(int generation)
        {
            string image;
            var assembly = typeof(Main).Assembly;
            // Single throws unless exactly one embedded resource name contains the generation tag.
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(assembly.GetManifestResourceNames().Single(n => n.Contains("GEN" + generation)))))
                image = reader.ReadToEnd();
            // The image's first 8 characters come before the hex data, as in the decode test's
            // file, and each later pair of hex digits is one byte; a 456-character image would
            // give 224 bytes.
            int bytes = (image.Length - 8) / 2;
            using (var wizard = new Wizard())
            {
                Update(wizard, generation);
                Assert.True(wizard.Control<Button>("Step6NextButton").Enabled);
                Assert.Equal("Current Firmware Version: 1.7", wizard.Control<Label>("CurrentFirmwareLabel").Text);
                Assert.False(wizard.Control<ProgressBar>("FWProgressBar").Visible);
                // The script prints its running line on its own output thread, so the test waits
                // for it before reading the log.
                Wizard.WaitFor(() => wizard.Log().Any(l => l.StartsWith("running")));
                // The last address is bytes - 1 in four uppercase hex digits; for 224 bytes that
                // is 0000-00DF.
                Assert.Contains("running firmware: " + bytes + " bytes at 0000-" + (bytes - 1).ToString("X4"), wizard.Log());
            }
        }

        [Fact]
        public void UpdateIgnoresUpdateAndAbortWhileFlashing()
        {
            using (var wizard = new Wizard())
            {
                wizard.ToStep5("--fw 1.5 --gen 2");
                // The handler is private, so it is invoked by reflection with a null sender.
                Action clicks = () =>
                {
                    wizard.Click("UpdateButton");
                    typeof(Main).GetMethod("AbortButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard.Form, new object[] { null, EventArgs.Empty });
                };
                // Output events arrive on another thread, so BeginInvoke queues the clicks on the
                // form's thread while the first record is being flashed.
                wizard.Device.OutputDataReceived += (s, e) =>
                {
                    if (e.Data == "record 0000")
                        wizard.Form.BeginInvoke(clicks);
                };
                wizard.Click("Step5NextButton", "UpdateButton");
                // Exactly one box means the mid-flash clicks showed none, and the full 224-byte
                // image below shows flashing went on to the end.
                Assert.Single(wizard.Messages);
                Assert.True(wizard.Control<Button>("Step6NextButton").Enabled);
                Wizard.WaitFor(() => wizard.Log().Any(l => l.StartsWith("running")));
                Assert.Contains("running firmware: 224 bytes at 0000-00DF", wizard.Log());
            }
        }

        [Fact]
        public void UpdateFailsAndClosesWhenTheDeviceIsUnplugged()
        {
            using (var wizard = new Wizard())
            {
                // The Wizard kills the script 250 ms after its first line starting with record,
                // between two records.
                wizard.UnplugAt = "record";
                Update(wizard, 1);
                Assert.Equal(3, wizard.Messages.Count);
                // Only the second box's presence is checked, not its wording.
                Assert.NotEmpty(wizard.Messages[1]);
                Assert.Equal("Failed to commplete update, please try again!", wizard.Messages[2]);
                Assert.True(wizard.Form.IsDisposed);
            }
        }

        /// <summary>Saves the given settings text on the open dialog; returns what it showed.</summary>
        static string Save(Wizard wizard, Form dialog, params string[] lines)
        {
            ((TextBox)Wizard.Get(dialog, "SettingsTextBox")).Lines = lines;
            ((Button)Wizard.Get(dialog, "SaveButton")).PerformClick();
            // PerformClick returns after the save's box closes, since the timer answers it during
            // that modal loop, so the last message is that save's result.
            return wizard.Messages.Last();
        }

        [Fact]
        public void AdvancedSettingsAfterTheUpdateSavesToTheDevice()
        {
            using (var wizard = new Wizard())
            {
                // shown captures what the dialog displayed on load, and saved keeps the box text
                // of each of the three saves.
                string[] shown = null, saved = new string[3];
                wizard.OnDialog = dialog =>
                {
                    shown = new[] { ((Label)Wizard.Get(dialog, "PortLabel")).Text, ((Label)Wizard.Get(dialog, "FirmwareLabel")).Text }
                        .Concat(((TextBox)Wizard.Get(dialog, "SettingsTextBox")).Lines).ToArray();
                    saved[0] = Save(wizard, dialog, "BRIGHTNESS=80", "BLINK_RATE=9");
                    // An empty value fails the check before anything is written, so BLINK_RATE=3
                    // never reaches the device.
                    saved[1] = Save(wizard, dialog, "BRIGHTNESS=", "BLINK_RATE=3");
                    saved[2] = Save(wizard, dialog, "COLOUR=RED");
                    ((Button)Wizard.Get(dialog, "CloseButton")).PerformClick();
                };
                // The script starts with these two settings, which the dialog reads back with its
                // S request.
                Update(wizard, 2, "BRIGHTNESS=80 BLINK_RATE=5");
                // Yes accepts the Advanced Settings offer shown after step 7, which opens the
                // dialog and so runs OnDialog.
                wizard.Answers.Enqueue(DialogResult.Yes);
                wizard.Click("Step6NextButton", "Step7NextButton");
                Assert.Equal(new[] { "Port: " + wizard.Log()[0], "Firmware Version: 1.7", "BRIGHTNESS=80", "BLINK_RATE=5" }, shown);
                Assert.Equal("Settings saved", saved[0]);
                Assert.Equal("Each setting must read NAME=VALUE: BRIGHTNESS=", saved[1]);
                Assert.Equal("The Lightning Bug Plus™ refused the setting COLOUR=RED", saved[2]);
                Wizard.WaitFor(() => wizard.Log().Any(l => l.StartsWith("unknown")));
                // Only the first save's two settings were stored, the second save wrote nothing,
                // and the script logged the third name as unknown.
                Assert.Equal(new[] { "setting BRIGHTNESS=80", "setting BLINK_RATE=9", "unknown setting COLOUR" }, wizard.Log().Where(l => l.Contains("setting")).ToArray());
                Assert.True(wizard.Form.IsDisposed);
            }
        }

        [Fact]
        public void AdvancedSettingsOpensFromStep5WithoutReload()
        {
            using (var wizard = new Wizard())
            {
                string firmware = null;
                wizard.OnDialog = dialog =>
                {
                    firmware = ((Label)Wizard.Get(dialog, "FirmwareLabel")).Text;
                    ((Button)Wizard.Get(dialog, "CloseButton")).PerformClick();
                };
                // At 1.7 step 5 offers a reload; No declines it and Yes opens the dialog without
                // any flashing.
                wizard.ToStep5("--fw 1.7 BRIGHTNESS=80");
                wizard.Answers.Enqueue(DialogResult.No);
                wizard.Answers.Enqueue(DialogResult.Yes);
                wizard.Click("Step5NextButton");
                Assert.Equal("Firmware Version: 1.7", firmware);
                Assert.True(wizard.Form.IsDisposed);
            }
        }

        [Fact]
        public void DecodeHexDataWritesIntelHexRecords()
        {
            // 48 bytes from i * 37 mod 256, so i = 7 gives 259 mod 256 = 3, written 03, for 96 hex
            // characters in all.
            string data = string.Concat(Enumerable.Range(0, 48).Select(i => (i * 37 % 256).ToString("X2")));
            File.WriteAllText("decode-test", "01070000" + data);
            var main = new Main();
            int records = (int)typeof(Main).GetMethod("DecodeHexData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { "decode-test" });
            var lines = (string[])Wizard.Get(main, "sHexData2Send");
            // 48 data bytes at 16 a record make 3 records.
            Assert.Equal(3, records);
            for (int i = 0; i < records; i++)
            {
                // Each record is a colon, a byte count of 10 hex (16), a four-digit address i *
                // 16, type 00 and 32 data digits, 41 characters in all; record 1 starts :10001000.
                Assert.Equal(":10" + (i * 16).ToString("X4") + "00" + data.Substring(i * 32, 32), lines[i].Substring(0, 41));
                // The 21 bytes are count, two address bytes, type, 16 data bytes and the checksum.
                byte[] raw = Enumerable.Range(0, 21).Select(b => Convert.ToByte(lines[i].Substring(1 + 2 * b, 2), 16)).ToArray();
                // The Intel HEX checksum makes all 21 bytes sum to zero modulo 256.
                Assert.Equal(0, raw.Sum(b => b) & 0xFF);
            }
            // The end-of-file record comes right after the data records, and the next slot is
            // still null.
            Assert.Equal(":00000001FF", lines[records]);
            Assert.Null(lines[records + 1]);
        }
    }
}
