/*
 * Builds an EngineStandIn for the kernel events and gets an _ILMKernelEvents_Event through the
 * provider type named by its ComEventInterface attribute. It adds handlers, has the engine raise
 * notices and prints what each handler receives, then does the same for the sound-preview event on
 * a second engine.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using LMHypKernelWrp9.Stubs;

namespace LMHypKernelWrp9.Example
{
	/// <summary>
	/// Does the runtime's part on a stand-in engine: creates the provider that the events
	/// interface's ComEventInterface attribute names, adds handlers and has the engine raise notices.
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// GetCustomAttribute returns null for a type without the attribute, and reading
		/// EventProvider then throws; the engine is the provider constructor's only argument.
		/// </summary>
		private static T Events<T>(object engine)
		{
			ComEventInterfaceAttribute attribute = typeof(T).GetCustomAttribute<ComEventInterfaceAttribute>();
			return (T)Activator.CreateInstance(attribute.EventProvider, engine);
		}

		private static void Main()
		{
			EngineStandIn engine = new EngineStandIn(typeof(_ILMKernelEvents));
			_ILMKernelEvents_Event events = Events<_ILMKernelEvents_Event>(engine);

			events.EventPageSaved += a => Console.WriteLine("EventPageSaved(" + a + ")");
			events.EventMouseMoved += (a, b, c, d, e, f, g, h, i) => Console.WriteLine("EventMouseMoved(" + string.Join(", ", a, b, c, d, e, f, g, h, i) + ")");
			_ILMKernelEvents_EventDoubleClickEventHandler first = (a, b, c) => Console.WriteLine("first EventDoubleClick(" + string.Join(", ", a, b, c) + ")");
			_ILMKernelEvents_EventDoubleClickEventHandler second = (a, b, c) => Console.WriteLine("second EventDoubleClick(" + string.Join(", ", a, b, c) + ")");
			events.EventDoubleClick += first;
			events.EventDoubleClick += second;

			engine.Raise<_ILMKernelEvents>(s => s.EventPageSaved("page1.lmp"));
			engine.Raise<_ILMKernelEvents>(s => s.EventMouseMoved(1, 2, 3, 4, 5, 6, 7, 8, 9));
			engine.Raise<_ILMKernelEvents>(s => s.EventDoubleClick(10, 20, 1));

			Console.WriteLine("removing the first EventDoubleClick handler");
			events.EventDoubleClick -= first;
			engine.Raise<_ILMKernelEvents>(s => s.EventDoubleClick(30, 40, 2));

			// A second engine is needed because EngineStandIn answers FindConnectionPoint only for
			// the interfaces passed to its constructor. Both it and the provider's Init key on
			// typeof(_ILMPreviewSoundEvents).GUID, so the lookup matches.
			EngineStandIn soundEngine = new EngineStandIn(typeof(_ILMPreviewSoundEvents));
			_ILMPreviewSoundEvents_Event soundEvents = Events<_ILMPreviewSoundEvents_Event>(soundEngine);
			soundEvents.EventSoundTerminate += () => Console.WriteLine("EventSoundTerminate: the sound preview ended");
			soundEngine.Raise<_ILMPreviewSoundEvents>(s => s.EventSoundTerminate());
		}
	}
}
