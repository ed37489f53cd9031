/*
 * Turns a category picked or typed in a drop-down into a decision on which category to use or
 * create. Initialize checks a picked category against the entity's own categories, or parses typed
 * text as an optional dotted classification plus a name. InitializeClassification then finds the
 * parent and compares the wanted number with that parent's child count. The outcome lands in Info
 * together with the parent, number and name.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.Shell
{
	internal class CategoryTextEditorDropDownFormResult
	{
		#region Properties

		public CategoryTextEditorDropDownFormResult(ICategorizable categorizableEntity, CategoryDisplayItem categoryDisplayItem, string lastFilter)
		{
			CategorizableEntity = categorizableEntity;
			Project = categorizableEntity.Project;

			Initialize(categoryDisplayItem, lastFilter);
		}

		/// <summary>
		/// Matches leading positive numbers without leading zeros, each followed by a dot, then a
		/// last number and an optional dot; for "2.3.4 Foo" the parent part is "2.3." and the
		/// number is 4.
		/// </summary>
		private static Regex _classificationRegex = new Regex(@"^(?<ParentClassification>([1-9][0-9]*\.)*)(?<NewCategoryNumber>[1-9][0-9]*)\.?", RegexOptions.ExplicitCapture | RegexOptions.CultureInvariant);

		public ICategorizable CategorizableEntity { get; private set; }
	
		public ICategoryHierarchyParent CategoryHierarchyParent { get; private set; }

		public CategoryTextEditorDropDownFormResultInfo Info { get; private set; }

		public string NewCategoryName { get; private set; }

		public int NewCategoryNumber { get; private set; }

		public Project Project { get; private set; }

		public Category SelectedCategory { get; private set; }

		#endregion 

		private void Initialize(CategoryDisplayItem categoryDisplayItem, string lastFilter)
		{
			lastFilter = lastFilter?.Trim();

			if (categoryDisplayItem is null)
			{
				if (!string.IsNullOrEmpty(lastFilter))
				{
					Match m = _classificationRegex.Match(lastFilter);

					if (m.Success)
					{
						string parentClassification = m.Groups["ParentClassification"].Value;

						NewCategoryNumber = int.Parse(m.Groups["NewCategoryNumber"].Value);
						// The name is whatever follows the match, trimmed of spaces and no-break
						// spaces; "2.3.4 Foo" leaves "Foo", while "2.3.4" alone leaves an empty
						// name.
						NewCategoryName = lastFilter.Substring(m.Length).Trim(' ', '\u00A0');

						InitializeClassification(parentClassification);
					}
					else
					{
						// Text with no leading number becomes a new top-level category appended
						// after the project's existing ones.
						CategoryHierarchyParent = Project;
						NewCategoryName = lastFilter;
						NewCategoryNumber = Project.Categories.Count + 1;

						Info = CategoryTextEditorDropDownFormResultInfo.AddCategory;
					}
				}
			}
			else
			{
				SelectedCategory = categoryDisplayItem.Category;

				if (CategorizableEntity.Categories.Contains(SelectedCategory))
				{
					Info = CategoryTextEditorDropDownFormResultInfo.Duplicate;
				}
				else
				{
					Info = CategoryTextEditorDropDownFormResultInfo.UseSelectedCategory;
				}
			}
		}

		private void InitializeClassification(string classification)
		{
			if (string.IsNullOrEmpty(classification))
			{
				CategoryHierarchyParent = Project;
			}
			else
			{
				CategoryHierarchyParent = Project.AllCategories.FindClassification(classification.TrimEnd(' ', '.'));
			}

			// When the parent is not found, the text is cut at its last dot on each pass and
			// looked up again; with no dot left the project becomes the parent, and Info stays
			// TooDeep unless the number check below replaces it.
			while (CategoryHierarchyParent is null)
			{
				Info = CategoryTextEditorDropDownFormResultInfo.IllegalClassificationTooDeep;

				int lastIndexOfDot = classification.LastIndexOf('.');

				if (lastIndexOfDot == -1)
				{
					CategoryHierarchyParent = Project;
				}
				else
				{
					classification = classification.Substring(0, lastIndexOfDot);
					CategoryHierarchyParent = Project.AllCategories.FindClassification(classification);
				}
			}

			// With three children under the parent, number 4 appends, 2 inserts and 5 is too high,
			// which also replaces TooDeep.
			if (NewCategoryNumber > CategoryHierarchyParent.Categories.Count + 1)
			{
				Info = CategoryTextEditorDropDownFormResultInfo.IllegalClassificationTooHigh;
			}
			else if (Info != CategoryTextEditorDropDownFormResultInfo.IllegalClassificationTooDeep)
			{ 
				if (NewCategoryNumber == CategoryHierarchyParent.Categories.Count + 1)
				{
					Info = string.IsNullOrEmpty(NewCategoryName) ? CategoryTextEditorDropDownFormResultInfo.AddCategoryNameMissing : CategoryTextEditorDropDownFormResultInfo.AddCategory;
				}
				else
				{
					Info = string.IsNullOrEmpty(NewCategoryName) ? CategoryTextEditorDropDownFormResultInfo.InsertCategoryNameMissing : CategoryTextEditorDropDownFormResultInfo.InsertCategory;
				}
			}
		}
	}
}
