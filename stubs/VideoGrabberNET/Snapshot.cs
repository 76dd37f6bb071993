// Stand-in for the native capture SDK that 002_VidGrabNoForm wraps (namespaces VideoGrabberNET.*).
// The real SDK drives capture devices and cannot be had here. This part holds the current frame
// (pixel memory, and under Windows a device context drawing into it), the test pattern drawn into
// it, and the snapshot of it to a file.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace VideoGrabberNET.Snapshot
{
    /// <summary>
    /// One frame in top-down rows of 24 or 32 bits, as the frame callbacks hand it out. Under Windows
    /// the bits belong to a DIB section selected into a memory device context, so drawing through
    /// the DC or into the bits changes the same frame; elsewhere there is no DC (it is zero).
    /// </summary>
    internal sealed class Frame : IDisposable
    {
        public readonly int Width, Height, BitsPerPixel, Stride;
        public readonly IntPtr Bits;
        /// <summary>The FrameBitmapInfo block handed to the frame callbacks (bits, DC, width, height).</summary>
        public readonly IntPtr Info;
        private readonly IntPtr dibSection, memoryDC;

        public Frame(int width, int height, bool rgb32)
        {
            Width = width;
            Height = height;
            BitsPerPixel = rgb32 ? 32 : 24;
            Stride = (width * BitsPerPixel / 8 + 3) & ~3;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                var header = new BITMAPINFOHEADER { biSize = 40, biWidth = width, biHeight = -height, biPlanes = 1, biBitCount = (short)BitsPerPixel };
                dibSection = CreateDIBSection(IntPtr.Zero, ref header, 0, out Bits, IntPtr.Zero, 0);
                memoryDC = CreateCompatibleDC(IntPtr.Zero);
                SelectObject(memoryDC, dibSection);
            }
            else
            {
                Bits = Marshal.AllocHGlobal(Stride * height);
            }
            Info = Marshal.AllocHGlobal(2 * IntPtr.Size + 8);
            Marshal.WriteIntPtr(Info, 0, Bits);
            Marshal.WriteIntPtr(Info, IntPtr.Size, memoryDC);
            Marshal.WriteInt32(Info, 2 * IntPtr.Size, Width);
            Marshal.WriteInt32(Info, 2 * IntPtr.Size + 4, Height);
        }

        /// <summary>
        /// Colour bars over the top three quarters, and below them a white block on black that moves
        /// four pixels a frame, so successive frames differ.
        /// </summary>
        public void DrawTestPattern(long frameNumber)
        {
            int[] bars = { 0xFFFFFF, 0xFFFF00, 0x00FFFF, 0x00FF00, 0xFF00FF, 0xFF0000, 0x0000FF, 0x000000 };
            int bytes = BitsPerPixel / 8, block = Math.Max(1, Height / 8), barsHeight = Height * 3 / 4;
            int blockLeft = (int)(frameNumber * 4 % Math.Max(1, Width - block)), blockTop = barsHeight + (Height - barsHeight - block) / 2;
            byte[] barRow = new byte[Stride], blockRow = new byte[Stride], blackRow = new byte[Stride];
            for (int x = 0; x < Width; x++)
            {
                int colour = bars[x * bars.Length / Width];
                for (int i = 0; i < 3; i++) barRow[x * bytes + i] = (byte)(colour >> (8 * i));
                if (x >= blockLeft && x < blockLeft + block) for (int i = 0; i < 3; i++) blockRow[x * bytes + i] = 255;
                // The fourth byte of 32-bit pixels is kept opaque for readers that take it as alpha.
                if (bytes == 4) barRow[x * 4 + 3] = blockRow[x * 4 + 3] = blackRow[x * 4 + 3] = 255;
            }
            for (int y = 0; y < Height; y++)
            {
                byte[] row = y < barsHeight ? barRow : y >= blockTop && y < blockTop + block ? blockRow : blackRow;
                Marshal.Copy(row, 0, Bits + y * Stride, Stride);
            }
        }

        /// <summary>A bitmap holding a copy of the frame.</summary>
        public unsafe Bitmap ToBitmap()
        {
            PixelFormat format = BitsPerPixel == 32 ? PixelFormat.Format32bppRgb : PixelFormat.Format24bppRgb;
            var bitmap = new Bitmap(Width, Height, format);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, format);
            for (int y = 0; y < Height; y++)
                Buffer.MemoryCopy((byte*)Bits + y * Stride, (byte*)data.Scan0 + y * data.Stride, data.Stride, Width * BitsPerPixel / 8);
            bitmap.UnlockBits(data);
            return bitmap;
        }

        /// <summary>Writes the frame as a picture in the given format.</summary>
        public void Save(string fileName, ImageFormat format)
        {
            using (Bitmap bitmap = ToBitmap()) bitmap.Save(fileName, format);
        }

        public void Dispose()
        {
            Marshal.FreeHGlobal(Info);
            if (dibSection != IntPtr.Zero)
            {
                DeleteDC(memoryDC);
                DeleteObject(dibSection);
            }
            else
            {
                Marshal.FreeHGlobal(Bits);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct BITMAPINFOHEADER
        {
            public int biSize, biWidth, biHeight;
            public short biPlanes, biBitCount;
            public int biCompression, biSizeImage, biXPelsPerMeter, biYPelsPerMeter, biClrUsed, biClrImportant;
        }

        [DllImport("gdi32.dll")] private static extern IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFOHEADER bmi, uint usage, out IntPtr bits, IntPtr section, uint offset);
        [DllImport("gdi32.dll")] private static extern IntPtr CreateCompatibleDC(IntPtr hdc);
        [DllImport("gdi32.dll")] private static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);
        [DllImport("gdi32.dll")] private static extern bool DeleteDC(IntPtr hdc);
        [DllImport("gdi32.dll")] private static extern bool DeleteObject(IntPtr obj);
    }
}
