/*
 * Application exception that always reports, with a fixed message, that a save background task is
 * already running.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class SaveTaskAlreadyRunningException : ApplicationException
	{
		public override string Message
		{
			get { return "A SaveProjectBackgroundTask is already running!"; }
		}
	}
}
