/*
 * Adds two handlers to the sound-preview end event. It raises the notice after adding, after
 * removing the first handler and after Dispose, checking both handlers' counts each time.
 */
using System;
using LMHypKernelWrp9.Stubs;
using Xunit;

namespace LMHypKernelWrp9.Tests
{
	public class PreviewSoundEventsTests
	{
		[Fact]
		public void EndNoticeReachesEachHandlerUntilItIsRemoved()
		{
			EngineStandIn engine = new EngineStandIn(typeof(_ILMPreviewSoundEvents));
			_ILMPreviewSoundEvents_Event events = KernelEventsTests.Events<_ILMPreviewSoundEvents_Event>(engine);
			int first = 0;
			int second = 0;
			// Kept in a variable because removal finds the helper by delegate equality; a second
			// lambda would not match.
			_ILMPreviewSoundEvents_EventSoundTerminateEventHandler firstHandler = () => first++;
			events.EventSoundTerminate += firstHandler;
			events.EventSoundTerminate += () => second++;
			engine.Raise<_ILMPreviewSoundEvents>(s => s.EventSoundTerminate());
			Assert.Equal((1, 1), (first, second));

			events.EventSoundTerminate -= firstHandler;
			engine.Raise<_ILMPreviewSoundEvents>(s => s.EventSoundTerminate());
			Assert.Equal((1, 2), (first, second));

			// Dispose drops the connection still held; off Windows, the release then throws.
			Record.Exception(() => ((IDisposable)events).Dispose());
			engine.Raise<_ILMPreviewSoundEvents>(s => s.EventSoundTerminate());
			// Still (1, 2): no handler runs after Dispose.
			Assert.Equal((1, 2), (first, second));
		}
	}
}
