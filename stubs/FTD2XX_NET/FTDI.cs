// Stand-in for FTD2XX_NET (the managed wrapper of FTDI's USB driver; not served by any package registry
// here). It drives a USB relay device, so this is a plain stand-in written from the project's calls
// (FtdiRelay.cs): no device is ever attached, and every call answers with the status the driver gives
// then, never throwing.
namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK,
            FT_INVALID_HANDLE,
            FT_DEVICE_NOT_FOUND
        }

        public FT_STATUS OpenByIndex(uint index) => FT_STATUS.FT_DEVICE_NOT_FOUND;

        public FT_STATUS SetBaudRate(uint baudRate) => FT_STATUS.FT_INVALID_HANDLE;

        public FT_STATUS SetBitMode(byte mask, byte bitMode) => FT_STATUS.FT_INVALID_HANDLE;

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            return FT_STATUS.FT_INVALID_HANDLE;
        }
    }
}
