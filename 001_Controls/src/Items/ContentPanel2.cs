using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

/// <summary>
/// An item that shows a list of files (or texts) one after another in two slots: the next entry
/// goes into the slot not on screen and the two then cross-fade. The list comes from the working
/// folder (mode 0), the chosen folder (mode 3) or the chosen entries (any other mode; mode 2
/// takes the entries as the texts themselves). A timer moves on every display duration while the
/// item plays.
/// </summary>
public class ContentPanel2 : BaseItem
{
    /// <summary>
    /// The item's two slots and their cross-fade. VideoItem and AudioItem call it TransitionHost,
    /// TextPanel MediaPresenter.
    /// </summary>
    public sealed class SlotPair
    {
        private readonly ContentPanel2 owner;
        private FrameworkElement first;
        private FrameworkElement second;

        public SlotPair(ContentPanel2 owner) => this.owner = owner;

        public void Attach(FrameworkElement a, FrameworkElement b)
        {
            first = a;
            second = b;
            Prepare();
        }

        public void Register(FrameworkElement a, FrameworkElement b) => Attach(a, b);
        public void SetTextElements(FrameworkElement a, FrameworkElement b) => Attach(a, b);

        /// <summary>
        /// Shows the slot the owner's ShowFirst points at, the other one hidden.
        /// </summary>
        public void Prepare()
        {
            Stop();
            if (first != null)
            {
                first.Opacity = owner.ShowFirst ? 1.0 : 0.0;
                second.Opacity = owner.ShowFirst ? 0.0 : 1.0;
            }
        }

