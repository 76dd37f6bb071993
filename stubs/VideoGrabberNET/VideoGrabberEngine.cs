// Stand-in for the native capture SDK that 002_VidGrabNoForm wraps (namespaces VideoGrabberNET.*).
// The real SDK is a native library that drives capture devices and cannot be had here. This
// stand-in, written from the wrapper's calls, keeps each grabber's settings by name, lists one video
// input and one audio input, and while a preview or recording runs it draws a test pattern at the
// set size and hands every frame to the frame callbacks. A snapshot writes the current frame to a
// picture file, a recording writes its frames to the named file (uncompressed AVI) and raises the
// recording callbacks, and the player opens such a file and reports its duration and position.
// Failures are reported through the OnLog callback, as the SDK does.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using VideoGrabberNET.Multipurpose;
using VideoGrabberNET.Native.DirectShow;
using VideoGrabberNET.Native.DirectShow.FilterIdentifiers;
using VideoGrabberNET.Native.DirectShow.FilterInfo;
using VideoGrabberNET.Snapshot;

namespace VideoGrabberNET.Native
{
    /// <summary>
    /// The SDK's entry points. Every call takes the handle that Create returned. Enum-valued settings
    /// are read by their member names; callbacks get the handle twice (object, sender) and then
    /// their own arguments, an enum argument given by its member name.
    /// </summary>
    public static class VideoGrabberEngine
    {
        private static readonly Dictionary<IntPtr, Grabber> grabbers = new Dictionary<IntPtr, Grabber>();
        private static int lastHandle;

        public static IntPtr Create()
        {
            var handle = new IntPtr(Interlocked.Increment(ref lastHandle));
            lock (grabbers) grabbers[handle] = new Grabber(handle);
            return handle;
        }

        public static void Destroy(IntPtr vg)
        {
            Grabber g;
            lock (grabbers) { if (!grabbers.TryGetValue(vg, out g)) return; grabbers.Remove(vg); }
            g.Close();
        }

        /// <summary>Sets (or, with null, clears) the callback the engine calls for the named event.</summary>
        public static void SetCallback(IntPtr vg, string name, Delegate callback) => Get(vg)?.SetCallback(name, callback);

        public static void SetValue(IntPtr vg, string name, object value) => Get(vg)?.SetValue(name, value);

        /// <summary>The named setting, list (one entry a line) or state; null for a setting never set.</summary>
        public static object GetValue(IntPtr vg, string name) => Get(vg)?.GetValue(name);

        /// <summary>The index of name in list (one entry a line), -1 when absent; compares whole names unless subString.</summary>
        public static int FindIndexInListByName(string list, string name, bool subString, bool ignoreCase)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            string[] entries = (list ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; name != null && i < entries.Length; i++)
            {
                if (subString ? entries[i].IndexOf(name, comparison) >= 0 : string.Equals(entries[i], name, comparison)) return i;
            }
            return -1;
        }

        public static bool StartPreview(IntPtr vg) => Get(vg)?.StartCapture(false) ?? false;
        public static bool StartRecording(IntPtr vg) => Get(vg)?.StartCapture(true) ?? false;
        public static bool StopRecording(IntPtr vg) => Get(vg)?.StopRecording() ?? false;
        public static void Stop(IntPtr vg) => Get(vg)?.Stop();

        /// <summary>Writes the current frame to fileName; destination fc_BmpFile or fc_JpegFile.</summary>
        public static bool CaptureFrameTo(IntPtr vg, string destination, string fileName) => Get(vg)?.CaptureFrameTo(destination, fileName) ?? false;

        public static bool OpenPlayer(IntPtr vg) => Get(vg)?.OpenPlayer() ?? false;
        public static bool RunPlayer(IntPtr vg) => Get(vg)?.RunPlayer() ?? false;
        public static bool PausePlayer(IntPtr vg) => Get(vg)?.StopPlayer(false) ?? false;
        public static bool StopPlayer(IntPtr vg) => Get(vg)?.StopPlayer(true) ?? false;
        public static bool ClosePlayer(IntPtr vg) => Get(vg)?.ClosePlayer() ?? false;

        /// <summary>The range of a camera control or video quality setting (cc_… or vq_…); 0..0 when the device has none.</summary>
        public static void GetDeviceSettingRange(IntPtr vg, string setting, out int min, out int max)
        {
            int[] range;
            Grabber.Ranges.TryGetValue(setting, out range);
            min = range == null ? 0 : range[0];
            max = range == null ? 0 : range[1];
        }

