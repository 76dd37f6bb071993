using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

/// <summary>
/// A picker: its entries (picture files or texts) are drawn into one bitmap as a grid of rows x
/// columns cells, a page at a time, with the picked cell outlined (ItemPanel in the editor's
/// files). A press on a cell picks that entry and hands it to the command handler, which does
/// with it what ItemType says.
/// </summary>
public class ContentPanel : BaseItem
{
    public delegate void CommandHandler(ContentPanel panel, string command);

    private CommandHandler commandHandler;
    private int rows = 1;
    private int columns = 1;
    private int spacing;
    private int selected = -1;
    private bool showSelection = true;
    private int selectionWidth = 4;
    private Color selectionColor = Colors.White;
    private bool showFrame;
    private string frameImage = string.Empty;
    private int frameOverhang;
    private bool fillCells;
    private bool columnMajor;
    private double cellRadius;

    /// <summary>
    /// The entries, in order.
    /// </summary>
    public List<string> ThumbnailPaths = new List<string>();

    /// <summary>
    /// The drawn grid.
    /// </summary>
    public readonly HitTestImage GridImage = new HitTestImage();

    /// <summary>
    /// Index of the first entry on the page shown.
    /// </summary>
    public int FirstVisibleIndex;

    /// <summary>
    /// The outer margin of the bitmap, worked out on each draw.
    /// </summary>
    protected int OuterMargin;

    /// <summary>
    /// What the window does with a picked entry (MainWindow.HandleCommand).
    /// </summary>
    public ItemKind ItemType = ItemKind.Preview;
    public string HeaderText = string.Empty;

    public ContentPanel()
    {
        GridImage.Stretch = Stretch.Fill;
        SetContent(GridImage);
    }

    public List<string> Entries => ThumbnailPaths;
    public void SetCommandHandler(CommandHandler handler) => commandHandler = handler;

    public void SetEntries(List<string> entries, bool draw)
    {
        ThumbnailPaths = new List<string>(entries);
        FirstVisibleIndex = 0;
        selected = -1;
        if (draw)
        {
            RenderThumbnail();
        }
    }

    public int GetRows() => rows;
    public int GetColumns() => columns;
    public int GetSpacing() => spacing;
    public int GetSelectedIndex() => selected;
    public bool GetShowSelection() => showSelection;
    public int GetSelectionWidth() => selectionWidth;
    public Color GetSelectionColor() => selectionColor;
    public bool GetShowFrame() => showFrame;
    public string GetFrameImage() => frameImage;
    public int GetFrameOverhang() => frameOverhang;
    public bool GetFillCells() => fillCells;
    public bool GetColumnMajor() => columnMajor;
    public new double CornerRadius() => cellRadius;

    public void SetRows(int value)
    {
        rows = value < 1 ? 1 : value;
        RenderThumbnail();
    }

    public void SetColumns(int value)
    {
        columns = value < 1 ? 1 : value;
        RenderThumbnail();
    }

    public void SetSpacing(int value)
    {
        spacing = value < 0 ? 0 : value;
        RenderThumbnail();
    }

    /// <summary>
    /// A cell's size: the drawn area less the margins and the gaps, shared by the columns (rows).
    /// </summary>
    public double ItemWidth() => Math.Max(1.0, (InUsedWidth - OuterMargin * 2 + spacing) / columns - spacing);
    public double ItemHeight() => Math.Max(1.0, (InUsedHeight - OuterMargin * 2 + spacing) / rows - spacing);

    /// <summary>
    /// Draws the grid; the panels that show pictures override it. The base draws each entry as
    /// its text.
    /// </summary>
    public virtual void RenderThumbnail()
    {
        if (AppConfig.bbg)
        {
            return;
        }
        OuterMargin = showSelection ? selectionWidth : 0;
        DrawingVisual visual = new DrawingVisual();
        using (DrawingContext dc = visual.RenderOpen())
        {
            for (int index = 0; index < rows * columns && index + FirstVisibleIndex < ThumbnailPaths.Count; index++)
            {
                Rect cell = CellRect(index);
                FormattedText text = new FormattedText(ThumbnailPaths[index + FirstVisibleIndex], CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(GetFontFamily()), GetFontSize(), GetForegroundBrush());
                text.MaxTextWidth = cell.Width;
                text.MaxTextHeight = cell.Height;
                text.TextAlignment = TextAlignment.Center;
                dc.DrawText(text, new Point(cell.Left, cell.Top + Math.Max(0.0, (cell.Height - text.Height) / 2)));
            }
            if (showSelection && selected >= FirstVisibleIndex && selected < FirstVisibleIndex + rows * columns)
            {
                Rect cell = CellRect(selected - FirstVisibleIndex);
                dc.DrawRoundedRectangle(Brushes.Transparent, new Pen(new SolidColorBrush(selectionColor), selectionWidth), cell, cellRadius, cellRadius);
            }
        }
        System.Windows.Media.Imaging.RenderTargetBitmap bitmap = new System.Windows.Media.Imaging.RenderTargetBitmap(Math.Max(1, (int)InUsedWidth), Math.Max(1, (int)InUsedHeight), 96, 96, PixelFormats.Pbgra32);
        bitmap.Render(visual);
        GridImage.Source = bitmap;
        GridImage.CacheBitmapSize();
    }

    /// <summary>
    /// Cell of the index-th place on the page, in the same order RenderThumbnail fills them.
    /// </summary>
    private Rect CellRect(int index)
    {
        int row = columnMajor ? index % rows : index / columns;
        int column = columnMajor ? index / rows : index % columns;
        return new Rect(OuterMargin + column * (ItemWidth() + spacing), OuterMargin + row * (ItemHeight() + spacing), ItemWidth(), ItemHeight());
    }

