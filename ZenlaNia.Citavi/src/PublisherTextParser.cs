/*
 * Splits publisher text on a regular-expression splitter and creates a new Publisher in the given
 * project for each non-empty trimmed part. It does not look up existing publishers or remove
 * duplicates.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi
{
	public static class PublisherTextParser
	{
		#region Static functions

		public static List<Publisher> Parse(string publisherText, Project project)
		{
			return Parse(publisherText, ";", project);
		}

		/// <summary>
		/// Unlike KeywordTextParser, an empty splitter is not replaced with ";".
		/// </summary>
		public static List<Publisher> Parse(string publisherText, string splitter, Project project)
		{
			List<Publisher> publisherList = new List<Publisher>();
			Regex re = new Regex(splitter);
			string[] publisherStringList = re.Split(publisherText);

			foreach (string publisherString in publisherStringList)
			{
				if (!string.IsNullOrEmpty(publisherString.Trim()))
				{ publisherList.Add(new Publisher(project, publisherString.Trim())); }
			}
			return publisherList;
		}
		
		#endregion
	}
}
