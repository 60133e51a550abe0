using System.Runtime.InteropServices;

namespace LMHypKernelWrp9
{
	/// <summary>
	/// The engine's outgoing sound-preview events interface. Its id is not known, so it carries no
	/// Guid attribute.
	/// </summary>
	public interface _ILMPreviewSoundEvents
	{
		void EventSoundTerminate();
	}

	public delegate void _ILMPreviewSoundEvents_EventSoundTerminateEventHandler();

	/// <summary>
	/// The sound-preview end notice as a .NET event, routed by the runtime to the provider.
	/// </summary>
	[ComEventInterface(typeof(_ILMPreviewSoundEvents), typeof(_ILMPreviewSoundEvents_EventProvider))]
	public interface _ILMPreviewSoundEvents_Event
	{
		event _ILMPreviewSoundEvents_EventSoundTerminateEventHandler EventSoundTerminate;
	}
}
