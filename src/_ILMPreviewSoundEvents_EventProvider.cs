using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Threading;

namespace LMHypKernelWrp9
{
	/// <summary>
	/// Maps the sound-preview event's add/remove onto Advise/Unadvise: one sink helper and one
	/// cookie per handler.
	/// </summary>
	internal sealed class _ILMPreviewSoundEvents_EventProvider : _ILMPreviewSoundEvents_Event, IDisposable
	{
		private IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// The helpers currently advised, in add order.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Null until the first add, and again after the last helper is removed.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Looks up the sound-preview connection point by the interface's own id and starts an empty
		/// helper list.
		/// </summary>
		private void Init()
		{
			IConnectionPoint connectionPoint = null;
			Guid g = typeof(_ILMPreviewSoundEvents).GUID;
			m_ConnectionPointContainer.FindConnectionPoint(ref g, out connectionPoint);
			m_ConnectionPoint = connectionPoint;
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Advises a new helper for the handler; nothing is stored when Advise throws.
		/// </summary>
		public void add_EventSoundTerminate(_ILMPreviewSoundEvents_EventSoundTerminateEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ILMPreviewSoundEvents_SinkHelper sinkObject = new _ILMPreviewSoundEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkObject, out pdwCookie);
				sinkObject.m_dwCookie = pdwCookie;
				sinkObject.m_EventSoundTerminateDelegate = handler;
				m_aEventSinkHelpers.Add(sinkObject);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Unadvises the first helper whose delegate equals the handler, and releases the connection
		/// point when it was the last one.
		/// </summary>
		public void remove_EventSoundTerminate(_ILMPreviewSoundEvents_EventSoundTerminateEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_ILMPreviewSoundEvents_SinkHelper sinkHelper = (_ILMPreviewSoundEvents_SinkHelper)m_aEventSinkHelpers[i];
						if (sinkHelper.m_EventSoundTerminateDelegate == null || !sinkHelper.m_EventSoundTerminateDelegate.Equals(handler))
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
		/// The cast throws InvalidCastException if the container is no IConnectionPointContainer.
		/// </summary>
		public _ILMPreviewSoundEvents_EventProvider(object container)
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
				if (m_ConnectionPoint != null)
				{
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						m_ConnectionPoint.Unadvise(((_ILMPreviewSoundEvents_SinkHelper)m_aEventSinkHelpers[i]).m_dwCookie);
					}
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
			GC.SuppressFinalize(this);
		}

		event _ILMPreviewSoundEvents_EventSoundTerminateEventHandler _ILMPreviewSoundEvents_Event.EventSoundTerminate
		{
			add
			{
				add_EventSoundTerminate(value);
			}
			remove
			{
				remove_EventSoundTerminate(value);
			}
		}
	}
}
