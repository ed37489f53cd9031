/*
 * Renders a collection of series titles into a document. It writes either the titles alone or, for
 * each title, a heading followed by editors, two user abbreviations, notes and a reference list.
 * Each optional block is written only when SeriesTitleComposition marks it visible and the item
 * has content for it. UseComplexFormat tests these same five conditions across the whole
 * collection to pick the layout. The Heading 1 and Heading 2 styles are then adjusted once, before
 * the per-item loop, and the adjusted styles are shared by every entry.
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
	public sealed class SeriesTitleCollectionComposer : CitaviEntityCollectionComposer, IComposer<SeriesTitle>
	{
		#region Properties

		[DataMember]
		public IEnumerable<SeriesTitle> Collection { get; set; }

		[DataMember]
		public SeriesTitleComposition SeriesTitleComposition
		{
			// The getter fills the field on first use with a new default instance, so later reads
			// return the same object until it is reassigned.
			get => LazyInitializer.EnsureInitialized(ref _seriesTitleComposition);
			set => _seriesTitleComposition = value;
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Parameterless constructor for Json.NET; it gives the base class no engine, and
		/// DataMember properties are set afterwards.
		/// </summary>
		[JsonConstructor]
		internal SeriesTitleCollectionComposer() { }
		public SeriesTitleCollectionComposer(CitaviEngine engine) : base(engine) { }
		public SeriesTitleCollectionComposer(CitaviEngine engine, IList<SeriesTitle> collection) : this(engine) => Collection = collection;

		#endregion

		#region Methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Document ComposeDocument()
		{
			var document = RtfUtility.CreateOutputDocument(false);
			// Guards both layouts and UseComplexFormat, none of which handle a null collection.
			if (Collection is null || !Collection.Any())
				return document;

			var builder = new DocumentBuilder(document);

			// The simple path writes only FullName per item. It is taken when no title has any
			// visible, non-empty optional field.
			if (!UseComplexFormat())
			{
				foreach (SeriesTitle seriesTitle in Collection)
					builder.Writeln(seriesTitle.FullName);

				return document;
			}

			// These style objects belong to the document, so edits made to them restyle all
			// matching paragraphs in it.
			var seriesTitleStyle = document.Styles[StyleIdentifier.Heading1];
			var subStyle = document.Styles[StyleIdentifier.Heading2];
			var standardStyle = document.Styles[StyleIdentifier.Normal];

			seriesTitleStyle.Font.Bold = true;
			seriesTitleStyle.Font.Italic = false;
			seriesTitleStyle.Font.Color = standardStyle.Font.Color;
			seriesTitleStyle.Font.Name = standardStyle.Font.Name;
			seriesTitleStyle.Font.Size = standardStyle.Font.Size;
			// KeepWithNext ties each title heading to the paragraph after it, so a heading is not
			// left alone at the bottom of a page.
			seriesTitleStyle.ParagraphFormat.KeepWithNext = true;
			seriesTitleStyle.ParagraphFormat.PageBreakBefore = false;
			seriesTitleStyle.ParagraphFormat.SpaceAfter = standardStyle.ParagraphFormat.LineSpacing / 2;
			seriesTitleStyle.ParagraphFormat.SpaceBefore = standardStyle.ParagraphFormat.LineSpacing * 2;

			subStyle.Font.Bold = false;
			subStyle.Font.Italic = true;
			subStyle.Font.Color = standardStyle.Font.Color;
			subStyle.Font.Name = standardStyle.Font.Name;
			subStyle.Font.Size = standardStyle.Font.Size;
			subStyle.ParagraphFormat.KeepWithNext = true;
			subStyle.ParagraphFormat.SpaceAfter = standardStyle.ParagraphFormat.LineSpacing / 2;
			// The label style takes one line of Normal spacing before and half a line after, for
			// example 12 and 6 points when Normal uses 12.
			subStyle.ParagraphFormat.SpaceBefore = standardStyle.ParagraphFormat.LineSpacing;

			foreach (SeriesTitle seriesTitle in Collection)
			{
				// The style must be set again for every title, since the builder still carries the
				// style of the last paragraph written.
				builder.ParagraphFormat.Style = seriesTitleStyle;
				builder.Writeln(seriesTitle.FullName);


				if (SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.Editors) && seriesTitle.Editors.Any())
				{
					builder.ParagraphFormat.Style = standardStyle;
					// Each label line is a resource label, a colon and a space, then the value.
					// Here the value is whatever Editors.ToString("; ") returns.
					builder.Writeln($"{Resources.Entities.SeriesTitle_Editors}: {seriesTitle.Editors.ToString("; ")}");
				}

				if (SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.UserAbbreviation1) && !string.IsNullOrEmpty(seriesTitle.UserAbbreviation1))
				{
					builder.ParagraphFormat.Style = standardStyle;
					// With UserAbbreviation1 set to "Ab", this writes the resource label followed
					// by ": Ab" as one Normal paragraph.
					builder.Writeln($"{Resources.Entities.SeriesTitle_UserAbbreviation1}: {seriesTitle.UserAbbreviation1}");
				}

				if (SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.UserAbbreviation2) && !string.IsNullOrEmpty(seriesTitle.UserAbbreviation2))
				{
					builder.ParagraphFormat.Style = standardStyle;
					builder.Writeln($"{Resources.Entities.SeriesTitle_UserAbbreviation2}: {seriesTitle.UserAbbreviation2}");
				}

				if (SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.Notes) && !string.IsNullOrEmpty(seriesTitle.Notes))
				{
					builder.ParagraphFormat.Style = standardStyle;
					builder.Writeln(seriesTitle.Notes);
				}

				// The reference block comes last, so its trailing empty paragraph falls just
				// before the next title heading.
				if (SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.References) && seriesTitle.References.Any())
				{
					builder.ParagraphFormat.Style = subStyle;
					builder.Writeln(Resources.Entities.SeriesTitle_References);

					builder.ParagraphFormat.Style = standardStyle;
					// Inserts the references with the Custom sort option and then adds a paragraph
					// break after the list.
					CompositionUtility.InsertReferences(builder, seriesTitle.References, null, null, ReferenceCompositionSortOption.Custom, false);

					builder.Writeln();
				}
			}

			return document;
		}

		public override string ComposeHtml(HtmlCompositionOptions compositionOptions) => throw new NotImplementedException();

		#endregion

		#region Utilities

		/// <summary>
		/// The checks run in a different order from the output blocks, but they cover the same five
		/// conditions. The order therefore only affects how early the method stops, not its result.
		/// </summary>
		bool UseComplexFormat()
		{
			if (SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.Notes) && Collection.Any(item => !string.IsNullOrEmpty(item.Notes)))
				return true;

			if (SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.UserAbbreviation1) && Collection.Any(item => !string.IsNullOrEmpty(item.UserAbbreviation1)))
				return true;

			if (SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.UserAbbreviation2) && Collection.Any(item => !string.IsNullOrEmpty(item.UserAbbreviation2)))
				return true;

			if (SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.References) && Collection.Any(item => item.References.Any()))
				return true;

			if (SeriesTitleComposition.IsRowVisible(SeriesTitlePropertyDescriptor.Editors))
				return Collection.Any(item => item.Editors.Any());

			return false;
		}

		#endregion

		#region IComposer

		string IComposer.CollectedTypeName => "SeriesTitle";

		#endregion

		#region IComposer

		/// <summary>
		/// A value that is not an IEnumerable&lt;SeriesTitle&gt; throws InvalidCastException here;
		/// null is stored as is.
		/// </summary>
		IEnumerable IComposer.Collection { get => Collection; set => Collection = (IEnumerable<SeriesTitle>)value; }

		#endregion

		#region Privates

		SeriesTitleComposition _seriesTitleComposition;

		#endregion

	}
}
