/*
 * Renders a collection of people into a document. It writes either their full names alone or, for
 * each person, a heading followed by notes, a series-title list and the person's references, each
 * shown only when visible and non-empty. UseComplexFormat picks the layout before any style is
 * changed. PersonComposition supplies field visibility both to that decision and to the writing
 * loop, so the two always agree.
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
	public sealed class PersonCollectionComposer : CitaviEntityCollectionComposer, IComposer<Person>
	{
		#region Properties

		[DataMember]
		public IEnumerable<Person> Collection { get; set; }

		[DataMember]
		public PersonComposition PersonComposition
		{
			// Lazily created on first read with the parameterless constructor, so callers and
			// UseComplexFormat never see null here.
			get => LazyInitializer.EnsureInitialized(ref _personComposition);
			set => _personComposition = value;
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Used by Json.NET when deserializing; only the DataMember properties are restored, and no
		/// engine is handed to the base class.
		/// </summary>
		[JsonConstructor]
		internal PersonCollectionComposer() { }
		public PersonCollectionComposer(CitaviEngine engine) : base(engine) { }
		public PersonCollectionComposer(CitaviEngine engine, IList<Person> collection) : this(engine) => Collection = collection;

		#endregion

		#region Methods

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override Document ComposeDocument()
		{
			var document = RtfUtility.CreateOutputDocument(false);
			// Must stay before UseComplexFormat, which enumerates Collection without its own null
			// check.
			if (Collection is null || !Collection.Any())
				return document;

			var builder = new DocumentBuilder(document);

			// The plain list is chosen only when no person would show notes, series titles or
			// references, because UseComplexFormat tests the same conditions the loop uses.
			if (!UseComplexFormat())
			{
				foreach (Person person in Collection)
					builder.Writeln(person.FullName);

				return document;
			}

			var personStyle = document.Styles[StyleIdentifier.Heading1];
			var subStyle = document.Styles[StyleIdentifier.Heading2];
			var standardStyle = document.Styles[StyleIdentifier.Normal];

			personStyle.Font.Bold = true;
			personStyle.Font.Italic = false;
			personStyle.Font.Color = standardStyle.Font.Color;
			personStyle.Font.Name = standardStyle.Font.Name;
			personStyle.Font.Size = standardStyle.Font.Size;
			// KeepWithNext keeps a name heading on the same page as the first paragraph that
			// follows it.
			personStyle.ParagraphFormat.KeepWithNext = true;
			personStyle.ParagraphFormat.PageBreakBefore = false;
			personStyle.ParagraphFormat.SpaceAfter = standardStyle.ParagraphFormat.LineSpacing / 2;
			personStyle.ParagraphFormat.SpaceBefore = standardStyle.ParagraphFormat.LineSpacing * 2;

			subStyle.Font.Bold = false;
			subStyle.Font.Italic = true;
			subStyle.Font.Color = standardStyle.Font.Color;
			subStyle.Font.Name = standardStyle.Font.Name;
			subStyle.Font.Size = standardStyle.Font.Size;
			subStyle.ParagraphFormat.KeepWithNext = true;
			subStyle.ParagraphFormat.SpaceAfter = standardStyle.ParagraphFormat.LineSpacing / 2;
			subStyle.ParagraphFormat.SpaceBefore = standardStyle.ParagraphFormat.LineSpacing;

			foreach (Person person in Collection)
			{
				// The builder keeps the last style it was given for later paragraphs, so every
				// block sets its style before writing.
				builder.ParagraphFormat.Style = personStyle;
				builder.Writeln(person.FullName);

				if (PersonComposition.IsRowVisible(PersonPropertyDescriptor.Notes) && !string.IsNullOrEmpty(person.Notes))
				{
					builder.ParagraphFormat.Style = standardStyle;
					builder.Writeln(person.Notes);
				}

				if (PersonComposition.IsRowVisible(PersonPropertyDescriptor.SeriesTitles) && person.SeriesTitles.Any())
				{
					builder.ParagraphFormat.Style = subStyle;
					builder.Writeln(Resources.Entities.Person_SeriesTitles);
					builder.ParagraphFormat.Style = standardStyle;
					// Each series title becomes its own Normal paragraph under the Heading 2
					// label.
					foreach (var seriesTitle in person.SeriesTitles)
						builder.Writeln(seriesTitle.FullName);
				}

				if (PersonComposition.IsRowVisible(PersonPropertyDescriptor.References) && person.References.Any())
				{
					builder.ParagraphFormat.Style = subStyle;
					builder.Writeln(Resources.Entities.Person_References);

					builder.ParagraphFormat.Style = standardStyle;
					// References are inserted as one block using the Custom sort option. The empty
					// Writeln afterwards adds a paragraph break after that block, before the next
					// person's heading.
					CompositionUtility.InsertReferences(builder, person.References, null, null, ReferenceCompositionSortOption.Custom, false);

					builder.Writeln();
				}
			}

			return document;
		}

		public override string ComposeHtml(HtmlCompositionOptions compositionOptions) => throw new NotImplementedException();

		#endregion

		#region Utilities

		/// <summary>
		/// The checks run in the order notes, references, series titles and stop at the first hit.
		/// For example, with notes hidden, references visible but empty for everyone, and series
		/// titles visible with one person holding one title, the third check returns true.
		/// </summary>
		bool UseComplexFormat()
		{
			if (PersonComposition.IsRowVisible(PersonPropertyDescriptor.Notes) && Collection.Any(item => !string.IsNullOrEmpty(item.Notes)))
				return true;

			if (PersonComposition.IsRowVisible(PersonPropertyDescriptor.References) && Collection.Any(item => item.References.Any()))
				return true;

			if (PersonComposition.IsRowVisible(PersonPropertyDescriptor.SeriesTitles))
				return Collection.Any(item => item.SeriesTitles.Any());

			return false;
		}

		#endregion

		#region IComposer

		string IComposer.CollectedTypeName => "Person";

		#endregion

		#region IComposer

		/// <summary>
		/// Setting this through IComposer casts the value, so anything other than an
		/// IEnumerable&lt;Person&gt; or null throws InvalidCastException.
		/// </summary>
		IEnumerable IComposer.Collection { get => Collection; set => Collection = (IEnumerable<Person>)value; }

		#endregion

		#region Privates

		PersonComposition _personComposition;

		#endregion
	}
}
