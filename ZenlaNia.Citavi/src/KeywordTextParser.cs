/*
 * Converts delimited text into Keyword objects for a project, and back. Parse reuses a keyword
 * already in the project when one with the same key exists, and creates a new one otherwise; Join
 * concatenates FullName values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi
{
	public static class KeywordTextParser
	{
		#region Static functions

		public static List<Keyword> Parse(string text, Project project)
		{
			return Parse(text, ";", project);
		}

		/// <summary>
		/// The splitter is a regular expression, and an empty one falls back to ";". For "a; b;; a"
		/// with neither keyword in the project, the trimmed parts are "a", "b", "", "a". The empty
		/// part is skipped and the second "a" is dropped by key, giving two new keywords. A keyword
		/// already in the project is added each time it occurs.
		/// </summary>
		public static List<Keyword> Parse(string text, string splitter, Project project)
		{
			if (string.IsNullOrEmpty(splitter))
			{
				splitter = ";";
			}

			List<Keyword> list = new List<Keyword>();
			Regex re = new Regex(splitter);
			string[] stringList = re.Split(text);

			foreach (string s in stringList)
			{
				string trimmedString = s.Trim();
				if (!string.IsNullOrEmpty(trimmedString))
				{
					Keyword temp = new Keyword(project, trimmedString);
					Keyword match = project.Keywords.FindKey(temp.Key);
					if (match is not null)
					{
						list.Add(match);
					}
					else
					{
						if (list.FindKey(temp.Key) is null)
						{
							list.Add(temp);
						}
					}
				}
			}
			return list;
		}

		public static string Join(List<Keyword> keywords)
		{
			return Join(keywords, "; ");
		}

		/// <summary>
		/// Null entries are skipped. For "Alpha" and "Beta", the builder holds "Alpha; Beta; " and
		/// the trailing splitter is cut, giving "Alpha; Beta".
		/// </summary>
		public static string Join(List<Keyword> keywords, string splitter)
		{
			if (keywords is null || keywords.Any() == false)
			{
				return String.Empty;
			}

			StringBuilder builder = new StringBuilder();
			foreach (Keyword keyword in keywords)
			{
				if (keyword is not null)
				{
					builder.Append(keyword.FullName + splitter);
				}
			}
			String temp = builder.ToString();
			return temp.Substring(0, temp.Length - splitter.Length);
		}

		#endregion
	}
}
