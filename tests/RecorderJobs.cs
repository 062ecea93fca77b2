/*
 * Drives the main recorder window end to end. Each test starts a fresh Recorder in a throwaway
 * working directory, clicks its menu items by Name, pumps the message loop while ffmpeg runs, and
 * checks menus, files and ffprobe output. The constructor writes system.ini, pointing at a videos
 * subfolder, before any window reads it. Dispose closes every open form before deleting the
 * directory. Modal dialogs block PerformClick, so Answer closes them from a WinForms timer that
 * ticks inside their own loops. Tests run one at a time because they share the process working
 * directory and Recorder's static path.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RecorderTests
{
    /// <summary>
    /// Each job of the main window, run on the Recorder as Program creates it, shown under Xvfb in a
    /// temporary working directory and driven through its own menu items.
    /// </summary>
    public class RecorderJobs : IDisposable
    {
        /// <summary>
        /// xUnit makes one instance per test, so each test gets its own directory and nothing left
        /// by one reaches the next.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "recorder-" + Guid.NewGuid().ToString("N"));
        private readonly string saveDir;

        public RecorderJobs()
        {
            saveDir = Path.Combine(dir, "videos");
            Directory.CreateDirectory(saveDir);
            // Both system.ini and recent.ini are used by relative name, so the working directory
            // must be set before Start.
            Directory.SetCurrentDirectory(dir);
            // Only the first line is taken as the folder, the same shape Form2's OK writes.
            File.WriteAllText("system.ini", saveDir + "\n");
        }

        public void Dispose()
        {
            // OpenForms is copied first because closing a form removes it from that collection
            // during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Close();
            }
            // Steps out of the directory before deleting it, so later code never runs inside a
            // deleted folder.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(dir, true);
        }

        private static Recorder.Recorder Start()
        {
            Recorder.Recorder recorder = new Recorder.Recorder();
            recorder.Show();
            // Showing raises Load; the 100 ms pump lets it fill the menus before any assertion.
            Pump(100);
            return recorder;
        }

        private static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Handles queued messages and timer ticks for the given time, with 10 ms sleeps
            // between passes; a plain Sleep would leave the form frozen.
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static ToolStripMenuItem Item(Form recorder, string name)
        {
            // Single throws when no item or more than one item has the name, so names must be
            // unique across the whole menu.
            return Items(recorder.MainMenuStrip.Items).Single(i => i.Name == name);
        }

        private static System.Collections.Generic.IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
        {
            // Flattens the menu tree depth-first: each item comes before all of its submenu items,
            // and non-menu items such as separators are skipped.
            return items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(Items(i.DropDownItems)));
        }

        private static string[] Texts(Form recorder, string menu, bool onlyChecked = false)
        {
            // With onlyChecked false every item passes; with true only the checked ones, such as
            // the selected device.
            return Item(recorder, menu).DropDownItems.Cast<ToolStripMenuItem>()
                .Where(i => i.Checked || !onlyChecked).Select(i => i.Text).ToArray();
        }

        private static AxWMPLib.AxWindowsMediaPlayer Player(Form recorder)
        {
            // Searches nested controls too, so the player is found wherever it sits.
            return (AxWMPLib.AxWindowsMediaPlayer)recorder.Controls.Find("Player", true).Single();
        }

        private static string Record(Form recorder)
        {
            Item(recorder, "StartRecording").PerformClick();
            Pump(1500);
            Item(recorder, "StopRecording").PerformClick();
            // Returns what the player was given after stopping, which the tests treat as the new
            // recording's path.
            return Player(recorder).URL;
        }

        private static string Probe(string file)
        {
            // Prints one CSV line per stream, e.g. wmv2,640,480 for the video, so the tests only
            // look for substrings.
            ProcessStartInfo info = new ProcessStartInfo("ffprobe", "-v error -show_entries stream=codec_name,width,height -of csv=p=0 \"" + Path.GetFullPath(file) + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process probe = Process.Start(info))
            {
                // All output is read before WaitForExit, so a full pipe cannot block the child
                // process.
                string streams = probe.StandardOutput.ReadToEnd();
                probe.WaitForExit();
                return streams;
            }
        }

        /// <summary>Runs a job that opens modal windows, answering each from a timer; returns the forms it closed.</summary>
        private static Form[] Answer(Action job, Action<Form> answer)
        {
            var answered = new System.Collections.Generic.List<Form>();
            // A WinForms timer ticks on the UI thread even inside a modal dialog's loop, so it can
            // reach forms opened by the blocked job.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Every open form except the main window is answered on each tick; a form still
                // open on the next tick is added again, so the count equals the number of dialogs
                // only when answer closes them.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !(f is Recorder.Recorder)).ToList())
                {
                    answered.Add(form);
                    answer(form);
                }
            };
            timer.Start();
            // Returns only after every modal form the job opened has been closed.
            job();
            timer.Dispose();
            return answered.ToArray();
        }

        [Fact]
        public void Start_lists_devices_existing_recent_files_and_the_save_folder()
        {
            string old = Path.Combine(dir, "old.wmv");
            File.WriteAllText(old, "");
            // The missing file comes first; only the existing one is expected in the menu, after
            // Clear Recent.
            File.WriteAllLines("recent.ini", new[] { Path.Combine(dir, "gone.wmv"), old });

            Recorder.Recorder recorder = Start();

            // Devices appear in the order they are found, and the first of each type starts
            // checked.
            Assert.Equal(new[] { "Stand-in Camera", "Stand-in Camera (VFW)" }, Texts(recorder, "VideoDevices"));
            Assert.Equal(new[] { "Stand-in Camera" }, Texts(recorder, "VideoDevices", true));
            Assert.Equal(new[] { "Stand-in Microphone", "Stand-in Line In" }, Texts(recorder, "AudioDevices"));
            Assert.Equal(new[] { "Stand-in Microphone" }, Texts(recorder, "AudioDevices", true));
            Assert.Equal(new[] { "Clear Recent", old }, Texts(recorder, "recent"));
            Assert.Equal(saveDir, Recorder.Recorder.path);

            // Without system.ini the folder is named after the window under Documents, and made.
            recorder.Close();
            File.Delete("system.ini");
            Start();
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Simple Recorder", Recorder.Recorder.path);
            Assert.True(Directory.Exists(Recorder.Recorder.path));
        }

        [Fact]
        public void Record_writes_a_wmv_named_by_the_24_hour_time_plays_it_and_close_adds_it_to_recent()
        {
            Recorder.Recorder recorder = Start();
            // One second of slack, because the name keeps whole seconds and the truncated stamp
            // can fall before this moment.
            DateTime before = DateTime.Now.AddSeconds(-1);

            string file = Record(recorder);

            string written = Directory.GetFiles(saveDir, "*.wmv").Single();
            Assert.Equal(written, Path.GetFullPath(file));
            // HH reads hours 0 to 23, so a name using a 12-hour clock would fail to parse or fall
            // outside the range.
            DateTime named = DateTime.ParseExact(Path.GetFileName(written), "'video_'yyyyMMdd_HHmmss'.wmv'", CultureInfo.InvariantCulture);
            Assert.InRange(named, before, DateTime.Now);
            string streams = Probe(written);
            // The frame size follows the first camera (640x480), and an audio stream is present.
            Assert.Contains("wmv2,640,480", streams);
            Assert.Contains("wmav2", streams);
            Assert.True(Player(recorder).Visible);
            // Stop is disabled again once recording has ended.
            Assert.False(Item(recorder, "StopRecording").Enabled);

            recorder.Close();
            // No recent.ini existed at start, so after closing it holds just this session's
            // recording.
            Assert.Equal(new[] { file }, File.ReadAllLines("recent.ini"));
        }

        [Fact]
        public void Choosing_another_device_moves_the_check_and_the_next_recording_uses_it()
        {
            Recorder.Recorder recorder = Start();

            // Device items are named after their devices, so these clicks select the second camera
            // and the second audio input.
            Item(recorder, "Stand-in Camera (VFW)").PerformClick();
            Item(recorder, "Stand-in Line In").PerformClick();

            Assert.Equal(new[] { "Stand-in Camera (VFW)" }, Texts(recorder, "VideoDevices", true));
            Assert.Equal(2, Texts(recorder, "VideoDevices").Length);
            Assert.Equal(new[] { "Stand-in Line In" }, Texts(recorder, "AudioDevices", true));
            // The recording follows the chosen camera's 320x240 frame size instead of 640x480.
            Assert.Contains("wmv2,320,240", Probe(Record(recorder)));
        }

        [Fact]
        public void A_chosen_microphone_that_is_no_longer_found_leaves_a_recording_of_the_video_alone()
        {
            Recorder.Recorder recorder = Start();
            // The checked item's name now matches no device that is found, as if the microphone
            // were unplugged.
            Item(recorder, "Stand-in Microphone").Name = "Unplugged Microphone";

            string streams = Probe(Record(recorder));

            Assert.Contains("wmv2,640,480", streams);
            Assert.DoesNotContain("wmav2", streams);
        }

        [Fact]
        public void Device_settings_show_the_dialogs_of_the_source_then_recording_starts()
        {
            Recorder.Recorder recorder = Start();
            ToolStripMenuItem stop = Item(recorder, "StopRecording");

            // A camera that is not VfW supports the five capture, crossbar, pin and tuner dialogs,
            // so five message boxes open and are closed; afterwards a recording is running.
            Assert.Equal(5, Answer(() => Item(recorder, "videoDeviceToolStripMenuItem").PerformClick(), f => f.Close()).Length);
            Assert.True(stop.Enabled);
            stop.PerformClick();
            // An audio input supports exactly the two audio dialogs.
            Assert.Equal(2, Answer(() => Item(recorder, "audioDeviceToolStripMenuItem").PerformClick(), f => f.Close()).Length);
            Assert.True(stop.Enabled);
            stop.PerformClick();

            // A VfW camera's source has the three VfW dialogs.
            Item(recorder, "Stand-in Camera (VFW)").PerformClick();
            Record(recorder);
            // Only the three VfW dialogs apply to the VfW camera.
            Assert.Equal(3, Answer(() => Item(recorder, "videoDeviceToolStripMenuItem").PerformClick(), f => f.Close()).Length);
            Assert.True(stop.Enabled);
        }

        [Fact]
        public void Save_path_moves_the_next_recording_and_the_next_start()
        {
            string other = Path.Combine(dir, "other");
            Recorder.Recorder recorder = Start();

            Item(recorder, "pathToolStripMenuItem").PerformClick();
            // Form2 is shown modelessly, so PerformClick returns with it still open.
            Recorder.Form2 form2 = Application.OpenForms.OfType<Recorder.Form2>().Single();
            Assert.Equal(saveDir, form2.Controls["textBoxPath"].Text);
            form2.Controls["textBoxPath"].Text = other;
            ((Button)form2.Controls["OK"]).PerformClick();

            Assert.Equal(other, File.ReadAllLines("system.ini")[0]);
            // Until the folder is made, starting to record shows an error and records nothing.
            Form[] errors = Answer(() => Item(recorder, "StartRecording").PerformClick(), f => f.Close());
            Assert.Equal("Error", errors.Single().Text);
            // A failed start leaves Stop disabled.
            Assert.False(Item(recorder, "StopRecording").Enabled);
            Directory.CreateDirectory(other);
            Record(recorder);
            Assert.Single(Directory.GetFiles(other, "*.wmv"));
            recorder.Close();
            Start();
            // A fresh start reads the folder back from system.ini.
            Assert.Equal(other, Recorder.Recorder.path);
        }

        [Fact]
        public void Open_plays_the_chosen_wmv()
        {
            string clip = Path.Combine(dir, "clip.wmv");
            // The file only has to exist, because the player control just keeps the URL and shows
            // the file name.
            File.WriteAllText(clip, "");
            Recorder.Recorder recorder = Start();

            // Mono's dialog opens in the folder it was last left in, which an earlier run deleted, so
            // the folder is chosen before the file.
            Answer(() => Item(recorder, "Open").PerformClick(), dialog =>
            {
                foreach (string name in new[] { dir, clip })
                {
                    // The exact ComboBox type with empty text picks the file-name box over the
                    // dialog's other combo boxes.
                    dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = name;
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                }
            });

            Assert.Equal(clip, Player(recorder).URL);
            Assert.True(Player(recorder).Visible);
        }

        [Fact]
        public void Recent_entry_plays_and_clear_recent_empties_the_file_the_menu_and_this_session()
        {
            string old = Path.Combine(dir, "old.wmv");
            File.WriteAllText(old, "");
            File.WriteAllText("recent.ini", old + "\n");
            Recorder.Recorder recorder = Start();
            Record(recorder);

            // Recent entries are matched by their text, which is the full path.
            Item(recorder, "recent").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == old).PerformClick();
            Assert.Equal(old, Player(recorder).URL);

            Item(recorder, "clearRecentToolStripMenuItem").PerformClick();
            // Clearing empties recent.ini at once, and closing afterwards does not add this
            // session's recording back.
            Assert.Equal("", File.ReadAllText("recent.ini"));
            Assert.Equal(new[] { "Clear Recent" }, Texts(recorder, "recent"));
            recorder.Close();
            Assert.Equal("", File.ReadAllText("recent.ini"));
        }

        [Fact]
        public void About_opens_the_about_window()
        {
            Recorder.Recorder recorder = Start();

            Item(recorder, "aboutToolStripMenuItem1").PerformClick();

            Assert.True(Application.OpenForms.OfType<Recorder.About>().Single().Visible);
        }

        [Fact]
        public void Exit_finishes_the_recording_closes_the_window_and_keeps_the_session_in_recent()
        {
            Recorder.Recorder recorder = Start();
            string first = Record(recorder);
            // A second recording is left running when Exit is clicked.
            Item(recorder, "StartRecording").PerformClick();
            Pump(1500);

            Item(recorder, "Exit").PerformClick();

            Assert.True(recorder.IsDisposed);
            // Only the finished first recording is in recent, yet the one stopped by Exit still
            // ends up as a complete file.
            Assert.Equal(new[] { first }, File.ReadAllLines("recent.ini"));
            string second = Directory.GetFiles(saveDir, "*.wmv").Single(f => f != Path.GetFullPath(first));
            Assert.Contains("wmv2,640,480", Probe(second));
        }
    }
}
