/*
 * Composes a list of locations grouped under their references. An optional heading comes first.
 * Then, in collection order, a reference entry is written whenever a location's reference differs
 * from the previous location's. Each location line gets a hanging indent, a numbered label, its
 * address (as a hyperlink when it resolves) and any notes on a following line within the same
 * paragraph.
 */
using Aspose.Words;
using Newtonsoft.Json;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;


namespace ZenlaNia.Citavi.Composition
{
	[DataContract]
	public sealed class LocationCollectionComposer : CitaviEntityCollectionComposer, IComposer<Location>
	{
		#region Constructors

		[JsonConstructor]
		internal LocationCollectionComposer()
		{
		}

		public LocationCollectionComposer(CitaviEngine engine) : base(engine)
		{
		}

		public LocationCollectionComposer(CitaviEngine engine, IList<Location> collection) : this(engine)
		{
			Collection = collection;
		}

		#endregion

		#region Properties

		[DataMember]
		public IEnumerable<Location> Collection { get; set; }

		#endregion

		#region Methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Document ComposeDocument()
		{
			var document = RtfUtility.CreateOutputDocument(false);
			var builder = new DocumentBuilder(document);

			if (!string.IsNullOrEmpty(HeaderText))
			{
				builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Heading1];

				builder.Writeln(HeaderText);

				builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];

				builder.Writeln();
			}

			Reference lastReference = null;

			if (Collection is not null)
			{
				var first = true;

				foreach (var location in Collection)
				{
					// Only consecutive locations are grouped: references A, B, A produce three
					// reference entries, so callers should order locations by reference.
					if (location.Reference != lastReference)
					{
						lastReference = location.Reference;
						// A blank line goes before every reference entry except the first.
						if (first)
						{
							first = false;
						}
						else
						{
							builder.Writeln();
						}

						CompositionUtility.InsertReference(builder, location.Reference);

						builder.Writeln();
					}

					builder.ParagraphFormat.LeftIndent = 80;
					// With a left indent of 80 points and a first-line indent of -80, the label
					// starts at the margin and wrapped text aligns at 80 points, after the tab.
					builder.ParagraphFormat.FirstLineIndent = -80;
					// Index is shown one-based; for example, index 0 is labeled 1.
					builder.Write(string.Format("{0} {1}:\t", Resources.Entities.Location, location.Index + 1));

					if (location.LocationType == LocationType.ElectronicAddress)
					{
						var uri = location.Address.Resolve();
						// An address that does not resolve is written as plain text.
						if (uri == null)
						{
							builder.Write(location.Address);
						}
						else
						{
							// The address text is shown, and the link target is the unescaped form
							// of the resolved URI.
							builder.InsertHyperlink(location.Address, uri.ToString(UriFormatStyle.UnescapedUrl), false);
						}
					}
					else
					{
						builder.Write(location.ToString());
					}

					if (string.IsNullOrEmpty(location.Notes))
					{
						builder.InsertBreak(BreakType.ParagraphBreak);
					}
					else
					{
						//Notes should be inserted as new line.
						builder.InsertBreak(BreakType.LineBreak);
						builder.Writeln(location.Notes);
					}

					// Indents are reset so the next reference entry starts at the margin.
					builder.ParagraphFormat.LeftIndent = 0;
					builder.ParagraphFormat.FirstLineIndent = 0;
				}
			}

			return document;
		}

		public override string ComposeHtml(HtmlCompositionOptions compositionOptions)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IComposable<Location>

		string IComposer.CollectedTypeName => nameof(Location);

		IEnumerable IComposer.Collection
		{
			get => Collection;
			set => Collection = (IEnumerable<Location>)value;
		}

		#endregion
	}
}
