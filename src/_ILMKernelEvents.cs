/*
 * Declares the engine's kernel source interface with thirteen notice methods, one delegate per
 * notice with the same parameters, and _ILMKernelEvents_Event, whose thirteen events take those
 * delegates. The ComEventInterface attribute ties the events interface to the source interface and
 * to the provider type. A caller creates that provider with the engine object through Activator,
 * adds handlers to the events, and each source method the engine calls on its advised sinks
 * reaches the handlers of the like-named event, as the tests check for every notice.
 */
using System.Runtime.InteropServices;

namespace LMHypKernelWrp9
{
	/// <summary>
	/// The engine's outgoing kernel events interface. The engine finds the advised sinks' interface
	/// by this id, the same one that the provider's Init asks FindConnectionPoint for.
	/// </summary>
	[Guid("FF38CC45-7559-49FB-8565-8CBF4C1E41FA")]
	public interface _ILMKernelEvents
	{
		void EventSelectionChanged();

		void EventPageChanged();

		void EventPageSaved(string a);

		void EventObjectModified();

		/// <summary>
		/// A true argument reaches the handler unchanged; the tests log it as True.
		/// </summary>
		void EventObjectMoved(bool a);

		/// <summary>
		/// The nine ints arrive in declaration order; the tests send 1 to 9 and expect them in that
		/// order in the handler.
		/// </summary>
		void EventMouseMoved(int a, int b, int c, int d, int e, int f, int g, int h, int i);

		void EventPaletteChanged();

		void EventDoubleClick(int a, int b, int c);

		void EventTextToolBarMustRefresh(string a);

		void EventDeactivateAppAccelerator();

		void EventActivateAppAccelerator();

		void EventActivateApplication();

		void EventActivateDocument();
	}

	/// <summary>
	/// Each delegate has the same parameters as the like-named method above, so a notice's
	/// arguments can be handed to the handler as they come.
	/// </summary>
	public delegate void _ILMKernelEvents_EventSelectionChangedEventHandler();

	public delegate void _ILMKernelEvents_EventPageChangedEventHandler();

	public delegate void _ILMKernelEvents_EventPageSavedEventHandler(string a);

	public delegate void _ILMKernelEvents_EventObjectModifiedEventHandler();

	public delegate void _ILMKernelEvents_EventObjectMovedEventHandler(bool a);

	public delegate void _ILMKernelEvents_EventMouseMovedEventHandler(int a, int b, int c, int d, int e, int f, int g, int h, int i);

	public delegate void _ILMKernelEvents_EventPaletteChangedEventHandler();

	public delegate void _ILMKernelEvents_EventDoubleClickEventHandler(int a, int b, int c);

	public delegate void _ILMKernelEvents_EventTextToolBarMustRefreshEventHandler(string a);

	public delegate void _ILMKernelEvents_EventDeactivateAppAcceleratorEventHandler();

	public delegate void _ILMKernelEvents_EventActivateAppAcceleratorEventHandler();

	public delegate void _ILMKernelEvents_EventActivateApplicationEventHandler();

	public delegate void _ILMKernelEvents_EventActivateDocumentEventHandler();

	/// <summary>
	/// The kernel events as .NET events. The runtime reads the attribute, creates the provider with
	/// the engine's COM object and routes += and -= to it.
	/// </summary>
	[ComEventInterface(typeof(_ILMKernelEvents), typeof(_ILMKernelEvents_EventProvider))]
	public interface _ILMKernelEvents_Event
	{
		/// <summary>
		/// Each event takes the delegate of its notice. Adding one handler twice gives two calls
		/// per notice, and one removal drops one of them, as the tests check.
		/// </summary>
		event _ILMKernelEvents_EventSelectionChangedEventHandler EventSelectionChanged;

		event _ILMKernelEvents_EventPageChangedEventHandler EventPageChanged;

		event _ILMKernelEvents_EventPageSavedEventHandler EventPageSaved;

		event _ILMKernelEvents_EventObjectModifiedEventHandler EventObjectModified;

		event _ILMKernelEvents_EventObjectMovedEventHandler EventObjectMoved;

		event _ILMKernelEvents_EventMouseMovedEventHandler EventMouseMoved;

		event _ILMKernelEvents_EventPaletteChangedEventHandler EventPaletteChanged;

		event _ILMKernelEvents_EventDoubleClickEventHandler EventDoubleClick;

		event _ILMKernelEvents_EventTextToolBarMustRefreshEventHandler EventTextToolBarMustRefresh;

		event _ILMKernelEvents_EventDeactivateAppAcceleratorEventHandler EventDeactivateAppAccelerator;

		event _ILMKernelEvents_EventActivateAppAcceleratorEventHandler EventActivateAppAccelerator;

		event _ILMKernelEvents_EventActivateApplicationEventHandler EventActivateApplication;

		event _ILMKernelEvents_EventActivateDocumentEventHandler EventActivateDocument;
	}
}
