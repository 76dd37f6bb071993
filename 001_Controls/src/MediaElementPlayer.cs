/*
 * Wraps a WPF MediaElement in manual mode and drives its source, speed, volume, repeat and delay
 * from the item's stored settings. SetProperty dispatches to the setters. Each setter stores its
 * value through the base class and pushes it to the element where needed, and most then call
 * RestartPlayback, which starts from the beginning only when IsPlaying is false. IsPlaying is the
 * shared state: it is set when playback starts and cleared when the source changes or media ends
 * without repeat. When media ends, MediaFinished is raised and, with repeat on, the position
 * rewinds either at once or after a one-shot timer of Delay seconds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

public sealed class MediaElementPlayer : BaseItem
{

    #region "MEMBER VARIABLES"

    /// <summary>
    /// Backing delegate for MediaFinished, raised in OnMediaEnded before the repeat decision.
    /// </summary>
    private System.EventHandler __event_MediaFinished__;
    /// <summary>
    /// Null when the constructor receives null; then MediaEnded is never hooked and the public
    /// methods skip the element.
    /// </summary>
    private MediaElement media;
    /// <summary>
    /// Tracks whether this class started playback. RestartPlayback relies on it to avoid restarting
    /// media that is already running.
    /// </summary>
    public bool IsPlaying;
    /// <summary>
    /// One-shot delay timer: started in OnMediaEnded, and stopped on its first tick and in
    /// ReleaseMedia.
    /// </summary>
    private readonly DispatcherTimer __eventTimer__ = new DispatcherTimer();

    #endregion

    #region "CONSTRUCTORS"

    public MediaElementPlayer(MediaElement vidPlay) : base()
    {
        this.PageType = Card.Postcard;

        // Event Timer
        this.__eventTimer__.Tick += new EventHandler(this.EventTimerTicked);

        // Object
        if (vidPlay != null)
        {
            this.media = vidPlay;
            // Manual lets the Play and Stop calls here control playback instead of the element
            // starting by itself.
            this.media.LoadedBehavior = System.Windows.Controls.MediaState.Manual;
            this.media.MediaEnded += new RoutedEventHandler(this.OnMediaEnded);
        }

        this.PageOpened(null);
    }

    #endregion

    #region "EVENTS"

    /// <summary>
    /// Lock-free retry loop: it combines the handler into a snapshot and retries while another
    /// thread has swapped the delegate in between.
    /// </summary>
    public void AddEndedHandler(System.EventHandler value)
    {
        System.EventHandler handler = __event_MediaFinished__;
        System.EventHandler handlerAssumed;
        do
        {
            handlerAssumed = handler;
            System.EventHandler handlerNew = (System.EventHandler)System.Delegate.Combine(handlerAssumed, value);
            handler = System.Threading.Interlocked.CompareExchange(ref __event_MediaFinished__, handlerNew, handlerAssumed);
        }
        while ((object)handler != (object)handlerAssumed);
    }

    /// <summary>
    /// Same retry loop with Delegate.Remove.
    /// </summary>
    public void RemoveEndedHandler(System.EventHandler value)
    {
        System.EventHandler handler = __event_MediaFinished__;
        System.EventHandler handlerAssumed;
        do
        {
            handlerAssumed = handler;
            System.EventHandler handlerNew = (System.EventHandler)System.Delegate.Remove(handlerAssumed, value);
            handler = System.Threading.Interlocked.CompareExchange(ref __event_MediaFinished__, handlerNew, handlerAssumed);
        }
        while ((object)handler != (object)handlerAssumed);
    }

    #endregion

    #region "METHODS"

    public override void Refresh()
    {
        base.Refresh();
        // A refresh also resumes playback if it is currently stopped.
        RestartPlayback();
    }

    public void LoadAndPlay()
    {
        if (this.media == null)
        {
            return;
        }
        // Always restarts from zero, whatever IsPlaying says, and leaves IsPlaying untouched.
        this.media.Stop();
        this.media.Source = new System.Uri(this.GetSourcePath());
        this.media.Position = new System.TimeSpan(0);
        this.media.Play();
    }

    /// <summary>
    /// Sets the properties and Loads the Url
    /// </summary>
    public override void SetSourcePath(string newValue)
    {
        // The base class stores the path first, so GetSourcePath reflects it even when the early
        // returns below skip the element.
        base.SetSourcePath(newValue);

        if (AppConfig.IgnoreUpdate)
        {
            return;
        }

        if (this.media == null)
        {
            return;
        }

        this.media.Stop();
        this.media.Close();
        // Cleared before the enabled check, so a disabled item is left stopped and a later
        // RestartPlayback can start it.
        this.IsPlaying = false;

        if (!this.IsEnabled())
        {
            return;
        }

        // An empty path leaves the element closed with no new source.
        if (newValue != string.Empty)
        {
            this.media.Source = new System.Uri(newValue);

            if (AppConfig.IsConfigInvalid)
            {
                return;
            }

            // Play
            if (!AppConfig.IsErrorWindowVisible)
            {
                this.media.Play();
                this.IsPlaying = true;
            }
        }
    }

    public override void SetRepeat(bool newValue)
    {
        base.SetRepeat(newValue);

        RestartPlayback();
    }

    public override void SetSpeed(double newValue)
    {
        base.SetSpeed(newValue);
        if (this.media == null)
        {
            return;
        }
        // The element receives the stored value read back through GetSpeed.
        this.media.SpeedRatio = this.GetSpeed();
        RestartPlayback();
    }

    public override void SetVolume(double newValue)
    {
        base.SetVolume(newValue);
        if (this.media == null)
        {
            return;
        }
        this.media.Volume = this.GetVolume();
        RestartPlayback();
    }

    public override void SetDelay(double newValue)
    {
        base.SetDelay(newValue);

        RestartPlayback();
    }

    /// <summary>
    /// Each guard returns silently: invalid config, disabled item, no element, or empty path.
    /// </summary>
    public void RestartPlayback()
    {
        if (AppConfig.IsConfigInvalid)
        {
            return;
        }

        if (!this.IsEnabled())
        {
            return;
        }

        if (this.media == null)
        {
            return;
        }

        if (this.GetSourcePath() == string.Empty)
        {
            return;
        }

        // Example: after SetSourcePath left IsPlaying false because the error window was visible,
        // a later SetVolume reaches this point and starts from zero. When already playing, setting
        // changes do not restart anything.
        if (!this.IsPlaying)
        {
            this.media.Stop();
            this.media.Position = new System.TimeSpan(0);
            this.media.Play();
            this.IsPlaying = true;
        }
    }

    #endregion

    #region "OVERRIDES"

    public override string GetDescription()
    {
        System.Text.StringBuilder output = new System.Text.StringBuilder();
        output.AppendLine(base.GetDescription());
        output.AppendLine(StringTable.Get(-2080741909) + this.GetSourcePath());
        output.AppendLine(StringTable.Get(-2080741924) + this.GetRepeat().ToString());
        output.AppendLine(StringTable.Get(-2080741939) + this.GetSpeed());
        output.AppendLine(StringTable.Get(-2080741953) + this.GetVolume());
        output.AppendLine(StringTable.Get(-2080741998) + this.GetDelay());
        return output.ToString();
    }

    /// <summary>
    /// Loads data from a specified string
    /// </summary>
    /// <param name="key">The setting for the given string</param>
    /// <param name="value">The data for the given string</param>
    public override void SetProperty(string key, string value)
    {
        if (key == StringTable.Get(-2080721094))
        {
            this.SetSourcePath(value);
        }
        else if (key == StringTable.Get(-2080742006))
        {
            this.SetRepeat(Convert.ToBoolean(value));
        }
        else if (key == StringTable.Get(-2080742278))
        {
            this.SetSpeed(AppConfig.ParseDouble(value));
        }
        else if (key == StringTable.Get(-2080742293))
        {
            this.SetVolume(AppConfig.ParseDouble(value));
        }
        else if (key == StringTable.Get(-2080742307))
        {
            // Parsed with Convert.ToInt32, so the text must be a whole number even though SetDelay
            // takes a double.
            this.SetDelay(Convert.ToInt32(value));
        }
        else
        {
            base.SetProperty(key, value);
        }
    }

    public override void SetCursor(Cursor cursor)
    {
        base.SetCursor(cursor);
    }

    public override void ReleaseMedia()
    {
        // The timer is stopped first so a pending delayed rewind cannot reach the element after
        // its source is cleared.
        this.__eventTimer__.Stop();
        if (this.media != null)
        {
            this.media.Stop();
            this.media.Source = null;
        }
    }

    #endregion

    #region "EVENTS"

    private void EventTimerTicked(object sender, System.EventArgs e)
    {
        // Stopping on the first tick makes the timer fire once per media end.
        this.__eventTimer__.Stop();
        this.media.Position = new System.TimeSpan(0);
    }

    private void OnMediaEnded(object sender, RoutedEventArgs e)
    {
        // Handlers run before the repeat decision, so IsPlaying is still true while they run.
        __event_MediaFinished__?.Invoke(this, new System.EventArgs());

        // Keep Playing
        if (this.GetRepeat())
        {
            if (this.GetDelay() > 0)
            {
                // For example, a delay of 2 gives a 2-second interval before EventTimerTicked
                // rewinds the position.
                this.__eventTimer__.Interval = System.TimeSpan.FromSeconds(this.GetDelay());
                this.__eventTimer__.Start();
            }
            else
            {
                // A delay of zero or less rewinds immediately.
                this.media.Position = new System.TimeSpan(0);
            }
        }
        else
        {
            // Don't keep playing
            this.IsPlaying = false;
        }
    }

    #endregion
}
