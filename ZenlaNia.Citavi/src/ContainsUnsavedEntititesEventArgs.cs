/*
 * Event data with an opaque owner object and an Ignore flag that handlers set for the raiser to
 * read.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class ContainsUnsavedEntititesEventArgs : EventArgs
	{
		#region Properties
		public bool Ignore { get; set; }
		public object WindowOwner { get; private set; }
		#endregion

		#region Constructor
		public ContainsUnsavedEntititesEventArgs(object windowOwner)
		{
			WindowOwner = windowOwner;
		}
		#endregion
	}
}
