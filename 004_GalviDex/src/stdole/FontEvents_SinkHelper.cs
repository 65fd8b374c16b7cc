/*
 * A COM sink for font change notifications. It holds the cookie from Advise and passes each
 * FontChanged callback, with the changed property's name, to its delegate, doing nothing when no
 * delegate is set.
 */
using System.Runtime.InteropServices;

namespace stdole
{
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class FontEvents_SinkHelper : FontEvents
	{
		public int m_dwCookie;

		public FontEvents_FontChangedEventHandler m_FontChangedDelegate;

		public void FontChanged(string propertyName)
		{
            if (m_FontChangedDelegate != null)
                m_FontChangedDelegate(propertyName);
            return;
		}

		internal FontEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_FontChangedDelegate = null;
		}
	}
}
