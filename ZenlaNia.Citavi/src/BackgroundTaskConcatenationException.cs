/*
 * Exception whose message always comes from a localized resource string instead of from a
 * constructor argument.
 */
using System;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi
{
	public class BackgroundTaskConcatenationException : ApplicationException
	{
		public override string Message => Strings.BackgroundTaskConcatenationExceptionMessage;
	}
}
