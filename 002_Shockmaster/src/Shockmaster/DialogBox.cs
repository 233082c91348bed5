/*
 * Shows a borderless, topmost message box painted onto one picture. The constructor draws a button
 * template, an optional icon, a title and two message lines into a bitmap, and the mouse handler
 * maps click positions on that image to Yes, No or OK, then closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Shockmaster
{
    public partial class DialogBox : Form
    {
        /// <summary>
        /// Kept so the click handler only answers in button areas that the drawn template shows.
        /// </summary>
        bool YesNo;
        bool OK;

        public DialogBox(bool Question, bool Exclamation, string Title,
  string Message1, string Message2, bool YesNo, bool OK)
        {
            InitializeComponent();

            this.YesNo = YesNo; this.OK = OK;

            DialogTemplate.Image = new System.Drawing.Bitmap(DialogTemplate.Width,
     DialogTemplate.Height);

            Graphics G = Graphics.FromImage(DialogTemplate.Image);

            // If both flags are set, the OK template is drawn over the Yes/No one.
            if (YesNo) G.DrawImage(Bitmaps.Template_Dialog_YesNo, 0, 0);
            if (OK) G.DrawImage(Bitmaps.Template_Dialog_OK, 0, 0);

            if (Question) G.DrawImage(Bitmaps.Question, 5, 65);
            if (Exclamation) G.DrawImage(Bitmaps.Exclamation, 10, 65);

            G.DrawString(Title, Globals.Font_Size_1, Globals.BrushTitleTxt, 10, 8);

            G.DrawString(Message1, Globals.Font_Size_1, Globals.BrushTextTxt, 80, 60);
            G.DrawString(Message2, Globals.Font_Size_1, Globals.BrushTextTxt, 80, 80);
            G.Dispose();

        }

        private void DialogTemplate_MouseDown(object sender, MouseEventArgs e)
        {
            // Only clicks below y 110 count. The three x ranges do not overlap, so one click sets
            // at most one result.
            if (e.Y > 110)
            {
                if (YesNo && e.X > 135 && e.X < 195) {
                    this.DialogResult = DialogResult.Yes; this.Close(); }
                if ( YesNo && e.X > 285 && e.X < 350) {
                    this.DialogResult =DialogResult.No; this.Close(); }
                if (OK && e.X > 205 && e.X < 270) {
                    this.DialogResult = DialogResult.OK; this.Close(); }
            }
        }
    }
}
