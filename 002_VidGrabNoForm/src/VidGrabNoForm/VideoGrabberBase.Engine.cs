using System;
using System.Runtime.CompilerServices;
using VidGrab;
using VideoGrabberNET.Native;

namespace VidGrabNoForm
{
    public partial class VideoGrabberBase
    {
        /// <summary>
        /// The engine's handle for this grabber.
        /// </summary>
        protected IntPtr m_VideoGrabber;

        public VideoGrabberBase()
        {
            m_VideoGrabber = VideoGrabberEngine.Create();
        }

        /// <summary>
        /// Stops whatever runs and releases the engine's grabber and the callbacks it held.
        /// </summary>
        public void Dispose()
        {
            if (m_VideoGrabber == IntPtr.Zero) return;
            VideoGrabberEngine.Destroy(m_VideoGrabber);
            m_VideoGrabber = IntPtr.Zero;
            FreeCallbackHandles();
        }

        private T GetSetting<T>([CallerMemberName] string name = null)
        {
            object value = VideoGrabberEngine.GetValue(m_VideoGrabber, name);
            if (value is string && typeof(T).IsEnum) return (T)Enum.Parse(typeof(T), (string)value);
            return value == null ? default(T) : (T)value;
        }

        private void SetSetting(object value, [CallerMemberName] string name = null)
        {
            VideoGrabberEngine.SetValue(m_VideoGrabber, name, value);
        }

        // The grabber's settings. Each is kept by the engine under the property's name; the engine
        // reads those that shape what it does (device, size, pixel format, frame rate, cropping,
        // rotation, recording and player file names) when a preview, recording or playback starts.

        public TASFProfileVersion ASFProfileVersion { get => GetSetting<TASFProfileVersion>(); set => SetSetting(value); }
        public int ASFVideoBitRate { get => GetSetting<int>(); set => SetSetting(value); }
        public int AudioCompressor { get => GetSetting<int>(); set => SetSetting(value); }
        public int AudioDevice { get => GetSetting<int>(); set => SetSetting(value); }
        public TAudioFormat AudioFormat { get => GetSetting<TAudioFormat>(); set => SetSetting(value); }
        public int AudioInputLevel { get => GetSetting<int>(); set => SetSetting(value); }
        public bool AudioRecording { get => GetSetting<bool>(); set => SetSetting(value); }
        public int AudioVolume { get => GetSetting<int>(); set => SetSetting(value); }
        public bool AutoStartPlayer { get => GetSetting<bool>(); set => SetSetting(value); }
        public TCompressionMode CompressionMode { get => GetSetting<TCompressionMode>(); set => SetSetting(value); }
        public TCompressionType CompressionType { get => GetSetting<TCompressionType>(); set => SetSetting(value); }
        public bool Cropping_Enabled { get => GetSetting<bool>(); set => SetSetting(value); }
        public int Cropping_Height { get => GetSetting<int>(); set => SetSetting(value); }
        public int Cropping_Width { get => GetSetting<int>(); set => SetSetting(value); }
        public int Cropping_X { get => GetSetting<int>(); set => SetSetting(value); }
        public int Cropping_Y { get => GetSetting<int>(); set => SetSetting(value); }
        public TFrameGrabber FrameGrabber { get => GetSetting<TFrameGrabber>(); set => SetSetting(value); }
        public TFrameGrabberRGBFormat FrameGrabberRGBFormat { get => GetSetting<TFrameGrabberRGBFormat>(); set => SetSetting(value); }
        public double FrameRate { get => GetSetting<double>(); set => SetSetting(value); }
        public string LicenseString { get => GetSetting<string>(); set => SetSetting(value); }
        public long PlayerDuration { get => GetSetting<long>(); set => SetSetting(value); }
        public string PlayerFileName { get => GetSetting<string>(); set => SetSetting(value); }
        public double PlayerSpeedRatio { get => GetSetting<double>(); set => SetSetting(value); }
        public long PlayerTimePosition { get => GetSetting<long>(); set => SetSetting(value); }
        public string RecordingFileName { get => GetSetting<string>(); set => SetSetting(value); }
        public bool RecordingInNativeFormat { get => GetSetting<bool>(); set => SetSetting(value); }
        public TRecordingMethod RecordingMethod { get => GetSetting<TRecordingMethod>(); set => SetSetting(value); }
        public string StoragePath { get => GetSetting<string>(); set => SetSetting(value); }
        public int VideoCompressor { get => GetSetting<int>(); set => SetSetting(value); }
        public int VideoDevice { get => GetSetting<int>(); set => SetSetting(value); }
        public bool VideoProcessing_FlipHorizontal { get => GetSetting<bool>(); set => SetSetting(value); }
        public bool VideoProcessing_FlipVertical { get => GetSetting<bool>(); set => SetSetting(value); }
        public TVideoRotation VideoProcessing_Rotation { get => GetSetting<TVideoRotation>(); set => SetSetting(value); }
        public TVideoRenderer VideoRenderer { get => GetSetting<TVideoRenderer>(); set => SetSetting(value); }
        public int VideoSize { get => GetSetting<int>(); set => SetSetting(value); }
        public int VideoSubtype { get => GetSetting<int>(); set => SetSetting(value); }

