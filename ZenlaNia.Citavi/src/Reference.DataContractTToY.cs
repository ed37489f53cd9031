/*
 * Maps a reference's title, title supplement, translators, translated and uniform title, volume
 * and year to and from several serialization contracts, each through a private property marked
 * with a data-member attribute. Setters clean incoming text through the matching
 * ReferencePropertyDescriptor and write it into _valueData, keeping the plain and tagged variants
 * of the title and title supplement in step. Breeze getters send tagged text through
 * TaggedValueToBreezeHtml, which falls back to the plain value when conversion throws. Translator
 * setters bulk-load _translators, either from Person objects or from a joined id string resolved
 * against the project's persons. IsEntityNew asks the project's persistence manager whether a
 * reference is in the Added state.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Breeze.ContextProvider;

namespace ZenlaNia.Citavi
{
	public sealed partial class Reference : CitaviEntity, IProjectEntity<Reference>, IComparable<Reference>, IResortAfterItemChange<Reference>
	{
		#region Properties

		/// <summary>
		/// Untagged input is returned unchanged. Tagged input is parsed into a document and written
		/// back as tagged text with font family, font size and CSS style tags turned off. Any
		/// exception is reported to telemetry and swallowed, and the plain-text fallback is
		/// returned instead, with null turned into an empty string.
		/// </summary>
		private static string TaggedValueToBreezeHtml(string taggedValue, string plainTextFallback)
		{
			if (!TaggedTextUtility.HasTags(taggedValue))
			{
				return taggedValue;
			}

			var settings = new TaggedTextConversionSettings
			{
				TagFontFamily = false,
				TagFontSize = false,
				UseCssStyleTags = false
			};

			try
			{
				var document = TaggedTextUtility.TaggedTextToDocument(taggedValue);

				return TaggedTextUtility.ToTaggedText(document, settings);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Eat);
			}

			return plainTextFallback ?? string.Empty;
		}

		[BreezeDataMember(Name = "Title")]
		private string DataContractTitleBreeze {
			get
			{
				// For now we will return the title tagged since microsoft word will ignore almost every html tag.
				return TaggedValueToBreezeHtml(TitleTagged, Title);
			}
			// HTML from the client is first reduced to plain text and then cleaned. For tagged
			// input, the plain title is derived from the tags. For untagged input, the plain title
			// is the value itself and TitleTagged is set to empty, so TitleTagged holds text only
			// when tags exist. For example, "Foo" stores Title "Foo" and TitleTagged "".
			set
			{
				if (RtfUtility.IsHtml(value))
				{
					value = RtfUtility.HtmlToPlainTextNUglify(value, true, false);
				}
				value = ReferencePropertyDescriptor.TitleTagged.Clean(value);

				var isTagged = TaggedTextUtility.HasTags(value);
				var plainText = isTagged ? TaggedTextUtility.TaggedTextToPlainText(value) : value;

				if (isTagged == false)
				{
					value = string.Empty;
				}

				_valueData.Title = plainText;
				_valueData.TitleTagged = value;
			}
		}

		[CitaviDataMember]
		private string DataContractTitleInOtherLanguages
		{
			get => _valueData.TitleInOtherLanguages;
			set
			{
				value = ReferencePropertyDescriptor.TitleInOtherLanguages.Clean(value);
				_valueData.TitleInOtherLanguages = value;
			}
		}

		[CitaviDataMember]
		private string DataContractTitleSupplement
		{
			get => TitleSupplementTagged;
			set
			{
				// This follows the same plain/tagged split as the Breeze title setter, without the
				// HTML reduction step.
				value = ReferencePropertyDescriptor.TitleSupplementTagged.Clean(value);
				var isTagged = TaggedTextUtility.HasTags(value);
				var plainText = isTagged ? TaggedTextUtility.TaggedTextToPlainText(value) : value;

				if (isTagged == false)
				{
					value = string.Empty;
				}

				_valueData.TitleSupplement = plainText;
				_valueData.TitleSupplementTagged = value;
			}
		}

		[DesktopCloudDataMember(Name = "TitleSupplement")]
		private string DataContractTitleSupplementDesktopCloud
		{
			get
			{
				var value = TitleSupplementTagged;

				_ = TaggedTextUtility.HasTags(value);

				return value;
			}
			set
			{
				value = ReferencePropertyDescriptor.TitleSupplementTagged.Clean(value);

				// Tagged input is round-tripped through a document. That round trip yields the
				// plain text and re-serializes the tagged form with CSS style tags turned on,
				// unlike the Breeze conversion.
				if (TaggedTextUtility.HasTags(value))
				{
					var settings = new TaggedTextConversionSettings
					{
						TagFontFamily = false,
						TagFontSize = false,
						UseCssStyleTags = true
					};

					var document = TaggedTextUtility.TaggedTextToDocument(value);

					_valueData.TitleSupplement = RtfUtility.DocumentToPlainText(document, null);
					_valueData.TitleSupplementTagged = TaggedTextUtility.ToTaggedText(document, settings);
				}
				else
				{
					_valueData.TitleSupplement = value;
					_valueData.TitleSupplementTagged = string.Empty;
				}
			}
		}

		[BreezeDataMember(Name = "TitleSupplement")]
		private string DataContractTitleSupplementBreeze
		{
			get
			{
				// For now we will return the title supplement tagged since microsoft word will ignore almost every html tag.
				return TaggedValueToBreezeHtml(TitleSupplementTagged, TitleSupplement);
			}
			set
			{
				// Unlike the title setter, the value always goes through the HTML-to-plain-text
				// step before cleaning, whether or not it looks like HTML.
				value = RtfUtility.HtmlToPlainTextNUglify(value, true, false);
				value = ReferencePropertyDescriptor.TitleSupplementTagged.Clean(value);

				var isTagged = TaggedTextUtility.HasTags(value);
				var plainText = isTagged ? TaggedTextUtility.TaggedTextToPlainText(value) : value;

				if (isTagged == false)
				{
					value = string.Empty;
				}

				_valueData.TitleSupplement = plainText;
				_valueData.TitleSupplementTagged = value;
			}
		}

		[CitaviDataMember(Breeze = false)]
		private IEnumerable<Person> DataContractTranslators
		{
			get => _translators;
			set
			{
				// The collection is filled in one bulk step between suspending and resuming
				// notification, rather than item by item.
				_translators.SuspendNotification();
				_translators.InitializeBulk(value);
				_translators.ResumeNotification(false, false);
			}
		}

		[DesktopCloudDataMember(Name = "Translators")]
		[BreezeDataMember(Name = "TranslatorsIds")]
		private string DataContractTranslators2
		{
			get
			{
				_ = Project.ProjectType;
				return _translators.GetJoinedIds();
			}
			set
			{
				_ = Project.ProjectType;
				// Each id in the joined string is resolved through Project.Persons.FindId.
				_translators.InitializeBulkFromJoinedIds(value, Project.Persons.FindId);
			}
		}

		[CitaviDataMember]
		private string DataContractTranslatedTitle
		{
			get => _valueData.TranslatedTitle;
			set
			{
				value = ReferencePropertyDescriptor.TranslatedTitle.Clean(value);
				_valueData.TranslatedTitle = value;
			}
		}

		[CitaviDataMember]
		private string DataContractUniformTitle
		{
			get => _valueData.UniformTitle;
			set
			{
				value = ReferencePropertyDescriptor.UniformTitle.Clean(value);
				_valueData.UniformTitle = value;
			}
		}

		[CitaviDataMember]
		private string DataContractVolume
		{
			get => _valueData.Volume;
			set
			{
				value = ReferencePropertyDescriptor.Volume.Clean(value);
				_valueData.Volume = value;
			}
		}

		[CitaviDataMember]
		private string DataContractYear
		{
			get => _valueData.Year;
			set
			{
				value = ReferencePropertyDescriptor.Year.Clean(value);
				_valueData.Year = value;
			}
		}

		[CitaviDataMember]
		private string DataContractYearResolved
		{
			// There is no setter, so YearResolved is only written out and is never read back on
			// deserialization.
			get
			{
				_ = Project.ProjectType;
				return YearResolved;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Matches each run of digits; for example, "2nd ed." yields "2".
		/// </summary>
		private static readonly Regex _editonNumberRegex = new Regex(@"\d+",
		                                                             RegexOptions.CultureInvariant);

		/// <summary>
		/// Captures the text after a " // " separator as VALUE. Because the leading .+ is greedy,
		/// "A // B // C" yields "C".
		/// </summary>
		private static readonly Regex _mergeReferenceRegex = new Regex(@".+\s//\s(?<VALUE>.+)");

		/// <summary>
		/// Returns false when the project has no persistence manager or the child has no entity
		/// state. Otherwise it returns true only when the state includes the Added flag.
		/// </summary>
		private bool IsEntityNew(Reference child)
		{
			var persistenceManager = Project.PersistenceManager;

			if (persistenceManager == null)
			{
				return false;
			}

			return persistenceManager.GetEntityState(child)?.HasFlag(EntityState.Added) ?? false;
		}
		#endregion
	}
}
