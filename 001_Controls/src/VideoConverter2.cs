/*
 * Wraps an FFMpegConverter to turn input media into an output file, either on the calling thread
 * or on a BackgroundWorker, and reports percent progress to subscribed handlers. Each Convert
 * method stores the source and destination in fields and adjusts the shared ConvertSettings before
 * RunConversion does the work. OnConvertProgress and OnWorkerCompleted update Progress and call
 * the handler chain. Static helpers find or download the ffmpeg executable and remux a file in
 * place.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using NReco.VideoConverter;
public sealed class VideoConverter2
{
 private BackgroundWorker worker = new BackgroundWorker();
 public bool Succeeded;
 public delegate void ProgressHandler(int percent);
 private ProgressHandler progressHandler;
 public int Progress;
 private FFMpegConverter converter;
 /// <summary>
 /// Reused across calls: each Convert method overwrites only the properties it sets, so values from
 /// an earlier call, such as CustomInputArgs, otherwise stay in effect.
 /// </summary>
 private ConvertSettings settings;
 private string outputFile;
 private string sourceFile;
 private string destinationFile;
 private int frameWidth;
 private int frameHeight;
 public VideoConverter2()
 {
  converter = new FFMpegConverter();
  converter.FFMpegToolPath = AppConfig.azq;
  converter.FFMpegProcessPriority = ProcessPriorityClass.BelowNormal;
  converter.ConvertProgress += OnConvertProgress;
  worker.DoWork += new DoWorkEventHandler(RunConversion);
  worker.RunWorkerCompleted += OnWorkerCompleted;
  settings = new ConvertSettings();
 }

 /// <summary>
 /// Static inputs for RemuxFile, set by ConvertFileWithArgs just before the call.
 /// </summary>
 private static string mediaFilePath = string.Empty;
 private static string extraInputPath = string.Empty;
 public void AddProgressHandler(ProgressHandler handler)
 {
  ProgressHandler current = progressHandler;
  ProgressHandler previous;
  // Lock-free add: if another thread changed the chain between the read and the swap,
  // CompareExchange returns the newer value and the loop retries with it.
  do
  {
   previous = current;
   ProgressHandler combined = (ProgressHandler)Delegate.Combine(previous, handler);
   current = Interlocked.CompareExchange(ref progressHandler, combined, previous);
  } while (current != previous);
 }
 public void RemoveProgressHandler(ProgressHandler handler)
 {
  ProgressHandler current = progressHandler;
  ProgressHandler previous;
  do
  {
   previous = current;
   ProgressHandler remaining = (ProgressHandler)Delegate.Remove(previous, handler);
   current = Interlocked.CompareExchange(ref progressHandler, remaining, previous);
  } while (current != previous);
 }
 public static bool EnsureFfmpegAvailable(int action, bool showfrm)
 {
  string s = string.Empty;
  string s2 = string.Empty;
  string s3 = string.Empty;
  // Action 0 uses one name for both the download and the local file. Otherwise the download name
  // gets a suffix chosen by whether the OS is 64-bit, and the local name has no suffix.
  if (action == 0)
  {
   s = StringTable.Get(-2080641561);
   s2 = s;
   s3 = s;
  }
  else
  {
   s = StringTable.Get(-2080641580);
   s3 = s;
   if (Environment.Is64BitOperatingSystem)
   {
    s2 = s + StringTable.Get(-2080641593);
   }
   else
   {
    s2 = s + StringTable.Get(-2080641616);
   }
  }
  s2 = s2.ToLower() + StringTable.Get(-2080641607);
  s3 = s3.ToLower() + StringTable.Get(-2080641607);
  if (File.Exists(AppConfig.azq + s3))
  {
   return true;
  }
  // Without showfrm a missing executable just yields false. If the user declines the prompt, the
  // site is opened instead; with no network or a failed download the method also returns false.
  if (showfrm)
  {
   if (MessageDialog.Show(LocalizationHelper.GetString(514)))
   {
    if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
    {
     DownloadForm frm = new DownloadForm(string.Empty, AppConfig.atp + s2, s3, true, false, false, false);
     frm.ShowDialog();
     if (frm.Succeeded)
     {
      // The downloaded file is moved from the Downloads folder into the tool directory,
      // overwriting any older copy.
      File.Copy(PathHelper.GetFolder(PathLocation.Downloads) + StringTable.Get(-2080723137) + s3, AppConfig.azq + s3, true);
      File.Delete(PathHelper.GetFolder(PathLocation.Downloads) + StringTable.Get(-2080723137) + s3);
      MessageDialog.Show(LocalizationHelper.GetString(515), false, false);
      return true;
     }
    }
   }
   else
   {
    AppConfig.OpenWebsite(s);
   }
  }
  return false;
 }
 public void Cancel()
 {
  converter.Abort();
 }
 private static void RemuxFile(object sender, DoWorkEventArgs e)
 {
  // Output goes to a temporary file with the same extension, which then replaces the original
  // while the input is no longer being read. The same file is given as two inputs, and the first
  // carries custom args naming extraInputPath.
  string path = AppConfig.NewTempPath() + Path.GetExtension(mediaFilePath);
  FFMpegConverter fFMpegConverter = new FFMpegConverter();
  fFMpegConverter.FFMpegToolPath = AppConfig.azq;
  fFMpegConverter.ConvertMedia(new[]
  {
   new FFMpegInput(mediaFilePath)
   {
    CustomInputArgs = StringTable.Get(-2080641628) + extraInputPath + StringTable.Get(-2080723596)
   },
   new FFMpegInput(mediaFilePath)
  }, path, null, new OutputSettings
  {
   AudioCodec = StringTable.Get(-2080641641),
   VideoCodec = StringTable.Get(-2080641641),
   CustomOutputArgs = StringTable.Get(-2080641662)
  });
  File.Copy(path, mediaFilePath, true);
  File.Delete(path);
 }
 public static void ConvertFileWithArgs(string aviFilePath, string avaFilePath)
 {
  mediaFilePath = aviFilePath;
  extraInputPath = avaFilePath;
  RemuxFile(null, null);
 }
 public void ConvertImageSequence(string inputFile, string avsFilePath, string outputFile, double framesPerSecond, bool convertInBackground, int width, int height)
 {
  sourceFile = inputFile;
  destinationFile = avsFilePath;
  this.outputFile = outputFile;
  frameWidth = width;
  frameHeight = height;
  // Seconds per frame, e.g. 25 fps gives 0.04, formatted with the invariant culture so the decimal
  // separator is always a dot.
  settings.CustomInputArgs = StringTable.Get(-2080641924) + (1.0 / framesPerSecond).ToString(CultureInfo.InvariantCulture);
  // The number spliced in is 51 minus AppConfig.bfx, e.g. bfx 20 gives 31.
  settings.CustomOutputArgs = StringTable.Get(-2080641946) + (51 - AppConfig.bfx).ToString() + StringTable.Get(-2080641981);
  // Size is applied only when both dimensions are positive; otherwise settings keeps whatever size
  // it already holds.
  if (frameWidth > 0 && frameHeight > 0)
  {
   settings.SetVideoFrameSize(frameWidth, frameHeight);
  }
  // The background path returns at once and signals completion through OnWorkerCompleted. The
  // synchronous path never raises it, so Progress is not set to -1 there.
  if (convertInBackground)
  {
   worker.RunWorkerAsync();
  }
  else
  {
   RunConversion(null, null);
  }
 }
 public void ConvertAtFrameRate(string inputFile, string avsFilePath, string outputFile, bool convertInBackground, int width, int height, int frameRate)
 {
  sourceFile = inputFile;
  destinationFile = avsFilePath;
  this.outputFile = outputFile;
  frameWidth = width;
  frameHeight = height;
  if (frameRate > 0)
  {
   settings.VideoFrameRate = frameRate;
  }
  settings.CustomOutputArgs = StringTable.Get(-2080641946) + (51 - AppConfig.bfx).ToString() + StringTable.Get(-2080641981);
  if (frameWidth > 0 && frameHeight > 0)
  {
   settings.SetVideoFrameSize(frameWidth, frameHeight);
  }
  if (convertInBackground)
  {
   worker.RunWorkerAsync();
  }
  else
  {
   RunConversion(null, null);
  }
 }
 public void ConvertWithInputArgs(string inputFile, string avsFilePath, string outputFile, bool convertInBackground)
 {
  sourceFile = inputFile;
  destinationFile = avsFilePath;
  // outputFile is not stored in a field here; it only appears in the input args.
  settings.CustomInputArgs = StringTable.Get(-2080641986) + outputFile;
  settings.CustomOutputArgs = StringTable.Get(-2080642008);
  if (convertInBackground)
  {
   worker.RunWorkerAsync();
  }
  else
  {
   RunConversion(null, null);
  }
 }
 /// <summary>
 /// Succeeded is reset at the start of each run, so it reflects only the latest run.
 /// </summary>
 private void RunConversion(object sender, DoWorkEventArgs e)
 {
  Progress = 0;
  Succeeded = false;
  try
  {
   converter.ConvertMedia(sourceFile, null, destinationFile, null, settings);
   Succeeded = true;
  }
  catch (Exception ex)
  {
   AppConfig.WriteLog(5, 0, ex.Message);
  }
 }
 private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
 {
  // -1 marks that the background run has ended, whether or not it succeeded; Succeeded holds the
  // outcome.
  Progress = -1;
  progressHandler?.Invoke(Progress);
 }
 private void OnConvertProgress(object sender, ConvertProgressEventArgs e)
 {
  // Percent from processed versus total seconds, e.g. 30 of 120 s gives 25; a zero total duration
  // is skipped because the ratio would be non-finite.
  if (e.TotalDuration.TotalSeconds <= 0)
  {
   return;
  }
  Progress = Convert.ToInt32(100.0 * e.Processed.TotalSeconds / e.TotalDuration.TotalSeconds);
  progressHandler?.Invoke(Progress);
 }
}
