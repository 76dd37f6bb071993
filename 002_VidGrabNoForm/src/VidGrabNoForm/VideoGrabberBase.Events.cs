using System;
using VidGrab;
using System.Windows;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace VidGrabNoForm
{
	#region Interface

	public partial class VideoGrabberBase : System.Windows.DependencyObject, IDisposable
	{
        /// <summary>
		/// This event allows you to overlay an application-provided picture (logo) on a portion of each video frame in the capture graph and has support for DirectX (GPU) acceleration
		/// </summary>
		/// <remarks>
		///Set EnableOnFrameOverlayUsingDIB to true before using this event.
		///					Refer to the help file for more information about using this event.
		/// </remarks>
		public event OnFrameOverlayUsingDIBEventHandler OnFrameOverlayUsingDIB
		{
			// Subscribing registers a managed delegate with the native engine, which keeps only a
			// raw function pointer to it. The delegate and its GCHandle must stay alive for as
			// long as the native side may call back.
			add
			{
				// A handler is only added while OnFrameOverlayUsingDIBEvent is null. If it is
				// already set, the value passed in is ignored and the native callback is not
				// registered again.
				if (OnFrameOverlayUsingDIBEvent == null)
				{
					// The handler goes into the OnFrameOverlayUsingDIB_ list, which
					// OnFrameOverlayUsingDIBCb raises when the native engine calls back.
					this.OnFrameOverlayUsingDIB_ += value;//add a new event handler
					// The delegate is created once and reused on later subscriptions, so the
					// native side keeps receiving the same pointer until remove clears the field.
					if (null == m_OnFrameOverlayUsingDIBCb)
					{
						this.m_OnFrameOverlayUsingDIBCb = new TOnFrameOverlayUsingDIBCb(this.OnFrameOverlayUsingDIBCb);
						// A Normal GCHandle roots the delegate so the garbage collector cannot
						// reclaim it while native code still holds its function pointer. Without
						// it, a callback could jump into freed memory.
						m_OnFrameOverlayUsingDIBCbGC = GCHandle.Alloc(m_OnFrameOverlayUsingDIBCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnFrameOverlayUsingDIBCbGC);
					}
					// Registration with the native engine happens after the delegate is rooted, so
					// no callback can arrive through a pointer to an unrooted delegate.
					this._SetOnFrameOverlayUsingDIB(this.m_VideoGrabber, this.m_OnFrameOverlayUsingDIBCb);
				}
			}
			// Remove always clears the native callback, even if other handlers are still
			// subscribed, so one removal stops delivery to every subscriber.
			remove
			{
				// The native callback is cleared before the managed handler is removed, so the
				// engine does not call into a list that is being changed.
				this._SetOnFrameOverlayUsingDIB(this.m_VideoGrabber, null);
				this.OnFrameOverlayUsingDIB_ -= value;
				// The handle is freed and the field cleared, so the next subscription builds a new
				// delegate and allocates a new GCHandle.
				if (m_OnFrameOverlayUsingDIBCbGC.IsAllocated) m_OnFrameOverlayUsingDIBCbGC.Free();
				this.m_OnFrameOverlayUsingDIBCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning streaming recording file size
		/// </summary>
		/// <remarks>
		///Use this event to determine when to start new stream.
		/// </remarks>
		public event OnFrameProgressEventHandler OnFrameProgress
		{
			// Same pattern as OnFrameOverlayUsingDIB: a single native registration is made, and
			// only while OnFrameProgressEvent is null.
			add
			{
				if (OnFrameProgressEvent == null)
				{
					this.OnFrameProgress_ += value;//add a new event handler
					if (null == m_OnFrameProgressCb)
					{
						this.m_OnFrameProgressCb = new TOnFrameProgressCb(this.OnFrameProgressCb);
						m_OnFrameProgressCbGC = GCHandle.Alloc(m_OnFrameProgressCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnFrameProgressCbGC);
					}
					this._SetOnFrameProgress(this.m_VideoGrabber, this.m_OnFrameProgressCb);
				}
			}
			// Unregisters natively first, then drops the handler. This also cuts off any handlers
			// that remain.
			remove
			{
				this._SetOnFrameProgress(this.m_VideoGrabber, null);
				this.OnFrameProgress_ -= value;
				if (m_OnFrameProgressCbGC.IsAllocated) m_OnFrameProgressCbGC.Free();
				this.m_OnFrameProgressCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning streaming recording file size
		/// </summary>
		/// 		/// <remarks>
		///The difference between this event and OnFrameProgress is that the stream name is returned in this event so you
		///may have two or more stream files created.
		///
		///You may have want to create multiple streaming profiles in this case. -- Set the StreamingProfiles property.
		/// </remarks>
		public event OnFrameProgress2EventHandler OnFrameProgress2
		{
			// Same pattern. OnFrameProgress2 has its own delegate, handle and native registration,
			// independent of OnFrameProgress, so both can be active at once.
			add
			{
				if (OnFrameProgress2Event == null)
				{
					this.OnFrameProgress2_ += value;//add a new event handler
					if (null == m_OnFrameProgress2Cb)
					{
						this.m_OnFrameProgress2Cb = new TOnFrameProgress2Cb(this.OnFrameProgress2Cb);
						m_OnFrameProgress2CbGC = GCHandle.Alloc(m_OnFrameProgress2Cb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnFrameProgress2CbGC);
					}
					this._SetOnFrameProgress2(this.m_VideoGrabber, this.m_OnFrameProgress2Cb);
				}
			}
			// Clearing OnFrameProgress2 does not affect the OnFrameProgress registration.
			remove
			{
				this._SetOnFrameProgress2(this.m_VideoGrabber, null);
				this.OnFrameProgress2_ -= value;
				if (m_OnFrameProgress2CbGC.IsAllocated) m_OnFrameProgress2CbGC.Free();
				this.m_OnFrameProgress2Cb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Returns when graph is built so you may call things like GetNumVideoPins()
		/// </summary>
		public event System.EventHandler OnGraphBuilt
		{
			// Same pattern: the native registration is made only while OnGraphBuiltEvent is null.
			add
			{
				if (OnGraphBuiltEvent == null)
				{
					this.OnGraphBuilt_ += value;//add a new event handler
					if (null == m_OnGraphBuiltCb)
					{
						this.m_OnGraphBuiltCb = new TOnGraphBuiltCb(this.OnGraphBuiltCb);
						m_OnGraphBuiltCbGC = GCHandle.Alloc(m_OnGraphBuiltCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnGraphBuiltCbGC);
					}
					this._SetOnGraphBuilt(this.m_VideoGrabber, this.m_OnGraphBuiltCb);
				}
			}
			// After removal, graph-built notifications stop for every subscriber until someone
			// subscribes again.
			remove
			{
				this._SetOnGraphBuilt(this.m_VideoGrabber, null);
				this.OnGraphBuilt_ -= value;
				if (m_OnGraphBuiltCbGC.IsAllocated) m_OnGraphBuiltCbGC.Free();
				this.m_OnGraphBuiltCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for inactive.
		/// </summary>
		/// 		/// <remarks>
		///The grabber cannot do anything while it is inactive. You need to call the Reset method to clear its inactive state.
		/// </remarks>
		public event System.EventHandler OnInactive
		{
			// Same pattern for OnInactive: one native registration, rooted by a Normal GCHandle.
			add
			{
				if (OnInactiveEvent == null)
				{
					this.OnInactive_ += value;//add a new event handler
					if (null == m_OnInactiveCb)
					{
						this.m_OnInactiveCb = new TOnInactiveCb(this.OnInactiveCb);
						m_OnInactiveCbGC = GCHandle.Alloc(m_OnInactiveCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnInactiveCbGC);
					}
					this._SetOnInactive(this.m_VideoGrabber, this.m_OnInactiveCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnInactive(this.m_VideoGrabber, null);
				this.OnInactive_ -= value;
				if (m_OnInactiveCbGC.IsAllocated) m_OnInactiveCbGC.Free();
				this.m_OnInactiveCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// This event is fired when the last pipe command is done processing
		/// </summary>
		public event System.EventHandler OnLastCommandCompleted
		{
			// Same pattern for OnLastCommandCompleted.
			add
			{
				if (OnLastCommandCompletedEvent == null)
				{
					this.OnLastCommandCompleted_ += value;//add a new event handler
					if (null == m_OnLastCommandCompletedCb)
					{
						this.m_OnLastCommandCompletedCb = new TOnLastCommandCompletedCb(this.OnLastCommandCompletedCb);
						m_OnLastCommandCompletedCbGC = GCHandle.Alloc(m_OnLastCommandCompletedCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnLastCommandCompletedCbGC);
					}
					this._SetOnLastCommandCompleted(this.m_VideoGrabber, this.m_OnLastCommandCompletedCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnLastCommandCompleted(this.m_VideoGrabber, null);
				this.OnLastCommandCompleted_ -= value;
				if (m_OnLastCommandCompletedCbGC.IsAllocated) m_OnLastCommandCompletedCbGC.Free();
				this.m_OnLastCommandCompletedCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning log messages - debugging
		/// </summary>
		public event OnLogEventHandler OnLog
		{
			// The add follows the same pattern for OnLog. The delegate must stay rooted for as long
			// as the engine may emit log messages.
			add
			{
				if (OnLogEvent == null)
				{
					this.OnLog_ += value;//add a new event handler
					if (null == m_OnLogCb)
					{
						this.m_OnLogCb = new TOnLogCb(this.OnLogCb);
						m_OnLogCbGC = GCHandle.Alloc(m_OnLogCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnLogCbGC);
					}
					this._SetOnLog(this.m_VideoGrabber, this.m_OnLogCb);
				}
			}
			// Unregisters natively once the last handler is gone; the handlers still subscribed
			// keep receiving log messages.
			remove
			{
				this.OnLog_ -= value;
				if (OnLogEvent == null)
				{
					this._SetOnLog(this.m_VideoGrabber, null);
					if (m_OnLogCbGC.IsAllocated) m_OnLogCbGC.Free();
					this.m_OnLogCb = null; //release callback instance
				}
			}
		}//event
        /// <summary>
		/// Callback for returning motion detection bounding rectangles and the percentage of the frame that they represent.
		/// </summary>
		/// <remarks>
		///Set EnableMotionDetection to true before receiving this event.
		///					Simple bounding rectangles, which are based on changes in pixels over areas
		///					of the video frame, are returned in this event so you may want  
		///					to overlay red rectangles on your preview panel when this event it returned.
		/// </remarks>
		public event OnMotionDetectedEventHandler OnMotionDetected
		{
			// Same pattern for OnMotionDetected. OnMotionNotDetected has its own separate
			// registration.
			add
			{
				if (OnMotionDetectedEvent == null)
				{
					this.OnMotionDetected_ += value;//add a new event handler
					if (null == m_OnMotionDetectedCb)
					{
						this.m_OnMotionDetectedCb = new TOnMotionDetectedCb(this.OnMotionDetectedCb);
						m_OnMotionDetectedCbGC = GCHandle.Alloc(m_OnMotionDetectedCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMotionDetectedCbGC);
					}
					this._SetOnMotionDetected(this.m_VideoGrabber, this.m_OnMotionDetectedCb);
				}
			}
			// Unregisters natively before dropping the handler. OnMotionNotDetected is unaffected.
			remove
			{
				this._SetOnMotionDetected(this.m_VideoGrabber, null);
				this.OnMotionDetected_ -= value;
				if (m_OnMotionDetectedCbGC.IsAllocated) m_OnMotionDetectedCbGC.Free();
				this.m_OnMotionDetectedCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for not detected motion bounding rectangles and the percentage of the frame that they represent.
		/// </summary>
		/// <remarks>
		///Set EnableMotionDetection to true before receiving this event.
		///					Simple bounding rectangles, which are based on changes in pixels over areas
		///					of the video frame, are returned in this event so you may want  
		///					to overlay red rectangles on your preview panel when this event it returned.
		/// </remarks>
		public event OnMotionNotDetectedEventHandler OnMotionNotDetected
		{
			// Same pattern for OnMotionNotDetected, independent of OnMotionDetected.
			add
			{
				if (OnMotionNotDetectedEvent == null)
				{
					this.OnMotionNotDetected_ += value;//add a new event handler
					if (null == m_OnMotionNotDetectedCb)
					{
						this.m_OnMotionNotDetectedCb = new TOnMotionNotDetectedCb(this.OnMotionNotDetectedCb);
						m_OnMotionNotDetectedCbGC = GCHandle.Alloc(m_OnMotionNotDetectedCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMotionNotDetectedCbGC);
					}
					this._SetOnMotionNotDetected(this.m_VideoGrabber, this.m_OnMotionNotDetectedCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMotionNotDetected(this.m_VideoGrabber, null);
				this.OnMotionNotDetected_ -= value;
				if (m_OnMotionNotDetectedCbGC.IsAllocated) m_OnMotionNotDetectedCbGC.Free();
				this.m_OnMotionNotDetectedCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning mouse events on the video.
		/// </summary>
		/// 		/// <remarks>
		///Set the properties in the DSBI window as a function of this event.
		/// </remarks>
		public event OnMouseDown_VideoEventHandler OnMouseDown_Video
		{
			// Each mouse event, on the video or on the window, has its own delegate, GCHandle and
			// native registration. Subscribing to one does not enable the others.
			add
			{
				if (OnMouseDown_VideoEvent == null)
				{
					this.OnMouseDown_Video_ += value;//add a new event handler
					if (null == m_OnMouseDown_VideoCb)
					{
						this.m_OnMouseDown_VideoCb = new TOnMouseDown_VideoCb(this.OnMouseDown_VideoCb);
						m_OnMouseDown_VideoCbGC = GCHandle.Alloc(m_OnMouseDown_VideoCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMouseDown_VideoCbGC);
					}
					this._SetOnMouseDown_Video(this.m_VideoGrabber, this.m_OnMouseDown_VideoCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMouseDown_Video(this.m_VideoGrabber, null);
				this.OnMouseDown_Video_ -= value;
				if (m_OnMouseDown_VideoCbGC.IsAllocated) m_OnMouseDown_VideoCbGC.Free();
				this.m_OnMouseDown_VideoCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning mouse events on the DirectShowBaseInterface window.
		/// </summary>
		/// 		/// <remarks>
		///Set the properties in the DSBI window as a function of this event.
		/// </remarks>
		public event OnMouseDown_WindowEventHandler OnMouseDown_Window
		{
			// Same pattern for window mouse-down, separate from the video mouse-down registration.
			add
			{
				if (OnMouseDown_WindowEvent == null)
				{
					this.OnMouseDown_Window_ += value;//add a new event handler
					if (null == m_OnMouseDown_WindowCb)
					{
						this.m_OnMouseDown_WindowCb = new TOnMouseDown_WindowCb(this.OnMouseDown_WindowCb);
						m_OnMouseDown_WindowCbGC = GCHandle.Alloc(m_OnMouseDown_WindowCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMouseDown_WindowCbGC);
					}
					this._SetOnMouseDown_Window(this.m_VideoGrabber, this.m_OnMouseDown_WindowCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMouseDown_Window(this.m_VideoGrabber, null);
				this.OnMouseDown_Window_ -= value;
				if (m_OnMouseDown_WindowCbGC.IsAllocated) m_OnMouseDown_WindowCbGC.Free();
				this.m_OnMouseDown_WindowCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning mouse events on the video.
		/// </summary>
		/// 		/// <remarks>
		///Set the properties in the DSBI window as a function of this event.
		/// </remarks>
		public event OnMouseEnterEventHandler OnMouseEnter
		{
			// Same pattern for OnMouseEnter.
			add
			{
				if (OnMouseEnterEvent == null)
				{
					this.OnMouseEnter_ += value;//add a new event handler
					if (null == m_OnMouseEnterCb)
					{
						this.m_OnMouseEnterCb = new TOnMouseEnterCb(this.OnMouseEnterCb);
						m_OnMouseEnterCbGC = GCHandle.Alloc(m_OnMouseEnterCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMouseEnterCbGC);
					}
					this._SetOnMouseEnter(this.m_VideoGrabber, this.m_OnMouseEnterCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMouseEnter(this.m_VideoGrabber, null);
				this.OnMouseEnter_ -= value;
				if (m_OnMouseEnterCbGC.IsAllocated) m_OnMouseEnterCbGC.Free();
				this.m_OnMouseEnterCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning mouse events on the video.
		/// </summary>
		/// 		/// <remarks>
		///Set the properties in the DSBI window as a function of this event.
		/// </remarks>
		public event OnMouseLeaveEventHandler OnMouseLeave
		{
			// Same pattern for OnMouseLeave.
			add
			{
				if (OnMouseLeaveEvent == null)
				{
					this.OnMouseLeave_ += value;//add a new event handler
					if (null == m_OnMouseLeaveCb)
					{
						this.m_OnMouseLeaveCb = new TOnMouseLeaveCb(this.OnMouseLeaveCb);
						m_OnMouseLeaveCbGC = GCHandle.Alloc(m_OnMouseLeaveCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMouseLeaveCbGC);
					}
					this._SetOnMouseLeave(this.m_VideoGrabber, this.m_OnMouseLeaveCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMouseLeave(this.m_VideoGrabber, null);
				this.OnMouseLeave_ -= value;
				if (m_OnMouseLeaveCbGC.IsAllocated) m_OnMouseLeaveCbGC.Free();
				this.m_OnMouseLeaveCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning mouse events on the video.
		/// </summary>
		/// 		/// <remarks>
		///Set the properties in the DSBI window as a function of this event.
		/// </remarks>
		public event OnMouseMove_VideoEventHandler OnMouseMove_Video
		{
			// Same pattern for video mouse-move. This callback may fire often, so its delegate
			// must stay rooted for as long as it is registered.
			add
			{
				if (OnMouseMove_VideoEvent == null)
				{
					this.OnMouseMove_Video_ += value;//add a new event handler
					if (null == m_OnMouseMove_VideoCb)
					{
						this.m_OnMouseMove_VideoCb = new TOnMouseMove_VideoCb(this.OnMouseMove_VideoCb);
						m_OnMouseMove_VideoCbGC = GCHandle.Alloc(m_OnMouseMove_VideoCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMouseMove_VideoCbGC);
					}
					this._SetOnMouseMove_Video(this.m_VideoGrabber, this.m_OnMouseMove_VideoCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMouseMove_Video(this.m_VideoGrabber, null);
				this.OnMouseMove_Video_ -= value;
				if (m_OnMouseMove_VideoCbGC.IsAllocated) m_OnMouseMove_VideoCbGC.Free();
				this.m_OnMouseMove_VideoCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning mouse events on the DirectShowBaseInterface window.
		/// </summary>
		/// 		/// <remarks>
		///Set the properties in the DSBI window as a function of this event.
		/// </remarks>
		public event OnMouseMove_WindowEventHandler OnMouseMove_Window
		{
			// Same pattern for window mouse-move.
			add
			{
				if (OnMouseMove_WindowEvent == null)
				{
					this.OnMouseMove_Window_ += value;//add a new event handler
					if (null == m_OnMouseMove_WindowCb)
					{
						this.m_OnMouseMove_WindowCb = new TOnMouseMove_WindowCb(this.OnMouseMove_WindowCb);
						m_OnMouseMove_WindowCbGC = GCHandle.Alloc(m_OnMouseMove_WindowCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMouseMove_WindowCbGC);
					}
					this._SetOnMouseMove_Window(this.m_VideoGrabber, this.m_OnMouseMove_WindowCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMouseMove_Window(this.m_VideoGrabber, null);
				this.OnMouseMove_Window_ -= value;
				if (m_OnMouseMove_WindowCbGC.IsAllocated) m_OnMouseMove_WindowCbGC.Free();
				this.m_OnMouseMove_WindowCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning mouse events on the video.
		/// </summary>
		/// 		/// <remarks>
		///Set the properties in the DSBI window as a function of this event.
		/// </remarks>
		public event OnMouseUp_VideoEventHandler OnMouseUp_Video
		{
			// Same pattern for video mouse-up.
			add
			{
				if (OnMouseUp_VideoEvent == null)
				{
					this.OnMouseUp_Video_ += value;//add a new event handler
					if (null == m_OnMouseUp_VideoCb)
					{
						this.m_OnMouseUp_VideoCb = new TOnMouseUp_VideoCb(this.OnMouseUp_VideoCb);
						m_OnMouseUp_VideoCbGC = GCHandle.Alloc(m_OnMouseUp_VideoCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMouseUp_VideoCbGC);
					}
					this._SetOnMouseUp_Video(this.m_VideoGrabber, this.m_OnMouseUp_VideoCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMouseUp_Video(this.m_VideoGrabber, null);
				this.OnMouseUp_Video_ -= value;
				if (m_OnMouseUp_VideoCbGC.IsAllocated) m_OnMouseUp_VideoCbGC.Free();
				this.m_OnMouseUp_VideoCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning mouse events on the DirectShowBaseInterface window.
		/// </summary>
		/// 		/// <remarks>
		///Set the properties in the DSBI window as a function of this event.
		/// </remarks>
		public event OnMouseUp_WindowEventHandler OnMouseUp_Window
		{
			// Same pattern for window mouse-up.
			add
			{
				if (OnMouseUp_WindowEvent == null)
				{
					this.OnMouseUp_Window_ += value;//add a new event handler
					if (null == m_OnMouseUp_WindowCb)
					{
						this.m_OnMouseUp_WindowCb = new TOnMouseUp_WindowCb(this.OnMouseUp_WindowCb);
						m_OnMouseUp_WindowCbGC = GCHandle.Alloc(m_OnMouseUp_WindowCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMouseUp_WindowCbGC);
					}
					this._SetOnMouseUp_Window(this.m_VideoGrabber, this.m_OnMouseUp_WindowCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMouseUp_Window(this.m_VideoGrabber, null);
				this.OnMouseUp_Window_ -= value;
				if (m_OnMouseUp_WindowCbGC.IsAllocated) m_OnMouseUp_WindowCbGC.Free();
				this.m_OnMouseUp_WindowCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning mouse events on the video.
		/// </summary>
		/// 		/// <remarks>
		///Set the properties in the DSBI window as a function of this event.
		/// </remarks>
		public event OnMouseWheelEventHandler OnMouseWheel
		{
			// Same pattern for OnMouseWheel.
			add
			{
				if (OnMouseWheelEvent == null)
				{
					this.OnMouseWheel_ += value;//add a new event handler
					if (null == m_OnMouseWheelCb)
					{
						this.m_OnMouseWheelCb = new TOnMouseWheelCb(this.OnMouseWheelCb);
						m_OnMouseWheelCbGC = GCHandle.Alloc(m_OnMouseWheelCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMouseWheelCbGC);
					}
					this._SetOnMouseWheel(this.m_VideoGrabber, this.m_OnMouseWheelCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMouseWheel(this.m_VideoGrabber, null);
				this.OnMouseWheel_ -= value;
				if (m_OnMouseWheelCbGC.IsAllocated) m_OnMouseWheelCbGC.Free();
				this.m_OnMouseWheelCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// This event is fired when a multipurpose encoding job is done processing
		/// </summary>
		public event OnMultipurposeEncoderCompletedEventHandler OnMultipurposeEncoderCompleted
		{
			// Same pattern for encoder completion. Error and progress each have their own
			// registration.
			add
			{
				if (OnMultipurposeEncoderCompletedEvent == null)
				{
					this.OnMultipurposeEncoderCompleted_ += value;//add a new event handler
					if (null == m_OnMultipurposeEncoderCompletedCb)
					{
						this.m_OnMultipurposeEncoderCompletedCb = new TOnMultipurposeEncoderCompletedCb(this.OnMultipurposeEncoderCompletedCb);
						m_OnMultipurposeEncoderCompletedCbGC = GCHandle.Alloc(m_OnMultipurposeEncoderCompletedCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMultipurposeEncoderCompletedCbGC);
					}
					this._SetOnMultipurposeEncoderCompleted(this.m_VideoGrabber, this.m_OnMultipurposeEncoderCompletedCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMultipurposeEncoderCompleted(this.m_VideoGrabber, null);
				this.OnMultipurposeEncoderCompleted_ -= value;
				if (m_OnMultipurposeEncoderCompletedCbGC.IsAllocated) m_OnMultipurposeEncoderCompletedCbGC.Free();
				this.m_OnMultipurposeEncoderCompletedCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// This event is fired when a multipurpose encoder error happens.
		/// </summary>
		public event OnMultipurposeEncoderErrorEventHandler OnMultipurposeEncoderError
		{
			// Same pattern for encoder errors.
			add
			{
				if (OnMultipurposeEncoderErrorEvent == null)
				{
					this.OnMultipurposeEncoderError_ += value;//add a new event handler
					if (null == m_OnMultipurposeEncoderErrorCb)
					{
						this.m_OnMultipurposeEncoderErrorCb = new TOnMultipurposeEncoderErrorCb(this.OnMultipurposeEncoderErrorCb);
						m_OnMultipurposeEncoderErrorCbGC = GCHandle.Alloc(m_OnMultipurposeEncoderErrorCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMultipurposeEncoderErrorCbGC);
					}
					this._SetOnMultipurposeEncoderError(this.m_VideoGrabber, this.m_OnMultipurposeEncoderErrorCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMultipurposeEncoderError(this.m_VideoGrabber, null);
				this.OnMultipurposeEncoderError_ -= value;
				if (m_OnMultipurposeEncoderErrorCbGC.IsAllocated) m_OnMultipurposeEncoderErrorCbGC.Free();
				this.m_OnMultipurposeEncoderErrorCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// This event is fired when the encoder reports progress of encoding while it's working.
		/// </summary>
		public event OnMultipurposeEncoderProgressEventHandler OnMultipurposeEncoderProgress
		{
			// Same pattern for encoder progress.
			add
			{
				if (OnMultipurposeEncoderProgressEvent == null)
				{
					this.OnMultipurposeEncoderProgress_ += value;//add a new event handler
					if (null == m_OnMultipurposeEncoderProgressCb)
					{
						this.m_OnMultipurposeEncoderProgressCb = new TOnMultipurposeEncoderProgressCb(this.OnMultipurposeEncoderProgressCb);
						m_OnMultipurposeEncoderProgressCbGC = GCHandle.Alloc(m_OnMultipurposeEncoderProgressCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnMultipurposeEncoderProgressCbGC);
					}
					this._SetOnMultipurposeEncoderProgress(this.m_VideoGrabber, this.m_OnMultipurposeEncoderProgressCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnMultipurposeEncoderProgress(this.m_VideoGrabber, null);
				this.OnMultipurposeEncoderProgress_ -= value;
				if (m_OnMultipurposeEncoderProgressCbGC.IsAllocated) m_OnMultipurposeEncoderProgressCbGC.Free();
				this.m_OnMultipurposeEncoderProgressCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Returns when and if no video input devices are installed on the system.
		/// </summary>
		public event System.EventHandler OnNoVideoDevices
		{
			// Same pattern for OnNoVideoDevices.
			add
			{
				if (OnNoVideoDevicesEvent == null)
				{
					this.OnNoVideoDevices_ += value;//add a new event handler
					if (null == m_OnNoVideoDevicesCb)
					{
						this.m_OnNoVideoDevicesCb = new TOnNoVideoDevicesCb(this.OnNoVideoDevicesCb);
						m_OnNoVideoDevicesCbGC = GCHandle.Alloc(m_OnNoVideoDevicesCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnNoVideoDevicesCbGC);
					}
					this._SetOnNoVideoDevices(this.m_VideoGrabber, this.m_OnNoVideoDevicesCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnNoVideoDevices(this.m_VideoGrabber, null);
				this.OnNoVideoDevices_ -= value;
				if (m_OnNoVideoDevicesCbGC.IsAllocated) m_OnNoVideoDevicesCbGC.Free();
				this.m_OnNoVideoDevicesCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for buffering data.
		/// </summary>
		/// 		/// <remarks>
		///The grabber buffering data. FFmpeg Project.
		/// </remarks>
		public event OnPlayerBufferingDataEventHandler OnPlayerBufferingData
		{
			// Same pattern for OnPlayerBufferingData.
			add
			{
				if (OnPlayerBufferingDataEvent == null)
				{
					this.OnPlayerBufferingData_ += value;//add a new event handler
					if (null == m_OnPlayerBufferingDataCb)
					{
						this.m_OnPlayerBufferingDataCb = new TOnPlayerBufferingDataCb(this.OnPlayerBufferingDataCb);
						m_OnPlayerBufferingDataCbGC = GCHandle.Alloc(m_OnPlayerBufferingDataCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnPlayerBufferingDataCbGC);
					}
					this._SetOnPlayerBufferingData(this.m_VideoGrabber, this.m_OnPlayerBufferingDataCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnPlayerBufferingData(this.m_VideoGrabber, null);
				this.OnPlayerBufferingData_ -= value;
				if (m_OnPlayerBufferingDataCbGC.IsAllocated) m_OnPlayerBufferingDataCbGC.Free();
				this.m_OnPlayerBufferingDataCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for player end of playlist
		/// </summary>
		public event System.EventHandler OnPlayerEndOfPlaylist
		{
			// Same pattern for end of playlist, separate from end of stream.
			add
			{
				if (OnPlayerEndOfPlaylistEvent == null)
				{
					this.OnPlayerEndOfPlaylist_ += value;//add a new event handler
					if (null == m_OnPlayerEndOfPlaylistCb)
					{
						this.m_OnPlayerEndOfPlaylistCb = new TOnPlayerEndOfPlaylistCb(this.OnPlayerEndOfPlaylistCb);
						m_OnPlayerEndOfPlaylistCbGC = GCHandle.Alloc(m_OnPlayerEndOfPlaylistCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnPlayerEndOfPlaylistCbGC);
					}
					this._SetOnPlayerEndOfPlaylist(this.m_VideoGrabber, this.m_OnPlayerEndOfPlaylistCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnPlayerEndOfPlaylist(this.m_VideoGrabber, null);
				this.OnPlayerEndOfPlaylist_ -= value;
				if (m_OnPlayerEndOfPlaylistCbGC.IsAllocated) m_OnPlayerEndOfPlaylistCbGC.Free();
				this.m_OnPlayerEndOfPlaylistCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for player end of stream
		/// </summary>
		public event System.EventHandler OnPlayerEndOfStream
		{
			// Same pattern for end of stream.
			add
			{
				if (OnPlayerEndOfStreamEvent == null)
				{
					this.OnPlayerEndOfStream_ += value;//add a new event handler
					if (null == m_OnPlayerEndOfStreamCb)
					{
						this.m_OnPlayerEndOfStreamCb = new TOnPlayerEndOfStreamCb(this.OnPlayerEndOfStreamCb);
						m_OnPlayerEndOfStreamCbGC = GCHandle.Alloc(m_OnPlayerEndOfStreamCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnPlayerEndOfStreamCbGC);
					}
					this._SetOnPlayerEndOfStream(this.m_VideoGrabber, this.m_OnPlayerEndOfStreamCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnPlayerEndOfStream(this.m_VideoGrabber, null);
				this.OnPlayerEndOfStream_ -= value;
				if (m_OnPlayerEndOfStreamCbGC.IsAllocated) m_OnPlayerEndOfStreamCbGC.Free();
				this.m_OnPlayerEndOfStreamCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Returns when and if the player input source has been successfully opened
		/// </summary>
		public event System.EventHandler OnPlayerOpened
		{
			// Same pattern for OnPlayerOpened.
			add
			{
				if (OnPlayerOpenedEvent == null)
				{
					this.OnPlayerOpened_ += value;//add a new event handler
					if (null == m_OnPlayerOpenedCb)
					{
						this.m_OnPlayerOpenedCb = new TOnPlayerOpenedCb(this.OnPlayerOpenedCb);
						m_OnPlayerOpenedCbGC = GCHandle.Alloc(m_OnPlayerOpenedCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnPlayerOpenedCbGC);
					}
					this._SetOnPlayerOpened(this.m_VideoGrabber, this.m_OnPlayerOpenedCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnPlayerOpened(this.m_VideoGrabber, null);
				this.OnPlayerOpened_ -= value;
				if (m_OnPlayerOpenedCbGC.IsAllocated) m_OnPlayerOpenedCbGC.Free();
				this.m_OnPlayerOpenedCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// This event is fired whenever player state has changed.
		/// </summary>
		public event OnPlayerStateChangedEventHandler OnPlayerStateChanged
		{
			// Same pattern for OnPlayerStateChanged.
			add
			{
				if (OnPlayerStateChangedEvent == null)
				{
					this.OnPlayerStateChanged_ += value;//add a new event handler
					if (null == m_OnPlayerStateChangedCb)
					{
						this.m_OnPlayerStateChangedCb = new TOnPlayerStateChangedCb(this.OnPlayerStateChangedCb);
						m_OnPlayerStateChangedCbGC = GCHandle.Alloc(m_OnPlayerStateChangedCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnPlayerStateChangedCbGC);
					}
					this._SetOnPlayerStateChanged(this.m_VideoGrabber, this.m_OnPlayerStateChangedCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnPlayerStateChanged(this.m_VideoGrabber, null);
				this.OnPlayerStateChanged_ -= value;
				if (m_OnPlayerStateChangedCbGC.IsAllocated) m_OnPlayerStateChangedCbGC.Free();
				this.m_OnPlayerStateChangedCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for updating the trackbar's position as playback occurs.
		/// </summary>
		/// 		/// <remarks>
		///Bind the trackbar's position to the track_position field returned by this callback.
		///					The grabber fires this callback at about 3 times per second.
		/// </remarks>
		public event OnPlayerUpdateTrackbarPositionEventHandler OnPlayerUpdateTrackbarPosition
		{
			// Same pattern for trackbar position updates, which repeat during playback.
			add
			{
				if (OnPlayerUpdateTrackbarPositionEvent == null)
				{
					this.OnPlayerUpdateTrackbarPosition_ += value;//add a new event handler
					if (null == m_OnPlayerUpdateTrackbarPositionCb)
					{
						this.m_OnPlayerUpdateTrackbarPositionCb = new TOnPlayerUpdateTrackbarPositionCb(this.OnPlayerUpdateTrackbarPositionCb);
						m_OnPlayerUpdateTrackbarPositionCbGC = GCHandle.Alloc(m_OnPlayerUpdateTrackbarPositionCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnPlayerUpdateTrackbarPositionCbGC);
					}
					this._SetOnPlayerUpdateTrackbarPosition(this.m_VideoGrabber, this.m_OnPlayerUpdateTrackbarPositionCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnPlayerUpdateTrackbarPosition(this.m_VideoGrabber, null);
				this.OnPlayerUpdateTrackbarPosition_ -= value;
				if (m_OnPlayerUpdateTrackbarPositionCbGC.IsAllocated) m_OnPlayerUpdateTrackbarPositionCbGC.Free();
				this.m_OnPlayerUpdateTrackbarPositionCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for when the preview is started - after start, resume, or restart is called and after the preview source is successfully hooked up.
		/// </summary>
		public event System.EventHandler OnPreviewStarted
		{
			// Same pattern for OnPreviewStarted.
			add
			{
				if (OnPreviewStartedEvent == null)
				{
					this.OnPreviewStarted_ += value;//add a new event handler
					if (null == m_OnPreviewStartedCb)
					{
						this.m_OnPreviewStartedCb = new TOnPreviewStartedCb(this.OnPreviewStartedCb);
						m_OnPreviewStartedCbGC = GCHandle.Alloc(m_OnPreviewStartedCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnPreviewStartedCbGC);
					}
					this._SetOnPreviewStarted(this.m_VideoGrabber, this.m_OnPreviewStartedCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnPreviewStarted(this.m_VideoGrabber, null);
				this.OnPreviewStarted_ -= value;
				if (m_OnPreviewStartedCbGC.IsAllocated) m_OnPreviewStartedCbGC.Free();
				this.m_OnPreviewStartedCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning raw audio samples
		/// </summary>
		/// <remarks>
		/// WARNING: DO NOT USE FOR FIRST 4 SECONDS!!!!! -- Set the EnableSampleCB property to true to receive this event.
		///					inside this callback, make sure you format the returned data (sample), size properly.
		/// </remarks>
		public event OnRawAudioSampleEventHandler OnRawAudioSample
		{
			// Same pattern for raw audio samples. The delegate must stay rooted for as long as
			// samples are delivered.
			add
			{
				if (OnRawAudioSampleEvent == null)
				{
					this.OnRawAudioSample_ += value;//add a new event handler
					if (null == m_OnRawAudioSampleCb)
					{
						this.m_OnRawAudioSampleCb = new TOnRawAudioSampleCb(this.OnRawAudioSampleCb);
						m_OnRawAudioSampleCbGC = GCHandle.Alloc(m_OnRawAudioSampleCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnRawAudioSampleCbGC);
					}
					this._SetOnRawAudioSample(this.m_VideoGrabber, this.m_OnRawAudioSampleCb);
				}
			}
			// Unregisters natively before dropping the handler, so no further samples reach
			// managed code.
			remove
			{
				this._SetOnRawAudioSample(this.m_VideoGrabber, null);
				this.OnRawAudioSample_ -= value;
				if (m_OnRawAudioSampleCbGC.IsAllocated) m_OnRawAudioSampleCbGC.Free();
				this.m_OnRawAudioSampleCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// Callback for returning raw video samples
		/// </summary>
		/// <remarks>
		/// WARNING: DO NOT USE FOR FIRST 4 SECONDS!!!!! -- Set the EnableSampleCB property to true to receive this event.
		///					inside this callback, make sure you format the returned data (sample), size properly.
		/// </remarks>
		public event OnRawVideoSampleEventHandler OnRawVideoSample
		{
			// Same pattern for raw video samples, independent of the audio sample registration.
			add
			{
				if (OnRawVideoSampleEvent == null)
				{
					this.OnRawVideoSample_ += value;//add a new event handler
					if (null == m_OnRawVideoSampleCb)
					{
						this.m_OnRawVideoSampleCb = new TOnRawVideoSampleCb(this.OnRawVideoSampleCb);
						m_OnRawVideoSampleCbGC = GCHandle.Alloc(m_OnRawVideoSampleCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnRawVideoSampleCbGC);
					}
					this._SetOnRawVideoSample(this.m_VideoGrabber, this.m_OnRawVideoSampleCb);
				}
			}
			// Unregisters natively before dropping the handler, so no further frames reach managed
			// code.
			remove
			{
				this._SetOnRawVideoSample(this.m_VideoGrabber, null);
				this.OnRawVideoSample_ -= value;
				if (m_OnRawVideoSampleCbGC.IsAllocated) m_OnRawVideoSampleCbGC.Free();
				this.m_OnRawVideoSampleCb = null; //release callback instance
			}
		}//event
        /// <summary>
		/// This event is fired when a recording has finished.
		/// </summary>
		public event OnRecordingCompletedEventHandler OnRecordingCompleted
		{
			// Same pattern for OnRecordingCompleted.
			add
			{
				if (OnRecordingCompletedEvent == null)
				{
					this.OnRecordingCompleted_ += value;//add a new event handler
					if (null == m_OnRecordingCompletedCb)
					{
						this.m_OnRecordingCompletedCb = new TOnRecordingCompletedCb(this.OnRecordingCompletedCb);
						m_OnRecordingCompletedCbGC = GCHandle.Alloc(m_OnRecordingCompletedCb, GCHandleType.Normal);
						System.GC.KeepAlive(m_OnRecordingCompletedCbGC);
					}
					this._SetOnRecordingCompleted(this.m_VideoGrabber, this.m_OnRecordingCompletedCb);
				}
			}
			// Unregisters natively before dropping the handler.
			remove
			{
				this._SetOnRecordingCompleted(this.m_VideoGrabber, null);
				this.OnRecordingCompleted_ -= value;
				if (m_OnRecordingCompletedCbGC.IsAllocated) m_OnRecordingCompletedCbGC.Free();
				this.m_OnRecordingCompletedCb = null; //release callback instance
			}
		}//event
    }//class

	#endregion
}//ns
