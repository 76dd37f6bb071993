/*
 * Locks the desktop against task switching. InstallHooks saves the taskbar state, can install a
 * low-level keyboard hook that swallows the Windows keys and Ctrl or Alt with Tab or Escape, and
 * can start a hidden program from the system directory. ReleaseHooks undoes these steps: it
 * restores the saved taskbar state, removes the hook and kills the started process. Between key
 * events, the hook keeps only the two modifier flags.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;

public static partial class InputLockdown
{
  private static bool controlDown = false;
  private static bool altDown = false;
  private static Process helperProcess;
  private static IntPtr hookHandle;
  /// <summary>
  /// Kept in a static field so the delegate given to SetWindowsHookEx is not garbage-collected
  /// while Windows still calls it.
  /// </summary>
  private static HookProc hookProc;
  private static TaskbarState savedTaskbarState;

  [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
  private static extern IntPtr SetWindowsHookEx(int hookId, HookProc callback, IntPtr module, uint threadId);

  [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
  private static extern bool UnhookWindowsHookEx(IntPtr hook);

  [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
  private static extern IntPtr CallNextHookEx(IntPtr hook, int code, IntPtr wParam, IntPtr lParam);

  [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
  private static extern IntPtr GetModuleHandle(string moduleName);

  [DllImport("user32.dll", SetLastError = true)]
  private static extern IntPtr FindWindow(string className, string windowName);

  [DllImport("shell32.dll")]
  public static extern uint SHAppBarMessage(uint message, ref AppBarData data);

  public static void CaptureTaskbarState()
  {
    AppBarData pdata = new AppBarData();
    pdata.CbSize = (uint) Marshal.SizeOf<AppBarData>(pdata);
    pdata.WindowHandle = InputLockdown.FindWindow(StringTable.Get(-2080750018), (string) null);
    // Message 4 is ABM_GETSTATE. The returned flags are kept so ReleaseHooks can put them back.
    InputLockdown.savedTaskbarState = (InputLockdown.TaskbarState) (int) InputLockdown.SHAppBarMessage(4U, ref pdata);
  }

  public static void SetTaskbarState(TaskbarState pvalue)
  {
    AppBarData pdata = new AppBarData();
    pdata.CbSize = (uint) Marshal.SizeOf<AppBarData>(pdata);
    pdata.WindowHandle = InputLockdown.FindWindow(StringTable.Get(-2080750018), (string) null);
    pdata.LParam = (int) pvalue;
    // Message 10 is ABM_SETSTATE, which applies the flags passed in LParam.
    InputLockdown.SHAppBarMessage(10U, ref pdata);
  }

  private static IntPtr KeyboardHookCallback(int code, IntPtr wParam, IntPtr lParam)
  {
    // A negative code is passed on untouched, as the hook contract requires.
    if (code >= 0)
    {
      KeyboardHookStruct hookData = (KeyboardHookStruct) Marshal.PtrToStructure(lParam, typeof (KeyboardHookStruct));
      if (hookData.VirtualKey == Keys.LControlKey)
      {
        // The flags follow KBDLLHOOKSTRUCT: 1 marks an extended key (right Ctrl and right Alt), 32
        // marks Alt held down, and 128 marks a key release. Any other flag value leaves the
        // modifier state unchanged.
        if (hookData.Flags == 0)
          InputLockdown.controlDown = true;
        if (hookData.Flags == 128)
          InputLockdown.controlDown = false;
      }
      if (hookData.VirtualKey == Keys.RControlKey)
      {
        if (hookData.Flags == 1)
          InputLockdown.controlDown = true;
        if (hookData.Flags == 129)
          InputLockdown.controlDown = false;
      }
      if (hookData.VirtualKey == Keys.LMenu)
      {
        if (hookData.Flags == 32)
          InputLockdown.altDown = true;
        if (hookData.Flags == 128)
          InputLockdown.altDown = false;
      }
      if (hookData.VirtualKey == Keys.RMenu)
      {
        if (hookData.Flags == 33)
          InputLockdown.altDown = true;
        if (hookData.Flags == 129)
          InputLockdown.altDown = false;
      }
      // Returning nonzero keeps the key from other hooks and applications, so Ctrl+Esc, Ctrl+Tab,
      // Alt+Tab and Alt+Esc are swallowed.
      if ((hookData.VirtualKey == Keys.Escape || hookData.VirtualKey == Keys.Tab) && (InputLockdown.controlDown || InputLockdown.altDown))
        return (IntPtr) 1;
      if (hookData.VirtualKey == Keys.RWin || hookData.VirtualKey == Keys.LWin || hookData.VirtualKey == Keys.Alt)
        return (IntPtr) 1;
    }
    return InputLockdown.CallNextHookEx(InputLockdown.hookHandle, code, wParam, lParam);
  }

  public static void InstallHooks()
  {
    InputLockdown.CaptureTaskbarState();
    if (AppConfig.bkr)
    {
      ProcessModule mainModule = Process.GetCurrentProcess().MainModule;
      InputLockdown.hookProc = new HookProc(InputLockdown.KeyboardHookCallback);
      // Id 13 is WH_KEYBOARD_LL, and thread id 0 makes the hook global.
      InputLockdown.hookHandle = InputLockdown.SetWindowsHookEx(13, InputLockdown.hookProc, InputLockdown.GetModuleHandle(mainModule.ModuleName), 0U);
    }
    if (!AppConfig.bkq)
      return;
    // The Process object is kept so ReleaseHooks can kill the program later.
    InputLockdown.helperProcess = Process.Start(new ProcessStartInfo(Path.Combine(Environment.SystemDirectory, StringTable.Get(-2080750061)))
    {
      RedirectStandardOutput = false,
      WindowStyle = ProcessWindowStyle.Hidden,
      UseShellExecute = true
    });
  }

  public static void ReleaseHooks()
  {
    InputLockdown.SetTaskbarState(InputLockdown.savedTaskbarState);
    InputLockdown.UnhookWindowsHookEx(InputLockdown.hookHandle);
    // Errors from Kill are swallowed; when Kill throws, the field is not cleared.
    try
    {
      if (InputLockdown.helperProcess == null)
        return;
      InputLockdown.helperProcess.Kill();
      InputLockdown.helperProcess = (Process) null;
    }
    catch
    {
    }
  }

  /// <summary>
  /// Mirrors APPBARDATA for SHAppBarMessage; CbSize must hold its marshalled size.
  /// </summary>
  public struct AppBarData
  {
    public uint CbSize;
    public IntPtr WindowHandle;
    public uint CallbackMessage;
    public uint Edge;
    public ScreenRect Bounds;
    public int LParam;
  }

  private delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

  /// <summary>
  /// Mirrors KBDLLHOOKSTRUCT, read from lParam in the hook callback.
  /// </summary>
  private struct KeyboardHookStruct
  {
    public Keys VirtualKey;
    public int ScanCode;
    public int Flags;
    public int Time;
    public IntPtr ExtraInfo;
  }

  public struct ScreenRect
  {
    public uint Left;
    public uint Top;
    public uint Right;
    public uint Bottom;
  }
}
