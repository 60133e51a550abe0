/*
 * Checks the kernel events provider against EngineStandIn. The tests confirm that every notice
 * reaches only its own handler with its arguments, that each add and each remove changes the
 * handler calls per notice by one, and that creation and add fail with the exceptions the engine's
 * answers lead to. Events<T> builds providers from the ComEventInterface attribute and is shared
 * with the sound-preview tests.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using LMHypKernelWrp9.Stubs;
using Xunit;

namespace LMHypKernelWrp9.Tests
{
	public class KernelEventsTests
	{
		/// <summary>
		/// Creates the provider the way the runtime does: through the events interface's attribute.
		/// </summary>
		internal static T Events<T>(object engine)
		{
			ComEventInterfaceAttribute attribute = typeof(T).GetCustomAttribute<ComEventInterfaceAttribute>();
			return (T)Activator.CreateInstance(attribute.EventProvider, engine);
		}

		[Fact]
		public void EachHandlerGetsItsOwnNoticeWithItsArguments()
		{
			EngineStandIn engine = new EngineStandIn(typeof(_ILMKernelEvents));
			_ILMKernelEvents_Event events = Events<_ILMKernelEvents_Event>(engine);
			List<string> log = new List<string>();
			events.EventSelectionChanged += () => log.Add("SelectionChanged");
			events.EventPageChanged += () => log.Add("PageChanged");
			events.EventPageSaved += a => log.Add("PageSaved " + a);
			events.EventObjectModified += () => log.Add("ObjectModified");
			events.EventObjectMoved += a => log.Add("ObjectMoved " + a);
			events.EventMouseMoved += (a, b, c, d, e, f, g, h, i) => log.Add("MouseMoved " + string.Join(",", a, b, c, d, e, f, g, h, i));
			events.EventPaletteChanged += () => log.Add("PaletteChanged");
			events.EventDoubleClick += (a, b, c) => log.Add("DoubleClick " + string.Join(",", a, b, c));
			events.EventTextToolBarMustRefresh += a => log.Add("TextToolBarMustRefresh " + a);
			events.EventDeactivateAppAccelerator += () => log.Add("DeactivateAppAccelerator");
			events.EventActivateAppAccelerator += () => log.Add("ActivateAppAccelerator");
			events.EventActivateApplication += () => log.Add("ActivateApplication");
			events.EventActivateDocument += () => log.Add("ActivateDocument");

			var notices = new (Action<_ILMKernelEvents> Notice, string Expected)[]
			{
				(s => s.EventSelectionChanged(), "SelectionChanged"),
				(s => s.EventPageChanged(), "PageChanged"),
				(s => s.EventPageSaved("a.lmp"), "PageSaved a.lmp"),
				(s => s.EventObjectModified(), "ObjectModified"),
				(s => s.EventObjectMoved(true), "ObjectMoved True"),
				(s => s.EventMouseMoved(1, 2, 3, 4, 5, 6, 7, 8, 9), "MouseMoved 1,2,3,4,5,6,7,8,9"),
				(s => s.EventPaletteChanged(), "PaletteChanged"),
				(s => s.EventDoubleClick(11, 12, 13), "DoubleClick 11,12,13"),
				(s => s.EventTextToolBarMustRefresh("bold"), "TextToolBarMustRefresh bold"),
				(s => s.EventDeactivateAppAccelerator(), "DeactivateAppAccelerator"),
				(s => s.EventActivateAppAccelerator(), "ActivateAppAccelerator"),
				(s => s.EventActivateApplication(), "ActivateApplication"),
				(s => s.EventActivateDocument(), "ActivateDocument"),
			};
			foreach (var notice in notices)
			{
				// Clearing before each notice and expecting a one-entry log shows that the notice
				// called exactly one handler, the one paired with it.
				log.Clear();
				engine.Raise(notice.Notice);
				Assert.Equal(new[] { notice.Expected }, log);
			}
		}

		/// <summary>
		/// Its method group gives delegates that are equal when built on the same instance, which
		/// remove relies on to find a handler.
		/// </summary>
		private sealed class Counter
		{
			public int m_nCount = 0;

			public void OnDoubleClick(int a, int b, int c)
			{
				m_nCount++;
			}
		}

		[Fact]
		public void EachAddIsOneConnectionAndEachRemoveDropsOne()
		{
			EngineStandIn engine = new EngineStandIn(typeof(_ILMKernelEvents));
			_ILMKernelEvents_Event events = Events<_ILMKernelEvents_Event>(engine);
			// A handler on another event stays advised, so the provider never releases its
			// connection point here.
			events.EventPageChanged += () => { };
			Counter counter = new Counter();
			events.EventDoubleClick += counter.OnDoubleClick;
			// The same handler added twice is counted twice per notice, so each add is a separate
			// connection.
			events.EventDoubleClick += counter.OnDoubleClick;
			// Resets the count before raising, so it returns the handler calls for one notice.
			Func<int> countPerNotice = () =>
			{
				counter.m_nCount = 0;
				engine.Raise<_ILMKernelEvents>(s => s.EventDoubleClick(1, 2, 3));
				return counter.m_nCount;
			};
			Assert.Equal(2, countPerNotice());

			// A newly built delegate on the same instance and method equals the stored one, so one
			// of the two is removed: 2 becomes 1.
			events.EventDoubleClick -= new _ILMKernelEvents_EventDoubleClickEventHandler(counter.OnDoubleClick);
			Assert.Equal(1, countPerNotice());

			// A delegate on another Counter instance equals neither stored one, so nothing is
			// removed and the count stays 1.
			events.EventDoubleClick -= new Counter().OnDoubleClick;
			Assert.Equal(1, countPerNotice());

			events.EventDoubleClick -= counter.OnDoubleClick;
			Assert.Equal(0, countPerNotice());

			// Dispose drops every connection still held. Off Windows, releasing the connection
			// point then throws.
			events.EventDoubleClick += counter.OnDoubleClick;
			Record.Exception(() => ((IDisposable)events).Dispose());
			// Passes only if the sinks were unadvised before the release failed.
			Assert.Equal(0, countPerNotice());
		}

		[Fact]
		public void CreationAndAddFailAsTheEngineAnswers()
		{
			// A plain object is no IConnectionPointContainer, so the provider's constructor fails,
			// and Activator wraps that failure in TargetInvocationException.
			TargetInvocationException creation = Assert.Throws<TargetInvocationException>(() => Events<_ILMKernelEvents_Event>(new object()));
			Assert.IsType<InvalidCastException>(creation.InnerException);

			// This engine offers only the sound-preview connection point, so looking up the kernel
			// one throws COMException.
			_ILMKernelEvents_Event events = Events<_ILMKernelEvents_Event>(new EngineStandIn(typeof(_ILMPreviewSoundEvents)));
			// The second attempt must fail with the same HResult as the first.
			for (int attempt = 0; attempt < 2; attempt++)
			{
				COMException add = Assert.Throws<COMException>(() => events.EventPageSaved += a => { });
				Assert.Equal(unchecked((int)0x80040200), add.HResult);
			}
		}
	}
}
