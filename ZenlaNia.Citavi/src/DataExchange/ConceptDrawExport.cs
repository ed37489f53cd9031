/*
 * Writes the project's categories as a tab-indented outline: the project name first, then each
 * category name on its own line. Any exception is logged as a warning and yields false; otherwise
 * the method returns true.
 */
using System.Text;
using System.IO;
using ZenlaNia.ApplicationInsights;
using System;

namespace ZenlaNia.Citavi.DataExchange
{
    public static class ConceptDrawExport
	{
		public static bool ExportCategories(string fileName, Project project)
		{
			try
			{
				//Tabs für Baum, Name bestimmt
				StringBuilder builder = new StringBuilder();
				builder.AppendLine(project.Name);
				foreach (Category category in project.AllCategories)
				{
					string line = "\t";
					// Depth comes from the dots in the classification: "1.2.3" has two dots, so
					// the name gets three tabs.
					foreach (char c in category.Classification.ToCharArray())
					{
						if (c == '.')
						{
							line += "\t";
						}
					}
					line += category.Name;
					builder.AppendLine(line);
				}
				// The text is saved in Latin-1 encoding, and any existing file is overwritten.
				File.WriteAllText(fileName, builder.ToString(), System.Text.Encoding.GetEncoding("Latin1"));
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning);
				
				return false;
			}			
			return true;
		}
	}
}
