/*
 * Renders a collection of libraries into a document, either as a bare list of names or as headed
 * sections with notes and a table of locations. The second layout is used when some visible
 * optional field has content. ComposeDocument checks the collection, asks UseComplexFormat which
 * layout to use, and rewrites the heading styles before it writes anything. Both methods read
 * LibraryComposition to decide which fields are visible.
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
	public sealed class LibraryCollectionComposer : CitaviEntityCollectionComposer, IComposer<Library>
	{
		#region Properties

		/// <summary>
		/// May be null or empty, in which case ComposeDocument returns the document without adding
		/// content. One composition enumerates it several times, so a lazy sequence is evaluated
		/// once per pass.
		/// </summary>
		[DataMember]
		public IEnumerable<Library> Collection { get; set; }

		[DataMember]
		public LibraryComposition LibraryComposition
		{
			// Never returns null: a missing value, including one explicitly set to null, is
			// replaced on read by a new instance built with its parameterless constructor.
			get => LazyInitializer.EnsureInitialized(ref _libraryComposition);
			set => _libraryComposition = value;
		}

		#endregion

		#region Constructors
		[JsonConstructor]
		internal LibraryCollectionComposer() { }
		public LibraryCollectionComposer(CitaviEngine engine) : base(engine) { }
		public LibraryCollectionComposer(CitaviEngine engine, IList<Library> collection) : this(engine) => Collection = collection;

		#endregion

		#region Methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Document ComposeDocument()
		{
			var document = RtfUtility.CreateOutputDocument(false);
			// UseComplexFormat enumerates Collection without a null check, so this guard must stay
			// ahead of that call.
			if (Collection is null || !Collection.Any())
				return document;

			var builder = new DocumentBuilder(document);

			// UseComplexFormat tests the same visibility-and-content conditions as the loop below.
			// The plain list is therefore chosen only when no library would print notes or
			// locations, and the names are written in the builder's default style.
			if (!UseComplexFormat())
			{
				foreach (Library library in Collection)
					builder.Writeln(library.FullName);

				return document;
			}

			// These are the document's own style objects, so the changes below affect every
			// Heading 1 and Heading 2 paragraph in this document.
			var libraryStyle = document.Styles[StyleIdentifier.Heading1];
			var subStyle = document.Styles[StyleIdentifier.Heading2];
			var standardStyle = document.Styles[StyleIdentifier.Normal];

			libraryStyle.Font.Bold = true;
			libraryStyle.Font.Italic = false;
			libraryStyle.Font.Color = standardStyle.Font.Color;
			libraryStyle.Font.Name = standardStyle.Font.Name;
			libraryStyle.Font.Size = standardStyle.Font.Size;
			libraryStyle.ParagraphFormat.KeepWithNext = true;
			libraryStyle.ParagraphFormat.PageBreakBefore = false;
			// Spacing is derived from Normal's line spacing. At 12 points, a library heading gets
			// 6 points after and 24 before, and a Heading 2 label gets 6 after and 12 before.
			libraryStyle.ParagraphFormat.SpaceAfter = standardStyle.ParagraphFormat.LineSpacing / 2;
			libraryStyle.ParagraphFormat.SpaceBefore = standardStyle.ParagraphFormat.LineSpacing * 2;

			subStyle.Font.Bold = false;
			subStyle.Font.Italic = true;
			subStyle.Font.Color = standardStyle.Font.Color;
			subStyle.Font.Name = standardStyle.Font.Name;
			subStyle.Font.Size = standardStyle.Font.Size;
			subStyle.ParagraphFormat.KeepWithNext = true;
			subStyle.ParagraphFormat.SpaceAfter = standardStyle.ParagraphFormat.LineSpacing / 2;
			subStyle.ParagraphFormat.SpaceBefore = standardStyle.ParagraphFormat.LineSpacing;

			foreach (Library library in Collection)
			{
				builder.ParagraphFormat.Style = libraryStyle;
				builder.Writeln(library.FullName);

				if (LibraryComposition.IsRowVisible(LibraryPropertyDescriptor.Notes) && !string.IsNullOrEmpty(library.Notes))
				{
					builder.ParagraphFormat.Style = standardStyle;
					builder.Writeln(library.Notes);
				}

				if (LibraryComposition.IsRowVisible(LibraryPropertyDescriptor.Locations) && library.Locations.Any())
				{
					builder.ParagraphFormat.Style = subStyle;
					builder.Writeln(Resources.Entities.Library_Locations);

					builder.ParagraphFormat.Style = standardStyle;
					foreach (var location in library.Locations)
					{
						// The first InsertCell opens the table. The call-number column is 100
						// points wide, and the reference column takes the page width less 200, for
						// example 395 points on a 595-point page.
						builder.InsertCell().CellFormat.Width = 100;
						builder.Write(location.CallNumber);

						builder.InsertCell().CellFormat.Width = builder.Document.FirstSection.PageSetup.PageWidth - 200;
						CompositionUtility.InsertReference(builder, location.Reference);

						builder.EndRow();
					}

					// The Locations.Any() guard above makes sure the loop has added at least one
					// row before EndTable closes the table.
					builder.EndTable();
				}
			}

			return document;
		}

		public override string ComposeHtml(HtmlCompositionOptions compositionOptions) => throw new NotImplementedException();

		#endregion

		#region Utilities

		/// <summary>
		/// Returns true as soon as any visible optional field has content in some library. The
		/// Locations test runs only when the notes test has not already returned true.
		/// </summary>
		bool UseComplexFormat()
		{
			if (LibraryComposition.IsRowVisible(LibraryPropertyDescriptor.Notes) && Collection.Any(item => !string.IsNullOrEmpty(item.Notes)))
				return true;
			else if (LibraryComposition.IsRowVisible(LibraryPropertyDescriptor.Locations))
				return Collection.Any(item => item.Locations.Any());

			return false;
		}

		#endregion

		#region IComposer

		string IComposer.CollectedTypeName => "Library";

		#endregion

		#region IComposer

		/// <summary>
		/// Non-generic access through IComposer. Setting a value that is not an
		/// IEnumerable&lt;Library&gt; throws InvalidCastException, while null passes through the
		/// cast.
		/// </summary>
		IEnumerable IComposer.Collection { get => Collection; set => Collection = (IEnumerable<Library>)value; }

		#endregion

		#region Privates

		LibraryComposition _libraryComposition;

		#endregion
	}
}
