/*
 * Receives the kernel's COM event calls and hands each one to a .NET delegate. The provider
 * creates one helper per subscription and sets one delegate field and the cookie from Advise. The
 * COM source then calls interface methods on every advised helper. Each method invokes its
 * delegate only when it is set, so a helper answers its own event and ignores the rest.
 */
using System.Runtime.InteropServices;

namespace LMHypKernelWrp9
{
	/// <summary>
	/// With no class interface generated, COM sees only _ILMKernelEvents on this type, and the type
	/// is marked hidden in type libraries.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _ILMKernelEvents_SinkHelper : _ILMKernelEvents
	{
		/// <summary>
		/// The thirteen delegate fields all start null. The provider fills one of them per helper
		/// and compares that field when a handler is removed.
		/// </summary>
		public _ILMKernelEvents_EventSelectionChangedEventHandler m_EventSelectionChangedDelegate = null;

		public _ILMKernelEvents_EventPageChangedEventHandler m_EventPageChangedDelegate = null;

		public _ILMKernelEvents_EventPageSavedEventHandler m_EventPageSavedDelegate = null;

		public _ILMKernelEvents_EventObjectModifiedEventHandler m_EventObjectModifiedDelegate = null;

		public _ILMKernelEvents_EventObjectMovedEventHandler m_EventObjectMovedDelegate = null;

		public _ILMKernelEvents_EventMouseMovedEventHandler m_EventMouseMovedDelegate = null;

		public _ILMKernelEvents_EventPaletteChangedEventHandler m_EventPaletteChangedDelegate = null;

		public _ILMKernelEvents_EventDoubleClickEventHandler m_EventDoubleClickDelegate = null;

		public _ILMKernelEvents_EventTextToolBarMustRefreshEventHandler m_EventTextToolBarMustRefreshDelegate = null;

		public _ILMKernelEvents_EventDeactivateAppAcceleratorEventHandler m_EventDeactivateAppAcceleratorDelegate = null;

		public _ILMKernelEvents_EventActivateAppAcceleratorEventHandler m_EventActivateAppAcceleratorDelegate = null;

		public _ILMKernelEvents_EventActivateApplicationEventHandler m_EventActivateApplicationDelegate = null;

		public _ILMKernelEvents_EventActivateDocumentEventHandler m_EventActivateDocumentDelegate = null;

		/// <summary>
		/// Holds the cookie returned by Advise for this helper. The provider passes it back to
		/// Unadvise, and it stays 0 until Advise succeeds.
		/// </summary>
		public int m_dwCookie = 0;

		/// <summary>
		/// Internal, so only code in this assembly, such as the provider, can create helpers.
		/// </summary>
		internal _ILMKernelEvents_SinkHelper()
		{
		}

		/// <summary>
		/// Does nothing when the delegate is null, which is the usual case for helpers made for
		/// other events. Exceptions thrown by the handler propagate to this call's caller.
		/// </summary>
		public void EventSelectionChanged()
		{
			if (m_EventSelectionChangedDelegate != null)
			{
				m_EventSelectionChangedDelegate();
			}
		}

		public void EventPageChanged()
		{
			if (m_EventPageChangedDelegate != null)
			{
				m_EventPageChangedDelegate();
			}
		}

		public void EventPageSaved(string a)
		{
			if (m_EventPageSavedDelegate != null)
			{
				m_EventPageSavedDelegate(a);
			}
		}

		public void EventObjectModified()
		{
			if (m_EventObjectModifiedDelegate != null)
			{
				m_EventObjectModifiedDelegate();
			}
		}

		public void EventObjectMoved(bool a)
		{
			if (m_EventObjectMovedDelegate != null)
			{
				m_EventObjectMovedDelegate(a);
			}
		}

		/// <summary>
		/// The nine ints go to the delegate unchanged and in the same order; the helper neither
		/// checks nor converts them.
		/// </summary>
		public void EventMouseMoved(int a, int b, int c, int d, int e, int f, int g, int h, int i)
		{
			if (m_EventMouseMovedDelegate != null)
			{
				m_EventMouseMovedDelegate(a, b, c, d, e, f, g, h, i);
			}
		}

		public void EventPaletteChanged()
		{
			if (m_EventPaletteChangedDelegate != null)
			{
				m_EventPaletteChangedDelegate();
			}
		}

		public void EventDoubleClick(int a, int b, int c)
		{
			if (m_EventDoubleClickDelegate != null)
			{
				m_EventDoubleClickDelegate(a, b, c);
			}
		}

		public void EventTextToolBarMustRefresh(string a)
		{
			if (m_EventTextToolBarMustRefreshDelegate != null)
			{
				m_EventTextToolBarMustRefreshDelegate(a);
			}
		}

		public void EventDeactivateAppAccelerator()
		{
			if (m_EventDeactivateAppAcceleratorDelegate != null)
			{
				m_EventDeactivateAppAcceleratorDelegate();
			}
		}

		public void EventActivateAppAccelerator()
		{
			if (m_EventActivateAppAcceleratorDelegate != null)
			{
				m_EventActivateAppAcceleratorDelegate();
			}
		}

		public void EventActivateApplication()
		{
			if (m_EventActivateApplicationDelegate != null)
			{
				m_EventActivateApplicationDelegate();
			}
		}

		public void EventActivateDocument()
		{
			if (m_EventActivateDocumentDelegate != null)
			{
				m_EventActivateDocumentDelegate();
			}
		}
	}
}