        // The lists (one entry a line) of the devices present and of the chosen devices' formats.
        public string VideoDevices => GetSetting<string>();
        public string AudioDevices => GetSetting<string>();
        public string VideoSizes => GetSetting<string>();
        public string VideoSubtypes => GetSetting<string>();
        public string AudioFormats => GetSetting<string>();
        public string VideoCompressors => GetSetting<string>();
        public string AudioCompressors => GetSetting<string>();
        public int VideoDevicesCount => GetSetting<int>();

        /// <summary>
        /// The engine's state: stopped, previewing, recording or playing.
        /// </summary>
        public TCurrentState CurrentState => GetSetting<TCurrentState>();

        /// <summary>
        /// The index of name in list (one entry a line), or -1. With subString a name that contains the text matches;
        /// with ignoreCase the case of letters does not count.
        /// </summary>
        public int FindIndexInListByName(string list, string name, bool subString, bool ignoreCase)
        {
            return VideoGrabberEngine.FindIndexInListByName(list, name, subString, ignoreCase);
        }

        /// <summary>
        /// The index of the named audio compressor in AudioCompressors, or -1.
        /// </summary>
        public int AudioCompressorIndex(string name) => FindIndexInListByName(AudioCompressors, name, false, true);

        /// <summary>
        /// Starts the preview of the chosen video device; false (and OnLog) when it cannot start.
        /// </summary>
        public bool StartPreview() => VideoGrabberEngine.StartPreview(m_VideoGrabber);

        /// <summary>
        /// Starts recording to RecordingFileName (in StoragePath); false (and OnLog) when it cannot start.
        /// </summary>
        public bool StartRecording() => VideoGrabberEngine.StartRecording(m_VideoGrabber);

        /// <summary>
        /// Stops the recording; OnRecordingCompleted follows.
        /// </summary>
        public bool StopRecording() => VideoGrabberEngine.StopRecording(m_VideoGrabber);

        /// <summary>
        /// Stops the preview or recording.
        /// </summary>
        public void Stop() => VideoGrabberEngine.Stop(m_VideoGrabber);

        /// <summary>
        /// Writes the current frame to a file of the kind dest names, before returning.
        /// </summary>
        public bool CaptureFrameSyncTo(TFrameCaptureDest dest, string fileName)
        {
            return VideoGrabberEngine.CaptureFrameTo(m_VideoGrabber, dest.ToString(), fileName);
        }

        /// <summary>
        /// Opens PlayerFileName; it starts playing at once when AutoStartPlayer is set.
        /// </summary>
        public bool OpenPlayer() => VideoGrabberEngine.OpenPlayer(m_VideoGrabber);
        public bool RunPlayer() => VideoGrabberEngine.RunPlayer(m_VideoGrabber);
        public bool PausePlayer() => VideoGrabberEngine.PausePlayer(m_VideoGrabber);
        public bool StopPlayer() => VideoGrabberEngine.StopPlayer(m_VideoGrabber);
        public bool ClosePlayer() => VideoGrabberEngine.ClosePlayer(m_VideoGrabber);

        /// <summary>
        /// Sets a camera control of the device: to auto, to its default, or to value.
        /// </summary>
        public bool SetCameraControl(TCameraControl control, bool setAuto, bool setDefault, int value)
        {
            return VideoGrabberEngine.SetDeviceSetting(m_VideoGrabber, control.ToString(), setAuto, setDefault, value);
        }

        /// <summary>
        /// Sets a video quality setting of the device: to auto, to its default, or to value.
        /// </summary>
        public bool SetVideoQuality(TVideoQuality quality, bool setAuto, bool setDefault, int value)
        {
            return VideoGrabberEngine.SetDeviceSetting(m_VideoGrabber, quality.ToString(), setAuto, setDefault, value);
        }

        public void SetQuickDeviceInitialization(bool value) => VideoGrabberEngine.SetValue(m_VideoGrabber, "QuickDeviceInitialization", value);

        /// <summary>
        /// Switches a video control of the device (such as its own flips) on or off.
        /// </summary>
        public bool SetVideoControlMode2(TVideoControl control, bool value)
        {
            VideoGrabberEngine.SetValue(m_VideoGrabber, control.ToString(), value);
            return true;
        }

        /// <summary>
        /// Shows or hides the image overlay of the given index.
        /// </summary>
        public void SetImageOverlay_Enabled(int index, bool value) => VideoGrabberEngine.SetValue(m_VideoGrabber, "ImageOverlay_Enabled." + index, value);
    }

    /// <summary>
    /// The capture grabber without a form: settings, devices, preview, recording, frame capture and
    /// player of VideoGrabberBase.
    /// </summary>
    public class VideoGrabber : VideoGrabberBase
    {
    }
}
