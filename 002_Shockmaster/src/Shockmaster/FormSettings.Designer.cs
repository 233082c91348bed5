namespace Shockmaster
{
    partial class FormSettings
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
            this.PicSettings1 = new System.Windows.Forms.PictureBox();
            this.SettingsTemplate = new System.Windows.Forms.PictureBox();
            this.PicSettings2 = new System.Windows.Forms.PictureBox();
            this.PicSettings3 = new System.Windows.Forms.PictureBox();
            this.PicSettings4 = new System.Windows.Forms.PictureBox();
            this.PicSettings5 = new System.Windows.Forms.PictureBox();
            this.PicSettings6 = new System.Windows.Forms.PictureBox();
            this.PicSettings7 = new System.Windows.Forms.PictureBox();
            this.PicSettingsLanguage1 = new System.Windows.Forms.PictureBox();
            this.PicSettingsLanguage3 = new System.Windows.Forms.PictureBox();
            this.PicSettingsLanguage4 = new System.Windows.Forms.PictureBox();
            this.PicSettingsLanguage5 = new System.Windows.Forms.PictureBox();
            this.PicSettingsLanguage7 = new System.Windows.Forms.PictureBox();
            this.ScrollButton = new System.Windows.Forms.PictureBox();
            this.ButtonLarge2 = new System.Windows.Forms.PictureBox();
            this.PicSettingsLanguage2 = new System.Windows.Forms.PictureBox();
            this.ButtonLarge1 = new System.Windows.Forms.PictureBox();
            this.PicSettingsLanguage6 = new System.Windows.Forms.PictureBox();
            this.HoldDownTimer = new System.Windows.Forms.Timer();
            this.RefreshTimer = new System.Windows.Forms.Timer();
            this.ImportProgress = new System.Windows.Forms.ProgressBar();
            this.ExportProgress = new System.Windows.Forms.ProgressBar();
            this.PicSettings8 = new System.Windows.Forms.PictureBox();
            this.SliderRight = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // PicSettings1
            // 
            this.PicSettings1.BackColor = System.Drawing.Color.White;
            this.PicSettings1.Location = new System.Drawing.Point(19, 41);
            this.PicSettings1.Name = "PicSettings1";
            this.PicSettings1.Size = new System.Drawing.Size(310, 40);
            this.PicSettings1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettings1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // SettingsTemplate
            // 
            this.SettingsTemplate.BackColor = System.Drawing.Color.White;
            this.SettingsTemplate.Location = new System.Drawing.Point(0, 0);
            this.SettingsTemplate.Name = "SettingsTemplate";
            this.SettingsTemplate.Size = new System.Drawing.Size(800, 438);
            this.SettingsTemplate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.SettingsTemplate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettings2
            // 
            this.PicSettings2.BackColor = System.Drawing.Color.White;
            this.PicSettings2.Location = new System.Drawing.Point(19, 80);
            this.PicSettings2.Name = "PicSettings2";
            this.PicSettings2.Size = new System.Drawing.Size(310, 40);
            this.PicSettings2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettings2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettings3
            // 
            this.PicSettings3.BackColor = System.Drawing.Color.White;
            this.PicSettings3.Location = new System.Drawing.Point(19, 119);
            this.PicSettings3.Name = "PicSettings3";
            this.PicSettings3.Size = new System.Drawing.Size(310, 40);
            this.PicSettings3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettings3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettings4
            // 
            this.PicSettings4.BackColor = System.Drawing.Color.White;
            this.PicSettings4.Location = new System.Drawing.Point(19, 158);
            this.PicSettings4.Name = "PicSettings4";
            this.PicSettings4.Size = new System.Drawing.Size(310, 40);
            this.PicSettings4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettings4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettings5
            // 
            this.PicSettings5.BackColor = System.Drawing.Color.White;
            this.PicSettings5.Location = new System.Drawing.Point(19, 197);
            this.PicSettings5.Name = "PicSettings5";
            this.PicSettings5.Size = new System.Drawing.Size(310, 40);
            this.PicSettings5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettings5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettings6
            // 
            this.PicSettings6.BackColor = System.Drawing.Color.White;
            this.PicSettings6.Location = new System.Drawing.Point(19, 236);
            this.PicSettings6.Name = "PicSettings6";
            this.PicSettings6.Size = new System.Drawing.Size(310, 40);
            this.PicSettings6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettings6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettings7
            // 
            this.PicSettings7.BackColor = System.Drawing.Color.White;
            this.PicSettings7.Location = new System.Drawing.Point(19, 275);
            this.PicSettings7.Name = "PicSettings7";
            this.PicSettings7.Size = new System.Drawing.Size(310, 40);
            this.PicSettings7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettings7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettingsLanguage1
            // 
            this.PicSettingsLanguage1.BackColor = System.Drawing.Color.White;
            this.PicSettingsLanguage1.Location = new System.Drawing.Point(414, 45);
            this.PicSettingsLanguage1.Name = "PicSettingsLanguage1";
            this.PicSettingsLanguage1.Size = new System.Drawing.Size(341, 44);
            this.PicSettingsLanguage1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettingsLanguage1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettingsLanguage3
            // 
            this.PicSettingsLanguage3.BackColor = System.Drawing.Color.White;
            this.PicSettingsLanguage3.Location = new System.Drawing.Point(414, 131);
            this.PicSettingsLanguage3.Name = "PicSettingsLanguage3";
            this.PicSettingsLanguage3.Size = new System.Drawing.Size(341, 44);
            this.PicSettingsLanguage3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettingsLanguage3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettingsLanguage4
            // 
            this.PicSettingsLanguage4.BackColor = System.Drawing.Color.White;
            this.PicSettingsLanguage4.Location = new System.Drawing.Point(414, 174);
            this.PicSettingsLanguage4.Name = "PicSettingsLanguage4";
            this.PicSettingsLanguage4.Size = new System.Drawing.Size(341, 44);
            this.PicSettingsLanguage4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettingsLanguage4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettingsLanguage5
            // 
            this.PicSettingsLanguage5.BackColor = System.Drawing.Color.White;
            this.PicSettingsLanguage5.Location = new System.Drawing.Point(414, 217);
            this.PicSettingsLanguage5.Name = "PicSettingsLanguage5";
            this.PicSettingsLanguage5.Size = new System.Drawing.Size(341, 44);
            this.PicSettingsLanguage5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettingsLanguage5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettingsLanguage7
            // 
            this.PicSettingsLanguage7.BackColor = System.Drawing.Color.White;
            this.PicSettingsLanguage7.Location = new System.Drawing.Point(414, 303);
            this.PicSettingsLanguage7.Name = "PicSettingsLanguage7";
            this.PicSettingsLanguage7.Size = new System.Drawing.Size(341, 44);
            this.PicSettingsLanguage7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettingsLanguage7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // ScrollButton
            // 
            this.ScrollButton.BackColor = System.Drawing.Color.White;
            this.ScrollButton.Location = new System.Drawing.Point(751, 93);
            this.ScrollButton.Name = "ScrollButton";
            this.ScrollButton.Size = new System.Drawing.Size(17, 62);
            this.ScrollButton.Visible = false;
            this.ScrollButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Mouse_Move);
            // 
            // ButtonLarge2
            // 
            this.ButtonLarge2.BackColor = System.Drawing.Color.White;
            this.ButtonLarge2.Location = new System.Drawing.Point(508, 274);
            this.ButtonLarge2.Name = "ButtonLarge2";
            this.ButtonLarge2.Size = new System.Drawing.Size(143, 62);
            this.ButtonLarge2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.ButtonLarge2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettingsLanguage2
            // 
            this.PicSettingsLanguage2.BackColor = System.Drawing.Color.White;
            this.PicSettingsLanguage2.Location = new System.Drawing.Point(414, 88);
            this.PicSettingsLanguage2.Name = "PicSettingsLanguage2";
            this.PicSettingsLanguage2.Size = new System.Drawing.Size(341, 44);
            this.PicSettingsLanguage2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettingsLanguage2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // ButtonLarge1
            // 
            this.ButtonLarge1.BackColor = System.Drawing.Color.White;
            this.ButtonLarge1.Location = new System.Drawing.Point(508, 123);
            this.ButtonLarge1.Name = "ButtonLarge1";
            this.ButtonLarge1.Size = new System.Drawing.Size(143, 62);
            this.ButtonLarge1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.ButtonLarge1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // PicSettingsLanguage6
            // 
            this.PicSettingsLanguage6.BackColor = System.Drawing.Color.White;
            this.PicSettingsLanguage6.Location = new System.Drawing.Point(414, 260);
            this.PicSettingsLanguage6.Name = "PicSettingsLanguage6";
            this.PicSettingsLanguage6.Size = new System.Drawing.Size(341, 44);
            this.PicSettingsLanguage6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettingsLanguage6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // HoldDownTimer
            // 
            this.HoldDownTimer.Interval = 500;
            this.HoldDownTimer.Tick += new System.EventHandler(this.HoldDownTimer_Tick);
            // 
            // RefreshTimer
            // 
            this.RefreshTimer.Interval = 1000;
            this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
            // 
            // ImportProgress
            // 
            this.ImportProgress.Location = new System.Drawing.Point(473, 81);
            this.ImportProgress.Maximum = 4;
            this.ImportProgress.Name = "ImportProgress";
            this.ImportProgress.Size = new System.Drawing.Size(215, 15);
            this.ImportProgress.Visible = false;
            // 
            // ExportProgress
            // 
            this.ExportProgress.Location = new System.Drawing.Point(473, 232);
            this.ExportProgress.Name = "ExportProgress";
            this.ExportProgress.Size = new System.Drawing.Size(215, 15);
            this.ExportProgress.Visible = false;
            // 
            // PicSettings8
            // 
            this.PicSettings8.BackColor = System.Drawing.Color.White;
            this.PicSettings8.Location = new System.Drawing.Point(19, 314);
            this.PicSettings8.Name = "PicSettings8";
            this.PicSettings8.Size = new System.Drawing.Size(310, 40);
            this.PicSettings8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.PicSettings8.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // SliderRight
            // 
            this.SliderRight.BackColor = System.Drawing.Color.White;
            this.SliderRight.Location = new System.Drawing.Point(728, 19);
            this.SliderRight.Name = "SliderRight";
            this.SliderRight.Size = new System.Drawing.Size(62, 371);
            this.SliderRight.Visible = false;
            this.SliderRight.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Mouse_Move);
            this.SliderRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.SliderRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // FormSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(800, 438);
            this.ControlBox = false;
            this.Controls.Add(this.PicSettings8);
            this.Controls.Add(this.ScrollButton);
            this.Controls.Add(this.ExportProgress);
            this.Controls.Add(this.ImportProgress);
            this.Controls.Add(this.ButtonLarge2);
            this.Controls.Add(this.ButtonLarge1);
            this.Controls.Add(this.SliderRight);
            this.Controls.Add(this.PicSettingsLanguage2);
            this.Controls.Add(this.PicSettingsLanguage7);
            this.Controls.Add(this.PicSettingsLanguage6);
            this.Controls.Add(this.PicSettingsLanguage5);
            this.Controls.Add(this.PicSettingsLanguage4);
            this.Controls.Add(this.PicSettingsLanguage3);
            this.Controls.Add(this.PicSettingsLanguage1);
            this.Controls.Add(this.PicSettings7);
            this.Controls.Add(this.PicSettings6);
            this.Controls.Add(this.PicSettings5);
            this.Controls.Add(this.PicSettings4);
            this.Controls.Add(this.PicSettings3);
            this.Controls.Add(this.PicSettings2);
            this.Controls.Add(this.PicSettings1);
            this.Controls.Add(this.SettingsTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 42);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettings";
            this.Text = "SettingsForm";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox SettingsTemplate;
        private System.Windows.Forms.PictureBox PicSettings1;
        private System.Windows.Forms.PictureBox PicSettings2;
        private System.Windows.Forms.PictureBox PicSettings3;
        private System.Windows.Forms.PictureBox PicSettings4;
        private System.Windows.Forms.PictureBox PicSettings5;
        private System.Windows.Forms.PictureBox PicSettings6;
        private System.Windows.Forms.PictureBox PicSettings7;
        private System.Windows.Forms.PictureBox PicSettingsLanguage1;
        private System.Windows.Forms.PictureBox PicSettingsLanguage4;
        private System.Windows.Forms.PictureBox PicSettingsLanguage5;
        private System.Windows.Forms.PictureBox PicSettingsLanguage7;
        private System.Windows.Forms.PictureBox ScrollButton;
        private System.Windows.Forms.PictureBox ButtonLarge2;
        private System.Windows.Forms.PictureBox PicSettingsLanguage2;
        private System.Windows.Forms.PictureBox ButtonLarge1;
        private System.Windows.Forms.PictureBox PicSettingsLanguage6;
        public System.Windows.Forms.Timer HoldDownTimer;
        public System.Windows.Forms.Timer RefreshTimer;
        public System.Windows.Forms.PictureBox PicSettingsLanguage3;
        private System.Windows.Forms.ProgressBar ImportProgress;
        private System.Windows.Forms.ProgressBar ExportProgress;
        private System.Windows.Forms.PictureBox PicSettings8;
        private System.Windows.Forms.PictureBox SliderRight;
    }
}
