namespace Shockmaster
{
    partial class DialogBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.DialogTemplate = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // DialogTemplate
            // 
            this.DialogTemplate.Location = new System.Drawing.Point(0, 0);
            this.DialogTemplate.Name = "DialogTemplate";
            this.DialogTemplate.Size = new System.Drawing.Size(485, 179);
            this.DialogTemplate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DialogTemplate_MouseDown);
            // 
            // DialogBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(483, 154);
            this.ControlBox = false;
            this.Controls.Add(this.DialogTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 135);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Name = "DialogBox";
            this.Text = "QuestionBox";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox DialogTemplate;
    }
}
