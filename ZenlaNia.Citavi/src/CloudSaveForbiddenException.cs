/*
 * Application exception for a forbidden cloud save that always reports a fixed message.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class CloudSaveForbiddenException : ApplicationException
	{
		public override string Message => "Save forbidden.";
	}
}
