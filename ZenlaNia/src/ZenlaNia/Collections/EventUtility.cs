using System;

namespace ZenlaNia.Collections
{
	/// <summary>
	/// Raises change events on the UI thread (through <see cref="ZenlaNia.Environment.SendEvent"/>), so that handlers may touch controls.
	/// </summary>
	public static class EventUtility
	{
		public static void RaiseOnUIThread(this EventHandler handler, object sender, EventArgs e)
		{
			if (handler == null) return;
			ZenlaNia.Environment.SendEvent(state => handler(sender, e));
		}

		public static void RaiseOnUIThread<T>(this PropertyChangedEventHandler<T> handler, object sender, PropertyChangedEventArgs<T> e)
		{
			if (handler == null) return;
			ZenlaNia.Environment.SendEvent(state => handler(sender, e));
		}

		public static void RaiseOnUIThread<T>(this CollectionChangedEventHandler<T> handler, object sender, CollectionChangedEventArgs<T> e)
		{
			if (handler == null) return;
			ZenlaNia.Environment.SendEvent(state => handler(sender, e));
		}
	}
}
