/*
 * Turns program keys into localized display text by looking them up in resource classes, usually
 * falling back to the key itself when no resource exists, and adds small text helpers for labels.
 * Enum values resolve per member name, and flags values are split into the members whose bits are
 * set, joined with commas. A null culture means the resource class's own Culture.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Text;

namespace ZenlaNia.Resources
{
	public static class ResourceHelper
	{
		#region Enums

		public static string GetEnumName(this Enum e)
		{
			return GetEnumName(e, (CultureInfo)null);
		}

		public static string GetEnumName(this Enum e, CultureInfo culture)
		{
			var enumType = e.GetType();

			if (enumType.GetCustomAttributes(typeof(FlagsAttribute), false).Length == 0)
			{
				return GetEnumName(enumType, e.ToString(), culture);
			}

			// For flags, each member whose bits are all set in the value is named, in the order
			// Enum.GetValues returns them; e.g. a value of 3 names the members with values 1 and 2
			// and, if declared, 3.
			var value = Convert.ToInt64(e);
			var nameBuilder = new StringBuilder();
			foreach (Enum enumValue in Enum.GetValues(enumType))
			{
				var flag = Convert.ToInt64(enumValue);

				// A zero-valued member is only named when the value itself is zero.
				if (flag == 0 ? value == 0 : (value & flag) == flag)
				{
					// Every part starts with ", ", and the Substring(2) below strips the first
					// one.
					nameBuilder.Append(", " + GetEnumName(enumType, enumValue.ToString(), culture));
				}
			}

			if (nameBuilder.Length == 0)
			{
				// No member matched, e.g. the value holds only bits that belong to no member; the
				// raw ToString comes back untranslated.
				return e.ToString();
			}

			return nameBuilder.ToString().Substring(2);
		}

		/// <summary>
		/// Like <see cref="GetEnumName(Enum)"/>, but a flags value leaves out the members whose values are in <paramref name="ignoreValues"/>.
		/// </summary>
		public static string GetEnumName(this Enum e, System.Collections.Generic.List<int> ignoreValues)
		{
			var enumType = e.GetType();
			if (ignoreValues == null || enumType.GetCustomAttributes(typeof(FlagsAttribute), false).Length == 0)
			{
				return GetEnumName(e);
			}

			var value = Convert.ToInt64(e);
			var names = new System.Collections.Generic.List<string>();
			foreach (Enum enumValue in Enum.GetValues(enumType))
			{
				var flag = Convert.ToInt64(enumValue);
				// Ignored values are compared with the member value cast to int. When every match
				// is ignored, the result is an empty string, not the raw name. This overload
				// passes no culture, so Enums.Culture applies.
				if (!ignoreValues.Contains((int)flag) && (flag == 0 ? value == 0 : (value & flag) == flag))
				{
					names.Add(GetEnumName(enumType, enumValue.ToString()));
				}
			}

			return string.Join(", ", names);
		}

		public static string GetEnumName(Type enumType, string value)
		{
			return GetEnumName(enumType, value, null);
		}

		/// <summary>
		/// Looks up "TypeName_Value" in the Enums resources; a value without a resource keeps its own name.
		/// </summary>
		public static string GetEnumName(Type enumType, string value, CultureInfo culture)
		{
			// E.g. FontStyle.Bold looks up "FontStyle_Bold"; when that resource is missing, "Bold"
			// itself is returned.
			return Enums.ResourceManager.GetString(string.Format("{0}_{1}", enumType.Name, value), culture ?? Enums.Culture) ?? value;
		}

		public static string GetImportReferenceTypeNameLocalized(string importReferenceType)
		{
			return Enums.ResourceManager.GetString("ImportReferenceType_" + importReferenceType, Enums.Culture) ?? importReferenceType;
		}

		#endregion

		#region Entities

		public static string GetPropertyName(string entityTypeName, string propertyId)
		{
			return GetPropertyName(entityTypeName, propertyId, null);
		}

		/// <summary>
		/// Looks up "EntityTypeName_PropertyId" in the Entities resources; a property without a resource keeps its id.
		/// </summary>
		public static string GetPropertyName(string entityTypeName, string propertyId, CultureInfo culture)
		{
			return Entities.ResourceManager.GetString(string.Format("{0}_{1}", entityTypeName, propertyId), culture ?? Entities.Culture) ?? propertyId;
		}

		#endregion

		#region Forms and controls

		public static string GetFormText(string formName)
		{
			// Unlike most lookups here, a missing form name gives null, not the key.
			return FormTexts.ResourceManager.GetString(formName, FormTexts.Culture);
		}

		public static string GetNumberingTypeFormCaption(string numberingType)
		{
			return ControlTexts.ResourceManager.GetString("PageRangeNumberingTypeFormCaption_" + numberingType, ControlTexts.Culture) ?? numberingType;
		}

		public static string ExportWizardTitle(int tabIndex)
		{
			// The invariant culture keeps the index as plain digits, e.g. "ExportWizardTitle_2"; a
			// missing title gives an empty string.
			return Strings.ResourceManager.GetString("ExportWizardTitle_" + tabIndex.ToString(CultureInfo.InvariantCulture), Strings.Culture) ?? string.Empty;
		}

		public static string ImportWizardTitle(int tabIndex)
		{
			return Strings.ResourceManager.GetString("ImportWizardTitle_" + tabIndex.ToString(CultureInfo.InvariantCulture), Strings.Culture) ?? string.Empty;
		}

		public static string CoreStatementMissing(string knowledgeItemType)
		{
			// A type-specific text wins; otherwise the general CoreStatementMissing text is used,
			// which can itself be null.
			return Strings.ResourceManager.GetString("CoreStatementMissing_" + knowledgeItemType, Strings.Culture) ?? Strings.ResourceManager.GetString("CoreStatementMissing", Strings.Culture);
		}

		public static string GetTemplateUseCaseNameLocalized(string referenceTypeId, string parentReferenceTypeId)
		{
			return GetTemplateUseCaseNameLocalized(referenceTypeId, parentReferenceTypeId, null);
		}

		/// <summary>
		/// The reference type's label; a contribution in a parent type reads "{child} in {parent}".
		/// </summary>
		public static string GetTemplateUseCaseNameLocalized(string referenceTypeId, string parentReferenceTypeId, CultureInfo culture)
		{
			var name = ReferenceTypeLabels.ResourceManager.GetString(referenceTypeId, culture ?? ReferenceTypeLabels.Culture) ?? referenceTypeId;
			// The text "None" counts as no parent, the same as null or empty.
			if (string.IsNullOrEmpty(parentReferenceTypeId) || parentReferenceTypeId == "None") return name;

			var parentName = ReferenceTypeLabels.ResourceManager.GetString(parentReferenceTypeId, culture ?? ReferenceTypeLabels.Culture) ?? parentReferenceTypeId;
			return string.Format(StyleEditor.ResourceManager.GetString("TemplatesUseCase_ChildInParent", culture ?? StyleEditor.Culture), name, parentName);
		}

		#endregion

		#region Cultures

		public static string GetCountryName(string twoLetterIsoRegionName)
		{
			try
			{
				// RegionInfo throws ArgumentException for an unknown code, which gives null here,
				// while GetLanguageName falls back to the code.
				return new RegionInfo(twoLetterIsoRegionName).DisplayName;
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		public static string GetLanguageName(string twoLetterIsoLanguageName)
		{
			try
			{
				return CultureInfo.GetCultureInfo(twoLetterIsoLanguageName).DisplayName;
			}
			catch (CultureNotFoundException)
			{
				return twoLetterIsoLanguageName;
			}
		}

		public static string GetCultureNameLocalized(CultureInfo culture)
		{
			return culture.DisplayName;
		}

		#endregion

		#region Text

		public static string AppendColon(this string text)
		{
			return AppendColon(text, null);
		}

		/// <summary>
		/// Adds the colon a label ends with; French puts a non-breaking space before it. Text that already ends with one is kept.
		/// </summary>
		public static string AppendColon(this string text, CultureInfo culture)
		{
			if (string.IsNullOrEmpty(text)) return text;
			// Trailing spaces go first, so "Name " becomes "Name:" and "Name :" is kept unchanged.
			text = text.TrimEnd();
			if (text.EndsWith(":", StringComparison.Ordinal)) return text;
			// U+00A0 keeps the French colon on the same line as its word; a null culture means the
			// current UI culture.
			return (culture ?? CultureInfo.CurrentUICulture).TwoLetterISOLanguageName == "fr" ? text + "\u00A0:" : text + ":";
		}

		const int ShortenMaxLength = 40;

		/// <summary>
		/// Cuts text for menu captions to 40 characters, ending cut text with an ellipsis.
		/// </summary>
		public static string Shorten(this string text)
		{
			if (text == null || text.Length <= ShortenMaxLength) return text;
			// Keeps 39 characters plus the ellipsis, so e.g. a 50-character text becomes at most
			// 40 long; spaces right before the cut are dropped.
			return text.Substring(0, ShortenMaxLength - 1).TrimEnd() + "\u2026";
		}

		public static string GetNameOf<T>(Expression<Func<T>> property)
		{
			// Only a member access body works, e.g. () => settings.Name gives "Name"; any other
			// body fails the cast with InvalidCastException.
			return ((MemberExpression)property.Body).Member.Name;
		}

		#endregion
	}
}
