/*
 * Builds an Aspose.Words document that lists periodicals, each shown by its full name with ";
 * ISSN: " and the ISSN appended when the ISSN is non-empty. The document stays empty when there
 * are no periodicals. It is a plain list when no visible detail row (notes, either user
 * abbreviation, or references) has content for any periodical. Otherwise each periodical gets a
 * Heading1 line, then its labelled abbreviations and notes in Normal style, then its references
 * under a Heading2 subheading, each gated by PeriodicalComposition row visibility.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Aspose.Words;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Composition
{
	/// <summary>
	/// <para>Composes periodicals, for example to be printed or exported as an RTF document.</para>
	/// </summary>
	[DataContract]
	public sealed class PeriodicalCollectionComposer : CitaviEntityCollectionComposer, IComposer<Periodical>, IComposer
	{
		#region Properties

		[DataMember]
		public IEnumerable<Periodical> Collection { get; set; }

		/// <summary>
		/// Backing field for PeriodicalComposition. The getter creates a default instance through
		/// LazyInitializer whenever the field is null.
		/// </summary>
		private PeriodicalComposition _periodicalComposition;
		[DataMember()]
		public PeriodicalComposition PeriodicalComposition { get { return LazyInitializer.EnsureInitialized(ref _periodicalComposition); } set { _periodicalComposition = value; } }
		string IComposer.CollectedTypeName => "Periodical";
		/// <summary>
		/// The setter casts, so a value of any other sequence type throws InvalidCastException.
		/// </summary>
		IEnumerable IComposer.Collection { get => Collection; set => Collection = (IEnumerable<Periodical>)value; }

		#endregion
		#region Constructors

		/// <summary>
		/// Used for JSON deserialization; no engine is passed to the base class.
		/// </summary>
		[JsonConstructor]
		internal PeriodicalCollectionComposer()
		{ }

		public PeriodicalCollectionComposer(CitaviEngine engine) : base(engine)
		{
		}
		public PeriodicalCollectionComposer(CitaviEngine engine, IList<Periodical> collection) : this(engine)
		{
			Collection = collection;
		}

		#endregion

		#region Methods

		#region Overrides

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Document ComposeDocument()
		{
			var document = RtfUtility.CreateOutputDocument(false);

			// A null or empty collection returns the blank document unchanged.
			if (Collection == null || !Collection.Any())
				return document;

			var builder = new DocumentBuilder(document);

			if(UseComplexFormat() == false)
			{
				foreach (var item in Collection)
				{
					// For example, FullName "Journal A" with ISSN "1234-5678" gives "Journal A;
					// ISSN: 1234-5678", while an empty ISSN gives just "Journal A".
					if (String.IsNullOrEmpty(item.Issn))
						builder.Writeln(item.FullName);
					else
						builder.Writeln($"{item.FullName}{"; ISSN: "}{item.Issn}");
				}

				return document;
			}

			var style1 = document.Styles[StyleIdentifier.Heading1];
			var style2 = document.Styles[StyleIdentifier.Heading2];

			var normal = document.Styles[StyleIdentifier.Normal];

			// The headings copy Normal's font so they differ only in bold or italic and in
			// spacing. LineSpacing is a double, so dividing by 2 keeps the fraction: a spacing of
			// 13 gives 6.5 after each heading.
			style1.Font.Bold = true;
			style1.Font.Italic = false;
			style1.Font.Color = normal.Font.Color;
			style1.Font.Name = normal.Font.Name;
			style1.Font.Size = normal.Font.Size;
			style1.ParagraphFormat.KeepWithNext = true;
			style1.ParagraphFormat.PageBreakBefore = false;
			style1.ParagraphFormat.SpaceAfter = normal.ParagraphFormat.LineSpacing / 2;
			style1.ParagraphFormat.SpaceBefore = normal.ParagraphFormat.LineSpacing * 2;
			style2.Font.Bold = false;
			style2.Font.Italic = true;
			style2.Font.Color = normal.Font.Color;
			style2.Font.Name = normal.Font.Name;
			style2.Font.Size = normal.Font.Size;
			style2.ParagraphFormat.KeepWithNext = true;
			style2.ParagraphFormat.SpaceAfter = normal.ParagraphFormat.LineSpacing / 2;
			style2.ParagraphFormat.SpaceBefore = normal.ParagraphFormat.LineSpacing;

			foreach (var item in Collection)
			{
				// The style is reset per periodical because the builder keeps the previous item's
				// Normal or Heading2 style.
				builder.ParagraphFormat.Style = style1;

				if (String.IsNullOrEmpty(item.Issn))
					builder.Writeln(item.FullName);
				else
					builder.Writeln($"{item.FullName}{"; ISSN: "}{item.Issn}");

				if (PeriodicalComposition.IsRowVisible(PeriodicalPropertyDescriptor.UserAbbreviation1))
				{
					if (String.IsNullOrEmpty(item.UserAbbreviation1) == false)
					{
						builder.ParagraphFormat.Style = normal;
						// Writes a localized label, a colon and the value, such as "label: value",
						// and only when the abbreviation is non-empty.
						builder.Writeln(string.Format("{0}: {1}", Resources.Entities.Periodical_UserAbbreviation1, item.UserAbbreviation1));
					}
				}

				if (PeriodicalComposition.IsRowVisible(PeriodicalPropertyDescriptor.UserAbbreviation2))
				{
					if (String.IsNullOrEmpty(item.UserAbbreviation2) == false)
					{
						builder.ParagraphFormat.Style = normal;
						builder.Writeln(string.Format("{0}: {1}", Resources.Entities.Periodical_UserAbbreviation2, item.UserAbbreviation2));
					}
				}

				if (PeriodicalComposition.IsRowVisible(PeriodicalPropertyDescriptor.Notes) && String.IsNullOrEmpty(item.Notes) == false)
				{
					builder.ParagraphFormat.Style = normal;
					builder.Writeln(item.Notes);
				}

				//Insert 'References', if available.
				if (PeriodicalComposition.IsRowVisible(PeriodicalPropertyDescriptor.References) && item.References.Any())
				{
					builder.ParagraphFormat.Style = style2;
					builder.Writeln(Resources.Entities.Periodical_References);

					builder.ParagraphFormat.Style = normal;

					// References go in Normal style, set just above, under the Heading2
					// subheading.
					CompositionUtility.InsertReferences(builder, item.References, null, null, ReferenceCompositionSortOption.Custom, false);

					// Writes an empty paragraph to separate the references block from the next
					// periodical's heading.
					builder.Writeln();
				}
			}
			
			return document;
		}

		#endregion

		/// <summary>
		/// Returns true when any visible row has content for at least one periodical, testing
		/// notes, then the two user abbreviations, then references. One match switches the whole
		/// document to the headed layout.
		/// </summary>
		bool UseComplexFormat()
		{
			if (PeriodicalComposition.IsRowVisible(PeriodicalPropertyDescriptor.Notes) &&
				Collection.Any(item => string.IsNullOrEmpty(item.Notes) == false))
				return true;

			if (PeriodicalComposition.IsRowVisible(PeriodicalPropertyDescriptor.UserAbbreviation1) &&
				Collection.Any(item => string.IsNullOrEmpty(item.UserAbbreviation1) == false))
				return true;

			if (PeriodicalComposition.IsRowVisible(PeriodicalPropertyDescriptor.UserAbbreviation2) &&
				Collection.Any(item => string.IsNullOrEmpty(item.UserAbbreviation2) == false))
				return true;

			if (PeriodicalComposition.IsRowVisible(PeriodicalPropertyDescriptor.References) &&
				Collection.Any(item => item.References.Any()))
				return true;

			return false;
		}
		#endregion
	}
}
