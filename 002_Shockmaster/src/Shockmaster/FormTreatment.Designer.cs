namespace Shockmaster
{
    partial class FormTreatment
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
            this.TreatmentTemplate = new System.Windows.Forms.PictureBox();
            this.HoldDownTimer = new System.Windows.Forms.Timer();
            this.ProgressLeds = new System.Windows.Forms.PictureBox();
            this.Shocks_Down = new System.Windows.Forms.PictureBox();
            this.Bar_Up = new System.Windows.Forms.PictureBox();
            this.Shocks_Up = new System.Windows.Forms.PictureBox();
            this.Hz_Up = new System.Windows.Forms.PictureBox();
            this.Bar_Down = new System.Windows.Forms.PictureBox();
            this.Hz_Down = new System.Windows.Forms.PictureBox();
            this.FrequencyBackground = new System.Windows.Forms.PictureBox();
            this.SetShocksBackground = new System.Windows.Forms.PictureBox();
            this.PressureBackground = new System.Windows.Forms.PictureBox();
            this.CurrentShocksBackground = new System.Windows.Forms.PictureBox();
            this.Seq_Prev = new System.Windows.Forms.PictureBox();
            this.Seq_Next = new System.Windows.Forms.PictureBox();
            this.Panel_Applicators = new System.Windows.Forms.Panel();
            this.App_Selection = new System.Windows.Forms.PictureBox();
            this.Template_Applicators = new System.Windows.Forms.PictureBox();
            this.Panel_Left_Right = new System.Windows.Forms.Panel();
            this.Template_Left_Right = new System.Windows.Forms.PictureBox();
            this.Panel_Vas = new System.Windows.Forms.Panel();
            this.Button_Vas = new System.Windows.Forms.PictureBox();
            this.Template_Vas = new System.Windows.Forms.PictureBox();
            this.Panel_Sequence = new System.Windows.Forms.Panel();
            this.Seq_Finished = new System.Windows.Forms.PictureBox();
            this.SaveButton = new System.Windows.Forms.PictureBox();
            this.Template_Sequence = new System.Windows.Forms.PictureBox();
            this.Comment = new System.Windows.Forms.PictureBox();
            this.Fade_In = new System.Windows.Forms.PictureBox();
            this.FadeInTimer = new System.Windows.Forms.Timer();
            this.BlinkingTimer = new System.Windows.Forms.Timer();
            this.EnterDebugTimer = new System.Windows.Forms.Timer();
            this.Reset_shocks = new System.Windows.Forms.PictureBox();
            this.Panel_Applicators.SuspendLayout();
            this.Panel_Left_Right.SuspendLayout();
            this.Panel_Vas.SuspendLayout();
            this.Panel_Sequence.SuspendLayout();
            this.SuspendLayout();
            // 
            // TreatmentTemplate
            // 
            this.TreatmentTemplate.BackColor = System.Drawing.Color.White;
            this.TreatmentTemplate.Location = new System.Drawing.Point(0, 0);
            this.TreatmentTemplate.Name = "TreatmentTemplate";
            this.TreatmentTemplate.Size = new System.Drawing.Size(800, 438);
            this.TreatmentTemplate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.TreatmentTemplate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // HoldDownTimer
            // 
            this.HoldDownTimer.Interval = 300;
            this.HoldDownTimer.Tick += new System.EventHandler(this.HoldDownTimer_Tick);
            // 
            // ProgressLeds
            // 
            this.ProgressLeds.BackColor = System.Drawing.Color.White;
            this.ProgressLeds.Location = new System.Drawing.Point(507, 403);
            this.ProgressLeds.Name = "ProgressLeds";
            this.ProgressLeds.Size = new System.Drawing.Size(196, 25);
            this.ProgressLeds.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // Shocks_Down
            // 
            this.Shocks_Down.BackColor = System.Drawing.Color.White;
            this.Shocks_Down.Location = new System.Drawing.Point(433, 133);
            this.Shocks_Down.Name = "Shocks_Down";
            this.Shocks_Down.Size = new System.Drawing.Size(65, 65);
            this.Shocks_Down.Visible = false;
            this.Shocks_Down.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // Bar_Up
            // 
            this.Bar_Up.BackColor = System.Drawing.Color.White;
            this.Bar_Up.Location = new System.Drawing.Point(693, 20);
            this.Bar_Up.Name = "Bar_Up";
            this.Bar_Up.Size = new System.Drawing.Size(65, 65);
            this.Bar_Up.Visible = false;
            this.Bar_Up.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // Shocks_Up
            // 
            this.Shocks_Up.BackColor = System.Drawing.Color.White;
            this.Shocks_Up.Location = new System.Drawing.Point(691, 133);
            this.Shocks_Up.Name = "Shocks_Up";
            this.Shocks_Up.Size = new System.Drawing.Size(65, 65);
            this.Shocks_Up.Visible = false;
            this.Shocks_Up.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // Hz_Up
            // 
            this.Hz_Up.BackColor = System.Drawing.Color.White;
            this.Hz_Up.Location = new System.Drawing.Point(691, 248);
            this.Hz_Up.Name = "Hz_Up";
            this.Hz_Up.Size = new System.Drawing.Size(65, 65);
            this.Hz_Up.Visible = false;
            this.Hz_Up.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // Bar_Down
            // 
            this.Bar_Down.BackColor = System.Drawing.Color.White;
            this.Bar_Down.Location = new System.Drawing.Point(434, 21);
            this.Bar_Down.Name = "Bar_Down";
            this.Bar_Down.Size = new System.Drawing.Size(65, 65);
            this.Bar_Down.Visible = false;
            this.Bar_Down.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // Hz_Down
            // 
            this.Hz_Down.BackColor = System.Drawing.Color.White;
            this.Hz_Down.Location = new System.Drawing.Point(434, 249);
            this.Hz_Down.Name = "Hz_Down";
            this.Hz_Down.Size = new System.Drawing.Size(65, 65);
            this.Hz_Down.Visible = false;
            this.Hz_Down.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // FrequencyBackground
            // 
            this.FrequencyBackground.BackColor = System.Drawing.Color.White;
            this.FrequencyBackground.Location = new System.Drawing.Point(582, 248);
            this.FrequencyBackground.Name = "FrequencyBackground";
            this.FrequencyBackground.Size = new System.Drawing.Size(100, 50);
            this.FrequencyBackground.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // SetShocksBackground
            // 
            this.SetShocksBackground.BackColor = System.Drawing.Color.White;
            this.SetShocksBackground.Location = new System.Drawing.Point(513, 137);
            this.SetShocksBackground.Name = "SetShocksBackground";
            this.SetShocksBackground.Size = new System.Drawing.Size(169, 50);
            this.SetShocksBackground.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // PressureBackground
            // 
            this.PressureBackground.BackColor = System.Drawing.Color.White;
            this.PressureBackground.Location = new System.Drawing.Point(582, 24);
            this.PressureBackground.Name = "PressureBackground";
            this.PressureBackground.Size = new System.Drawing.Size(100, 50);
            this.PressureBackground.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // CurrentShocksBackground
            // 
            this.CurrentShocksBackground.BackColor = System.Drawing.Color.White;
            this.CurrentShocksBackground.Location = new System.Drawing.Point(513, 353);
            this.CurrentShocksBackground.Name = "CurrentShocksBackground";
            this.CurrentShocksBackground.Size = new System.Drawing.Size(169, 50);
            this.CurrentShocksBackground.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // Seq_Prev
            // 
            this.Seq_Prev.BackColor = System.Drawing.Color.White;
            this.Seq_Prev.Location = new System.Drawing.Point(53, 0);
            this.Seq_Prev.Name = "Seq_Prev";
            this.Seq_Prev.Size = new System.Drawing.Size(55, 51);
            this.Seq_Prev.Visible = false;
            this.Seq_Prev.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.Seq_Prev.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // Seq_Next
            // 
            this.Seq_Next.BackColor = System.Drawing.Color.White;
            this.Seq_Next.Location = new System.Drawing.Point(337, 0);
            this.Seq_Next.Name = "Seq_Next";
            this.Seq_Next.Size = new System.Drawing.Size(55, 51);
            this.Seq_Next.Visible = false;
            this.Seq_Next.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.Seq_Next.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // Panel_Applicators
            // 
            this.Panel_Applicators.Controls.Add(this.App_Selection);
            this.Panel_Applicators.Controls.Add(this.Template_Applicators);
            this.Panel_Applicators.Location = new System.Drawing.Point(0, 52);
            this.Panel_Applicators.Name = "Panel_Applicators";
            this.Panel_Applicators.Size = new System.Drawing.Size(408, 294);
            this.Panel_Applicators.Visible = false;
            // 
            // App_Selection
            // 
            this.App_Selection.BackColor = System.Drawing.Color.White;
            this.App_Selection.Location = new System.Drawing.Point(2, 9);
            this.App_Selection.Name = "App_Selection";
            this.App_Selection.Size = new System.Drawing.Size(193, 42);
            // 
            // Template_Applicators
            // 
            this.Template_Applicators.BackColor = System.Drawing.Color.White;
            this.Template_Applicators.Location = new System.Drawing.Point(0, 0);
            this.Template_Applicators.Name = "Template_Applicators";
            this.Template_Applicators.Size = new System.Drawing.Size(408, 294);
            this.Template_Applicators.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.Template_Applicators.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // Panel_Left_Right
            // 
            this.Panel_Left_Right.Controls.Add(this.Template_Left_Right);
            this.Panel_Left_Right.Location = new System.Drawing.Point(0, 52);
            this.Panel_Left_Right.Name = "Panel_Left_Right";
            this.Panel_Left_Right.Size = new System.Drawing.Size(408, 294);
            this.Panel_Left_Right.Visible = false;
            // 
            // Template_Left_Right
            // 
            this.Template_Left_Right.BackColor = System.Drawing.Color.White;
            this.Template_Left_Right.Location = new System.Drawing.Point(0, 0);
            this.Template_Left_Right.Name = "Template_Left_Right";
            this.Template_Left_Right.Size = new System.Drawing.Size(408, 294);
            this.Template_Left_Right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.Template_Left_Right.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // Panel_Vas
            // 
            this.Panel_Vas.Controls.Add(this.Button_Vas);
            this.Panel_Vas.Controls.Add(this.Template_Vas);
            this.Panel_Vas.Location = new System.Drawing.Point(0, 52);
            this.Panel_Vas.Name = "Panel_Vas";
            this.Panel_Vas.Size = new System.Drawing.Size(408, 294);
            this.Panel_Vas.Visible = false;
            // 
            // Button_Vas
            // 
            this.Button_Vas.BackColor = System.Drawing.Color.White;
            this.Button_Vas.Location = new System.Drawing.Point(158, 128);
            this.Button_Vas.Name = "Button_Vas";
            this.Button_Vas.Size = new System.Drawing.Size(44, 43);
            this.Button_Vas.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Mouse_Move);
            this.Button_Vas.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // Template_Vas
            // 
            this.Template_Vas.BackColor = System.Drawing.Color.White;
            this.Template_Vas.Location = new System.Drawing.Point(0, 0);
            this.Template_Vas.Name = "Template_Vas";
            this.Template_Vas.Size = new System.Drawing.Size(408, 294);
            this.Template_Vas.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Mouse_Move);
            this.Template_Vas.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.Template_Vas.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // Panel_Sequence
            // 
            this.Panel_Sequence.Controls.Add(this.Seq_Finished);
            this.Panel_Sequence.Controls.Add(this.SaveButton);
            this.Panel_Sequence.Controls.Add(this.Seq_Next);
            this.Panel_Sequence.Controls.Add(this.Seq_Prev);
            this.Panel_Sequence.Controls.Add(this.Template_Sequence);
            this.Panel_Sequence.Location = new System.Drawing.Point(0, 0);
            this.Panel_Sequence.Name = "Panel_Sequence";
            this.Panel_Sequence.Size = new System.Drawing.Size(408, 438);
            this.Panel_Sequence.Visible = false;
            // 
            // Seq_Finished
            // 
            this.Seq_Finished.BackColor = System.Drawing.Color.White;
            this.Seq_Finished.Location = new System.Drawing.Point(9, 0);
            this.Seq_Finished.Name = "Seq_Finished";
            this.Seq_Finished.Size = new System.Drawing.Size(34, 51);
            this.Seq_Finished.Visible = false;
            this.Seq_Finished.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // SaveButton
            // 
            this.SaveButton.BackColor = System.Drawing.Color.White;
            this.SaveButton.Location = new System.Drawing.Point(84, 360);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(78, 75);
            this.SaveButton.Visible = false;
            this.SaveButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // Template_Sequence
            // 
            this.Template_Sequence.BackColor = System.Drawing.Color.White;
            this.Template_Sequence.Location = new System.Drawing.Point(0, 0);
            this.Template_Sequence.Name = "Template_Sequence";
            this.Template_Sequence.Size = new System.Drawing.Size(408, 438);
            this.Template_Sequence.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            this.Template_Sequence.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
            // 
            // Comment
            // 
            this.Comment.BackColor = System.Drawing.Color.LightGray;
            this.Comment.Location = new System.Drawing.Point(3, 403);
            this.Comment.Name = "Comment";
            this.Comment.Size = new System.Drawing.Size(184, 32);
            this.Comment.Visible = false;
            this.Comment.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // Fade_In
            // 
            this.Fade_In.BackColor = System.Drawing.Color.White;
            this.Fade_In.Location = new System.Drawing.Point(519, 30);
            this.Fade_In.Name = "Fade_In";
            this.Fade_In.Size = new System.Drawing.Size(46, 46);
            this.Fade_In.Visible = false;
            this.Fade_In.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // FadeInTimer
            // 
            this.FadeInTimer.Interval = 500;
            this.FadeInTimer.Tick += new System.EventHandler(this.FadeInTimer_Tick);
            // 
            // BlinkingTimer
            // 
            this.BlinkingTimer.Interval = 300;
            this.BlinkingTimer.Tick += new System.EventHandler(this.BlinkingTimer_Tick);
            // 
            // EnterDebugTimer
            // 
            this.EnterDebugTimer.Interval = 5000;
            this.EnterDebugTimer.Tick += new System.EventHandler(this.EnterDebugTimer_Tick);
            // 
            // Reset_shocks
            // 
            this.Reset_shocks.BackColor = System.Drawing.Color.White;
            this.Reset_shocks.Location = new System.Drawing.Point(427, 353);
            this.Reset_shocks.Name = "Reset_shocks";
            this.Reset_shocks.Size = new System.Drawing.Size(83, 84);
            this.Reset_shocks.Visible = false;
            this.Reset_shocks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // FormTreatment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(800, 438);
            this.ControlBox = false;
            this.Controls.Add(this.Reset_shocks);
            this.Controls.Add(this.Fade_In);
            this.Controls.Add(this.Comment);
            this.Controls.Add(this.Panel_Vas);
            this.Controls.Add(this.Panel_Left_Right);
            this.Controls.Add(this.Panel_Applicators);
            this.Controls.Add(this.CurrentShocksBackground);
            this.Controls.Add(this.FrequencyBackground);
            this.Controls.Add(this.SetShocksBackground);
            this.Controls.Add(this.PressureBackground);
            this.Controls.Add(this.Hz_Up);
            this.Controls.Add(this.Shocks_Up);
            this.Controls.Add(this.Bar_Up);
            this.Controls.Add(this.Hz_Down);
            this.Controls.Add(this.Shocks_Down);
            this.Controls.Add(this.Bar_Down);
            this.Controls.Add(this.ProgressLeds);
            this.Controls.Add(this.Panel_Sequence);
            this.Controls.Add(this.TreatmentTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 42);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTreatment";
            this.Text = "800; 350";
            this.TopMost = true;
            this.Panel_Applicators.ResumeLayout(false);
            this.Panel_Left_Right.ResumeLayout(false);
            this.Panel_Vas.ResumeLayout(false);
            this.Panel_Sequence.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


    }
}
