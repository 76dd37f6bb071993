/*
 * Declares the subscription side of the VideoGrabber control's private events: frame overlays,
 * progress, graph and device status, key and mouse input, logging, motion detection, encoder
 * status and player state. Each event has hand-written add and remove accessors that keep its
 * handlers in a matching m_...Handlers field without taking a lock. Each accessor builds a new
 * combined or reduced delegate from the field's current value and publishes it with
 * Interlocked.CompareExchange, retrying if another thread changed the field in the meantime. Every
 * accessor in the file follows this same pattern and never invokes the handlers, so a change to
 * one should be mirrored in all of them.
 */
using System;
using System.Windows.Forms;

namespace VidGrab {
	public partial class VideoGrabber : UserControl, IDisposable {
		/// <summary>
		/// The handlers live in m_OnFrameOverlayUsingDCHandlers. In this file, the add and remove
		/// accessors below are the only code that writes that field.
		/// </summary>
		private	   event OnFrameOverlayUsingDCEventHandler		OnFrameOverlayUsingDC_ {																/* Occurs when the next filtered frame is ready (Uses GDI+ handle), to which you can draw onto. */
			// Reads the field once into tmp and then loops. prev takes the snapshot, and
			// Delegate.Combine appends value to it. When prev is null, Combine returns value
			// itself, so the first subscriber becomes the whole list. CompareExchange stores next
			// only if the field still holds prev, and returns whatever it found there. That result
			// becomes tmp, so a retry starts from the value another thread just wrote instead of
			// reading the field again.
			add		{ OnFrameOverlayUsingDCEventHandler		tmp = m_OnFrameOverlayUsingDCHandlers; OnFrameOverlayUsingDCEventHandler		prev; do { prev = tmp; OnFrameOverlayUsingDCEventHandler		    next = (OnFrameOverlayUsingDCEventHandler)	    Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnFrameOverlayUsingDCEventHandler>     (ref m_OnFrameOverlayUsingDCHandlers, next, prev); } while (tmp != prev); }
			// Delegate.Remove drops the last occurrence of value from the snapshot. If value was
			// never attached, Remove returns prev unchanged, the exchange writes the same delegate
			// back, and the loop ends after one pass.
			remove	{ OnFrameOverlayUsingDCEventHandler		tmp = m_OnFrameOverlayUsingDCHandlers; OnFrameOverlayUsingDCEventHandler		prev; do { prev = tmp; OnFrameOverlayUsingDCEventHandler		    next = (OnFrameOverlayUsingDCEventHandler)	    Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnFrameOverlayUsingDCEventHandler>     (ref m_OnFrameOverlayUsingDCHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Kept apart from the DC overlay event above in its own field,
		/// m_OnFrameOverlayUsingDIBHandlers, so a handler attached here is not part of the DC list.
		/// </summary>
		private	   event OnFrameOverlayUsingDIBEventHandler	OnFrameOverlayUsingDIB_ {																/* Occurs when the next filtered frame is ready (Uses Managed DIB handle), you can modify its contents. */
			// Race trace: the field is null and two threads add A and B at once. Both read null.
			// Thread one's exchange succeeds and stores A. Thread two's exchange finds A and
			// returns it, and since A differs from its prev of null, it loops. On the second pass
			// prev is A, next becomes A followed by B, and the exchange succeeds.
			add		{ OnFrameOverlayUsingDIBEventHandler	tmp = m_OnFrameOverlayUsingDIBHandlers; OnFrameOverlayUsingDIBEventHandler	prev; do { prev = tmp; OnFrameOverlayUsingDIBEventHandler	    next = (OnFrameOverlayUsingDIBEventHandler)	    Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnFrameOverlayUsingDIBEventHandler>   (ref m_OnFrameOverlayUsingDIBHandlers, next, prev); } while (tmp != prev); }
			// Removing the only remaining handler makes Delegate.Remove return null, so the field
			// goes back to null rather than to an empty list.
			remove	{ OnFrameOverlayUsingDIBEventHandler	tmp = m_OnFrameOverlayUsingDIBHandlers; OnFrameOverlayUsingDIBEventHandler	prev; do { prev = tmp; OnFrameOverlayUsingDIBEventHandler	    next = (OnFrameOverlayUsingDIBEventHandler)	    Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnFrameOverlayUsingDIBEventHandler>   (ref m_OnFrameOverlayUsingDIBHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers sit in m_OnFrameProgressHandlers, separate from the OnFrameProgress2_ list, so
		/// attaching to one progress event never subscribes to the other.
		/// </summary>
		private    event OnFrameProgressEventHandler		OnFrameProgress_ {																		/* (Deprecated, use OnFrameProgress2_ instead) Progress frame #, and pause state changes. Parameter: Frame number. */
			// The cast is needed because Delegate.Combine returns the base Delegate type. It
			// cannot fail here, since both operands are OnFrameProgressEventHandler instances or
			// null.
			add		{ OnFrameProgressEventHandler			tmp = m_OnFrameProgressHandlers; OnFrameProgressEventHandler			prev; do { prev = tmp; OnFrameProgressEventHandler			    next = (OnFrameProgressEventHandler)		    Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnFrameProgressEventHandler>		    (ref m_OnFrameProgressHandlers, next, prev); } while (tmp != prev); }
			// Removal example: with the list A, B, A, removing A takes out the later copy and
			// leaves A, B. A handler added twice must therefore be removed twice before it stops
			// running.
			remove	{ OnFrameProgressEventHandler			tmp = m_OnFrameProgressHandlers; OnFrameProgressEventHandler			prev; do { prev = tmp; OnFrameProgressEventHandler			    next = (OnFrameProgressEventHandler)		    Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnFrameProgressEventHandler>		    (ref m_OnFrameProgressHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers are kept in m_OnFrameProgress2Handlers and updated by the same lock-free loop
		/// as every other event in this class.
		/// </summary>
		private	   event OnFrameProgress2EventHandler		OnFrameProgress2_ {																		/* Progress in seconds (current, total), and pause state changes. Parameters: Time in seconds (Current, Total, paused). */
			// Adding the same handler twice is allowed. Combine appends a second copy, and that
			// handler then runs twice whenever the list is invoked. Invocation follows
			// subscription order, because Combine places value after the existing entries.
			add		{ OnFrameProgress2EventHandler			tmp = m_OnFrameProgress2Handlers; OnFrameProgress2EventHandler			prev; do { prev = tmp; OnFrameProgress2EventHandler			    next = (OnFrameProgress2EventHandler)		    Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnFrameProgress2EventHandler>		    (ref m_OnFrameProgress2Handlers, next, prev); } while (tmp != prev); }
			// Delegates are immutable, so Remove builds a new list instead of altering prev. Any
			// thread still holding the old value keeps a complete, unchanged list.
			remove	{ OnFrameProgress2EventHandler			tmp = m_OnFrameProgress2Handlers; OnFrameProgress2EventHandler			prev; do { prev = tmp; OnFrameProgress2EventHandler			    next = (OnFrameProgress2EventHandler)		    Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnFrameProgress2EventHandler>		    (ref m_OnFrameProgress2Handlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Uses the standard System.EventHandler signature, taking a sender and an EventArgs, with
		/// its list stored in m_OnGraphBuiltHandlers.
		/// </summary>
		private	   event EventHandler						OnGraphBuilt_ {																			/* Occurs when graph has been built using a capture device and player is ready. */
			// Adding null changes nothing: Combine(prev, null) returns prev, the exchange writes
			// the same delegate back, and the loop ends.
			add		{ EventHandler							tmp = m_OnGraphBuiltHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnGraphBuiltHandlers, next, prev); } while (tmp != prev); }
			// No lock is taken, so under contention this loop may run several times. Each failed
			// exchange means another thread's update was stored, so at least one thread always
			// makes progress.
			remove	{ EventHandler							tmp = m_OnGraphBuiltHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnGraphBuiltHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// The list is kept in m_OnInactiveHandlers and uses the plain EventHandler signature, so
		/// handlers receive no extra data beyond sender and EventArgs.
		/// </summary>
		private	   event EventHandler						OnInactive_ {																			/* Occurs when the VidGrab engine is closed/disposed and is not using a webcam/video device. */
			// Interlocked.CompareExchange<T> requires a reference type, which every delegate type
			// is. The field can therefore be swapped as its own delegate type without casting
			// through object.
			add		{ EventHandler							tmp = m_OnInactiveHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnInactiveHandlers, next, prev); } while (tmp != prev); }
			// If value is itself a multicast delegate, Remove strips it only when its whole
			// invocation list appears as one contiguous run. For example, removing the pair A then
			// B from the list A, C, B leaves that list unchanged.
			remove	{ EventHandler							tmp = m_OnInactiveHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnInactiveHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers are stored in m_OnKeyPressHandlers. Because the event is private, only members
		/// of VideoGrabber can attach or detach them.
		/// </summary>
		private	   event OnKeyPressEventHandler				OnKeyPress_ {																			/* Occurs when a key is pressed. */
			// Each pass recomputes next from the latest prev. A handler that another thread adds
			// between the read and the exchange is therefore kept, not overwritten.
			add		{ OnKeyPressEventHandler				tmp = m_OnKeyPressHandlers; OnKeyPressEventHandler				prev; do { prev = tmp; OnKeyPressEventHandler				    next = (OnKeyPressEventHandler)				Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnKeyPressEventHandler>				(ref m_OnKeyPressHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnKeyPressEventHandler				tmp = m_OnKeyPressHandlers; OnKeyPressEventHandler				prev; do { prev = tmp; OnKeyPressEventHandler				    next = (OnKeyPressEventHandler)				Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnKeyPressEventHandler>				(ref m_OnKeyPressHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// The list is kept in m_OnLastCommandCompletedHandlers, which is written only through the
		/// two accessors below.
		/// </summary>
		private	   event EventHandler						OnLastCommandCompleted_ {																/* Occurs when the last queued command has been executed (Single threaded command list processing). */
			// Subscribing here only changes the handler list; it neither queues nor runs a
			// command.
			add		{ EventHandler							tmp = m_OnLastCommandCompletedHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnLastCommandCompletedHandlers, next, prev); } while (tmp != prev); }
			// Detaching a handler that was attached twice removes just one copy. The other copy
			// stays until a second remove.
			remove	{ EventHandler							tmp = m_OnLastCommandCompletedHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnLastCommandCompletedHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Attaching here only updates m_OnLogHandlers. Nothing in these accessors touches logging
		/// activation or any stored messages.
		/// </summary>
		private	   event OnLogEventHandler					OnLog_ {																				/* Called when a log message is reported (Activation must be set before generating any message, else they will be discarded). Parameters: MessageType, string Message, Boolean Aborted. */
			// The first add into a null field stores value itself as the list, because Combine
			// returns its non-null operand.
			add		{ OnLogEventHandler						tmp = m_OnLogHandlers; OnLogEventHandler						prev; do { prev = tmp; OnLogEventHandler						    next = (OnLogEventHandler)					Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnLogEventHandler>					(ref m_OnLogHandlers, next, prev); } while (tmp != prev); }
			// Remove compares delegates by target and method, so passing a new delegate instance
			// built from the same method and object detaches the earlier subscription.
			remove	{ OnLogEventHandler						tmp = m_OnLogHandlers; OnLogEventHandler						prev; do { prev = tmp; OnLogEventHandler						    next = (OnLogEventHandler)					Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnLogEventHandler>					(ref m_OnLogHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers for detected motion are kept in m_OnMotionDetectedHandlers, separate from the
		/// not-detected list just below.
		/// </summary>
		private	   event OnMotionDetectedEventHandler		OnMotionDetected_ {																		/* Occurs when motion has been detected. Parameter: Motion detection report structure. */
			// Retries reuse the value returned by CompareExchange as the next snapshot, so the
			// field is read only once per call.
			add		{ OnMotionDetectedEventHandler			tmp = m_OnMotionDetectedHandlers; OnMotionDetectedEventHandler			prev; do { prev = tmp; OnMotionDetectedEventHandler			    next = (OnMotionDetectedEventHandler)		Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMotionDetectedEventHandler>		(ref m_OnMotionDetectedHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMotionDetectedEventHandler			tmp = m_OnMotionDetectedHandlers; OnMotionDetectedEventHandler			prev; do { prev = tmp; OnMotionDetectedEventHandler			    next = (OnMotionDetectedEventHandler)		Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMotionDetectedEventHandler>		(ref m_OnMotionDetectedHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// The list is stored in m_OnMotionNotDetectedHandlers. Attaching a handler here does not
		/// subscribe it to the motion-detected event above.
		/// </summary>
		private	   event OnMotionNotDetectedEventHandler	OnMotionNotDetected_ {																	/* Occurs when no motion has been detected, and the report rate is met. Parameter: Motion detection report structure. */
			// Combine appends value at the end of the snapshot, so a handler attached later runs
			// after those attached earlier.
			add		{ OnMotionNotDetectedEventHandler		tmp = m_OnMotionNotDetectedHandlers; OnMotionNotDetectedEventHandler		prev; do { prev = tmp; OnMotionNotDetectedEventHandler		    next = (OnMotionNotDetectedEventHandler)	Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMotionNotDetectedEventHandler>	(ref m_OnMotionNotDetectedHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMotionNotDetectedEventHandler		tmp = m_OnMotionNotDetectedHandlers; OnMotionNotDetectedEventHandler		prev; do { prev = tmp; OnMotionNotDetectedEventHandler		    next = (OnMotionNotDetectedEventHandler)	Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMotionNotDetectedEventHandler>	(ref m_OnMotionNotDetectedHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Has its own list in m_OnMouseDownHandlers. Subscribing here does not add the handler to
		/// the Video and Window variants below, which keep separate fields and delegate types.
		/// </summary>
		private	   event OnMouseDownEventHandler			OnMouseDown_ {																			/* Occurs when the mouse button is pressed (Window/Video). */
			// The exchange stores next only while the field still equals prev; otherwise nothing
			// is written and the loop tries again.
			add		{ OnMouseDownEventHandler				tmp = m_OnMouseDownHandlers; OnMouseDownEventHandler				prev; do { prev = tmp; OnMouseDownEventHandler					next = (OnMouseDownEventHandler)			Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseDownEventHandler>			(ref m_OnMouseDownHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMouseDownEventHandler				tmp = m_OnMouseDownHandlers; OnMouseDownEventHandler				prev; do { prev = tmp; OnMouseDownEventHandler					next = (OnMouseDownEventHandler)			Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseDownEventHandler>			(ref m_OnMouseDownHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// The list for mouse-down in the video region lives in m_OnMouseDown_VideoHandlers.
		/// </summary>
		private	   event OnMouseDown_VideoEventHandler		OnMouseDown_Video_ {																	/* Occurs when the mouse button is pressed (Video). */
			// The concurrent-add trace under the DIB overlay event applies unchanged here, with
			// this event's own field.
			add		{ OnMouseDown_VideoEventHandler			tmp = m_OnMouseDown_VideoHandlers; OnMouseDown_VideoEventHandler			prev; do { prev = tmp; OnMouseDown_VideoEventHandler			next = (OnMouseDown_VideoEventHandler)		Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseDown_VideoEventHandler>	(ref m_OnMouseDown_VideoHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMouseDown_VideoEventHandler			tmp = m_OnMouseDown_VideoHandlers; OnMouseDown_VideoEventHandler			prev; do { prev = tmp; OnMouseDown_VideoEventHandler			next = (OnMouseDown_VideoEventHandler)		Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseDown_VideoEventHandler>	(ref m_OnMouseDown_VideoHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// The list for mouse-down in the window lives in m_OnMouseDown_WindowHandlers.
		/// </summary>
		private	   event OnMouseDown_WindowEventHandler		OnMouseDown_Window_ {																	/* Occurs when the mouse button is pressed (Window). */
			// The cast to OnMouseDown_WindowEventHandler turns the Delegate returned by Combine
			// back into the field's type, which the generic CompareExchange needs.
			add		{ OnMouseDown_WindowEventHandler		tmp = m_OnMouseDown_WindowHandlers; OnMouseDown_WindowEventHandler		prev; do { prev = tmp; OnMouseDown_WindowEventHandler			next = (OnMouseDown_WindowEventHandler)		Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseDown_WindowEventHandler>	(ref m_OnMouseDown_WindowHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMouseDown_WindowEventHandler		tmp = m_OnMouseDown_WindowHandlers; OnMouseDown_WindowEventHandler		prev; do { prev = tmp; OnMouseDown_WindowEventHandler			next = (OnMouseDown_WindowEventHandler)		Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseDown_WindowEventHandler>	(ref m_OnMouseDown_WindowHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers are stored in m_OnMouseEnterHandlers.
		/// </summary>
		private	   event OnMouseEnterEventHandler			OnMouseEnter_ {																			/* Occurs when the mouse enters the control area (Window or video region). */
			// Adding a handler that is already present appends a duplicate instead of being
			// ignored.
			add		{ OnMouseEnterEventHandler				tmp = m_OnMouseEnterHandlers; OnMouseEnterEventHandler				prev; do { prev = tmp; OnMouseEnterEventHandler					next = (OnMouseEnterEventHandler)			Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseEnterEventHandler>			(ref m_OnMouseEnterHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMouseEnterEventHandler				tmp = m_OnMouseEnterHandlers; OnMouseEnterEventHandler				prev; do { prev = tmp; OnMouseEnterEventHandler					next = (OnMouseEnterEventHandler)			Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseEnterEventHandler>			(ref m_OnMouseEnterHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers are stored in m_OnMouseLeaveHandlers, a list independent from the mouse-enter
		/// one.
		/// </summary>
		private	   event OnMouseLeaveEventHandler			OnMouseLeave_ {																			/* Occurs when the mouse leaves the control area (Window or video region). */
			// A null value leaves the list as it was: Combine returns prev and the exchange
			// rewrites the same delegate.
			add		{ OnMouseLeaveEventHandler				tmp = m_OnMouseLeaveHandlers; OnMouseLeaveEventHandler				prev; do { prev = tmp; OnMouseLeaveEventHandler					next = (OnMouseLeaveEventHandler)			Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseLeaveEventHandler>			(ref m_OnMouseLeaveHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMouseLeaveEventHandler				tmp = m_OnMouseLeaveHandlers; OnMouseLeaveEventHandler				prev; do { prev = tmp; OnMouseLeaveEventHandler					next = (OnMouseLeaveEventHandler)			Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseLeaveEventHandler>			(ref m_OnMouseLeaveHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers are stored in m_OnMouseMoveHandlers. The Video and Window move events below
		/// keep separate lists.
		/// </summary>
		private	   event OnMouseMoveEventHandler			OnMouseMove_ {																			/* Occurs when the mouse moves over the control area (Window or video region). */
			// Any subscribe or unsubscribe on another thread makes this exchange fail once, after
			// which the loop rebuilds next from the newer list.
			add		{ OnMouseMoveEventHandler				tmp = m_OnMouseMoveHandlers; OnMouseMoveEventHandler				prev; do { prev = tmp; OnMouseMoveEventHandler					next = (OnMouseMoveEventHandler)			Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseMoveEventHandler>			(ref m_OnMouseMoveHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMouseMoveEventHandler				tmp = m_OnMouseMoveHandlers; OnMouseMoveEventHandler				prev; do { prev = tmp; OnMouseMoveEventHandler					next = (OnMouseMoveEventHandler)			Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseMoveEventHandler>			(ref m_OnMouseMoveHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// The video-region move list is kept in m_OnMouseMove_VideoHandlers.
		/// </summary>
		private	   event OnMouseMove_VideoEventHandler		OnMouseMove_Video_ {																	/* Occurs when the mouse moves over the control area (Video region). */
			// The first successful exchange from a null field leaves the list holding only value.
			add		{ OnMouseMove_VideoEventHandler			tmp = m_OnMouseMove_VideoHandlers; OnMouseMove_VideoEventHandler			prev; do { prev = tmp; OnMouseMove_VideoEventHandler			next = (OnMouseMove_VideoEventHandler)		Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseMove_VideoEventHandler>	(ref m_OnMouseMove_VideoHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMouseMove_VideoEventHandler			tmp = m_OnMouseMove_VideoHandlers; OnMouseMove_VideoEventHandler			prev; do { prev = tmp; OnMouseMove_VideoEventHandler			next = (OnMouseMove_VideoEventHandler)		Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseMove_VideoEventHandler>	(ref m_OnMouseMove_VideoHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// The window move list is kept in m_OnMouseMove_WindowHandlers.
		/// </summary>
		private	   event OnMouseMove_WindowEventHandler		OnMouseMove_Window_ {																	/* Occurs when the mouse moves over the control area (Window). */
			// Combine never alters prev; it returns a new delegate, so a failed exchange discards
			// next without side effects.
			add		{ OnMouseMove_WindowEventHandler		tmp = m_OnMouseMove_WindowHandlers; OnMouseMove_WindowEventHandler		prev; do { prev = tmp; OnMouseMove_WindowEventHandler			next = (OnMouseMove_WindowEventHandler)		Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseMove_WindowEventHandler>	(ref m_OnMouseMove_WindowHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMouseMove_WindowEventHandler		tmp = m_OnMouseMove_WindowHandlers; OnMouseMove_WindowEventHandler		prev; do { prev = tmp; OnMouseMove_WindowEventHandler			next = (OnMouseMove_WindowEventHandler)		Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseMove_WindowEventHandler>	(ref m_OnMouseMove_WindowHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers are stored in m_OnMouseUpHandlers. Attaching here does not attach to the Video
		/// or Window mouse-up events below.
		/// </summary>
		private	   event OnMouseUpEventHandler				OnMouseUp_ {																			/* Occurs when the mouse button is released (Window/Video). */
			// The loop ends once CompareExchange returns the same list it was given as prev,
			// meaning the new list was stored.
			add		{ OnMouseUpEventHandler					tmp = m_OnMouseUpHandlers; OnMouseUpEventHandler					prev; do { prev = tmp; OnMouseUpEventHandler					next = (OnMouseUpEventHandler)				Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseUpEventHandler>			(ref m_OnMouseUpHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMouseUpEventHandler					tmp = m_OnMouseUpHandlers; OnMouseUpEventHandler					prev; do { prev = tmp; OnMouseUpEventHandler					next = (OnMouseUpEventHandler)				Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseUpEventHandler>			(ref m_OnMouseUpHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// The video-region mouse-up list lives in m_OnMouseUp_VideoHandlers.
		/// </summary>
		private	   event OnMouseUp_VideoEventHandler		OnMouseUp_Video_ {																		/* Occurs when the mouse button is released (Video). */
			// Each added handler goes after those already present, so handlers are invoked in the
			// order they were attached.
			add		{ OnMouseUp_VideoEventHandler			tmp = m_OnMouseUp_VideoHandlers; OnMouseUp_VideoEventHandler			prev; do { prev = tmp; OnMouseUp_VideoEventHandler				next = (OnMouseUp_VideoEventHandler)		Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseUp_VideoEventHandler>		(ref m_OnMouseUp_VideoHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMouseUp_VideoEventHandler			tmp = m_OnMouseUp_VideoHandlers; OnMouseUp_VideoEventHandler			prev; do { prev = tmp; OnMouseUp_VideoEventHandler				next = (OnMouseUp_VideoEventHandler)		Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseUp_VideoEventHandler>		(ref m_OnMouseUp_VideoHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// The window mouse-up list lives in m_OnMouseUp_WindowHandlers.
		/// </summary>
		private	   event OnMouseUp_WindowEventHandler		OnMouseUp_Window_ {																		/* Occurs when the mouse button is released (Window). */
			// Under contention this may take more than one pass, but the result always includes
			// value appended to the most recent list.
			add		{ OnMouseUp_WindowEventHandler			tmp = m_OnMouseUp_WindowHandlers; OnMouseUp_WindowEventHandler			prev; do { prev = tmp; OnMouseUp_WindowEventHandler				next = (OnMouseUp_WindowEventHandler)		Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseUp_WindowEventHandler>	(ref m_OnMouseUp_WindowHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMouseUp_WindowEventHandler			tmp = m_OnMouseUp_WindowHandlers; OnMouseUp_WindowEventHandler			prev; do { prev = tmp; OnMouseUp_WindowEventHandler				next = (OnMouseUp_WindowEventHandler)		Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseUp_WindowEventHandler>	(ref m_OnMouseUp_WindowHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers are stored in m_OnMouseWheelHandlers.
		/// </summary>
		private	   event OnMouseWheelEventHandler			OnMouseWheel_ {																			/* Occurs when the mouse wheel has moved and the control area has focus. */
			// Attaching the same method twice makes it run twice per invocation of the list.
			add		{ OnMouseWheelEventHandler				tmp = m_OnMouseWheelHandlers; OnMouseWheelEventHandler				prev; do { prev = tmp; OnMouseWheelEventHandler					next = (OnMouseWheelEventHandler)			Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseWheelEventHandler>		(ref m_OnMouseWheelHandlers, next, prev); } while (tmp != prev); }
			// Removing a handler that is not attached is harmless: the list comes back unchanged
			// and one pass ends the loop.
			remove	{ OnMouseWheelEventHandler				tmp = m_OnMouseWheelHandlers; OnMouseWheelEventHandler				prev; do { prev = tmp; OnMouseWheelEventHandler					next = (OnMouseWheelEventHandler)			Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMouseWheelEventHandler>		(ref m_OnMouseWheelHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// This is the first of three encoder events, each with its own field. Completion handlers
		/// live in m_OnMultipurposeEncoderCompletedHandlers.
		/// </summary>
		private	   event OnMultipurposeEncoderCompletedEventHandler		OnMultipurposeEncoderCompleted_ {													/* (Only used when encoding by using the MediaConversionTool class) If you are using the multipurpose encoder (not using the main VidGrab MediaConversion methods). */
			// The snapshot-combine-exchange loop is the same as for the other events, applied to
			// the completion list.
			add		{ OnMultipurposeEncoderCompletedEventHandler	tmp = m_OnMultipurposeEncoderCompletedHandlers; OnMultipurposeEncoderCompletedEventHandler	prev; do { prev = tmp; OnMultipurposeEncoderCompletedEventHandler	    next = (OnMultipurposeEncoderCompletedEventHandler)	Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMultipurposeEncoderCompletedEventHandler>   (ref m_OnMultipurposeEncoderCompletedHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMultipurposeEncoderCompletedEventHandler	tmp = m_OnMultipurposeEncoderCompletedHandlers; OnMultipurposeEncoderCompletedEventHandler	prev; do { prev = tmp; OnMultipurposeEncoderCompletedEventHandler	    next = (OnMultipurposeEncoderCompletedEventHandler)	Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMultipurposeEncoderCompletedEventHandler>   (ref m_OnMultipurposeEncoderCompletedHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Error handlers are kept in m_OnMultipurposeEncoderErrorHandlers, independent of the
		/// completion and progress lists.
		/// </summary>
		private	   event OnMultipurposeEncoderErrorEventHandler			OnMultipurposeEncoderError_ {														/* (Only used when encoding by using the MediaConversionTool class) If you are using the multipurpose encoder (not using the main VidGrab MediaConversion methods). */
			// The retry uses the value CompareExchange found, not a fresh read of the field, so
			// each pass costs one interlocked operation.
			add		{ OnMultipurposeEncoderErrorEventHandler		tmp = m_OnMultipurposeEncoderErrorHandlers; OnMultipurposeEncoderErrorEventHandler		prev; do { prev = tmp; OnMultipurposeEncoderErrorEventHandler		next = (OnMultipurposeEncoderErrorEventHandler)		Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMultipurposeEncoderErrorEventHandler>		(ref m_OnMultipurposeEncoderErrorHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMultipurposeEncoderErrorEventHandler		tmp = m_OnMultipurposeEncoderErrorHandlers; OnMultipurposeEncoderErrorEventHandler		prev; do { prev = tmp; OnMultipurposeEncoderErrorEventHandler		next = (OnMultipurposeEncoderErrorEventHandler)		Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMultipurposeEncoderErrorEventHandler>		(ref m_OnMultipurposeEncoderErrorHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Progress handlers are kept in m_OnMultipurposeEncoderProgressHandlers.
		/// </summary>
		private	   event OnMultipurposeEncoderProgressEventHandler		OnMultipurposeEncoderProgress_ {													/* (Only used when encoding by using the MediaConversionTool class) If you are using the multipurpose encoder (not using the main VidGrab MediaConversion methods). */
			// A first subscriber on a null field becomes the entire list after one successful
			// exchange.
			add		{ OnMultipurposeEncoderProgressEventHandler		tmp = m_OnMultipurposeEncoderProgressHandlers; OnMultipurposeEncoderProgressEventHandler		prev; do { prev = tmp; OnMultipurposeEncoderProgressEventHandler	next = (OnMultipurposeEncoderProgressEventHandler)	Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMultipurposeEncoderProgressEventHandler>	(ref m_OnMultipurposeEncoderProgressHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnMultipurposeEncoderProgressEventHandler		tmp = m_OnMultipurposeEncoderProgressHandlers; OnMultipurposeEncoderProgressEventHandler		prev; do { prev = tmp; OnMultipurposeEncoderProgressEventHandler	next = (OnMultipurposeEncoderProgressEventHandler)	Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnMultipurposeEncoderProgressEventHandler>	(ref m_OnMultipurposeEncoderProgressHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Uses EventHandler with its list in m_OnNoVideoDevicesHandlers.
		/// </summary>
		private	   event EventHandler						OnNoVideoDevices_ {																		/* Occurs when there are no video capture devices available. */
			// Concurrent adds from several threads all end up in the list, because each one that
			// loses the exchange rebuilds its list from the winner's value.
			add		{ EventHandler							tmp = m_OnNoVideoDevicesHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnNoVideoDevicesHandlers, next, prev); } while (tmp != prev); }
			remove	{ EventHandler							tmp = m_OnNoVideoDevicesHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnNoVideoDevicesHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Buffering handlers are stored in m_OnPlayerBufferingDataHandlers.
		/// </summary>
		private	   event OnPlayerBufferingDataEventHandler	OnPlayerBufferingData_ {																	/* Occurs when buffering data. */
			// Combine appends value to the current snapshot, keeping earlier subscribers ahead of
			// it.
			add		{ OnPlayerBufferingDataEventHandler		tmp = m_OnPlayerBufferingDataHandlers; OnPlayerBufferingDataEventHandler		prev; do { prev = tmp; OnPlayerBufferingDataEventHandler		next = (OnPlayerBufferingDataEventHandler)	Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnPlayerBufferingDataEventHandler>	(ref m_OnPlayerBufferingDataHandlers, next, prev); } while (tmp != prev); }
			remove	{ OnPlayerBufferingDataEventHandler		tmp = m_OnPlayerBufferingDataHandlers; OnPlayerBufferingDataEventHandler		prev; do { prev = tmp; OnPlayerBufferingDataEventHandler		next = (OnPlayerBufferingDataEventHandler)	Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnPlayerBufferingDataEventHandler>	(ref m_OnPlayerBufferingDataHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers are stored in m_OnPlayerEndOfPlaylistHandlers, separate from the end-of-stream
		/// list below.
		/// </summary>
		private	   event EventHandler						OnPlayerEndOfPlaylist_ {																	/* Occurs when the playback has ended, and there is no file open to play (Playlist). */
			// A null value leaves this list unchanged, since Combine returns the existing
			// delegate.
			add		{ EventHandler							tmp = m_OnPlayerEndOfPlaylistHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnPlayerEndOfPlaylistHandlers, next, prev); } while (tmp != prev); }
			remove	{ EventHandler							tmp = m_OnPlayerEndOfPlaylistHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnPlayerEndOfPlaylistHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers are stored in m_OnPlayerEndOfStreamHandlers. Subscribing here does not
		/// subscribe to the end-of-playlist event above.
		/// </summary>
		private	   event EventHandler						OnPlayerEndOfStream_ {																		/* Occurs when the playback has ended (Individual file only). */
			// Each attempt works on a private snapshot and publishes it in one atomic swap, so a
			// reader of the field sees either the old list or the new one, never a partly built
			// list.
			add		{ EventHandler							tmp = m_OnPlayerEndOfStreamHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnPlayerEndOfStreamHandlers, next, prev); } while (tmp != prev); }
			remove	{ EventHandler							tmp = m_OnPlayerEndOfStreamHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnPlayerEndOfStreamHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers are stored in m_OnPlayerOpenedHandlers.
		/// </summary>
		private	   event EventHandler						OnPlayerOpened_ {																			/* Occurs when the player has completed loading media. */
			// The loop repeats only when another thread changed the field between the snapshot and
			// the exchange.
			add		{ EventHandler							tmp = m_OnPlayerOpenedHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnPlayerOpenedHandlers, next, prev); } while (tmp != prev); }
			remove	{ EventHandler							tmp = m_OnPlayerOpenedHandlers; EventHandler							prev; do { prev = tmp; EventHandler							next = (EventHandler)				Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<EventHandler>						(ref m_OnPlayerOpenedHandlers, next, prev); } while (tmp != prev); }
		}
		/// <summary>
		/// Handlers for state changes are stored in m_OnPlayerStateChangedHandlers, the last of the
		/// private event lists declared here.
		/// </summary>
		private	   event OnPlayerStateChangedEventHandler	OnPlayerStateChanged_ {																	/* Occurs when the state of the player changes to either Paused, Running, or Stopped. */
			// As with every accessor above, value is appended to a snapshot and published with
			// CompareExchange, retrying until the field still held that snapshot.
			add		{ OnPlayerStateChangedEventHandler		tmp = m_OnPlayerStateChangedHandlers; OnPlayerStateChangedEventHandler		prev; do { prev = tmp; OnPlayerStateChangedEventHandler			next = (OnPlayerStateChangedEventHandler)		Delegate.Combine(prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnPlayerStateChangedEventHandler>	(ref m_OnPlayerStateChangedHandlers, next, prev); } while (tmp != prev); }
			// Removing the final handler sets this field back to null. With a duplicated handler,
			// one remove leaves the other copy in place.
			remove	{ OnPlayerStateChangedEventHandler		tmp = m_OnPlayerStateChangedHandlers; OnPlayerStateChangedEventHandler		prev; do { prev = tmp; OnPlayerStateChangedEventHandler			next = (OnPlayerStateChangedEventHandler)		Delegate.Remove (prev, value); tmp = System.Threading.Interlocked.CompareExchange<OnPlayerStateChangedEventHandler>	(ref m_OnPlayerStateChangedHandlers, next, prev); } while (tmp != prev); }
		}
	}
}