        /// <summary>Sets a camera control or video quality setting: to auto, to its default, or to value kept in range.</summary>
        public static bool SetDeviceSetting(IntPtr vg, string setting, bool auto, bool useDefault, int value)
        {
            int[] range;
            Grabber g = Get(vg);
            if (g == null || !Grabber.Ranges.TryGetValue(setting, out range)) return false;
            g.SetValue(setting + ".Auto", auto);
            g.SetValue(setting, useDefault ? (range[0] + range[1]) / 2 : Math.Max(range[0], Math.Min(range[1], value)));
            return true;
        }

        private static Grabber Get(IntPtr vg)
        {
            lock (grabbers) { Grabber g; return grabbers.TryGetValue(vg, out g) ? g : null; }
        }

        /// <summary>One grabber: its settings, callbacks, current frame and the thread that delivers frames.</summary>
        private sealed class Grabber
        {
            public static readonly Dictionary<string, int[]> Ranges = new Dictionary<string, int[]>
            {
                { "cc_Exposure", new[] { -13, 0 } }, { "vq_Brightness", new[] { -64, 64 } }, { "vq_Contrast", new[] { 0, 100 } },
                { "vq_Hue", new[] { -180, 180 } }, { "vq_Saturation", new[] { 0, 100 } }, { "vq_Gain", new[] { 0, 100 } },
                { "vq_WhiteBalance", new[] { 2800, 6500 } },
            };
            private readonly IntPtr handle;
            private readonly object sync = new object();
            private readonly Dictionary<string, object> values = new Dictionary<string, object>();
            private readonly Dictionary<string, Delegate> callbacks = new Dictionary<string, Delegate>();
            private Thread worker;
            private int generation;
            private string state = "cs_Down";
            private Frame frame;
            private AviWriter writer;
            private string recordingFile;
            private AviReader player;
            private int playerFrame;

            public Grabber(IntPtr handle) { this.handle = handle; }

            public void SetCallback(string name, Delegate callback)
            {
                lock (callbacks) { if (callback == null) callbacks.Remove(name); else callbacks[name] = callback; }
            }

            public void SetValue(string name, object value)
            {
                lock (sync)
                {
                    if (name == "PlayerTimePosition" && player != null)
                        playerFrame = (int)Math.Max(0, Math.Min(player.FrameCount, Convert.ToInt64(value) * player.FrameRate / 1e7));
                    else
                        values[name] = value;
                }
            }

            public object GetValue(string name)
            {
                lock (sync)
                {
                    switch (name)
                    {
                        case "VideoDevices": return Lines(DeviceList.Names(FilterCategory.VideoInputDevice));
                        case "AudioDevices": return Lines(DeviceList.Names(FilterCategory.AudioInputDevice));
                        case "VideoDevicesCount": return DeviceList.Of(FilterCategory.VideoInputDevice).Length;
                        case "AudioDevicesCount": return DeviceList.Of(FilterCategory.AudioInputDevice).Length;
                        case "VideoCompressors": return Lines(DeviceList.Names(FilterCategory.VideoCompressor));
                        case "AudioCompressors": return Lines(DeviceList.Names(FilterCategory.AudioCompressor));
                        case "VideoSizes": return Lines(Chosen(FilterCategory.VideoInputDevice, "VideoDevice")?.Formats);
                        case "VideoSubtypes": return Lines(Chosen(FilterCategory.VideoInputDevice, "VideoDevice")?.Subtypes);
                        case "AudioFormats": return Lines(Chosen(FilterCategory.AudioInputDevice, "AudioDevice")?.Formats);
                        case "CurrentState": return state;
                        case "PlayerDuration": return player == null ? 0L : (long)(player.FrameCount * 1e7 / player.FrameRate);
                        case "PlayerTimePosition": return player == null ? 0L : (long)(playerFrame * 1e7 / player.FrameRate);
                        case "VideoDevice": case "AudioDevice": case "VideoSize": return values.ContainsKey(name) ? values[name] : -1;
                    }
                    object value;
                    return values.TryGetValue(name, out value) ? value : null;
                }
            }

            private static string Lines(string[] entries) => entries == null ? string.Empty : string.Join("\n", entries);

