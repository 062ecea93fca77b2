/*
 * Records from one chosen video device and one chosen audio device into a timestamped .wmv file,
 * previews the capture in a panel and plays finished or opened files in an embedded media player.
 * Recorder_Load fills the device menus, preselects the first device of each type, reads the recent
 * list from recent.ini and the save folder from system.ini. Start Recording runs SetUp, which
 * rebuilds the LiveJob and device source from the two selected menu items, then adds a file
 * publish format and starts encoding. StopJob ends the job, shows the new file in the player and
 * queues its path. On close, the queued paths are appended to recent.ini. The job, device source,
 * stop flag and selected-device slots are shared by every handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Expression.Encoder;
using Microsoft.Expression.Encoder.Live;
using Microsoft.Expression.Encoder.Devices;
using System.IO;

namespace Recorder
{
    public class Recorder : Form
    {
        /// <summary>
        /// Current capture job; replaced by SetUp on each start, with the previous one disposed
        /// first.
        /// </summary>
        private LiveJob job;
        /// <summary>
        /// Source attached to job; the settings dialogs and the preview window both act on it.
        /// </summary>
        private LiveDeviceSource deviceSource;
        private System.Windows.Forms.Panel panelVideoPreview;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Open;
        private System.Windows.Forms.ToolStripMenuItem StartRecording;
        private System.Windows.Forms.ToolStripMenuItem StopRecording;
        private System.Windows.Forms.ToolStripMenuItem Exit;
        private System.Windows.Forms.ToolStripMenuItem devicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem VideoDevices;
        private System.Windows.Forms.ToolStripMenuItem AudioDevices;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem videoDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem audioDeviceToolStripMenuItem;
        private AxWMPLib.AxWindowsMediaPlayer Player;
        private System.Windows.Forms.ToolStripMenuItem pathToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem recent;
        private System.Windows.Forms.ToolStripMenuItem clearRecentToolStripMenuItem;
        /// <summary>
        /// Filled through the out parameters of GetSelectedDevices when SetUp and Recorder_Load
        /// pass these fields.
        /// </summary>
        private EncoderDevice video = null;
        private EncoderDevice audio = null;
        /// <summary>
        /// True while a recording is encoding; StartRecording_Click tests it to decide between
        /// starting and stopping, and StopJob clears it.
        /// </summary>
        private Boolean stop = false;
        /// <summary>
        /// Full path of the last output file, played back and queued by StopJob(true).
        /// </summary>
        private string file = "";
        /// <summary>
        /// Slot 0 holds the selected video menu item and slot 1 the selected audio menu item; only
        /// their Name is used to find the device.
        /// </summary>
        private ToolStripItem[] devices = new ToolStripItem[2];
        /// <summary>
        /// Static, so the save folder is one value shared by all instances of the form.
        /// </summary>
        private static string savePath;
        public static string path {
            get { return savePath; }// Get path of directory where file to be saved
            set { savePath = value; } // Set path of directory where file to be saved
        }
        private Queue<string> recentFiles = new Queue<string>();//Queue to get the file paths of recently recorded files
        private System.ComponentModel.IContainer components = null;

        public Recorder()
        {
            InitializeComponent();
            // Temporary default; Recorder_Load replaces it with the folder from system.ini or a
            // folder under Documents.
            path = Path.GetFullPath(Path.GetTempPath());  //Sets the  default directory where file to be saved 
        }
        /// <summary>
        /// The out parameters shadow the fields of the same names. The method returns false, with a
        /// message, when either menu slot is empty, and returns false silently on any exception.
        /// </summary>
        private Boolean GetSelectedDevices(out EncoderDevice video, out EncoderDevice audio) //Method to check selected  Video,Audio Devices 
        {
            video = null;
            audio = null;
            try
            {
                if(devices[0] == null)
                {
                    MessageBox.Show("There is no selected Video source !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if(devices[1] == null)
                {
                    MessageBox.Show("There is no selected Audio source !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                foreach (EncoderDevice ed in EncoderDevices.FindDevices(EncoderDeviceType.Video))  // checks all Video  Devices and Sets  the currently selected Video device
                {
                   
                    // Culture-aware, case-sensitive name match; if two devices share a name, the
                    // first one found is used.
                    if (string.Compare(ed.Name, devices[0].Name) == 0)
                    {
                        video = ed;
                        break;
                    }
                }
                foreach (EncoderDevice ed in EncoderDevices.FindDevices(EncoderDeviceType.Audio))  // checks all Audio  Devices and Sets  the currently selected Audio device
                {

                    if (string.Compare(ed.Name, devices[1].Name) == 0)
                    {
                        audio = ed;
                        break;
                    }
                }
                // True only means both slots are filled; either out value stays null when no
                // current device has the stored name.
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// The check flag selects whether the finished file is shown in the player and added to the
        /// recent queue. Does nothing when no job exists, and any failure is swallowed, so
        /// StopRecording and stop keep their old state if a step throws.
        /// </summary>
        private void StopJob(bool check)//Method to stop recording Job
        {
            if (job != null)
            {
                try
                {
                    job.StopEncoding();
                    job.RemoveDeviceSource(deviceSource);
                    deviceSource.PreviewWindow = null;
                    if (check)
                    {
                        Player.Dock = DockStyle.Fill;
                        Player.Visible = true;
                        Player.URL = file;// Set Video Player   to recently recorded file
                        recentFiles.Enqueue(file);// Add the recently recorded file to recent file Queue
                    }
                    StopRecording.Enabled = false;// Disable Stop Recording When Not recording
                    stop = false;
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Returns true only when both slots are filled, a video device is found and the new job is
        /// built and activated. Encoding is not started here; the caller adds the publish format
        /// and starts it.
        /// </summary>
        private Boolean SetUp()//Method to Set Up Devices for Recording
        {
            video = null;
            audio = null;
            try
            {

                if (GetSelectedDevices(out video, out audio))
                { 

                    // Stops the old job and detaches its source before they are disposed; passing
                    // false keeps a stopped recording out of the recent queue.
                    StopJob(false);
                    // A missing audio device is allowed, but without video there is nothing to
                    // record.
                    if (video == null)
                    {
                        return false;
                    }
                    // The previous job and its source are released before a new job is built.
                    if (deviceSource != null)
                    {
                        deviceSource.Dispose();
                    }
                    if (job != null)
                    {
                        job.Dispose();
                    }
                    this.job = new LiveJob();
                    // With video but no audio the source is built from the video device alone.
                    if (video != null && audio != null)
                    {
                        deviceSource = this.job.AddDeviceSource(video,audio);    
                    }
                    else
                    {
                        deviceSource = this.job.AddDeviceSource(video, null);
                        // Passes 640x480 and 15 to PickBestVideoFormat so the source picks the
                        // nearest supported video format.
                        deviceSource.PickBestVideoFormat(new Size(640, 480), 15);
                        
                    }

                    // The snapshot is taken after the format is chosen, so the sizes below follow
                    // the actual source.
                    SourceProperties sp = deviceSource.SourcePropertiesSnapshot();
                    // The panel and the output profile both take the source size, so a 640x480
                    // source gives a 640x480 preview area and a 640x480 file.
                    panelVideoPreview.Size = new Size(sp.Size.Width, sp.Size.Height);
                    job.OutputFormat.VideoProfile.Size = new Size(sp.Size.Width, sp.Size.Height);
                    deviceSource.PreviewWindow = new PreviewWindow(new HandleRef(panelVideoPreview, panelVideoPreview.Handle));  // Shows Video to be recOrded  in panel as the Job Started

                    // Activation starts the live preview; writing to a file begins only when
                    // StartRecording_Click calls StartEncoding.
                    job.ActivateSource(deviceSource);
                }
                else
                {
                    return false;
                }
                return true;
            }

            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs once when the form loads. The three try blocks are independent, so a missing recent
        /// list or settings file does not stop device setup.
        /// </summary>
        private void Recorder_Load(object sender, EventArgs e)//Function Invoked when the form is loaded
        {
            VideoDevices.DropDownItems.Clear(); //Clear Videos Dropdown
            AudioDevices.DropDownItems.Clear(); //Clear Audio Dropdown
            devices[0] = null;
            devices[1] = null;
            StopRecording.Enabled = false;  // Disable Stop Recording During Start
            try
            {
                StreamReader sr;
                // On first run there is no recent.ini; the exception is swallowed and the Recent
                // Files menu keeps only Clear Recent.
                sr = new StreamReader("recent.ini");
                string f1 = "";
                while ((f1 = sr.ReadLine()) != null)
                {
                    // Paths of files that have since been deleted are skipped, so they drop out of
                    // the menu.
                    if (File.Exists(f1))  // Adding recenlty recorded Files under RecentFiles in menu strip
                    {
                        recent.DropDownItems.Add(f1);
                    }
                }
                sr.Close();
            }
            catch (Exception ex0)
            {

            }
            try
            {
                // Only the first line of system.ini is read, as the save folder.
                if (File.Exists("system.ini"))
                {
                    StreamReader sr = new StreamReader("system.ini");  
                    path = sr.ReadLine() ;  // Resetting to recently used  save path
                    sr.Close();
                }
                else
                {
                        String folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        // The folder is named after the form caption, giving Documents\Simple
                        // Recorder; CreateDirectory does nothing if the folder already exists.
                        Directory.CreateDirectory(folderPath + "\\" + this.Text);
                        path = folderPath + "\\" + this.Text;
                }
            }
            catch(Exception sysError)
            {

            }
            try
            {             
                int i = 0;
                foreach (EncoderDevice ed in EncoderDevices.FindDevices(EncoderDeviceType.Video))
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Name = ed.Name;
                    item.Text = ed.Name;

                    // The first device found of each type is checked and stored as the default
                    // selection; with no devices the slot stays null.
                    if ( i == 0)
                    {
                        item.Checked = true;
                        devices[0] = item;
                    }
                    VideoDevices.DropDown.Items.Add(item);  // Add Video  Devices to Video Dropdown
                    i++;
                }

                i = 0;
                foreach (EncoderDevice ed in EncoderDevices.FindDevices(EncoderDeviceType.Audio))
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Name = ed.Name;
                    item.Text = ed.Name;
                    if (i == 0)
                    {
                        item.Checked = true;
                        devices[1] = item;
                    }
                    AudioDevices.DropDown.Items.Add(item); // Add Narration to Audio Dropdown
                    i++;
                }

                // Builds an initial job without preview or activation, so the settings dialogs
                // have a deviceSource before the first recording; SetUp later replaces it.
                if (GetSelectedDevices(out video, out audio))
                {
                    job = new LiveJob();
                    if (video != null && audio != null)
                    {
                        deviceSource = job.AddDeviceSource(video, audio);
                    }
                    else
                    {
                        deviceSource = job.AddDeviceSource(video, null);
                        deviceSource.PickBestVideoFormat(new Size(640, 480), 15);
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows any failure from device enumeration or from building the initial job.
                MessageBox.Show(ex.Message);
            }
        }

        private void StartRecording_Click(object sender, EventArgs e)   //Invoked when pressed Start Recording
        {
            // The player shares the preview panel, so it is stopped and hidden to reveal the live
            // preview.
            Player.Ctlcontrols.stop();
            Player.Hide();
            Player.Visible = false;
            try
            {
                // A second press while encoding only stops the encoder; unlike StopJob it does not
                // detach the source, show playback or queue the file.
                if (stop)
                {

                    job.StopEncoding();
                    stop = false;
                }
                else
                {
                    FileArchivePublishFormat pubFormat = new FileArchivePublishFormat();
                    // SetUp reports its own missing-device messages, so a false result just
                    // returns.
                    if (SetUp())
                    {
                        // The name uses the pattern video_yyyyMMdd_HHmmss.wmv inside the save
                        // folder.
                        pubFormat.OutputFileName = path + "\\" + (string.Format("video_{0:yyyyMMdd_HHmmss}.wmv", DateTime.Now)); //name of recorded video 
                        file = pubFormat.OutputFileName;
                        // SetUp always creates a fresh job, so this is the only publish format on
                        // it.
                        job.PublishFormats.Add(pubFormat);
                        job.StartEncoding();
                        // Enabling Stop and setting stop mark the running state that StopJob and
                        // the next click rely on.
                        StopRecording.Enabled = true;
                        stop = true;
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void StopRecording_Click(object sender, EventArgs e)  //Invoked when pressed Stop Recording
        {
            StopJob(true);
        }
        /// <summary>
        /// Clears the menu and adds an unchecked item for every current device of the type whose
        /// name differs from name.
        /// </summary>
        private void Reintialize(string name,EncoderDeviceType type, ToolStripMenuItem item)  //adds devices again to the correspond menus
        {
            item.DropDownItems.Clear();
            foreach (EncoderDevice ed in EncoderDevices.FindDevices(type))
            {
                if (name != ed.Name)
                {
                    ToolStripMenuItem old = new ToolStripMenuItem();
                    old.Name = ed.Name;
                    old.Text = ed.Name;
                    item.DropDownItems.Add(old);
                }

            }
        }
        private void VideoDevices_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) // Invoked when selecter Video device from dropdown
        {
            ToolStripItem item = null;
            item = e.ClickedItem;   // Get selected item
            ToolStripMenuItem current = null;
            // The index is taken before the menu is changed, so the checked copy can go back into
            // the same position.
            int i = VideoDevices.DropDownItems.IndexOf(item);              
            try
            {
                // No selection yet: the clicked item is swapped for a checked copy in place. The
                // slot keeps the removed original, which is fine because only its Name is read.
                if(devices[0] == null)
                { 
                   current = new ToolStripMenuItem();
                   current.Checked = true;
                   current.Name = item.Name;
                   current.Text = item.Text;
                   VideoDevices.DropDownItems.Insert(i, current);
                   VideoDevices.DropDownItems.RemoveAt(VideoDevices.DropDownItems.IndexOf(item));
                   devices[0] = item;
                }
                else
                {
                    try
                    {
                        // With a selection already made, the menu is rebuilt from the devices so
                        // the old check mark disappears; the other devices keep enumeration order,
                        // so the copy inserted at i returns to its earlier place.
                        VideoDevices.DropDownItems.Clear();
                        Reintialize(item.Name, EncoderDeviceType.Video, VideoDevices);//Reload the other devices into the menu
                        current = new ToolStripMenuItem();
                        current.Checked = true;
                        current.Name = item.Name;
                        current.Text = item.Text;
                        VideoDevices.DropDownItems.Insert(i, current);
                    }
                    catch(Exception ex0)
                    {
                        // If Insert fails, for example because the device list changed and i is
                        // now past the end, the checked copy is appended instead.
                        VideoDevices.DropDownItems.Add(current);
                    }
                    // The new choice takes effect at the next SetUp; the running job is not
                    // rebuilt here.
                    devices[0] = item;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Works as the video handler does, but on the Audio menu and slot 1.
        /// </summary>
        private void AudioDevices_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)  // Invoked when selecter Audio device from dropdown
        {
            ToolStripItem item = null;
            item = e.ClickedItem;  // Get selected item
            ToolStripMenuItem current = null;
            int i = AudioDevices.DropDownItems.IndexOf(item);
            try
            {
                if (devices[1] == null)
                {
                    current = new ToolStripMenuItem();
                    current.Checked = true;
                    current.Name = item.Name;
                    current.Text = item.Text;
                    AudioDevices.DropDownItems.Insert(i, current);
                    AudioDevices.DropDownItems.RemoveAt(AudioDevices.DropDownItems.IndexOf(item));
                    devices[1] = item;
                }
                else
                {
                    try
                    {
                        AudioDevices.DropDownItems.Clear();
                        Reintialize(item.Name, EncoderDeviceType.Audio, AudioDevices); //Reload the other devices into the menu
                        current = new ToolStripMenuItem();
                        current.Checked = true;
                        current.Name = item.Name;
                        current.Text = item.Text;
                        AudioDevices.DropDownItems.Insert(i, current);
                    }
                    catch (Exception ex0)
                    {
                        AudioDevices.DropDownItems.Add(current);
                    }
                    devices[1] = item;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passing false leaves a recording that is still running out of the recent queue.
            // Close then raises FormClosed, which calls StopJob again on the same job, with any
            // error swallowed.
            StopJob(false);  //Stop Job before Exiting
            this.Close();
        }

        private void videoDeviceToolStripMenuItem_Click(object sender, EventArgs e)  //Calls Setting for Video Device
        {
            // A failed dialog step, such as no deviceSource, returns false and leaves recording
            // untouched.
            if (VideoSetting())
            {
                // A running recording is finished and queued first, so the click starts a new one.
                StopJob(stop);
                // StopJob has cleared stop, so this click starts a fresh recording through SetUp
                // rather than stopping one.
                StartRecording.PerformClick();// Start Recording automatically After alteration in Video Setting
            }
        }
            /// <summary>
            /// Chooses the Video for Windows dialogs when the selected device name ends in "(VFW)"
            /// in any letter case, and the capture-filter dialogs otherwise. Each dialog is shown
            /// only if the source supports it and is owned by the preview panel. An empty slot or
            /// missing source throws and returns false.
            /// </summary>
            private Boolean VideoSetting()  //Displays Video  Device Setting 
            {
            try
            {

                if (devices[0].Name.EndsWith("(VFW)", StringComparison.OrdinalIgnoreCase))  //Check for VFW type Device
                {

                    // Video format dialog
                    if (deviceSource.IsDialogSupported(ConfigurationDialog.VfwFormatDialog))
                    {
                        deviceSource.ShowConfigurationDialog(ConfigurationDialog.VfwFormatDialog, new HandleRef(panelVideoPreview, panelVideoPreview.Handle));
                    }

                    // Video source dialog
                    if (deviceSource.IsDialogSupported(ConfigurationDialog.VfwSourceDialog))
                    {
                        deviceSource.ShowConfigurationDialog(ConfigurationDialog.VfwSourceDialog, new HandleRef(panelVideoPreview, panelVideoPreview.Handle));
                    }

                    // Video display dialog
                    if (deviceSource.IsDialogSupported(ConfigurationDialog.VfwDisplayDialog))
                    {
                        deviceSource.ShowConfigurationDialog(ConfigurationDialog.VfwDisplayDialog, new HandleRef(panelVideoPreview, panelVideoPreview.Handle));
                    }

                }
                else
                {
                    // Format dialog
                    if (deviceSource.IsDialogSupported(ConfigurationDialog.VideoCapturePinDialog))
                    {
                        deviceSource.ShowConfigurationDialog(ConfigurationDialog.VideoCapturePinDialog, new HandleRef(panelVideoPreview, panelVideoPreview.Handle));
                    }

                    //Video capture  dialog
                    if (deviceSource.IsDialogSupported(ConfigurationDialog.VideoCaptureDialog))
                    {
                        deviceSource.ShowConfigurationDialog(ConfigurationDialog.VideoCaptureDialog, new HandleRef(panelVideoPreview, panelVideoPreview.Handle));
                    }

                    //Video crossbar dialog
                    if (deviceSource.IsDialogSupported(ConfigurationDialog.VideoCrossbarDialog))
                    {
                        deviceSource.ShowConfigurationDialog(ConfigurationDialog.VideoCrossbarDialog, new HandleRef(panelVideoPreview, panelVideoPreview.Handle));
                    }

                    //Video preview dialog
                    if (deviceSource.IsDialogSupported(ConfigurationDialog.VideoPreviewPinDialog))
                    {
                        deviceSource.ShowConfigurationDialog(ConfigurationDialog.VideoPreviewPinDialog, new HandleRef(panelVideoPreview, panelVideoPreview.Handle));
                    }

                    //Tuner Dialog
                    if (deviceSource.IsDialogSupported(ConfigurationDialog.TVTunerDialog))
                    {
                        deviceSource.ShowConfigurationDialog(ConfigurationDialog.TVTunerDialog, new HandleRef(panelVideoPreview, panelVideoPreview.Handle));
                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private void audioDeviceToolStripMenuItem_Click(object sender, EventArgs e)   //Calls Setting for Audio Device
        {
            if (AudioSetting())
            {
                StopJob(stop);  // Finishes and queues a running recording, as for the video settings
                StartRecording.PerformClick();// Start Recording automatically After alteration in Audio Setting
            }
        }
        /// <summary>
        /// Shows the audio capture and audio format dialogs when supported; any exception, such as
        /// no deviceSource, returns false.
        /// </summary>
        private Boolean AudioSetting()    //Displays Audio  Device Setting 
        {
            try
            {

                //Audio capture dialog
                if (deviceSource.IsDialogSupported(ConfigurationDialog.AudioCaptureDialog))
                {
                    deviceSource.ShowConfigurationDialog(ConfigurationDialog.AudioCaptureDialog, new HandleRef(panelVideoPreview, panelVideoPreview.Handle));
                }

                //Audio format dialog
                if (deviceSource.IsDialogSupported(ConfigurationDialog.AudioCapturePinDialog))
                {
                    deviceSource.ShowConfigurationDialog(ConfigurationDialog.AudioCapturePinDialog, new HandleRef(panelVideoPreview, panelVideoPreview.Handle));
                }

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private void Recorder_FormClosed(object sender, FormClosedEventArgs e)  //Invoked On Form Closed 
        {
            StopJob(false);   // Stop Any Jobs Before Closing
            try
            {
                // Appending keeps entries from earlier sessions; Recorder_Load later skips any
                // that no longer exist.
                StreamWriter sw = File.AppendText("recent.ini");
                while (recentFiles.Count != 0) //Writing all content in recent Queue to recent.ini
                {
                    sw.WriteLine(recentFiles.Dequeue());
                }
                sw.Flush();
                sw.Close();

            }
            catch (Exception sw0)
            {

            }

        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)// To Open a WMV file
        {
            OpenFileDialog o = new OpenFileDialog();
            o.Filter = "WMV Files|*.wmv";
            o.Title = "Open Video File";  // Provides Dialog box To Locate and Open a file
            if (DialogResult.OK == o.ShowDialog())
            {
                Player.Visible = true;
                Player.URL = o.FileName;  // Plays the opened file
            }
        }

        private void pathToolStripMenuItem_Click(object sender, EventArgs e) //Menu to Alter save path
        {
            // Opened modeless and kept on top; the current folder is passed in so it can be shown.
            Form2 f2 = new Form2(path);  //Create Form2 with existing Path as a parameter
            f2.Show();
            f2.Focus();
            f2.TopMost = true;
        }

        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e) // About  Content
        {
            About f1 = new About();
            f1.Show();
        }

        private void clearRecentToolStripMenuItem_Click(object sender, EventArgs e) // Clears all content in the recent.ini File
        {
            // The file is cleared before the menu and queue, so a failed write leaves all three as
            // they were.
            try
            {
                System.IO.File.WriteAllText("recent.ini", string.Empty);   //Clears the recent.ini file
                while (recent.DropDownItems.Count > 1)  // Clear Recent is the first item and stays
                {
                    recent.DropDownItems.RemoveAt(1);
                }
                recentFiles.Clear();  // so this session's recordings are not appended on close
            }
            catch (Exception clearRecentFilesError)
            {

            }
        }

        private void recent_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)  // Playback the recent file
        {
            // Clicking Clear Recent also raises this event, so it is skipped here and handled by
            // its own Click handler.
            if (e.ClickedItem.Text != "Clear Recent")
            {
                Player.Dock = DockStyle.Fill;
                Player.Visible = true;
                Player.URL = e.ClickedItem.Text;
            }
        }


        /// <summary>
        /// KeyPreview is set on the form, so these shortcuts work even while a child control has
        /// focus. F4 triggers Exit whatever modifiers are held.
        /// </summary>
        private void Recorder_KeyDown(object sender, KeyEventArgs e)  //keyboard shortcuts
        {
            if (e.Control && e.KeyCode == (Keys.R))
            {
                StartRecording.PerformClick();
            }
            else if (e.Control && e.KeyCode == (Keys.W))
            {
                StopRecording.PerformClick();
            }
            else if (e.Control && e.KeyCode == (Keys.O))
            {
                Open.PerformClick();
            }
            else
            {
                if (e.KeyCode == (Keys.F4))
                {
                    Exit.PerformClick();
                }
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the File, Devices and About menus and wires their handlers. The player sits
        /// inside the preview panel, docked to fill it and hidden at start. The caption set here
        /// also names the default save folder in Recorder_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Recorder));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Open = new System.Windows.Forms.ToolStripMenuItem();
            this.StartRecording = new System.Windows.Forms.ToolStripMenuItem();
            this.StopRecording = new System.Windows.Forms.ToolStripMenuItem();
            this.recent = new System.Windows.Forms.ToolStripMenuItem();
            this.clearRecentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.devicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VideoDevices = new System.Windows.Forms.ToolStripMenuItem();
            this.AudioDevices = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.videoDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.audioDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.panelVideoPreview = new System.Windows.Forms.Panel();
            this.Player = new AxWMPLib.AxWindowsMediaPlayer();
            this.menuStrip1.SuspendLayout();
            this.panelVideoPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Player)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.devicesToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(775, 24);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Open,
            this.StartRecording,
            this.StopRecording,
            this.recent,
            this.Exit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // Open
            // 
            this.Open.Image = ((System.Drawing.Image)(resources.GetObject("Open.Image")));
            this.Open.Name = "Open";
            this.Open.Size = new System.Drawing.Size(214, 22);
            this.Open.Text = "Open                         Ctrl+O";
            this.Open.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // StartRecording
            // 
            this.StartRecording.Image = ((System.Drawing.Image)(resources.GetObject("StartRecording.Image")));
            this.StartRecording.Name = "StartRecording";
            this.StartRecording.Size = new System.Drawing.Size(214, 22);
            this.StartRecording.Text = "Start Recording       Ctrl+ R";
            this.StartRecording.Click += new System.EventHandler(this.StartRecording_Click);
            // 
            // StopRecording
            // 
            this.StopRecording.Image = ((System.Drawing.Image)(resources.GetObject("StopRecording.Image")));
            this.StopRecording.Name = "StopRecording";
            this.StopRecording.Size = new System.Drawing.Size(214, 22);
            this.StopRecording.Text = "Stop Recording       Ctrl+W";
            this.StopRecording.Click += new System.EventHandler(this.StopRecording_Click);
            // 
            // recent
            // 
            this.recent.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearRecentToolStripMenuItem});
            this.recent.Image = ((System.Drawing.Image)(resources.GetObject("recent.Image")));
            this.recent.Name = "recent";
            this.recent.Size = new System.Drawing.Size(214, 22);
            this.recent.Text = "Recent Files";
            this.recent.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.recent_DropDownItemClicked);
            // 
            // clearRecentToolStripMenuItem
            // 
            this.clearRecentToolStripMenuItem.Name = "clearRecentToolStripMenuItem";
            this.clearRecentToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.clearRecentToolStripMenuItem.Text = "Clear Recent";
            this.clearRecentToolStripMenuItem.Click += new System.EventHandler(this.clearRecentToolStripMenuItem_Click);
            // 
            // Exit
            // 
            this.Exit.Image = ((System.Drawing.Image)(resources.GetObject("Exit.Image")));
            this.Exit.Name = "Exit";
            this.Exit.Size = new System.Drawing.Size(214, 22);
            this.Exit.Text = "Exit                             F4";
            this.Exit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // devicesToolStripMenuItem
            // 
            this.devicesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VideoDevices,
            this.AudioDevices,
            this.settingsToolStripMenuItem1});
            this.devicesToolStripMenuItem.Name = "devicesToolStripMenuItem";
            this.devicesToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.devicesToolStripMenuItem.Text = "Devices";
            // 
            // VideoDevices
            // 
            this.VideoDevices.Image = ((System.Drawing.Image)(resources.GetObject("VideoDevices.Image")));
            this.VideoDevices.Name = "VideoDevices";
            this.VideoDevices.Size = new System.Drawing.Size(152, 22);
            this.VideoDevices.Text = "Video";
            this.VideoDevices.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.VideoDevices_DropDownItemClicked);
            // 
            // AudioDevices
            // 
            this.AudioDevices.Image = ((System.Drawing.Image)(resources.GetObject("AudioDevices.Image")));
            this.AudioDevices.Name = "AudioDevices";
            this.AudioDevices.Size = new System.Drawing.Size(152, 22);
            this.AudioDevices.Text = "Audio";
            this.AudioDevices.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.AudioDevices_DropDownItemClicked);
            // 
            // settingsToolStripMenuItem1
            // 
            this.settingsToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.videoDeviceToolStripMenuItem,
            this.audioDeviceToolStripMenuItem,
            this.pathToolStripMenuItem});
            this.settingsToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("settingsToolStripMenuItem1.Image")));
            this.settingsToolStripMenuItem1.Name = "settingsToolStripMenuItem1";
            this.settingsToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.settingsToolStripMenuItem1.Text = "Settings";
            // 
            // videoDeviceToolStripMenuItem
            // 
            this.videoDeviceToolStripMenuItem.Name = "videoDeviceToolStripMenuItem";
            this.videoDeviceToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.videoDeviceToolStripMenuItem.Text = "Video Device";
            this.videoDeviceToolStripMenuItem.Click += new System.EventHandler(this.videoDeviceToolStripMenuItem_Click);
            // 
            // audioDeviceToolStripMenuItem
            // 
            this.audioDeviceToolStripMenuItem.Name = "audioDeviceToolStripMenuItem";
            this.audioDeviceToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.audioDeviceToolStripMenuItem.Text = "Audio Device";
            this.audioDeviceToolStripMenuItem.Click += new System.EventHandler(this.audioDeviceToolStripMenuItem_Click);
            // 
            // pathToolStripMenuItem
            // 
            this.pathToolStripMenuItem.Name = "pathToolStripMenuItem";
            this.pathToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.pathToolStripMenuItem.Text = "Save Path";
            this.pathToolStripMenuItem.Click += new System.EventHandler(this.pathToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem1});
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.aboutToolStripMenuItem.Text = "About";
            // 
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("aboutToolStripMenuItem1.Image")));
            this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.aboutToolStripMenuItem1.Text = "About";
            this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem1_Click);
            // 
            // panelVideoPreview
            // 
            this.panelVideoPreview.BackColor = System.Drawing.Color.Beige;
            this.panelVideoPreview.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelVideoPreview.BackgroundImage")));
            this.panelVideoPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelVideoPreview.Controls.Add(this.Player);
            this.panelVideoPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelVideoPreview.Location = new System.Drawing.Point(0, 24);
            this.panelVideoPreview.Name = "panelVideoPreview";
            this.panelVideoPreview.Size = new System.Drawing.Size(775, 402);
            this.panelVideoPreview.TabIndex = 5;
            // 
            // Player
            // 
            this.Player.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Player.Enabled = true;
            this.Player.Location = new System.Drawing.Point(0, 0);
            this.Player.Name = "Player";
            this.Player.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("Player.OcxState")));
            this.Player.Size = new System.Drawing.Size(775, 402);
            this.Player.TabIndex = 0;
            this.Player.Visible = false;
            // 
            // Recorder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(775, 426);
            this.Controls.Add(this.panelVideoPreview);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Recorder";
            this.Text = "Simple Recorder";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Recorder_FormClosed);
            this.Load += new System.EventHandler(this.Recorder_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Recorder_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panelVideoPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Player)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
