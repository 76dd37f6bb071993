public static partial class InputLockdown
{
  /// <summary>
  /// The taskbar's state as SHAppBarMessage reads (message 4) and sets it (message 10): a bit set
  /// of 1 for auto-hide and 2 for always on top.
  /// </summary>
  public enum TaskbarState
  {
  }
}