        /// <summary>
        /// Fades to the slot ShowFirst points at.
        /// </summary>
        public void Start()
        {
            if (first == null)
            {
                return;
            }
            Duration duration = new Duration(TimeSpan.FromSeconds(owner.TransitionSeconds));
            FrameworkElement shown = owner.ShowFirst ? first : second;
            FrameworkElement hidden = owner.ShowFirst ? second : first;
            Panel.SetZIndex(shown, 1);
            Panel.SetZIndex(hidden, 0);
            shown.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(1.0, duration));
            hidden.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0.0, duration));
        }

        /// <summary>
        /// Ends a running fade where it is.
        /// </summary>
        public void Stop()
        {
            if (first == null)
            {
                return;
            }
            foreach (FrameworkElement slot in new[] { first, second })
            {
                double opacity = slot.Opacity;
                slot.BeginAnimation(UIElement.OpacityProperty, null);
                slot.Opacity = opacity;
            }
        }

        public void Release() => Prepare();
        public void Refresh() => Start();

        public void Clear()
        {
            Stop();
            if (first != null)
            {
                first.Opacity = 0.0;
                second.Opacity = 0.0;
            }
        }

        public void SetWidth(double width)
        {
            if (first != null)
            {
                first.Width = Math.Max(0.0, width);
                second.Width = Math.Max(0.0, width);
            }
        }

        public void SetHeight(double height)
        {
            if (first != null)
            {
                first.Height = Math.Max(0.0, height);
                second.Height = Math.Max(0.0, height);
            }
        }
    }

    private readonly SlotPair slots;
    private readonly DispatcherTimer playTimer = new DispatcherTimer();
    private readonly Random random = new Random();
    private string mediaName = string.Empty;

    /// <summary>
    /// The chosen entries (FileList, SpecificFiles), used outside modes 0 and 3.
    /// </summary>
    public List<string> Entries = new List<string>();

    /// <summary>
    /// The entries loaded for this showing (Playlist, MediaExpandos, ItemTexts).
    /// </summary>
    public List<string> Files = new List<string>();
    public int SourceMode;
    public string SourceFolder = string.Empty;
    public string HeaderText = string.Empty;

    /// <summary>
    /// OptionA picks the entries in random order; OptionB and OptionC are kept for the edit
    /// dialog.
    /// </summary>
    public bool OptionA;
    public bool OptionB;
    public bool OptionC;
    public int CurrentIndex = -1;

    /// <summary>
    /// Which slot the next entry goes to (UseFirstPlayer, IsExpando).
    /// </summary>
    public bool ShowFirst = true;
    public int DrawState;
    public double TransitionSeconds = 0.5;

    public ContentPanel2()
    {
        slots = new SlotPair(this);
        playTimer.Tick += (sender, e) => OnPlaybackTick(sender, e);
    }

    public SlotPair TransitionHost => slots;
    public SlotPair MediaPresenter => slots;
    public List<string> FileList => Entries;
    public List<string> SpecificFiles => Entries;
    public List<string> Playlist => Files;
    public List<string> MediaExpandos => Files;
    public List<string> ItemTexts => Files;
    public int MediaType => SourceMode;
    public int OptionIndex { get => SourceMode; set => SourceMode = value; }
    public int SelectionMode { set => SourceMode = value; }
    public string AplicationData => SourceFolder;
    public string Caption { get => SourceFolder; set => SourceFolder = value; }
    public bool AllowMultiple { set => OptionA = value; }
    public bool ShowScrollBar { set => OptionB = value; }
    public int PlaylistIndex => CurrentIndex;
    public int ActiveMediaIndex { get => CurrentIndex; set => CurrentIndex = value; }
    public int ItemIndex => CurrentIndex;
    public bool UseFirstPlayer => ShowFirst;
    public bool IsExpando => ShowFirst;
    public void ClearEntries() => Entries.Clear();
    public void AddEntries(List<string> entries) => Entries.AddRange(entries);

    public void SetItems(List<string> entries)
    {
        ClearEntries();
        AddEntries(entries);
    }

    public void SetItemSpacing(double seconds) => TransitionSeconds = seconds;
    public void SetVisibleCount(int count) => SetLoopCount(count);

    /// <summary>
    /// Moves to the next entry and the other slot: in random order with OptionA (never the same
    /// entry twice running), else in turn from the start again.
    /// </summary>
    public void SelectNext()
    {
        if (Files.Count == 0)
        {
            CurrentIndex = -1;
            return;
        }
        if (OptionA && Files.Count > 1)
        {
            int next;
            do
            {
                next = random.Next(Files.Count);
            }
            while (next == CurrentIndex);
            CurrentIndex = next;
        }
        else
        {
            CurrentIndex = (CurrentIndex + 1) % Files.Count;
        }
        ShowFirst = !ShowFirst;
    }

    public void AdvancePlaylist() => SelectNext();

    /// <summary>
    /// The first entry of a load: a random one with OptionA, else the one set before (the first
    /// at the start).
    /// </summary>
    public void CalculateMediaIndex()
    {
        if (OptionA && Files.Count > 0)
        {
            CurrentIndex = random.Next(Files.Count);
        }
        else if (CurrentIndex < 0 || CurrentIndex >= Files.Count)
        {
            CurrentIndex = 0;
        }
    }

    public void InitPlaylistIndex() => CalculateMediaIndex();
    public void BeginTransition() => slots.Stop();
    public void EndTransition() => slots.Start();
    public void BeginRefresh() => BeginTransition();
    public void EndRefresh() => EndTransition();
    public void StartTransition() => slots.Start();
    public void RefreshLayout() => displayResize();

    /// <summary>
    /// Runs or stops the timer that moves to the next entry; it ticks every display duration
    /// (every second when none is set).
    /// </summary>
    public virtual void IsPlaying(bool playing)
    {
        playTimer.Stop();
        if (playing)
        {
            double seconds = GetDisplayDuration();
            playTimer.Interval = TimeSpan.FromSeconds(seconds > 0.0 ? seconds : 1.0);
            playTimer.Start();
        }
    }

    public virtual void OnPlaybackTick(object sender, EventArgs e) => LoadMediaSource(sender, e);
    public virtual void LoadMediaSource(object sender, EventArgs e) => OnRefreshed(sender, e);
    public virtual void OnRefreshed(object sender, EventArgs e) => SelectNext();

    /// <summary>
    /// Called when the clip of a slot has played to its end.
    /// </summary>
    public virtual void OnMediaEnded(object sender, EventArgs e)
    {
    }

    public virtual void OnStartOffsetChanged(double offset) => StartOffset = offset;
    public virtual string GetMediaFileName() => CurrentIndex >= 0 && CurrentIndex < Files.Count ? Files[CurrentIndex] : string.Empty;

    /// <summary>
    /// Takes the item's source and the name of the media it came from.
    /// </summary>
    public virtual void SetMediaUri(string sourceUriFile, string mediaFile)
    {
        Source = sourceUriFile;
        mediaName = mediaFile ?? string.Empty;
    }

    public bool IsMediaFile(string sourceUriFile, string mediaFile) => sourceUriFile == Source && mediaFile == mediaName;

    /// <summary>
    /// A list plays once the page shows when it has entries to move through, or a count to
    /// run down.
    /// </summary>
    public override void Activate()
    {
        base.Activate();
        if (Files.Count > 1 || GetRemaining() > 0)
        {
            IsPlaying(true);
        }
    }

    /// <summary>
    /// A fresh load shows its first entry at once, in the slot it was put in.
    /// </summary>
    public override void OnLoaded()
    {
        base.OnLoaded();
        slots.Prepare();
    }

    public override void ResetImages()
    {
        IsPlaying(false);
        slots.Stop();
        base.ResetImages();
    }

    public string GetMediaAttributes(bool withEntries)
    {
        StringBuilder text = new StringBuilder();
        Line(text, "SourceMode", SourceMode);
        Line(text, "SourceFolder", SourceFolder);
        Line(text, "Header", HeaderText);
        Line(text, "OptionA", OptionA);
        Line(text, "OptionB", OptionB);
        Line(text, "OptionC", OptionC);
        Line(text, "Transition", TransitionSeconds);
        Line(text, "StartOffset", StartOffset);
        Line(text, "Remaining", GetRemaining());
        if (withEntries)
        {
            Line(text, "Entries", string.Join("|", Entries));
        }
        return text.ToString();
    }

    public bool SetMediaAttribute(string name, string text)
    {
        switch (name)
        {
            case "SourceMode": SourceMode = Convert.ToInt32(text); return true;
            case "SourceFolder": SourceFolder = text; return true;
            case "Header": HeaderText = text; return true;
            case "OptionA": OptionA = Convert.ToBoolean(text); return true;
            case "OptionB": OptionB = Convert.ToBoolean(text); return true;
            case "OptionC": OptionC = Convert.ToBoolean(text); return true;
            case "Transition": TransitionSeconds = AppConfig.ParseDouble(text); return true;
            case "StartOffset": OnStartOffsetChanged(AppConfig.ParseDouble(text)); return true;
            case "Remaining": SetRemaining(Convert.ToInt32(text)); return true;
            case "Entries": SetItems(new List<string>(text.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))); return true;
        }
        return false;
    }

    public override string DescribeState() => base.DescribeState() + Environment.NewLine + DescribeText() + Environment.NewLine + GetMediaAttributes(true);

    public override void SetProperty(string name, string text)
    {
        if (!SetMediaAttribute(name, text) && !TryTextAttribute(name, text))
        {
            base.SetProperty(name, text);
        }
    }
}
