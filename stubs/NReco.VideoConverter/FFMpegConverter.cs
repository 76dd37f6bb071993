// Stand-in for NReco.VideoConverter (not served by any package registry here). A small working
// replacement written from the project's calls (VideoConverter2.cs): it builds ffmpeg's argument list
// from the settings and hands the work on to the ffmpeg program (Debian's package on Linux).
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace NReco.VideoConverter
{
    /// <summary>One input file and the ffmpeg options that go before its -i.</summary>
    public class FFMpegInput
    {
        internal readonly string Input;
        internal string Format;

        public FFMpegInput(string input)
        {
            Input = input;
        }

        public string CustomInputArgs { get; set; }
    }

    /// <summary>Options for the output file.</summary>
    public class OutputSettings
    {
        internal string VideoFrameSize;

        public string AudioCodec { get; set; }
        public string VideoCodec { get; set; }
        public string CustomOutputArgs { get; set; }
        public int? VideoFrameRate { get; set; }

        public void SetVideoFrameSize(int width, int height)
        {
            VideoFrameSize = width.ToString(CultureInfo.InvariantCulture) + "x" + height.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Output options plus the options for the single input.</summary>
    public class ConvertSettings : OutputSettings
    {
        public string CustomInputArgs { get; set; }
    }

    public class ConvertProgressEventArgs : EventArgs
    {
        public ConvertProgressEventArgs(TimeSpan processed, TimeSpan totalDuration)
        {
            Processed = processed;
            TotalDuration = totalDuration;
        }

        public TimeSpan Processed { get; }
        public TimeSpan TotalDuration { get; }
    }

    /// <summary>
    /// Runs ffmpeg once per ConvertMedia call, on the calling thread. Progress comes from ffmpeg's own
    /// output (the input's "Duration:" and each "time=" status line) and is raised on that thread once the
    /// duration is known. A failed or aborted run throws.
    /// </summary>
    public class FFMpegConverter
    {
        private static readonly Regex DurationRx = new Regex(@"Duration:\s*(\d+):(\d\d):(\d\d(?:\.\d+)?)");
        private static readonly Regex TimeRx = new Regex(@"time=\s*(\d+):(\d\d):(\d\d(?:\.\d+)?)");
        private Process running;
        private volatile bool aborted;

        /// <summary>Folder holding the ffmpeg program; when it is not there, ffmpeg is looked up on PATH.</summary>
        public string FFMpegToolPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        public ProcessPriorityClass FFMpegProcessPriority { get; set; } = ProcessPriorityClass.Normal;

        public event EventHandler<ConvertProgressEventArgs> ConvertProgress;

        public void ConvertMedia(string inputFile, string inputFormat, string outputFile, string outputFormat, ConvertSettings settings)
        {
            FFMpegInput input = new FFMpegInput(inputFile) { Format = inputFormat, CustomInputArgs = settings?.CustomInputArgs };
            ConvertMedia(new[] { input }, outputFile, outputFormat, settings);
        }

        public void ConvertMedia(FFMpegInput[] inputs, string output, string outputFormat, OutputSettings outputSettings)
        {
            Run(BuildArguments(inputs, output, outputFormat, outputSettings));
        }

        /// <summary>Ends the running conversion; the ConvertMedia call that started it then throws.</summary>
        public void Abort()
        {
            aborted = true;
            Process p = running;
            try
            {
                if (p != null && !p.HasExited) p.Kill();
            }
            catch (InvalidOperationException)
            {
                // It ended by itself meanwhile.
            }
        }

        private static string BuildArguments(FFMpegInput[] inputs, string output, string outputFormat, OutputSettings s)
        {
            StringBuilder a = new StringBuilder("-y -nostdin");
            foreach (FFMpegInput input in inputs)
            {
                Add(a, input.CustomInputArgs);
                if (!string.IsNullOrEmpty(input.Format)) Add(a, "-f " + input.Format);
                Add(a, "-i " + Quote(input.Input));
            }
            if (s != null)
            {
                if (!string.IsNullOrEmpty(s.AudioCodec)) Add(a, "-acodec " + s.AudioCodec);
                if (!string.IsNullOrEmpty(s.VideoCodec)) Add(a, "-vcodec " + s.VideoCodec);
                if (s.VideoFrameSize != null) Add(a, "-s " + s.VideoFrameSize);
                if (s.VideoFrameRate.HasValue) Add(a, "-r " + s.VideoFrameRate.Value.ToString(CultureInfo.InvariantCulture));
                Add(a, s.CustomOutputArgs);
            }
            if (!string.IsNullOrEmpty(outputFormat)) Add(a, "-f " + outputFormat);
            Add(a, Quote(output));
            return a.ToString();
        }

        private static void Add(StringBuilder a, string part)
        {
            if (!string.IsNullOrWhiteSpace(part)) a.Append(' ').Append(part.Trim());
        }

        private static string Quote(string path) => "\"" + path + "\"";

        private string FindFFMpeg()
        {
            string[] names = Path.DirectorySeparatorChar == '\\' ? new[] { "ffmpeg.exe" } : new[] { "ffmpeg", "ffmpeg.exe" };
            foreach (string name in names)
            {
                if (!string.IsNullOrEmpty(FFMpegToolPath) && File.Exists(Path.Combine(FFMpegToolPath, name)))
                    return Path.Combine(FFMpegToolPath, name);
                foreach (string dir in (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator))
                    if (dir.Length > 0 && File.Exists(Path.Combine(dir, name)))
                        return Path.Combine(dir, name);
            }
            throw new FileNotFoundException("ffmpeg was not found in " + FFMpegToolPath + " nor on PATH.");
        }

        private void Run(string arguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo(FindFFMpeg(), arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true
            };
            aborted = false;
            string lastLine = string.Empty;
            using (Process p = Process.Start(psi))
            {
                running = p;
                try
                {
                    try
                    {
                        p.PriorityClass = FFMpegProcessPriority;
                    }
                    catch (InvalidOperationException)
                    {
                        // Already ended.
                    }
                    catch (Win32Exception)
                    {
                        // Priority not allowed here; it runs at the normal one.
                    }
                    TimeSpan total = TimeSpan.Zero;
                    StringBuilder line = new StringBuilder();
                    int c;
                    // ffmpeg ends its status lines with '\r', other lines with '\n'.
                    while ((c = p.StandardError.Read()) >= 0)
                    {
                        if (c != '\r' && c != '\n')
                        {
                            line.Append((char)c);
                            continue;
                        }
                        if (line.Length == 0) continue;
                        lastLine = line.ToString();
                        line.Clear();
                        Match m;
                        if (total == TimeSpan.Zero && (m = DurationRx.Match(lastLine)).Success)
                            total = ToTime(m);
                        else if (total > TimeSpan.Zero && (m = TimeRx.Match(lastLine)).Success)
                            ConvertProgress?.Invoke(this, new ConvertProgressEventArgs(ToTime(m), total));
                    }
                    p.WaitForExit();
                }
                finally
                {
                    running = null;
                    if (!p.HasExited) p.Kill();
                }
                if (aborted) throw new OperationCanceledException("The conversion was aborted.");
                if (p.ExitCode != 0) throw new InvalidOperationException("ffmpeg failed (exit code " + p.ExitCode + "): " + lastLine);
            }
        }

        private static TimeSpan ToTime(Match m)
        {
            return TimeSpan.FromHours(int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture))
                + TimeSpan.FromMinutes(int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture))
                + TimeSpan.FromSeconds(double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture));
        }
    }
}
