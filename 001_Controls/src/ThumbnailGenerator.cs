/*
 * Renders a grid of media thumbnails into one bitmap for GridImage. An optional frame image is
 * drawn behind each cell. An empty list shows a single placeholder cell. Otherwise each cell's row
 * and column come from its index in row-major or column-major order, offset into the list by
 * FirstVisibleIndex. Video files use a .jpg still beside them, which CaptureVideoFrame creates
 * synchronously if it is missing. A selection outline is drawn last, and the bitmap is sized from
 * the margins, cell sizes and spacing.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;


public class ThumbnailGenerator : ContentPanel
{
    public ThumbnailGenerator()
    {
        CardType = Card.MoviePlayer;
    }

    /// <summary>
    /// Saves one still of a video as path + ".jpg" and its size as "W,H" in path + ".txt". frame is
    /// a position in seconds, not a frame index. The caller is blocked for delay seconds.
    /// </summary>
    public static void CaptureVideoFrame(string path, int delay, int frame)
    {
        // The player is muted, and scrubbing lets a paused player render the frame at Position.
        MediaPlayer player = new MediaPlayer() { Volume = 0.0, ScrubbingEnabled = true };
        player.Open(new Uri(path));
        player.Pause();
        player.Position = TimeSpan.FromSeconds(frame);
        Thread.Sleep(delay * 1000);
        int width = player.NaturalVideoWidth;
        int height = player.NaturalVideoHeight;

        // The natural size is 0 while the media has not finished opening, so the code falls back
        // to 640x480.
        if (width == 0)
        {
            width = 640;
        }

        if (height == 0)
        {
            height = 480;
        }
      
        RenderTargetBitmap bmp = new RenderTargetBitmap(width, height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
        DrawingVisual dv = new DrawingVisual();
        using (DrawingContext dc = dv.RenderOpen())
        {
            dc.DrawVideo(player, new Rect(0, 0, width, height));
        }

        bmp.Render(dv);

        BitmapEncoder encoder;
        BitmapFrame frame2;
        // The frame is frozen before being handed to the encoder.
        frame2 = (System.Windows.Media.Imaging.BitmapFrame.Create(bmp).GetCurrentValueAsFrozen() as BitmapFrame);

        encoder = new JpegBitmapEncoder();
        encoder.Frames.Add(frame2);
        using (FileStream savestream = System.IO.File.OpenWrite(path + ".jpg"))
        {
            encoder.Save(savestream);
        }
    
        // The file holds the width and height used for the still, for example "640,480".
        File.WriteAllText(path + ".txt", width + "," + height);
        player.Close();
    }

    public override void RenderThumbnail()
    {
        if (AppConfig.bbg)
        {
            // When this flag is set, nothing is rendered and GridImage is left unchanged.
            return;
        }

        DrawingVisual visual = new DrawingVisual();
        // The context must be closed (see the dc.Close call below) before the visual is rendered
        // into the bitmap.
        DrawingContext dc = visual.RenderOpen();
        ImageSource frameImage = null;
        bool hasFrame = false;

        // OuterMargin starts at 0 and grows to fit the selection pen width and the frame overhang
        // (GetFrameOverhang) so neither is clipped at the bitmap edge.
        OuterMargin = 0;
        if (GetShowSelection())
        {
            OuterMargin = GetSelectionWidth();
        }

        if (GetShowFrame())
        {
            if (GetFrameOverhang() > OuterMargin)
            {
                OuterMargin = GetFrameOverhang();
            }

            if (File.Exists(GetFrameImage()))
            {
                frameImage = DrawingHelpers.LoadImage(GetFrameImage());
                hasFrame = true;
            }
        }

        // With an empty list, one cell at the margin shows the placeholder.
        if (ThumbnailPaths.Count == 0)
        {
            if (hasFrame)
            {
                dc.DrawImage(frameImage, new Rect(OuterMargin - GetFrameOverhang(), OuterMargin - GetFrameOverhang(), ItemWidth() + GetFrameOverhang() * 2, ItemHeight() + GetFrameOverhang() * 2));
            }

            ImageSource placeholder = DrawingHelpers.LoadImage(AppConfig.azy);
            // Fill stretches the image to the cell; otherwise it is fitted and centred. For
            // example, a 100x100 cell with a 100x75 fit is offset 12.5 from the top.
            if (GetFillCells())
            {
                dc.DrawImage(placeholder, new Rect(OuterMargin, OuterMargin, ItemWidth(), ItemHeight()));
            }
            else
            {
                double fitWidth, fitHeight;
                AppConfig.FitSize((double)AppConfig.awg, (double)AppConfig.awh, ItemWidth(), ItemHeight(), out fitWidth, out fitHeight);
                dc.DrawImage(placeholder, new Rect(OuterMargin + (ItemWidth() - fitWidth) / 2, OuterMargin + (ItemHeight() - fitHeight) / 2, fitWidth, fitHeight));
            }
        }
        else
        {
            // The loop visits every grid cell, and the bounds check below skips cells with no
            // item.
            for (int index = 0; index < GetRows() * GetColumns(); index++)
            {
                double row, column;
                if (GetColumnMajor())
                {
                    // Column-major order fills each column top to bottom. With GetRows() = 3, index 4
                    // gives row 1, column 1.
                    row = index % GetRows();
                    column = index / GetRows();
                }
                else
                {
                    // Row-major order. With 4 columns, index 5 gives column 1, row 1.
                    column = index % GetColumns();
                    row = index / GetColumns();
                }

                // FirstVisibleIndex offsets into the list, like a page start. Cells past the end of the list
                // stay empty.
                if (index + FirstVisibleIndex < ThumbnailPaths.Count)
                {
                    // For example, with OuterMargin 5, cell width 100 and spacing 10, column 2
                    // starts at 5 + 2*110 = 225.
                    double cellLeft = OuterMargin + column * (ItemWidth() + GetSpacing());
                    double cellTop = OuterMargin + row * (ItemHeight() + GetSpacing());

                    if (hasFrame)
                    {
                        dc.DrawImage(frameImage, new Rect(cellLeft - GetFrameOverhang(), cellTop - GetFrameOverhang(), ItemWidth() + GetFrameOverhang() * 2, ItemHeight() + GetFrameOverhang() * 2));
                    }

                    string path = ThumbnailPaths[index + FirstVisibleIndex];
                    if (File.Exists(path))
                    {
                        Rect cellRect = new Rect(cellLeft, cellTop, ItemWidth(), ItemHeight());
                        // The rounded clip is popped after the image is drawn, and each opacity
                        // push is popped straight after its rectangle.
                        dc.PushClip(new RectangleGeometry(cellRect, CornerRadius(), CornerRadius()));

                        ImageSource thumbnail;
                        if (AppConfig.IsImageFile(path))
                        {
                            thumbnail = DrawingHelpers.LoadImage(path);
                        }
                        else
                        {
                            // A video still is generated only once, at the one-second position,
                            // and each missing still blocks this render for one second.
                            if (!File.Exists(path + ".jpg"))
                            {
                                CaptureVideoFrame(path, 1, 1);
                            }
                            thumbnail = DrawingHelpers.LoadImage(path + ".jpg");
                        }

                        if (GetFillCells())
                        {
                            // A faint white backing is drawn under the image, showing where the
                            // image is transparent.
                            dc.PushOpacity(0.05);
                            dc.DrawRectangle(new SolidColorBrush(Colors.White), null, cellRect);
                            dc.Pop();
                            dc.DrawImage(thumbnail, cellRect);
                        }
                        else
                        {
                            double fitWidth, fitHeight;
                            AppConfig.FitSize((double)AppConfig.awg, (double)AppConfig.awh, ItemWidth(), ItemHeight(), out fitWidth, out fitHeight);
                            Rect fitRect = new Rect(cellLeft + (ItemWidth() - fitWidth) / 2, cellTop + (ItemHeight() - fitHeight) / 2, fitWidth, fitHeight);
                            dc.PushOpacity(0.01);
                            dc.DrawRectangle(new SolidColorBrush(Colors.White), null, fitRect);
                            dc.Pop();
                            dc.DrawImage(thumbnail, fitRect);
                        }

                        dc.Pop();
                    }
                }
            }
        }

        // The selected index is a cell position and is not offset by FirstVisibleIndex. The
        // rectangle is shifted up and left by half the pen width.
        if (GetShowSelection() && GetSelectedIndex() > -1)
        {
            double selectedRow, selectedColumn;
            if (GetColumnMajor())
            {
                selectedRow = GetSelectedIndex() % GetRows();
                selectedColumn = GetSelectedIndex() / GetRows();
            }
            else
            {
                selectedRow = GetSelectedIndex() / GetColumns();
                selectedColumn = GetSelectedIndex() % GetColumns();
            }

            dc.DrawRoundedRectangle(Brushes.Transparent, new Pen(new SolidColorBrush(GetSelectionColor()), GetSelectionWidth()), new Rect(OuterMargin + selectedColumn * (ItemWidth() + GetSpacing()) - GetSelectionWidth() / 2, OuterMargin + selectedRow * (ItemHeight() + GetSpacing()) - GetSelectionWidth() / 2, ItemWidth(), ItemHeight()), CornerRadius(), CornerRadius());
        }

        dc.Close();

        // Bitmap size is both margins plus n cells and n-1 gaps. For example, OuterMargin 5, three columns
        // 100 wide, gap 10: 10 + 3*110 - 10 = 330.
        RenderTargetBitmap bitmap = new RenderTargetBitmap(OuterMargin * 2 + GetColumns() * ((int)ItemWidth() + GetSpacing()) - GetSpacing(), OuterMargin * 2 + GetRows() * ((int)ItemHeight() + GetSpacing()) - GetSpacing(), 96, 96, PixelFormats.Pbgra32);
        bitmap.Render(visual);
        // The finished bitmap replaces the GridImage source.
        GridImage.Source = bitmap;
        GridImage.CacheBitmapSize();
    }
}
