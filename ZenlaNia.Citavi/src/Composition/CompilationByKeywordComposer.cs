/*
 * Builds a Word document of knowledge items using Aspose.Words, laid out in one of three ways. If
 * an explicit Collection is set, it is written under a single heading. If only a Keyword is set,
 * that keyword's items are written under its name. If neither is set, one section is written per
 * project keyword, followed by a section for items with no keyword. The shared
 * KnowledgeItemComposition controls how each item is rendered. When a footnote reference mode is
 * active, placeholder entries are gathered while the document is written and then formatted in a
 * second pass with the project's citation style.
 */
using Aspose.Words;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;

namespace ZenlaNia.Citavi.Composition
{
	/// <summary>
	/// Composes one or multiple keywords and its custom collections of KnowledgeItems and their {KnowledgeItemComposition} or document..
	/// </summary>
	[DataContract]
	public sealed class CompilationByKeywordComposer : CitaviEntityCollectionComposer, IComposer<KnowledgeItem>
	{
		KnowledgeItemComposition _knowledgeItemComposition;

		#region Properties

		/// <summary>
		/// Gets or sets a collection of <see cref="KnowledgeItem"/> objects that will be the only ones <see cref="CompilationByKeywordComposer"/> will compose.
		/// This collection should be used when <see cref="CitaviEntityCollectionComposer.HeaderText"/> and <see cref="Keyword"/> are null.
		/// If <see cref="Keyword"/> is not null, this should equal <see cref="Keyword.KnowledgeItems"/>.
		/// </summary>
		[DataMember]
		public IEnumerable<KnowledgeItem> Collection
		{
			get;
			set;
		}

		/// <summary>
		/// When <see cref="Keyword"/> and <see cref="CitaviEntityCollectionComposer.HeaderText"/> are null, this setting indicates whether all knowledge items should be included or only those with no keyword.
		/// When true, the composition will be composed of <see cref="Project.KnowledgeItemsWithNoKeywordFiltered"/> only.
		/// </summary>
		[DataMember]
		public bool IncludeKnowledgeItemsWithNoKeywordOnly
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the <see cref="Keyword"/> to compose the document with.
		/// </summary>
		[DataMember]
		public Keyword Keyword
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the <see cref="KnowledgeItemComposition"/> used to compose this <see cref="CompilationByKeywordComposer"/>.
		/// </summary>
		[DataMember]
		public KnowledgeItemComposition KnowledgeItemComposition
		{
			// On first read, EnsureInitialized creates a KnowledgeItemComposition with its
			// parameterless constructor. This also covers a composer deserialized without one, so
			// callers never get null here.
			get => LazyInitializer.EnsureInitialized(ref _knowledgeItemComposition);
			set => _knowledgeItemComposition = value;
		}

