/*
 * Holds the shared base classes for composers. CitaviEntityCollectionComposer keeps the engine and
 * header text. Its Compose sends each text format either to ComposeHtml or to ComposeDocument plus
 * a conversion, and Save applies footnote cleanup per file format. On deserialization it takes the
 * engine from the serialization context. ReferenceCollectionComposer adds a reference collection,
 * a lazily resolved citation style, and two static helpers, InsertHeaderText and Sort, for the
 * bibliography composers.
 */
using DocumentFormat.OpenXml;

using Microsoft.Extensions.Caching.Memory;

using Newtonsoft.Json;

using ZenlaNia.Citavi.Citations;
using ZenlaNia.Collections;

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;

using ZenlaNia.Citavi.Settings;
using ZenlaNia.ApplicationInsights;
using Aspose.Words;

namespace ZenlaNia.Citavi.Composition
{
	[DataContract]
	public abstract class ReferenceCollectionComposer : CitaviEntityCollectionComposer, IComposer<Reference>
	{
		#region Fields

		private CitationStyle _citationStyle;

		#endregion

		#region Constructors

		[JsonConstructor]
		internal ReferenceCollectionComposer()
		{
		}

		protected ReferenceCollectionComposer(CitaviEngine engine) : base(engine)
		{
		}

		protected ReferenceCollectionComposer(CitaviEngine engine, IEnumerable<Reference> collection) : this(engine)
		{
			Collection = collection;
		}

		#endregion

		#region Properties

		[DataMember]
		public bool IncludeHeader { get; set; } = true;

		/// <summary>
		/// Gets or sets the sort scheme used for sorting the compositions
		/// </summary>
		[DataMember]
		public ReferenceCompositionSortOption SortOption { get; set; } = ReferenceCompositionSortOption.Custom;

		/// <summary>
		/// Gets or cache the <see cref="CitationStyle"/>
		/// </summary>
		public CitationStyle CitationStyle
		{
			// The style is resolved once and cached: the engine's default style when the
			// collection is empty, otherwise the first reference's project style. Later changes to
			// Collection leave it unchanged, but assigning null makes the next read resolve it
			// again.
			get => LazyInitializer.EnsureInitialized(ref _citationStyle, () => (Collection is null || !Collection.Any()) ? Engine.CitationStyleManager.CitaviDefaultCitationStyle : Collection.First().Project.ProjectUserSettings.CitationStyle);
			set => _citationStyle = value;
		}

		[DataMember]
		public IEnumerable<Reference> Collection { get; set; }

		[DataMember]
		public BibliographyGroupingSet GroupingSet { get; set; }

		[DataMember]
		public bool SuppressGrouping { get; set; }

		#endregion

		#region Methods

