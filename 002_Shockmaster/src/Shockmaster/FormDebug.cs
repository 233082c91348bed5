/*
 * Builds a borderless, topmost service screen that shows live values from the shockwave module,
 * the serial receive buffer and the non-resettable counters. It also offers buttons to leave the
 * screen, calibrate touch, start Explorer or close the application. InitDebugForm must be given
 * the main form before either exit button is used, since both handlers call through that
 * reference. UpdateParameters copies current values into the read-only boxes only when it is
 * called; the form does not refresh them by itself. The set-value boxes and check boxes are public
 * so code outside the form can reach them.
 */
namespace Shockmaster
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;

    public class FormDebug : Form
    {
        private IContainer components;
        private Button ExitAppButton;
        private Button ExitDebugButton;
        /// <summary>
        /// Owner reference stored by InitDebugForm; it stays null until that call.
        /// </summary>
        private FormMain FormMain;
        private Label label1;
        private Label label10;
        private Label label11;
        private Label label13;
        private Label label19;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Button TouchCalButton;
        private TextBox TxtCurrentPressure;
        private TextBox TxtCurrentShocks;
        private TextBox TxtInputs;
        private TextBox TxtRHp1;
        private TextBox TxtRHp2;
        private TextBox TxtSWVersion;
        private Button WindowsButton;

        public FormDebug()
        {
            this.InitializeComponent();
        }

        private void ExitAppButton_Click(object sender, EventArgs e)
        {
            this.FormMain.CloseApplication();
        }

        private void ExitDebugButton_Click(object sender, EventArgs e)
        {
            // Leaves the debug screen by asking the main form to switch to the treatment menu,
            // rather than by closing this form.
            this.FormMain.GotoMenu(FormMain.MenuType.Treatment);
        }

        public void InitDebugForm(FormMain FormMain)
        {
            this.FormMain = FormMain;
        }

        private void InitializeComponent()
        {
            this.TxtCurrentShocks = new TextBox();
            this.TxtRHp2 = new TextBox();
            this.TxtRHp1 = new TextBox();
            this.TxtSWVersion = new TextBox();
            this.TxtCurrentPressure = new TextBox();
            this.label8 = new Label();
            this.label7 = new Label();
            this.label11 = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label13 = new Label();
            this.TxtFrequency = new TextBox();
            this.TxtSetShocks = new TextBox();
            this.TxtPulsLen = new TextBox();
            this.TxtSetpressure = new TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label1 = new Label();
            this.label4 = new Label();
            this.TextRx = new TextBox();
            this.label19 = new Label();
            this.CheckValve1 = new CheckBox();
            this.CheckCompressor = new CheckBox();
            this.CheckValve2 = new CheckBox();
            this.CheckCounting = new CheckBox();
            this.CheckReset = new CheckBox();
            this.TxtInputs = new TextBox();
            this.ExitAppButton = new Button();
            this.WindowsButton = new Button();
            this.TouchCalButton = new Button();
            this.ExitDebugButton = new Button();
            this.TxtUpdateDevCount = new TextBox();
            this.label10 = new Label();
            this.label9 = new Label();
            this.TxtDevCount = new TextBox();
            base.SuspendLayout();
            this.TxtCurrentShocks.BackColor = Color.Gainsboro;
            this.TxtCurrentShocks.Location = new Point(0x28e, 0x91);
            this.TxtCurrentShocks.Name = "TxtCurrentShocks";
            this.TxtCurrentShocks.ReadOnly = true;
            this.TxtCurrentShocks.Size = new Size(0x65, 0x17);
            this.TxtCurrentShocks.TabIndex = 0x2b;
            this.TxtCurrentShocks.TabStop = false;
            this.TxtRHp2.BackColor = Color.Gainsboro;
            this.TxtRHp2.Location = new Point(0x28e, 0x74);
            this.TxtRHp2.Name = "TxtRHp2";
            this.TxtRHp2.ReadOnly = true;
            this.TxtRHp2.Size = new Size(0x65, 0x17);
            this.TxtRHp2.TabIndex = 0x2a;
            this.TxtRHp2.TabStop = false;
            this.TxtRHp1.BackColor = Color.Gainsboro;
            this.TxtRHp1.Location = new Point(0x28e, 0x57);
            this.TxtRHp1.Name = "TxtRHp1";
            this.TxtRHp1.ReadOnly = true;
            this.TxtRHp1.Size = new Size(0x65, 0x17);
            this.TxtRHp1.TabIndex = 0x29;
            this.TxtRHp1.TabStop = false;
            this.TxtSWVersion.BackColor = Color.Gainsboro;
            this.TxtSWVersion.Location = new Point(0x28e, 0xaf);
            this.TxtSWVersion.Name = "TxtSWVersion";
            this.TxtSWVersion.ReadOnly = true;
            this.TxtSWVersion.Size = new Size(0x65, 0x17);
            this.TxtSWVersion.TabIndex = 0x2e;
            this.TxtSWVersion.TabStop = false;
            this.TxtCurrentPressure.BackColor = Color.Gainsboro;
            this.TxtCurrentPressure.Location = new Point(0x28e, 0x39);
            this.TxtCurrentPressure.Name = "TxtCurrentPressure";
            this.TxtCurrentPressure.ReadOnly = true;
            this.TxtCurrentPressure.Size = new Size(0x65, 0x17);
            this.TxtCurrentPressure.TabIndex = 40;
            this.TxtCurrentPressure.TabStop = false;
            this.label8.Location = new Point(0x1e2, 0x91);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0xa9, 0x17);
            this.label8.Text = "Current shocks";
            this.label7.Location = new Point(0x1e2, 0x74);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0xa9, 0x17);
            this.label7.Text = "R Handpiece 2";
            this.label11.Location = new Point(0x1e2, 0xaf);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0xa9, 0x17);
            this.label11.Text = "SW Version";
            this.label6.Location = new Point(0x1e2, 0x57);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0xa9, 0x17);
            this.label6.Text = "R Handpiece 1";
            this.label5.Location = new Point(0x1e2, 0x3a);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0xa9, 0x17);
            this.label5.Text = "Current Pressure (10...50)";
            this.label13.Location = new Point(0x1e2, 0x1d);
            this.label13.Name = "label13";
            this.label13.Size = new Size(0xa9, 0x17);
            this.label13.Text = "Inputs";
            this.TxtFrequency.Location = new Point(0x171, 0x57);
            this.TxtFrequency.Name = "TxtFrequency";
            this.TxtFrequency.Size = new Size(0x2f, 0x17);
            this.TxtFrequency.TabIndex = 0x42;
            this.TxtFrequency.Text = "5";
            this.TxtSetShocks.Location = new Point(0x171, 0x3a);
            this.TxtSetShocks.Name = "TxtSetShocks";
            this.TxtSetShocks.Size = new Size(0x2f, 0x17);
            this.TxtSetShocks.TabIndex = 0x41;
            this.TxtSetShocks.Text = "1";
            this.TxtPulsLen.Location = new Point(0x171, 0x74);
            this.TxtPulsLen.Name = "TxtPulsLen";
            this.TxtPulsLen.Size = new Size(0x2f, 0x17);
            this.TxtPulsLen.TabIndex = 0x43;
            this.TxtPulsLen.Text = "4";
            this.TxtSetpressure.Location = new Point(0x171, 0x1d);
            this.TxtSetpressure.Name = "TxtSetpressure";
            this.TxtSetpressure.Size = new Size(0x2f, 0x17);
            this.TxtSetpressure.TabIndex = 0x40;
            this.TxtSetpressure.Text = "0";
            this.label2.Location = new Point(0xda, 0x39);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x91, 0x17);
            this.label2.Text = "Set Shocks (0...20000)";
            this.label3.Location = new Point(0xda, 0x56);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x91, 0x17);
            this.label3.Text = "Frequency (5...350)";
            this.label1.Location = new Point(0xda, 0x1c);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x91, 0x17);
            this.label1.Text = "Set Pressure (10...50)";
            this.label4.Location = new Point(0xda, 0x73);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x91, 0x17);
            this.label4.Text = "PulsLen (0...25)";
            this.TextRx.BackColor = SystemColors.ControlLight;
            this.TextRx.Location = new Point(0x22, 0x115);
            this.TextRx.Multiline = true;
            this.TextRx.Name = "TextRx";
            this.TextRx.ReadOnly = true;
            this.TextRx.Size = new Size(0x2d1, 0x2d);
            this.TextRx.TabIndex = 0x4c;
            this.TextRx.TabStop = false;
            this.label19.Location = new Point(0x22, 0xfd);
            this.label19.Name = "label19";
            this.label19.Size = new Size(0x103, 0x13);
            this.label19.Text = "rx:";
            this.CheckValve1.Location = new Point(0x22, 0x6f);
            this.CheckValve1.Name = "CheckValve1";
            this.CheckValve1.Size = new Size(0x67, 0x18);
            this.CheckValve1.TabIndex = 0x5b;
            this.CheckValve1.Text = "Valve1";
            this.CheckCompressor.Location = new Point(0x22, 0x5b);
            this.CheckCompressor.Name = "CheckCompressor";
            this.CheckCompressor.Size = new Size(0x67, 0x18);
            this.CheckCompressor.TabIndex = 90;
            this.CheckCompressor.Text = "Compressor";
            this.CheckValve2.Location = new Point(0x22, 0x47);
            this.CheckValve2.Name = "CheckValve2";
            this.CheckValve2.Size = new Size(0x67, 0x18);
            this.CheckValve2.TabIndex = 0x59;
            this.CheckValve2.Text = "Valve2";
            this.CheckCounting.Location = new Point(0x22, 0x33);
            this.CheckCounting.Name = "CheckCounting";
            this.CheckCounting.Size = new Size(0x67, 0x18);
            this.CheckCounting.TabIndex = 0x58;
            this.CheckCounting.Text = "Counting";
            this.CheckReset.Location = new Point(0x22, 0x1d);
            this.CheckReset.Name = "CheckReset";
            this.CheckReset.Size = new Size(0x67, 0x18);
            this.CheckReset.TabIndex = 0x57;
            this.CheckReset.Text = "Reset";
            this.TxtInputs.BackColor = Color.Gainsboro;
            this.TxtInputs.Location = new Point(0x28e, 0x1c);
            this.TxtInputs.Name = "TxtInputs";
            this.TxtInputs.ReadOnly = true;
            this.TxtInputs.Size = new Size(0x65, 0x17);
            this.TxtInputs.TabIndex = 0x2f;
            this.TxtInputs.TabStop = false;
            this.ExitAppButton.Location = new Point(0x274, 0x179);
            this.ExitAppButton.Name = "ExitAppButton";
            this.ExitAppButton.Size = new Size(0x90, 0x2b);
            this.ExitAppButton.TabIndex = 0x74;
            this.ExitAppButton.Text = "Exit Application";
            this.ExitAppButton.Click += new EventHandler(this.ExitAppButton_Click);
            this.WindowsButton.Location = new Point(0x134, 0x179);
            this.WindowsButton.Name = "WindowsButton";
            this.WindowsButton.Size = new Size(0xa4, 0x2b);
            this.WindowsButton.TabIndex = 0x8e;
            this.WindowsButton.Text = "Start Windows Explorer";
            this.WindowsButton.Click += new EventHandler(this.WindowsButton_Click);
            this.TouchCalButton.Location = new Point(0x134, 0x148);
            this.TouchCalButton.Name = "TouchCalButton";
            this.TouchCalButton.Size = new Size(0xa4, 0x2b);
            this.TouchCalButton.TabIndex = 0x8d;
            this.TouchCalButton.Text = "Calibrate Touch";
            this.TouchCalButton.Click += new EventHandler(this.TouchCalButton_Click);
            this.ExitDebugButton.Location = new Point(0x1b, 0x179);
            this.ExitDebugButton.Name = "ExitDebugButton";
            this.ExitDebugButton.Size = new Size(0x90, 0x2b);
            this.ExitDebugButton.TabIndex = 140;
            this.ExitDebugButton.Text = "Exit Debug Window";
            this.ExitDebugButton.Click += new EventHandler(this.ExitDebugButton_Click);
            this.TxtUpdateDevCount.Location = new Point(0xea, 0xc9);
            this.TxtUpdateDevCount.Name = "TxtUpdateDevCount";
            this.TxtUpdateDevCount.Size = new Size(0xb6, 0x17);
            this.TxtUpdateDevCount.TabIndex = 0xa9;
            this.TxtUpdateDevCount.Text = "0";
            this.label10.Location = new Point(0x22, 0xc9);
            this.label10.Name = "label10";
            this.label10.Size = new Size(194, 0x17);
            this.label10.Text = "Device Counter @ SW Update\r\n";
            this.label9.Location = new Point(0x22, 0xb2);
            this.label9.Name = "label9";
            this.label9.Size = new Size(194, 0x17);
            this.label9.Text = "Non Resettable Device Counter";
            this.TxtDevCount.Location = new Point(0xea, 0xaf);
            this.TxtDevCount.Name = "TxtDevCount";
            this.TxtDevCount.Size = new Size(0xb6, 0x17);
            this.TxtDevCount.TabIndex = 0xa8;
            this.TxtDevCount.Text = "0";
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.WhiteSmoke;
            this.ClientSize = new Size(800, 0x1b6);
            this.ControlBox = false;
            base.Controls.Add(this.TxtUpdateDevCount);
            base.Controls.Add(this.label10);
            base.Controls.Add(this.label9);
            base.Controls.Add(this.TxtDevCount);
            base.Controls.Add(this.WindowsButton);
            base.Controls.Add(this.TouchCalButton);
            base.Controls.Add(this.ExitDebugButton);
            base.Controls.Add(this.ExitAppButton);
            base.Controls.Add(this.CheckValve1);
            base.Controls.Add(this.CheckCompressor);
            base.Controls.Add(this.CheckValve2);
            base.Controls.Add(this.CheckCounting);
            base.Controls.Add(this.CheckReset);
            base.Controls.Add(this.label19);
            base.Controls.Add(this.TextRx);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.TxtFrequency);
            base.Controls.Add(this.TxtSetShocks);
            base.Controls.Add(this.TxtPulsLen);
            base.Controls.Add(this.TxtSetpressure);
            base.Controls.Add(this.label8);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label11);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label13);
            base.Controls.Add(this.TxtCurrentShocks);
            base.Controls.Add(this.TxtRHp2);
            base.Controls.Add(this.TxtRHp1);
            base.Controls.Add(this.TxtSWVersion);
            base.Controls.Add(this.TxtCurrentPressure);
            base.Controls.Add(this.TxtInputs);
            this.FormBorderStyle = FormBorderStyle.None;
            base.Location = new Point(0, 0x2a);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            base.Name = "FormDebug";
            this.Text = "FormDebug";
            this.TopMost = true;
            base.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void TouchCalButton_Click(object sender, EventArgs e)
        {
            Program.TouchCalibrate();
        }

        public void UpdateParameters()
        {
            StringBuilder builder = new StringBuilder();
            // Shows only the first CurrentRXMessageLength bytes of the receive buffer, each as the
            // character with that code followed by a space, so bytes 65 and 66 give "A B ".
            for (int i = 0; i < Globals.CurrentRXMessageLength; i++)
            {
                builder.Append(Convert.ToChar(Shockmaster.Communication.RS232RxBuffer[i])).Append(" ");
            }
            this.TextRx.Text = builder.ToString();
            this.TxtInputs.Text = ShockwaveModule.Inputs.ToString();
            this.TxtCurrentPressure.Text = ShockwaveModule.Current_Pressure.ToString();
            this.TxtRHp1.Text = ShockwaveModule.ResistorHP1.ToString();
            this.TxtRHp2.Text = ShockwaveModule.ResistorHP2.ToString();
            this.TxtCurrentShocks.Text = ShockwaveModule.Current_Shocks.ToString();
            this.TxtSWVersion.Text = ShockwaveModule.SwVersion.ToString();
            // Both counters come only from the first entry of the non-resettable parameter list.
            this.TxtDevCount.Text = XmlData.XMLNonResettableParameters.Params[0].DeviceCounter.ToString();
            this.TxtUpdateDevCount.Text = XmlData.XMLNonResettableParameters.Params[0].CounterAtSWUpdate.ToString();
        }

        private void WindowsButton_Click(object sender, EventArgs e)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("explorer", "");
            Process process = new Process();
            process.StartInfo = startInfo;
            process.Start();
            // Disposing the Process object frees its handle, while the Explorer process it started
            // keeps running.
            process.Dispose();
        }

        public CheckBox CheckCompressor;

        public CheckBox CheckCounting;

        public CheckBox CheckReset;

        public CheckBox CheckValve1;

        public CheckBox CheckValve2;

        public TextBox TextRx;

        public TextBox TxtDevCount;

        public TextBox TxtFrequency;

        public TextBox TxtPulsLen;

        public TextBox TxtSetpressure;

        public TextBox TxtSetShocks;

        public TextBox TxtUpdateDevCount;
    }
}
