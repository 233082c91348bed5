/*
 * Shows the details of one indication, looked up by the ID passed to the constructor, in a
 * borderless topmost form, with all data read from XmlData.XMLMergedIndications. IDs below 100 get
 * a paged layout with one page per sequence row: info text, pressure, shocks, frequency, a
 * treatment picture that cycles on click and an applicator picture. IDs of 100 and above get two
 * screens: a table of every sequence, then a remarks page. The constructor allocates the bitmaps
 * that all drawing goes into, and DrawFormElements repaints the page from the shared position
 * fields, calling DrawSequencePicture and DrawApplicatorPicture. Mouse handlers change those
 * fields and then redraw.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Shockmaster
{
    /// <summary>
    /// Summary description for SubFormIndicationInfo.
    /// </summary>
    public class SubFormIndicationInfo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Horizontal pixel step between the page numbers drawn under the treatment and applicator
        /// pictures.
        /// </summary>
        private const int NrSpace = 25;
        /// <summary>
        /// Number of sequence rows of the selected indication, counted once in the constructor.
        /// </summary>
        private int NrOfSequences;
        /// <summary>
        /// Screen shown in the layout for IDs of 100 and above: 1 is the sequence table, 2 is the
        /// remarks text. Only that layout reads or changes it.
        /// </summary>
        private int CurrentScreen = 1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox IndicationInfoTemplate;
        private System.Windows.Forms.PictureBox SeqPicture;
        public System.Windows.Forms.PictureBox ButtonPrevious;
        public System.Windows.Forms.PictureBox ButtonNext;
        private System.Windows.Forms.TextBox Indication_Info;
        private System.Windows.Forms.PictureBox AppPicture;
        private System.Windows.Forms.PictureBox SeqPictureNr;
        private System.Windows.Forms.PictureBox AppPictureNr;
        /// <summary>
        /// Chooses the layout: below 100 pages through sequences, 100 and above uses the two-screen
        /// layout.
        /// </summary>
        private int selected_ID;
        /// <summary>
        /// Index of the sequence row on screen. Only the layout for IDs below 100 changes it, so
        /// the other layout stays on row 0.
        /// </summary>
        private int Seq_Number;
        /// <summary>
        /// Index into the treatment picture rows of the current sequence, reset to 0 whenever the
        /// page changes.
        /// </summary>
        private int CurrentTreatmentPicture;
        /// <summary>
        /// 0 shows Applicator1 of the current sequence and 1 shows Applicator2; no other value is
        /// ever set.
        /// </summary>
        private int CurrentApplicatorPicture;
        private int Applicator;
        /// <summary>
        /// Treatment picture count of the current sequence. It is recounted before every redraw
        /// after a page change because DrawFormElements and the click handler both rely on it.
        /// </summary>
        private int NrOfTreatmentPictures;

        public SubFormIndicationInfo(int selected_ID)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Every picture box gets its own blank bitmap sized to the control. All later drawing
            // uses Graphics.FromImage on these, so they must exist before DrawFormElements runs.
            IndicationInfoTemplate.Image = new Bitmap(IndicationInfoTemplate.Width, IndicationInfoTemplate.Height);
            SeqPicture.Image = new Bitmap(SeqPicture.Width, SeqPicture.Height);
            AppPicture.Image = new Bitmap(AppPicture.Width, AppPicture.Height);

            ButtonNext.Image = new Bitmap(ButtonNext.Width, ButtonNext.Height);
            ButtonPrevious.Image = new Bitmap(ButtonPrevious.Width, ButtonPrevious.Height);

            SeqPictureNr.Image = new Bitmap(SeqPictureNr.Width, SeqPictureNr.Height);
            AppPictureNr.Image = new Bitmap(AppPictureNr.Width, AppPictureNr.Height);

            this.selected_ID = selected_ID;

            // Start on the first sequence, first treatment picture and first applicator before
            // anything is drawn.
            Seq_Number = 0;
            CurrentTreatmentPicture = 0;
            CurrentApplicatorPicture = 0;
            Applicator = 0;

            // Both counts must be set before DrawFormElements, which reads them. Row 0 is indexed
            // directly, so the indication needs at least one sequence row.
            NrOfSequences = XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows().Length;
            NrOfTreatmentPictures = XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[Seq_Number].GetTreatmentPicRows().Length;

            // The green button images are drawn once here; later page changes only toggle button
            // visibility.
            Graphics g = Graphics.FromImage(ButtonNext.Image);
            g.DrawImage(Bitmaps.Button_Next_Green, 0, 0);

            g.Dispose();
            g = Graphics.FromImage(ButtonPrevious.Image);
            g.DrawImage(Bitmaps.Button_Previous_Green, 0, 0);

            // Draws the first page. It runs before the font and visibility settings below, so
            // those take effect after this first draw.
            DrawFormElements();
            g.Dispose();

            // A language ID of 14 switches the text box to the simsun font; every other ID uses
            // Arial at the same 14 point size.
            if (XmlData.XMLParameters.Params[0].LanguageID == 14)
            {
                Indication_Info.Font = new System.Drawing.Font("simsun", 14F, System.Drawing.FontStyle.Regular);
            }
            else
            {
                Indication_Info.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            }

            // In the paged layout, Next shows only when a second sequence exists. For example, an
            // indication with one sequence never shows Next.
            if (this.selected_ID < 100)
            {
                ButtonNext.Visible = (NrOfSequences > 1);

                SeqPicture.Visible = true;
                SeqPictureNr.Visible = true;

                AppPicture.Visible = true;
                AppPictureNr.Visible = true;
            }
            else
            {
                ButtonNext.Visible = true; // On screen 1, button Next is always visible
                // The two-screen layout hides all four picture boxes, so later picture redraws
                // only change their bitmaps.
                SeqPicture.Visible = false;
                SeqPictureNr.Visible = false;
                AppPicture.Visible = false;
                AppPictureNr.Visible = false;
            }

            // Previous starts hidden because the form opens on the first sequence or on screen 1.
            ButtonPrevious.Visible = false;
        }

        private void DrawFormElements()
        {
            // The whole page is redrawn over the template bitmap on every call, which covers text
            // left from the previous page.
            Graphics g = Graphics.FromImage(IndicationInfoTemplate.Image);
            g.DrawImage(Bitmaps.Template_Info, 0, 0);

            g.DrawString(XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).Name, Globals.Font_Size_1, Globals.BrushTitleTxt, 50, 16);

            if (selected_ID < 100)
            {
                // A filled panel covers the page area before text is drawn; it is 500 wide here
                // and 719 wide in the other layout.
                SolidBrush Background = new SolidBrush(Color.FromArgb(202, 213, 134));
                g.FillRectangle(Background, 39, 61, 500, 295);
                Background.Dispose();

                // The heading numbers sequences from 1. For example, Seq_Number 0 with Seq_txt
                // "Sequence" gives "Sequence 1: " followed by the row name.
                g.DrawString(XmlData.XMLSelectedStringRow.Seq_txt + " " + (Seq_Number + 1).ToString() + ": " + XmlData.XMLMergedIndications.Indication.FindByID(selected_ID).GetSequenceRows()[Seq_Number].Name, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 50, 68);
                Indication_Info.Text = XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[Seq_Number].Info;
                // Puts the caret after the last character with a zero-length selection.
                Indication_Info.Select(Indication_Info.Text.Length, 0);
                
                Pen Line = new Pen(Color.FromArgb(90, 104, 80));
                g.DrawLine(Line, 50, 255, 530, 255);
                Line.Dispose();
                g.DrawString(XmlData.XMLSelectedStringRow.Pressure_txt + ":", Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 115, 260);
                // Stored values are in tenths. Pressure_Default 25 divided by 10.0 becomes 2.5 and
                // prints as "2.5", while 30 prints as "3" because the format "0.#" drops a zero
                // decimal.
                g.DrawString((XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[Seq_Number].Pressure_Default / 10.0).ToString("0.#", Globals.CurrentCulture) + " " + XmlData.XMLSelectedStringRow.Bar_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 225, 262);	
                g.DrawString(XmlData.XMLSelectedStringRow.Shocks_txt + ":", Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 115, 290);
                // Shock counts use group separators from Globals.CurrentCulture, so 2000 prints as
                // "2,000" in a culture that uses commas.
                g.DrawString(XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[Seq_Number].Shocks_Default.ToString("#,0", Globals.CurrentCulture), Globals.Font_Size_1, Globals.BrushTextTxt, 225, 291);
                g.DrawString(XmlData.XMLSelectedStringRow.Frequency_txt + ":", Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 115, 320);
                g.DrawString((XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[Seq_Number].Frequency_Default / 10.0).ToString("0.#", Globals.CurrentCulture) + " " + XmlData.XMLSelectedStringRow.Hz_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 225, 320);

                // Arrow images mark the scroll regions tested in Mouse_Down: x 500 to 540, with
                // the up arrow at y 60 to 110 and the down arrow at y 200 to 250.
                g.DrawImage(Bitmaps.Info_Up, 515, 80);
                g.DrawImage(Bitmaps.Info_Down, 515, 220);
            }
            else
            {
                SolidBrush Background = new SolidBrush(Color.FromArgb(202, 213, 134));
                g.FillRectangle(Background, 39, 61, 719, 295);
                Background.Dispose();
                // The two-screen layout moves Next to the right edge and widens the text box,
                // because the picture column is not used here.
                ButtonNext.Location = new Point(702, 301);

                Indication_Info.Width = 660;
                Indication_Info.Height = 195;

                String text = "";

                if (CurrentScreen == 1)
                {
                    Indication_Info.Visible = false;

                    g.DrawString(XmlData.XMLSelectedStringRow.Pressure_txt, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 150, 75);
                    g.DrawString(XmlData.XMLSelectedStringRow.Shocks_txt, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 290, 75);
                    g.DrawString(XmlData.XMLSelectedStringRow.Frequency_txt, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 420, 75);
                    g.DrawString(XmlData.XMLSelectedStringRow.Applicator_txt, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 570, 75);

                    // One table row per sequence, 40 pixels apart starting at y 125. For example,
                    // the third sequence (i = 2) is drawn at y 205.
                    for (int i = 0; i < NrOfSequences; i++)
                    {
                        g.DrawString(XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[i].Name + ": ", Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 50, 125 + i * 40);
                        g.DrawString((XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[i].Pressure_Default / 10.0).ToString("0.#", Globals.CurrentCulture) + " " + XmlData.XMLSelectedStringRow.Bar_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 150, 125 + i * 40);
                        g.DrawString(XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[i].Shocks_Default.ToString("#,0", Globals.CurrentCulture), Globals.Font_Size_1, Globals.BrushTextTxt, 290, 125 + i * 40);
                        g.DrawString((XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[i].Frequency_Default / 10.0).ToString("0.#", Globals.CurrentCulture) + " " + XmlData.XMLSelectedStringRow.Hz_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 420, 125 + i * 40);

                        text = "";
                        // Applicator numbers 1 to 7 map to localized names. Any other value leaves
                        // text empty, so an empty string is drawn.
                        switch (XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[i].Applicator1)
                        {
                            case 1: 
                                text = XmlData.XMLSelectedStringRow.Applicator1;
                                break;
                            case 2: 
                                text = XmlData.XMLSelectedStringRow.Applicator2;
                                break;
                            case 3: 
                                text = XmlData.XMLSelectedStringRow.Applicator3;
                                break;
                            case 4: 
                                text = XmlData.XMLSelectedStringRow.Applicator4;
                                break;
                            case 5: 
                                text = XmlData.XMLSelectedStringRow.Applicator5;
                                break;
                            case 6: 
                                text = XmlData.XMLSelectedStringRow.Applicator6;
                                break;
                            case 7: 
                                text = XmlData.XMLSelectedStringRow.Applicator7;
                                break;
                        }
                        g.DrawString(text, Globals.Font_Size_1, Globals.BrushTextTxt, 570, 125 + i * 40);
                    }
                }
                else if (CurrentScreen == 2)
                {
                    Indication_Info.Visible = true;

                    // The scroll arrows sit at x 734, and Mouse_Down only reacts to their regions
                    // (x 720 to 760) while CurrentScreen is 2.
                    g.DrawImage(Bitmaps.Info_Up, 734, 80);
                    g.DrawImage(Bitmaps.Info_Down, 734, 315);

                    g.DrawString(XmlData.XMLSelectedStringRow.Remarks_txt, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 50, 68);
                    Indication_Info.Text = XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).Remarks;
                }
            }
            
            // Repaints the background control before the pictures are drawn into their own boxes.
            IndicationInfoTemplate.Refresh();
            
            // Skipped when the sequence has no treatment pictures, because DrawSequencePicture
            // indexes the picture rows directly.
            if (NrOfTreatmentPictures > 0)
                DrawSequencePicture();
                        
            // Runs in both layouts. In the two-screen layout Seq_Number stays 0, so it draws the
            // first sequence's applicator into the hidden box.
            DrawApplicatorPicture();

            g.Dispose();
        }

        public void DrawSequencePicture()
        {
            System.Drawing.GraphicsUnit gu = GraphicsUnit.Pixel;
            // The source rectangle is twice the box size and the destination equals it. The
            // top-left 408 by 294 pixels of the loaded picture are therefore drawn at half scale
            // into the 204 by 147 box.
            Rectangle sourceRect = new Rectangle(0, 0, SeqPicture.Width * 2, SeqPicture.Height * 2);
            Rectangle destRect = new Rectangle(0, 0, SeqPicture.Width, SeqPicture.Height);

            Graphics g = Graphics.FromImage(SeqPicture.Image);
            // The picture path is FixedIndicationsDir joined to the TreatmentPicPath of the
            // current sequence and picture index, and it is loaded from disk on each redraw.
            g.DrawImage(Bitmaps.LoadPictureFromDisk(Globals.FixedIndicationsDir + XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[Seq_Number].GetTreatmentPicRows()[CurrentTreatmentPicture].TreatmentPicPath, true), destRect, sourceRect, gu);

            g.Dispose();
            g = Graphics.FromImage(SeqPictureNr.Image);
            // The number strip is cleared every time, so with a single picture it stays empty.
            g.Clear(Color.FromArgb(241, 238, 233));

            if (NrOfTreatmentPictures > 1)
            {
                // Centers the row of numbers using integer math. With 3 pictures and width 204:
                // 204/2 - (2*25)/2 = 102 - 25 = 77, giving x positions 77, 102 and 127. With 2
                // pictures: 102 - 25/2 = 90, giving 90 and 115.
                int firstPosition = SeqPictureNr.Width / 2 - (NrOfTreatmentPictures - 1) * NrSpace / 2;
                for (int i = 0; i < NrOfTreatmentPictures; i++)
                {
                    if (i == CurrentTreatmentPicture)
                    {
                        // The current number is drawn in the larger Font_Size_3, 2 pixels further
                        // left and at y 0 instead of 7, so it stands out.
                        g.DrawString((i + 1).ToString(), Globals.Font_Size_3, Globals.BrushPicNr, firstPosition + NrSpace * i - 2, 0);
                    }
                    else
                    {
                        g.DrawString((i + 1).ToString(), Globals.Font_Size_1, Globals.BrushPicNr, firstPosition + NrSpace * i, 7);
                    }
                }
            }
            SeqPictureNr.Refresh();
            SeqPicture.Refresh();

            g.Dispose();
        }

        public void DrawApplicatorPicture()
        {
            Graphics g = Graphics.FromImage(AppPicture.Image);
            

            // Chooses which applicator number to show from the toggle index; the number is kept in
            // Applicator for the label lookup below.
            if (CurrentApplicatorPicture == 0)
            {
                Applicator = XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[Seq_Number].Applicator1;                
            }
            else if (CurrentApplicatorPicture == 1)
            {
                Applicator = XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[Seq_Number].Applicator2;
            }

            // The image file name is the applicator number followed by "_Grey.jpg". Applicator 3,
            // for example, loads ApplicatorsDir + "3_Grey.jpg".
            g.DrawImage(Bitmaps.LoadPictureFromDisk(Globals.ApplicatorsDir + Applicator + "_Grey.jpg", true), 0, 0);

            g.Dispose();
            g = Graphics.FromImage(AppPictureNr.Image);
            g.Clear(Color.FromArgb(241, 238, 233));

            // The "1" and "2" switch numbers appear only when the sequence has a second
            // applicator. A value of 0 means none, and only the name is drawn.
            if (XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[Seq_Number].Applicator2 != 0)
            {
                // With the strip width of 216 the numbers land at x 96 and 121, drawn at y 20 or
                // 27, below the name drawn at the top.
                int firstPosition = AppPictureNr.Width / 2 - 12;
                for (int i = 0; i < 2; i++)
                {
                    if (i == CurrentApplicatorPicture)
                    {
                        g.DrawString((i + 1).ToString(), Globals.Font_Size_3, Globals.BrushPicNr, firstPosition + NrSpace * i - 2, 20);
                    }
                    else
                    {
                        g.DrawString((i + 1).ToString(), Globals.Font_Size_1, Globals.BrushPicNr, firstPosition + NrSpace * i, 27);
                    }
                }
            }

            String text = "";
            // Same mapping from applicator number to localized name as in the sequence table,
            // using the number chosen above.
            switch (Applicator)
            {
                case 1: 
                    text = XmlData.XMLSelectedStringRow.Applicator1;
                    break;
                case 2: 
                    text = XmlData.XMLSelectedStringRow.Applicator2;
                    break;
                case 3: 
                    text = XmlData.XMLSelectedStringRow.Applicator3;
                    break;
                case 4: 
                    text = XmlData.XMLSelectedStringRow.Applicator4;
                    break;
                case 5: 
                    text = XmlData.XMLSelectedStringRow.Applicator5;
                    break;
                case 6: 
                    text = XmlData.XMLSelectedStringRow.Applicator6;
                    break;
                case 7: 
                    text = XmlData.XMLSelectedStringRow.Applicator7;
                    break;
            }

            SizeF stringSize = g.MeasureString(text, Globals.Font_Size_2);
            // Centers the name horizontally. A name 60 pixels wide in the 216-pixel strip starts
            // at 108 - 30 = 78.
            g.DrawString(text, Globals.Font_Size_2, Globals.BrushTextTxt, (AppPictureNr.Width / 2 - stringSize.Width / 2), 0);

            AppPictureNr.Refresh();
            AppPicture.Refresh();

            g.Dispose();
        }

        /// <summary>
        /// Shared handler for the background picture and both navigation buttons; sender tells
        /// which one was clicked.
        /// </summary>
        private void Mouse_Down(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (sender == IndicationInfoTemplate)
            {
                // Clicking x 350 to 500, y 360 to 430 on the background closes and disposes the
                // form.
                if (e.Y > 360 && e.Y < 430 && e.X > 350 && e.X < 500)
                {
                    this.Close();
                    this.Dispose();
                }

                if (e.Y > 60 && e.Y < 110)
                {
                    // Up-arrow region. The handle of the text box and the message 0xb6 are passed
                    // to Program.SendMessage with a last argument of -1; the down-arrow region
                    // below passes 1.
                    if ((selected_ID < 100 && e.X > 500 && e.X < 540) || (selected_ID >= 100 && e.X > 720 && e.X < 760 && CurrentScreen == 2))
                    {
                        Program.SendMessage(Indication_Info.Handle, 0xb6, (System.IntPtr)0x0, (System.IntPtr)(-1));
                    }
                }

                if ((selected_ID < 100 && e.X > 500 && e.X < 540 && e.Y > 200 && e.Y < 250) || (selected_ID >= 100 && e.X > 720 && e.X < 760 && e.Y > 300 && e.Y < 350 && CurrentScreen == 2))
                {
                    Program.SendMessage(Indication_Info.Handle, 0xb6, (System.IntPtr)0x0, (System.IntPtr)(1));
                }
            }

            if (sender == ButtonNext)
            {
                // Changing the page always restarts at the first treatment picture and the first
                // applicator.
                CurrentTreatmentPicture = 0;
                CurrentApplicatorPicture = 0;

                if (selected_ID < 100)
                {
                    Seq_Number++;
                    // Next hides on the last sequence. With 3 sequences, Seq_Number 0 becomes 1
                    // and Next stays (1 < 2); 1 becomes 2 and Next hides.
                    ButtonNext.Visible = (Seq_Number < (NrOfSequences - 1));
                }
                else
                {
                    // In the two-screen layout Next always leads to the remarks screen, which is
                    // the last one.
                    CurrentScreen = 2;
                    ButtonNext.Visible = false;
                }

                ButtonPrevious.Visible = true;

                // The picture count must be updated for the new sequence before DrawFormElements,
                // which uses it to choose whether to draw a picture.
                NrOfTreatmentPictures = XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[Seq_Number].GetTreatmentPicRows().Length;
                DrawFormElements();
            }
            else if (sender == ButtonPrevious)
            {
                CurrentTreatmentPicture = 0;
                CurrentApplicatorPicture = 0;

                if (selected_ID < 100)
                {
                    Seq_Number--;
                    // Previous hides again once the first sequence is reached.
                    ButtonPrevious.Visible = (Seq_Number != 0);
                }
                else
                {
                    CurrentScreen = 1;
                    ButtonPrevious.Visible = false;
                }

                // After moving back there is always a later page, so Next is shown again.
                ButtonNext.Visible = true;

                NrOfTreatmentPictures = XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[Seq_Number].GetTreatmentPicRows().Length;
                DrawFormElements();
            }
        }

        private void SeqPicture_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Both the picture and its number strip use this handler. Each click moves to the next
            // picture and wraps from the last back to the first; with 3 pictures the index runs 0,
            // 1, 2, 0.
            if (NrOfTreatmentPictures > 1)
            {
                if (CurrentTreatmentPicture == (NrOfTreatmentPictures - 1))
                {
                    CurrentTreatmentPicture = 0;
                }
                else
                {
                    CurrentTreatmentPicture++;
                }
            }
            // With one picture the index stays 0 but the picture is still redrawn; with none
            // nothing is drawn.
            if (NrOfTreatmentPictures > 0)
                DrawSequencePicture();
        }

        private void AppPicture_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Toggles between the two applicators only when a second one exists. Otherwise the
            // index stays 0, and the picture is redrawn either way.
            if (XmlData.XMLMergedIndications.Indication.FindByID(this.selected_ID).GetSequenceRows()[Seq_Number].Applicator2 != 0)
            {				
                if (CurrentApplicatorPicture == 0)
                {
                    CurrentApplicatorPicture = 1;
                }
                else
                {
                    CurrentApplicatorPicture = 0;
                }
            }
            DrawApplicatorPicture();
        }

        private void Indication_Info_GotFocus(object sender, System.EventArgs e)
        {
            // Each time the text box gains focus, its handle is passed to Program.HideCaret.
            Program.HideCaret(Indication_Info.Handle);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is released only when disposing is true; base.Dispose runs
            // in both cases.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.IndicationInfoTemplate = new System.Windows.Forms.PictureBox();
            this.SeqPicture = new System.Windows.Forms.PictureBox();
            this.ButtonPrevious = new System.Windows.Forms.PictureBox();
            this.ButtonNext = new System.Windows.Forms.PictureBox();
            this.Indication_Info = new System.Windows.Forms.TextBox();
            this.AppPicture = new System.Windows.Forms.PictureBox();
            this.SeqPictureNr = new System.Windows.Forms.PictureBox();
            this.AppPictureNr = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // IndicationInfoTemplate
            // 
            this.IndicationInfoTemplate.BackColor = System.Drawing.Color.White;
            this.IndicationInfoTemplate.Location = new System.Drawing.Point(0, 0);
            this.IndicationInfoTemplate.Name = "IndicationInfoTemplate";
            this.IndicationInfoTemplate.Size = new System.Drawing.Size(800, 438);
            this.IndicationInfoTemplate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // SeqPicture
            // 
            this.SeqPicture.BackColor = System.Drawing.Color.White;
            this.SeqPicture.Location = new System.Drawing.Point(549, 60);
            this.SeqPicture.Name = "SeqPicture";
            this.SeqPicture.Size = new System.Drawing.Size(204, 147);
            this.SeqPicture.Visible = false;
            this.SeqPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SeqPicture_MouseDown);
            // 
            // ButtonPrevious
            // 
            this.ButtonPrevious.BackColor = System.Drawing.Color.White;
            this.ButtonPrevious.Location = new System.Drawing.Point(47, 301);
            this.ButtonPrevious.Name = "ButtonPrevious";
            this.ButtonPrevious.Size = new System.Drawing.Size(52, 49);
            this.ButtonPrevious.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // ButtonNext
            // 
            this.ButtonNext.BackColor = System.Drawing.Color.White;
            this.ButtonNext.Location = new System.Drawing.Point(486, 301);
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.Size = new System.Drawing.Size(52, 49);
            this.ButtonNext.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
            // 
            // Indication_Info
            // 
            this.Indication_Info.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(213)), ((System.Byte)(134)));
            this.Indication_Info.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Indication_Info.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.Indication_Info.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(20)), ((System.Byte)(40)), ((System.Byte)(5)));
            this.Indication_Info.Location = new System.Drawing.Point(59, 95);
            this.Indication_Info.Multiline = true;
            this.Indication_Info.Name = "Indication_Info";
            this.Indication_Info.Size = new System.Drawing.Size(450, 160);
            this.Indication_Info.TabIndex = 22;
            this.Indication_Info.GotFocus += new System.EventHandler(this.Indication_Info_GotFocus);
            // 
            // AppPicture
            // 
            this.AppPicture.BackColor = System.Drawing.Color.White;
            this.AppPicture.Location = new System.Drawing.Point(599, 266);
            this.AppPicture.Name = "AppPicture";
            this.AppPicture.Size = new System.Drawing.Size(101, 81);
            this.AppPicture.Visible = false;
            this.AppPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AppPicture_MouseDown);
            // 
            // SeqPictureNr
            // 
            this.SeqPictureNr.BackColor = System.Drawing.Color.White;
            this.SeqPictureNr.Location = new System.Drawing.Point(549, 206);
            this.SeqPictureNr.Name = "SeqPictureNr";
            this.SeqPictureNr.Size = new System.Drawing.Size(204, 30);
            this.SeqPictureNr.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SeqPicture_MouseDown);
            // 
            // AppPictureNr
            // 
            this.AppPictureNr.BackColor = System.Drawing.Color.White;
            this.AppPictureNr.Location = new System.Drawing.Point(543, 346);
            this.AppPictureNr.Name = "AppPictureNr";
            this.AppPictureNr.Size = new System.Drawing.Size(216, 50);
            this.AppPictureNr.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AppPicture_MouseDown);
            // 
            // SubFormIndicationInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(800, 438);
            this.ControlBox = false;
            this.Controls.Add(this.AppPictureNr);
            this.Controls.Add(this.SeqPictureNr);
            this.Controls.Add(this.AppPicture);
            this.Controls.Add(this.Indication_Info);
            this.Controls.Add(this.SeqPicture);
            this.Controls.Add(this.ButtonPrevious);
            this.Controls.Add(this.ButtonNext);
            this.Controls.Add(this.IndicationInfoTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 42);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubFormIndicationInfo";
            this.Text = "SubFormIndicationInfo";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
