// Stand-in for the native capture SDK that 002_VidGrabNoForm wraps (namespaces VideoGrabberNET.*).
// The real SDK encodes recordings with the system's codecs and cannot be had here. This part writes
// what the stand-in records as an uncompressed AVI (one video stream, whatever the recording method)
// and reads such files back for the player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using VideoGrabberNET.Snapshot;

namespace VideoGrabberNET.Multipurpose
{
    /// <summary>Writes frames of one size to an uncompressed AVI file.</summary>
    internal sealed class AviWriter : IDisposable
    {
        private readonly BinaryWriter w;
        private readonly int frameBytes, rowBytes, height;
        private readonly List<long> offsets = new List<long>();
        private readonly long moviStart, totalFramesAt, lengthAt;

        public AviWriter(string fileName, int width, int height, int bitsPerPixel, double frameRate)
        {
            this.height = height;
            rowBytes = (width * bitsPerPixel / 8 + 3) & ~3;
            frameBytes = rowBytes * height;
            int rate = (int)Math.Round(frameRate * 1000);
            w = new BinaryWriter(File.Create(fileName));
            Tag("RIFF"); w.Write(0); Tag("AVI ");
            Tag("LIST"); w.Write(4 + 64 + 12 + 64 + 48); Tag("hdrl");
            Tag("avih"); w.Write(56);
            w.Write((int)(1000000 / frameRate)); w.Write(frameBytes * (int)Math.Ceiling(frameRate)); w.Write(0); w.Write(0x10);
            totalFramesAt = w.BaseStream.Position; w.Write(0); w.Write(0); w.Write(1); w.Write(frameBytes);
            w.Write(width); w.Write(height); w.Write(new byte[16]);
            Tag("LIST"); w.Write(4 + 64 + 48); Tag("strl");
            Tag("strh"); w.Write(56); Tag("vids"); Tag("DIB "); w.Write(0); w.Write(0); w.Write(0);
            w.Write(1000); w.Write(rate); w.Write(0);
            lengthAt = w.BaseStream.Position; w.Write(0); w.Write(frameBytes); w.Write(-1); w.Write(0);
            w.Write((short)0); w.Write((short)0); w.Write((short)width); w.Write((short)height);
            Tag("strf"); w.Write(40); w.Write(40); w.Write(width); w.Write(height); w.Write((short)1); w.Write((short)bitsPerPixel);
            w.Write(0); w.Write(frameBytes); w.Write(new byte[16]);
            Tag("LIST"); w.Write(0); moviStart = w.BaseStream.Position; Tag("movi");
        }

        /// <summary>Appends the frame; AVI rows run bottom-up, the frame's top-down.</summary>
        public void Write(Frame frame)
        {
            offsets.Add(w.BaseStream.Position - moviStart);
            Tag("00db"); w.Write(frameBytes);
            var row = new byte[rowBytes];
            for (int y = height - 1; y >= 0; y--)
            {
                System.Runtime.InteropServices.Marshal.Copy(frame.Bits + y * frame.Stride, row, 0, rowBytes);
                w.Write(row);
            }
        }

        /// <summary>Writes the index and the sizes and frame counts left open in the headers.</summary>
        public void Dispose()
        {
            long moviEnd = w.BaseStream.Position;
            Tag("idx1"); w.Write(offsets.Count * 16);
            foreach (long offset in offsets) { Tag("00db"); w.Write(0x10); w.Write((int)offset); w.Write(frameBytes); }
            long end = w.BaseStream.Position;
            Patch(4, (int)(end - 8));
            Patch(moviStart - 4, (int)(moviEnd - moviStart));
            Patch(totalFramesAt, offsets.Count);
            Patch(lengthAt, offsets.Count);
            w.Dispose();
        }

        private void Patch(long at, int value) { w.BaseStream.Position = at; w.Write(value); }

        private void Tag(string fourCC) => w.Write(Encoding.ASCII.GetBytes(fourCC));
    }

    /// <summary>Reads an uncompressed 24 or 32 bit AVI: its size, frame rate and frames.</summary>
    internal sealed class AviReader : IDisposable
    {
        public int Width, Height, BitsPerPixel;
        public double FrameRate;
        private readonly List<long> frames = new List<long>();
        private readonly FileStream file;
        private int rowBytes;

        public int FrameCount => frames.Count;

        /// <summary>Opens the file; throws InvalidDataException when it is no such AVI.</summary>
        public AviReader(string fileName)
        {
            file = File.OpenRead(fileName);
            var r = new BinaryReader(file);
            if (Tag(r) != "RIFF" || r.ReadInt32() < 0 || Tag(r) != "AVI ") { file.Dispose(); throw new InvalidDataException("not an AVI file"); }
            int compression = -1;
            while (file.Position + 8 <= file.Length)
            {
                string id = Tag(r);
                int size = r.ReadInt32();
                long next = file.Position + size + (size & 1);
                if (id == "LIST")
                {
                    string kind = Tag(r);
                    if (kind == "movi") ReadMovi(r, next);
                    else continue;
                }
                else if (id == "strh" && Tag(r) == "vids")
                {
                    file.Position += 16;
                    int scale = r.ReadInt32(), rate = r.ReadInt32();
                    FrameRate = scale == 0 ? 0 : (double)rate / scale;
                }
                else if (id == "strf" && FrameRate > 0 && Width == 0)
                {
                    r.ReadInt32(); Width = r.ReadInt32(); Height = Math.Abs(r.ReadInt32()); r.ReadInt16();
                    BitsPerPixel = r.ReadInt16(); compression = r.ReadInt32();
                }
                file.Position = next;
            }
            if (compression != 0 || (BitsPerPixel != 24 && BitsPerPixel != 32) || FrameRate <= 0)
            {
                file.Dispose();
                throw new InvalidDataException("only uncompressed 24 or 32 bit video is supported");
            }
            rowBytes = (Width * BitsPerPixel / 8 + 3) & ~3;
        }

        private void ReadMovi(BinaryReader r, long end)
        {
            while (file.Position + 8 <= end)
            {
                string id = Tag(r);
                int size = r.ReadInt32();
                if (id.EndsWith("db") || id.EndsWith("dc")) frames.Add(file.Position);
                file.Position += size + (size & 1);
            }
        }

        /// <summary>Copies frame number index into the frame, turning rows top-down and adding alpha where needed.</summary>
        public unsafe void Read(int index, Frame frame)
        {
            file.Position = frames[index];
            var data = new byte[rowBytes * Height];
            file.Read(data, 0, data.Length);
            int inBytes = BitsPerPixel / 8, outBytes = frame.BitsPerPixel / 8;
            int w = Math.Min(Width, frame.Width), h = Math.Min(Height, frame.Height);
            fixed (byte* source = data)
            {
                for (int y = 0; y < h; y++)
                {
                    byte* s = source + (Height - 1 - y) * rowBytes;
                    byte* d = (byte*)frame.Bits + y * frame.Stride;
                    for (int x = 0; x < w; x++, s += inBytes, d += outBytes)
                    {
                        d[0] = s[0]; d[1] = s[1]; d[2] = s[2];
                        if (outBytes == 4) d[3] = 255;
                    }
                }
            }
        }

        public void Dispose() => file.Dispose();

        private static string Tag(BinaryReader r) => Encoding.ASCII.GetString(r.ReadBytes(4));
    }
}
