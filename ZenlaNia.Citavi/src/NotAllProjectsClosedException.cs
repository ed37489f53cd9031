/*
 * Invalid-operation exception that defaults to a fixed "close all projects" message, which the
 * second constructor lets callers replace.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class NotAllProjectsClosedException : InvalidOperationException
	{
		private const string _message = "You need to close all projects before performing this action.";

		public NotAllProjectsClosedException() : base(_message)
		{ }

		public NotAllProjectsClosedException(string message) : base(message)
		{ }
	}
}
