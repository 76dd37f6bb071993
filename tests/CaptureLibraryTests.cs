using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using VidGrab;
using Xunit;

/// <summary>
/// The capture library (002) over the capture SDK stand-in, used as the booth's forms use
/// VidGrab.VideoGrabber: the device is chosen by name from the lists, then the preview is started.
/// </summary>
public class CaptureLibraryTests
{
    [Fact]
    public void PreviewOfTheChosenDeviceDeliversFramesOfTheSetSize()
    {
        using (var grabber = new VideoGrabber())
        {
            var received = new ManualResetEventSlim();
            TFrameBitmapInfo frame = default(TFrameBitmapInfo);
            grabber.OnFrameBitmap += (sender, e) =>
            {
                if (received.IsSet) return;
                frame = (TFrameBitmapInfo)Marshal.PtrToStructure(e.bitmapInfo, typeof(TFrameBitmapInfo));
                received.Set();
            };
            grabber.VideoDevice = grabber.FindIndexInListByName(grabber.VideoDevices, "stand-in video input", false, true);
            grabber.VideoSize = grabber.FindIndexInListByName(grabber.VideoSizes, "1280x720", false, true);
            grabber.FrameGrabberRGBFormat = TFrameGrabberRGBFormat.fgf_RGB24;

            Assert.True(grabber.StartPreview());
            Assert.True(received.Wait(TimeSpan.FromSeconds(10)));
            grabber.Stop();

            Assert.Equal(1280, frame.bitmapWidth);
            Assert.Equal(720, frame.bitmapHeight);
            Assert.NotEqual(IntPtr.Zero, frame.bitmapDataPtr);
        }
    }

    [Fact]
    public void PreviewWithNoDeviceChosenFailsAndIsLogged()
    {
        using (var grabber = new VideoGrabber())
        {
            TOnLogEventArgs log = null;
            grabber.OnLog += (sender, e) => log = e;
            // A second handler that comes and goes leaves the first one its messages.
            OnLogEventHandler passing = (sender, e) => { };
            grabber.OnLog += passing;
            grabber.OnLog -= passing;
            grabber.VideoDevice = grabber.FindIndexInListByName(grabber.VideoDevices, "A camera that is not plugged in", false, true);

            Assert.False(grabber.StartPreview());
            Assert.NotNull(log);
            Assert.Equal(TLogType.e_failed_to_start_preview, log.logType);
            Assert.Equal("lsError", log.severity);
        }
    }

    [Fact]
    public void RecordingOfTheChosenDeviceIsWrittenToTheStoragePathAndPlaysBack()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        try
        {
            string clip = Path.Combine(folder, "clip.avi");
            using (var grabber = new VideoGrabber())
            {
                var completed = new ManualResetEventSlim();
                grabber.OnRecordingCompleted += (sender, e) => completed.Set();
                grabber.VideoDevice = grabber.FindIndexInListByName(grabber.VideoDevices, "stand-in video input", false, true);
                grabber.VideoSize = grabber.FindIndexInListByName(grabber.VideoSizes, "640x480", false, true);
                grabber.RecordingMethod = TRecordingMethod.rm_AVI;
                grabber.RecordingFileName = "clip.avi";
                grabber.StoragePath = folder;

                Assert.True(grabber.StartRecording());
                Thread.Sleep(500);
                Assert.True(grabber.StopRecording());
                Assert.True(completed.Wait(TimeSpan.FromSeconds(10)));
            }
            Assert.True(new FileInfo(clip).Length > 0);

            using (var player = new VideoGrabber())
            {
                player.PlayerFileName = clip;
                Assert.True(player.OpenPlayer());
                Assert.True(player.PlayerDuration > 0);
                player.ClosePlayer();
            }
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
