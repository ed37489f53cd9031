using System;
using System.Globalization;
using Microsoft.Office.Interop.Word;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.WordAddIn.Interop;
using InteropDocumentUtility = ZenlaNia.Citavi.WordAddIn.Interop.DocumentUtility;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// The add-in's document properties, its placeholder fields, and its macros as the Word publication
	/// code names them through this class.
	/// </summary>
	public static partial class DocumentUtility
	{
		#region Methods

		/// <summary>
		/// Inserts a rich-text content control at the range with a field of the given code inside it.
		/// On failure the exception is kept in <see cref="VBABridge.LastException"/> and null comes back.
		/// </summary>
		public static WordField AddCitaviPlaceholderField(Document document, Range range, string code)
		{
			VBABridge.LastException = null;

			try
			{
				object contentControlRange = range;
				var contentControl = document.ContentControls.Add(WdContentControlType.wdContentControlRichText, ref contentControlRange);

				object fieldType = WdFieldType.wdFieldEmpty;
				object fieldText = code;
				object preserveFormatting = false;
				var field = document.Fields.Add(contentControl.Range, ref fieldType, ref fieldText, ref preserveFormatting);

				var result = field.Result;

				return new WordField
				{
					Field = field,
					Code = code,
					StoryType = result.StoryType,
					IndexForSorting = result.Start,
					RangeEnd = result.End
				};
			}
			catch (Exception ex)
			{
				VBABridge.LastException = ex;
				ex.TrackException(SeverityLevel.Warning);
				return null;
			}
		}

		/// <summary>
		/// The property's value as T; default(T) when the document does not have it or it cannot be read.
		/// </summary>
		public static T GetDocumentProperty<T>(Document document, DocumentPropertyType propertyType)
		{
			try
			{
				var property = FindDocumentProperty(document, propertyType);
				if (property == null)
					return default(T);

				object value = property.Value;
				if (value == null || value is DBNull)
					return default(T);

				if (value is T typedValue)
					return typedValue;

				return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				ex.TrackException(SeverityLevel.Warning);
				return default(T);
			}
		}

		public static bool HasDocumentPropery(Document document, DocumentPropertyType propertyType)
		{
			try
			{
				return FindDocumentProperty(document, propertyType) != null;
			}
			catch (Exception ex)
			{
				ex.TrackException(SeverityLevel.Warning);
				return false;
			}
		}

		public static void RunMacro(Document document, WordMacro macro, params object[] args)
		{
			InteropDocumentUtility.RunMacro(document, macro, args);
		}

		public static T RunMacro<T>(Document document, WordMacro macro, params object[] args)
		{
			return InteropDocumentUtility.RunMacro<T>(document, macro, args);
		}

		/// <summary>
		/// Sets the property, adding it to the document's custom properties first if it is not there.
		/// </summary>
		public static void SetDocumentProperty(Document document, DocumentPropertyType propertyType, object value)
		{
			try
			{
				var property = FindDocumentProperty(document, propertyType);
				if (property != null)
				{
					property.Value = value;
					return;
				}

				// MsoDocProperties: 1 number, 2 boolean, 3 date, 4 string.
				int propertyKind;
				switch (value)
				{
					case bool _:
						propertyKind = 2;
						break;
					case int _:
					case long _:
					case short _:
						propertyKind = 1;
						break;
					case DateTime _:
						propertyKind = 3;
						break;
					default:
						propertyKind = 4;
						value = Convert.ToString(value, CultureInfo.InvariantCulture);
						break;
				}

				dynamic properties = GetDocumentProperties(document, propertyType);
				properties.Add(GetDocumentPropertyName(propertyType), false, propertyKind, value);
			}
			catch (Exception ex)
			{
				ex.TrackException(SeverityLevel.Warning);
			}
		}

		private static dynamic FindDocumentProperty(Document document, DocumentPropertyType propertyType)
		{
			var name = GetDocumentPropertyName(propertyType);
			dynamic properties = GetDocumentProperties(document, propertyType);

			if (properties == null)
				return null;

			foreach (dynamic property in properties)
			{
				if ((string)property.Name == name)
					return property;
			}

			return null;
		}

		/// <summary>
		/// Title is Word's built-in title; all others are the add-in's custom properties.
		/// </summary>
		private static object GetDocumentProperties(Document document, DocumentPropertyType propertyType)
		{
			return propertyType == DocumentPropertyType.Title ? document.BuiltInDocumentProperties : document.CustomDocumentProperties;
		}

		private static string GetDocumentPropertyName(DocumentPropertyType propertyType)
		{
			return propertyType == DocumentPropertyType.Title ? "Title" : "Citavi" + propertyType;
		}

		#endregion
	}
}
