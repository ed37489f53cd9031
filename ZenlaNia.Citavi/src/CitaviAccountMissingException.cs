/*
 * Declares the exception type signalling that a Citavi account is missing.
 */
using System;
using System.Drawing.Printing;


namespace ZenlaNia.Citavi
{
	public class CitaviAccountMissingException : UnauthorizedAccessException
	{
		public CitaviAccountMissingException() : base()
		{

		}

	}
}
