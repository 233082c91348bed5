/*
 * Shows a borderless, top-most list of up to seven indications for the body area chosen on
 * FormBodyArea, with the selected one highlighted and its muscle picture beside it. The
 * constructor picks the indication IDs and the title from that body area. It then draws everything
 * into bitmaps owned by the picture boxes. Mouse presses change the selection and redraw. A
 * double-click, or a press on one zone of the template, stores the ID in XmlData and opens the
 * treatment menu. Long names get a delayed full-text tooltip driven by Comment_Delay.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Shockmaster
{
	public class SubFormSelectIndication : System.Windows.Forms.Form
	{
		#region Variables

		/// <summary>
		/// Supplies SelectedBodyArea to the constructor and owns Button0 to Button9, which this
		/// form hides whenever it closes itself.
		/// </summary>
		private FormBodyArea Form_BodyArea;
		private FormMain FormMain;

		/// <summary>
		/// Zero-based slot of the highlighted row, 0 to 6. Selected_ID is always set together with
		/// it, to IndicationsIDs at that slot.
		/// </summary>
		private int SelItemIndex;
		/// <summary>
		/// Indication IDs for the current body area, at most seven, one per PicIndication slot in
		/// order. Slots past its length are hidden.
		/// </summary>
		private int[] IndicationsIDs;
		private int Selected_ID;
		private string Title;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox SelectIndicationTemplate;
		private System.Windows.Forms.PictureBox MusclePicture;
		private System.Windows.Forms.PictureBox PicIndication1;
		private System.Windows.Forms.PictureBox PicIndication2;
		private System.Windows.Forms.PictureBox PicIndication3;
		private System.Windows.Forms.PictureBox PicIndication4;
		private System.Windows.Forms.PictureBox PicIndication5;
		private System.Windows.Forms.PictureBox PicIndication6;
		private System.Windows.Forms.PictureBox PicIndication7;
		/// <summary>
		/// One-shot delay of 1000 ms before the Comment tooltip with a truncated row's full name is
		/// shown.
		/// </summary>
		public System.Windows.Forms.Timer Comment_Delay;
		public System.Windows.Forms.PictureBox Comment;
		#endregion
		
		/// <summary>
		/// Form_BodyArea must already hold the chosen body area, since the list and the title are
		/// derived from it here.
		/// </summary>
		public SubFormSelectIndication(FormBodyArea Form_BodyArea, FormMain FormMain)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Each picture box gets a blank bitmap of its own size, so the draw methods can paint
			// into it with Graphics.FromImage. This must follow InitializeComponent, which sets
			// the sizes.
			SelectIndicationTemplate.Image = new Bitmap(SelectIndicationTemplate.Width, SelectIndicationTemplate.Height);
			MusclePicture.Image = new Bitmap(MusclePicture.Width, MusclePicture.Height);
			PicIndication1.Image = new Bitmap(PicIndication1.Width, PicIndication1.Height);
			PicIndication2.Image = new Bitmap(PicIndication2.Width, PicIndication2.Height);
			PicIndication3.Image = new Bitmap(PicIndication3.Width, PicIndication3.Height);
			PicIndication4.Image = new Bitmap(PicIndication4.Width, PicIndication4.Height);
			PicIndication5.Image = new Bitmap(PicIndication5.Width, PicIndication5.Height);
			PicIndication6.Image = new Bitmap(PicIndication6.Width, PicIndication6.Height);
			PicIndication7.Image = new Bitmap(PicIndication7.Width, PicIndication7.Height);
			Comment.Image = new Bitmap(Comment.Width, Comment.Height);

			this.Form_BodyArea = Form_BodyArea;
			this.FormMain      = FormMain;

			// All slots start visible. DrawFormElements hides the ones the chosen area does not
			// fill.
			PicIndication1.Visible = true;
			PicIndication2.Visible = true;
			PicIndication3.Visible = true;
			PicIndication4.Visible = true;
			PicIndication5.Visible = true;
			PicIndication6.Visible = true;
			PicIndication7.Visible = true;

			// Each area maps to a fixed, ordered ID list and a title from
			// XmlData.XMLSelectedStringRow, and the order here is the order on screen. For
			// example, Hand yields two items, so slots 3 to 7 end up hidden.
			switch (Form_BodyArea.SelectedBodyArea)
			{
				case FormBodyArea.BodyAreas.Elbow:
                    IndicationsIDs    = new int[7];
					IndicationsIDs[0] = (int)XmlData.IndicationIDs.Elbow_Triceps;
					IndicationsIDs[1] = (int)XmlData.IndicationIDs.Elbow_Tennis;
					IndicationsIDs[2] = (int)XmlData.IndicationIDs.Elbow_Golf;
					IndicationsIDs[3] = (int)XmlData.IndicationIDs.Wrist_Tennis;
					IndicationsIDs[4] = (int)XmlData.IndicationIDs.Wrist_Golf;
					IndicationsIDs[5] = (int)XmlData.IndicationIDs.Wrist_StyloHyoid;
					IndicationsIDs[6] = (int)XmlData.IndicationIDs.Elbow_Radial;
                    Title = XmlData.XMLSelectedStringRow.Area_Elbow;
					break;
				case FormBodyArea.BodyAreas.Hand:
                    IndicationsIDs    = new int[2];
					IndicationsIDs[0] = (int)XmlData.IndicationIDs.Wrist_Radial;
					IndicationsIDs[1] = (int)XmlData.IndicationIDs.Wrist_Ulnar;
                    Title = XmlData.XMLSelectedStringRow.Area_Hand;
					break;
				case FormBodyArea.BodyAreas.Ankle:
					IndicationsIDs    = new int[4];
					IndicationsIDs[0] = (int)XmlData.IndicationIDs.Ankle_Talar;
					IndicationsIDs[1] = (int)XmlData.IndicationIDs.Ankle_Plantar;
					IndicationsIDs[2] = (int)XmlData.IndicationIDs.Ankle_Heel;
					IndicationsIDs[3] = (int)XmlData.IndicationIDs.Ankle_Sprain;
                    Title = XmlData.XMLSelectedStringRow.Area_Ankle;
					break;
				case FormBodyArea.BodyAreas.Foot:
					IndicationsIDs    = new int[2];
					IndicationsIDs[0] = (int)XmlData.IndicationIDs.Foot_Hallux;
					IndicationsIDs[1] = (int)XmlData.IndicationIDs.Foot_Metatarso;
                    Title = XmlData.XMLSelectedStringRow.Area_Foot;
					break;
				case FormBodyArea.BodyAreas.Shoulder:
					IndicationsIDs    = new int[6];
					IndicationsIDs[0] = (int)XmlData.IndicationIDs.Shoulder_Subacromial;
					IndicationsIDs[1] = (int)XmlData.IndicationIDs.Shoulder_Subacromial_Bicipital;                 
					IndicationsIDs[2] = (int)XmlData.IndicationIDs.Shoulder_Deltoid;              
					IndicationsIDs[3] = (int)XmlData.IndicationIDs.Shoulder_Subscapularis;
					IndicationsIDs[4] = (int)XmlData.IndicationIDs.Neck_Sternooccipetus;
					IndicationsIDs[5] = (int)XmlData.IndicationIDs.Neck_Trapezius;
                    Title = XmlData.XMLSelectedStringRow.Area_Shoulder;
					break;
				case FormBodyArea.BodyAreas.Hip:
					IndicationsIDs    = new int[2];
					IndicationsIDs[0] = (int)XmlData.IndicationIDs.Hip_Gluteal;
					IndicationsIDs[1] = (int)XmlData.IndicationIDs.Hip_Trochanter;
                    Title = XmlData.XMLSelectedStringRow.Area_Hip;
					break;
				case FormBodyArea.BodyAreas.Leg_Upper:
					IndicationsIDs    = new int[4];
					IndicationsIDs[0] = (int)XmlData.IndicationIDs.Thigh_Hamstrings;
					IndicationsIDs[1] = (int)XmlData.IndicationIDs.Thigh_Quadriceps;
					IndicationsIDs[2] = (int)XmlData.IndicationIDs.Thigh_Adductors;
					IndicationsIDs[3] = (int)XmlData.IndicationIDs.Thigh_Exernum;
                    Title = XmlData.XMLSelectedStringRow.Area_Leg_Upper;
					break;
				case FormBodyArea.BodyAreas.Knee:
					IndicationsIDs    = new int[7];
					IndicationsIDs[0] = (int)XmlData.IndicationIDs.Knee_Patella;
					IndicationsIDs[1] = (int)XmlData.IndicationIDs.Knee_MCL;
					IndicationsIDs[2] = (int)XmlData.IndicationIDs.Knee_LCL;
					IndicationsIDs[3] = (int)XmlData.IndicationIDs.Knee_TA_Medialis;
					IndicationsIDs[4] = (int)XmlData.IndicationIDs.Knee_TA_Lateralis;
					IndicationsIDs[5] = (int)XmlData.IndicationIDs.Thigh_Vastus_Lateralis;
					IndicationsIDs[6] = (int)XmlData.IndicationIDs.Thigh_Vastus_Medialis;
                    Title = XmlData.XMLSelectedStringRow.Area_Knee;
					break;
				case FormBodyArea.BodyAreas.Leg_Under:
					IndicationsIDs    = new int[5];
					IndicationsIDs[0] = (int)XmlData.IndicationIDs.Shank_Achilles;
					IndicationsIDs[1] = (int)XmlData.IndicationIDs.Shank_Anterior_Tibialis;
					IndicationsIDs[2] = (int)XmlData.IndicationIDs.Shank_Posterior_Tibialis;
					IndicationsIDs[3] = (int)XmlData.IndicationIDs.Shank_Peroneus;
					IndicationsIDs[4] = (int)XmlData.IndicationIDs.Shank_Soleus;
                    Title = XmlData.XMLSelectedStringRow.Area_Leg_Under;
					break;
			}

			// The first item is preselected, and the first draw also paints the background
			// template and title.
			SelItemIndex = 0;
			Selected_ID  = IndicationsIDs[0];
			DrawFormElements(true);
		}

		#region Draw Form Elements

		/// <summary>
		/// Redraws the muscle picture for Selected_ID and all seven list slots. DrawAll also
		/// repaints the background template and title; that is needed only once, so selection
		/// changes pass false.
		/// </summary>
		private void DrawFormElements(bool DrawAll)
		{
			Graphics g_main   = Graphics.FromImage(this.SelectIndicationTemplate.Image);
			Graphics g_bodypart = Graphics.FromImage(this.MusclePicture.Image);
		
			if(DrawAll)
			{
				g_main.DrawImage(Bitmaps.Template_SelectIndication, 0, 0);
				g_main.DrawString(Title, Globals.Font_Size_1, Globals.BrushTitleTxt, 50, 16);
                SelectIndicationTemplate.Refresh();
			}

			// The reused muscle bitmap is cleared first so a smaller picture cannot leave parts of
			// the previous one showing.
			g_bodypart.Clear(Color.FromArgb(241,238,233));
			// The picture path stored with the indication is appended to
			// Globals.FixedIndicationsDir and loaded from disk on every selection change.
			g_bodypart.DrawImage(Bitmaps.LoadPictureFromDisk(Globals.FixedIndicationsDir + XmlData.XMLIndications.Indication.FindByID(Selected_ID).MusclePicPath, true), 0, 0);
			MusclePicture.Refresh();

			// Slot n is drawn only when the list has at least n entries, otherwise it is hidden.
			// With five IDs, slots 1 to 5 show IDs 0 to 4 and slots 6 and 7 are hidden.
			if(IndicationsIDs.Length < 1)
			{
				PicIndication1.Visible = false;
			}
			else
			{
                DrawListItem(PicIndication1, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[0]).Name, SelItemIndex == 0, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[0]).Type);
			}

			if(IndicationsIDs.Length < 2)
			{
				PicIndication2.Visible = false;
			}
			else
			{
                DrawListItem(PicIndication2, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[1]).Name, SelItemIndex == 1, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[1]).Type);
			}

			if(IndicationsIDs.Length < 3)
			{
				PicIndication3.Visible = false;
			}
			else
			{
                DrawListItem(PicIndication3, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[2]).Name, SelItemIndex == 2, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[2]).Type);
            }

			if(IndicationsIDs.Length < 4)
			{
				PicIndication4.Visible = false;
			}
			else
			{
                DrawListItem(PicIndication4, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[3]).Name, SelItemIndex == 3, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[3]).Type);
            }

			if(IndicationsIDs.Length < 5)
			{
				PicIndication5.Visible = false;
			}
			else
			{
                DrawListItem(PicIndication5, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[4]).Name, SelItemIndex == 4, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[4]).Type);
            }

			if(IndicationsIDs.Length < 6)
			{
				PicIndication6.Visible = false;
			}
			else
			{
                DrawListItem(PicIndication6, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[5]).Name, SelItemIndex == 5, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[5]).Type);
            }

			if(IndicationsIDs.Length < 7)
			{
				PicIndication7.Visible = false;
			}
			else
			{
                DrawListItem(PicIndication7, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[6]).Name, SelItemIndex == 6, XmlData.XMLIndications.Indication.FindByID(IndicationsIDs[6]).Type);
            }

			// The bitmaps drawn into stay with their picture boxes; only these Graphics objects
			// are released.
			g_main.Dispose();
			g_bodypart.Dispose();
		}

		/// <summary>
		/// Paints one row into PicItem's bitmap. A selected row is drawn over the selection bitmap;
		/// an unselected one is drawn on the list colour, with text coloured by indication Type.
		/// </summary>
		private void DrawListItem(PictureBox PicItem, string TxtItem, bool Selected, byte Type)
		{
			Graphics g = Graphics.FromImage(PicItem.Image);
			// The name is cut to fit the row width less 5 pixels. If that changes the text, the
			// selected row also gets the full-name tooltip.
			String NewString = Globals.Truncate_String(g, (PicItem.Width-5) , TxtItem, Globals.Font_Size_2);

			if(Selected)
			{
				g.DrawImage(Bitmaps.Selection_Green, 0, 0);
				g.DrawString(NewString, Globals.Font_Size_2, Globals.BrushListSelTxt, 4, 4);

				// Comparing with the untruncated text detects truncation. Only the selected row
				// arms the tooltip.
				if(NewString != TxtItem)
				{
					// The tooltip is widened to the full text measured in Font_Size_1 plus 10
					// pixels, e.g. 300 px of text gives 310. A new bitmap of that width replaces
					// the old one, which is disposed.
					Comment.Width = (int)g.MeasureString(TxtItem, Globals.Font_Size_1).Width + 10;
					Image OldImage = Comment.Image;
					Comment.Image = new Bitmap(Comment.Width, Comment.Height);
					OldImage.Dispose();
					// The row's Graphics is disposed and g is re-pointed at the tooltip bitmap, so
					// the dispose at the end of the method releases this new Graphics.
					g.Dispose();
					g = Graphics.FromImage(Comment.Image);
					g.Clear(Color.LightGray);
					g.DrawString(TxtItem, Globals.Font_Size_1, Globals.BrushListGreyTxt, 4, 4);
					// Placed 10 pixels right of and below the row's top-left corner. The timer
					// shows it later, and any mouse press in between cancels it.
					Comment.Location = new System.Drawing.Point(PicItem.Location.X+10, PicItem.Location.Y+10);
					Comment_Delay.Enabled = true;
				}
			}
			else
			{
				// Unselected rows are cleared to the same colour as the rows' BackColor, wiping
				// any earlier selection highlight.
				g.Clear(Color.FromArgb(202,213,134));

				// Normal, Triggerpoints, Sports and Custom get grey, orange, green and blue text.
				// Any other Type value leaves the row blank after the clear.
				if(Type == Convert.ToByte(Globals.IndicationType.Normal))
				{
					g.DrawString(NewString, Globals.Font_Size_2, Globals.BrushListGreyTxt, 4, 4);
				}
				else if(Type == Convert.ToByte(Globals.IndicationType.Triggerpoints))
				{
					g.DrawString(NewString, Globals.Font_Size_2, Globals.BrushListOrangeTxt, 4, 4);
				}
				else if(Type == Convert.ToByte(Globals.IndicationType.Sports))
				{
					g.DrawString(NewString, Globals.Font_Size_2, Globals.BrushListGreenTxt, 4, 4);
				}
				else if(Type == Convert.ToByte(Globals.IndicationType.Custom))
				{
					g.DrawString(NewString, Globals.Font_Size_2, Globals.BrushListBlueTxt, 4, 4);
				}
			}

			PicItem.Refresh();
			g.Dispose();
		}
		#endregion

        #region Methods

		/// <summary>
		/// Commits the current selection. It stores Selected_ID as XmlData.XMLSelectedIndicationID
		/// before the treatment sequences are initialised and the treatment menu is shown, then
		/// hides the body-area buttons and closes this form.
		/// </summary>
		private void LoadIndication()
		{
			// The pending tooltip timer is stopped so the tooltip does not appear once the
			// selection is committed.
			Comment.Hide();
			Comment_Delay.Enabled = false;

			XmlData.XMLSelectedIndicationID = Selected_ID;
			FormMain.FormTreatment.Initialise_Sequences(false);
			FormMain.GotoMenu(Shockmaster.FormMain.MenuType.Treatment);

			Form_BodyArea.Button0.Visible = false;
			Form_BodyArea.Button1.Visible = false;
			Form_BodyArea.Button2.Visible = false;
			Form_BodyArea.Button3.Visible = false;
			Form_BodyArea.Button4.Visible = false;
			Form_BodyArea.Button5.Visible = false;
			Form_BodyArea.Button6.Visible = false;
			Form_BodyArea.Button7.Visible = false;
			Form_BodyArea.Button8.Visible = false;
			Form_BodyArea.Button9.Visible = false;

			this.Close();
			this.Dispose();
		}
		#endregion

		#region EventHandler

		/// <summary>
		/// Shared MouseDown handler for the form and all its picture boxes. Any press first hides
		/// the tooltip and cancels a pending one.
		/// </summary>
		private void Mouse_Down(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Comment.Hide();
			Comment_Delay.Enabled = false;

			if(sender == SelectIndicationTemplate)
			{
				// The button zones on the template span y 341 to 419: x 201 to 349 commits the
				// selection, and x 401 to 549 closes without loading. A press at (300, 380) loads
				// the indication; one at (500, 380) cancels.
				if(e.Y > 340 && e.Y < 420)
				{
					if(e.X > 200 && e.X < 350)
					{
						LoadIndication();
					}
					if(e.X > 400 && e.X < 550)
					{
						// Cancelling hides the same body-area buttons as LoadIndication but leaves
						// XmlData.XMLSelectedIndicationID unchanged.
						Form_BodyArea.Button0.Visible = false;
						Form_BodyArea.Button1.Visible = false;
						Form_BodyArea.Button2.Visible = false;
						Form_BodyArea.Button3.Visible = false;
						Form_BodyArea.Button4.Visible = false;
						Form_BodyArea.Button5.Visible = false;
						Form_BodyArea.Button6.Visible = false;
						Form_BodyArea.Button7.Visible = false;
						Form_BodyArea.Button8.Visible = false;
						Form_BodyArea.Button9.Visible = false;

						this.Close();
						this.Dispose();
					}
				}
			}
			// A press on a row selects it and redraws without the background. Hidden rows get no
			// mouse events, so the index stays within IndicationsIDs.
			if(sender == PicIndication1)
			{
				SelItemIndex = 0;
				Selected_ID  = IndicationsIDs[SelItemIndex];
				DrawFormElements(false);
			}
			if(sender == PicIndication2)
			{
				SelItemIndex = 1;
				Selected_ID  = IndicationsIDs[SelItemIndex];
				DrawFormElements(false);
			}
			if(sender == PicIndication3)
			{
				SelItemIndex = 2;
				Selected_ID  = IndicationsIDs[SelItemIndex];
				DrawFormElements(false);
			}
			if(sender == PicIndication4)
			{
				SelItemIndex = 3;
				Selected_ID  = IndicationsIDs[SelItemIndex];
				DrawFormElements(false);
			}
			if(sender == PicIndication5)
			{
				SelItemIndex = 4;
				Selected_ID  = IndicationsIDs[SelItemIndex];
				DrawFormElements(false);
			}
			if(sender == PicIndication6)
			{
				SelItemIndex = 5;
				Selected_ID  = IndicationsIDs[SelItemIndex];
				DrawFormElements(false);
			}
			if(sender == PicIndication7)
			{
				SelItemIndex = 6;
				Selected_ID  = IndicationsIDs[SelItemIndex];
				DrawFormElements(false);
			}
		}

		/// <summary>
		/// The first press of a double-click already went through Mouse_Down and selected this row,
		/// so LoadIndication commits the clicked item.
		/// </summary>
		private void PicIndication1_DoubleClick(object sender, System.EventArgs e)
		{
			LoadIndication();
		}

		private void PicIndication2_DoubleClick(object sender, System.EventArgs e)
		{
			LoadIndication();
		}

		private void PicIndication3_DoubleClick(object sender, System.EventArgs e)
		{
			LoadIndication();
		}

		private void PicIndication4_DoubleClick(object sender, System.EventArgs e)
		{
			LoadIndication();
		}

		private void PicIndication5_DoubleClick(object sender, System.EventArgs e)
		{
			LoadIndication();
		}

		private void PicIndication6_DoubleClick(object sender, System.EventArgs e)
		{
			LoadIndication();
		}

		private void PicIndication7_DoubleClick(object sender, System.EventArgs e)
		{
			LoadIndication();
		}

		/// <summary>
		/// Fires once per arming: it disables itself, shows the tooltip above the other controls
		/// and repaints the form.
		/// </summary>
		private void Comment_Delay_Tick(object sender, System.EventArgs e)
		{
			Comment_Delay.Enabled = false;
			Comment.Show();
			Comment.BringToFront();
			this.Refresh();
		}
		#endregion

        #region Code generated by the Windows Form Designer

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Rows are 472 by 44 pixels, stacked from y 59 in 43-pixel steps, so each overlaps the
		/// next by one pixel. The template fills the 800 by 435 client area, and the tooltip starts
		/// hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.SelectIndicationTemplate = new System.Windows.Forms.PictureBox();
			this.MusclePicture = new System.Windows.Forms.PictureBox();
			this.PicIndication1 = new System.Windows.Forms.PictureBox();
			this.PicIndication2 = new System.Windows.Forms.PictureBox();
			this.PicIndication3 = new System.Windows.Forms.PictureBox();
			this.PicIndication4 = new System.Windows.Forms.PictureBox();
			this.PicIndication5 = new System.Windows.Forms.PictureBox();
			this.PicIndication6 = new System.Windows.Forms.PictureBox();
			this.PicIndication7 = new System.Windows.Forms.PictureBox();
			this.Comment_Delay = new System.Windows.Forms.Timer();
			this.Comment = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// SelectIndicationTemplate
			// 
			this.SelectIndicationTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SelectIndicationTemplate.Location = new System.Drawing.Point(0, 0);
			this.SelectIndicationTemplate.Name = "SelectIndicationTemplate";
			this.SelectIndicationTemplate.Size = new System.Drawing.Size(800, 435);
			this.SelectIndicationTemplate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			// 
			// MusclePicture
			// 
			this.MusclePicture.Location = new System.Drawing.Point(546, 55);
			this.MusclePicture.Name = "MusclePicture";
			this.MusclePicture.Size = new System.Drawing.Size(199, 368);
			this.MusclePicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			// 
			// PicIndication1
			// 
			this.PicIndication1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(213)), ((System.Byte)(134)));
			this.PicIndication1.Location = new System.Drawing.Point(55, 59);
			this.PicIndication1.Name = "PicIndication1";
			this.PicIndication1.Size = new System.Drawing.Size(472, 44);
			this.PicIndication1.DoubleClick += new System.EventHandler(this.PicIndication1_DoubleClick);
			this.PicIndication1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			// 
			// PicIndication2
			// 
			this.PicIndication2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(213)), ((System.Byte)(134)));
			this.PicIndication2.Location = new System.Drawing.Point(55, 102);
			this.PicIndication2.Name = "PicIndication2";
			this.PicIndication2.Size = new System.Drawing.Size(472, 44);
			this.PicIndication2.DoubleClick += new System.EventHandler(this.PicIndication2_DoubleClick);
			this.PicIndication2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			// 
			// PicIndication3
			// 
			this.PicIndication3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(213)), ((System.Byte)(134)));
			this.PicIndication3.Location = new System.Drawing.Point(55, 145);
			this.PicIndication3.Name = "PicIndication3";
			this.PicIndication3.Size = new System.Drawing.Size(472, 44);
			this.PicIndication3.DoubleClick += new System.EventHandler(this.PicIndication3_DoubleClick);
			this.PicIndication3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			// 
			// PicIndication4
			// 
			this.PicIndication4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(213)), ((System.Byte)(134)));
			this.PicIndication4.Location = new System.Drawing.Point(55, 188);
			this.PicIndication4.Name = "PicIndication4";
			this.PicIndication4.Size = new System.Drawing.Size(472, 44);
			this.PicIndication4.DoubleClick += new System.EventHandler(this.PicIndication4_DoubleClick);
			this.PicIndication4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			// 
			// PicIndication5
			// 
			this.PicIndication5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(213)), ((System.Byte)(134)));
			this.PicIndication5.Location = new System.Drawing.Point(55, 231);
			this.PicIndication5.Name = "PicIndication5";
			this.PicIndication5.Size = new System.Drawing.Size(472, 44);
			this.PicIndication5.DoubleClick += new System.EventHandler(this.PicIndication5_DoubleClick);
			this.PicIndication5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			// 
			// PicIndication6
			// 
			this.PicIndication6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(213)), ((System.Byte)(134)));
			this.PicIndication6.Location = new System.Drawing.Point(55, 274);
			this.PicIndication6.Name = "PicIndication6";
			this.PicIndication6.Size = new System.Drawing.Size(472, 44);
			this.PicIndication6.DoubleClick += new System.EventHandler(this.PicIndication6_DoubleClick);
			this.PicIndication6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			// 
			// PicIndication7
			// 
			this.PicIndication7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(202)), ((System.Byte)(213)), ((System.Byte)(134)));
			this.PicIndication7.Location = new System.Drawing.Point(55, 317);
			this.PicIndication7.Name = "PicIndication7";
			this.PicIndication7.Size = new System.Drawing.Size(472, 44);
			this.PicIndication7.DoubleClick += new System.EventHandler(this.PicIndication7_DoubleClick);
			this.PicIndication7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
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
			// SubFormSelectIndication
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(800, 435);
			this.ControlBox = false;
			this.Controls.Add(this.Comment);
			this.Controls.Add(this.PicIndication7);
			this.Controls.Add(this.PicIndication6);
			this.Controls.Add(this.PicIndication5);
			this.Controls.Add(this.PicIndication4);
			this.Controls.Add(this.PicIndication3);
			this.Controls.Add(this.PicIndication2);
			this.Controls.Add(this.PicIndication1);
			this.Controls.Add(this.MusclePicture);
			this.Controls.Add(this.SelectIndicationTemplate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(0, 42);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SubFormSelectIndication";
			this.Text = "SubFormSelectIndication";
			this.TopMost = true;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