            private Filter Chosen(FilterCategory category, string setting)
            {
                Filter[] devices = DeviceList.Of(category);
                int index = Int(setting, -1);
                return index >= 0 && index < devices.Length ? devices[index] : null;
            }

            private int Int(string name, int fallback) { object v; return values.TryGetValue(name, out v) && v != null ? Convert.ToInt32(v) : fallback; }
            private bool Bool(string name) { object v; return values.TryGetValue(name, out v) && v is bool && (bool)v; }
            private string Text(string name) { object v; return values.TryGetValue(name, out v) && v != null ? v.ToString() : string.Empty; }

            /// <summary>Frames a second: the FrameRate setting, 30 when it is not set.</summary>
            private double FrameRate() { object v; double rate = values.TryGetValue("FrameRate", out v) && v != null ? Convert.ToDouble(v) : 0; return rate > 0 ? rate : 30; }

            /// <summary>A frame of width x height in the frame grabber's pixel format, reusing the current one when it fits.</summary>
            private void PrepareFrame(int width, int height)
            {
                bool rgb32 = Text("FrameGrabberRGBFormat") == "fgf_RGB32";
                if (frame != null && frame.Width == width && frame.Height == height && (frame.BitsPerPixel == 32) == rgb32) return;
                frame?.Dispose();
                frame = new Frame(width, height, rgb32);
            }

            /// <summary>Starts a preview, or a recording to the named file; either draws the test pattern at the set size.</summary>
            public bool StartCapture(bool record)
            {
                string failure = record ? "e_failed_to_start_recording" : "e_failed_to_start_preview";
                Stop();
                lock (sync)
                {
                    Filter device = Chosen(FilterCategory.VideoInputDevice, "VideoDevice");
                    if (device == null) return Log(failure, "lsError", "no video device selected");
                    int index = Int("VideoSize", -1);
                    string[] size = (index >= 0 && index < device.Formats.Length ? device.Formats[index] : "640x480").Split('x');
                    int width = int.Parse(size[0]), height = int.Parse(size[1]);
                    if (Bool("Cropping_Enabled") && Int("Cropping_Width", 0) > 0 && Int("Cropping_Height", 0) > 0)
                    {
                        width = Int("Cropping_Width", 0);
                        height = Int("Cropping_Height", 0);
                    }
                    string rotation = Text("VideoProcessing_Rotation");
                    if (rotation == "rt_90_deg" || rotation == "rt_270_deg") { int w = width; width = height; height = w; }
                    PrepareFrame(width, height);
                    if (record)
                    {
                        string name = Text("RecordingFileName");
                        if (name == string.Empty) return Log(failure, "lsError", "no recording file name");
                        recordingFile = Path.IsPathRooted(name) || Text("StoragePath") == string.Empty ? name : Path.Combine(Text("StoragePath"), name);
                        try
                        {
                            writer = new AviWriter(recordingFile, width, height, frame.BitsPerPixel, FrameRate());
                        }
                        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
                        {
                            return Log(failure, "lsError", e.Message);
                        }
                    }
                    state = record ? "cs_Recording" : "cs_Preview";
                    StartWorker(CaptureLoop);
                }
                if (record) Raise("OnRecordingStarted", recordingFile);
                else Raise("OnPreviewStarted");
                return true;
            }

            public bool StopRecording()
            {
                if (state != "cs_Recording") return false;
                Stop();
                return true;
            }

            /// <summary>Stops the frame thread; a running recording is completed first.</summary>
            public void Stop()
            {
                Thread running;
                AviWriter finished;
                lock (sync)
                {
                    generation++;
                    running = worker;
                    worker = null;
                    finished = writer;
                    writer = null;
                    state = "cs_Down";
                }
                if (running != null && running != Thread.CurrentThread) running.Join();
                if (finished == null) return;
                lock (sync) finished.Dispose();
                Raise("OnRecordingCompleted", recordingFile, true);
            }

            public bool CaptureFrameTo(string destination, string fileName)
            {
                lock (sync)
                {
                    ImageFormat format = destination == "fc_BmpFile" ? ImageFormat.Bmp : destination == "fc_JpegFile" ? ImageFormat.Jpeg : null;
                    if (format == null) return Log("e_failed_to_capture_frame", "lsError", "frame capture to " + destination + " is not supported");
                    if (frame == null) return Log("e_failed_to_capture_frame", "lsError", "no frame yet");
                    try
                    {
                        frame.Save(fileName, format);
                        return true;
                    }
                    catch (Exception e) when (e is System.Runtime.InteropServices.ExternalException || e is IOException || e is ArgumentException || e is UnauthorizedAccessException)
                    {
                        return Log("e_failed_to_capture_frame", "lsError", e.Message);
                    }
                }
            }

