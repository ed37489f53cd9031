/*
 * Builds a word-processing document of a reference collection split into headed groups. With no
 * group descriptors, ComposeDocument hands the whole job to the annotated bibliography composer.
 * Otherwise it sorts the collection with the base Sort and chooses one of two walks. If the first
 * descriptor groups by categories, ComposeByCategory walks the project's category tree recursively
 * and passes the remaining descriptors down for subgrouping. Otherwise the sorted list is grouped
 * and ComposeGroup writes each group's heading and recurses into its subgroups. One
 * DocumentBuilder is shared through the whole walk, so headings and references appear in the order
 * the calls run.
 */
using Aspose.Words;
using Aspose.Words.Saving;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;

namespace ZenlaNia.Citavi.Composition
{
	[DataContract]
	public class GroupedBibliographyComposer : ReferenceCollectionComposer
	{
		#region Fields

		/// <summary>
		/// Backing field for GroupDescriptors; it stays null until the getter first runs.
		/// </summary>
		private GroupDescriptorCollection<Reference> _groupDescriptors;

		#endregion

		#region Constructors

		[JsonConstructor]
		internal GroupedBibliographyComposer()
		{
		}

		public GroupedBibliographyComposer(CitaviEngine engine) : base(engine)
		{
		}

		public GroupedBibliographyComposer(CitaviEngine engine, IList<Reference> collection) : base(engine, collection)
		{
		}

		#endregion

		#region Properties

		[DataMember]
		public GroupDescriptorCollection<Reference> GroupDescriptors
		{
			// EnsureInitialized creates an empty collection whenever the field is null, so a null
			// assigned through the setter becomes an empty collection on the next read.
			get => LazyInitializer.EnsureInitialized(ref _groupDescriptors);
			set => _groupDescriptors = value;
		}

		#endregion

		#region Methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Document ComposeDocument()
		{
			// A null composition makes the leaf steps insert references through
			// CompositionUtility.InsertReferences instead of the annotated path.
			return ComposeDocument(this, GroupDescriptors, null);
		}

		/// <summary>
		/// The composition argument chooses the output at every leaf: null writes plain reference
		/// entries, non-null goes through AnnotatedBibliographyComposer.ComposeReferences.
		/// </summary>
		internal static Document ComposeDocument(ReferenceCollectionComposer composer, IList<GroupDescriptor<Reference>> groupDescriptors, BibliographyComposition composition)
		{
			if (groupDescriptors is null || !groupDescriptors.Any())
			{
				return AnnotatedBibliographyComposer.ComposeDocument(composer, composition);
			}

			// This check follows the descriptor check, so an empty collection with no descriptors
			// still goes to the annotated composer.
			if (composer.Collection is null || !composer.Collection.Any())
			{
				return RtfUtility.CreateDocument(false);
			}

			var sortedCollection = Sort(composer);
			// The flag passed to CreateOutputDocument is true only for category grouping.
			var document = RtfUtility.CreateOutputDocument(groupDescriptors[0].Property == ReferencePropertyDescriptor.Categories);
			document.Styles[StyleIdentifier.Heading1].ParagraphFormat.PageBreakBefore = false;
			// SpaceBefore is in points, so top-level headings get one inch of space instead of
			// starting a new page.
			document.Styles[StyleIdentifier.Heading1].ParagraphFormat.SpaceBefore = 72;
			var builder = new DocumentBuilder(document);

			if (groupDescriptors[0].Property == ReferencePropertyDescriptor.Categories)
			{
				// The category walk uses up the first descriptor, and any others subgroup the
				// references inside each category; for example, three descriptors give GetRange(1,
				// 2), which holds the second and third.
				var subgroupDescriptors = groupDescriptors.Count == 1 ? null : groupDescriptors.ToList().GetRange(1, groupDescriptors.Count - 1);
				// The category tree comes from the project of the first sorted reference; the
				// collection is known to be non-empty here.
				var topLevelCategories = sortedCollection.First().Project.Categories;

				foreach (var topLevelCategory in topLevelCategories)
				{
					ComposeByCategory(builder, composer, topLevelCategory, subgroupDescriptors, composition);
				}
			}
			else
			{
				// Group partitions the sorted list by the descriptors; each resulting group may
				// carry nested subgroups.
				var groups = sortedCollection.ToList().Group(groupDescriptors);

				foreach (var group in groups)
				{
					ComposeGroup(builder, composer, group, composition);
				}
			}

			return document;
		}

