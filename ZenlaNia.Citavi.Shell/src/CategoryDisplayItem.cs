/*
 * Grid row that exposes one Category, shows its name either flat or indented by hierarchy level,
 * and carries hit and new flags that other code sets.
 */
using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell
{
	internal class CategoryDisplayItem : IBindingCollectionWrapperItem<Category>, IDisplayItem<Category>
	{
		#region Constructors

		public CategoryDisplayItem() { }

		#endregion

		#region Properties

		internal Category Category { get; private set; }
		internal bool Flat { get; set; }

		public string FullName
		{
			get
			{
				// In tree mode each level adds three spaces, so a category at Level 2 gets six
				// leading spaces before its ToString() text.
				return Flat ? Category.ToString() : new String(' ', (Category.Level) * 3) + Category;
			}
		}

		internal bool IsHit { get; set; }
		internal bool IsNew { get; set; }

		#endregion

		#region Interface Implementations

		/// <summary>
		/// The wrapper assigns the source category through this explicit member, which is the only
		/// setter of Category.
		/// </summary>
		Category IBindingCollectionWrapperItem<Category>.SourceItem
		{
			get { return Category; }
			set { Category = value; }
		}

		Category IDisplayItem<Category>.SourceItem
		{
			get { return Category; }
		}

		#endregion
	}
}
