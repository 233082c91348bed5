/*
 * Runs a one-shot device update from a borderless, topmost status window, driven by a single timer
 * tick shortly after the form is created. If an Autorun folder exists under the flash root, the
 * tick only moves it aside and asks the user to restart. Otherwise it backs up data files to the
 * USB drive, wipes the flash root, copies the USB Flash folder onto it with a progress bar, and
 * restores the backup into the data folder. Each step works on the RootPath and USBPath strings
 * that the constructor sets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Updater
{
	public class Form1 : System.Windows.Forms.Form
	{
		public const int TYPE_PXA270 = 0x11;
		public const int TYPE_MONAHANS = 0x2;
		public const int TYPE_PXA320 = 0x2;
		public const int TYPE_PXA300 = 0x8;
		public const int TYPE_PXA310 = 0x9;
		public const int TYPE_TEGRA2 = 68287497;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer StartupTimer;
		public System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.PictureBox Background;
		private System.Windows.Forms.Label Title;
		private System.Windows.Forms.Label Label;
		/// <summary>
		/// Flash root that every check, delete and copy works under; the constructor sets it after
		/// InitializeComponent.
		/// </summary>
		public string RootPath="";

		/// <summary>
		/// USB drive root that holds the Flash folder with the new software and the Backup folder.
		/// </summary>
		private string USBPath="";
		public Form1()
		{
			InitializeComponent();
			StartupTimer.Enabled=true;
			RootPath="\\NAND_Flash2";
			USBPath="\\Hard Disk";
	
		}

		private void StartupTimer_Tick(object sender, System.EventArgs e)
		{
			// Disabling the timer first keeps the update from starting again on the next tick, one
			// second later.
			StartupTimer.Enabled=false;

			Label.Text="Please wait...";
			this.Refresh();

			// A Shockmaster300 executable on the flash root stops the update before anything is
			// changed.
			if (File.Exists(RootPath+"\\Shockmaster300\\Shockmaster300.exe"))
			{
                Label.Text = "UPDATE FAILED !\nThis Software is not compatible with the device";
                return;
			}

		    // Setting Autorun aside and asking for a restart is the first pass; the copy branch
		    // below runs only on a later run, once no Autorun folder is left.
		    if (Directory.Exists(RootPath+"\\Autorun"))
			{
                // A leftover DELETEME from an earlier run is cleared first, because Directory.Move
                // fails if the target already exists.
                if(Directory.Exists(RootPath+"\\DELETEME"))
                {
                    Auxiliary_Functions.RecursiveDelete(RootPath + "\\DELETEME");
                    string[] files = Directory.GetFiles(RootPath + "\\DELETEME");
                    foreach (string file in files)
                    {
                            Auxiliary_Functions.EnableFileAccess(file);
                    }
                    
                    Directory.Delete(RootPath + "\\DELETEME", true);
                }
                
			    Directory.Move(RootPath+"\\Autorun",RootPath+"\\DELETEME");

                OperatingSystem os = Environment.OSVersion;
                // The restart instructions depend on the OS major version; any other version
                // leaves the label at "Please wait...".
                if ( os.Version.Major == 5 )
                {
                    Label.Text="1.Remove the USB stick\n2.Restart the device\n3.Wait 1 minute\n4.Insert USB stick again";
                }
                else if ( os.Version.Major == 6 )
                {
                    Label.Text="\nRestart the device \nDo NOT remove the USB stick !";
                }
			}
			else
			{
			    Auxiliary_Functions.Clean_Backup(USBPath);
			    if (!Directory.Exists(USBPath+"\\Backup")) 
				{
                    Directory.CreateDirectory(USBPath+"\\Backup");
                }

                // File.Copy here does not overwrite, so the Clean_Backup call and the folder check
                // just above come first.
                if (File.Exists(RootPath + "\\Shockmaster500\\Datafiles\\NonResettableParams.xml"))
				{
					File.Copy(RootPath + "\\Shockmaster500\\Datafiles\\NonResettableParams.xml",USBPath+"\\Backup\\NonResettableParams.xml");
				}

                // Each backup step returns on failure before RecursiveDelete clears the root, so
                // the device is left unchanged if its data could not be saved.
                try
                {
				    Auxiliary_Functions.Convert_Backup_Params(RootPath,USBPath);
                }
                catch
                {
                    Label.Text = "UPDATE FAILED !\nThe data files could not be backed up";
                    return;
                }

                try
                {
				    Auxiliary_Functions.Convert_Backup_Indications(RootPath,USBPath);
                }
                catch
                {
                    Label.Text = "UPDATE FAILED !\nThe data files could not be backed up";
                    return;
                }

                try
                {
                    Auxiliary_Functions.Convert_Backup_Patients(RootPath,USBPath);
                }
                catch
                {
                    Label.Text = "UPDATE FAILED !\nThe data files could not be backed up";
                    return;
                }

				Label.Text="Please wait...";
                // An exception while listing the Flash folder is reported as a missing update
                // folder and ends the run before anything is deleted.
                try
                {
                    Auxiliary_Functions.GetFilesList(USBPath + "\\Flash");
                }
                catch
                {
                MessageBox.Show("Check your USB stick.\n Can not find the Flash folder with the software update");
                return;
                }
				Auxiliary_Functions.RecursiveDelete(RootPath);

				// For example, a FileCount of 40 gives a progress bar maximum of 50.
				progressBar.Maximum = Auxiliary_Functions.FileCount+10;

				DirectoryInfo src = new DirectoryInfo( USBPath + "\\Flash" );
				DirectoryInfo new_location = new DirectoryInfo( RootPath );
                Label.Text="Update in progress...\nDo NOT switch off the device or remove the USB stick !!!";
				progressBar.Visible = true;
				this.Refresh();

				// UpdateProgress is true only while the Flash folder is copied, and it is off
				// again before the backup is restored.
				Auxiliary_Functions.UpdateProgress=true;
				Auxiliary_Functions.CopyDirectory(src, new_location,this);
				Auxiliary_Functions.UpdateProgress=false;

				// Copies the saved backup files into the Datafiles folder of the newly copied
				// software.
				Auxiliary_Functions.CopyDirectory(new DirectoryInfo(USBPath + "\\Backup\\"), 
					new DirectoryInfo(RootPath + "\\Shockmaster500\\Datafiles\\"),this);
					
				Auxiliary_Functions.Copy_DeviceCounter(RootPath,USBPath);
				Auxiliary_Functions.Clean_Backup(USBPath);
				Label.Text="Update finished.\nRemove the USB stick and restart the device";
				progressBar.Visible = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.StartupTimer = new System.Windows.Forms.Timer();
			this.Background = new System.Windows.Forms.PictureBox();
			this.Title = new System.Windows.Forms.Label();
			this.Label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar
			// 
            this.progressBar.Location = new System.Drawing.Point(57, 166);
			this.progressBar.Maximum = 10;
			this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(263, 14);
			this.progressBar.Visible = false;
			// 
			// StartupTimer
			// 
			this.StartupTimer.Interval = 1000;
			this.StartupTimer.Tick += new System.EventHandler(this.StartupTimer_Tick);
			// 
			// Background
			// 
			this.Background.Image = ((System.Drawing.Image)(resources.GetObject("Background.Image")));
			this.Background.Location = new System.Drawing.Point(0, 0);
			this.Background.Name = "Background";
			this.Background.Size = new System.Drawing.Size(370, 190);
			// 
			// Title
			// 
            this.Title.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(173)), ((System.Byte)(67)));
			this.Title.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.Title.ForeColor = System.Drawing.Color.White;
			this.Title.Location = new System.Drawing.Point(9, 6);
			this.Title.Name = "Title";
			this.Title.Size = new System.Drawing.Size(227, 20);
			this.Title.Text = "Shockmaster 500    V3.3.1";
			// 
			// Label
			// 
			this.Label.BackColor = System.Drawing.Color.White;
			this.Label.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.Label.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(50)), ((System.Byte)(64)), ((System.Byte)(5)));
			this.Label.Location = new System.Drawing.Point(154, 35);
			this.Label.Name = "Label";
            this.Label.Size = new System.Drawing.Size(206, 120);
			// 
			// Form1
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(360, 174);
            this.ControlBox = false;
			this.Controls.Add(this.Label);
			this.Controls.Add(this.Title);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.Background);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(230, 100);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Text = "Form1";
            this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
