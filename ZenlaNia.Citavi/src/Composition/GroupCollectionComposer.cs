/*
 * Turns a list of groups into an Aspose.Words document. When no group has content in a visible
 * Notes, KnowledgeItems or References row of the GroupComposition, each group's full name becomes
 * one plain paragraph. Otherwise every group gets a heading followed by its visible sections,
 * written with restyled built-in styles. Knowledge items share one KnowledgeItemComposition across
 * all groups, and its placeholder entry list is checked only after the loop and, if filled,
 * formatted as citations. Collection can be set through the typed property or through the
 * non-generic IComposer one.
 */
using Aspose.Words;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Composition
{
	/// <summary>
	/// Collection and GroupComposition are the data members that carry the composer's settings.
	/// </summary>
	[DataContract]
	public sealed class GroupCollectionComposer : CitaviEntityCollectionComposer, IComposer<Group>
	{
		/// <summary>
		/// Parameterless constructor used when deserializing from JSON; no engine is passed to the
		/// base here.
		/// </summary>
		[JsonConstructor]
		internal GroupCollectionComposer() { }

		public GroupCollectionComposer(CitaviEngine engine) : base(engine)
		{
		}

		public GroupCollectionComposer(CitaviEngine engine, IList<Group> collection) : this(engine)
		{
			this.Collection = collection;
		}

		#region IComposer implementation

		string IComposer.CollectedTypeName => nameof(Group);

		IEnumerable IComposer.Collection
		{
			get => this.Collection;
			// The cast throws InvalidCastException when the value is not an IEnumerable<Group>; a
			// null value passes through as null.
			set => this.Collection = (IEnumerable<Group>)value;
		}

		[DataMember]
		public IEnumerable<Group> Collection { get; set; }

		#endregion

		private GroupComposition _groupComposition;
		[DataMember]
		public GroupComposition GroupComposition
		{
			// On first read an unset composition is created with the default constructor, giving
			// four rows with only FullName visible. With that default UseComplexFormat returns
			// false and the simple name list is produced.
			get => LazyInitializer.EnsureInitialized(ref this._groupComposition);
			set => this._groupComposition = value;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Aspose.Words.Document ComposeDocument()
		{
			var doc = RtfUtility.CreateOutputDocument(false);

			// Null and empty collections both yield the blank output document; UseComplexFormat
			// and the loops below rely on Collection being non-null.
			if (this.Collection == null || !this.Collection.Any())
				return doc;

			var builder = new DocumentBuilder(doc);

			#region Simple format

			// Simple format writes one paragraph per group with nothing but its full name.
			if (this.UseComplexFormat() == false)
			{
				foreach (var group in this.Collection)
					builder.Writeln(group.FullName);

				return doc;
			}

			#endregion

			#region Complex format

			#region Styles

			// Get styles
			var stlHeading = doc.Styles[StyleIdentifier.Heading1];  //Group’s name
			var stlHeading2 = doc.Styles[StyleIdentifier.Heading2];  // Children headings
			var stlNormal = doc.Styles[StyleIdentifier.Normal];      // Notes
			var stlQuote = doc.Styles[StyleIdentifier.Subtitle];     // Core Statement (Paraphrase)

			// Heading
			stlHeading.Font.Bold = true;
			stlHeading.Font.Italic = false;
			// Headings take Normal's color, font and size, so the group heading differs from body
			// text by bold weight and spacing, and Heading2 by italics and spacing.
			stlHeading.Font.Color = stlNormal.Font.Color;
			stlHeading.Font.Name = stlNormal.Font.Name;
			stlHeading.Font.Size = stlNormal.Font.Size;
			// KeepWithNext keeps a heading on the same page as the paragraph that follows it.
			stlHeading.ParagraphFormat.KeepWithNext = true;
			stlHeading.ParagraphFormat.PageBreakBefore = false;
			stlHeading.ParagraphFormat.SpaceAfter = stlNormal.ParagraphFormat.LineSpacing / 2.0;
			stlHeading.ParagraphFormat.SpaceBefore = stlNormal.ParagraphFormat.LineSpacing*2.0;

			// Heading2
			stlHeading2.Font.Bold = false;
			stlHeading2.Font.Italic = true;
			stlHeading2.Font.Color = stlNormal.Font.Color;
			stlHeading2.Font.Name = stlNormal.Font.Name;
			stlHeading2.Font.Size = stlNormal.Font.Size;
			stlHeading2.ParagraphFormat.KeepWithNext = true;
			stlHeading2.ParagraphFormat.SpaceAfter = stlNormal.ParagraphFormat.LineSpacing / 2.0;
			stlHeading2.ParagraphFormat.SpaceBefore = stlNormal.ParagraphFormat.LineSpacing;

			// Core statement
			stlQuote.Font.Bold = false;
			stlQuote.Font.Size = stlNormal.Font.Size;
			stlQuote.ParagraphFormat.SpaceAfter = 0;
			stlQuote.ParagraphFormat.SpaceBefore = 0;
			#endregion

			// Prepare KnowledgeItemComposition
			KnowledgeItemComposition knowledgeItemComposition = null;
			// Created only when knowledge items are visible; the loop calls InsertKnowledgeItems
			// under the same condition, so it is never handed a null composition from here.
			if (this.GroupComposition.IsRowVisible(GroupPropertyDescriptor.KnowledgeItems))
			{
				knowledgeItemComposition = new KnowledgeItemComposition();
				knowledgeItemComposition.CoreStatementStyle = doc.Styles[StyleIdentifier.Subtitle];
				knowledgeItemComposition.ReferenceHandling = KnowledgeItemCompositionReferenceHandling.FullFormatWithFootnotes;
				knowledgeItemComposition.AsposeWordsPlaceholderEntries = new List<AsposeWordsPlaceholderEntry>();
			}

			foreach (var group in this.Collection)
			{
				// The builder's paragraph style carries over to later paragraphs, so it is set
				// again before each kind of paragraph is written.
				builder.ParagraphFormat.Style = stlHeading;
				builder.Writeln(group.FullName);

				if (this.GroupComposition.IsRowVisible(GroupPropertyDescriptor.Notes) && !string.IsNullOrEmpty(group.Notes))
				{
					builder.ParagraphFormat.Style = stlNormal;
					builder.Writeln(group.Notes);
				}

				if (this.GroupComposition.IsRowVisible(GroupPropertyDescriptor.KnowledgeItems) && group.KnowledgeItems.Any())
				{
					builder.ParagraphFormat.Style = stlHeading2;
					builder.Writeln(Resources.Entities.Group_KnowledgeItems);

					builder.ParagraphFormat.Style = stlNormal;

					// Insert Knowledge Items
					CompositionUtility.InsertKnowledgeItems(builder, group.KnowledgeItems, knowledgeItemComposition);
					// The empty paragraph separates this section from whatever follows.
					builder.Writeln();
				}
				if (this.GroupComposition.IsRowVisible(GroupPropertyDescriptor.References) && group.References.Any())
				{
					builder.ParagraphFormat.Style = stlHeading2;
					builder.Writeln(Resources.Entities.Group_References);

					builder.ParagraphFormat.Style = stlNormal;

					CompositionUtility.InsertReferences(builder, group.References, null, null, ReferenceCompositionSortOption.Custom, false);
					builder.Writeln();
				}
			}
			// Citations are formatted once for the whole document after every group is written,
			// using the citation style of the first group's project.
			if (knowledgeItemComposition != null && knowledgeItemComposition.AsposeWordsPlaceholderEntries.Any())
			{
				// Insert citations based on AsposeWordsPlaceholderEntries
				var asposePublication = new AsposeWordsPublication(this.Engine, knowledgeItemComposition.AsposeWordsPlaceholderEntries, this.Collection.First().Project.ProjectUserSettings.CitationStyle);
				asposePublication.Format();
			}

			#endregion

			return doc;
		}

		/// <summary>
		/// Picks the complex layout as soon as one visible optional section has content in any
		/// group; the FullName row is not consulted because names are written in both layouts.
		/// </summary>
		private bool UseComplexFormat()
		{
			// Use complex format if there are any notes
			if (this.GroupComposition.IsRowVisible(GroupPropertyDescriptor.Notes) && this.Collection.Any(item => !string.IsNullOrEmpty(item.Notes)))
				return true;

			// Use complex format if there are any knowledge items
			if (this.GroupComposition.IsRowVisible(GroupPropertyDescriptor.KnowledgeItems) && this.Collection.Any(item => item.KnowledgeItems.Any()))
				return true;

			// Use complex format if there are any references
			if (this.GroupComposition.IsRowVisible(GroupPropertyDescriptor.References) && this.Collection.Any(item => item.References.Any()))
				return true;

			return false;
		}
	}
}
