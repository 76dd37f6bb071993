using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Security;

namespace VidGrab
{
	public partial class VideoGrabber : UserControl, IDisposable
	{
		private void OnThirdPartyFilterConnectedCb(IntPtr Object, IntPtr Sender, TThirdPartyFilterList Location, IntPtr Intf)
		{
			// With no subscriber, the callback does nothing and builds no event args.
			if (this.jc != null)
			{
				TOnThirdPartyFilterConnectedEventArgs tOnThirdPartyFilterConnectedEventArg = new TOnThirdPartyFilterConnectedEventArgs()
				{
					sender = Sender,
					location = Location,
					intf = Intf
				};
				// Already on the UI thread, the handler runs inline and the native caller waits
				// for it to finish.
				if (!base.InvokeRequired)
				{
					this.jc(this, tOnThirdPartyFilterConnectedEventArg);
				}
				else
				{
					// BeginInvoke queues the handler and returns, so the event args outlive this
					// call and are read later on the UI thread; IntPtr fields such as Intf must
					// still be valid when the handler runs.
					DoAction doAction = () => this.jc(this, tOnThirdPartyFilterConnectedEventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

		private void OnThirdPartyFilterConnected2Cb(IntPtr Object, IntPtr Sender, string FilterName, IntPtr Intf)
		{
			if (this.jd != null)
			{
				TOnThirdPartyFilterConnected2EventArgs tOnThirdPartyFilterConnected2EventArg = new TOnThirdPartyFilterConnected2EventArgs()
				{
					sender = Sender,
					filterName = FilterName,
					intf = Intf
				};
				if (!base.InvokeRequired)
				{
					this.jd(this, tOnThirdPartyFilterConnected2EventArg);
				}
				else
				{
					DoAction doAction = () => this.jd(this, tOnThirdPartyFilterConnected2EventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

		private void OnThreadSyncCb(IntPtr Object, IntPtr Sender, TThreadSyncPoint ThreadSyncPoint)
		{
			if (this.je != null)
			{
				TOnThreadSyncEventArgs tOnThreadSyncEventArg = new TOnThreadSyncEventArgs()
				{
					sender = Sender,
					threadSyncPoint = ThreadSyncPoint
				};
				if (!base.InvokeRequired)
				{
					this.je(this, tOnThreadSyncEventArg);
				}
				else
				{
					DoAction doAction = () => this.je(this, tOnThreadSyncEventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

		private void OnTVChannelScanCompletedCb(IntPtr Object, IntPtr Sender)
		{
			if (this.jf != null)
			{
				// EventArgs.Empty is used because this notification carries no data beyond the
				// sender.
				EventArgs empty = EventArgs.Empty;
				if (!base.InvokeRequired)
				{
					this.jf(this, empty);
				}
				else
				{
					DoAction doAction = () => this.jf(this, empty);
					// Invoke rather than BeginInvoke: the native thread blocks until the handler
					// has run on the UI thread, so the scan-completed notification is handled
					// before the engine goes on. A UI thread that is itself waiting on that native
					// thread would deadlock here.
					base.Invoke(doAction);
				}
			}
		}

		private void OnTVChannelScanStartedCb(IntPtr Object, IntPtr Sender, int MinChannel, int MaxChannel)
		{
			if (this.jg != null)
			{
				TOnTVChannelScanStartedEventArgs tOnTVChannelScanStartedEventArg = new TOnTVChannelScanStartedEventArgs()
				{
					sender = Sender,
					minChannel = MinChannel,
					maxChannel = MaxChannel
				};
				if (!base.InvokeRequired)
				{
					this.jg(this, tOnTVChannelScanStartedEventArg);
				}
				else
				{
					DoAction doAction = () => this.jg(this, tOnTVChannelScanStartedEventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

		private void OnTVChannelSelectedCb(IntPtr Object, IntPtr Sender, int Channel, bool Locked, int DefaultVideoFrequency, int OverriddenVideoFrequency, int TunerVideoFrequency, int TunerAudioFrequency)
		{
			if (this.jh != null)
			{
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
					this.jh(this, tOnTVChannelSelectedEventArg);
				}
				else
				{
					DoAction doAction = () => this.jh(this, tOnTVChannelSelectedEventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

		private void OnVideoCompressionSettingsCb(IntPtr Object, IntPtr Sender, bool CanKeyFrameRate, bool CanPFramesPerKeyFrame, bool CanQuality, bool CanWindowSize, bool CanSpecifyDataRate, int DefaultFrameRate, int DefaultPFramesPerKey, double DefaultQuality, int DefaultWindowSize, int DefaultDataRate)
		{
			if (this.ji != null)
			{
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
					this.ji(this, tOnVideoCompressionSettingsEventArg);
				}
				else
				{
					DoAction doAction = () => this.ji(this, tOnVideoCompressionSettingsEventArg);
					base.BeginInvoke(doAction);
				}
			}
		}

		private void OnVideoDeviceSelectedCb(IntPtr Object, IntPtr Sender)
		{
			if (this.jj != null)
			{
				EventArgs empty = EventArgs.Empty;
				if (!base.InvokeRequired)
				{
					this.jj(this, empty);
				}
				else
				{
					DoAction doAction = () => this.jj(this, empty);
					// Synchronous like the scan-completed case, so the device-selected handler
					// finishes before the native callback returns; the other callbacks queue their
					// handler and return at once.
					base.Invoke(doAction);
				}
			}
		}

		private void OnVideoFromBitmapsNextFrameNeededCb(IntPtr Object, IntPtr Sender, bool FirstSample)
		{
			if (this.jk != null)
			{
				TOnVideoFromBitmapsNextFrameNeededEventArgs tOnVideoFromBitmapsNextFrameNeededEventArg = new TOnVideoFromBitmapsNextFrameNeededEventArgs()
				{
					sender = Sender,
					firstSample = FirstSample
				};
				if (!base.InvokeRequired)
				{
					this.jk(this, tOnVideoFromBitmapsNextFrameNeededEventArg);
				}
				else
				{
					DoAction doAction = () => this.jk(this, tOnVideoFromBitmapsNextFrameNeededEventArg);
					// The frame request is queued, so the native side does not wait for the
					// handler to supply a bitmap before this callback returns.
					base.BeginInvoke(doAction);
				}
			}
		}

    /// <summary>
    /// Browsable so the property shows in the designer, where setting it also reaches the native
    /// renderer.
    /// </summary>
    [Browsable(true)]
		public bool DoubleBuffered
		{
			get
			{
				return base.DoubleBuffered;
			}
			set
			{
				base.DoubleBuffered = value;
				// The native renderer's double-buffer flag is kept in step with the control's own
				// flag; the getter reads only the base value, so the two agree only when the
				// setting is made through this property.
				VideoGrabber._SetVideoDoubleBuffered(this.m_VideoGrabber, value);
			}
		}
	}
}
