/*
 * Plays a media file inside a card item, using one of two backends chosen once in the constructor
 * from AppConfig.CanUse_Grabber: a VideoGrabberWPF that pushes frames into an Image, or a WPF
 * MediaElement under manual control. LoadSource resolves which file to play from the item's source
 * type and opens it, honouring the global hold and random-start settings. Most setting changes end
 * in StartPlayback, which opens the player only while IsPlaying is false. End of playback goes
 * through dt0_Tick, which raises the finished handlers and either loops (immediately or after a
 * delay on dt1) or clears IsPlaying.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using VidGrab;
using VidGrabNoForm;
using static System.Math;

public sealed class FileItem : BaseItem
{
    /// <summary>
    /// Finished-playback subscribers, invoked from dt0_Tick each time the media reaches its end,
    /// including every loop in continuous mode.
    /// </summary>
    private EventHandler OnPlayerEnded;
    public bool IsPlaying = false;
    public bool RandomStart = false;
    /// <summary>
    /// Only created when the grabber backend is chosen; it stays null otherwise, and MediaPlayer
    /// stays null in the opposite case.
    /// </summary>
    public VideoGrabberWPF VideoGrabber;
    public System.Windows.Controls.MediaElement MediaPlayer;
    /// <summary>
    /// Whichever element is actually displayed (the Image or the MediaElement), so sizing and
    /// cursor code need not check the backend.
    /// </summary>
    private FrameworkElement windowsformshost;
    private System.Windows.Controls.Image img;
    /// <summary>
    /// dt0 defers end-of-stream handling by 10 ms so it runs on the dispatcher; dt1 delays the
    /// restart of a continuous loop by the slide transition time.
    /// </summary>
    private DispatcherTimer dt0 = new DispatcherTimer(), dt1 = new DispatcherTimer();

    public FileItem()
    {
        stackLevel = Card.tg1;
        dt1.Tick += OnMediaReady;
        dt0.Tick += dt0_Tick;
        dt0.Interval = TimeSpan.FromSeconds(0.01);
        SetContent(Grid1);
        // The backend is fixed here; later methods re-test the same flag, so changing it after
        // construction would make them touch a null player.
        if (AppConfig.CanUse_Grabber)
        {
            img = new System.Windows.Controls.Image();
            Grid1.Children.Add(img);

            VideoGrabber = new VideoGrabberWPF();
            VideoGrabber.OnPlayerOpened += vidGrab_OnPlayerOpened;
            VideoGrabber.OnLog += OnGrabLog;
            VideoGrabber.OnFrameRefresh += imgGrab_OnFrameRefresh;
            VideoGrabber.OnPlayerEndOfStream += vidGrab_OnPlayerEndOfStream;
            // Grabber frames arrive through imgGrab_OnFrameRefresh and replace img.Source, so the
            // Image is the visible surface.
            windowsformshost = img;
        }
        else
        {
            MediaPlayer = new System.Windows.Controls.MediaElement();
            // Manual state means nothing plays until Play is called, which lets LoadSource and the
            // random-start path decide when playback begins.
            MediaPlayer.LoadedBehavior = System.Windows.Controls.MediaState.Manual;
            MediaPlayer.MediaEnded += MediaElem_MediaEnded;
            MediaPlayer.MediaOpened += MediaElem_MediaOpened;
            Grid1.Children.Add(MediaPlayer);
            windowsformshost = MediaPlayer;
        }
    }

    /// <summary>
    /// Adds a handler without a lock: the combined delegate is swapped in only if the field still
    /// holds the value read, otherwise the loop rereads and retries.
    /// </summary>
    public void AddFinishedHandler(EventHandler e)
    {
        EventHandler handler2;
        EventHandler onPlayerEnded = this.OnPlayerEnded;
        do
        {
            handler2 = onPlayerEnded;
            EventHandler handler3 = (EventHandler)Delegate.Combine(handler2, e);
            onPlayerEnded = Interlocked.CompareExchange<EventHandler>(ref this.OnPlayerEnded, handler3, handler2);
        }
        while (onPlayerEnded != handler2);
    }

    /// <summary>
    /// Same retry loop as AddFinishedHandler, removing instead of combining; removing a handler
    /// that is not present leaves the list unchanged.
    /// </summary>
    public void RemoveFinishedHandler(EventHandler e)
    {
        EventHandler handler2;
        EventHandler onPlayerEnded = this.OnPlayerEnded;
        do
        {
            handler2 = onPlayerEnded;
            EventHandler handler3 = (EventHandler)Delegate.Remove(handler2, e);
            onPlayerEnded = Interlocked.CompareExchange<EventHandler>(ref this.OnPlayerEnded, handler3, handler2);
        }
        while (onPlayerEnded != handler2);
    }


    ////
    public override void RefreshPlayback()
    {
        base.RefreshPlayback();
        StartPlayback();
    }

    // Display mode 1, which the builder gives the review and share screens' clip views, plays
    // the session's recording once there is one.
    public override void OnLoaded()
    {
        if (GetDisplayMode() == 1 && !string.IsNullOrEmpty(AppConfig.VideoFile))
        {
            LoadSource(AppConfig.VideoFile);
        }
    }

    public override void OnWidthChanged(double val)
    {
        base.OnWidthChanged(val);
        // Both size changes resize the displayed element, not the hidden backend.
        this.UpdateElementSize(windowsformshost);
    }

    public override void OnHeightChanged(double val)
    {
        base.OnHeightChanged(val);
        this.UpdateElementSize(windowsformshost);
    }


    ////
    public override void OnStretchToFillChanged(bool val)
    {
        base.OnStretchToFillChanged(val);
        if (val)
        {
            if (AppConfig.CanUse_Grabber)
            {
                img.Stretch = System.Windows.Media.Stretch.Uniform; //preserve aspect ratio
            }
            else
            {
                MediaPlayer.Stretch = System.Windows.Media.Stretch.Uniform; //preserve aspect ratio
            }
        }
        else
        {
            if (AppConfig.CanUse_Grabber)
            {
                img.Stretch = System.Windows.Media.Stretch.Fill; //fill all renderer without preserving aspectratio
            }
            else
            {
                MediaPlayer.Stretch = System.Windows.Media.Stretch.Fill; //fill all renderer without preserving aspectratio
            }
        }
        // Runs after the stretch is set so the resize uses the new mode.
        displayResize();
    }

    /// <summary>
    /// Maps 0 to None, 1 to Uniform, 2 to UniformToFill and 3 to Fill; any other value leaves the
    /// current stretch unchanged.
    /// </summary>
    public void SetStretchMode(int val)
    {
        if (AppConfig.CanUse_Grabber)
        {
            switch (val)
            {
                case 0:
                    img.Stretch = System.Windows.Media.Stretch.None;
                    break;
                case 1:
                    img.Stretch = System.Windows.Media.Stretch.Uniform;
                    break;
                case 2:
                    img.Stretch = System.Windows.Media.Stretch.UniformToFill;
                    break;
                case 3:
                    img.Stretch = System.Windows.Media.Stretch.Fill;
                    break;
            }
        }
        else
        {
            switch (val)
            {
                case 0:
                    MediaPlayer.Stretch = System.Windows.Media.Stretch.None;
                    break;
                case 1:
                    MediaPlayer.Stretch = System.Windows.Media.Stretch.Uniform;
                    break;
                case 2:
                    MediaPlayer.Stretch = System.Windows.Media.Stretch.UniformToFill;
                    break;
                case 3:
                    MediaPlayer.Stretch = System.Windows.Media.Stretch.Fill;
                    break;
            }
        }
    }


    ////
    public override void StopPlayback()
    {
        // Stopping dt1 first cancels a pending continuous-mode restart that would otherwise reopen
        // the player after the stop.
        dt1.Stop();

        if (AppConfig.CanUse_Grabber)
        {
            if (VideoGrabber != null)
            {
                VideoGrabber.ClosePlayer();
            }
        }
        else
        {
            if (MediaPlayer != null)
            {
                MediaPlayer.Stop();
                MediaPlayer.Close();
                // Clearing Source makes StartPlayback rebuild the Uri from the stored Source
                // string on the next start.
                MediaPlayer.Source = null;
            }
        }

        // Resetting the flag lets the next StartPlayback open the player again.
        IsPlaying = false;
    }


    public override void ReloadSource()
    {
        LoadSource(GetSource());
    }

    public override void LoadSource(string value)
    {
        // When the item should be visible but screen 1 is absent, the item is moved far off to the
        // left and nothing is loaded.
        if (VISIBLE && !AppConfig.ScreenExists(1, false))
        {
            Left = 100000;
            return;
        }

        string s = value;

        // Fixed source type: take a random file from the item's sound path; if none, keep the
        // given value; if the pick is not an existing path, treat it as relative to
        // ConfigDirectory; if that still does not exist, use DefaultSoundPath.
        if (GetSourceType() == Src.scr_Fixed)
        {
            s = AppConfig.GetRandomSoundPath(Path);
            if (s == string.Empty) //si rien, alors mettre par défaut
            {
                s = value;
            }
            else
            {
                if (!System.IO.File.Exists(s))
                {
                    s = AppConfig.ConfigDirectory + s;
                }
            }
            if (!System.IO.File.Exists(s))
            {
                s = AppConfig.DefaultSoundPath; //Path Auxilliaire
            }
        }
        else if (GetSourceType() == Src.scr_Default)
        {
            // Default source type ignores the given value and uses either DefaultSoundPath or
            // SoundPath, falling back to DefaultSoundPath when SoundPath does not exist.
            if (AppConfig.slide_DefaultAudioSameAsSlide)
            {
                s = AppConfig.DefaultSoundPath;
            }
            else
            {
                s = AppConfig.SoundPath;
                if (!System.IO.File.Exists(s))
                {
                    s = AppConfig.DefaultSoundPath; //Path Auxilliaire
                }
            }
        }

        Source = s;

        // An empty resolved path or the NoExternalAudio setting skips opening entirely, though
        // opacity is still refreshed below.
        if ((s != string.Empty) && (!AppConfig.NoExternalAudio))
        {
            if (AppConfig.CanUse_Grabber)
            {
                VisibilityHelper.Show(img);
                // Closing first lets a new file name take effect on an already open grabber.
                VideoGrabber.ClosePlayer();
                VideoGrabber.PlayerFileName = s;
                // With HoldPlayback the file name is set but the player is not opened, so nothing
                // starts until a later open.
                if (AppConfig.HoldPlayback)
                {
                    return; // ne pas faire démarrer preview slide, aussi 
                }
                // With random start the grabber opens without running, so vidGrab_OnPlayerOpened
                // can seek before calling RunPlayer.
                VideoGrabber.AutoStartPlayer = !RandomStart;  // <<<<<<<<<<<  permet de décider si les slides démarrent dčs l'ouverture
                                                      //      false = démarrer aprčs avoir fixé la position (quand randomstart false)
                
                VideoGrabber.OpenPlayer();

            }
            else
            {
                // The display's media brush paints from this MediaElement, so the same video can
                // appear elsewhere.
                AppConfig.DispSS.MediaBrush = new VisualBrush(MediaPlayer);
                VisibilityHelper.Show(MediaPlayer);
                MediaPlayer.Stop();
                MediaPlayer.Close();
                MediaPlayer.Source = new Uri(s);
                if (AppConfig.HoldPlayback)
                {
                    MediaPlayer.Pause();
                    return; // ne pas faire démarrer preview slide, aussi 
                }

                // With random start, MediaElem_MediaOpened seeks and then calls Play, so playback
                // is not started here.
                if (!RandomStart)
                    MediaPlayer.Play();
            }
        }

        Opacity = GetGlobalOpacity();
    }

    public override void OnActiveChanged(bool val)
    {
        base.OnActiveChanged(val);
        StartPlayback();
    }

    public override void SetSpeedRatio(double val)
    {
        speed = val;
        if (AppConfig.CanUse_Grabber)
        {
            // While playing, the player is reopened so the new ratio is applied; when stopped, the
            // ratio is only stored for the next open.
            if (IsPlaying)
            {
                // because this changes are not really applied immediately, 
                // we need to restart the media player only if it is already open
                VideoGrabber.ClosePlayer();
                VideoGrabber.PlayerSpeedRatio = speed;
                VideoGrabber.OpenPlayer();
            }
            else
            {
                VideoGrabber.PlayerSpeedRatio = speed;
            }
        }
        else
        {
            MediaPlayer.SpeedRatio = speed;
        }
        StartPlayback();
    }


    #region "volume "
    public override void SetVolume(double val)
    {
        base.SetVolume(val);
        if (AppConfig.CanUse_Grabber)
            VideoGrabber.AudioVolume = Convert.ToInt32(GetVolume() * 65536);
        else
            MediaPlayer.Volume = GetVolume();

        StartPlayback();
    }
    #endregion "volume "


    #region "pause & resume "
    public void PausePlayback()
    {
        if (AppConfig.CanUse_Grabber)
        {
            VideoGrabber.PausePlayer();
        }
        else
        {
            MediaPlayer.Pause();
        }
    }
    #endregion "pause & resume "


    public override void OnPlaybackDelayChanged(double val)
    {
        base.OnPlaybackDelayChanged(val);
        StartPlayback();
    }

    public override void OnAutoPlayChanged(bool val)
    {
        base.OnAutoPlayChanged(val);
        StartPlayback();
    }

    /// <summary>
    /// Does nothing under HoldPlayback, with an empty source, or while IsPlaying is already true,
    /// so repeated calls from setters do not restart running media.
    /// </summary>
    public void StartPlayback()
    {
        if (AppConfig.HoldPlayback)
            return;
        if (GetSource() == string.Empty)
            return;
        if (!IsPlaying)
        {
            if (AppConfig.CanUse_Grabber)
            {
                VideoGrabber.ClosePlayer();
                VideoGrabber.OpenPlayer();
            }
            else
            {
                // After StopPlayback cleared Source, the Uri is rebuilt from the stored path
                // before playing from position zero.
                if (MediaPlayer.Source == null && !string.IsNullOrEmpty(Source))
                    MediaPlayer.Source = new Uri(Source);
                MediaPlayer.Stop();
                MediaPlayer.Position = new TimeSpan(0);
                MediaPlayer.Play();
            }
            // Stays true until StopPlayback, ResetPlayback, or the end of a non-continuous run.
            IsPlaying = true;
        }
    }

    //
    public override string BuildDescription()
    {
        return base.BuildDescription() + this.DescribeRandom(true);
    }

    public override void SetAttribute(string id, string val)
    {
        // Random-start attributes are handled by TrySetRandom; anything it does not accept falls
        // through to the base handler.
        if (!this.TrySetRandom(id, val))
        {
            base.SetAttribute(id, val);
        }
    }

    //
    public override void SetCursor(System.Windows.Input.Cursor val)
    {
        base.SetCursor(val);
        this.ApplyCursor(windowsformshost, val);
    }

    /// <summary>
    /// dt1 tick in continuous mode: restarts the media and restores the opacity and visibility that
    /// dt0_Tick may have dimmed.
    /// </summary>
    private void OnMediaReady(object sender, EventArgs e)
    {
        dt1.Stop();
        if (AppConfig.CanUse_Grabber)
        {
            VideoGrabber.RunPlayer();
        }
        else
        {
            MediaPlayer.Position = new TimeSpan(0);
        }
        Opacity = GetGlobalOpacity();
        Visibility = System.Windows.Visibility.Visible;
    }

    private void dt0_Tick(object sender, EventArgs e)
    {
        dt0.Stop();
        // Handlers run before the loop decision, so they see every end, including ones followed by
        // a restart.
        OnPlayerEnded?.Invoke(this, new EventArgs());
        // With highlighting enabled the item is faded almost out after each end; OnMediaReady
        // restores GetGlobalOpacity on a delayed loop.
        if (IsHiLightEnabled())
        {
            if (AppConfig.slide_DefaultAudioSameAsSlide)
            {
                Opacity = 0.1d;
            }
            else
            {
                Opacity = 0.001d;
            }
        }

        if (IsContinuous())
        {
            // continuous mode
            if (GetSlideTransition() > 0d)
            {
                // add delay before next loop
                dt1.Interval = TimeSpan.FromSeconds(GetSlideTransition());
                dt1.Start();
            }
            else
            {
                // pas de delay avant la prochaine boucle, passer directement au suivant
                if (AppConfig.CanUse_Grabber)
                {
                    VideoGrabber.RunPlayer();
                }
                else
                {
                    MediaPlayer.Position = new TimeSpan(0);
                }
            }
        }
        else
        {
            // not continuous.
            // finished
            IsPlaying = false;
        }
    }

    private void vidGrab_OnPlayerEndOfStream(object sender, EventArgs e)
    {
        // End of stream is not handled here directly; starting dt0 runs dt0_Tick 10 ms later on
        // the dispatcher.
        dt0.Start();
    }

    // progress image from grabber
    private void imgGrab_OnFrameRefresh(object sender, VideoGrabberWPF.TOn_WPF_FrameRefreshArgs e)
    {
        img.Source = e.BitmapSource;
    }

    // Log from the grabber
    private void OnGrabLog(object sender, TOnLogEventArgs e)
    {
        int w = 0;
        // Maps the grabber's severity text to log level 1 or 2, and anything else to 0.
        if (e.severity == StringTable.Get(-2080749981)) w = 1;
        else if (e.severity == StringTable.Get(-2080749999)) w = 2;
        AppConfig.WriteLog(1, w, e.infoMsg);
    }


    public override void ResetPlayback()
    {
        base.ResetPlayback();
        // The stretch ends as Fill, since SetStretchMode(3) overrides the Uniform set here; the
        // call before it still triggers displayResize.
        OnStretchToFillChanged(true);
        SetStretchMode(3);
        IsPlaying = false;
    }

    void MediaElem_MediaEnded(object sender, RoutedEventArgs e)
    {
        // MediaElement already raises this on the dispatcher, so dt0_Tick runs directly without
        // dt0.
        dt0_Tick(new object(), new EventArgs());
    }

    private void vidGrab_OnPlayerOpened(object sender, EventArgs e)
    {
        // Runs only in random-start mode, where AutoStartPlayer was false and the player is
        // waiting to be started.
        if (RandomStart)
        {
            // set the start position of the video (pour used en mode random start)
            long pos = VideoGrabber.PlayerDuration / 10000000;
            // compare desired position with the end of the video file
            if (pos > RandomTimeSpan)
            {
                // there IS time to display the video
                // args time is in ticks = 100ns
                int intrand = new Random().Next((int)(pos - RandomTimeSpan));
                VideoGrabber.PlayerTimePosition = (long)intrand * 10000000;
            }
            // Runs even when no seek happened, so short clips still play.
            VideoGrabber.RunPlayer();
        }
    }

    void MediaElem_MediaOpened(object sender, RoutedEventArgs e)
    {
        if (RandomStart)
        {
            // set the start position of the video (pour used en mode random start)
            var pos = MediaPlayer.NaturalDuration.TimeSpan.TotalSeconds;
            // compare desired position with the end of the video file
            if (pos > RandomTimeSpan)
            {
                // there IS time to display the video
                pos = new Random().Next((int)(pos - RandomTimeSpan));
                MediaPlayer.Position = TimeSpan.FromSeconds(pos);
            }
            // Playback starts here because LoadSource skipped Play when RandomStart is set.
            MediaPlayer.Play();
        }
    }

    // Where LoadSource picks a random sound from: the item's sound setting.
    private string Path => GetSoundPath();

    // MainWindow.CreateItem's name for AddFinishedHandler.
    public void SetCompletedHandler(EventHandler handler) => AddFinishedHandler(handler);
}
