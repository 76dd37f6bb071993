/*
 * Drives a relay board through the first FTDI device found. The output state is kept in one byte,
 * and that whole byte is rewritten on each change. OpenDevice must succeed before WriteBitPattern
 * sends anything useful. A pattern is a string with one character per channel; channels map to the
 * odd bits on a four-channel board and to every bit on an eight-channel one.
 */
using FTD2XX_NET;

public static class FtdiRelay
{
  private static FTDI device = new FTDI();
  private static FTDI.FT_STATUS status;
  private static uint bytesWritten;
  private static byte[] outputBuffer = new byte[2]{ (byte) 0, (byte) 0 };
  private static int[] fourChannelMasks = new int[4]{ 2, 8, 32, 128 };
  private static int[] eightChannelMasks = new int[8]{ 1, 2, 4, 8, 16, 32, 64, 128 };

  public static void ResetOutputs() => FtdiRelay.WriteBitPattern(StringTable.Get(-2080726165));

  public static bool OpenDevice()
  {
    FtdiRelay.status = FtdiRelay.device.OpenByIndex(0U);
    if (FtdiRelay.status != FTDI.FT_STATUS.FT_OK)
    {
      AppConfig.WriteLog(8, 0, StringTable.Get(-2080726182) + FtdiRelay.status.ToString());
      return false;
    }
    FtdiRelay.status = FtdiRelay.device.SetBaudRate(921600U);
    if (FtdiRelay.status != FTDI.FT_STATUS.FT_OK)
    {
      AppConfig.WriteLog(8, 0, StringTable.Get(-2080726196) + FtdiRelay.status.ToString());
      return false;
    }
    // Mask 255 makes all eight pins outputs.
    FtdiRelay.status = FtdiRelay.device.SetBitMode(byte.MaxValue, (byte) 4);
    if (FtdiRelay.status != FTDI.FT_STATUS.FT_OK)
    {
      AppConfig.WriteLog(8, 0, StringTable.Get(-2080726238) + FtdiRelay.status.ToString());
      return false;
    }
    // The buffer is cleared so the configured start pattern applies from a known all-off state.
    FtdiRelay.outputBuffer[0] = (byte) 0;
    FtdiRelay.WriteBitPattern(AppConfig.bmi);
    return true;
  }

  private static void SetChannel(int channel, bool value)
  {
    if (value)
    {
      if (AppConfig.RelayHasFourChannels)
      {
        // Four-channel boards use bits 1, 3, 5 and 7, so channel 2 sets mask 32.
        FtdiRelay.outputBuffer[0] |= (byte) FtdiRelay.fourChannelMasks[channel];
        return;
      }
      FtdiRelay.outputBuffer[0] |= (byte) FtdiRelay.eightChannelMasks[channel];
    }
    else if (AppConfig.RelayHasFourChannels)
    {
      // Subtracting the mask from 255 clears only that bit. With mask 8, the byte is ANDed with
      // 247.
      FtdiRelay.outputBuffer[0] &= (byte) ((uint) byte.MaxValue - (uint) FtdiRelay.fourChannelMasks[channel]);
    }
    else
    {
      FtdiRelay.outputBuffer[0] &= (byte) ((uint) byte.MaxValue - (uint) FtdiRelay.eightChannelMasks[channel]);
    }
  }

  public static void WriteBitPattern(string value)
  {
    // Does nothing after a failed OpenDevice. Before OpenDevice the status is still FT_OK, so the
    // byte goes to the unopened device, which refuses it.
    if (FtdiRelay.status != FTDI.FT_STATUS.FT_OK)
      return;
    int num = !AppConfig.RelayHasFourChannels ? 8 : 4;
    // Characters past the channel count are ignored, and a short string leaves the remaining
    // channels as they are.
    if (value.Length < num)
      num = value.Length;
    for (int index = 0; index < num; ++index)
    {
      if (value[index] == '1')
      {
        FtdiRelay.SetChannel(index, true);
      }
      else if (value[index] == '0')
      {
        FtdiRelay.SetChannel(index, false);
      }
      else if (value[index] == 'T')
      {
        // 'T' toggles a channel, setting a clear bit and clearing a set one; any other character
        // leaves the channel unchanged. On eight channels starting from 0x02, the pattern "1T0"
        // gives 0x03, then 0x01, then 0x01.
        if (AppConfig.RelayHasFourChannels)
          FtdiRelay.SetChannel(index, ((int) FtdiRelay.outputBuffer[0] & FtdiRelay.fourChannelMasks[index]) == 0);
        else
          FtdiRelay.SetChannel(index, ((int) FtdiRelay.outputBuffer[0] & FtdiRelay.eightChannelMasks[index]) == 0);
      }
    }
    FtdiRelay.device.Write(FtdiRelay.outputBuffer, 1, ref FtdiRelay.bytesWritten);
  }
}
