/*
 * Writes the project's category tree as an MPX text file. It starts with a fixed header of record
 * lines, then adds one task row (record 70) per category in depth-first order. ExportCategories
 * resets the static _taskCounter, and WriteChildCategories keeps incrementing it, so task numbers
 * run consecutively through the whole tree. The outline level column is 1 for top-level categories
 * and grows by one per depth. The builder and counter are static and replaced on each call.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange
{
	public static class MindManagerExport
	{
		private static System.Text.StringBuilder _mpxDocument;
		private static int _taskCounter;

		public static void ExportCategories(string path, Project project)
		{
			_mpxDocument = new System.Text.StringBuilder();
			_mpxDocument.AppendLine(string.Format("MPX, Citavi Reference Management and Knowledge Organisation {0}", Environment.InformationalVersion.ToString()));
			_mpxDocument.AppendLine(string.Format("0, MPX-Import/Export (c) ZenlaNia Software {0}. Alle Rechte vorbehalten. http://www.mindmap-export.example", DateTime.Now.Year.ToString()));
			_mpxDocument.AppendLine("0,Priority Mapping Scheme used,Am höchsten,Sehr hoch,Höher,Hoch,Mittel,Niedrig,Niedriger,Sehr niedrig,Am niedrigsten");
			_mpxDocument.AppendLine("0,Duration Unit Suffixes used,m,h,t,w");
			_mpxDocument.AppendLine("0,Yes and No flags used,Ja,Nein");
			_mpxDocument.AppendLine("0,Constraint Types used,So spät wie möglich,So früh wie möglich,Ende nicht früher als,Ende nicht später als,Muss enden am,Muss anfangen am,Anfang nicht früher als,Anfang nicht später als");
			_mpxDocument.AppendLine(string.Format("30,{0}", project.Name));
			_mpxDocument.AppendLine("60,Nr.,Gliederungsebene,Name,Priorität,% abgeschlossen,% Arbeit abgeschlossen,Anfang,Ende,Geplanter Anfang,Geplantes Ende,Dauer,Aktuelle Dauer,Einschränkungstermin,Einschränkungsart,Sammelvorgang,Rollup,PSP-Code,Vorgänger,Nachfolger,Meilenstein");
			// The 61 line gives one field code per column named in the 60 line, in the same order
			// (20 each). Every 70 row supplies 20 values in that order, from task number, outline
			// level and name through to the milestone flag.
			_mpxDocument.AppendLine("61,90,3,1,95,44,25,50,51,56,57,40,42,68,91,120,84,2,70,71,81");

			// Every row takes the next task number, so numbers are unique across the file.
			_taskCounter = 0;
			foreach (Category category in project.Categories)
			{
				_taskCounter++;
				_mpxDocument.AppendLine(string.Format("70,{0},1,{1},Mittel,,,30.8.06,30.8.06,30.8.06,30.8.06,0,0,0,,Ja,Ja,0,,,Nein", _taskCounter.ToString(), CleanUpCategoryName(category.Name)));
				// Children continue the numbering and start at outline level 2.
				WriteChildCategories(category, _taskCounter, 2);
			}

			// The text is encoded as Latin1, one byte per character, rather than UTF-8.
			System.IO.File.WriteAllText(path, _mpxDocument.ToString(), System.Text.Encoding.GetEncoding("Latin1"));
		}

		/// <summary>
		/// Removes every double quote and then wraps the name in quotes, so a comma inside a name
		/// does not split the row's fields. Example: Say "Hi", Bob becomes "Say Hi, Bob".
		/// </summary>
		private static string CleanUpCategoryName(string name)
		{
			//remove quotation marks
			name = name.Replace("\"", string.Empty);

			return string.Format("\"{0}\"", name);
		}

		/// <summary>
		/// Each row takes the next task number from _taskCounter; parentIndex is the outline
		/// level written for this row.
		/// </summary>
		private static void WriteChildCategories(Category category, int counter, int parentIndex)
		{
			// Example: categories A with children A1 and A2, then B, produce rows 1 A level 1, 2
			// A1 level 2, 3 A2 level 2, 4 B level 1.
			foreach (Category childChildCategory in category.Categories)
			{

				_taskCounter++;
				_mpxDocument.AppendLine(string.Format("70,{0},{1},{2},Mittel,,,30.8.06,30.8.06,30.8.06,30.8.06,0,0,0,,Ja,Ja,0,,,Nein", _taskCounter.ToString(), parentIndex, CleanUpCategoryName(childChildCategory.Name)));

				// Recursion happens only for categories with children, one outline level deeper,
				// and it keeps drawing numbers from the same counter.
				if (childChildCategory.HasChildren)
				{
					WriteChildCategories(childChildCategory, _taskCounter, parentIndex + 1);
				}
			}
		}
	}
}