            public bool OpenPlayer()
            {
                ClosePlayer();
                lock (sync)
                {
                    string fileName = Text("PlayerFileName");
                    try
                    {
                        player = new AviReader(fileName);
                    }
                    catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
                    {
                        return Log("e_failed_to_open_player", "lsError", fileName + ": " + e.Message);
                    }
                    playerFrame = 0;
                    PrepareFrame(player.Width, player.Height);
                    if (player.FrameCount > 0) player.Read(0, frame);
                }
                Raise("OnPlayerOpened");
                return !Bool("AutoStartPlayer") || RunPlayer();
            }

            public bool RunPlayer()
            {
                Stop();
                lock (sync)
                {
                    if (player == null) return false;
                    if (playerFrame >= player.FrameCount) playerFrame = 0;
                    PrepareFrame(player.Width, player.Height);
                    state = "cs_Playback";
                    StartWorker(PlayLoop);
                }
                return true;
            }

            /// <summary>Pauses (keeping the position) or stops (back to the start) the player.</summary>
            public bool StopPlayer(bool rewind)
            {
                Stop();
                lock (sync)
                {
                    if (player == null) return false;
                    if (rewind) playerFrame = 0;
                    return true;
                }
            }

            public bool ClosePlayer()
            {
                Stop();
                lock (sync)
                {
                    if (player == null) return false;
                    player.Dispose();
                    player = null;
                    return true;
                }
            }

            public void Close()
            {
                ClosePlayer();
                lock (sync) { frame?.Dispose(); frame = null; }
            }

            private void StartWorker(Action<int> loop)
            {
                int run = generation;
                worker = new Thread(() => loop(run)) { IsBackground = true, Name = "capture stand-in" };
                worker.Start();
            }

            private void CaptureLoop(int run)
            {
                var clock = Stopwatch.StartNew();
                double interval = 1000 / FrameRate(), due = 0;
                for (long number = 0; ; number++)
                {
                    lock (sync)
                    {
                        if (run != generation) return;
                        frame.DrawTestPattern(number);
                        DeliverFrame();
                        writer?.Write(frame);
                    }
                    due += interval;
                    Sleep(clock, due);
                }
            }

            private void PlayLoop(int run)
            {
                var clock = Stopwatch.StartNew();
                double interval = 1000 / player.FrameRate, due = 0;
                while (true)
                {
                    lock (sync)
                    {
                        if (run != generation) return;
                        if (playerFrame >= player.FrameCount)
                        {
                            worker = null;
                            state = "cs_Down";
                            break;
                        }
                        player.Read(playerFrame++, frame);
                        DeliverFrame();
                    }
                    due += interval;
                    Sleep(clock, due);
                }
                Raise("OnPlayerEndOfStream");
            }

            private static void Sleep(Stopwatch clock, double dueMs)
            {
                double wait = dueMs - clock.Elapsed.TotalMilliseconds;
                if (wait > 0) Thread.Sleep((int)wait);
            }

            /// <summary>Hands the frame to the frame grabber callback, then to the renderer callback.</summary>
            private void DeliverFrame()
            {
                Raise("OnFrameBitmap", IntPtr.Zero, frame.Info);
                Raise("OnFrameRender", IntPtr.Zero, frame.Info);
            }

            /// <summary>Reports through OnLog; returns false so a failing call can return it.</summary>
            private bool Log(string logType, string severity, string message)
            {
                Raise("OnLog", logType, severity, message);
                return false;
            }

            private void Raise(string name, params object[] args)
            {
                Delegate callback;
                lock (callbacks) callbacks.TryGetValue(name, out callback);
                if (callback == null) return;
                ParameterInfo[] parameters = callback.GetType().GetMethod("Invoke").GetParameters();
                var all = new object[args.Length + 2];
                all[0] = all[1] = handle;
                args.CopyTo(all, 2);
                for (int i = 2; i < all.Length; i++)
                {
                    if (parameters[i].ParameterType.IsEnum && all[i] is string) all[i] = Enum.Parse(parameters[i].ParameterType, (string)all[i]);
                }
                try
                {
                    callback.DynamicInvoke(all);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }
}
