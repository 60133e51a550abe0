/*
 * Forwards the preview-sound source's single termination callback to a delegate and keeps its
 * Advise cookie in m_dwCookie. The method does nothing while the delegate is null.
 */
using System.Runtime.InteropServices;

namespace LMHypKernelWrp9
{
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _ILMPreviewSoundEvents_SinkHelper : _ILMPreviewSoundEvents
	{
		public _ILMPreviewSoundEvents_EventSoundTerminateEventHandler m_EventSoundTerminateDelegate = null;

		public int m_dwCookie = 0;

		internal _ILMPreviewSoundEvents_SinkHelper()
		{
		}

		public void EventSoundTerminate()
		{
			if (m_EventSoundTerminateDelegate != null)
			{
				m_EventSoundTerminateDelegate();
			}
		}
	}
}
