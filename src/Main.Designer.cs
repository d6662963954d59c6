namespace FirmwareUpdater
{
    partial class Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.FirstLabel = new System.Windows.Forms.Label();
            this.OpenFirmwareFile = new System.Windows.Forms.OpenFileDialog();
            this.FWProgressBar = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.Step1NextButton = new System.Windows.Forms.Button();
            this.Step1Label = new System.Windows.Forms.Label();
            this.Step3NextButton = new System.Windows.Forms.Button();
            this.Step3Label = new System.Windows.Forms.Label();
            this.Step4Label = new System.Windows.Forms.Label();
            this.Step4NextButton = new System.Windows.Forms.Button();
            this.CurrentFirmwareLabel = new System.Windows.Forms.Label();
            this.Step5Label = new System.Windows.Forms.Label();
            this.Step5NextButton = new System.Windows.Forms.Button();
            this.UpdateButton = new System.Windows.Forms.Button();
            this.Step6Label = new System.Windows.Forms.Label();
            this.Step6NextButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Step2NextButton = new System.Windows.Forms.Button();
            this.Step7NextButton = new System.Windows.Forms.Button();
            this.Step2Label = new System.Windows.Forms.Label();
            this.Step7Label = new System.Windows.Forms.Label();
            this.DebugModeCheckbox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // FirstLabel
            // 
            resources.ApplyResources(this.FirstLabel, "FirstLabel");
            this.FirstLabel.Name = "FirstLabel";
            // 
            // FWProgressBar
            // 
            resources.ApplyResources(this.FWProgressBar, "FWProgressBar");
            this.FWProgressBar.Name = "FWProgressBar";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // Step1NextButton
            // 
            resources.ApplyResources(this.Step1NextButton, "Step1NextButton");
            this.Step1NextButton.Name = "Step1NextButton";
            this.toolTip1.SetToolTip(this.Step1NextButton, resources.GetString("Step1NextButton.ToolTip"));
            this.Step1NextButton.UseVisualStyleBackColor = true;
            this.Step1NextButton.Click += new System.EventHandler(this.Step1NextButton_Click);
            // 
            // Step1Label
            // 
            resources.ApplyResources(this.Step1Label, "Step1Label");
            this.Step1Label.Name = "Step1Label";
            // 
            // Step3NextButton
            // 
            resources.ApplyResources(this.Step3NextButton, "Step3NextButton");
            this.Step3NextButton.Name = "Step3NextButton";
            this.toolTip1.SetToolTip(this.Step3NextButton, resources.GetString("Step3NextButton.ToolTip"));
            this.Step3NextButton.UseVisualStyleBackColor = true;
            this.Step3NextButton.Click += new System.EventHandler(this.Step3NextButton_Click);
            // 
            // Step3Label
            // 
            resources.ApplyResources(this.Step3Label, "Step3Label");
            this.Step3Label.Name = "Step3Label";
            // 
            // Step4Label
            // 
            resources.ApplyResources(this.Step4Label, "Step4Label");
            this.Step4Label.Name = "Step4Label";
            // 
            // Step4NextButton
            // 
            resources.ApplyResources(this.Step4NextButton, "Step4NextButton");
            this.Step4NextButton.Name = "Step4NextButton";
            this.toolTip1.SetToolTip(this.Step4NextButton, resources.GetString("Step4NextButton.ToolTip"));
            this.Step4NextButton.UseVisualStyleBackColor = true;
            this.Step4NextButton.Click += new System.EventHandler(this.Step4NextButton_Click);
            // 
            // CurrentFirmwareLabel
            // 
            resources.ApplyResources(this.CurrentFirmwareLabel, "CurrentFirmwareLabel");
            this.CurrentFirmwareLabel.Name = "CurrentFirmwareLabel";
            // 
            // Step5Label
            // 
            resources.ApplyResources(this.Step5Label, "Step5Label");
            this.Step5Label.Name = "Step5Label";
            // 
            // Step5NextButton
            // 
            resources.ApplyResources(this.Step5NextButton, "Step5NextButton");
            this.Step5NextButton.Name = "Step5NextButton";
            this.toolTip1.SetToolTip(this.Step5NextButton, resources.GetString("Step5NextButton.ToolTip"));
            this.Step5NextButton.UseVisualStyleBackColor = true;
            this.Step5NextButton.Click += new System.EventHandler(this.Step5NextButton_Click);
            // 
            // UpdateButton
            // 
            resources.ApplyResources(this.UpdateButton, "UpdateButton");
            this.UpdateButton.Name = "UpdateButton";
            this.toolTip1.SetToolTip(this.UpdateButton, resources.GetString("UpdateButton.ToolTip"));
            this.UpdateButton.UseVisualStyleBackColor = true;
            this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
            // 
            // Step6Label
            // 
            resources.ApplyResources(this.Step6Label, "Step6Label");
            this.Step6Label.Name = "Step6Label";
            // 
            // Step6NextButton
            // 
            resources.ApplyResources(this.Step6NextButton, "Step6NextButton");
            this.Step6NextButton.Name = "Step6NextButton";
            this.toolTip1.SetToolTip(this.Step6NextButton, resources.GetString("Step6NextButton.ToolTip"));
            this.Step6NextButton.UseVisualStyleBackColor = true;
            this.Step6NextButton.Click += new System.EventHandler(this.Step6NextButton_Click);
            // 
            // Step2NextButton
            // 
            resources.ApplyResources(this.Step2NextButton, "Step2NextButton");
            this.Step2NextButton.Name = "Step2NextButton";
            this.toolTip1.SetToolTip(this.Step2NextButton, resources.GetString("Step2NextButton.ToolTip"));
            this.Step2NextButton.UseVisualStyleBackColor = true;
            this.Step2NextButton.Click += new System.EventHandler(this.Step2NextButton_Click);
            // 
            // Step7NextButton
            // 
            resources.ApplyResources(this.Step7NextButton, "Step7NextButton");
            this.Step7NextButton.Name = "Step7NextButton";
            this.toolTip1.SetToolTip(this.Step7NextButton, resources.GetString("Step7NextButton.ToolTip"));
            this.Step7NextButton.UseVisualStyleBackColor = true;
            this.Step7NextButton.Click += new System.EventHandler(this.Step7NextButton_Click);
            // 
            // Step2Label
            // 
            resources.ApplyResources(this.Step2Label, "Step2Label");
            this.Step2Label.Name = "Step2Label";
            // 
            // Step7Label
            // 
            resources.ApplyResources(this.Step7Label, "Step7Label");
            this.Step7Label.Name = "Step7Label";
            // 
            // DebugModeCheckbox
            // 
            resources.ApplyResources(this.DebugModeCheckbox, "DebugModeCheckbox");
            this.DebugModeCheckbox.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DebugModeCheckbox.Name = "DebugModeCheckbox";
            this.DebugModeCheckbox.UseVisualStyleBackColor = true;
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DebugModeCheckbox);
            this.Controls.Add(this.Step7NextButton);
            this.Controls.Add(this.Step7Label);
            this.Controls.Add(this.Step2Label);
            this.Controls.Add(this.Step2NextButton);
            this.Controls.Add(this.Step6NextButton);
            this.Controls.Add(this.Step6Label);
            this.Controls.Add(this.UpdateButton);
            this.Controls.Add(this.Step5NextButton);
            this.Controls.Add(this.Step5Label);
            this.Controls.Add(this.CurrentFirmwareLabel);
            this.Controls.Add(this.Step4NextButton);
            this.Controls.Add(this.Step4Label);
            this.Controls.Add(this.Step3Label);
            this.Controls.Add(this.Step3NextButton);
            this.Controls.Add(this.Step1Label);
            this.Controls.Add(this.Step1NextButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.FWProgressBar);
            this.Controls.Add(this.FirstLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Main";
            this.Load += new System.EventHandler(this.Main_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label FirstLabel;
        private System.Windows.Forms.OpenFileDialog OpenFirmwareFile;
        private System.Windows.Forms.ProgressBar FWProgressBar;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button Step1NextButton;
        private System.Windows.Forms.Label Step1Label;
        private System.Windows.Forms.Button Step3NextButton;
        private System.Windows.Forms.Label Step3Label;
        private System.Windows.Forms.Label Step4Label;
        private System.Windows.Forms.Button Step4NextButton;
        private System.Windows.Forms.Label CurrentFirmwareLabel;
        private System.Windows.Forms.Label Step5Label;
        private System.Windows.Forms.Button Step5NextButton;
        private System.Windows.Forms.Button UpdateButton;
        private System.Windows.Forms.Label Step6Label;
        private System.Windows.Forms.Button Step6NextButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label Step2Label;
        private System.Windows.Forms.Button Step2NextButton;
        private System.Windows.Forms.Label Step7Label;
        private System.Windows.Forms.Button Step7NextButton;
        private System.Windows.Forms.CheckBox DebugModeCheckbox;
    }
}
