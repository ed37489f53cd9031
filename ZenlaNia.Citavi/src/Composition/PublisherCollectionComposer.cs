/*
 * Renders a collection of publishers into a document, either as plain names or as headed entries
 * carrying notes and a reference list. ComposeDocument returns early for a null or empty
 * collection. It then asks UseComplexFormat whether any visible field has content, and only in
 * that case restyles the headings and writes the detailed entries. PublisherComposition controls
 * which of the two optional fields count as visible, both for that decision and inside the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Aspose.Words;
using ZenlaNia.Citavi.Metadata;
using Newtonsoft.Json;
using Style = Aspose.Words.Style;

namespace ZenlaNia.Citavi.Composition
{
	[DataContract]
	public sealed class PublisherCollectionComposer : CitaviEntityCollectionComposer, IComposer<Publisher>
	{
		#region Properties

		[DataMember]
		public IEnumerable<Publisher> Collection { get; set; }

		[DataMember]
		public PublisherComposition PublisherComposition
		{
			// Reading this property creates a default composition if none is set, so the
			// visibility checks below never dereference null.
			get => LazyInitializer.EnsureInitialized(ref _publisherComposition);
			set => _publisherComposition = value;
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Json.NET deserialization entry point; it passes no engine, and with DataContract only
		/// the DataMember properties are filled.
		/// </summary>
		[JsonConstructor]
		internal PublisherCollectionComposer() { }
		public PublisherCollectionComposer(CitaviEngine engine) : base(engine) { }
		public PublisherCollectionComposer(CitaviEngine engine, IList<Publisher> collection) : this(engine) => Collection = collection;

		#endregion

		#region Methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Document ComposeDocument()
		{
			var document = RtfUtility.CreateOutputDocument(false);
			// UseComplexFormat and the loops assume a non-null collection, so this early return
			// protects them.
			if (Collection is null || !Collection.Any())
				return document;

			var builder = new DocumentBuilder(document);

			// The simple list appears only when no publisher has visible notes or references,
			// which are the same conditions the loop tests per item.
			if (!UseComplexFormat())
			{
				foreach (Publisher publisher in Collection)
					builder.Writeln(publisher.FullName);

				return document;
			}

			// Changing these document styles changes every paragraph that uses them in this
			// document, not just the paragraphs written here.
			var publisherStyle = document.Styles[StyleIdentifier.Heading1];
			var subStyle = document.Styles[StyleIdentifier.Heading2];
			var standardStyle = document.Styles[StyleIdentifier.Normal];
			var noSpaceStyle = document.Styles[StyleIdentifier.Subtitle];

			publisherStyle.Font.Bold = true;
			publisherStyle.Font.Italic = false;
			publisherStyle.Font.Color = standardStyle.Font.Color;
			publisherStyle.Font.Name = standardStyle.Font.Name;
			publisherStyle.Font.Size = standardStyle.Font.Size;
			publisherStyle.ParagraphFormat.KeepWithNext = true;
			publisherStyle.ParagraphFormat.PageBreakBefore = false;
			// For a Normal line spacing of 10 points, this gives 5 points after a publisher
			// heading and 20 before it, so consecutive entries stand apart.
			publisherStyle.ParagraphFormat.SpaceAfter = standardStyle.ParagraphFormat.LineSpacing / 2;
			publisherStyle.ParagraphFormat.SpaceBefore = standardStyle.ParagraphFormat.LineSpacing * 2;

			subStyle.Font.Bold = false;
			subStyle.Font.Italic = true;
			subStyle.Font.Color = standardStyle.Font.Color;
			subStyle.Font.Name = standardStyle.Font.Name;
			subStyle.Font.Size = standardStyle.Font.Size;
			subStyle.ParagraphFormat.KeepWithNext = true;
			subStyle.ParagraphFormat.SpaceAfter = standardStyle.ParagraphFormat.LineSpacing / 2;
			// Subheading labels sit closer to their content: with 10-point line spacing, 10 points
			// before and 5 after.
			subStyle.ParagraphFormat.SpaceBefore = standardStyle.ParagraphFormat.LineSpacing;

			noSpaceStyle.Font.Bold = false;
			noSpaceStyle.Font.Size = standardStyle.Font.Size;
			noSpaceStyle.ParagraphFormat.SpaceAfter = 0;
			noSpaceStyle.ParagraphFormat.SpaceBefore = 0;

			foreach (Publisher publisher in Collection)
			{
				// Resetting the style here matters because the previous publisher's last block
				// left the builder in Normal.
				builder.ParagraphFormat.Style = publisherStyle;
				builder.Writeln(publisher.FullName);

				if (PublisherComposition.IsRowVisible(PublisherPropertyDescriptor.Notes) && !string.IsNullOrEmpty(publisher.Notes))
				{
					builder.ParagraphFormat.Style = standardStyle;
					builder.Writeln(publisher.Notes);
				}

				if (PublisherComposition.IsRowVisible(PublisherPropertyDescriptor.References) && publisher.References.Any())
				{
					builder.ParagraphFormat.Style = subStyle;
					builder.Writeln(Resources.Entities.Publisher_References);

					builder.ParagraphFormat.Style = standardStyle;
					// References go in with the Custom sort option; the following empty Writeln
					// ends the block with a paragraph break.
					CompositionUtility.InsertReferences(builder, publisher.References, null, null, ReferenceCompositionSortOption.Custom, false);

					builder.Writeln();
				}
			}

			return document;
		}

		public override string ComposeHtml(HtmlCompositionOptions compositionOptions) => throw new NotImplementedException();

		#endregion

		#region Utilities

		/// <summary>
		/// Example: notes visible but empty for every publisher, and references visible with one
		/// publisher holding one reference. The first check fails, and the second returns true.
		/// </summary>
		bool UseComplexFormat()
		{
			if (PublisherComposition.IsRowVisible(PublisherPropertyDescriptor.Notes) && Collection.Any(item => !string.IsNullOrEmpty(item.Notes)))
				return true;

			if (PublisherComposition.IsRowVisible(PublisherPropertyDescriptor.References))
				return Collection.Any(item => item.References.Any());

			return false;
		}

		#endregion

		#region IComposer

		string IComposer.CollectedTypeName => "Publisher";

		#endregion

		#region IComposer

		/// <summary>
		/// The cast makes a wrongly typed assignment through IComposer fail immediately with
		/// InvalidCastException; null is accepted.
		/// </summary>
		IEnumerable IComposer.Collection { get => Collection; set => Collection = (IEnumerable<Publisher>)value; }

		#endregion

		#region Privates

		PublisherComposition _publisherComposition;

		#endregion
	}
}
