/*
 * Access-denied exception that keeps the key of the missing cloud project and always reports the
 * same fixed English message.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class CloudProjectNotFoundException : UnauthorizedAccessException
	{
		public CloudProjectNotFoundException(string projectKey)
		{
			ProjectKey = projectKey;
		}

		public string ProjectKey { get; }

		public override string Message => "Cloud project not found.";
	}
}
