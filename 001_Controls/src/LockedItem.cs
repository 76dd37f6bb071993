/*
 * Shows a countdown panel that plays a sound and raises a completion event when its seconds run
 * out. SetRemaining, usually reached through SetProperty, stores the count, resets both texts and
 * calls Display, which shows the texts and plays the sound. Each unpaused OnPlaybackTick
 * decrements the count. At zero it hides the texts, releases media and raises Completed instead of
 * running the base tick. While the item is locked and AppConfig.HasFeature(1, false) is false,
 * Display moves the panel off screen and SetRemaining hides it.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;

public sealed class LockedItem : TextPanel
{

    #region "MEMBER VARIABLES"

    /// <summary>
    /// Backing delegate for Completed handlers, changed only through the add and remove methods
    /// below and invoked from OnPlaybackTick.
    /// </summary>
    private System.EventHandler __event_Completed__;
    /// <summary>
    /// Seconds left, set by SetRemaining and counted down once per unpaused tick; completion fires
    /// only when a decrement lands exactly on zero.
    /// </summary>
    private int remainingSeconds;
    /// <summary>
    /// One player is reused for every sound, and SetVolume keeps its volume in step with the base
    /// volume.
    /// </summary>
    private readonly MediaPlayer soundPlayer = new MediaPlayer();

    #endregion

    #region "CONSTRUCTORS"

    public LockedItem() : base()
    {
        this.PageType = Card.Countdown;
    }

    #endregion

    #region "EVENTS"

    /// <summary>
    /// Adds a handler without locks: it combines the handler into a snapshot and swaps the result
    /// in with CompareExchange, retrying if another thread replaced the delegate meanwhile, so
    /// concurrent adds are not lost.
    /// </summary>
    public void AddCompletedHandler(System.EventHandler value)
    {
        System.EventHandler handler = __event_Completed__;
        System.EventHandler handlerAssumed;
        do
        {
            handlerAssumed = handler;
            System.EventHandler handlerNew = (System.EventHandler)System.Delegate.Combine(handlerAssumed, value);
            handler = System.Threading.Interlocked.CompareExchange(ref __event_Completed__, handlerNew, handlerAssumed);
        }
        while ((object)handler != (object)handlerAssumed);
    }

    /// <summary>
    /// Uses the same retry loop as AddCompletedHandler but with Delegate.Remove; removing a handler
    /// that is not in the list leaves the list unchanged.
    /// </summary>
    public void RemoveCompletedHandler(System.EventHandler value)
    {
        System.EventHandler handler = __event_Completed__;
        System.EventHandler handlerAssumed;
        do
        {
            handlerAssumed = handler;
            System.EventHandler handlerNew = (System.EventHandler)System.Delegate.Remove(handlerAssumed, value);
            handler = System.Threading.Interlocked.CompareExchange(ref __event_Completed__, handlerNew, handlerAssumed);
        }
        while ((object)handler != (object)handlerAssumed);
    }

    #endregion

    #region "METHODS"

    public override void Display()
    {
        // An invalid configuration skips all display work, including the sound.
        if (AppConfig.IsConfigInvalid)
        {
            return;
        }

        // Locked items stay off screen unless the feature is available
        if (this.IsLocked && !AppConfig.HasFeature(1, false))
        {
            this.Left = 100000d;
            return;
        }

        base.Display();
        VisibilityHelper.Show(this.upperText);
        VisibilityHelper.Show(this.lowerText);
        // SetRemaining ends by calling Display, so every new count also plays the sound once here.
        this.PlaySound();
    }

    public override void SetRemaining(int seconds)
    {
        if (this.IsLocked && !AppConfig.HasFeature(1, false))
        {
            this.Visibility = Visibility.Hidden;
            return;
        }

        base.SetRemaining(seconds);
        this.remainingSeconds = seconds;
        // Both texts get the same string and stay hidden until the Display call at the end shows
        // them again, after LayoutTexts has run.
        this.upperText.Text = StringTable.Get(-2080723596);
        this.lowerText.Text = StringTable.Get(-2080723596);
        VisibilityHelper.Hide(this.upperText);
        VisibilityHelper.Hide(this.lowerText);
        this.LayoutTexts();
        this.Display();
    }

    public override void SetVolume(double newValue)
    {
        base.SetVolume(newValue);
        this.soundPlayer.Volume = newValue;
    }

    private void PlaySound()
    {
        // Comparisons use lowercase copies, but the paths below use GetSoundName unchanged. An
        // empty name, or one equal to LocalizationHelper string 1453, plays nothing.
        string soundName = this.GetSoundName().ToLower();
        if (soundName == string.Empty || soundName == LocalizationHelper.GetString(1453).ToLower())
        {
            return;
        }

        // Numbered sounds use the current item text as their number
        bool isNumbered = false;
        // Checks ids 20002 through 20005, four strings in all; a sound name containing any of them
        // counts as numbered.
        for (int stringId = 20002; stringId < 20006; stringId++)
        {
            if (soundName.Contains(LocalizationHelper.GetString(stringId).ToLower()))
            {
                isNumbered = true;
                break;
            }
        }

        if (isNumbered)
        {
            int number;
            // The text at ItemIndex must parse as an int. For text "3", the path is folder + name
            // + a StringTable string + 3 + another StringTable string, and nothing new is opened
            // if that file is absent.
            if (int.TryParse(this.ItemTexts[this.ItemIndex], out number))
            {
                string soundPath = AppConfig.SoundsFolder + this.GetSoundName() + StringTable.Get(-2080723137) + number + StringTable.Get(-2080737874);
                if (!File.Exists(soundPath))
                {
                    return;
                }
                this.soundPlayer.Open(new Uri(soundPath));
            }
        }
        else
        {
            // An unnumbered sound opens folder + name + the same trailing string, with no
            // existence check.
            this.soundPlayer.Open(new Uri(AppConfig.SoundsFolder + this.GetSoundName() + StringTable.Get(-2080737874)));
        }

        this.soundPlayer.Play();
    }

    #endregion

    #region "OVERRIDES"

    public override string GetDescription()
    {
        System.Text.StringBuilder output = new System.Text.StringBuilder();
        output.AppendLine(base.GetDescription());
        // One line is added for each setting after the base description.
        output.AppendLine(StringTable.Get(-2080737800) + this.GetSoundName());
        output.AppendLine(StringTable.Get(-2080737810) + this.GetRemaining());
        output.AppendLine(StringTable.Get(-2080741953) + this.GetVolume());
        return output.ToString();
    }

    /// <summary>
    /// Loads data from a specified string
    /// </summary>
    /// <param name="key">The setting for the given string</param>
    /// <param name="value">The data for the given string</param>
    public override void SetProperty(string key, string value)
    {
        // Keys are matched exactly against StringTable strings, and unknown keys fall through to
        // the base class. The remaining-seconds value goes through Convert.ToInt32, so non-numeric
        // text throws.
        if (key == StringTable.Get(-2080737852))
        {
            this.SetSoundName(value);
        }
        else if (key == StringTable.Get(-2080737863))
        {
            this.SetRemaining(Convert.ToInt32(value));
        }
        else if (key == StringTable.Get(-2080742293))
        {
            this.SetVolume(AppConfig.ParseDouble(value));
        }
        else
        {
            base.SetProperty(key, value);
        }
    }

    public override void OnPlaybackTick(object sender, EventArgs e)
    {
        // Paused ticks skip the countdown but still run the base tick and replay the sound. On
        // reaching zero, the return skips both.
        if (!AppConfig.IsPaused)
        {
            this.remainingSeconds--;
            if (this.remainingSeconds == 0)
            {
                VisibilityHelper.Hide(this.upperText);
                VisibilityHelper.Hide(this.lowerText);
                this.ReleaseMedia();
                // Raised after the texts are hidden and media released, so handlers see the
                // finished state.
                __event_Completed__?.Invoke(this, new System.EventArgs());
                return;
            }
        }

        base.OnPlaybackTick(sender, e);
        this.PlaySound();
    }

    #endregion

    // MainWindow.CreateItem's name for AddCompletedHandler.
    public void SetCompletedHandler(System.EventHandler handler) => AddCompletedHandler(handler);
}
