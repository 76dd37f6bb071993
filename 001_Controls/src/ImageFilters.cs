/*
 * Applies colour, convolution, edge and noise filters to bitmaps, either changing pixels in place
 * or building new images. ProcessImageFile is the entry point: it loads an image file, saves
 * indexed-colour images unchanged, edits pixels in place for codes up to 12, and sends codes 13 to
 * 19 to the filter methods with fixed kernels and parameters. Each filter method reads the source
 * through LockBits as 32-bit, 4-byte-per-pixel data, copies it into a managed byte array, computes
 * a second array, and copies that into a new Bitmap of the same size. Each call to a kernel method
 * returns a new array, so a caller cannot change the kernels other callers get. ModeFilterWithMask
 * chains ModeFilter and SimilarityMask, and SimilarityMask relies on EdgeBreak to measure colour
 * differences between neighbouring pixels.
 */
using System;
using System.Text;

using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

public static class ImageFilters
{
   public static Color LightBlueColor = Color.LightBlue;
   public static Color BlueColor = Color.Blue;
   public static int Threshold = 200;

   /// <summary>
   /// The weights sum to zero, so a uniform area gives 0 and only the difference between the centre
   /// and its eight neighbours remains; filter 13 uses it with grayscale input.
   /// </summary>
   private static double[,] outline4way()
   {
      return new double[,] {
                                     { -1, -1, -1 },
                                     { -1,  8, -1 },
                                     { -1, -1, -1 } };

   }

   /// <summary>
   /// Row 0, column 0 maps to the upper-left neighbour, so this weighs that neighbour twice against
   /// the centre and the lower-right neighbour. The weights sum to zero, and filter 17 adds a bias
   /// of 128, so flat regions come out mid-gray.
   /// </summary>
   private static double[,] outlinecolour()
   {
      return new double[,] {
                                     {  2,  0,  0 },
                                     {  0, -1,  0 },
                                     {  0,  0, -1 } };

   }
   //Convolution filters require kernels.
   //Sobel kernels are commonly used in edge detection.
   public static double[,] SobelXKernel()
   {
      // Weights rise from the left column to the right column, so a step from 0 on the left to 255
      // on the right gives (1+2+1)*255 = 1020, while a flat area gives 0.
      return new double[,] {
                                     {  -1,  0, 1 },
                                     {  -2,  0, 2 },
                                     {  -1,  0, 1 } };

   }
   public static double[,] SobelYKernel()
   {
      // This is the X kernel turned a quarter turn, so it responds to change between the row above
      // and the row below and gives 0 across a purely horizontal change.
      return new double[,] {
                                     {  1,  2,  1 },
                                     {  0,  0,  0 },
                                     { -1, -2, -1 } };

   }
   public static double[,] EdgeDetectKernel()
   {
      return new double[,] {
                                     { -1, -1, -1 },
                                     { -1,  8, -1 },
                                     { -1, -1, -1 } };
   }
   /// <summary>
   /// 24 at the centre against 24 neighbours weighted -1 sums to zero, so flat areas become 0 and
   /// isolated differences are strongly amplified.
   /// </summary>
   public static double[,] Sharpen5x5Kernel()
   {
      return new double[,] {
                                     { -1, -1, -1, -1, -1 },
                                     { -1, -1, -1, -1, -1 },
                                     { -1, -1, 24, -1, -1 },
                                     { -1, -1, -1, -1, -1 },
                                     { -1, -1, -1, -1, -1 }};
   }
   /// <summary>
   /// The row sums are 16, 64, 96, 64 and 16, a total of 256, so a normFactor of 1/256 keeps the
   /// overall brightness of the blurred result.
   /// </summary>
   public static double[,] Gaussian5x5Kernel()
   {
      return new double[,] {
                                     { 1, 4, 6, 4, 1 },
                                     { 4,16,24,16, 4 },
                                     { 6,24,36,24, 6 },
                                     { 4,16,24,16, 4 },
                                     { 1, 4, 6, 4, 1 } };
   }

   //Clamps a number between a minimum and a maximum value.
   private static byte Clamp(double Value)
   {
      // The value is limited to 0–255 and the cast then truncates the fraction, so 3.9 becomes 3
      // and -5 becomes 0.
      return (byte)(Value > 255 ? 255 : Value < 0 ? 0 : Value);
   }//end Clamp

