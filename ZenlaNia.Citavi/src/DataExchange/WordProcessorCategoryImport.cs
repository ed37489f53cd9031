using System;
using System.Collections.Generic;
using Aspose.Words;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Reads the outline of a word processor file (Word, Writer): every heading or paragraph with an outline
	/// level becomes a category below the last one a level up.
	/// </summary>
	public static class WordProcessorCategoryImport
	{
		/// <summary>
		/// Returns the top-level categories with their subcategories; they are not yet added to the project. The
		/// list is empty when the document has no outline levels.
		/// </summary>
		public static List<Category> ImportCategoriesFromWordProcessorFile(Project project, string filePath)
		{
			var rootCategories = new List<Category>();
			var lastCategoryByLevel = new List<Category>();
			var document = new Document(filePath);

			foreach (Paragraph paragraph in document.GetChildNodes(NodeType.Paragraph, true))
			{
				var format = paragraph.ParagraphFormat;
				var level = format.OutlineLevel == OutlineLevel.BodyText && format.Style != null && format.Style.IsHeading ? format.StyleIdentifier - StyleIdentifier.Heading1 : (int)format.OutlineLevel;
				var name = paragraph.GetText().Trim();
				if (level < 0 || level >= (int)OutlineLevel.BodyText || name.Length == 0) continue;

				level = Math.Min(level, lastCategoryByLevel.Count);
				Category category;
				if (level == 0)
				{
					category = new Category(project, name);
					rootCategories.Add(category);
				}
				else category = lastCategoryByLevel[level - 1].Categories.Add(name);

				lastCategoryByLevel.RemoveRange(level, lastCategoryByLevel.Count - level);
				lastCategoryByLevel.Add(category);
			}
			return rootCategories;
		}
	}
}
