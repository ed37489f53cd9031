/*
 * Builds an Aspose.Words document that lists keywords. The document stays empty when there are no
 * keywords. It is a plain list of full names when no visible detail row has content for any
 * keyword. Otherwise it uses a headed layout: each keyword gets a Heading1 paragraph, followed by
 * its notes, knowledge items and references, each gated by KeywordComposition row visibility.
 * Placeholder entries gathered while knowledge items are inserted are formatted in one pass after
 * all keywords are written, using the citation style of the first keyword's project.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Aspose.Words;
using Aspose.Words.Tables;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Composition
{
	/// <summary>
	/// <para>Composes keywords, for example to be exported in an RTF file.</para>
	/// </summary>
	[DataContract]
	public sealed class KeywordCollectionComposer : CitaviEntityCollectionComposer, IComposer<Keyword>, IComposer
	{
		#region Properties

		[DataMember]
		public IEnumerable<Keyword> Collection { get; set; }

		/// <summary>
		/// Backing field for KeywordComposition. The getter creates an instance through
		/// LazyInitializer when the field is null, so assigning null is replaced by a fresh default
		/// on the next read.
		/// </summary>
		private KeywordComposition _keywordComposition;
		[DataMember()]
		public KeywordComposition KeywordComposition { get { return LazyInitializer.EnsureInitialized(ref _keywordComposition); } set { _keywordComposition = value; } }
		string IComposer.CollectedTypeName => "Keyword";
		/// <summary>
		/// The non-generic setter casts, so a value that is not an IEnumerable&lt;Keyword&gt;
		/// throws InvalidCastException, while null is stored as null.
		/// </summary>
		IEnumerable IComposer.Collection { get => Collection; set => Collection = (IEnumerable<Keyword>)value; }

		#endregion
		#region Constructors

		/// <summary>
		/// Used for JSON deserialization. Unlike the other constructors, it passes no engine to the
		/// base class.
		/// </summary>
		[JsonConstructor]
		internal KeywordCollectionComposer()
		{ }

		public KeywordCollectionComposer(CitaviEngine engine) : base(engine)
		{
		}
		public KeywordCollectionComposer(CitaviEngine engine, IList<Keyword> collection) : this(engine)
		{
			Collection = collection;
		}

		#endregion


		#region Methods

		#region Overrides

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Document ComposeDocument()
		{
			var document	= RtfUtility.CreateOutputDocument(false);
			
			// A null or empty collection yields the blank output document before any builder or
			// style is touched.
			if (Collection == null || !Collection.Any())
				return document;

			var builder		= new DocumentBuilder(document);

			// In plain mode every keyword becomes one paragraph with its full name in the
			// document's default style, and no heading styles are changed.
			if(UseComplexFormat() == false)
			{
				foreach (var item in Collection)
					builder.Writeln(item.FullName);

				return document;
			}

			var style1		= document.Styles[StyleIdentifier.Heading1];
			var style2		= document.Styles[StyleIdentifier.Heading2];

			var normal		= document.Styles[StyleIdentifier.Normal];
			var citation	= document.Styles[StyleIdentifier.IntenseQuote];

			// Both heading styles take Normal's font colour, name and size, so they differ from
			// body text only in weight, slant and spacing. With a Normal line spacing of 12,
			// Heading1 gets 24 before and 6 after, and Heading2 gets 12 before and 6 after.
			style1.Font.Bold					= true;
			style1.Font.Italic					= false;
			style1.Font.Color					= normal.Font.Color;
			style1.Font.Name					= normal.Font.Name;
			style1.Font.Size					= normal.Font.Size;
			style1.ParagraphFormat.KeepWithNext = true;
			style1.ParagraphFormat.PageBreakBefore = false;
			style1.ParagraphFormat.SpaceAfter	= normal.ParagraphFormat.LineSpacing / 2d;
			style1.ParagraphFormat.SpaceBefore	= normal.ParagraphFormat.LineSpacing * 2;
			style2.Font.Bold					= false;
			style2.Font.Italic					= true;
			style2.Font.Color					= normal.Font.Color;
			style2.Font.Name					= normal.Font.Name;
			style2.Font.Size					= normal.Font.Size;
			style2.ParagraphFormat.KeepWithNext = true;
			style2.ParagraphFormat.SpaceAfter	= normal.ParagraphFormat.LineSpacing / 2d;
			style2.ParagraphFormat.SpaceBefore	= normal.ParagraphFormat.LineSpacing;

			// This IntenseQuote style object is the one assigned as CoreStatementStyle below, so
			// these settings reach the core statements of knowledge items.
			citation.Font.Bold					= false;
			citation.Font.Size					= normal.Font.Size;
			citation.ParagraphFormat.SpaceAfter = 0;
			citation.ParagraphFormat.SpaceBefore= 0;

			// Stays null when the knowledge items row is hidden; the check before the final
			// formatting pass relies on that.
			KnowledgeItemComposition knowledgeItemComposition = null;
			if (KeywordComposition.IsRowVisible(KeywordPropertyDescriptor.KnowledgeItems))
			{
				knowledgeItemComposition = new KnowledgeItemComposition();
				knowledgeItemComposition.CoreStatementStyle = document.Styles[StyleIdentifier.IntenseQuote];
				knowledgeItemComposition.ReferenceHandling  = KnowledgeItemCompositionReferenceHandling.FullFormatWithFootnotes;
				// One list is shared across all keywords, so placeholders from every keyword are
				// formatted together once the loop ends.
				knowledgeItemComposition.AsposeWordsPlaceholderEntries = new List<AsposeWordsPlaceholderEntry>();
			}

			foreach (var item in Collection)
			{
				// The builder keeps the last style it was given, so each heading resets it.
				// Without this, a keyword name would be written in Normal or Heading2 from the
				// previous keyword.
				builder.ParagraphFormat.Style = style1;
				builder.Writeln(item.FullName);

				if (KeywordComposition.IsRowVisible(KeywordPropertyDescriptor.Notes) && String.IsNullOrEmpty(item.Notes) == false)
				{
					builder.ParagraphFormat.Style = normal;
					builder.Writeln(item.Notes);
				}

				//Insert 'Knowledge Items', if available.
				if (KeywordComposition.IsRowVisible(KeywordPropertyDescriptor.KnowledgeItems) && item.KnowledgeItems.Any())
				{
					builder.ParagraphFormat.Style = style2;
					builder.Writeln(Resources.Entities.Keyword_KnowledgeItems);

					builder.ParagraphFormat.Style = normal;
					CompositionUtility.InsertKnowledgeItems(builder, item.KnowledgeItems, knowledgeItemComposition);

					// Writes an empty Normal paragraph to separate the knowledge items block from
					// what follows.
					builder.Writeln();
				}

				//Insert 'References', if available.
				if (KeywordComposition.IsRowVisible(KeywordPropertyDescriptor.References) && item.References.Any())
				{
					builder.ParagraphFormat.Style = style2;
					builder.Writeln(Resources.Entities.Keyword_References);

					builder.ParagraphFormat.Style = normal;

					CompositionUtility.InsertReferences(builder, item.References, null, null, ReferenceCompositionSortOption.Custom, false);

					builder.Writeln();
				}
			}

			if (knowledgeItemComposition != null && knowledgeItemComposition.AsposeWordsPlaceholderEntries.Any())
			{
				// Only the first keyword's project supplies the citation style, and it applies to
				// placeholders from all keywords.
				new AsposeWordsPublication(Engine, knowledgeItemComposition.AsposeWordsPlaceholderEntries, Collection.First().Project.ProjectUserSettings.CitationStyle).Format();
			}

			return document;
		}

		#endregion

		/// <summary>
		/// Returns true as soon as one visible row has content for at least one keyword, testing
		/// notes, then knowledge items, then references. For example, if only references are
		/// visible and a single keyword has one reference, every keyword gets the headed layout.
		/// </summary>
		bool UseComplexFormat()
		{
			if (KeywordComposition.IsRowVisible(KeywordPropertyDescriptor.Notes) &&
				Collection.Any(item => string.IsNullOrEmpty(item.Notes) == false))
				return true;

			if (KeywordComposition.IsRowVisible(KeywordPropertyDescriptor.KnowledgeItems) &&
				Collection.Any(item => item.KnowledgeItems.Any()))
				return true;

			if (KeywordComposition.IsRowVisible(KeywordPropertyDescriptor.References) &&
				Collection.Any(item => item.References.Any()))
				return true;

			return false;
		}
		#endregion
	}
}
