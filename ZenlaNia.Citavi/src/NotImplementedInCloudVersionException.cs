/*
 * Marks an operation as not implemented in the cloud version; it uses the base exception's default
 * message.
 */
using ZenlaNia.Resources;
using System;

namespace ZenlaNia.Citavi
{
	public class NotImplementedInCloudVersionException : NotImplementedException
	{
		#region Constructors

		public NotImplementedInCloudVersionException() : base() { }

		#endregion Constructors
	}
}