    /// <summary>
    /// Picks the entry under the pointer and hands it on; a press between cells or past the
    /// last entry does nothing. The window calls it from its press handler.
    /// </summary>
    public void HandleMouseDown(MouseButtonEventArgs e)
    {
        Point point = e.GetPosition(GridImage);
        if (GridImage.ActualWidth > 0 && GridImage.ActualHeight > 0)
        {
            point = new Point(point.X * InUsedWidth / GridImage.ActualWidth, point.Y * InUsedHeight / GridImage.ActualHeight);
        }
        for (int index = 0; index < rows * columns && index + FirstVisibleIndex < ThumbnailPaths.Count; index++)
        {
            if (CellRect(index).Contains(point))
            {
                Pick(index + FirstVisibleIndex);
                return;
            }
        }
    }

    public void Prepare() => OnInitialized();
    public void Select(int index) => SelectIndex(index);

    /// <summary>
    /// Outlines the entry at index (-1 for none), turning to the page that holds it.
    /// </summary>
    public void SelectIndex(int index)
    {
        selected = index < ThumbnailPaths.Count ? index : -1;
        if (selected > -1)
        {
            FirstVisibleIndex = selected - selected % (rows * columns);
        }
        RenderThumbnail();
    }

    public void SelectNext()
    {
        if (ThumbnailPaths.Count > 0)
        {
            Pick(selected + 1 < ThumbnailPaths.Count ? selected + 1 : 0);
        }
    }

    public void SelectPrevious()
    {
        if (ThumbnailPaths.Count > 0)
        {
            Pick(selected > 0 ? selected - 1 : ThumbnailPaths.Count - 1);
        }
    }

    private void Pick(int index)
    {
        SelectIndex(index);
        commandHandler?.Invoke(this, ThumbnailPaths[index]);
    }

    /// <summary>
    /// Turns to the next page; past the last page it starts again at the first when wrap is
    /// set. The picked entry stays picked when keep is set.
    /// </summary>
    public void ShowMore(bool keep, bool wrap)
    {
        int page = rows * columns;
        if (FirstVisibleIndex + page < ThumbnailPaths.Count)
        {
            FirstVisibleIndex += page;
        }
        else if (wrap)
        {
            FirstVisibleIndex = 0;
        }
        if (!keep)
        {
            selected = -1;
        }
        RenderThumbnail();
    }

    public void ShowPrevious(bool keep, bool wrap)
    {
        int page = rows * columns;
        if (FirstVisibleIndex - page >= 0)
        {
            FirstVisibleIndex -= page;
        }
        else if (wrap && ThumbnailPaths.Count > 0)
        {
            FirstVisibleIndex = (ThumbnailPaths.Count - 1) / page * page;
        }
        if (!keep)
        {
            selected = -1;
        }
        RenderThumbnail();
    }

    /// <summary>
    /// Runs when the panel is first shown and on each load.
    /// </summary>
    public virtual void OnInitialized() => RenderThumbnail();

    public override void OnLoaded()
    {
        base.OnLoaded();
        OnInitialized();
    }

    public override void OnWidthChanged(double width)
    {
        base.OnWidthChanged(width);
        RenderThumbnail();
    }

    public override void OnHeightChanged(double height)
    {
        base.OnHeightChanged(height);
        RenderThumbnail();
    }

    public override string DescribeState()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine(base.DescribeState());
        Line(text, "ItemType", (int)ItemType);
        Line(text, "Header", HeaderText);
        Line(text, "Entries", string.Join("|", ThumbnailPaths));
        Line(text, "Rows", rows);
        Line(text, "Columns", columns);
        Line(text, "Spacing", spacing);
        Line(text, "ShowSelection", showSelection);
        Line(text, "SelectionWidth", selectionWidth);
        Line(text, "SelectionColor", selectionColor);
        Line(text, "ShowFrame", showFrame);
        Line(text, "FrameImage", frameImage);
        Line(text, "FrameOverhang", frameOverhang);
        Line(text, "FillCells", fillCells);
        Line(text, "ColumnMajor", columnMajor);
        Line(text, "CellRadius", cellRadius);
        return text.ToString().TrimEnd();
    }

    public override void SetProperty(string name, string text)
    {
        switch (name)
        {
            case "ItemType": ItemType = (ItemKind)Convert.ToInt32(text); break;
            case "Header": HeaderText = text; break;
            case "Entries": ThumbnailPaths = new List<string>(text.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)); break;
            case "Rows": rows = Math.Max(1, Convert.ToInt32(text)); break;
            case "Columns": columns = Math.Max(1, Convert.ToInt32(text)); break;
            case "Spacing": spacing = Convert.ToInt32(text); break;
            case "ShowSelection": showSelection = Convert.ToBoolean(text); break;
            case "SelectionWidth": selectionWidth = Convert.ToInt32(text); break;
            case "SelectionColor": selectionColor = ParseColor(text); break;
            case "ShowFrame": showFrame = Convert.ToBoolean(text); break;
            case "FrameImage": frameImage = text; break;
            case "FrameOverhang": frameOverhang = Convert.ToInt32(text); break;
            case "FillCells": fillCells = Convert.ToBoolean(text); break;
            case "ColumnMajor": columnMajor = Convert.ToBoolean(text); break;
            case "CellRadius": cellRadius = AppConfig.ParseDouble(text); break;
            default: base.SetProperty(name, text); break;
        }
    }
}
