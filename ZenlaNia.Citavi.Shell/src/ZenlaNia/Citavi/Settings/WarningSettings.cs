/*
 * Holds a group of on/off switches, plus a list of identifier strings and a date, whose values
 * live in the base class's store under each property's name: getters read through GetValue,
 * GetValueOrCreateInstance or GetValueOrGetDefault, and setters pass the value to SetValue.
 * LoadXml walks an XML element stream and assigns each element it recognises to the matching
 * property. Reset writes a fixed set of values back, empties the identifier list and then raises
 * Reseted. Events go out only while the base class's SuspendEvents flag is false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;

namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Settings object built on a CitaviSettingsProvider, which is handed straight to the base
	/// class that owns the value store.
	/// </summary>
	public class WarningSettings : CitaviSettingsBase
	{
		public WarningSettings(CitaviSettingsProvider provider) : base(provider)
		{
		}

		#region EventHandlers

		public event EventHandler Reseted;
		/// <summary>
		/// Does nothing while SuspendEvents is set. Otherwise it raises Reseted with this instance
		/// as the sender, whatever the sender argument holds.
		/// </summary>
		protected virtual void OnReseted(object sender, EventArgs e)
		{
			if (SuspendEvents) return;
			Reseted?.Invoke(this, e);
		}

		#endregion

		#region Properties

		[DataMember, DefaultValue(false)]
		public bool AllowAnnotationsOnRemotePdfs
		{
			// The getter passes the key explicitly with nameof, so the stored key follows a rename
			// of the property.
			get { return GetValue<bool>(nameof(AllowAnnotationsOnRemotePdfs)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool AllowDuplicatePrivateCollectionItem
		{
			get { return GetValue<bool>(nameof(AllowDuplicatePrivateCollectionItem)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(false)]
		public bool AllowMultiplePdfHighlightsInsideHighlights
		{
			get { return GetValue<bool>(nameof(AllowMultiplePdfHighlightsInsideHighlights)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool AssignReferenceToNewQuotation
		{
			get { return GetValue<bool>(nameof(AssignReferenceToNewQuotation)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool AssignReferenceToNewTask
		{
			get { return GetValue<bool>(nameof(AssignReferenceToNewTask)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool DeleteNotes
		{
			get { return GetValue<bool>(nameof(DeleteNotes)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool DropBox
		{
			get { return GetValue<bool>(nameof(DropBox)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool EditBuiltInCitationStyle
		{
			get { return GetValue<bool>(nameof(EditBuiltInCitationStyle)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool EditBuiltInCitationStylePublic
		{
			get { return GetValue<bool>(nameof(EditBuiltInCitationStylePublic)); }
			set { SetValue(value); }
		}


		[DataMember, DefaultValue(true)]
		public bool ExportToMindManager
		{
			get { return GetValue<bool>(nameof(ExportToMindManager)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool FullTextSearchNotIndexed
		{
			get { return GetValue<bool>(nameof(FullTextSearchNotIndexed)); }
			set { SetValue(value); }
		}

		[DataMember]
		public List<string> IgnoreReferenceIdentifierDuplicates
		{
			// The list is created on first access rather than returned as null. The private setter
			// means callers change it in place: LoadXml appends to it and Reset clears it.
			get { return GetValueOrCreateInstance<List<string>>(nameof(IgnoreReferenceIdentifierDuplicates)); }
			private set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool LazyUpdateOfNoCategoriesOrNoKeywordsNode
		{
			get { return GetValue<bool>(nameof(LazyUpdateOfNoCategoriesOrNoKeywordsNode)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool MergeCategoriesDragDrop
		{
			get { return GetValue<bool>(nameof(MergeCategoriesDragDrop)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool MergeGroupsDragDrop
		{
			get { return GetValue<bool>(nameof(MergeGroupsDragDrop)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool MergeKeywordsDragDrop
		{
			get { return GetValue<bool>(nameof(MergeKeywordsDragDrop)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool MergeLibrariesDragDrop
		{
			get { return GetValue<bool>(nameof(MergeLibrariesDragDrop)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool MergePeriodicalsDragDrop
		{
			get { return GetValue<bool>(nameof(MergePeriodicalsDragDrop)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool MergePersonsDragDrop
		{
			get { return GetValue<bool>(nameof(MergePersonsDragDrop)); }
			set { SetValue(value); }
		}
		[DataMember, DefaultValue(true)]
		public bool MergePublishersDragDrop
		{
			get { return GetValue<bool>(nameof(MergePublishersDragDrop)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool MergeSeriesTitlesDragDrop
		{
			get { return GetValue<bool>(nameof(MergeSeriesTitlesDragDrop)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool NextLicenseExpiry
		{
			get { return GetValue<bool>(nameof(NextLicenseExpiry)); }
			set { SetValue(value); }
		}

		[DataMember]
		public DateTime NextLicenseExpiryWarning
		{
			// Reads the stored date and passes Environment.NullDate as the value to use when none
			// is stored.
			get { return GetValueOrGetDefault<DateTime>(Environment.NullDate, nameof(NextLicenseExpiryWarning)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool OpenReadOnlyProjectFile
		{
			get { return GetValue<bool>(nameof(OpenReadOnlyProjectFile)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool PreferredTextEditor
		{
			get { return GetValue<bool>(nameof(PreferredTextEditor)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool ReferenceGridForm_AllowUpdateInfo
		{
			get { return GetValue<bool>(nameof(ReferenceGridForm_AllowUpdateInfo)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool ShowReferenceTypeDialogWithMultipleReferences
		{
			get { return GetValue<bool>(nameof(ShowReferenceTypeDialogWithMultipleReferences)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool UpgradeAvailable
		{
			get { return GetValue<bool>(nameof(UpgradeAvailable)); }
			set { SetValue(value); }
		}

		[DataMember, DefaultValue(true)]
		public bool YearField
		{
			get { return GetValue<bool>(nameof(YearField)); }
			set { SetValue(value); }
		}

		#endregion

		/// <summary>
		/// Reads the settings from the reader's current position to the end of its stream. Elements
		/// are matched by name at any depth, not just as direct children. Elements with no matching
		/// case are passed over, and properties without an element keep their current values.
		/// </summary>
		internal void LoadXml(XmlReader r, Version version)
		{
			// Each ReadElementContent call leaves the reader on the node after the element, so
			// that node is examined next without another Read.
			var positioned = false;
			while (positioned || r.Read())
			{
				positioned = false;
				// End tags, text, whitespace and other non-element nodes are stepped over.
				if (r.NodeType != XmlNodeType.Element) continue;

				// The comparison uses the element's qualified name and is case-sensitive, so a
				// prefixed or differently cased name falls through to default.
				switch (r.Name)
				{
					case nameof(AllowDuplicatePrivateCollectionItem):
						// ReadElementContentAsBoolean accepts the XML Schema forms true, false, 1
						// and 0. Any other text throws, and the exception leaves LoadXml with the
						// earlier properties already assigned.
						this.AllowDuplicatePrivateCollectionItem = r.ReadElementContentAsBoolean();
						break;
					case nameof(AllowMultiplePdfHighlightsInsideHighlights):
						this.AllowMultiplePdfHighlightsInsideHighlights = r.ReadElementContentAsBoolean();
						break;
					case nameof(AssignReferenceToNewQuotation):
						this.AssignReferenceToNewQuotation = r.ReadElementContentAsBoolean();
						break;
					case nameof(AssignReferenceToNewTask):
						this.AssignReferenceToNewTask = r.ReadElementContentAsBoolean();
						break;
					case nameof(DeleteNotes):
						this.DeleteNotes = r.ReadElementContentAsBoolean();
						break;
					case nameof(DropBox):
						this.DropBox = r.ReadElementContentAsBoolean();
						break;
					case nameof(ExportToMindManager):
						this.ExportToMindManager = r.ReadElementContentAsBoolean();
						break;
					case nameof(EditBuiltInCitationStyle):
						this.EditBuiltInCitationStyle = r.ReadElementContentAsBoolean();
						break;
					case nameof(EditBuiltInCitationStylePublic):
						this.EditBuiltInCitationStylePublic = r.ReadElementContentAsBoolean();
						break;
					case nameof(IgnoreReferenceIdentifierDuplicates):
						// The subtree reader keeps ReadToFollowing inside this element. Each
						// Identifier child's text is appended, so loading twice without a Reset
						// doubles the entries, and an element with no Identifier children adds
						// nothing. When the subtree reader is disposed, the outer reader is left
						// on this element's end tag.
						using (var reader = r.ReadSubtree())
							while (reader.ReadToFollowing("Identifier"))
								this.IgnoreReferenceIdentifierDuplicates.Add(reader.ReadElementContentAsString());
						// Continue rather than break leaves positioned false, so the loop calls
						// Read and moves past the end tag instead of re-examining it.
						continue;
					case nameof(LazyUpdateOfNoCategoriesOrNoKeywordsNode):
						this.LazyUpdateOfNoCategoriesOrNoKeywordsNode = r.ReadElementContentAsBoolean();
						break;
					case nameof(MergeCategoriesDragDrop):
						this.MergeCategoriesDragDrop = r.ReadElementContentAsBoolean();
						break;
					case nameof(MergeGroupsDragDrop):
						this.MergeGroupsDragDrop = r.ReadElementContentAsBoolean();
						break;
					case nameof(MergeKeywordsDragDrop):
						this.MergeKeywordsDragDrop = r.ReadElementContentAsBoolean();
						break;
					case nameof(MergeLibrariesDragDrop):
						this.MergeLibrariesDragDrop = r.ReadElementContentAsBoolean();
						break;
					case nameof(MergePeriodicalsDragDrop):
						this.MergePeriodicalsDragDrop = r.ReadElementContentAsBoolean();
						break;
					case nameof(MergePersonsDragDrop):
						this.MergePersonsDragDrop = r.ReadElementContentAsBoolean();
						break;
					case nameof(MergePublishersDragDrop):
						this.MergePublishersDragDrop = r.ReadElementContentAsBoolean();
						break;
					case nameof(MergeSeriesTitlesDragDrop):
						this.MergeSeriesTitlesDragDrop = r.ReadElementContentAsBoolean();
						break;
					case nameof(NextLicenseExpiry):
						this.NextLicenseExpiry = r.ReadElementContentAsBoolean();
						break;
					// The element name differs from the property name, which is why a literal is
					// used here instead of nameof.
					case "NextLicenseExpiryWarningDate":
						var dateString = r.ReadElementContentAsString();
						var counter = 0;
						var year = 0;
						var month = 0;
						var day = 0;

						// Collects each run of digits regardless of the separators between them.
						// The first run becomes the year, the second the month and the third the
						// day.
						var matches = Regex.Matches(dateString, @"\d+");

						// Any count other than three, including zero for empty text, sets the
						// current local time in place of a parsed date.
						if (matches.Count != 3)
						{
							this.NextLicenseExpiryWarning = DateTime.Now;
						}
						else
						{
							foreach (Match match in matches)
							{
								// int.Parse throws OverflowException for a digit run too long for
								// an int. The DateTime constructor below throws
								// ArgumentOutOfRangeException when the three numbers do not form a
								// valid date, such as a month of 13.
								if (counter == 0) { year = int.Parse(match.Value); }
								else if (counter == 1) { month = int.Parse(match.Value); }
								else if (counter == 2) { day = int.Parse(match.Value); }

								counter++;
							}

							this.NextLicenseExpiryWarning = new DateTime(year, month, day);
						}

						// ReadElementContentAsString has already moved the reader past this
						// element, so break lets the loop set positioned.
						break;
					case nameof(OpenReadOnlyProjectFile):
						this.OpenReadOnlyProjectFile = r.ReadElementContentAsBoolean();
						break;
					case nameof(PreferredTextEditor):
						this.PreferredTextEditor = r.ReadElementContentAsBoolean();
						break;
					case nameof(ReferenceGridForm_AllowUpdateInfo):
						this.ReferenceGridForm_AllowUpdateInfo = r.ReadElementContentAsBoolean();
						break;
					case nameof(ShowReferenceTypeDialogWithMultipleReferences):
						this.ShowReferenceTypeDialogWithMultipleReferences = r.ReadElementContentAsBoolean();
						break;
					case nameof(UpgradeAvailable):
						this.UpgradeAvailable = r.ReadElementContentAsBoolean();
						break;
					case nameof(YearField):
						this.YearField = r.ReadElementContentAsBoolean();
						break;
					// Continue leaves the reader on the start tag of the unknown element. The next
					// Read therefore steps into its children, and any of them with a recognised
					// name are still loaded.
					default:
						continue;
				}
				// Reached only after a ReadElementContent call, which left the reader on the next
				// node. The next pass must inspect that node rather than Read past it.
				positioned = true;
			}
		}

		/// <summary>
		/// The values written here match each property's DefaultValue attribute, and the identifier
		/// list is emptied. NextLicenseExpiryWarning has no entry here and keeps whatever it holds.
		/// </summary>
		public void Reset()
		{
			this.AllowAnnotationsOnRemotePdfs = false;
			this.AllowDuplicatePrivateCollectionItem = true;
			this.AllowMultiplePdfHighlightsInsideHighlights = false;
			this.AssignReferenceToNewQuotation = true;
			this.AssignReferenceToNewTask = true;
			this.DeleteNotes = true;
			this.DropBox = true;
			this.ExportToMindManager = true;
			this.EditBuiltInCitationStyle = true;
			this.EditBuiltInCitationStylePublic = true;
			this.FullTextSearchNotIndexed = true;
			this.LazyUpdateOfNoCategoriesOrNoKeywordsNode = true;
			this.MergeCategoriesDragDrop = true;
			this.MergeGroupsDragDrop = true;
			this.MergeKeywordsDragDrop = true;
			this.MergeLibrariesDragDrop = true;
			this.MergePeriodicalsDragDrop = true;
			this.MergePersonsDragDrop = true;
			this.MergePublishersDragDrop = true;
			this.MergeSeriesTitlesDragDrop = true;
			this.NextLicenseExpiry = true;
			this.OpenReadOnlyProjectFile = true;
			this.PreferredTextEditor = true;
			this.ReferenceGridForm_AllowUpdateInfo = true;
			this.ShowReferenceTypeDialogWithMultipleReferences = true;
			this.YearField = true;
			this.UpgradeAvailable = true;
			this.IgnoreReferenceIdentifierDuplicates.Clear();
			// Raised after every value is written, so handlers see only the reset state. The event
			// is not raised while SuspendEvents is set.
			this.OnReseted(this, EventArgs.Empty);
		}
	}
}