		internal static void InsertHeaderText(ReferenceCollectionComposer composer, DocumentBuilder builder)
		{
			var headerText = composer.HeaderText;
			// The style's heading is used only when HeaderText is empty, the style asks for a
			// heading and IncludeHeader is true; an explicit HeaderText is written even when
			// IncludeHeader is false.
			if (string.IsNullOrEmpty(headerText) && composer.CitationStyle.BibliographyRuleSet.InsertBibliographyHeading && composer.IncludeHeader)
			{
				headerText = composer.CitationStyle.BibliographyRuleSet.BibliographyHeading;
			}

			if (!string.IsNullOrEmpty(headerText))
			{
				builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Heading1];

				builder.Writeln(headerText);

				// Switching back to Normal keeps text written after the heading from taking the
				// heading style.
				builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];
			}
		}

		internal static IEnumerable<Reference> Sort(ReferenceCollectionComposer composer)
		{
			var result = composer.Collection;

			// Any SortOption other than Custom returns the collection in its given order; only
			// Custom applies the citation style's ordering.
			if (composer.SortOption != ReferenceCompositionSortOption.Custom)
			{
				return result;
			}

			switch (composer.CitationStyle.BibliographyRuleSet.SortOption)
			{
				case CitationStyleSortOption.AuthorYearTitle:
				// OrderOfAppearance is sorted by author, year and title here, the same as
				// AuthorYearTitle.
				case CitationStyleSortOption.OrderOfAppearance:
					result = result.OrderBy(reference => reference, ReferenceComparer.AuthorYearTitle);
					break;
				case CitationStyleSortOption.Custom:
					// Other style sort options fall through unsorted. OrderBy is lazy, so the
					// comparer runs only when the result is enumerated.
					result = result.OrderBy(reference => reference, new PropertyComparer<Reference>(composer.CitationStyle.BibliographyRuleSet.SortCustomProperties));
					break;
			}

			return result;
		}

		#endregion

		#region IComposable<Reference>

		string IComposer.CollectedTypeName => nameof(Reference);

		IEnumerable IComposer.Collection
		{
			// The collection is returned as given, whether it is a list or a lazy sequence.
			get => Collection;
			set => Collection = (IEnumerable<Reference>)value;
		}

		#endregion
	}

	[DataContract]
	public abstract class CitaviEntityCollectionComposer
	{
		#region Fields

		private string _headerText;

		#endregion

		#region Constructors

		[JsonConstructor]
		internal CitaviEntityCollectionComposer()
		{
		}

		protected CitaviEntityCollectionComposer(CitaviEngine engine)
		{
			if (engine is null)
			{
				// Constructing with a null engine throws; the parameterless constructor leaves
				// Engine for OnDeserializing to fill.
				throw new ArgumentNullException(nameof(engine));
			}

			Engine = engine;
		}

		#endregion

		#region Properties

		public CitaviEngine Engine { get; private set; }

		[DataMember]
		public string HeaderText
		{
			get => _headerText;
			// The setter stores the result of Clean, not the raw value.
			set => _headerText = value.Clean();
		}

		public bool IncludeEmptyFields { get; set; }

		/// <summary>
		/// Gets or sets IsCut property used for Cut/Paste/Move operations
		/// </summary>
		[DataMember]
		public bool IsCut { get; set; }

		#endregion

		#region Methods

		public virtual string Compose(TextFormat textFormat)
		{
			if (textFormat == TextFormat.Html)
			{
				// HTML skips ComposeDocument here and passes null options; the default ComposeHtml
				// converts the document, but the overrides shown here throw NotSupportedException.
				return ComposeHtml(null);
			}

			var document = ComposeDocument();

			if (textFormat == TextFormat.Rtf)
			{
				return document.DocumentToRtf();
			}

			// Any format other than Html and Rtf falls through to plain text.
			return document.DocumentToPlainText();
		}

		internal bool DoIncludeField(string fieldValue)
		{
			// Empty or null values are kept only when IncludeEmptyFields is set.
			return IncludeEmptyFields || !string.IsNullOrEmpty(fieldValue);
		}

		public void Save(string filePath, CompositionFileFormat compositionFormat)
		{
			var document = ComposeDocument();

			switch (compositionFormat)
			{
				case CompositionFileFormat.Odt:
					document.CleanupFootnotes(CleanupFootnotesOption.Odt);
					break;
				case CompositionFileFormat.Doc:
				case CompositionFileFormat.Docx:
				case CompositionFileFormat.Docm:
				case CompositionFileFormat.Rtf:
				case CompositionFileFormat.Pdf:
				case CompositionFileFormat.Xps:
					document.CleanupFootnotes(CleanupFootnotesOption.Rtf);
					break;
				default:
					// Formats not listed above get their footnote style's indents cleared instead
					// of a footnote cleanup.
					var footnoteStyle = document.Styles[StyleIdentifier.FootnoteText];
					if (footnoteStyle is not null && footnoteStyle.ParagraphFormat.LeftIndent != 0)
					{
						footnoteStyle.ParagraphFormat.LeftIndent = 0;
						footnoteStyle.ParagraphFormat.FirstLineIndent = 0;
					}

					break;
			}

			// The cast maps the composition format straight to SaveFormat by numeric value.
			document.Save(filePath, (SaveFormat)compositionFormat);
		}

		[OnDeserializing]
		private void OnDeserializing(StreamingContext streamingContext)
		{
			// The context must be a CitaviSerializationContext, or the cast throws an
			// InvalidCastException.
			var context = (Serialization.CitaviSerializationContext)streamingContext.Context;

			if (Engine is null)
			{
				// The engine is taken from the context's project only when none is set yet; a
				// missing project throws an ArgumentNullException.
				if (context.Project is null)
				{
					throw new ArgumentNullException(nameof(Project));
				}

				Engine = context.Project.Engine;
			}
		}
		#endregion

		#region Abstract Methods

		/// <summary>
		/// Must not be used. Use <see cref="Compose"/> instead.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public abstract Document ComposeDocument();

		/// <summary>
		/// By default HTML is produced by converting the composed document.
		/// </summary>
		public virtual string ComposeHtml(HtmlCompositionOptions compositionOptions) => RtfUtility.DocumentToHtml(ComposeDocument());

		#endregion
	}
}
