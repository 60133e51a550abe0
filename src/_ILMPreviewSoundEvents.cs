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
}