   /// <summary>
   /// The first three bytes of two pixels are compared channel by channel. Each absolute difference
   /// is integer-divided by downscale and added to the caller's accumulator, and the result is
   /// whether the running total has reached the threshold. Because the total carries over between
   /// calls, two calls with downscale 2 add half of each difference. For example, with channels
   /// (10,20,30) and (110,20,30), 100/2 = 50 is added, and a threshold of 50 returns true.
   /// </summary>
   private static Boolean EdgeBreak(byte[] pixels, int indexchecktopbottomleft, int indexcheckrightbottomright, ref int sourcecolourage, byte thresold, int downscale)
   {
      // Determine color shade of Pixel
      sourcecolourage += (Math.Abs(pixels[indexchecktopbottomleft + 0] - pixels[indexcheckrightbottomright + 0]) / downscale);
      sourcecolourage += (Math.Abs(pixels[indexchecktopbottomleft + 1] - pixels[indexcheckrightbottomright + 1]) / downscale);
      sourcecolourage += (Math.Abs(pixels[indexchecktopbottomleft + 2] - pixels[indexcheckrightbottomright + 2]) / downscale);

      return (sourcecolourage >= thresold);
   }

   public static Bitmap ModeFilter(this Bitmap original, int levels, int filterSize)
   {
      // Asking for Format32bppArgb makes GDI+ convert any source format to four bytes per pixel,
      // so the offsets below can use offsetX * 4 whatever format the file had.
      BitmapData imageData = original.LockBits(new Rectangle(0, 0, original.Width, original.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
      byte[] pixelBuffer = new byte[imageData.Stride * imageData.Height];
      byte[] resultBuffer = new byte[imageData.Stride * imageData.Height];
      Marshal.Copy(imageData.Scan0, pixelBuffer, 0, pixelBuffer.Length);
      // The pixels are unlocked right after copying, because all later work reads only the managed
      // copy.
      original.UnlockBits(imageData);

      int maxLevel = levels - 1;
      // An even filterSize rounds down. filterSize 10 gives an offset of 4, so the window is 9×9.
      int filterOffset = (filterSize - 1) / 2;

      // Rows and columns closer than filterOffset to the edge are skipped so the window never
      // leaves the buffer. Their bytes stay zero in resultBuffer, so the border comes out
      // transparent black.
      for (int offsetY = filterOffset; offsetY < original.Height - filterOffset; offsetY++)
      {
         for (int offsetX = filterOffset; offsetX < original.Width - filterOffset; offsetX++)
         {
            int maxCount = 0;
            int modeLevel = 0;
            // The counters are allocated fresh for each pixel, so no counts carry over from the
            // previous window.
            int[] levelCount = new int[levels];
            int[] blueSum = new int[levels];
            int[] greenSum = new int[levels];
            int[] redSum = new int[levels];

            int byteOffset = offsetY * imageData.Stride + offsetX * 4;

            for (int filterY = -filterOffset; filterY <= filterOffset; filterY++)
            {
               for (int filterX = -filterOffset; filterX <= filterOffset; filterX++)
               {
                  int calcOffset = byteOffset + (filterX * 4) + (filterY * imageData.Stride);

                  // The BGR average is mapped onto 0..maxLevel. With levels 10, a pixel
                  // (100,150,200) averages 150, and 150*9/255 = 5.29 rounds to level 5. An average
                  // of 255 maps exactly to maxLevel, so the index stays in range.
                  int level = (int)Math.Round((pixelBuffer[calcOffset] + pixelBuffer[calcOffset + 1] + pixelBuffer[calcOffset + 2]) / 3.0 * maxLevel / 255.0);

                  levelCount[level]++;
                  blueSum[level] += pixelBuffer[calcOffset];
                  greenSum[level] += pixelBuffer[calcOffset + 1];
                  redSum[level] += pixelBuffer[calcOffset + 2];

                  // The strict comparison means a level that only ties the current maximum does
                  // not take over, so the level that first reached the highest count is the mode.
                  if (levelCount[level] > maxCount)
                  {
                     maxCount = levelCount[level];
                     modeLevel = level;
                  }
               }
            }

            // The sum and the count are both ints, so this is integer division: 301/2 gives 150
            // before it is stored as a double.
            double blue = blueSum[modeLevel] / maxCount;
            double green = greenSum[modeLevel] / maxCount;
            double red = redSum[modeLevel] / maxCount;

            resultBuffer[byteOffset] = Clamp(blue);
            resultBuffer[byteOffset + 1] = Clamp(green);
            resultBuffer[byteOffset + 2] = Clamp(red);

            // After the three colour bytes, this moves to the alpha byte and copies the source
            // alpha unchanged.
            byteOffset += 3;
            resultBuffer[byteOffset] = pixelBuffer[byteOffset];
         }
      }

      // The new Bitmap has the same width and height, and LockBits again asks for 32bpp, so its
      // stride matches resultBuffer and a single copy fills it.
      Bitmap resultImage = new Bitmap(original.Width, original.Height);
      BitmapData resultData = resultImage.LockBits(new Rectangle(0, 0, resultImage.Width, resultImage.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
      Marshal.Copy(resultBuffer, 0, resultData.Scan0, resultBuffer.Length);
      resultImage.UnlockBits(resultData);

      return resultImage;
   }

   public static Bitmap SimilarityMask(this Bitmap original, byte colourdifference)
   {
      BitmapData imageData = original.LockBits(new Rectangle(0, 0, original.Width, original.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
      Boolean NoDelta;
      byte[] pixelBuffer = new byte[imageData.Stride * imageData.Height];
      byte[] resultBuffer = new byte[imageData.Stride * imageData.Height];
      Marshal.Copy(imageData.Scan0, pixelBuffer, 0, pixelBuffer.Length);
      original.UnlockBits(imageData);

      NoDelta = false;

      int deltaRed = 0;

      // The loops start and end one pixel in from each edge because every test reads the
      // neighbours at ±1 pixel and ±1 row. Border pixels stay zero.
      for (int offsetY = 1; offsetY < original.Height - 1; offsetY++)
      {
         for (int offsetX = 1; offsetX < original.Width - 1; offsetX++)
         {
            int byteOffset = offsetY * imageData.Stride + offsetX * 4;

            deltaRed = 0;

            // Determine if offsetX is close to border pixel
            NoDelta = true;
            // The return value is ignored here. The call only adds half of the left/right
            // difference to deltaRed, so the next call tests the combined half horizontal and half
            // vertical difference against the threshold.
            EdgeBreak(pixelBuffer, byteOffset - 4, byteOffset + 4, ref deltaRed, colourdifference, 2);
            // A true result means the pixel differs enough from its neighbours, and the pixel ends
            // up white.
            NoDelta = EdgeBreak(pixelBuffer, byteOffset - imageData.Stride, byteOffset + imageData.Stride, ref deltaRed, colourdifference, 2);

            // Determine if offsetX is close to border pixel
            if (!NoDelta)
            {
               // Each further test resets deltaRed and runs only when the previous test stayed
               // below the threshold: first the full horizontal difference, then the full vertical
               // difference, then the two diagonals.
               deltaRed = 0;
               NoDelta = EdgeBreak(pixelBuffer, byteOffset - 4, byteOffset + 4, ref deltaRed, colourdifference, 1);
               if (!NoDelta)
               {
                  deltaRed = 0;
                  NoDelta = EdgeBreak(pixelBuffer, byteOffset - imageData.Stride, byteOffset + imageData.Stride, ref deltaRed, colourdifference, 1);
                  if (!NoDelta)
                  {
                     deltaRed = 0;
                     // As in the first pair, this call only adds half the upper-left/lower-right
                     // difference, which the next call combines with half the
                     // upper-right/lower-left difference.
                     EdgeBreak(pixelBuffer, byteOffset - 4 - imageData.Stride, byteOffset + 4 + imageData.Stride, ref deltaRed, colourdifference, 2);
                     NoDelta = EdgeBreak(pixelBuffer, byteOffset - imageData.Stride + 4, byteOffset - 4 + imageData.Stride, ref deltaRed, colourdifference, 2);
                     if (!NoDelta)
                     {
                        deltaRed = 0;
                        NoDelta = EdgeBreak(pixelBuffer, byteOffset - 4 - imageData.Stride, byteOffset + 4 + imageData.Stride, ref deltaRed, colourdifference, 1);
                        if (!NoDelta)
                        {
                           deltaRed = 0;
                           NoDelta = EdgeBreak(pixelBuffer, byteOffset - imageData.Stride + 4, byteOffset + imageData.Stride - 4, ref deltaRed, colourdifference, 1);
                        }
                     }
                  }
               }
            }

            // The mask is binary: 255 in all three colour bytes when any test reached
            // colourdifference, and 0 otherwise.
            resultBuffer[byteOffset] = (byte)(NoDelta ? 255 : 0);
            resultBuffer[byteOffset + 1] = resultBuffer[byteOffset];
            resultBuffer[byteOffset + 2] = resultBuffer[byteOffset];
            resultBuffer[byteOffset + 3] = resultBuffer[byteOffset + 3];
         }
      }

      Bitmap resultImage = new Bitmap(original.Width, original.Height);
      BitmapData resultData = resultImage.LockBits(new Rectangle(0, 0, resultImage.Width, resultImage.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
      Marshal.Copy(resultBuffer, 0, resultData.Scan0, resultBuffer.Length);
      resultImage.UnlockBits(resultData);

      return resultImage;
   }

   /// <summary>
   /// The mode-filtered image supplies the colours, and the similarity mask of the original,
   /// computed with level1 as its threshold, picks which pixels are blacked out.
   /// </summary>
   public static Bitmap ModeFilterWithMask(this Bitmap original, int levels, int filterSize, Byte level1)
   {
      Byte[] firstpixelBuffer;
      int byteOffset;

      // The two intermediate bitmaps are built from the same original, so their sizes and 32bpp
      // strides match, and one byteOffset indexes both buffers.
      Bitmap imgWithoutNoise = ModeFilter(original, levels, filterSize);

      Bitmap resultImage = SimilarityMask(original, level1);

      BitmapData imageData1 = imgWithoutNoise.LockBits(new Rectangle(0, 0, imgWithoutNoise.Width, imgWithoutNoise.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
      firstpixelBuffer = new Byte[imageData1.Stride * imageData1.Height];
      Marshal.Copy(imageData1.Scan0, firstpixelBuffer, 0, firstpixelBuffer.Length);
      imgWithoutNoise.UnlockBits(imageData1);

      BitmapData imageData2 = resultImage.LockBits(new Rectangle(0, 0, resultImage.Width, resultImage.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
      Byte[] pixelBuffer = new Byte[imageData2.Stride * imageData2.Height];
      Marshal.Copy(imageData2.Scan0, pixelBuffer, 0, pixelBuffer.Length);
      resultImage.UnlockBits(imageData2);

      Byte[] resultBuffer = new Byte[imageData2.Stride * imageData2.Height];
      // The buffers are walked as one flat run of 4-byte pixels. This works because the strides
      // hold exactly width*4 bytes.
      for (byteOffset = 0; byteOffset + 4 < firstpixelBuffer.Length; byteOffset += 4)
      {
         // The mask writes 255 to all three colour bytes of a pixel it marks, so any single 255
         // identifies a marked pixel. Marked pixels become black but keep the mode-filtered alpha.
         if (pixelBuffer[byteOffset] == 255 || pixelBuffer[byteOffset + 1] == 255 || pixelBuffer[byteOffset + 2] == 255)
         {
            resultBuffer[byteOffset] = 0;
            resultBuffer[byteOffset + 1] = 0;
            resultBuffer[byteOffset + 2] = 0;
            resultBuffer[byteOffset + 3] = firstpixelBuffer[byteOffset + 3];
         }
         else
         {
            resultBuffer[byteOffset] = firstpixelBuffer[byteOffset];
            resultBuffer[byteOffset + 1] = firstpixelBuffer[byteOffset + 1];
            resultBuffer[byteOffset + 2] = firstpixelBuffer[byteOffset + 2];
            resultBuffer[byteOffset + 3] = firstpixelBuffer[byteOffset + 3];
         }
      }

      Bitmap resultImage4 = new Bitmap(original.Width, original.Height);
      BitmapData resultData = resultImage4.LockBits(new Rectangle(0, 0, resultImage4.Width, resultImage4.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
      Marshal.Copy(resultBuffer, 0, resultData.Scan0, resultBuffer.Length);
      resultImage4.UnlockBits(resultData);

      return resultImage4;
   }

   // EdgeWork
   private static Bitmap EdgeWork(Bitmap img, double[,] kernel, double normFactor, int bias, bool grayscale, bool invert)
   {
      // A square kernel is convolved over every interior pixel, then each sum is scaled by
      // normFactor, shifted by bias, clamped to 0–255 and optionally inverted. The result is a new
      // bitmap, and img is left unchanged.
      BitmapData srcData = img.LockBits(new Rectangle(0, 0, img.Width, img.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
      byte[] pixelBuffer = new byte[srcData.Stride * srcData.Height];
      byte[] resultBuffer = new byte[srcData.Stride * srcData.Height];
      Marshal.Copy(srcData.Scan0, pixelBuffer, 0, pixelBuffer.Length);
      img.UnlockBits(srcData);

      // The grayscale conversion rewrites only the local pixelBuffer, weighting byte 0 by 0.11,
      // byte 1 by 0.59 and byte 2 by 0.3, and truncating the result when it is cast to a byte.
      if (grayscale == true)
      {
         float rgb = 0;

         for (int k = 0; k < pixelBuffer.Length; k += 4)
         {
            rgb = pixelBuffer[k] * 0.11f;
            rgb += pixelBuffer[k + 1] * 0.59f;
            rgb += pixelBuffer[k + 2] * 0.3f;

            pixelBuffer[k] = (byte)rgb;
            pixelBuffer[k + 1] = pixelBuffer[k];
            pixelBuffer[k + 2] = pixelBuffer[k];
            pixelBuffer[k + 3] = pixelBuffer[k + 3];
         }
      }

      double xr;
      double xg;
      double xb;

      // The radius is taken from the column count alone, so the kernel must be square with an odd
      // side. A 5×5 kernel gives an offset of 2.
      int filterOffset = (kernel.GetLength(1) - 1) / 2;

      for (int offsetY = filterOffset; offsetY < img.Height - filterOffset; offsetY++)
      {
         for (int offsetX = filterOffset; offsetX < img.Width - filterOffset; offsetX++)
         {
            xr = 0;
            xg = 0;
            xb = 0;

            int byteOffset = offsetY * srcData.Stride + offsetX * 4;

            for (int filterY = -filterOffset; filterY <= filterOffset; filterY++)
            {
               int filterYIndex = (filterY + filterOffset);

               for (int filterX = -filterOffset; filterX <= filterOffset; filterX++)
               {
                  int filterXIndex = (filterX + filterOffset);

                  int calcOffset = byteOffset + (filterX * 4) + (filterY * srcData.Stride);

                  // filterY/filterX range from -offset to +offset, and adding the offset turns
                  // them into array indices 0..size-1. Each of the three colour bytes gets its own
                  // weighted sum.
                  xr += (double)(pixelBuffer[calcOffset]) * kernel[filterYIndex, filterXIndex];

                  xg += (double)(pixelBuffer[calcOffset + 1]) * kernel[filterYIndex, filterXIndex];

                  xb += (double)(pixelBuffer[calcOffset + 2]) * kernel[filterYIndex, filterXIndex];
               }
            }

            // A Gaussian sum with normFactor 1/256 and bias 0 returns roughly the local average.
            // With the outline kernel and bias 128, a flat area's sum of 0 becomes 128.
            xr = normFactor * xr + bias;
            xg = normFactor * xg + bias;
            xb = normFactor * xb + bias;

            // Without this clamp, the byte casts below would not keep the values inside 0–255,
            // because zero-sum kernels produce sums far outside that range.
            if (xr > 255)
            {
               xr = 255;
            }
            else if (xr < 0)
            {
               xr = 0;
            }

            if (xg > 255)
            {
               xg = 255;
            }
            else if (xg < 0)
            {
               xg = 0;
            }

            if (xb > 255)
            {
               xb = 255;
            }
            else if (xb < 0)
            {
               xb = 0;
            }

            // Inverting maps 0 to 255, so the zero response of flat areas turns white and strong
            // edges turn dark.
            if (invert == true)
            {
               resultBuffer[byteOffset] = (byte)(255 - xr);
               resultBuffer[byteOffset + 1] = (byte)(255 - xg);
               resultBuffer[byteOffset + 2] = (byte)(255 - xb);
            }
            else
            {
               resultBuffer[byteOffset] = (byte)(xr);
               resultBuffer[byteOffset + 1] = (byte)(xg);
               resultBuffer[byteOffset + 2] = (byte)(xb);
            }

            // The alpha byte is copied from the possibly grayscaled buffer, and the grayscale step
            // leaves alpha unchanged.
            byteOffset += 3;
            resultBuffer[byteOffset] = pixelBuffer[byteOffset];
         }
      }

      Bitmap resultImage = new Bitmap(img.Width, img.Height);
      BitmapData resultData = resultImage.LockBits(new Rectangle(0, 0, resultImage.Width, resultImage.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
      Marshal.Copy(resultBuffer, 0, resultData.Scan0, resultBuffer.Length);

      resultImage.UnlockBits(resultData);
      return resultImage;
   }

   /// <summary>
   /// Two fixed 3×3 kernels are applied together, and each channel becomes the length of the
   /// gradient vector, sqrt(x² + y²). The gx and gy arrays are indexed only at 0..2, so both must
   /// be at least 3×3.
   /// </summary>
   public static Bitmap ConvolveGradientMagnitude(this Bitmap img, double[,] gx, double[,] gy, double normFactor, int bias, bool grayscale, bool invert)
   {
      BitmapData srcData = img.LockBits(new Rectangle(0, 0, img.Width, img.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
      byte[] pixelBuffer = new byte[srcData.Stride * srcData.Height];
      byte[] resultBuffer = new byte[srcData.Stride * srcData.Height];
      Marshal.Copy(srcData.Scan0, pixelBuffer, 0, pixelBuffer.Length);
      img.UnlockBits(srcData);

      if (grayscale == true)
      {
         float rgb = 0;

         for (int k = 0; k < pixelBuffer.Length; k += 4)
         {
            rgb = pixelBuffer[k] * 0.11f;
            rgb += pixelBuffer[k + 1] * 0.59f;
            rgb += pixelBuffer[k + 2] * 0.3f;

            pixelBuffer[k] = (byte)rgb;
            pixelBuffer[k + 1] = pixelBuffer[k];
            pixelBuffer[k + 2] = pixelBuffer[k];
            pixelBuffer[k + 3] = pixelBuffer[k + 3];
         }
      }

      // The window is fixed at 3×3, so only the outermost one-pixel border is skipped and left
      // zero.
      for (int offsetY = 1; offsetY < img.Height - 1; offsetY++)
      {
         for (int offsetX = 1; offsetX < img.Width - 1; offsetX++)
         {
            double xr = 0;
            double xg = 0;
            double xb = 0;

            double yr = 0;
            double yg = 0;
            double yb = 0;

            int byteOffset = offsetY * srcData.Stride + offsetX * 4;

            for (int filterY = -1; filterY <= 1; filterY++)
            {
               int filterYIndex = (filterY + 1);

               for (int filterX = -1; filterX <= 1; filterX++)
               {
                  int filterXIndex = (filterX + 1);

                  int calcOffset = byteOffset + (filterX * 4) + (filterY * srcData.Stride);

                  xr += (double)(pixelBuffer[calcOffset]) * gx[filterYIndex, filterXIndex];
                  xg += (double)(pixelBuffer[calcOffset + 1]) * gx[filterYIndex, filterXIndex];
                  xb += (double)(pixelBuffer[calcOffset + 2]) * gx[filterYIndex, filterXIndex];

                  yr += (double)(pixelBuffer[calcOffset]) * gy[filterYIndex, filterXIndex];
                  yg += (double)(pixelBuffer[calcOffset + 1]) * gy[filterYIndex, filterXIndex];
                  yb += (double)(pixelBuffer[calcOffset + 2]) * gy[filterYIndex, filterXIndex];
               }
            }

            // Taking the vector length combines both directions. A left-to-right step from 0 to
            // 255 gives x = 1020 and y = 0, so the total is 1020, which the clamp below reduces to
            // 255.
            double totalr = Math.Sqrt((xr * xr) + (yr * yr));
            double totalg = Math.Sqrt((xg * xg) + (yg * yg));
            double totalb = Math.Sqrt((xb * xb) + (yb * yb));

            if (totalr > 255)
            {
               totalr = 255;
            }
            else if (totalr < 0)
            {
               totalr = 0;
            }

            if (totalg > 255)
            {
               totalg = 255;
            }
            else if (totalg < 0)
            {
               totalg = 0;
            }

            if (totalb > 255)
            {
               totalb = 255;
            }
            else if (totalb < 0)
            {
               totalb = 0;
            }

            // After inversion, the 255 from the example above becomes 0, so edges appear dark on a
            // white background.
            if (invert == true)
            {
               resultBuffer[byteOffset] = (byte)(255 - totalr);
               resultBuffer[byteOffset + 1] = (byte)(255 - totalg);
               resultBuffer[byteOffset + 2] = (byte)(255 - totalb);
            }
            else
            {
               resultBuffer[byteOffset] = (byte)(totalr);
               resultBuffer[byteOffset + 1] = (byte)(totalg);
               resultBuffer[byteOffset + 2] = (byte)(totalb);
            }

            byteOffset += 3;
            resultBuffer[byteOffset] = pixelBuffer[byteOffset];
         }
      }

      Bitmap resultImage = new Bitmap(img.Width, img.Height);
      BitmapData resultData = resultImage.LockBits(new Rectangle(0, 0, resultImage.Width, resultImage.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
      Marshal.Copy(resultBuffer, 0, resultData.Scan0, resultBuffer.Length);
      resultImage.UnlockBits(resultData);

      return resultImage;
   }

   /// <summary>
   /// filter selects the effect: values up to 12 change bmp's own pixels and then save it, while 13
   /// to 19 build a new filtered bitmap and save that to destinationPath.
   /// </summary>
   public static void ProcessImageFile(string sourcePath, string destinationPath, int filter)
   {
      // The using block disposes the loaded image on every path, including the early returns.
      using (Bitmap bmp = (Bitmap)Image.FromFile(sourcePath))
      {
         //check indexed colour pixels
         if (bmp.PixelFormat == PixelFormat.Format1bppIndexed || bmp.PixelFormat == PixelFormat.Format4bppIndexed || bmp.PixelFormat == PixelFormat.Format8bppIndexed || bmp.PixelFormat == PixelFormat.Indexed)
         {
            // Indexed formats store palette indices rather than colour bytes, so they are saved as
            // they are without any filtering.
            bmp.Save(destinationPath);
            return;
         }

         // Codes of 0 or below also take this branch. They match no case, so the image is locked
         // and saved unchanged.
         if (filter <= 12)
         {
            // The bits are locked read-write in bmp's own pixel format, so the writes through the
            // pointer change bmp itself, and the save below stores them once the bits are
            // unlocked.
            BitmapData bitmapData = bmp.LockBits(new Rectangle(Point.Empty, bmp.Size), ImageLockMode.ReadWrite, bmp.PixelFormat);
            // The step between pixels follows the file's own format: 4 bytes for 32bpp and 3 for
            // 24bpp. Offsets 0, 1 and 2 are treated as blue, green and red.
            int bytePerPixel = Image.GetPixelFormatSize(bitmapData.PixelFormat) / 8;

            unsafe
            {
               //Pointer to pixls
               byte* ptrFirstPixel = (byte*)(void*)bitmapData.Scan0;

               for (int y = 0; y < bitmapData.Height; y++)
               {
                  //Get the current line
                  byte* currentLineBegin = ptrFirstPixel + (y * bitmapData.Stride);

                  for (int x = 0; x < bitmapData.Width; x++)
                  {
                     byte blue, green, red;
                     byte g;
                     byte temp;
                     switch (filter)
                     {
                        // Every byte is replaced by the same weighted gray, 0.3 red + 0.59 green +
                        // 0.11 blue, truncated. For example, (B,G,R) = (0,0,255) gives 76.
                        case 1:
                           blue = *currentLineBegin;
                           green = currentLineBegin[1];
                           red = currentLineBegin[2];

                           g = (byte)((0.3 * red) + (0.59 * green) + (0.11 * blue));

                           currentLineBegin[0] = g;
                           currentLineBegin[1] = g;
                           currentLineBegin[2] = g;
                           break;
                        // Only byte 2 survives; codes 3 and 4 keep only byte 1 and only byte 0 in
                        // the same way.
                        case 2:
                           currentLineBegin[0] = 0;//blue
                           currentLineBegin[1] = 0;//green
                           break;
                        case 3:
                           currentLineBegin[0] = 0;//blue
                           currentLineBegin[2] = 0;//red
                           break;
                        case 4:
                           currentLineBegin[1] = 0;//green
                           currentLineBegin[2] = 0;//red
                           break;
                        // The pixel is grayed first, then red is raised by 40 and green by 20,
                        // both saturating. With a gray of 230, red is over 215 and becomes 255,
                        // while green is not over 235 and becomes 250.
                        case 5:
                           blue = *currentLineBegin;
                           green = currentLineBegin[1];
                           red = currentLineBegin[2];

                           g = (byte)((0.3 * red) + (0.59 * green) + (0.11 * blue));
                           currentLineBegin[0] = g;
                           currentLineBegin[1] = g;
                           currentLineBegin[2] = g;
                           //Increase by  40 unit red channel
                           if (currentLineBegin[2] > 255 - 40)
                           {
                              currentLineBegin[2] = 255;
                           }
                           else
                           {
                              currentLineBegin[2] = (byte)(currentLineBegin[2] + 40);
                           }
                           if (currentLineBegin[1] > 255 - 20)
                           {
                              currentLineBegin[1] = 255;
                           }
                           else
                           {
                              currentLineBegin[1] = (byte)(currentLineBegin[1] + 20);
                           }
                           break;
                        // Each colour byte becomes 255 minus itself, leaving the fourth byte
                        // untouched.
                        case 6:
                           currentLineBegin[0] = (byte)(255 - currentLineBegin[0]);//blue
                           currentLineBegin[1] = (byte)(255 - currentLineBegin[1]);//green
                           currentLineBegin[2] = (byte)(255 - currentLineBegin[2]);//red
                           break;
                        // This is the same as code 5 with twice the shift: red +80 and green +40,
                        // each capped at 255.
                        case 7:
                           blue = *currentLineBegin;
                           green = currentLineBegin[1];
                           red = currentLineBegin[2];

                           g = (byte)((0.3 * red) + (0.59 * green) + (0.11 * blue));
                           currentLineBegin[0] = g;
                           currentLineBegin[1] = g;
                           currentLineBegin[2] = g;

                           if (currentLineBegin[2] > 255 - 80)
                           {
                              currentLineBegin[2] = 255;
                           }
                           else
                           {
                              currentLineBegin[2] = (byte)(currentLineBegin[2] + 80);
                           }
                           if (currentLineBegin[1] > 255 - 40)
                           {
                              currentLineBegin[1] = 255;
                           }
                           else
                           {
                              currentLineBegin[1] = (byte)(currentLineBegin[1] + 40);
                           }
                           break;
                        // The three colour bytes rotate: the new byte 0 is old byte 1, the new
                        // byte 1 is old byte 2, and the new byte 2 is old byte 0.
                        case 8:
                           temp = currentLineBegin[0];
                           currentLineBegin[0] = currentLineBegin[1];
                           currentLineBegin[1] = currentLineBegin[2];
                           currentLineBegin[2] = temp;
                           break;
                        // This is the opposite rotation: the new byte 0 is old byte 2, the new
                        // byte 1 is old byte 0, and the new byte 2 is old byte 1.
                        case 9:
                           temp = currentLineBegin[0];
                           currentLineBegin[0] = currentLineBegin[2];
                           currentLineBegin[2] = currentLineBegin[1];
                           currentLineBegin[1] = temp;
                           break;
                        // Codes 10, 11 and 12 each swap one pair of bytes: 0 and 2, then 0 and 1,
                        // then 1 and 2.
                        case 10:
                           temp = currentLineBegin[0];
                           currentLineBegin[0] = currentLineBegin[2];
                           currentLineBegin[2] = temp;
                           break;
                        case 11:
                           temp = currentLineBegin[1];
                           currentLineBegin[1] = currentLineBegin[0];
                           currentLineBegin[0] = temp;
                           break;
                        case 12:
                           temp = currentLineBegin[1];
                           currentLineBegin[1] = currentLineBegin[2];
                           currentLineBegin[2] = temp;
                           break;
                     }
                     //Go to the next pixel
                     currentLineBegin += bytePerPixel;
                  }
               }
            }

            // The bits are unlocked before saving, because GDI+ only writes the pointer edits back
            // into bmp when it is unlocked.
            bmp.UnlockBits(bitmapData);
            bmp.Save(destinationPath);
            return;
         }

         // The timer covers both the filtering and the save. Codes above 19 match no case, so
         // nothing is written and only the time check runs.
         DateTime preedgeworktime = DateTime.Now;
         switch (filter)
         {
            case 13:
               EdgeWork(bmp, outline4way(), 1, 0, true, false).Save(destinationPath);
               break;
            case 14:
               EdgeWork(bmp, Sharpen5x5Kernel(), 1, 0, true, false).Save(destinationPath);
               break;
            // The first pass grays, blurs and inverts the image. The second pass sharpens that
            // inverted blur in colour and inverts it again.
            case 15:
               EdgeWork(EdgeWork(bmp, Gaussian5x5Kernel(), 1.0 / 256.0, 0, true, true), Sharpen5x5Kernel(), 1, 0, false, true).Save(destinationPath);
               break;
            // Each channel becomes the Sobel gradient length, inverted, so edges come out dark on
            // white.
            case 16:
               ConvolveGradientMagnitude(bmp, SobelXKernel(), SobelYKernel(), 0.5, 0, false, true).Save(destinationPath);
               break;
            case 17:
               EdgeWork(bmp, outlinecolour(), 1, 128, true, false).Save(destinationPath);
               break;
            // 10 levels and filterSize 10 give a 9×9 window, because (10-1)/2 = 4.
            case 18:
               ModeFilter(bmp, 10, 10).Save(destinationPath);
               break;
            // 5 levels, a 5×5 window, and a similarity threshold of 50 for the mask.
            case 19:
               ModeFilterWithMask(bmp, 5, 5, 50).Save(destinationPath);
               break;
         }
         // The localized message is shown only when the filter and save took more than two seconds
         // and AppConfig.ShutDownWhenFinished is set.
         if ((DateTime.Now - preedgeworktime).TotalSeconds > 2.0 && AppConfig.ShutDownWhenFinished)
         {
            MessageDialog.Show(LocalizationHelper.GetString(880), false, false);
         }
         return;
      }
   }
}