		/// <summary>
		/// Set by both public constructors and by OnDeserialized; every composition path below
		/// reads it.
		/// </summary>
		public Project Project
		{
			get; private set;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Only called from ComposeDocument when Collection is non-null. The heading shows whether
		/// Collection is the whole source set or a subset. For example, a keyword with 5 items and
		/// a Collection of 3 gets the "selected items from" text with the keyword's full name,
		/// while a Collection of 5 gets just the keyword name.
		/// </summary>
		private void ComposeCollection(DocumentBuilder builder)
		{
			builder.Font.ClearFormatting();
			builder.ParagraphFormat.ClearFormatting();
			builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Heading1;

			if (Keyword == null)
			{
				if (IncludeKnowledgeItemsWithNoKeywordOnly)
				{
					// Count() enumerates Collection in full. Equal counts are treated as "all
					// items with no keyword" and get the plain label.
					if (Collection.Count() == Project.KnowledgeItemsWithNoKeywordFiltered.Count)
					{
						builder.Writeln(Resources.ControlTexts.KnowledgeItemsWithNoKeyword);
					}
					else
					{
						builder.Writeln(string.Format(Resources.Strings.SelectedItemsFrom, Resources.ControlTexts.KnowledgeItemsWithNoKeyword));
					}
				}
				else
				{
					// The project total is counted with ExcludeSubheadingsFilter as the predicate,
					// so it is compared against Collection's count on that basis.
					var allKnowledgeItemsCount = Project.AllKnowledgeItemsFiltered.Count(KnowledgeItemFilter.ExcludeSubheadingsFilter);

					// A non-empty HeaderText takes precedence over the count comparison. It is
					// only consulted in this branch, not when
					// IncludeKnowledgeItemsWithNoKeywordOnly is set.
					if (!string.IsNullOrEmpty(HeaderText))
					{
						builder.Writeln(string.Format(Resources.Strings.SelectedItemsFrom, HeaderText));
					}
					else if (Collection.Count() == allKnowledgeItemsCount)
					{
						builder.Writeln(Resources.ControlTexts.AllKnowledgeItems);
					}
					else
					{
						builder.Writeln(string.Format(Resources.Strings.SelectedItemsFrom, Resources.ControlTexts.AllKnowledgeItems));
					}
				}
			}
			else
			{
				if (Keyword.KnowledgeItems.Count == Collection.Count())
				{
					builder.Writeln(Keyword.Name);
				}
				else
				{
					builder.Writeln(string.Format(Resources.Strings.SelectedItemsFrom, Keyword.FullName));
				}
			}

			// Formatting is reset after the heading so the inserted items start in Normal style
			// rather than inheriting Heading1.
			builder.Font.ClearFormatting();
			builder.ParagraphFormat.ClearFormatting();
			builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;
			CompositionUtility.InsertKnowledgeItems(builder, Collection, KnowledgeItemComposition);
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Project is not a data member, so it is rebuilt from Keyword after deserialization. When
		/// Keyword is null, as it is for a composer made from a Project, the context's project is used.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// When Keyword is null, the deserializer must supply a CitaviSerializationContext. The
			// direct cast throws for any other context object.
			Project = Keyword?.Project ?? ((Serialization.CitaviSerializationContext)context.Context).Project;
		}

		[Newtonsoft.Json.JsonConstructor]
		internal CompilationByKeywordComposer() { }

		/// <summary>
		/// Dereferences keyword.Project.Engine before the body runs, so a null keyword throws here.
		/// </summary>
		public CompilationByKeywordComposer(Keyword keyword) : base(keyword.Project.Engine)
		{
			Keyword = keyword;
			Project = keyword.Project;
		}

		public CompilationByKeywordComposer(Project project) : base(project.Engine)
		{
			Project = project;
		}

		#endregion

		#region IComposer Members

		string IComposer.CollectedTypeName
		{
			get => $"{nameof(KnowledgeItem)}";
		}

		System.Collections.IEnumerable IComposer.Collection
		{
			get => (this as IComposer<KnowledgeItem>).Collection;
			set => (this as IComposer<KnowledgeItem>).Collection = value as IEnumerable<KnowledgeItem>;
		}

		#endregion

		#region IComposer<KnowledgeItem> Members

		/// <summary>
		/// Fallback order: the explicit Collection first, then, with no Keyword, the filtered
		/// no-keyword items or all filtered items depending on the flag, and otherwise the
		/// keyword's own items.
		/// </summary>
		IEnumerable<KnowledgeItem> IComposer<KnowledgeItem>.Collection
		{
			get
			{
				if (Collection != null)
				{
					return Collection;
				}
				else if (Keyword == null)
				{
					if (IncludeKnowledgeItemsWithNoKeywordOnly)
					{
						return Project.KnowledgeItemsWithNoKeywordFiltered;
					}
					else
					{
						return Project.AllKnowledgeItemsFiltered;
					}
				}
				else
				{
					return Keyword.KnowledgeItems;
				}
			}
			set => Collection = value;
		}

		#endregion

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Document ComposeDocument()
		{
			var document = RtfUtility.CreateOutputDocument();
			var builder = new DocumentBuilder(document);

			// These three reference modes produce footnotes. A fresh placeholder list is created
			// for them before any item is inserted, so entries from an earlier run are not reused.
			if (KnowledgeItemComposition.ReferenceHandling == KnowledgeItemCompositionReferenceHandling.FullFormatWithFootnotes
				|| KnowledgeItemComposition.ReferenceHandling == KnowledgeItemCompositionReferenceHandling.FootnotesAndBibliography
				|| KnowledgeItemComposition.ReferenceHandling == KnowledgeItemCompositionReferenceHandling.FootnotesAndIndexedBibliography)
			{
				KnowledgeItemComposition.AsposeWordsPlaceholderEntries = new List<AsposeWordsPlaceholderEntry>();
			}

			// The core-statement style is assigned only when that row is visible. The subheading
			// style below is always assigned.
			if (KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.CoreStatement))
			{
				KnowledgeItemComposition.CoreStatementStyle = document.Styles[StyleIdentifier.Subtitle];
			}

			KnowledgeItemComposition.SubheadingStyle = document.Styles[StyleIdentifier.Subtitle];

			// Path selection: a set Collection wins, then a single Keyword, and otherwise the
			// hierarchical layout over all project keywords.
			if (Collection is null)
			{
				if (Keyword is null)
				{
					if (!IncludeKnowledgeItemsWithNoKeywordOnly)
					{
						// Hierarchical Composition
						foreach (var keyword in Project.Keywords)
						{
							ComposeByKeyword(keyword, builder);
						}
					}

					// The no-keyword section is also written in hierarchical mode, after the
					// keyword sections. In no-keyword-only mode it is the only section.
					if (Project.KnowledgeItemsWithNoKeywordFiltered.Any())
					{
						if (Project.Keywords.Any() && !IncludeKnowledgeItemsWithNoKeywordOnly)
						{
							// A blank paragraph separates this section from the keyword sections,
							// but only when those sections were attempted.
							builder.Writeln();
						}
						builder.Font.ClearFormatting();
						builder.ParagraphFormat.ClearFormatting();
						builder.Font.Bold = true;
						// Heading size is 1.5 times the Normal font size rounded up. For example,
						// an 11 pt Normal font gives 16.5, which becomes 17.
						builder.Font.Size = Math.Ceiling(document.Styles[StyleIdentifier.Normal].Font.Size * 1.5);
						// Spacing after is three times Normal's line spacing rounded up. For
						// example, a line spacing of 12 gives 36.
						builder.ParagraphFormat.SpaceAfter = Math.Ceiling(document.Styles[StyleIdentifier.Normal].ParagraphFormat.LineSpacing * 3);
						builder.ParagraphFormat.KeepTogether = true;
						builder.ParagraphFormat.KeepWithNext = true;
						builder.ParagraphFormat.SuppressAutoHyphens = true;
						builder.Writeln(Resources.ControlTexts.KnowledgeItemsWithNoKeyword);
						builder.Font.ClearFormatting();
						builder.ParagraphFormat.ClearFormatting();
						builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;
						CompositionUtility.InsertKnowledgeItems(builder, Project.KnowledgeItemsWithNoKeywordFiltered, KnowledgeItemComposition);
					}
				}
				else
				{
					ComposeByKeyword(Keyword, builder);
				}
			}
			else
			{
				ComposeCollection(builder);
			}

			if (KnowledgeItemComposition.ReferenceHandling == KnowledgeItemCompositionReferenceHandling.FullFormatWithFootnotes
				|| KnowledgeItemComposition.ReferenceHandling == KnowledgeItemCompositionReferenceHandling.FootnotesAndBibliography
				|| KnowledgeItemComposition.ReferenceHandling == KnowledgeItemCompositionReferenceHandling.FootnotesAndIndexedBibliography)
			{
				// Formatting runs only if the placeholder list is non-empty after all items were
				// inserted. It uses the project's current citation style.
				if (KnowledgeItemComposition.AsposeWordsPlaceholderEntries.Any())
				{
					var asposeWordsPublication = new AsposeWordsPublication(Engine, KnowledgeItemComposition.AsposeWordsPlaceholderEntries, Project.ProjectUserSettings.CitationStyle);
					asposeWordsPublication.Format();
				}
			}

			return document;
		}

		/// <summary>
		/// HTML output is not supported by this composer; callers get NotSupportedException.
		/// </summary>
		public override string ComposeHtml(HtmlCompositionOptions compositionOptions)
			=> throw new NotSupportedException();

		#region Private Methods

		private void ComposeByKeyword(Keyword keyword, DocumentBuilder builder)
		{
			// Keywords without items produce no heading, no items and no trailing blank paragraph.
			if (!keyword.KnowledgeItems.Any())
			{
				return;
			}

			builder.Font.ClearFormatting();
			builder.ParagraphFormat.ClearFormatting();
			builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Heading1;
			builder.Writeln(keyword.Name);
			builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];

			CompositionUtility.InsertKnowledgeItems(builder, keyword.KnowledgeItems, KnowledgeItemComposition);

			// The blank paragraph plus the formatting reset leaves the builder in Normal style for
			// the next keyword section.
			builder.Writeln();
			builder.Font.ClearFormatting();
			builder.ParagraphFormat.ClearFormatting();
			builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];
		}
		#endregion
	}
}
