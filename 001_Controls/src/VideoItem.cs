/*
 * Shows a list of image files in two stacked ImageSlots that TransitionHost switches between.
 * RefreshItems rebuilds Files from a folder or from FileList, then loads the current file into the
 * slot picked by ShowFirst. Arrange, cursor and playing-state calls are passed on to both slots. A
 * size change in either slot is raised again as this item's own size-changed event. Activate
 * starts the transitions and RefreshItems stops them first.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

public sealed class VideoItem : ContentPanel2
{
    /// <summary>
    /// Holds the combined handlers; it is only changed by the compare-and-swap loops below.
    /// </summary>
    private EventHandler _sizeChanged;
    private ImageSlot left = new ImageSlot();
    private ImageSlot right = new ImageSlot();

    public VideoItem()
    {
        CardType = Card.tgp4;

        SetContent(ContentGrid);

        left.RenderTransform = null;
        right.RenderTransform = null;

        left.RenderTransformOrigin = new Point(0.0d, 0.0d);
        right.RenderTransformOrigin = new Point(0.0d, 0.0d);

        ContentGrid.Children.Add(left);
        ContentGrid.Children.Add(right);
        // Both slots are added to the same grid before TransitionHost gets them, so they overlap.
        TransitionHost.Attach(left, right);

        left.AddSizeChangedHandler(OnSlotSizeChanged);
        right.AddSizeChangedHandler(OnSlotSizeChanged);
    }

    public void AddSizeChangedHandler(EventHandler e)
    {
        EventHandler eventHandler = _sizeChanged;
        EventHandler handler;

        // Delegates are immutable, so the loop builds a new combined delegate and stores it only
        // if _sizeChanged still holds the value it was built from; if another thread changed it
        // meanwhile, the loop retries with the newer value, and no add is lost.
        do
        {
            handler = eventHandler;

            EventHandler value = (EventHandler) Delegate.Combine(handler, e);

            eventHandler = System.Threading.Interlocked.CompareExchange(ref _sizeChanged, value, handler);

        } while (eventHandler != handler);
    }

    public void RemoveSizeChangedHandler(EventHandler e)
    {
        EventHandler eventHandler = _sizeChanged;
        EventHandler handler;

        do
        {
            handler = eventHandler;

            // Same retry loop as adding; removing a handler that was never added leaves the list
            // as it was.
            EventHandler value = (EventHandler) Delegate.Remove(handler, e);

            eventHandler = System.Threading.Interlocked.CompareExchange(ref _sizeChanged, value, handler);

        } while (eventHandler != handler);
    }

    /// <inheritdoc />
    public override void DetachChildren()
    {
        // Both slots are activated before the base class detaches the children.
        left.Activate();
        right.Activate();
        base.DetachChildren();
    }

    /// <inheritdoc />
    public override void RefreshItems()
    {
        // Does nothing during shutdown, leaving Files and the slots as they are.
        if (AppConfig.IsShuttingDown)
        {
            return;
        }

        // Transitions are stopped before Files is cleared, and only Activate starts them again.
        TransitionHost.Stop();

        Files.Clear();

        // Modes 0 and 3 scan one folder, top level only, with a fixed pattern: the working path,
        // or SourceFolder for mode 3; any other mode copies FileList.
        if (SourceMode == 0 || SourceMode == 3)
        {
            string folder = AppConfig.GetWorkingFilePath();

            if (SourceMode == 3)
            {
                folder = SourceFolder;
            }

            string[] found = AppConfig.GetFiles(folder, StringTable.Get(-2080722303), SearchOption.TopDirectoryOnly, 0);
            for (var i = 0; i < found.Length; i++)
            {
                Files.Add(found[i]);
            }
        }
        else
        {
            for (var i = 0; i < FileList.Count; i++)
            {
                Files.Add(FileList[i]);
            }
        }

        // With no files both slots show the placeholder, and with one file both show it, so a
        // transition never reveals an empty slot.
        if (Files.Count == 0)
        {
            left.ShowFile(AppConfig.PlaceholderImagePath);
            right.ShowFile(AppConfig.PlaceholderImagePath);
        }
        else if (Files.Count == 1)
        {
            left.ShowFile(Files[0]);
            right.ShowFile(Files[0]);
        }
        else
        {
            // With two or more files, SelectNext moves CurrentIndex, and only the slot chosen by
            // ShowFirst is loaded.
            SelectNext();

            if (ShowFirst)
            {
                left.ShowFile(Files[CurrentIndex]);
            }
            else
            {
                right.ShowFile(Files[CurrentIndex]);
            }
        }

        base.RefreshItems();
    }

    public override void IsPlaying(bool value)
    {
        base.IsPlaying(value);

        left.IsPlaying(value);
        right.IsPlaying(value);
    }

    public override void ArrangeWidth(double value)
    {
        base.ArrangeWidth(value);
        var border = 0.0d;

        if (HasFrame())
        {
            border = GetFrameThickness();
        }

        double width;
        // Slot size is the item size minus frame and inner margin on both sides: 400 with a frame
        // of 2 and a margin of 8 gives 400 - (2 + 8) * 2 = 380.
        right.ArrangeWidth(width = value - (border + GetInnerMargin()) * 2.0d);
        left.ArrangeWidth(width);
    }

    public override void ArrangeHeight(double value)
    {
        base.ArrangeHeight(value);
        var border = 0.0d;

        if (HasFrame())
        {
            border = GetFrameThickness();
        }

        double height;
        right.ArrangeHeight(height = value - (border + GetInnerMargin()) * 2.0d);
        left.ArrangeHeight(height);
    }

    /// <inheritdoc />
    public override void Activate()
    {
        base.Activate();

        // This call is the override above, so both slots start playing too.
        IsPlaying(true);

        TransitionHost.Start();
    }

    private void OnSlotSizeChanged(object sender, EventArgs e)
    {
        // Raised with this item as sender and empty args, no matter which slot changed size.
        _sizeChanged?.Invoke(this, new EventArgs());
    }

    /// <inheritdoc />
    public override void ApplyCursor(Cursor cursor)
    {
        base.ApplyCursor(cursor);
        this.SetElementCursor(left, cursor);
        this.SetElementCursor(right, cursor);
    }

    /// <inheritdoc />
    public override void OnRefreshed(object sender, EventArgs e)
    {
        base.OnRefreshed(sender, e);

        // Only the slot ShowFirst selects reloads the current file, between BeginRefresh and
        // EndRefresh; with no files nothing is loaded.
        BeginRefresh();

        if (Files.Count > 0)
        {
            if (ShowFirst)
            {
                left.ShowFile(Files[CurrentIndex]);
            }
            else
            {
                right.ShowFile(Files[CurrentIndex]);
            }
        }

        EndRefresh();
    }

    // MainWindow.CreateItem's name for AddSizeChangedHandler.
    public void SetCompletedHandler(EventHandler handler) => AddSizeChangedHandler(handler);
}
