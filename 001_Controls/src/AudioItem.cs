/*
 * AudioItem hosts two FileItem players in its grid and forwards each playback and layout setting
 * to both of them. LoadContent fills Playlist either from the top level of a folder or from
 * FileList, then loads sources according to how many entries were found. When either player
 * finishes, OnItemFinished first notifies subscribers. It then runs OnMediaEnded, which advances
 * the playlist, loads the next entry into the player chosen by UseFirstPlayer, pauses the other
 * player and starts a transition. Subscribers are held in one delegate field that is updated
 * through compare-and-swap loops.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;

public sealed class AudioItem : ContentPanel2 {
	/// <summary>
	/// Holds the subscribers notified by OnItemFinished. It is changed only through the
	/// compare-and-swap loops below, so a concurrent add or remove is not lost.
	/// </summary>
	private EventHandler finished;

	/// <summary>
	/// UseFirstPlayer decides which of the two players receives the current playlist entry.
	/// </summary>
	private FileItem firstPlayer = new FileItem();

	private FileItem secondPlayer = new FileItem();

	public AudioItem() {
		CardType = Card.Audio;
		SetContent((UIElement)ItemGrid);
		firstPlayer.RenderTransform = null;
		secondPlayer.RenderTransform = null;
		firstPlayer.RenderTransformOrigin = new Point(0.0, 0.0);
		secondPlayer.RenderTransformOrigin = new Point(0.0, 0.0);
		ItemGrid.Children.Add(firstPlayer);
		ItemGrid.Children.Add(secondPlayer);
		firstPlayer.OnActiveChanged(true);
		secondPlayer.OnActiveChanged(true);
		// LoadContent later prepares TransitionHost for this pair, and ResetPlayback releases it.
		TransitionHost.Register(firstPlayer, secondPlayer);
		firstPlayer.AddFinishedHandler(OnItemFinished);
		secondPlayer.AddFinishedHandler(OnItemFinished);
	}

	public void AddFinishedHandler(EventHandler handler) {
		EventHandler current = finished;
		EventHandler previous;
		// Combines the handler with the value that was read and stores the result only if the
		// field still holds that value. If another thread changed the field first, CompareExchange
		// returns the newer value and the loop retries from it.
		do {
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref finished, combined, previous);
		} while (current != previous);
	}

	public void RemoveFinishedHandler(EventHandler handler) {
		EventHandler current = finished;
		EventHandler previous;
		do {
			previous = current;
			// If the handler is not in the list, Delegate.Remove returns the list unchanged.
			// Removing the last handler leaves the field null.
			EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref finished, remaining, previous);
		} while (current != previous);
	}

	public override void StopPlayback() {
		firstPlayer.StopPlayback();
		secondPlayer.StopPlayback();
		base.StopPlayback();
	}

	public override void LoadContent() {
		// While loading is suspended, Playlist, both players and base.LoadContent are all left
		// untouched.
		if (AppConfig.SuspendLoading) {
			return;
		}
		TransitionHost.Prepare();
		Playlist.Clear();
		// Mode 0 scans the working file path and mode 3 scans SourceFolder, both at the top level
		// only. Every other mode copies FileList in order.
		if (SourceMode == 0 || SourceMode == 3) {
			string folder = AppConfig.GetWorkingFilePath();
			if (SourceMode == 3) {
				folder = SourceFolder;
			}
			string[] files = AppConfig.GetFiles(folder, StringTable.GetString(-2080749988), SearchOption.TopDirectoryOnly, 0);
			for (int i = 0; i < files.Length; i++) {
				Playlist.Add(files[i]);
			}
		} else {
			for (int i = 0; i < FileList.Count; i++) {
				Playlist.Add(FileList[i]);
			}
		}
		// With no files, both players get DefaultAudioFile, and with one file both load that same
		// file. With three files, InitPlaylistIndex picks the index and only the selected player
		// loads Playlist[PlaylistIndex].
		if (Playlist.Count == 0) {
			firstPlayer.LoadSource(AppConfig.DefaultAudioFile);
			secondPlayer.LoadSource(AppConfig.DefaultAudioFile);
		} else if (Playlist.Count == 1) {
			firstPlayer.LoadSource(Playlist[0]);
			secondPlayer.LoadSource(Playlist[0]);
		} else {
			InitPlaylistIndex();
			if (UseFirstPlayer) {
				firstPlayer.LoadSource(Playlist[PlaylistIndex]);
			} else {
				secondPlayer.LoadSource(Playlist[PlaylistIndex]);
			}
		}
		// Only the selected player is refreshed here, and the other player keeps whatever source
		// it already has.
		if (UseFirstPlayer) {
			firstPlayer.RefreshPlayback();
		} else {
			secondPlayer.RefreshPlayback();
		}
		base.LoadContent();
	}

	public override void OnActiveChanged(bool active) {
		base.OnActiveChanged(active);
		firstPlayer.OnActiveChanged(active);
		secondPlayer.OnActiveChanged(active);
	}

	public override void SetSpeedRatio(double speedRatio) {
		SpeedRatio = speedRatio;
		firstPlayer.SetSpeedRatio(speedRatio);
		secondPlayer.SetSpeedRatio(speedRatio);
	}

	public override void SetVolume(double volume) {
		base.SetVolume(volume);
		firstPlayer.SetVolume(volume);
		secondPlayer.SetVolume(volume);
	}

	public void PausePlayback() {
		firstPlayer.PausePlayback();
		secondPlayer.PausePlayback();
	}

	public override void OnPlaybackDelayChanged(double delay) {
		base.OnPlaybackDelayChanged(delay);
		firstPlayer.OnPlaybackDelayChanged(delay);
		secondPlayer.OnPlaybackDelayChanged(delay);
	}

	public override void OnAutoPlayChanged(bool autoPlay) {
		base.OnAutoPlayChanged(autoPlay);
		firstPlayer.OnAutoPlayChanged(autoPlay);
		secondPlayer.OnAutoPlayChanged(autoPlay);
	}

	public override void OnStretchToFillChanged(bool stretch) {
		base.OnStretchToFillChanged(stretch);
		firstPlayer.OnStretchToFillChanged(stretch);
		secondPlayer.OnStretchToFillChanged(stretch);
		// The layout is refreshed only after both players have the new stretch setting.
		RefreshLayout();
	}

	public override void OnWidthChanged(double width) {
		base.OnWidthChanged(width);
		firstPlayer.OnWidthChanged(width);
		secondPlayer.OnWidthChanged(width);
	}

	public override void OnHeightChanged(double height) {
		base.OnHeightChanged(height);
		firstPlayer.OnHeightChanged(height);
		secondPlayer.OnHeightChanged(height);
	}

	public override void OnRandomStartChanged(bool randomStart) {
		base.OnRandomStartChanged(randomStart);
		firstPlayer.RandomStart = randomStart;
		secondPlayer.RandomStart = randomStart;
	}

	public override void OnStartOffsetChanged(double offset) {
		base.OnStartOffsetChanged(offset);
		firstPlayer.StartOffset = offset;
		secondPlayer.StartOffset = offset;
	}

	public override void ResetPlayback() {
		base.ResetPlayback();
		// Forces stretch-to-fill on, which also refreshes the layout, before TransitionHost is
		// released.
		OnStretchToFillChanged(true);
		TransitionHost.Release();
	}

	private void OnItemFinished(object sender, EventArgs e) {
		// Subscribers are notified before AdvancePlaylist runs. They receive this AudioItem as the
		// sender, while OnMediaEnded receives the player that finished.
		finished?.Invoke(this, new EventArgs());
		OnMediaEnded(sender, e);
	}

	public override string BuildDescription() {
		return base.BuildDescription() + GetMediaAttributes(false);
	}

	public override void SetAttribute(string name, string value) {
		// Names that SetMediaAttribute does not handle fall through to the base class.
		if (!SetMediaAttribute(name, value)) {
			base.SetAttribute(name, value);
		}
	}

	public override void SetCursor(Cursor cursor) {
		base.SetCursor(cursor);
		ApplyCursor(firstPlayer, cursor);
		ApplyCursor(secondPlayer, cursor);
	}

	public override void OnMediaEnded(object sender, EventArgs e) {
		base.OnMediaEnded(sender, e);
		AdvancePlaylist();
		// With an empty playlist no source is loaded and no player is paused, but the transition
		// below still starts.
		if (Playlist.Count > 0) {
			if (UseFirstPlayer) {
				firstPlayer.LoadSource(Playlist[PlaylistIndex]);
				firstPlayer.RefreshPlayback();
				secondPlayer.PausePlayback();
			} else {
				secondPlayer.LoadSource(Playlist[PlaylistIndex]);
				secondPlayer.RefreshPlayback();
				firstPlayer.PausePlayback();
			}
		}
		StartTransition();
	}

	// MainWindow.CreateItem's name for AddFinishedHandler.
	public void SetCompletedHandler(EventHandler handler) => AddFinishedHandler(handler);
}