		private static void ComposeByCategory(DocumentBuilder builder, ReferenceCollectionComposer composer, Category category, IList<GroupDescriptor<Reference>> subgroupDescriptors, BibliographyComposition composition)
		{
			//Gets a list containing all subcategories of the given category, including the category itself.
			var categories = category.GetCategoriesDeep();
			categories.Add(category);

			//If no references are assigned to the category or its subcategories return.
			if (!(from r in composer.Collection
				  from rc in r.Categories
				  join c in categories
				  on rc equals c
				  select c).Any())
			{
				// Returning here also skips every subcategory, because the recursion comes at the
				// end of the method.
				return;
			}

			builder.Font.ClearFormatting();
			builder.ParagraphFormat.ClearFormatting();

			// This checks the document's first paragraph, not the builder's current one, and it is
			// read before the heading is written.
			var isBlank = RtfUtility.IsBlankParagraph(builder.Document.Sections[0].Body.Paragraphs[0]);

			// Category depth is shifted by one to pick the heading style.
			builder.ParagraphFormat.Style = builder.Document.Styles[RtfUtility.GetHeadingStyleIdentifier(category.Level + 1)];

			//If we already have an empty paragraph here, we can save a bit of space.
			if (isBlank)
			{
				builder.ParagraphFormat.SpaceBefore = 0;
			}

			builder.Writeln(category.Name);

			builder.ParagraphFormat.ClearFormatting();
			// Resetting to Normal keeps the references below from inheriting the heading style.
			builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];

			// Get all references that are assigned to the specific categor.
			var references = composer.Collection.Where(reference => reference.Categories.Contains(category)).ToList();

			if (references.Any())
			{
				if (subgroupDescriptors is null)
				{
					if (composition is null)
					{
						var originalSortOrder = composer.Collection.ToList();
						// Positions are taken from composer.Collection as given, so references
						// follow the caller's order rather than the sequence produced by Sort.
						references.Sort((x, y) => originalSortOrder.IndexOf(x).CompareTo(originalSortOrder.IndexOf(y)));
						CompositionUtility.InsertReferences(builder, references, null, null, ReferenceCompositionSortOption.Custom);
						// The empty paragraph separates this block from the next heading.
						builder.Writeln();
					}
					else
					{
						AnnotatedBibliographyComposer.ComposeReferences(builder, composer, references, composition);
					}
				}
				else
				{
					foreach (var group in references.Group(subgroupDescriptors))
					{
						// Passing false gives subgroups the Subtitle style, since category
						// headings already use the heading levels.
						ComposeGroup(builder, composer, group, composition, false);
					}
				}
			}

			if (!category.HasChildren)
			{
				return;
			}

			// Depth-first recursion places each child heading after its parent's references.
			foreach (var s in category.Categories)
			{
				ComposeByCategory(builder, composer, s, subgroupDescriptors, composition);
			}
		}

		private static void ComposeGroup(DocumentBuilder builder, ReferenceCollectionComposer composer, Group<Reference> group, BibliographyComposition composition, bool useHeadingStyles = true)
		{
			// Any exception while writing a group is reported to telemetry and swallowed, so
			// composition goes on with the next group and the failed group's partial output
			// remains.
			try
			{
				builder.Font.ClearFormatting();
				builder.ParagraphFormat.ClearFormatting();

				builder.ParagraphFormat.Style = useHeadingStyles
					? builder.Document.Styles[RtfUtility.GetHeadingStyleIdentifier(group.Level + 1)]
					: builder.Document.Styles[StyleIdentifier.Subtitle];

				if (RtfUtility.IsBlankParagraph(builder.Document.Sections[0].Body.Paragraphs[0]))
				{
					builder.ParagraphFormat.SpaceBefore = 0;
				}

				builder.Writeln(group.HeaderText);

				builder.Font.ClearFormatting();
				builder.ParagraphFormat.ClearFormatting();
				builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];

				// Only leaf groups write references; inner groups write just a heading.
				if (group.HasSubgroups)
				{
					foreach (var subgroup in group.Subgroups)
					{
						// The heading mode is passed down, so a subgroup tree never mixes the two
						// styles.
						ComposeGroup(builder, composer, subgroup, composition, useHeadingStyles);
					}
				}
				else
				{
					if (composition is null)
					{
						CompositionUtility.InsertReferences(builder, group.Items, null, null, ReferenceCompositionSortOption.Custom);
						builder.Writeln();
					}
					else
					{
						AnnotatedBibliographyComposer.ComposeReferences(builder, composer, group.Items, composition);
					}
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		public override string ComposeHtml(HtmlCompositionOptions compositionOptions)
		{
			// Grouped output has no HTML form, so Compose(TextFormat.Html) on this composer
			// throws.
			throw new NotSupportedException();
		}

		#endregion
	}
}
