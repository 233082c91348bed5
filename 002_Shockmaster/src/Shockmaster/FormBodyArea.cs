/*
 * Shows a borderless, topmost body-area picker whose whole face is one bitmap, with hidden
 * per-area overlay images that appear when pressed. The constructor gives each picture box a blank
 * bitmap of its own size. InitBodyAreaForm stores the main form and calls DrawFormElements, which
 * paints the template, labels and overlay images into those bitmaps and records the LoadOnly mode.
 * Mouse_Down hit-tests click coordinates, shows the matching overlay, records SelectedBodyArea and
 * opens SubFormSelectIndication with this form, or navigates the main form, depending on LoadOnly.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Shockmaster
{
	public class FormBodyArea : Form
	{
		private FormMain FormMain;
		/// <summary>
		/// Holds the most recently clicked area; Mouse_Down sets it before opening the indication
		/// subform, and it stays Elbow (value 0) until a click.
		/// </summary>
		public FormBodyArea.BodyAreas SelectedBodyArea;
		public bool LoadOnly;
		private System.ComponentModel.IContainer components;
		private PictureBox BodyAreaTemplate;
		public PictureBox Button1;
		public PictureBox Button2;
		public PictureBox Button3;
		public PictureBox Button4;
		public PictureBox Button7;
		public PictureBox Button6;
		public PictureBox Button8;
		public PictureBox Button9;
		public PictureBox Button5;
		public PictureBox Button0;
		public FormBodyArea()
		{
			InitializeComponent();
			// The blank bitmaps must exist before DrawFormElements, because Graphics.FromImage
			// draws into Image; sizes come from the designer, e.g. 800x438 for the template, 78x78
			// per button and 78x70 for Button0.
			BodyAreaTemplate.Image = new Bitmap(BodyAreaTemplate.Width, BodyAreaTemplate.Height);
			Button0.Image = new Bitmap(Button0.Width, Button0.Height);
			Button1.Image = new Bitmap(Button1.Width, Button1.Height);
			Button2.Image = new Bitmap(Button2.Width, Button2.Height);
			Button3.Image = new Bitmap(Button3.Width, Button3.Height);
			Button4.Image = new Bitmap(Button4.Width, Button4.Height);
			Button5.Image = new Bitmap(Button5.Width, Button5.Height);
			Button6.Image = new Bitmap(Button6.Width, Button6.Height);
			Button7.Image = new Bitmap(Button7.Width, Button7.Height);
			Button8.Image = new Bitmap(Button8.Width, Button8.Height);
			Button9.Image = new Bitmap(Button9.Width, Button9.Height);
		}
		public void InitBodyAreaForm(FormMain FormMain)
		{
			// Mouse_Down dereferences this field on every click, so this method must run before
			// the form takes input.
			this.FormMain = FormMain;
			DrawFormElements(false);
		}
		public void DrawFormElements(bool LoadOnly)
		{
			// The parameter shadows the field; storing it lets Mouse_Down later decide which
			// corner regions are active.
			this.LoadOnly = LoadOnly;
			Graphics graphics = Graphics.FromImage(BodyAreaTemplate.Image);
			graphics.DrawImage(Bitmaps.Template_BodyArea, 0, 0);
			// In load-only mode the HideHome image covers the strip from y=349 and cancel text
			// sits beside the top-left region; otherwise HideCancel covers that top region from
			// x=92.
			if (LoadOnly)
			{
				graphics.DrawImage(Bitmaps.HideHome, 0, 349);
				graphics.DrawString(XmlData.XMLSelectedStringRow.Cancel_txt, Globals.Font_Size_1, Globals.BrushBodyAreaTxt, 170f, 6f);
			}
			else
			{
				graphics.DrawImage(Bitmaps.HideCancel, 92, 0);
			}
			// Labels at x=170 sit just right of the left button column (x 85 to 163); labels at
			// x=550 sit left of the right column starting at x=674.
			graphics.DrawString(XmlData.XMLSelectedStringRow.Area_Elbow, Globals.Font_Size_1, Globals.BrushBodyAreaTxt, 170f, 82f);
			graphics.DrawString(XmlData.XMLSelectedStringRow.Area_Hand, Globals.Font_Size_1, Globals.BrushBodyAreaTxt, 170f, 158f);
			graphics.DrawString(XmlData.XMLSelectedStringRow.Area_Ankle, Globals.Font_Size_1, Globals.BrushBodyAreaTxt, 170f, 233f);
			graphics.DrawString(XmlData.XMLSelectedStringRow.Area_Foot, Globals.Font_Size_1, Globals.BrushBodyAreaTxt, 170f, 312f);
			graphics.DrawString(XmlData.XMLSelectedStringRow.Area_Shoulder, Globals.Font_Size_1, Globals.BrushBodyAreaTxt, 550f, 24f);
			graphics.DrawString(XmlData.XMLSelectedStringRow.Area_Hip, Globals.Font_Size_1, Globals.BrushBodyAreaTxt, 550f, 105f);
			graphics.DrawString(XmlData.XMLSelectedStringRow.Area_Leg_Upper, Globals.Font_Size_1, Globals.BrushBodyAreaTxt, 550f, 184f);
			graphics.DrawString(XmlData.XMLSelectedStringRow.Area_Knee, Globals.Font_Size_1, Globals.BrushBodyAreaTxt, 550f, 262f);
			graphics.DrawString(XmlData.XMLSelectedStringRow.Area_Leg_Under, Globals.Font_Size_1, Globals.BrushBodyAreaTxt, 550f, 336f);
			graphics.Dispose();
			// Overlay images are painted now while their boxes are still hidden, so a click only
			// has to set Visible to show them.
			graphics = Graphics.FromImage(Button0.Image);
			graphics.DrawImage(Bitmaps.Button0, 0, 0);
			graphics.Dispose();
			graphics = Graphics.FromImage(Button1.Image);
			graphics.DrawImage(Bitmaps.Button1, 0, 0);
			graphics.Dispose();
			graphics = Graphics.FromImage(Button2.Image);
			graphics.DrawImage(Bitmaps.Button2, 0, 0);
			graphics.Dispose();
			graphics = Graphics.FromImage(Button3.Image);
			graphics.DrawImage(Bitmaps.Button3, 0, 0);
			graphics.Dispose();
			graphics = Graphics.FromImage(Button4.Image);
			graphics.DrawImage(Bitmaps.Button4, 0, 0);
			graphics.Dispose();
			graphics = Graphics.FromImage(Button5.Image);
			graphics.DrawImage(Bitmaps.Button5, 0, 0);
			graphics.Dispose();
			graphics = Graphics.FromImage(Button6.Image);
			graphics.DrawImage(Bitmaps.Button6, 0, 0);
			graphics.Dispose();
			graphics = Graphics.FromImage(Button7.Image);
			graphics.DrawImage(Bitmaps.Button7, 0, 0);
			graphics.Dispose();
			graphics = Graphics.FromImage(Button8.Image);
			graphics.DrawImage(Bitmaps.Button8, 0, 0);
			graphics.Dispose();
			graphics = Graphics.FromImage(Button9.Image);
			graphics.DrawImage(Bitmaps.Button9, 0, 0);
			graphics.Dispose();
		}
		/// <summary>
		/// Hooked only to BodyAreaTemplate, so coordinates are relative to that 800x438 box. Bounds
		/// are strict and no two regions overlap, so at most one branch runs per click; e.g. (120,
		/// 100) passes 90&lt;X&lt;160 and 70&lt;Y&lt;140 and selects Elbow, while (120, 145) falls
		/// in the gap and does nothing.
		/// </summary>
		private void Mouse_Down(object sender, MouseEventArgs e)
		{
			// Runs on every click, including clicks that hit no region.
			FormMain.Comment.Hide();
			if (e.X > 90 && e.X < 160 && e.Y > 0 && e.Y < 65 && LoadOnly)
			{
				Button0.Visible = true;
				// Forces an immediate repaint so the revealed overlay is drawn before the
				// navigation or subform work that follows in the same handler.
				Refresh();
				// Clears the patient selection before returning to the patient menu.
				XmlData.XMLSelectedPatientID = -1;
				FormMain.GotoMenu(Shockmaster.FormMain.MenuType.Patients);
			}
			if (e.X > 90 && e.X < 160 && e.Y > 70 && e.Y < 140)
			{
				Button1.Visible = true;
				Refresh();
				// Set before the subform is created, since the subform receives this form and can
				// read the choice from it.
				SelectedBodyArea = FormBodyArea.BodyAreas.Elbow;
				SubFormSelectIndication subFormSelectIndication = new SubFormSelectIndication(this, FormMain);
				subFormSelectIndication.Show();
			}
			if (e.X > 90 && e.X < 160 && e.Y > 150 && e.Y < 220)
			{
				Button2.Visible = true;
				Refresh();
				SelectedBodyArea = FormBodyArea.BodyAreas.Hand;
				SubFormSelectIndication subFormSelectIndication = new SubFormSelectIndication(this, FormMain);
				subFormSelectIndication.Show();
			}
			if (e.X > 90 && e.X < 160 && e.Y > 225 && e.Y < 290)
			{
				Button3.Visible = true;
				Refresh();
				SelectedBodyArea = FormBodyArea.BodyAreas.Ankle;
				SubFormSelectIndication subFormSelectIndication = new SubFormSelectIndication(this, FormMain);
				subFormSelectIndication.Show();
			}
			if (e.X > 90 && e.X < 160 && e.Y > 300 && e.Y < 370)
			{
				Button4.Visible = true;
				Refresh();
				SelectedBodyArea = FormBodyArea.BodyAreas.Foot;
				SubFormSelectIndication subFormSelectIndication = new SubFormSelectIndication(this, FormMain);
				subFormSelectIndication.Show();
			}
			if (e.X > 675 && e.X < 745 && e.Y > 25 && e.Y < 95)
			{
				Button5.Visible = true;
				Refresh();
				SelectedBodyArea = FormBodyArea.BodyAreas.Shoulder;
				SubFormSelectIndication subFormSelectIndication = new SubFormSelectIndication(this, FormMain);
				subFormSelectIndication.Show();
			}
			if (e.X > 675 && e.X < 745 && e.Y > 100 && e.Y < 170)
			{
				Button6.Visible = true;
				Refresh();
				SelectedBodyArea = FormBodyArea.BodyAreas.Hip;
				SubFormSelectIndication subFormSelectIndication = new SubFormSelectIndication(this, FormMain);
				subFormSelectIndication.Show();
			}
			if (e.X > 675 && e.X < 745 && e.Y > 175 && e.Y < 245)
			{
				Button7.Visible = true;
				Refresh();
				SelectedBodyArea = FormBodyArea.BodyAreas.Leg_Upper;
				SubFormSelectIndication subFormSelectIndication = new SubFormSelectIndication(this, FormMain);
				subFormSelectIndication.Show();
			}
			if (e.X > 675 && e.X < 745 && e.Y > 250 && e.Y < 320)
			{
				Button8.Visible = true;
				Refresh();
				SelectedBodyArea = FormBodyArea.BodyAreas.Knee;
				SubFormSelectIndication subFormSelectIndication = new SubFormSelectIndication(this, FormMain);
				subFormSelectIndication.Show();
			}
			if (e.X > 675 && e.X < 745 && e.Y > 325 && e.Y < 395)
			{
				Button9.Visible = true;
				Refresh();
				SelectedBodyArea = FormBodyArea.BodyAreas.Leg_Under;
				SubFormSelectIndication subFormSelectIndication = new SubFormSelectIndication(this, FormMain);
				subFormSelectIndication.Show();
			}
			// Active only outside load-only mode; it navigates to the treatment menu without
			// showing any overlay.
			if (e.Y > 360 && e.Y < 430 && e.X > 10 && e.X < 76 && !LoadOnly)
			{
				FormMain.GotoMenu(Shockmaster.FormMain.MenuType.Treatment);
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			BodyAreaTemplate = new PictureBox();
			Button1 = new PictureBox();
			Button2 = new PictureBox();
			Button3 = new PictureBox();
			Button4 = new PictureBox();
			Button7 = new PictureBox();
			Button6 = new PictureBox();
			Button8 = new PictureBox();
			Button9 = new PictureBox();
			Button5 = new PictureBox();
			Button0 = new PictureBox();
			SuspendLayout();
			BodyAreaTemplate.BackColor = Color.White;
			BodyAreaTemplate.Location = new Point(0, 0);
			BodyAreaTemplate.Name = "BodyAreaTemplate";
			BodyAreaTemplate.Size = new Size(800, 438);
			BodyAreaTemplate.MouseDown += Mouse_Down;
			Button1.BackColor = Color.White;
			Button1.Location = new Point(85, 70);
			Button1.Name = "Button1";
			Button1.Size = new Size(78, 78);
			Button1.Visible = false;
			Button2.BackColor = Color.White;
			Button2.Location = new Point(85, 147);
			Button2.Name = "Button2";
			Button2.Size = new Size(78, 78);
			Button2.Visible = false;
			Button3.BackColor = Color.White;
			Button3.Location = new Point(85, 225);
			Button3.Name = "Button3";
			Button3.Size = new Size(78, 78);
			Button3.Visible = false;
			Button4.BackColor = Color.White;
			Button4.Location = new Point(85, 303);
			Button4.Name = "Button4";
			Button4.Size = new Size(78, 78);
			Button4.Visible = false;
			Button7.BackColor = Color.White;
			Button7.Location = new Point(674, 171);
			Button7.Name = "Button7";
			Button7.Size = new Size(78, 78);
			Button7.Visible = false;
			Button6.BackColor = Color.White;
			Button6.Location = new Point(674, 93);
			Button6.Name = "Button6";
			Button6.Size = new Size(78, 78);
			Button6.Visible = false;
			Button8.BackColor = Color.White;
			Button8.Location = new Point(674, 249);
			Button8.Name = "Button8";
			Button8.Size = new Size(78, 78);
			Button8.Visible = false;
			Button9.BackColor = Color.White;
			Button9.Location = new Point(674, 327);
			Button9.Name = "Button9";
			Button9.Size = new Size(78, 78);
			Button9.Visible = false;
			Button5.BackColor = Color.White;
			Button5.Location = new Point(674, 15);
			Button5.Name = "Button5";
			Button5.Size = new Size(78, 78);
			Button5.Visible = false;
			Button0.BackColor = Color.White;
			Button0.Location = new Point(85, 0);
			Button0.Name = "Button0";
			Button0.Size = new Size(78, 70);
			Button0.Visible = false;
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(800, 438);
			ControlBox = false;
			Controls.Add(Button0);
			Controls.Add(Button5);
			Controls.Add(Button9);
			Controls.Add(Button8);
			Controls.Add(Button7);
			Controls.Add(Button6);
			Controls.Add(Button4);
			Controls.Add(Button3);
			Controls.Add(Button2);
			Controls.Add(Button1);
			Controls.Add(BodyAreaTemplate);
			FormBorderStyle = FormBorderStyle.None;
			Location = new Point(0, 42);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormBodyArea";
			Text = "BodyAreaForm";
			TopMost = true;
			ResumeLayout(false);
		}
		/// <summary>
		/// Declared in the same order as Button1 to Button9 in Mouse_Down, so the values 0 to 8
		/// follow that button order.
		/// </summary>
		public enum BodyAreas
		{
			Elbow,
			Hand,
			Ankle,
			Foot,
			Shoulder,
			Hip,
			Leg_Upper,
			Knee,
			Leg_Under
		}
	}
}
