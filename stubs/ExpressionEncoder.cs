// Stand-in for Microsoft Expression Encoder's live encoding: its capture devices and their
// driver's configuration dialogs, the live job, and the preview. The devices are plain stand-ins
// and the preview only holds its window; the encoding is handed to ffmpeg, which records a test
// picture (the stand-in camera) and a tone (the stand-in microphone) into a WMV file.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Expression.Encoder.Devices;

namespace Microsoft.Expression.Encoder
{
    public enum ConfigurationDialog
    {
        VfwFormatDialog,
        VfwSourceDialog,
        VfwDisplayDialog,
        VideoCapturePinDialog,
        VideoCaptureDialog,
        VideoCrossbarDialog,
        VideoPreviewPinDialog,
        TVTunerDialog,
        AudioCaptureDialog,
        AudioCapturePinDialog
    }

    public class SourceProperties
    {
        public Size Size { get; internal set; }
    }

    public class PreviewWindow
    {
        private HandleRef window;

        public PreviewWindow(HandleRef window)
        {
            this.window = window;
        }
    }

    public class OutputFormat
    {
        public VideoProfile VideoProfile { get; } = new VideoProfile();
    }

    public class VideoProfile
    {
        public Size Size { get; set; }
    }
}

namespace Microsoft.Expression.Encoder.Devices
{
    public enum EncoderDeviceType
    {
        Video,
        Audio
    }

    public class EncoderDevice
    {
        public string Name { get; internal set; }
        internal Size FrameSize;
        internal int Frequency;
    }

    public static class EncoderDevices
    {
        public static List<EncoderDevice> FindDevices(EncoderDeviceType type)
        {
            if (type == EncoderDeviceType.Video)
            {
                return new List<EncoderDevice> {
                    new EncoderDevice { Name = "Stand-in Camera", FrameSize = new Size(640, 480) },
                    new EncoderDevice { Name = "Stand-in Camera (VFW)", FrameSize = new Size(320, 240) } };
            }
            return new List<EncoderDevice> {
                new EncoderDevice { Name = "Stand-in Microphone", Frequency = 440 },
                new EncoderDevice { Name = "Stand-in Line In", Frequency = 880 } };
        }
    }
}

namespace Microsoft.Expression.Encoder.Live
{
    public class FileArchivePublishFormat
    {
        public string OutputFileName { get; set; }
    }

    public class LiveDeviceSource : IDisposable
    {
        internal EncoderDevice Video;
        internal EncoderDevice Audio;

        public PreviewWindow PreviewWindow { get; set; }

        // Each stand-in device has a single format, which is then the best one.
        public void PickBestVideoFormat(Size size, double frameRate) { }

        public SourceProperties SourcePropertiesSnapshot()
        {
            return new SourceProperties { Size = Video.FrameSize };
        }

        // The driver of a VfW camera has the VfW dialogs, any other camera the capture ones, and
        // the microphone the audio ones.
        public bool IsDialogSupported(ConfigurationDialog dialog)
        {
            if (dialog >= ConfigurationDialog.AudioCaptureDialog)
            {
                return Audio != null;
            }
            return (dialog <= ConfigurationDialog.VfwDisplayDialog) == Video.Name.EndsWith("(VFW)", StringComparison.OrdinalIgnoreCase);
        }

        public void ShowConfigurationDialog(ConfigurationDialog dialog, HandleRef parent)
        {
            EncoderDevice device = dialog >= ConfigurationDialog.AudioCaptureDialog ? Audio : Video;
            MessageBox.Show((IWin32Window)parent.Wrapper, device.Name + ": " + dialog, "Device Settings");
        }

        public void Dispose()
        {
            PreviewWindow = null;
        }
    }

    public class LiveJob : IDisposable
    {
        private LiveDeviceSource source;
        private List<Process> encoders = new List<Process>();

        public OutputFormat OutputFormat { get; } = new OutputFormat();

        public List<FileArchivePublishFormat> PublishFormats { get; } = new List<FileArchivePublishFormat>();

        public LiveDeviceSource AddDeviceSource(EncoderDevice video, EncoderDevice audio)
        {
            return new LiveDeviceSource { Video = video, Audio = audio };
        }

        public void RemoveDeviceSource(LiveDeviceSource deviceSource)
        {
            if (source == deviceSource)
            {
                source = null;
            }
        }

        public void ActivateSource(LiveDeviceSource deviceSource)
        {
            source = deviceSource;
        }

        // One ffmpeg a file, recording in real time from the active source until StopEncoding. The
        // file is made first, so a folder that can't be written to throws here, as the encoder does.
        public void StartEncoding()
        {
            Size size = OutputFormat.VideoProfile.Size;
            string tone = source.Audio == null ? "" : "-re -f lavfi -i sine=frequency=" + source.Audio.Frequency + " -c:a wmav2";
            foreach (FileArchivePublishFormat format in PublishFormats)
            {
                File.Create(Path.GetFullPath(format.OutputFileName)).Close();
                ProcessStartInfo info = new ProcessStartInfo("ffmpeg", string.Format(
                    "-v error -re -f lavfi -i testsrc=size={0}x{1}:rate=15 {2} -c:v wmv2 -y \"{3}\"",
                    size.Width, size.Height, tone, Path.GetFullPath(format.OutputFileName)));
                info.UseShellExecute = false;
                info.RedirectStandardInput = true;
                encoders.Add(Process.Start(info));
            }
        }

        public void StopEncoding()
        {
            foreach (Process encoder in encoders)
            {
                encoder.StandardInput.Write("q");
                encoder.StandardInput.Close();
                encoder.WaitForExit();
            }
            encoders.Clear();
        }

        public void Dispose()
        {
            StopEncoding();
        }
    }
}
