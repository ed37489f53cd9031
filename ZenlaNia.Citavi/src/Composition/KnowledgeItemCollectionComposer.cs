/*
 * Composes knowledge items into an Aspose document, or into LaTeX text when FormatTextAsLaTeX is
 * set and RTF is requested. ComposeDocument first prepares the shared KnowledgeItemComposition: it
 * sets a fresh placeholder list for the citation modes and sets the subtitle styles. It then lets
 * CompositionUtility.InsertKnowledgeItems write the items. If placeholders were collected, an
 * AsposeWordsPublication formats them with the citation style of the first item's project. Each
 * ComposeDocument call changes that composition object.
 */
using Aspose.Words;
using Aspose.Words.Lists;
using Aspose.Words.Saving;
using Aspose.Words.Tables;
using Aspose.Words.Themes;

using Newtonsoft.Json;

using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Table = Aspose.Words.Tables.Table;

namespace ZenlaNia.Citavi.Composition
{
	[DataContract]
	public sealed class KnowledgeItemCollectionComposer : CitaviEntityCollectionComposer, IComposer<KnowledgeItem>
	{
		#region Fields

		private KnowledgeItemComposition _knowledgeItemComposition;

		#endregion

		#region Constructors

		[JsonConstructor]
		internal KnowledgeItemCollectionComposer()
		{
		}

		public KnowledgeItemCollectionComposer(CitaviEngine engine) : base(engine)
		{
		}

		/// <summary>
		/// The engine comes from the first item, so an empty sequence makes First throw an
		/// InvalidOperationException.
		/// </summary>
		public KnowledgeItemCollectionComposer(IEnumerable<KnowledgeItem> collection) : this(collection.First().Project.Engine)
		{
			Collection = collection;
		}

		#endregion

		#region Properties

		[DataMember]
		public IEnumerable<KnowledgeItem> Collection { get; set; }

		[DataMember]
		public bool FormatTextAsLaTeX { get; set; }

		[DataMember]
		public KnowledgeItemComposition KnowledgeItemComposition
		{
			// The composition is created on first read, so this getter never returns null.
			get => LazyInitializer.EnsureInitialized(ref _knowledgeItemComposition);
			set => _knowledgeItemComposition = value;
		}

		#endregion

		#region Methods

		public override string Compose(TextFormat textFormat)
		{
			// In LaTeX mode the LaTeX text is returned in place of the RTF string; other formats
			// take the base path.
			if (FormatTextAsLaTeX && textFormat == TextFormat.Rtf)
			{
				return ComposeLaTeX();
			}

			return base.Compose(textFormat);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Document ComposeDocument()
		{
			// An empty collection yields the output document with no items written.
			var document = RtfUtility.CreateOutputDocument(false);

			if (Collection is null || !Collection.Any())
			{
				return document;
			}

			var builder = new DocumentBuilder(document);

			var referenceHandling = KnowledgeItemComposition.ReferenceHandling;
			if (referenceHandling == KnowledgeItemCompositionReferenceHandling.InsertShortTitle ||
				referenceHandling == KnowledgeItemCompositionReferenceHandling.FullFormatAuto ||
				referenceHandling == KnowledgeItemCompositionReferenceHandling.FullFormatWithFootnotes)
			{
				// A new list for each call keeps entries from an earlier composition out of the
				// publication step below.
				KnowledgeItemComposition.AsposeWordsPlaceholderEntries = new List<AsposeWordsPlaceholderEntry>();
			}

			// The core statement style is set only when that row is visible; the subheading style
			// below is always set.
			if (KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.CoreStatement))
			{
				KnowledgeItemComposition.CoreStatementStyle = document.Styles[StyleIdentifier.Subtitle];
			}

			KnowledgeItemComposition.SubheadingStyle = document.Styles[StyleIdentifier.Subtitle];

			CompositionUtility.InsertKnowledgeItems(builder, Collection, KnowledgeItemComposition);

			// The mode is read again after insertion, and the publication runs only when that mode
			// matches and the list holds entries.
			referenceHandling = KnowledgeItemComposition.ReferenceHandling;
			if
			(
				(referenceHandling == KnowledgeItemCompositionReferenceHandling.InsertShortTitle ||
				 referenceHandling == KnowledgeItemCompositionReferenceHandling.FullFormatAuto ||
				 referenceHandling == KnowledgeItemCompositionReferenceHandling.FullFormatWithFootnotes) &&
				KnowledgeItemComposition.AsposeWordsPlaceholderEntries.Any()
			)
			{
				// The citation style comes from the first item's project, so every placeholder is
				// formatted with that one style.
				var publication = new AsposeWordsPublication(Engine,
															 KnowledgeItemComposition.AsposeWordsPlaceholderEntries,
															 Collection.First().Project.ProjectUserSettings.CitationStyle);

				publication.Format();
			}

			document.TrimBlankParagraphs();
			return document;
		}

		public override string ComposeHtml(HtmlCompositionOptions compositionOptions)
		{
			throw new NotSupportedException();
		}

		private string ComposeLaTeX()
		{
			if (Collection is null || !Collection.Any())
			{
				return string.Empty;
			}

			var sb = new StringBuilder();

			var isCoreStatementVisible = KnowledgeItemComposition is not null && KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.CoreStatement);
			var formatKnowledgeItemNumber = false;
			var reference = KnowledgeItemComposition.ReferenceHandling;
			// Numbers are formatted for InsertShortTitle only under the three footnote citation
			// systems; an author-year style leaves the flag false.
			if (reference == KnowledgeItemCompositionReferenceHandling.InsertShortTitle)
			{
				var style = Collection.First().Project.ProjectUserSettings.CitationStyle.CitationSystem;
				if (style == CitationSystem.FootnoteCitation || style == CitationSystem.FootnoteCitationKey || style == CitationSystem.FootnoteFullCitation)
				{
					formatKnowledgeItemNumber = true;
				}
			}
			else if (reference == KnowledgeItemCompositionReferenceHandling.FullFormatWithFootnotes)
			{
				// FullFormatWithFootnotes always numbers, whatever the citation system.
				formatKnowledgeItemNumber = true;
			}

			foreach (var ki in Collection)
			{
				sb.Append(ki.FormatAsTeX(isCoreStatementVisible, formatKnowledgeItemNumber));
				sb.AppendLine();
			}

			// Trim removes the line break after the last item, along with any outer whitespace.
			return sb.ToString().Trim();
		}

		#endregion

		#region IComposable<KnowledgeItem>

		string IComposer.CollectedTypeName => nameof(KnowledgeItem);

		IEnumerable IComposer.Collection
		{
			get => Collection;
			// A value that is not an IEnumerable<KnowledgeItem> makes this cast throw an
			// InvalidCastException.
			set => Collection = (IEnumerable<KnowledgeItem>)value;
		}

		#endregion
	}
}
