/*
 * Turns callbacks that carry native pointers and plain values into .NET events raised on the
 * control's UI thread, and passes the DoubleBuffered setting on to the grabber object. A callback
 * returns at once when no handler is attached. Otherwise it copies its arguments into an
 * event-args object and raises the event, either directly when already on the thread that owns the
 * control's handle, or by marshalling the call there. Most callbacks post with BeginInvoke and
 * return without waiting. The channel-scan-completed and video-device-selected callbacks use
 * Invoke, so their calling thread waits until the handlers finish.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Security;

namespace VidGrab
{
	public partial class VideoGrabber : UserControl, IDisposable
	{
		/// <summary>
		/// Sender, Location and Intf are copied into the args as they arrive, and the Object
		/// argument is not passed on to handlers.
		/// </summary>
		private void OnThirdPartyFilterConnectedCb(IntPtr Object, IntPtr Sender, TThirdPartyFilterList Location, IntPtr Intf)
		{
			if (this.m_OnThirdPartyFilterConnectedHandlers != null)
			{
				TOnThirdPartyFilterConnectedEventArgs tOnThirdPartyFilterConnectedEventArg = new TOnThirdPartyFilterConnectedEventArgs()
				{
					sender = Sender,
					location = Location,
					intf = Intf
				};
				// InvokeRequired is false on the thread that created the control's handle, so the
				// handlers run synchronously there. On any other thread the call is marshalled
				// instead.
				if (!base.InvokeRequired)
				{
					this.m_OnThirdPartyFilterConnectedHandlers(this, tOnThirdPartyFilterConnectedEventArg);
				}
				else
				{
					// The lambda captures the args object built above, so the posted call sees
					// this callback's values even if it runs later. The handler field itself is
					// read only when the delegate executes on the UI thread.
					DoAction doAction = () => this.m_OnThirdPartyFilterConnectedHandlers(this, tOnThirdPartyFilterConnectedEventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

		/// <summary>
		/// Follows the same pattern as the previous callback, but it identifies the filter by a
		/// name string rather than by a list location.
		/// </summary>
		private void OnThirdPartyFilterConnected2Cb(IntPtr Object, IntPtr Sender, string FilterName, IntPtr Intf)
		{
			if (this.m_OnThirdPartyFilterConnected2Handlers != null)
			{
				TOnThirdPartyFilterConnected2EventArgs tOnThirdPartyFilterConnected2EventArg = new TOnThirdPartyFilterConnected2EventArgs()
				{
					sender = Sender,
					filterName = FilterName,
					intf = Intf
				};
				if (!base.InvokeRequired)
				{
					this.m_OnThirdPartyFilterConnected2Handlers(this, tOnThirdPartyFilterConnected2EventArg);
				}
				else
				{
					DoAction doAction = () => this.m_OnThirdPartyFilterConnected2Handlers(this, tOnThirdPartyFilterConnected2EventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

		private void OnThreadSyncCb(IntPtr Object, IntPtr Sender, TThreadSyncPoint ThreadSyncPoint)
		{
			if (this.m_OnThreadSyncHandlers != null)
			{
				// Only the sender and the sync point reach handlers, and the sync point value is
				// not interpreted here.
				TOnThreadSyncEventArgs tOnThreadSyncEventArg = new TOnThreadSyncEventArgs()
				{
					sender = Sender,
					threadSyncPoint = ThreadSyncPoint
				};
				if (!base.InvokeRequired)
				{
					this.m_OnThreadSyncHandlers(this, tOnThreadSyncEventArg);
				}
				else
				{
					DoAction doAction = () => this.m_OnThreadSyncHandlers(this, tOnThreadSyncEventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

		private void OnTVChannelScanCompletedCb(IntPtr Object, IntPtr Sender)
		{
			if (this.m_OnTVChannelScanCompletedHandlers != null)
			{
				// EventArgs.Empty is a shared instance, so handlers get no per-call data beyond
				// the control passed as sender.
				EventArgs empty = EventArgs.Empty;
				if (!base.InvokeRequired)
				{
					this.m_OnTVChannelScanCompletedHandlers(this, empty);
				}
				else
				{
					DoAction doAction = () => this.m_OnTVChannelScanCompletedHandlers(this, empty);
					// Invoke, unlike the BeginInvoke used by most callbacks, blocks the calling
					// thread until every attached handler has returned on the UI thread.
					base.Invoke(doAction);
				}
			}
		}

		private void OnTVChannelScanStartedCb(IntPtr Object, IntPtr Sender, int MinChannel, int MaxChannel)
		{
			if (this.m_OnTVChannelScanStartedHandlers != null)
			{
				// The channel bounds are forwarded unchanged, so a callback with 2 and 69 gives
				// handlers minChannel 2 and maxChannel 69.
				TOnTVChannelScanStartedEventArgs tOnTVChannelScanStartedEventArg = new TOnTVChannelScanStartedEventArgs()
				{
					sender = Sender,
					minChannel = MinChannel,
					maxChannel = MaxChannel
				};
				if (!base.InvokeRequired)
				{
					this.m_OnTVChannelScanStartedHandlers(this, tOnTVChannelScanStartedEventArg);
				}
				else
				{
					DoAction doAction = () => this.m_OnTVChannelScanStartedHandlers(this, tOnTVChannelScanStartedEventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

		private void OnTVChannelSelectedCb(IntPtr Object, IntPtr Sender, int Channel, bool Locked, int DefaultVideoFrequency, int OverriddenVideoFrequency, int TunerVideoFrequency, int TunerAudioFrequency)
		{
			if (this.m_OnTVChannelSelectedHandlers != null)
			{
				// The lock flag and all four frequency values are copied verbatim, with no
				// conversion or validation here.
				TOnTVChannelSelectedEventArgs tOnTVChannelSelectedEventArg = new TOnTVChannelSelectedEventArgs()
				{
					sender = Sender,
					channel = Channel,
					locked = Locked,
					defaultVideoFrequency = DefaultVideoFrequency,
					overriddenVideoFrequency = OverriddenVideoFrequency,
					tunerVideoFrequency = TunerVideoFrequency,
					tunerAudioFrequency = TunerAudioFrequency
				};
				if (!base.InvokeRequired)
				{
					this.m_OnTVChannelSelectedHandlers(this, tOnTVChannelSelectedEventArg);
				}
				else
				{
					DoAction doAction = () => this.m_OnTVChannelSelectedHandlers(this, tOnTVChannelSelectedEventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

		private void OnVideoCompressionSettingsCb(IntPtr Object, IntPtr Sender, bool CanKeyFrameRate, bool CanPFramesPerKeyFrame, bool CanQuality, bool CanWindowSize, bool CanSpecifyDataRate, int DefaultFrameRate, int DefaultPFramesPerKey, double DefaultQuality, int DefaultWindowSize, int DefaultDataRate)
		{
			if (this.m_OnVideoCompressionSettingsHandlers != null)
			{
				// The capability flags and default values pass through untouched, so handlers must
				// check each Can flag themselves before relying on the matching default.
				TOnVideoCompressionSettingsEventArgs tOnVideoCompressionSettingsEventArg = new TOnVideoCompressionSettingsEventArgs()
				{
					sender = Sender,
					canKeyFrameRate = CanKeyFrameRate,
					canPFramesPerKeyFrame = CanPFramesPerKeyFrame,
					canQuality = CanQuality,
					canWindowSize = CanWindowSize,
					canSpecifyDataRate = CanSpecifyDataRate,
					defaultFrameRate = DefaultFrameRate,
					defaultPFramesPerKey = DefaultPFramesPerKey,
					defaultQuality = DefaultQuality,
					defaultWindowSize = DefaultWindowSize,
					defaultDataRate = DefaultDataRate
				};
				if (!base.InvokeRequired)
				{
					this.m_OnVideoCompressionSettingsHandlers(this, tOnVideoCompressionSettingsEventArg);
				}
				else
				{
					DoAction doAction = () => this.m_OnVideoCompressionSettingsHandlers(this, tOnVideoCompressionSettingsEventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

		private void OnVideoDeviceSelectedCb(IntPtr Object, IntPtr Sender)
		{
			if (this.m_OnVideoDeviceSelectedHandlers != null)
			{
				EventArgs empty = EventArgs.Empty;
				if (!base.InvokeRequired)
				{
					this.m_OnVideoDeviceSelectedHandlers(this, empty);
				}
				else
				{
					DoAction doAction = () => this.m_OnVideoDeviceSelectedHandlers(this, empty);
					// Like the scan-completed callback, this call is synchronous, and the caller
					// resumes only after the handlers return.
					base.Invoke(doAction);
				}
			}
		}

		private void OnVideoFromBitmapsNextFrameNeededCb(IntPtr Object, IntPtr Sender, bool FirstSample)
		{
			if (this.m_OnVideoFromBitmapsNextFrameNeededHandlers != null)
			{
				// FirstSample is handed to handlers as given, which lets them tell the first frame
				// request apart from later ones.
				TOnVideoFromBitmapsNextFrameNeededEventArgs tOnVideoFromBitmapsNextFrameNeededEventArg = new TOnVideoFromBitmapsNextFrameNeededEventArgs()
				{
					sender = Sender,
					firstSample = FirstSample
				};
				if (!base.InvokeRequired)
				{
					this.m_OnVideoFromBitmapsNextFrameNeededHandlers(this, tOnVideoFromBitmapsNextFrameNeededEventArg);
				}
				else
				{
					DoAction doAction = () => this.m_OnVideoFromBitmapsNextFrameNeededHandlers(this, tOnVideoFromBitmapsNextFrameNeededEventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

    /// <summary>
    /// Browsable(true) makes this property show up in the designer's property grid.
    /// </summary>
    [Browsable(true)]
		public bool DoubleBuffered
		{
			get
			{
				return base.DoubleBuffered;
			}
			// The setter updates the base control first and then the grabber object, which keeps
			// the two in step. The getter reads only the base property.
			set
			{
				base.DoubleBuffered = value;
				VideoGrabber._SetVideoDoubleBuffered(this.m_VideoGrabber, value);
			}
		}
	}
}
