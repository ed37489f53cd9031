/*
 * Application exception that names the blocking user; the message is built on every read, so
 * changing UserName changes it.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class ProjectSaveDisabledByAnotherUserException : ApplicationException
	{
		public ProjectSaveDisabledByAnotherUserException(string userName)
		{
			UserName = userName;
		}

		public override string Message
		{
			get { return "Saving the project is currently disabled by " + UserName; }
		}

		public string UserName { get; set; }
	}
}
