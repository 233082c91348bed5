/*
 * A touch form that lists the muscles of one body area from XMLAnatomical in seven fixed row
 * pictures, with the selected muscle's picture on the right. The constructor gives every picture
 * box its own bitmap, and DrawFormElements then paints the template, the picture and the rows into
 * those bitmaps. Tapping a row changes SelItemIndex and redraws everything except the template.
 * The open button or a double click passes the selected row's ID to SubFormHelpInfo. When the
 * selected name had to be shortened, Comment_Delay is started, and its tick shows the full name in
 * Comment; any touch hides it again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Shockmaster
{
    /// <summary>
    /// Lists the muscles of one body area of the anatomical atlas. A choice opens its explanation
    /// in SubFormHelpInfo; back closes the list.
    /// </summary>
    public class SubFormSelectMuscle : System.Windows.Forms.Form
    {
        #region Variables

        /// <summary>
        /// Handed on to each SubFormHelpInfo opened from this list.
        /// </summary>
        private FormHelp FormHelp;

        /// <summary>
        /// Indexes both Muscles and PicMuscle, because row i shows Muscles[i]. It starts at 0 even
        /// for an empty list.
        /// </summary>
        private int SelItemIndex;
        private Datafiles.AnatomicalLib.ExplanationRow[] Muscles;
        private string Title;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox SelectMuscleTemplate;
        private System.Windows.Forms.PictureBox MusclePicture;
        private System.Windows.Forms.PictureBox[] PicMuscle;
        public System.Windows.Forms.Timer Comment_Delay;
        public System.Windows.Forms.PictureBox Comment;
        #endregion

        /// <summary>
        /// Shows at most seven muscles, one per row, in the order of the atlas file.
        /// </summary>
        public SubFormSelectMuscle(int BodyAreaID, FormHelp FormHelp)
        {
            InitializeComponent();

            // Every drawing step uses Graphics.FromImage on these images, so each control needs a
            // bitmap of its own size first.
            SelectMuscleTemplate.Image = new Bitmap(SelectMuscleTemplate.Width, SelectMuscleTemplate.Height);
            MusclePicture.Image = new Bitmap(MusclePicture.Width, MusclePicture.Height);
            Comment.Image = new Bitmap(Comment.Width, Comment.Height);
            foreach (PictureBox Item in PicMuscle)
            {
                Item.Image = new Bitmap(Item.Width, Item.Height);
            }

            this.FormHelp = FormHelp;
            Title = XmlData.XMLAnatomical.BodyArea.FindByID(BodyAreaID).Name;
            Muscles = XmlData.XMLAnatomical.BodyArea.FindByID(BodyAreaID).GetExplanationRows();

            // Selecting index 0 with no muscles is allowed, because DrawFormElements and
            // OpenExplanation both check Muscles.Length.
            SelItemIndex = 0;
            DrawFormElements(true);
        }

        #region Draw Form Elements

        private void DrawFormElements(bool DrawAll)
        {
            Graphics g_main = Graphics.FromImage(this.SelectMuscleTemplate.Image);
            Graphics g_muscle = Graphics.FromImage(this.MusclePicture.Image);

            if (DrawAll)
            {
                g_main.DrawImage(Bitmaps.Template_SelectMuscle, 0, 0);
                g_main.DrawString(Title, Globals.Font_Size_1, Globals.BrushTitleTxt, 50, 16);
                SelectMuscleTemplate.Refresh();
            }

            // The picture is cleared to the form background first, so with no muscles it stays
            // blank instead of showing an old image.
            g_muscle.Clear(Color.FromArgb(241, 238, 233));
            if (Muscles.Length > 0)
            {
                g_muscle.DrawImage(Bitmaps.LoadPictureFromDisk(Globals.AnatomicalDir + Muscles[SelItemIndex].PicPath, true), 0, 0);
            }
            MusclePicture.Refresh();

            for (int i = 0; i < PicMuscle.Length; i++)
            {
                // Rows without a muscle are hidden.
                if (i < Muscles.Length)
                {
                    DrawListItem(PicMuscle[i], Muscles[i].Name, SelItemIndex == i);
                }
                else
                {
                    PicMuscle[i].Visible = false;
                }
            }

            g_main.Dispose();
            g_muscle.Dispose();
        }

        /// <summary>
        /// Draws one row, shortened to the row width; a shortened selected row shows its full name
        /// in the Comment box after Comment_Delay.
        /// </summary>
        private void DrawListItem(PictureBox PicItem, string TxtItem, bool Selected)
        {
            Graphics g = Graphics.FromImage(PicItem.Image);
            // Five pixels are kept free at the right edge of the row.
            String NewString = Globals.Truncate_String(g, (PicItem.Width - 5), TxtItem, Globals.Font_Size_2);

            if (Selected)
            {
                g.Clear(Color.FromArgb(111, 150, 5));
                g.DrawImage(Bitmaps.Selection_Green, 0, 0);
                g.DrawString(NewString, Globals.Font_Size_2, Globals.BrushListSelTxt, 4, 4);

                // A changed string means it was shortened. The box width is the full name measured
                // in Font_Size_1 plus 10 pixels, and a new bitmap is made because the width has
                // changed. The box sits 10 pixels right of and below the row's top left corner.
                if (NewString != TxtItem)
                {
                    Comment.Width = (int)g.MeasureString(TxtItem, Globals.Font_Size_1).Width + 10;
                    Comment.Image = new Bitmap(Comment.Width, Comment.Height);
                    g = Graphics.FromImage(Comment.Image);
                    g.Clear(Color.LightGray);
                    g.DrawString(TxtItem, Globals.Font_Size_1, Globals.BrushListGreyTxt, 4, 4);
                    Comment.Location = new System.Drawing.Point(PicItem.Location.X + 10, PicItem.Location.Y + 10);
                    Comment_Delay.Enabled = true;
                }
            }
            else
            {
                g.Clear(Color.FromArgb(202, 213, 134));
                g.DrawString(NewString, Globals.Font_Size_2, Globals.BrushListGreyTxt, 4, 4);
            }

            PicItem.Refresh();
            g.Dispose();
        }
        #endregion

        #region EventHandler

        private void OpenExplanation()
        {
            Comment.Hide();
            Comment_Delay.Enabled = false;
            // With an empty list, index 0 is not below a length of 0, so nothing opens.
            if (SelItemIndex < Muscles.Length)
            {
                SubFormHelpInfo SubForm = new SubFormHelpInfo(Muscles[SelItemIndex].ID, FormHelp);
                SubForm.Show();
            }
        }

        private void Mouse_Down(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Every touch, including one on Comment itself, hides the full-name box and stops its
            // pending timer.
            Comment.Hide();
            Comment_Delay.Enabled = false;

            // The open and back buttons share the band at the bottom of the template.
            if ((sender == SelectMuscleTemplate) && (e.Y > 340) && (e.Y < 420))
            {
                // The open button covers x 200 to 350 and the back button x 400 to 550.
                if ((e.X > 200) && (e.X < 350))
                {
                    OpenExplanation();
                }
                if ((e.X > 400) && (e.X < 550))
                {
                    this.Close();
                    this.Dispose();
                }
            }
            for (int i = 0; i < PicMuscle.Length; i++)
            {
                if (sender == PicMuscle[i])
                {
                    SelItemIndex = i;
                    // Redrawn with false, so only the picture and the rows are repainted and the
                    // template is left as it is.
                    DrawFormElements(false);
                }
            }
        }

        /// <summary>
        /// A double click opens the row that the MouseDown before it selected.
        /// </summary>
        private void PicMuscle_DoubleClick(object sender, System.EventArgs e)
        {
            OpenExplanation();
        }

        private void Comment_Delay_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped on the first tick, so the box shows once per selection.
            // BringToFront keeps it above the row pictures.
            Comment_Delay.Enabled = false;
            Comment.Show();
            Comment.BringToFront();
            this.Refresh();
        }
        #endregion

        #region Code generated by the Windows Form Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The rows sit at y = 59 + 43 × i but are 44 pixels high, so neighbours overlap by one
        /// pixel; the seventh row starts at y 317. Comment_Delay waits 1000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SelectMuscleTemplate = new System.Windows.Forms.PictureBox();
            this.MusclePicture = new System.Windows.Forms.PictureBox();
            this.PicMuscle = new System.Windows.Forms.PictureBox[7];
            this.Comment_Delay = new System.Windows.Forms.Timer(this.components);
            this.Comment = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // SelectMuscleTemplate
            // 
            this.SelectMuscleTemplate.Location = new System.Drawing.Point(0, 0);
            this.SelectMuscleTemplate.Name = "SelectMuscleTemplate";
            this.SelectMuscleTemplate.Size = new System.Drawing.Size(800, 438);
            this.SelectMuscleTemplate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // MusclePicture
            // 
            this.MusclePicture.Location = new System.Drawing.Point(546, 55);
            this.MusclePicture.Name = "MusclePicture";
            this.MusclePicture.Size = new System.Drawing.Size(199, 368);
            // 
            // PicMuscle1..7
            // 
            for (int i = 0; i < this.PicMuscle.Length; i++)
            {
                this.PicMuscle[i] = new System.Windows.Forms.PictureBox();
                this.PicMuscle[i].BackColor = System.Drawing.Color.FromArgb(202, 213, 134);
                this.PicMuscle[i].Location = new System.Drawing.Point(55, 59 + 43 * i);
                this.PicMuscle[i].Name = "PicMuscle" + (i + 1);
                this.PicMuscle[i].Size = new System.Drawing.Size(472, 44);
                this.PicMuscle[i].DoubleClick += new System.EventHandler(this.PicMuscle_DoubleClick);
                this.PicMuscle[i].MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            }
            // 
            // Comment_Delay
            // 
            this.Comment_Delay.Interval = 1000;
            this.Comment_Delay.Tick += new System.EventHandler(this.Comment_Delay_Tick);
            // 
            // Comment
            // 
            this.Comment.BackColor = System.Drawing.Color.LightGray;
            this.Comment.Location = new System.Drawing.Point(3, 400);
            this.Comment.Name = "Comment";
            this.Comment.Size = new System.Drawing.Size(184, 32);
            this.Comment.Visible = false;
            this.Comment.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // SubFormSelectMuscle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(800, 438);
            this.ControlBox = false;
            this.Controls.Add(this.Comment);
            this.Controls.AddRange(this.PicMuscle);
            this.Controls.Add(this.MusclePicture);
            this.Controls.Add(this.SelectMuscleTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 42);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubFormSelectMuscle";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SubFormSelectMuscle";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
