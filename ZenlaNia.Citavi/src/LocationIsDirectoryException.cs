/*
 * Exception type with no message or extra data of its own.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class LocationIsDirectoryException : Exception
	{
		public LocationIsDirectoryException()
		{
		}
	}
}
