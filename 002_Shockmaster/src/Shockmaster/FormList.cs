/*
 * Implements a touch list screen of seven rows beside a five-row archive panel, a filter panel, a
 * search keyboard and a menu column, all drawn into picture-box bitmaps. Overrides fill the rows
 * through the empty DrawList and DrawArchList hooks, using DrawListItem for each row. Every
 * picture box shares Mouse_Down and Mouse_Up, which pick the action from the sender and from the
 * tap position inside the large template images. Scrolling state (ScrollIndex, SelItemIndex and
 * their Arch_ counterparts, plus TotalListItems) is shared between the tap handlers, the slider
 * and the hooks. InitListForm must run before any tap, since Mouse_Down uses the FormMain it
 * stores.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Shockmaster
{
    /// <summary>
    /// Base of the list screens (protocols and patients): a list of seven rows with scroll arrows,
    /// slider and hold-to-repeat, a search box typed with an on-screen keyboard, an archive panel
    /// of five rows, a filter panel and the menu column on the right. The subclass fills the rows
    /// and handles the menu buttons.
    /// </summary>
    public class FormList : Form
    {
        #region Variables

        /// <summary>
        /// Number of rows in PicList; row i shows item ScrollIndex + i, so ScrollIndex runs from 0
        /// to TotalListItems - 7.
        /// </summary>
        protected const int TotalVisibleItems = 7;
        /// <summary>
        /// Number of archive rows; archive row i shows item Arch_ScrollIndex + i.
        /// </summary>
        protected const int Arch_TotalVisibleItems = 5;

        /// <summary>
        /// Slider top limits in form coordinates; the 158 px between them is spread evenly over the
        /// scroll steps.
        /// </summary>
        private const int Scroll_Button_Y_Min = 102;
        private const int Scroll_Button_Y_Max = 260;

        // Colour of an unselected row, of a selected row, and of an archive row.
        private static Color RowColor = Color.FromArgb(202, 213, 134);
        private static Color SelectedRowColor = Color.FromArgb(111, 150, 5);
        private static Color ArchiveRowColor = Color.FromArgb(241, 238, 233);

        /// <summary>
        /// Stored by InitListForm; Mouse_Down uses it to hide the header popup and to go home.
        /// </summary>
        protected FormMain FormMain;
        /// <summary>
        /// Set by DrawMenuItems; while true, Mouse_Down ignores the home and archive buttons.
        /// </summary>
        public bool LoadOnly;

        /// <summary>
        /// Compared with ScrollIndex + i so that taps on empty rows below the last item select
        /// nothing.
        /// </summary>
        public int TotalListItems = 0;
        public int ScrollIndex = 0;
        /// <summary>
        /// -1 means no selection, which also keeps Move_Right hidden.
        /// </summary>
        public int SelItemIndex = -1;
        /// <summary>
        /// Index last drawn, so a slider drag repaints only when the computed index changes.
        /// </summary>
        private int ScrollIndex_Previous = 0;

        public int Arch_TotalListItems = 0;
        public int Arch_ScrollIndex = 0;
        public int Arch_SelItemIndex = -1;

        /// <summary>
        /// Set while an arrow is held; Scroll_List steps on them, Mouse_Up clears them, and
        /// Mouse_Move ignores drags while either is set.
        /// </summary>
        private bool Scroll_Down = false;
        private bool Scroll_Up = false;

        private System.ComponentModel.IContainer components;
        public PictureBox Template_List;
        public PictureBox ScrollButton;
        public PictureBox PicList1;
        public PictureBox PicList2;
        public PictureBox PicList3;
        public PictureBox PicList4;
        public PictureBox PicList5;
        public PictureBox PicList6;
        public PictureBox PicList7;
        public TextBox Search_Box;
        public PictureBox Template_Search;
        public PictureBox Template_Archive;
        public PictureBox Arch_PicList1;
        public PictureBox Arch_PicList2;
        public PictureBox Arch_PicList3;
        public PictureBox Arch_PicList4;
        public PictureBox Arch_PicList5;
        public PictureBox Move_Left;
        public PictureBox Move_Right;
        public Panel Panel_Filter;
        public PictureBox Template_Filter;
        public PictureBox Switch1_Enable;
        public PictureBox Switch2_Enable;
        public PictureBox Switch3_Enable;
        public PictureBox Switch4_Enable;
        public PictureBox Switch1_Disable;
        public PictureBox Switch2_Disable;
        public PictureBox Switch3_Disable;
        public PictureBox Switch4_Disable;
        public PictureBox Comment;
        public Timer Comment_Delay;
        public Timer HoldDownTimer;

        private PictureBox[] PicList;
        private PictureBox[] Arch_PicList;
        /// <summary>
        /// Pair i shares one position on the filter panel and only one of the two is visible at a
        /// time.
        /// </summary>
        private PictureBox[] Switch_Enable;
        private PictureBox[] Switch_Disable;
        #endregion

        public FormList()
        {
            InitializeComponent();

            // Built after InitializeComponent because the controls exist only from then on.
            PicList = new PictureBox[] { PicList1, PicList2, PicList3, PicList4, PicList5, PicList6, PicList7 };
            Arch_PicList = new PictureBox[] { Arch_PicList1, Arch_PicList2, Arch_PicList3, Arch_PicList4, Arch_PicList5 };
            Switch_Enable = new PictureBox[] { Switch1_Enable, Switch2_Enable, Switch3_Enable, Switch4_Enable };
            Switch_Disable = new PictureBox[] { Switch1_Disable, Switch2_Disable, Switch3_Disable, Switch4_Disable };

            // Every picture box gets a bitmap of its own size; all drawing goes into these images.
            foreach (PictureBox Item in new PictureBox[] { Template_List, ScrollButton, Template_Search, Template_Archive, Move_Left, Move_Right, Template_Filter, Comment })
            {
                Item.Image = new Bitmap(Item.Width, Item.Height);
            }
            foreach (PictureBox Item in PicList)
            {
                Item.Image = new Bitmap(Item.Width, Item.Height);
            }
            foreach (PictureBox Item in Arch_PicList)
            {
                Item.Image = new Bitmap(Item.Width, Item.Height);
            }
            // The switch images are drawn once here; DrawFormElements does not redraw them.
            for (int i = 0; i < Switch_Enable.Length; i++)
            {
                Switch_Enable[i].Image = new Bitmap(Switch_Enable[i].Width, Switch_Enable[i].Height);
                Graphics.FromImage(Switch_Enable[i].Image).DrawImage(Bitmaps.Button_Enabled, 0, 0);
                Switch_Disable[i].Image = new Bitmap(Switch_Disable[i].Width, Switch_Disable[i].Height);
                Graphics.FromImage(Switch_Disable[i].Image).DrawImage(Bitmaps.Button_Disabled, 0, 0);
            }
        }

        /// <summary>
        /// Puts both lists at the top with nothing selected, then draws the whole screen.
        /// </summary>
        public void InitListForm(FormMain FormMain)
        {
            this.FormMain = FormMain;
            ScrollIndex = 0;
            SelItemIndex = -1;
            Arch_ScrollIndex = 0;
            Arch_SelItemIndex = -1;
            DrawFormElements();
        }

        #region Draw

        /// <summary>
        /// Paints the fixed artwork into each template bitmap, then clears and refills both lists
        /// and places the slider; DrawMenuItems gets the current LoadOnly so the mode is kept.
        /// </summary>
        public virtual void DrawFormElements()
        {
            DrawMenuItems(LoadOnly);

            Graphics graphics = Graphics.FromImage(ScrollButton.Image);
            graphics.DrawImage(Bitmaps.Button_Slider, 0, 0);
            graphics = Graphics.FromImage(Move_Left.Image);
            graphics.DrawImage(Bitmaps.Move_Left, 0, 0);
            graphics = Graphics.FromImage(Move_Right.Image);
            graphics.DrawImage(Bitmaps.Move_Right, 0, 0);

            // The archive panel: title, scroll arrows, restore and archive buttons, close and delete.
            graphics = Graphics.FromImage(Template_Archive.Image);
            graphics.Clear(Template_Archive.BackColor);
            graphics.DrawImage(Bitmaps.Template_Archive, 0, 0);
            // Panel texts come from the selected language row, so a redraw picks up a language
            // change.
            graphics.DrawString(XmlData.XMLSelectedStringRow.Archive_txt, Globals.Font_Size_1, Globals.BrushFormTitleTxt, 15, 12);
            graphics.DrawImage(Bitmaps.Archive_Up, 215, 52);
            graphics.DrawImage(Bitmaps.Archive_Down, 215, 200);
            graphics.DrawString(XmlData.XMLSelectedStringRow.Delete_txt, Globals.Font_Size_0, Globals.BrushFormTitleTxt, 110, 395);

            // The filter panel: one bar in each type's list colour beside its switch.
            graphics = Graphics.FromImage(Template_Filter.Image);
            graphics.Clear(Template_Filter.BackColor);
            graphics.DrawImage(Bitmaps.Template_Filter, 0, 0);
            graphics.FillRectangle(Globals.BrushListGreyTxt, 20, 30, 240, 35);
            graphics.FillRectangle(Globals.BrushListOrangeTxt, 20, 90, 240, 35);
            graphics.FillRectangle(Globals.BrushListGreenTxt, 20, 150, 240, 35);
            graphics.FillRectangle(Globals.BrushListBlueTxt, 20, 210, 240, 35);

            // The search keyboard: the letter keys of the on-screen keyboard, then space, back
            // and close.
            graphics = Graphics.FromImage(Template_Search.Image);
            graphics.Clear(Template_Search.BackColor);
            graphics.DrawImage(Bitmaps.Template_Search, 0, 0);
            // Each key is a 60x60 box at ButtonCoord[i]; Mouse_Down hit-tests the same
            // coordinates, so the layout lives in one place.
            for (int i = 0; i < SubFormKeyboard.Keyb2.Length; i++)
            {
                graphics.DrawRectangle(Pens.Gray, SubFormKeyboard.ButtonCoord[i, 0], SubFormKeyboard.ButtonCoord[i, 1], 60, 60);
                graphics.DrawString(SubFormKeyboard.Keyb2[i].ToString(), Globals.Font_Size_2, Globals.BrushKeyboardButtonTxt, SubFormKeyboard.ButtonCoord[i, 0] + 18, SubFormKeyboard.ButtonCoord[i, 1] + 12);
            }
            // Space, back and close; these rectangles must match the hit tests in the
            // Template_Search branch of Mouse_Down.
            graphics.DrawRectangle(Pens.Gray, 571, 133, 120, 60);
            graphics.DrawRectangle(Pens.Gray, 708, 7, 60, 60);
            graphics.DrawString("<", Globals.Font_Size_2, Globals.BrushKeyboardButtonTxt, 726, 19);
            graphics.DrawRectangle(Pens.Gray, 708, 133, 60, 60);
            graphics.DrawString("X", Globals.Font_Size_2, Globals.BrushKeyboardButtonTxt, 726, 145);
            graphics.Dispose();

            Refresh();
            // Clearing first leaves rows that DrawList does not paint in the plain row colour.
            ClearList();
            DrawList();
            UpdateScrollButtonPosition();
            ClearArchList();
            DrawArchList();
        }

        /// <summary>
        /// Redraws the list background and the menu column. In LoadOnly mode the home button
        /// becomes cancel, and the archive button is covered.
        /// </summary>
        public virtual void DrawMenuItems(bool LoadOnly)
        {
            this.LoadOnly = LoadOnly;

            Graphics graphics = Graphics.FromImage(Template_List.Image);
            graphics.Clear(Template_List.BackColor);
            graphics.DrawImage(Bitmaps.Template_List, 0, 0);
            // The slider track sits at x 460, the column that Mouse_Down and Mouse_Move hit-test
            // from 460 to 520.
            graphics.DrawImage(Bitmaps.Slider_Grey, 460, 52);
            if (LoadOnly)
            {
                // Covers the home and archive buttons and writes cancel in the home area.
                graphics.DrawImage(Bitmaps.HideHome, 625, 10);
                graphics.DrawImage(Bitmaps.HideArchive, 560, 295);
                graphics.DrawString(XmlData.XMLSelectedStringRow.Cancel_txt, Globals.Font_Size_1, Globals.BrushBodyAreaTxt, 640f, 30f);
            }
            Template_List.Refresh();
            graphics.Dispose();
        }

        /// <summary>
        /// Empty here; scrolling, selecting and every update call it to repaint the seven rows.
        /// </summary>
        public virtual void DrawList()
        {
        }

        public virtual void DrawArchList()
        {
        }

        /// <summary>
        /// Fills every row with RowColor and repaints it at once.
        /// </summary>
        private void ClearList()
        {
            foreach (PictureBox Item in PicList)
            {
                Graphics graphics = Graphics.FromImage(Item.Image);
                graphics.Clear(RowColor);
                Item.Refresh();
                graphics.Dispose();
            }
        }

        /// <summary>
        /// Same as ClearList for the five archive rows.
        /// </summary>
        private void ClearArchList()
        {
            foreach (PictureBox Item in Arch_PicList)
            {
                Graphics graphics = Graphics.FromImage(Item.Image);
                graphics.Clear(ArchiveRowColor);
                Item.Refresh();
                graphics.Dispose();
            }
        }

        /// <summary>
        /// Draws one row: shortened to the row width, in its type's colour, or white on the
        /// selection. A shortened selected row shows its full text in the Comment popup after
        /// Comment_Delay.
        /// </summary>
        public void DrawListItem(PictureBox PicItem, string TxtItem, bool Selected, byte Type, bool Archive)
        {
            // Truncation keeps 5 px free at the right; a changed string means the text did not
            // fit.
            Graphics graphics = Graphics.FromImage(PicItem.Image);
            string NewString = Globals.Truncate_String(graphics, PicItem.Width - 5, TxtItem, Globals.Font_Size_2);

            if (Selected)
            {
                graphics.Clear(SelectedRowColor);
                graphics.DrawImage(Bitmaps.Item_Selection, 0, 0);
                graphics.DrawString(NewString, Globals.Font_Size_2, Globals.BrushListSelTxt, 4, 4);

                if (NewString != TxtItem)
                {
                    // The popup width is the full text in Font_Size_1 plus 10 px, and it needs a
                    // new bitmap because its size changed.
                    Comment.Width = (int)graphics.MeasureString(TxtItem, Globals.Font_Size_1).Width + 10;
                    Comment.Image = new Bitmap(Comment.Width, Comment.Height);
                    Graphics CommentGraphics = Graphics.FromImage(Comment.Image);
                    CommentGraphics.Clear(Color.LightGray);
                    CommentGraphics.DrawString(TxtItem, Globals.Font_Size_1, Globals.BrushListGreyTxt, 4, 4);
                    CommentGraphics.Dispose();
                    // The popup may not run off the right edge of the screen.
                    Comment.Location = new Point(Math.Min(PicItem.Location.X + 10, Width - Comment.Width), PicItem.Location.Y + 10);
                    // The popup appears when Comment_Delay (1000 ms) ticks; any tap first disables
                    // the timer and hides the popup, so a quick second tap cancels it.
                    Comment_Delay.Enabled = true;
                }
            }
            else
            {
                graphics.Clear(Archive ? ArchiveRowColor : RowColor);

                // Grey unless the type matches; the four colours are the same as the filter bars.
                Brush TypeBrush = Globals.BrushListGreyTxt;
                if (Type == Convert.ToByte(Globals.IndicationType.Triggerpoints))
                {
                    TypeBrush = Globals.BrushListOrangeTxt;
                }
                else if (Type == Convert.ToByte(Globals.IndicationType.Sports))
                {
                    TypeBrush = Globals.BrushListGreenTxt;
                }
                else if (Type == Convert.ToByte(Globals.IndicationType.Custom))
                {
                    TypeBrush = Globals.BrushListBlueTxt;
                }
                graphics.DrawString(NewString, Globals.Font_Size_2, TypeBrush, 4, 4);
            }

            PicItem.Refresh();
            graphics.Dispose();
        }

        /// <summary>
        /// Maps ScrollIndex linearly onto the slider range; with 17 items there are 10 steps, and
        /// ScrollIndex 4 gives 102 + 632 / 10 = 165. With seven items or fewer the slider stays at
        /// the top.
        /// </summary>
        private void UpdateScrollButtonPosition()
        {
            int Steps_Cnt = TotalListItems - TotalVisibleItems;
            if ((Steps_Cnt < 1) || (ScrollIndex <= 0))
            {
                ScrollButton.Top = Scroll_Button_Y_Min;
            }
            else if (ScrollIndex >= Steps_Cnt)
            {
                ScrollButton.Top = Scroll_Button_Y_Max;
            }
            else
            {
                ScrollButton.Top = Scroll_Button_Y_Min + (ScrollIndex * (Scroll_Button_Y_Max - Scroll_Button_Y_Min)) / Steps_Cnt;
            }
            // Keeps the drag comparison in Move_Slider_Button in step after arrow or programmatic
            // scrolling.
            ScrollIndex_Previous = ScrollIndex;
        }
        #endregion

        #region List updates

        /// <summary>
        /// The subclass has reloaded its data and set TotalListItems and SelItemIndex; this scrolls
        /// so that the selection is in view and redraws.
        /// </summary>
        public virtual void UpdateList(int SelItemIndexID)
        {
            // A selection past the first page lands in the bottom row: SelItemIndex 10 gives
            // ScrollIndex 4, showing items 4 to 10.
            if (SelItemIndex >= TotalVisibleItems)
            {
                ScrollIndex = SelItemIndex - TotalVisibleItems + 1;
            }
            else
            {
                ScrollIndex = 0;
            }
            // The move-to-archive button only shows while the archive panel is open and a row is
            // selected.
            Move_Right.Visible = Template_Archive.Visible && (SelItemIndex != -1);
            ClearList();
            DrawList();
            UpdateScrollButtonPosition();
        }

        public virtual void UpdateArchiveList()
        {
            // Clamps after items were removed: with 6 archived items, Arch_ScrollIndex 3 becomes 1
            // and a selection at 6 or above is dropped.
            if (Arch_SelItemIndex >= Arch_TotalListItems)
            {
                Arch_SelItemIndex = -1;
            }
            if (Arch_ScrollIndex > Math.Max(0, Arch_TotalListItems - Arch_TotalVisibleItems))
            {
                Arch_ScrollIndex = Math.Max(0, Arch_TotalListItems - Arch_TotalVisibleItems);
            }
            Move_Left.Visible = Template_Archive.Visible && (Arch_SelItemIndex != -1);
            ClearArchList();
            DrawArchList();
        }

        /// <summary>
        /// The subclass has set SelItemIndex to the first match; this brings it to the top of the
        /// list where possible.
        /// </summary>
        public virtual void JumpToSearchString()
        {
            // Clamps the match to the last full page: with 20 items, SelItemIndex 18 gives
            // ScrollIndex 13, and -1 gives 0.
            ScrollIndex = Math.Max(0, Math.Min(SelItemIndex, TotalListItems - TotalVisibleItems));
            ClearList();
            UpdateScrollButtonPosition();
        }

        public virtual void FilterList()
        {
        }
        #endregion

        #region Scrolling

        /// <summary>
        /// One step in the held direction, stopping at either end; the arrow press calls it once
        /// and HoldDownTimer repeats it.
        /// </summary>
        private void Scroll_List()
        {
            if (Scroll_Down && ScrollIndex < (TotalListItems - TotalVisibleItems))
            {
                ScrollIndex++;
                DrawList();
                UpdateScrollButtonPosition();
            }
            if (Scroll_Up && ScrollIndex > 0)
            {
                ScrollIndex--;
                DrawList();
                UpdateScrollButtonPosition();
            }
        }

        /// <summary>
        /// Drags the slider and derives ScrollIndex from its top; it is called only while the list
        /// is longer than seven rows, so the step count is positive.
        /// </summary>
        private void Move_Slider_Button()
        {
            // Centres the slider on the finger; the form has no border, so screen minus form
            // location gives form coordinates.
            int ButtonTop = Control.MousePosition.Y - this.Location.Y - ScrollButton.Height / 2;
            if (ButtonTop > Scroll_Button_Y_Max)
            {
                ScrollButton.Top = Scroll_Button_Y_Max;
            }
            else if (ButtonTop < Scroll_Button_Y_Min)
            {
                ScrollButton.Top = Scroll_Button_Y_Min;
            }
            else if (Math.Abs(ScrollButton.Top - ButtonTop) > 4)
            {
                ScrollButton.Top = ButtonTop;
            }

            // With 17 items and Top 181, ScrollIndex is 79 * 10 / 158 = 5; the index is recomputed
            // even when the slider did not move.
            ScrollIndex = (ScrollButton.Top - Scroll_Button_Y_Min) * (TotalListItems - TotalVisibleItems) / (Scroll_Button_Y_Max - Scroll_Button_Y_Min);
            if (ScrollIndex != ScrollIndex_Previous)
            {
                DrawList();
                ScrollIndex_Previous = ScrollIndex;
            }
        }

        /// <summary>
        /// Shows or hides the archive panel with its rows and the two move buttons, which need a
        /// selection on their side.
        /// </summary>
        private void Show_Archive(bool Visible)
        {
            Template_Archive.Visible = Visible;
            foreach (PictureBox Item in Arch_PicList)
            {
                Item.Visible = Visible;
            }
            Move_Left.Visible = Visible && (Arch_SelItemIndex != -1);
            Move_Right.Visible = Visible && (SelItemIndex != -1);
            if (Visible)
            {
                // The template goes to the front first, then the rows and buttons, so each ends up
                // above it.
                Template_Archive.BringToFront();
                foreach (PictureBox Item in Arch_PicList)
                {
                    Item.BringToFront();
                }
                Move_Left.BringToFront();
                Move_Right.BringToFront();
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Shared tap handler for every picture box and the search box. It first hides both popups
        /// and stops a pending delay, then runs each block whose sender and area match.
        /// </summary>
        public virtual void Mouse_Down(Object sender, MouseEventArgs e)
        {
            FormMain.Comment.Hide();
            Comment.Hide();
            Comment_Delay.Enabled = false;

            if (sender == Template_List)
            {
                // Home, in the menu column; in LoadOnly mode the subclass handles it as cancel.
                if ((e.X > 625) && (e.Y > 10) && (e.Y < 75) && !LoadOnly)
                {
                    Template_Search.Visible = false;
                    FormMain.GotoMenu(FormMain.MenuType.Treatment);
                }
                // The scroll column beside the list: arrows at both ends, the slider between.
                if ((e.X > 460) && (e.X < 520) && (e.Y > 52) && (e.Y < 372))
                {
                    if (e.Y < 100)
                    {
                        Scroll_Up = true;
                        // The first step runs at once; the timer repeats it after 500 ms and then
                        // every 100 ms.
                        HoldDownTimer.Enabled = true;
                        Scroll_List();
                    }
                    else if (e.Y > 324)
                    {
                        Scroll_Down = true;
                        HoldDownTimer.Enabled = true;
                        Scroll_List();
                    }
                    else if (TotalListItems > TotalVisibleItems)
                    {
                        Move_Slider_Button();
                    }
                }
                // The archive button
                if ((e.X > 560) && (e.X < 615) && (e.Y > 295) && (e.Y < 355) && !LoadOnly)
                {
                    Show_Archive(true);
                }
            }

            for (int i = 0; i < PicList.Length; i++)
            {
                // With ScrollIndex 3, a tap on PicList5 (i = 4) selects item 7.
                if ((sender == PicList[i]) && (TotalListItems > ScrollIndex + i))
                {
                    SelItemIndex = ScrollIndex + i;
                    Move_Right.Visible = Template_Archive.Visible;
                    DrawList();
                }
            }

            for (int i = 0; i < Arch_PicList.Length; i++)
            {
                if ((sender == Arch_PicList[i]) && (Arch_TotalListItems > Arch_ScrollIndex + i))
                {
                    // Archive selection uses the same mapping with Arch_ScrollIndex.
                    Arch_SelItemIndex = Arch_ScrollIndex + i;
                    Move_Left.Visible = true;
                    DrawArchList();
                }
            }

            if (sender == Template_Archive)
            {
                // Up and down areas enclose the arrows drawn at (215,52) and (215,200); scrolling
                // down stops when the last five items are shown.
                if ((e.X > 215) && (e.X < 275) && (e.Y > 52) && (e.Y < 150) && (Arch_ScrollIndex > 0))
                {
                    Arch_ScrollIndex--;
                    DrawArchList();
                }
                if ((e.X > 215) && (e.X < 275) && (e.Y > 200) && (e.Y < 298) && (Arch_ScrollIndex < Arch_TotalListItems - Arch_TotalVisibleItems))
                {
                    Arch_ScrollIndex++;
                    DrawArchList();
                }
                // Close, beside the delete button that the subclass handles.
                if ((e.X > 15) && (e.X < 65) && (e.Y > 385))
                {
                    Show_Archive(false);
                }
            }

            // A filter switch shows its twin; the subclass changes the filter.
            for (int i = 0; i < Switch_Enable.Length; i++)
            {
                if (sender == Switch_Enable[i])
                {
                    Switch_Enable[i].Hide();
                    Switch_Disable[i].Show();
                }
                else if (sender == Switch_Disable[i])
                {
                    Switch_Disable[i].Hide();
                    Switch_Enable[i].Show();
                }
            }
            // The bars and switches lie above y 255, so a tap below them closes the filter panel.
            if ((sender == Template_Filter) && (e.Y > 255))
            {
                Panel_Filter.Visible = false;
            }

            if (sender == Search_Box)
            {
                Template_Search.Visible = true;
                Template_Search.BringToFront();
            }

            if (sender == Template_Search)
            {
                // The keys type into the search box the way the on-screen keyboard does.
                Search_Box.Focus();
                for (int i = 0; i < SubFormKeyboard.Keyb2.Length; i++)
                {
                    if ((e.X > SubFormKeyboard.ButtonCoord[i, 0]) && (e.X < SubFormKeyboard.ButtonCoord[i, 0] + 60) && (e.Y > SubFormKeyboard.ButtonCoord[i, 1]) && (e.Y < SubFormKeyboard.ButtonCoord[i, 1] + 60))
                    {
                        // Keyb1[i] is sent for the key drawn from Keyb2[i]; both tables share the
                        // index.
                        Globals.SimulateKeyboardTouch(SubFormKeyboard.Keyb1[i]);
                    }
                }
                if ((e.X > 571) && (e.X < 691) && (e.Y > 133) && (e.Y < 193))
                {
                    Program.keybd_event((byte)Keys.Space, 0, 0, 0);
                }
                if ((e.X > 708) && (e.X < 768) && (e.Y > 7) && (e.Y < 67))
                {
                    Program.keybd_event((byte)Keys.Back, 0, 0, 0);
                }
                if ((e.X > 708) && (e.X < 768) && (e.Y > 133) && (e.Y < 193))
                {
                    Template_Search.Visible = false;
                }
            }
        }

        /// <summary>
        /// Wired to every picture box; stops repeating and restores the 500 ms first delay for the
        /// next hold.
        /// </summary>
        public virtual void Mouse_Up(Object sender, MouseEventArgs e)
        {
            HoldDownTimer.Enabled = false;
            HoldDownTimer.Interval = 500;
            Scroll_Down = false;
            Scroll_Up = false;
        }

        /// <summary>
        /// Wired only to the slider and Template_List; the band 100 to 324 excludes the arrows, and
        /// a held arrow blocks dragging.
        /// </summary>
        private void Mouse_Move(object sender, MouseEventArgs e)
        {
            if ((TotalListItems > TotalVisibleItems) && !Scroll_Up && !Scroll_Down && (e.Button != MouseButtons.None))
            {
                if ((sender == ScrollButton) || ((sender == Template_List) && (e.X > 460) && (e.X < 520) && (e.Y > 100) && (e.Y < 324)))
                {
                    Move_Slider_Button();
                }
            }
        }

        /// <summary>
        /// Each typed character repositions the list on the current match.
        /// </summary>
        private void Search_Box_TextChanged(object sender, EventArgs e)
        {
            JumpToSearchString();
        }

        /// <summary>
        /// Double-click hooks for the seven rows; empty in this class.
        /// </summary>
        public virtual void PicList1_DoubleClick(object sender, EventArgs e)
        {
        }

        public virtual void PicList2_DoubleClick(object sender, EventArgs e)
        {
        }

        public virtual void PicList3_DoubleClick(object sender, EventArgs e)
        {
        }

        public virtual void PicList4_DoubleClick(object sender, EventArgs e)
        {
        }

        public virtual void PicList5_DoubleClick(object sender, EventArgs e)
        {
        }

        public virtual void PicList6_DoubleClick(object sender, EventArgs e)
        {
        }

        public virtual void PicList7_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The first repeat comes after 500 ms, later ones every 100 ms.
        /// </summary>
        private void HoldDownTimer_Tick(object sender, EventArgs e)
        {
            Scroll_List();
            if (HoldDownTimer.Interval == 500)
            {
                HoldDownTimer.Interval = 100;
            }
        }

        /// <summary>
        /// Disabled first so the popup shows once for each selection.
        /// </summary>
        private void Comment_Delay_Tick(object sender, EventArgs e)
        {
            Comment_Delay.Enabled = false;
            Comment.Show();
            Comment.BringToFront();
            this.Refresh();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The container holds both timers, so disposing it stops them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every box made here gets Mouse_Down and Mouse_Up, which is why those handlers dispatch
        /// by sender.
        /// </summary>
        private PictureBox NewPictureBox(string Name, Control Parent, int X, int Y, int Width, int Height, Color BackColor, bool Visible)
        {
            PictureBox Item = new PictureBox();
            Item.BackColor = BackColor;
            Item.Location = new Point(X, Y);
            Item.Name = Name;
            Item.Size = new Size(Width, Height);
            Item.Visible = Visible;
            Item.MouseDown += new MouseEventHandler(this.Mouse_Down);
            Item.MouseUp += new MouseEventHandler(this.Mouse_Up);
            // Stacking follows the add order: an earlier-added control lies above a later one.
            Parent.Controls.Add(Item);
            return Item;
        }

        /// <summary>
        /// Creates the controls top to bottom in stacking order: popup, filter panel, keyboard,
        /// move buttons, archive, slider, rows, search box, and Template_List underneath.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Comment_Delay = new Timer(this.components);
            this.HoldDownTimer = new Timer(this.components);
            this.Search_Box = new TextBox();
            this.Panel_Filter = new Panel();
            this.SuspendLayout();

            // The controls added first lie on top.
            this.Comment = NewPictureBox("Comment", this, 3, 400, 184, 32, Color.LightGray, false);
            this.Panel_Filter.BackColor = Color.White;
            this.Panel_Filter.Location = new Point(150, 60);
            this.Panel_Filter.Name = "Panel_Filter";
            this.Panel_Filter.Size = new Size(400, 300);
            this.Panel_Filter.Visible = false;
            this.Controls.Add(this.Panel_Filter);
            this.Switch1_Enable = NewPictureBox("Switch1_Enable", Panel_Filter, 290, 25, 80, 45, SelectedRowColor, true);
            this.Switch2_Enable = NewPictureBox("Switch2_Enable", Panel_Filter, 290, 85, 80, 45, SelectedRowColor, true);
            this.Switch3_Enable = NewPictureBox("Switch3_Enable", Panel_Filter, 290, 145, 80, 45, SelectedRowColor, true);
            this.Switch4_Enable = NewPictureBox("Switch4_Enable", Panel_Filter, 290, 205, 80, 45, SelectedRowColor, true);
            this.Switch1_Disable = NewPictureBox("Switch1_Disable", Panel_Filter, 290, 25, 80, 45, Color.Gray, false);
            this.Switch2_Disable = NewPictureBox("Switch2_Disable", Panel_Filter, 290, 85, 80, 45, Color.Gray, false);
            this.Switch3_Disable = NewPictureBox("Switch3_Disable", Panel_Filter, 290, 145, 80, 45, Color.Gray, false);
            this.Switch4_Disable = NewPictureBox("Switch4_Disable", Panel_Filter, 290, 205, 80, 45, Color.Gray, false);
            this.Template_Filter = NewPictureBox("Template_Filter", Panel_Filter, 0, 0, 400, 300, Color.White, true);
            this.Template_Search = NewPictureBox("Template_Search", this, 0, 238, 800, 200, ArchiveRowColor, false);
            this.Move_Right = NewPictureBox("Move_Right", this, 535, 320, 60, 55, RowColor, false);
            this.Move_Left = NewPictureBox("Move_Left", this, 605, 320, 60, 55, RowColor, false);
            this.Arch_PicList1 = NewPictureBox("Arch_PicList1", this, 530, 52, 200, 46, ArchiveRowColor, false);
            this.Arch_PicList2 = NewPictureBox("Arch_PicList2", this, 530, 102, 200, 46, ArchiveRowColor, false);
            this.Arch_PicList3 = NewPictureBox("Arch_PicList3", this, 530, 152, 200, 46, ArchiveRowColor, false);
            this.Arch_PicList4 = NewPictureBox("Arch_PicList4", this, 530, 202, 200, 46, ArchiveRowColor, false);
            this.Arch_PicList5 = NewPictureBox("Arch_PicList5", this, 530, 252, 200, 46, ArchiveRowColor, false);
            this.Template_Archive = NewPictureBox("Template_Archive", this, 520, 0, 280, 438, Color.White, false);
            this.ScrollButton = NewPictureBox("ScrollButton", this, 481, Scroll_Button_Y_Min, 17, 62, Color.White, true);
            this.ScrollButton.MouseMove += new MouseEventHandler(this.Mouse_Move);
            this.PicList1 = NewPictureBox("PicList1", this, 19, 52, 430, 44, RowColor, true);
            this.PicList2 = NewPictureBox("PicList2", this, 19, 98, 430, 44, RowColor, true);
            this.PicList3 = NewPictureBox("PicList3", this, 19, 144, 430, 44, RowColor, true);
            this.PicList4 = NewPictureBox("PicList4", this, 19, 190, 430, 44, RowColor, true);
            this.PicList5 = NewPictureBox("PicList5", this, 19, 236, 430, 44, RowColor, true);
            this.PicList6 = NewPictureBox("PicList6", this, 19, 282, 430, 44, RowColor, true);
            this.PicList7 = NewPictureBox("PicList7", this, 19, 328, 430, 44, RowColor, true);
            this.PicList1.DoubleClick += new EventHandler(this.PicList1_DoubleClick);
            this.PicList2.DoubleClick += new EventHandler(this.PicList2_DoubleClick);
            this.PicList3.DoubleClick += new EventHandler(this.PicList3_DoubleClick);
            this.PicList4.DoubleClick += new EventHandler(this.PicList4_DoubleClick);
            this.PicList5.DoubleClick += new EventHandler(this.PicList5_DoubleClick);
            this.PicList6.DoubleClick += new EventHandler(this.PicList6_DoubleClick);
            this.PicList7.DoubleClick += new EventHandler(this.PicList7_DoubleClick);
            // 
            // Search_Box
            // 
            this.Search_Box.BackColor = ArchiveRowColor;
            this.Search_Box.Location = new Point(19, 384);
            this.Search_Box.Name = "Search_Box";
            this.Search_Box.Size = new Size(430, 36);
            this.Search_Box.MouseDown += new MouseEventHandler(this.Mouse_Down);
            this.Search_Box.TextChanged += new EventHandler(this.Search_Box_TextChanged);
            this.Controls.Add(this.Search_Box);
            this.Template_List = NewPictureBox("Template_List", this, 0, 0, 800, 438, Color.White, true);
            this.Template_List.MouseMove += new MouseEventHandler(this.Mouse_Move);
            // 
            // Comment_Delay
            // 
            this.Comment_Delay.Interval = 1000;
            this.Comment_Delay.Tick += new EventHandler(this.Comment_Delay_Tick);
            // 
            // HoldDownTimer
            // 
            this.HoldDownTimer.Interval = 500;
            this.HoldDownTimer.Tick += new EventHandler(this.HoldDownTimer_Tick);
            // 
            // FormList
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(800, 438);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(0, 42);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormList";
            this.Text = "FormList";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
