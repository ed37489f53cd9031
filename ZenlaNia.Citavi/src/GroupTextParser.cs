/*
 * Converts between delimited text and project groups: Parse splits text into trimmed names and
 * resolves each by key to an existing project group or a new Group, and Join writes their full
 * names back separated.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi;

public static class GroupTextParser
{
	#region Methods

	public static List<Group> Parse(string text, Project project)
	{
		return Parse(text, ";", project);
	}

	public static List<Group> Parse(string text, string splitter, Project project)
	{
		if (string.IsNullOrEmpty(splitter))
			splitter = ";";

		var result = new List<Group>();
		// The splitter is a regular expression pattern, so characters such as "." or "|" carry
		// regex meaning unless escaped.
		var regex = new Regex(splitter);

		foreach (var part in regex.Split(text))
		{
			var trimmedPart = part.Trim();

			if (string.IsNullOrEmpty(trimmedPart))
				continue;

			var group = new Group(project, trimmedPart);
			var associatedGroup = project.Groups.FindKey(group.Key);

			if (associatedGroup != null)
				result.Add(associatedGroup);
			else if (result.FindKey(group.Key) == null)
				result.Add(group);
		}

		return result;
	}

	public static string Join(List<Group> groups)
	{
		return Join(groups, "; ");
	}

	public static string Join(List<Group> groups, string splitter)
	{
		if (groups == null || !groups.Any())
			return string.Empty;

		var temp = new StringBuilder();

		foreach (var group in groups)
		{
			if (group == null)
				continue;

			temp.Append(group.FullName);
			temp.Append(splitter);
		}

		var result = temp.ToString();
		// Each group is followed by the splitter, so the final one is cut off here.
		return result.Substring(0, result.Length - splitter.Length);
	}

	#endregion Methods
}
