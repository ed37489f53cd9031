/*
 * Parameterless exception whose Message is overridden with fixed text, so no message can be passed
 * in.
 */
using System;
namespace ZenlaNia.Citavi
{
	public class CloudSpaceExceeded : Exception
	{
		#region Properties
		public override string Message
		{
			get
			{
				return "Project can't be copied as there is not enough space available in the cloud!";
			}
		}
		#endregion

		#region Constructors
		public CloudSpaceExceeded() { }
		#endregion
	}
}
