using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VideoGrabberNET.Native;

namespace VidGrab
{
	/// <summary>
	/// The capture control for Windows Forms: the grabber's settings, devices, preview, recording,
	/// frame capture and player, carried out by the native engine that m_VideoGrabber names. The
	/// preview and the player are shown in the control.
	/// </summary>
	public partial class VideoGrabber
	{
		/// <summary>The engine's handle for this grabber.</summary>
		private IntPtr m_VideoGrabber;
		/// <summary>The last frame shown, painted into the control; displayLock guards it.</summary>
		private Bitmap displayFrame;
		private readonly object displayLock = new object();
		private TOnFrameBitmapCb m_OnFrameRenderCb;

		public VideoGrabber()
		{
			m_VideoGrabber = VideoGrabberEngine.Create();
			m_OnFrameRenderCb = OnFrameRenderCb;
			VideoGrabberEngine.SetCallback(m_VideoGrabber, "OnFrameRender", m_OnFrameRenderCb);
		}

		protected override void Dispose(bool disposing)
		{
			if (m_VideoGrabber != IntPtr.Zero)
			{
				VideoGrabberEngine.Destroy(m_VideoGrabber);
				m_VideoGrabber = IntPtr.Zero;
				FreeCallbackHandles();
			}
			if (disposing)
			{
				lock (displayLock) displayFrame?.Dispose();
			}
			base.Dispose(disposing);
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

		/// <summary>The engine's state: stopped, previewing, recording or playing.</summary>
		[Browsable(false)]
		public TCurrentState CurrentState => GetSetting<TCurrentState>();

		/// <summary>
		/// The index of name in list (one entry a line), or -1. With subString a name that contains the text matches;
		/// with ignoreCase the case of letters does not count.
		/// </summary>
		public int FindIndexInListByName(string list, string name, bool subString, bool ignoreCase)
		{
			return VideoGrabberEngine.FindIndexInListByName(list, name, subString, ignoreCase);
		}

		/// <summary>Starts the preview of the chosen video device; false (and OnLog) when it cannot start.</summary>
		public bool StartPreview() => VideoGrabberEngine.StartPreview(m_VideoGrabber);

		/// <summary>Starts recording to RecordingFileName (in StoragePath); false (and OnLog) when it cannot start.</summary>
		public bool StartRecording() => VideoGrabberEngine.StartRecording(m_VideoGrabber);

		/// <summary>Stops the recording; OnRecordingCompleted follows.</summary>
		public bool StopRecording() => VideoGrabberEngine.StopRecording(m_VideoGrabber);

		/// <summary>Stops the preview or recording.</summary>
		public void Stop() => VideoGrabberEngine.Stop(m_VideoGrabber);

		/// <summary>Writes the current frame to a file of the kind dest names, before returning.</summary>
		public bool CaptureFrameSyncTo(TFrameCaptureDest dest, string fileName)
		{
			return VideoGrabberEngine.CaptureFrameTo(m_VideoGrabber, dest.ToString(), fileName);
		}

		/// <summary>Opens PlayerFileName; it starts playing at once when AutoStartPlayer is set.</summary>
		public bool OpenPlayer() => VideoGrabberEngine.OpenPlayer(m_VideoGrabber);
		public bool RunPlayer() => VideoGrabberEngine.RunPlayer(m_VideoGrabber);
		public bool PausePlayer() => VideoGrabberEngine.PausePlayer(m_VideoGrabber);
		public bool StopPlayer() => VideoGrabberEngine.StopPlayer(m_VideoGrabber);
		public bool ClosePlayer() => VideoGrabberEngine.ClosePlayer(m_VideoGrabber);

		/// <summary>Sets a camera control of the device: to auto, to its default, or to value.</summary>
		public bool SetCameraControl(TCameraControl control, bool setAuto, bool setDefault, int value)
		{
			return VideoGrabberEngine.SetDeviceSetting(m_VideoGrabber, control.ToString(), setAuto, setDefault, value);
		}

		/// <summary>Sets a video quality setting of the device: to auto, to its default, or to value.</summary>
		public bool SetVideoQuality(TVideoQuality quality, bool setAuto, bool setDefault, int value)
		{
			return VideoGrabberEngine.SetDeviceSetting(m_VideoGrabber, quality.ToString(), setAuto, setDefault, value);
		}

		public int CameraControlMin(TCameraControl control) => DeviceSettingRange(control.ToString(), false);
		public int CameraControlMax(TCameraControl control) => DeviceSettingRange(control.ToString(), true);
		public int VideoQualityMin(TVideoQuality quality) => DeviceSettingRange(quality.ToString(), false);
		public int VideoQualityMax(TVideoQuality quality) => DeviceSettingRange(quality.ToString(), true);

		private int DeviceSettingRange(string setting, bool max)
		{
			int low, high;
			VideoGrabberEngine.GetDeviceSettingRange(m_VideoGrabber, setting, out low, out high);
			return max ? high : low;
		}

		/// <summary>Sets the aspect ratio of the display (0) or of the dual display (1).</summary>
		public void SetDisplayAspectRatio(int display, TAspectRatio aspectRatio)
		{
			if (display == 0) Display_AspectRatio = aspectRatio;
			else DualDisplay_AspectRatio = aspectRatio;
		}

		public void SetQuickDeviceInitialization(bool value) => QuickDeviceInitialization = value;

		/// <summary>Switches a video control of the device (such as its own flips) on or off.</summary>
		public bool SetVideoControlMode2(TVideoControl control, bool value)
		{
			VideoGrabberEngine.SetValue(m_VideoGrabber, control.ToString(), value);
			return true;
		}

		/// <summary>Keeps a copy of each frame the engine renders and repaints the control with it.</summary>
		private unsafe void OnFrameRenderCb(IntPtr Object, IntPtr Sender, IntPtr FrameInfo, IntPtr BitmapInfo)
		{
			if (!IsHandleCreated) return;
			TFrameBitmapInfo info = (TFrameBitmapInfo)Marshal.PtrToStructure(BitmapInfo, typeof(TFrameBitmapInfo));
			bool rgb32 = FrameGrabberRGBFormat == TFrameGrabberRGBFormat.fgf_RGB32;
			PixelFormat format = rgb32 ? PixelFormat.Format32bppRgb : PixelFormat.Format24bppRgb;
			int rowBytes = info.bitmapWidth * (rgb32 ? 4 : 3), stride = (rowBytes + 3) & ~3;
			var frame = new Bitmap(info.bitmapWidth, info.bitmapHeight, format);
			BitmapData data = frame.LockBits(new Rectangle(0, 0, frame.Width, frame.Height), ImageLockMode.WriteOnly, format);
			for (int y = 0; y < info.bitmapHeight; y++)
				Buffer.MemoryCopy((byte*)info.bitmapDataPtr + y * stride, (byte*)data.Scan0 + y * data.Stride, data.Stride, rowBytes);
			frame.UnlockBits(data);
			lock (displayLock)
			{
				displayFrame?.Dispose();
				displayFrame = frame;
			}
			Notify(() => Invalidate());
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			lock (displayLock)
			{
				if (displayFrame != null) e.Graphics.DrawImage(displayFrame, DisplayArea(displayFrame.Size));
			}
		}

		/// <summary>Where a frame of the given size is drawn: the whole control, or letterboxed for ar_Box.</summary>
		private Rectangle DisplayArea(Size frame)
		{
			Rectangle area = ClientRectangle;
			if (Display_AspectRatio != TAspectRatio.ar_Box || frame.Width == 0 || frame.Height == 0) return area;
			float scale = Math.Min((float)area.Width / frame.Width, (float)area.Height / frame.Height);
			var size = new Size((int)(frame.Width * scale), (int)(frame.Height * scale));
			return new Rectangle((area.Width - size.Width) / 2, (area.Height - size.Height) / 2, size.Width, size.Height);
		}
	}
}
