/*
 * Runs an external converter executable with arguments built from AppConfig settings and tracks
 * its progress through static state. RunProcess resets the shared fields, deletes any old output,
 * starts the process and begins reading stdout. OnOutputDataReceived prepends each line to the log
 * and updates Percent, and OnProcessExited sets OutputReady when the output file exists. Because
 * all state is static, only one run can be tracked at a time, and callers that don't wait have to
 * poll Percent and OutputReady.
 */
using System;
using System.Diagnostics;
using System.IO;
public static class ProcessRunner
{
	public static int Percent = 0;
	public static bool OutputReady = false;

	private static string outputLog = String.Empty;
	private static string outputPath = String.Empty;

	private static void OnOutputDataReceived(object sender, DataReceivedEventArgs e)
	{
		if (e.Data != null)
			try
			{
				outputLog = e.Data + StringTable.Get(-2080724216) + outputLog;
				// Scans backward from just before the '%' for the separator from the string table
				// and parses the text after it as the percentage. A line without '%' gives -2 and
				// is skipped, and parse failures are swallowed by the empty catch.
				int iDot = e.Data.IndexOf('%') - 1;
				if (iDot > 0)
				{
					string s = AppConfig.Left(e.Data, iDot);
					do
					{
						iDot--;
						if (AppConfig.Mid(s, iDot, 1) == StringTable.Get(-2080723596))
						{
							Percent = Convert.ToInt32(AppConfig.ParseDouble(AppConfig.Right(s, iDot + 1)));
							return;
						}
					}
					while (iDot > 0);
				}
			}
			catch
			{
			}
	}

	private static void OnErrorDataReceived(object sender, DataReceivedEventArgs e)
	{
	}

	private static void OnProcessExited(object sender, EventArgs e)
	{
		OutputReady = File.Exists(outputPath);
	}

	public static void RunProcess(string inputFile, string outputFile, int outputWidth, int outputHeight, int outputFrameRate, bool waitForExit)
	{
		outputLog = String.Empty;
		outputPath = outputFile;
		OutputReady = false;
		// Deleting first means OutputReady can only become true for a file written by this run.
		File.Delete(outputFile);
		ProcessStartInfo s2 = new ProcessStartInfo();
		Process p = new Process();
		p.OutputDataReceived += OnOutputDataReceived;
		p.ErrorDataReceived += OnErrorDataReceived;
		p.Exited += OnProcessExited;
		p.EnableRaisingEvents = true;
		s2.CreateNoWindow = true;
		s2.RedirectStandardOutput = true;
		s2.RedirectStandardInput = true;
		s2.UseShellExecute = false;
		string s3 = String.Empty;
		if (outputFrameRate > 0)
			s3 = StringTable.Get(-2080763075) + outputFrameRate;
		string s4 = StringTable.Get(-2080763096);
		if (AppConfig.asr == 1)
			s4 = StringTable.Get(-2080763117);
		if (AppConfig.asq == StringTable.Get(-2080725951))
			s2.Arguments = StringTable.Get(-2080763105) + inputFile + StringTable.Get(-2080763126) + (51 - AppConfig.bfx) +
				StringTable.Get(-2080762890) + s4 + StringTable.Get(-2080762911) + outputWidth + StringTable.Get(-2080762900) + outputHeight + s3 + StringTable.Get(-2080762921) + outputFile + StringTable.Get(-2080720727);
		else
			s2.Arguments = StringTable.Get(-2080763105) + inputFile + StringTable.Get(-2080762941)
				+ AppConfig.asq +
				StringTable.Get(-2080762960) + outputFile + StringTable.Get(-2080720727);
		s2.FileName = AppConfig.azq + StringTable.Get(-2080762947);
		p.StartInfo = s2;
		p.Start();
		// Output events fire only after this call, so it has to come after Start.
		p.BeginOutputReadLine();
		if (waitForExit)
			p.WaitForExit();
	}
}
