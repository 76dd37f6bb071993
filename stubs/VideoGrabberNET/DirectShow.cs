// Stand-in for the native capture SDK that 002_VidGrabNoForm wraps (namespaces VideoGrabberNET.*).
// The real SDK drives capture devices through DirectShow and cannot be had here; this stand-in,
// written from the wrapper's calls, offers one video input and one audio input with fixed names.
using System;
using VideoGrabberNET.Native.DirectShow.FilterIdentifiers;
using VideoGrabberNET.Native.DirectShow.FilterInfo;

namespace VideoGrabberNET.Native.DirectShow.FilterIdentifiers
{
    /// <summary>Device categories of the inputs the stand-in offers.</summary>
    internal enum FilterCategory { VideoInputDevice, AudioInputDevice, VideoCompressor, AudioCompressor }
}

namespace VideoGrabberNET.Native.DirectShow.FilterInfo
{
    /// <summary>One input or compressor: its category, its name and the formats it offers.</summary>
    internal sealed class Filter
    {
        public FilterCategory Category;
        public string Name;
        public string[] Formats = new string[0];
        public string[] Subtypes = new string[0];
    }
}

namespace VideoGrabberNET.Native.DirectShow
{
    /// <summary>The devices of the stand-in system: one camera that draws a test pattern, one microphone.</summary>
    internal static class DeviceList
    {
        public static readonly Filter[] All =
        {
            new Filter { Category = FilterCategory.VideoInputDevice, Name = "Stand-in Video Input",
                Formats = new[] { "320x240", "640x480", "1280x720", "1920x1080" }, Subtypes = new[] { "RGB24", "RGB32" } },
            new Filter { Category = FilterCategory.AudioInputDevice, Name = "Stand-in Audio Input",
                Formats = new[] { "44100 Hz, 16 Bit, Stereo", "48000 Hz, 16 Bit, Stereo" } },
            new Filter { Category = FilterCategory.VideoCompressor, Name = "Uncompressed Video" },
            new Filter { Category = FilterCategory.AudioCompressor, Name = "PCM" },
        };

        /// <summary>The filters of one category, in list order.</summary>
        public static Filter[] Of(FilterCategory category) => Array.FindAll(All, f => f.Category == category);

        /// <summary>The names of the filters of one category.</summary>
        public static string[] Names(FilterCategory category) => Array.ConvertAll(Of(category), f => f.Name);
    }
}
