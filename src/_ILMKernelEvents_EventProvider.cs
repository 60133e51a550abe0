/*
 * Bridges a COM object's kernel events to .NET delegates by implementing the thirteen events of
 * _ILMKernelEvents_Event. The constructor keeps the object's connection point container, and the
 * first handler added looks up the connection point. Every add creates a new
 * _ILMKernelEvents_SinkHelper, advises it on that point and keeps it, with its cookie, in a shared
 * list. The COM source then calls each advised helper, and each helper forwards only the event
 * whose delegate it holds. Removing a handler unadvises its helper; removing the last helper, or
 * calling Dispose, releases the point, so the next add looks it up again.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Threading;

namespace LMHypKernelWrp9
{
	/// <summary>
	/// Every add, remove and Dispose locks this instance itself, so subscription changes from
	/// different threads run one at a time.
	/// </summary>
	internal sealed class _ILMKernelEvents_EventProvider : _ILMKernelEvents_Event, IDisposable
	{
		/// <summary>
		/// Set once by the constructor and kept for the provider's whole lifetime; Init asks it for
		/// the connection point again whenever none is held.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Holds one helper per successful add, in the order added. It is null before the first add
		/// and after the last remove or Dispose. It is non-null whenever m_ConnectionPoint is,
		/// because Init sets both and every teardown clears both; Dispose relies on this.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Null means no sink is advised. A non-null value is given back through
		/// Marshal.ReleaseComObject once the helper list empties or Dispose runs.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Runs under the provider's lock, and only while no connection point is held. It looks up
		/// the connection point by the events interface's own id and starts an empty helper list.
		/// </summary>
		private void Init()
		{
			IConnectionPoint connectionPoint = null;
			// The point is requested by the GUID of _ILMKernelEvents, the interface each sink
			// helper implements, so Advise on that point accepts those helpers.
			Guid g = typeof(_ILMKernelEvents).GUID;
			// If the container has no such point, the interop call throws and m_ConnectionPoint
			// stays null. The calling add method releases its lock in finally and the exception
			// propagates, so the next add tries the lookup again.
			m_ConnectionPointContainer.FindConnectionPoint(ref g, out connectionPoint);
			m_ConnectionPoint = connectionPoint;
			// The list is created only here, so the list and the connection point always come into
			// being together.
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Subscribes a handler by advising a new helper that carries only this delegate. Adding
		/// the same handler twice advises two helpers, so it runs twice per event until it is
		/// removed twice.
		/// </summary>
		public void add_EventSelectionChanged(_ILMKernelEvents_EventSelectionChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				// The connection point is looked up lazily, on the first add and again after the
				// last remove or Dispose has released it.
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				// Each handler gets its own helper rather than sharing one sink, so each
				// subscription has its own cookie and can be unadvised alone.
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				// Advise hands the helper to the COM source and returns the cookie that identifies
				// this connection. If Advise throws, the helper is never added to the list.
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				// The delegate is set after Advise, so an event raised in between reaches a helper
				// whose delegate is still null, and the helper's null check skips it.
				sinkObject.m_EventSelectionChangedDelegate = handler;
				// Keeping the helper in the list lets the remove methods and Dispose find its
				// cookie later.
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Finds the first helper whose SelectionChanged delegate equals the handler, unadvises it
		/// and drops it. A handler that is not found, a null handler, or a call before any add does
		/// nothing.
		/// </summary>
		public void remove_EventSelectionChanged(_ILMKernelEvents_EventSelectionChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				// The list is null when nothing is advised, so a remove before any add, or after
				// the last remove, returns at once.
				if (m_aEventSinkHelpers != null)
				{
					// The count is read before the removal, so a count of 1 means the matched
					// helper was the last one in the list.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						// Helpers created for other events have a null delegate in this slot and
						// are skipped. Delegate.Equals matches handlers with the same target and
						// method, not only the same instance.
						if (sinkHelper.m_EventSelectionChangedDelegate == null || !sinkHelper.m_EventSelectionChangedDelegate.Equals(handler))
						{
							continue;
						}
						// Only the first match is removed, and the loop breaks right after, so the
						// indexes shifted by RemoveAt are never read.
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						// Example: helper A holds a SelectionChanged handler and helper B a
						// PageChanged handler. Removing A sees count 2, so A is unadvised and the
						// point is kept. Removing B then sees count 1, so the point is released
						// and both fields are nulled.
						if (count <= 1)
						{
							// This releases the wrapper's reference to the connection point. The
							// field is nulled right after, so no later call reaches the released
							// object.
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Works the same way as add_EventSelectionChanged, but fills the helper's PageChanged
		/// slot. Helpers for different events share one connection point and one list.
		/// </summary>
		public void add_EventPageChanged(_ILMKernelEvents_EventPageChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventPageChangedDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Searches only the PageChanged slot, so a delegate subscribed to another event is never
		/// removed by this call.
		/// </summary>
		public void remove_EventPageChanged(_ILMKernelEvents_EventPageChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventPageChangedDelegate == null || !sinkHelper.m_EventPageChangedDelegate.Equals(handler))
						{
							continue;
						}
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						// All thirteen events share the connection point, so it is released only
						// when no helper for any event remains.
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// PageSaved handlers take one string, which the helper passes on exactly as the COM call
		/// delivers it.
		/// </summary>
		public void add_EventPageSaved(_ILMKernelEvents_EventPageSavedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventPageSavedDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Uses the same removal steps as remove_EventSelectionChanged, matching on the PageSaved
		/// slot.
		/// </summary>
		public void remove_EventPageSaved(_ILMKernelEvents_EventPageSavedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventPageSavedDelegate == null || !sinkHelper.m_EventPageSavedDelegate.Equals(handler))
						{
							continue;
						}
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Subscribes to ObjectModified through a helper and cookie of its own, first creating the
		/// connection point if none is held.
		/// </summary>
		public void add_EventObjectModified(_ILMKernelEvents_EventObjectModifiedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventObjectModifiedDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The same handler added to other events is left alone, because each helper is compared
		/// only on its ObjectModified slot.
		/// </summary>
		public void remove_EventObjectModified(_ILMKernelEvents_EventObjectModifiedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventObjectModifiedDelegate == null || !sinkHelper.m_EventObjectModifiedDelegate.Equals(handler))
						{
							continue;
						}
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// ObjectMoved handlers receive the single bool that the source passes to the helper.
		/// </summary>
		public void add_EventObjectMoved(_ILMKernelEvents_EventObjectMovedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventObjectMovedDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes at most one ObjectMoved subscription per call, matched on that slot alone.
		/// </summary>
		public void remove_EventObjectMoved(_ILMKernelEvents_EventObjectMovedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventObjectMovedDelegate == null || !sinkHelper.m_EventObjectMovedDelegate.Equals(handler))
						{
							continue;
						}
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// MouseMoved handlers receive nine ints from the helper, in the order the source sends
		/// them.
		/// </summary>
		public void add_EventMouseMoved(_ILMKernelEvents_EventMouseMovedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventMouseMovedDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// When the list held only this helper, this call also releases the shared connection
		/// point.
		/// </summary>
		public void remove_EventMouseMoved(_ILMKernelEvents_EventMouseMovedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventMouseMovedDelegate == null || !sinkHelper.m_EventMouseMovedDelegate.Equals(handler))
						{
							continue;
						}
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// PaletteChanged handlers take no arguments; only the slot being filled differs from the
		/// other adds.
		/// </summary>
		public void add_EventPaletteChanged(_ILMKernelEvents_EventPaletteChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventPaletteChangedDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_EventPaletteChanged(_ILMKernelEvents_EventPaletteChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventPaletteChangedDelegate == null || !sinkHelper.m_EventPaletteChangedDelegate.Equals(handler))
						{
							continue;
						}
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// DoubleClick handlers receive three ints, which the helper forwards unchanged.
		/// </summary>
		public void add_EventDoubleClick(_ILMKernelEvents_EventDoubleClickEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventDoubleClickDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_EventDoubleClick(_ILMKernelEvents_EventDoubleClickEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventDoubleClickDelegate == null || !sinkHelper.m_EventDoubleClickDelegate.Equals(handler))
						{
							continue;
						}
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// TextToolBarMustRefresh handlers receive one string from the helper.
		/// </summary>
		public void add_EventTextToolBarMustRefresh(_ILMKernelEvents_EventTextToolBarMustRefreshEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventTextToolBarMustRefreshDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_EventTextToolBarMustRefresh(_ILMKernelEvents_EventTextToolBarMustRefreshEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventTextToolBarMustRefreshDelegate == null || !sinkHelper.m_EventTextToolBarMustRefreshDelegate.Equals(handler))
						{
							continue;
						}
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// DeactivateAppAccelerator and ActivateAppAccelerator are separate events with separate
		/// slots, so each needs its own subscription.
		/// </summary>
		public void add_EventDeactivateAppAccelerator(_ILMKernelEvents_EventDeactivateAppAcceleratorEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventDeactivateAppAcceleratorDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_EventDeactivateAppAccelerator(_ILMKernelEvents_EventDeactivateAppAcceleratorEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventDeactivateAppAcceleratorDelegate == null || !sinkHelper.m_EventDeactivateAppAcceleratorDelegate.Equals(handler))
						{
							continue;
						}
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void add_EventActivateAppAccelerator(_ILMKernelEvents_EventActivateAppAcceleratorEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventActivateAppAcceleratorDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// A handler added once to each of two events needs one remove per event; this call touches
		/// only the ActivateAppAccelerator slot.
		/// </summary>
		public void remove_EventActivateAppAccelerator(_ILMKernelEvents_EventActivateAppAcceleratorEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventActivateAppAcceleratorDelegate == null || !sinkHelper.m_EventActivateAppAcceleratorDelegate.Equals(handler))
						{
							continue;
						}
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// ActivateApplication handlers take no arguments.
		/// </summary>
		public void add_EventActivateApplication(_ILMKernelEvents_EventActivateApplicationEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventActivateApplicationDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_EventActivateApplication(_ILMKernelEvents_EventActivateApplicationEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventActivateApplicationDelegate == null || !sinkHelper.m_EventActivateApplicationDelegate.Equals(handler))
						{
							continue;
						}
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// ActivateDocument is the last of the thirteen events; it follows the same
		/// advise-per-handler pattern.
		/// </summary>
		public void add_EventActivateDocument(_ILMKernelEvents_EventActivateDocumentEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMKernelEvents_SinkHelper sinkObject = new _ILMKernelEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventActivateDocumentDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Matches on the ActivateDocument slot only, and releases the shared point if this was the
		/// last helper.
		/// </summary>
		public void remove_EventActivateDocument(_ILMKernelEvents_EventActivateDocumentEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMKernelEvents_SinkHelper sinkHelper = (_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventActivateDocumentDelegate == null || !sinkHelper.m_EventActivateDocumentDelegate.Equals(handler))
						{
							continue;
						}
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Only casts and stores the container, and makes no COM call until the first add. An
		/// object that does not support IConnectionPointContainer makes this cast throw
		/// InvalidCastException.
		/// </summary>
		public _ILMKernelEvents_EventProvider(object container)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)container;
		}

		/// <summary>
		/// Unadvises every helper still advised and releases the connection point, so the engine
		/// stops calling the sinks.
		/// </summary>
		public void Dispose()
		{
			Monitor.Enter(this);
			try
			{
				// The point is null when nothing is advised or Dispose has already run, so a
				// second Dispose does nothing.
				if (m_ConnectionPoint != null)
				{
					// Each helper still in the list is unadvised by its cookie before the shared
					// point is released.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						m_ConnectionPoint.Unadvise(((_ILMKernelEvents_SinkHelper)m_aEventSinkHelpers[i]).m_dwCookie);
					}
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					// The provider stays usable after this: a later add finds no connection point
					// and calls Init again through the kept container.
					m_aEventSinkHelpers = null;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
			// Called after the lock is released; it only tells the runtime to skip finalization
			// for this object.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Explicit interface events: += and -= on an _ILMKernelEvents_Event reference land in the
		/// public add_ and remove_ methods, which take the lock and do the COM work.
		/// </summary>
		event _ILMKernelEvents_EventSelectionChangedEventHandler _ILMKernelEvents_Event.EventSelectionChanged
		{
			add
			{
				add_EventSelectionChanged(value);
			}
			remove
			{
				remove_EventSelectionChanged(value);
			}
		}

		event _ILMKernelEvents_EventPageChangedEventHandler _ILMKernelEvents_Event.EventPageChanged
		{
			add
			{
				add_EventPageChanged(value);
			}
			remove
			{
				remove_EventPageChanged(value);
			}
		}

		event _ILMKernelEvents_EventPageSavedEventHandler _ILMKernelEvents_Event.EventPageSaved
		{
			add
			{
				add_EventPageSaved(value);
			}
			remove
			{
				remove_EventPageSaved(value);
			}
		}

		event _ILMKernelEvents_EventObjectModifiedEventHandler _ILMKernelEvents_Event.EventObjectModified
		{
			add
			{
				add_EventObjectModified(value);
			}
			remove
			{
				remove_EventObjectModified(value);
			}
		}

		event _ILMKernelEvents_EventObjectMovedEventHandler _ILMKernelEvents_Event.EventObjectMoved
		{
			add
			{
				add_EventObjectMoved(value);
			}
			remove
			{
				remove_EventObjectMoved(value);
			}
		}

		event _ILMKernelEvents_EventMouseMovedEventHandler _ILMKernelEvents_Event.EventMouseMoved
		{
			add
			{
				add_EventMouseMoved(value);
			}
			remove
			{
				remove_EventMouseMoved(value);
			}
		}

		event _ILMKernelEvents_EventPaletteChangedEventHandler _ILMKernelEvents_Event.EventPaletteChanged
		{
			add
			{
				add_EventPaletteChanged(value);
			}
			remove
			{
				remove_EventPaletteChanged(value);
			}
		}

		event _ILMKernelEvents_EventDoubleClickEventHandler _ILMKernelEvents_Event.EventDoubleClick
		{
			add
			{
				add_EventDoubleClick(value);
			}
			remove
			{
				remove_EventDoubleClick(value);
			}
		}

		event _ILMKernelEvents_EventTextToolBarMustRefreshEventHandler _ILMKernelEvents_Event.EventTextToolBarMustRefresh
		{
			add
			{
				add_EventTextToolBarMustRefresh(value);
			}
			remove
			{
				remove_EventTextToolBarMustRefresh(value);
			}
		}

		event _ILMKernelEvents_EventDeactivateAppAcceleratorEventHandler _ILMKernelEvents_Event.EventDeactivateAppAccelerator
		{
			add
			{
				add_EventDeactivateAppAccelerator(value);
			}
			remove
			{
				remove_EventDeactivateAppAccelerator(value);
			}
		}

		event _ILMKernelEvents_EventActivateAppAcceleratorEventHandler _ILMKernelEvents_Event.EventActivateAppAccelerator
		{
			add
			{
				add_EventActivateAppAccelerator(value);
			}
			remove
			{
				remove_EventActivateAppAccelerator(value);
			}
		}

		event _ILMKernelEvents_EventActivateApplicationEventHandler _ILMKernelEvents_Event.EventActivateApplication
		{
			add
			{
				add_EventActivateApplication(value);
			}
			remove
			{
				remove_EventActivateApplication(value);
			}
		}

		/// <summary>
		/// Each of these accessor pairs only forwards, so any change to how subscription works
		/// belongs in the add_ and remove_ methods.
		/// </summary>
		event _ILMKernelEvents_EventActivateDocumentEventHandler _ILMKernelEvents_Event.EventActivateDocument
		{
			add
			{
				add_EventActivateDocument(value);
			}
			remove
			{
				remove_EventActivateDocument(value);
			}
		}
	}
}
