/*
 * Exception whose localized message is chosen by the project type passed to the constructor.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class FreeLicenseLimitationExceededException : Exception
	{
		private ProjectType _projectType;
		public override string Message
		{
			get
			{
				// Only DesktopSqlServer gets the database-server text; every other project type
				// falls back to the local-project text.
				if (_projectType == ProjectType.DesktopSqlServer)
					return Resources.Strings.LicenseLimitationExceededFreeDBServerProject;

				return Resources.Strings.LicenseLimitationExceededFreeLocalProject;
			}
		}

		public FreeLicenseLimitationExceededException(ProjectType projectType)
		{
			_projectType = projectType;
		}
	}
}
