using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Base of the category imports from mind-map and outline files: adds the outline of a file as categories
	/// to the project, each entry below the last entry one level up.
	/// </summary>
	public abstract class CategoryOutlineImport
	{
		readonly List<Category> _lastCategoryByLevel = new List<Category>();
		int _importedCount;

		protected CategoryOutlineImport(Project project)
		{
			Project = project;
		}

		public Project Project { get; }

		/// <summary>Reads the file and adds its outline as categories; returns the number of categories added.</summary>
		public int Import(string path)
		{
			_lastCategoryByLevel.Clear();
			_importedCount = 0;
			Read(path);
			return _importedCount;
		}

		/// <summary>Reads the file and calls AddCategory for each entry, in outline order.</summary>
		protected abstract void Read(string path);

		/// <summary>
		/// Adds a category at an outline level (0 = top level). An entry that skips levels goes below the deepest
		/// category so far; empty names are skipped.
		/// </summary>
		protected void AddCategory(int level, string name)
		{
			name = name?.Trim();
			if (string.IsNullOrEmpty(name) || level < 0) return;

			level = Math.Min(level, _lastCategoryByLevel.Count);
			var parent = level == 0 ? (ICategoryHierarchyParent)Project : _lastCategoryByLevel[level - 1];
			var category = parent.Categories.Add(name);

			_lastCategoryByLevel.RemoveRange(level, _lastCategoryByLevel.Count - level);
			_lastCategoryByLevel.Add(category);
			_importedCount++;
		}
	}
}
