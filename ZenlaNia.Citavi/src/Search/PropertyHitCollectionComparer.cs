/*
 * Orders property hits for display. Nulls go last. Without a reference type, hits are ordered by
 * GuiPosition only. With one, reference properties come first: core fields follow the reference
 * type's core field order, and the other reference properties follow a fixed rank table. After
 * them come sub-entities in Index order, then knowledge items, tasks and locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Search
{
	internal class PropertyHitCollectionComparer : IComparer<PropertyHit>
	{
		#region Construction

		public PropertyHitCollectionComparer(ReferenceType referenceType)
		{
			_referenceType = referenceType;
		}

		private PropertyHitCollectionComparer()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// A null hit sorts after any non-null hit: (null, hit) gives 1 and (hit, null) gives -1.
		/// </summary>
		public int Compare(PropertyHit x, PropertyHit y)
		{
			//Damit die ganzen Referenzen oben stehen, und die restlichen ActiveColumns darunter. So wie in der SortingArrow Column.
			if (x == null)
			{
				if (y == null)
					return 0;
				else
					return 1;
			}
			if (y == null)
				return -1;

			// Only the Default instance, built with the private constructor, has no reference
			// type, so it compares by GuiPosition alone.
			if (_referenceType == null)
				return x.Property.GuiPosition.CompareTo(y.Property.GuiPosition);

			// A reference property sorts ahead of any non-reference property.
			if (x.Property is ReferencePropertyDescriptor xPropertyDescriptor)
			{
				if (y.Property is ReferencePropertyDescriptor yPropertyDescriptor)
				{
					if (xPropertyDescriptor.IsCoreField)
					{
						if (yPropertyDescriptor.IsCoreField)
						{
							// The TryGetCoreField result is ignored. A core field that this
							// reference type does not list comes out null and sorts after the
							// listed ones.
							_referenceType.CoreFields.TryGetCoreField(xPropertyDescriptor.CoreFieldId, out var xRftCoreField);
							_referenceType.CoreFields.TryGetCoreField(yPropertyDescriptor.CoreFieldId, out var yRftCoreField);
							if (xRftCoreField == null)
							{
								if (yRftCoreField == null)
								{
									// Neither core field is listed by the reference type, so the
									// fixed rank table decides.
									var xGuiPositionInt = GetGuiPositionInt(xPropertyDescriptor.PropertyId);
									var yGuiPositionInt = GetGuiPositionInt(yPropertyDescriptor.PropertyId);
									return xGuiPositionInt.CompareTo(yGuiPositionInt);
								}
								return 1;
							}
							if (yRftCoreField == null)
								return -1;
							// Both core fields are listed, so the order follows the reference
							// type's core field Index.
							return xRftCoreField.Index.CompareTo(yRftCoreField.Index);
						}
						return -1;
					}
					if (yPropertyDescriptor.IsCoreField)
						return 1;

					// Two non-core reference properties are ranked by the table, e.g. Abstract
					// (50) before Notes (270). Unlisted ids both get int.MaxValue and compare
					// equal.
					var x1 = GetGuiPositionInt(xPropertyDescriptor.PropertyId);
					var y1 = GetGuiPositionInt(yPropertyDescriptor.PropertyId);
					return x1.CompareTo(y1);
				}
				return -1;
			}
			if (y.Property is ReferencePropertyDescriptor)
				return 1;

			// Two sub-entities of the same type are ordered by Index, and by GuiPosition when
			// their Index values are equal.
			if (x.Item.GetType() == y.Item.GetType() && x.Item is IReferenceSubEntity)
			{
				var result = ((IReferenceSubEntity)x.Item).Index.CompareTo(((IReferenceSubEntity)y.Item).Index);
				if (result == 0)
					return x.Property.GuiPosition.CompareTo(y.Property.GuiPosition);
				else
					return result;
			}

			// The remaining cases go by x's item type alone: a knowledge item gives -1, a task
			// gives -1 unless y is a knowledge item, a location gives 1, and anything else gives
			// 0.
			if (x.Item is KnowledgeItem)
				return -1;
			if (x.Item is TaskItem)
			{
				if (y.Item is KnowledgeItem)
					return 1;
				else
					return -1;
			}
			if (x.Item is Location)
				return 1; //Locations gehen nach unten, solange nicht einer der obrigen Fälle zutrifft.
			else
				return 0;
		}

		/// <summary>
		/// Fixed ranks for non-core reference properties, in steps of 10 from 10 to 270. Any id not
		/// listed ranks last with int.MaxValue.
		/// </summary>
		private static int GetGuiPositionInt(ReferencePropertyId propertyId)
		{
			switch (propertyId)
			{
				case ReferencePropertyId.ShortTitle:
					return 10;
				case ReferencePropertyId.Abstract:
					return 50;
				case ReferencePropertyId.TableOfContents:
					return 60;
				case ReferencePropertyId.Evaluation:
					return 70;
				case ReferencePropertyId.TextLinks:
					return 80;
				case ReferencePropertyId.OthersInvolved:
					return 90;
				case ReferencePropertyId.OriginalPublication:
					return 100;
				case ReferencePropertyId.Language:
					return 110;
				case ReferencePropertyId.Additions:
					return 120;
				case ReferencePropertyId.Price:
					return 130;
				case ReferencePropertyId.PageCount:
					return 140;
				case ReferencePropertyId.TitleInOtherLanguages:
					return 150;
				case ReferencePropertyId.ParallelTitle:
					return 160;
				case ReferencePropertyId.UniformTitle:
					return 170;
				case ReferencePropertyId.TranslatedTitle:
					return 180;
				case ReferencePropertyId.CustomField1:
					return 190;
				case ReferencePropertyId.CustomField2:
					return 200;
				case ReferencePropertyId.CustomField3:
					return 210;
				case ReferencePropertyId.CustomField4:
					return 220;
				case ReferencePropertyId.SourceOfBibliographicInformation:
					return 230;
				case ReferencePropertyId.CreatedBy:
					return 240;
				case ReferencePropertyId.ModifiedBy:
					return 250;
				case ReferencePropertyId.OriginalCheckedBy:
					return 260;
				case ReferencePropertyId.Notes:
					return 270;
				default:
					return int.MaxValue;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Created on first access and reused afterwards. It has no reference type, so it compares
		/// by GuiPosition only.
		/// </summary>
		public static PropertyHitCollectionComparer Default
		{
			get
			{
				if (_default == null)
					_default = new PropertyHitCollectionComparer();

				return _default;
			}
		}

		#endregion

		#region Fields

		private ReferenceType _referenceType;
		private static PropertyHitCollectionComparer _default;
		#endregion
	}
}
