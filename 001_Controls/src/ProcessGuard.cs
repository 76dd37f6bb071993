/*
 * Finds, starts or kills a process by matching each running process name against one StringTable
 * entry. StartProcessIfAbsent returns false when a match exists; otherwise it launches a program
 * under AppConfig.aws and returns true.
 */
using System.Diagnostics;

public static class ProcessGuard
{
	public static bool AutoStartEnabled = false;
	public static bool SilentMode = false;

	public static bool IsProcessRunning()
	{
		foreach (Process process in Process.GetProcesses())
		{
			if (process.ProcessName == StringTable.Get(-2080645049))
			{
				return true;
			}
		}
		return false;
	}

	public static bool StartProcessIfAbsent()
	{
		if (IsProcessRunning())
		{
			return false;
		}
		Process.Start(AppConfig.aws + StringTable.Get(-2080645066), AppConfig.ProgramName + StringTable.Get(-2080723596) + SilentMode.ToString());
		return true;
	}

	public static void KillProcess()
	{
		foreach (Process process in Process.GetProcesses())
		{
			if (process.ProcessName == StringTable.Get(-2080645049))
			{
				process.Kill();
				// Only the first match is killed.
				return;
			}
		}
	}
}
