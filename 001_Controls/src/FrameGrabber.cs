/*
 * A video player that copies each decoded frame into a bitmap it keeps locked, so other code can
 * read the pixels through LockedData. AllocateFrame picks 24- or 32-bit pixels from
 * AppConfig.UseAlphaChannel, locks the bitmap and subscribes the frame and end-of-stream handlers.
 * OnFrameReceived then copies raw memory straight into Scan0. PlayFile restarts the player on a
 * new file, and while loopPlayback is set the stream replays each time it ends.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using VidGrab;
using VidGrabNoForm;

public sealed class FrameGrabber : VideoGrabberWPF
{
  public Bitmap bitmap;
  public BitmapData lockedData;
  public int width;
  public int height;
  public int frameSize;
  private bool useRgb32;
  public bool loopPlayback = true;

  public FrameGrabber(int frameWidth, int frameHeight)
  {
    if (AppConfig.UseAlphaChannel)
      this.FrameGrabberRGBFormat = TFrameGrabberRGBFormat.fgf_RGB32;
    else
      this.FrameGrabberRGBFormat = TFrameGrabberRGBFormat.fgf_RGB24;
    this.AudioVolume = 0;
    this.AutoStartPlayer = true;
    this.AllocateFrame(frameWidth, frameHeight);
  }

  public void ReleaseFrame()
  {
    if (this.lockedData == null)
      return;
    this.bitmap.UnlockBits(this.lockedData);
    this.lockedData = (BitmapData) null;
  }

  public void AllocateFrame(int frameWidth, int frameHeight)
  {
    this.width = frameWidth;
    this.height = frameHeight;
    this.ReleaseFrame();
    this.useRgb32 = AppConfig.UseAlphaChannel;
    if (this.useRgb32)
    {
      this.bitmap = new Bitmap(frameWidth, frameHeight, PixelFormat.Format32bppRgb);
      // This is counted in 16-byte decimals, not bytes. For 640×480 it gives 76,800 decimals × 16
      // = 1,228,800 bytes, the 4 bytes per pixel of a 32-bit frame.
      this.frameSize = frameWidth * frameHeight / 4;
    }
    else
    {
      this.bitmap = new Bitmap(frameWidth, frameHeight, PixelFormat.Format24bppRgb);
      // This is counted in bytes, three per pixel, and CopyFrameBytes copies them one byte at a
      // time.
      this.frameSize = frameWidth * frameHeight * 3;
    }
    // The bitmap stays locked until ReleaseFrame, so Scan0 stays a fixed address for every frame
    // copy.
    this.lockedData = this.bitmap.LockBits(new Rectangle(0, 0, frameWidth, frameHeight), ImageLockMode.ReadWrite, this.bitmap.PixelFormat);
    this.OnFrameBitmap += new OnFrameBitmapEventHandler(this.OnFrameReceived);
    this.OnPlayerEndOfStream += new EventHandler(this.OnEndOfStream);
  }

  private void OnEndOfStream(object sender, EventArgs e)
  {
    if (!this.loopPlayback)
      return;
    this.RunPlayer();
  }

  public void DetachFrame()
  {
    this.OnFrameBitmap -= new OnFrameBitmapEventHandler(this.OnFrameReceived);
    this.ReleaseFrame();
    this.lockedData = (BitmapData) null;
    this.bitmap = (Bitmap) null;
  }

  public void PlayFile(string fileName)
  {
    this.StopPlayer();
    this.PlayerFileName = fileName;
    this.OpenPlayer();
  }

  public void StopPlayback()
  {
    this.StopPlayer();
    this.DetachFrame();
  }

  private unsafe void CopyFrameBytes(IntPtr data)
  {
    byte* source = (byte*) (void*) data;
    byte* destination = (byte*) (void*) this.lockedData.Scan0;
    for (int index = 0; index < this.frameSize; ++index)
      destination[index] = source[index];
  }

  private unsafe void OnFrameReceived(object sender, TOnFrameBitmapEventArgs e)
  {
    TFrameBitmapInfo structure = (TFrameBitmapInfo) Marshal.PtrToStructure(e.bitmapInfo, typeof (TFrameBitmapInfo));
    // Neither copy checks bounds; each relies on frameSize from AllocateFrame matching the
    // incoming frame format.
    if (!this.useRgb32)
    {
      this.CopyFrameBytes(structure.bitmapDataPtr);
    }
    else
    {
      decimal* numPtr1 = (decimal*) (void*) structure.bitmapDataPtr;
      decimal* numPtr2 = (decimal*) (void*) this.lockedData.Scan0;
      for (int index = 0; index < this.frameSize; ++index)
        numPtr2[index] = numPtr1[index];
    }
  }

  /// <summary>The locked pixel memory of the current frame (PixelMatcher reads the backdrop from it).</summary>
  public BitmapData LockedData => this.lockedData;
}
