using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace ZenlaNia.Citavi
{
	public sealed partial class Reference : CitaviEntity, IProjectEntity<Reference>
	{
		#region Properties

		/// <summary>
		/// The volume of the reference in a <see cref="Reference"/>.
		/// </summary>
		public String Volume
		{
			get => _valueData.Volume;
			set
			{
				// Cleaning happens before the comparison, so input that cleans to the current
				// value raises no change. With ordinal comparison, null against null counts as
				// equal.
				value = ReferencePropertyDescriptor.Volume.Clean( value );
				if (string.CompareOrdinal(value, _valueData.Volume) == 0) return;
				String oldValue = _valueData.Volume;

				_valueData.Volume = value;
				OnPropertyChanged( ReferencePropertyDescriptor.Volume, oldValue );
			}
		}

		/// <summary>
		/// The year of the reference.
		/// </summary>
		public String Year
		{
			get => _valueData.Year;
			set
			{
				value = ReferencePropertyDescriptor.Year.Clean( value );
				if ( String.CompareOrdinal( value, _valueData.Year ) == 0 ) return;
				String oldValue = _valueData.Year;

				_valueData.Year = value;
				OnPropertyChanged( ReferencePropertyDescriptor.Year, oldValue );
				// Dirty tracking only runs when the entity is already in the Modified state. With
				// no persistence manager or no entity state, the comparison with true is false and
				// the call is skipped.
				if ( Project.PersistenceManager?.GetEntityState( this )?.HasFlag( Breeze.ContextProvider.EntityState.Modified ) == true )
				{
					TrackDateForSortingAndYearResolvedAsDirty();
				}
				// This runs after the change notification, so listeners see the new year before
				// the short title is cleared.
				UpdateShortTitle( ShortTitleDataChange.Year );
			}
		}

		/// <summary>
		/// Gets the a value that is calculated based on the reference type and the year(s) of the reference.
		/// Read only.
		/// </summary>
		public String YearResolved => YearResolvedHelper.BuildYearResolved( this, Project.Engine.Settings.General.IncludeOriginalPublicationForYearResolved, YearResolvedFilter );

		#endregion

		#region Methods

		/// <summary>
		/// Determines whether the core fields of the reference type are empty.
		/// </summary>
		/// <returns>
		/// <c>true</c> if all of the reference type's core fields are empty; otherwise, <c>false</c>.
		/// </returns>
		public bool AreCoreFieldsEmpty()
		{
			// A type without core fields counts as empty.
			foreach ( ReferenceTypeCoreField coreField in ReferenceType.CoreFields )
			{
				if ( !string.IsNullOrEmpty( ReferencePropertyDescriptor.GetPropertyDescriptor( coreField.CoreFieldId.ToString() ).GetValueAsString( this ) ) ) return false;
			}
			return true;
		}

		/// <summary>
		/// This method creates automatical the ShortTitle.
		/// </summary>
		/// <returns>The value that will be generated for the ShortTitle.</returns>
		public string BuildAutoShortTitle()
		{
			return ShortTitleHelper.BuildShortTitle( this );
		}

		/// <summary>
		/// Updates the short title based on modifications in the source data.
		/// Does not affect the short title update type.
		/// </summary>
		/// <param name="shortTitleDataChange">The source data change that affects the short title.</param>
		private void UpdateShortTitle( ShortTitleDataChange shortTitleDataChange, bool raisePropertyChanged = true, bool track = true )
		{
			// A manual short title is never cleared. Neither is any short title while an entire
			// project is being copied.
			if ( ShortTitleUpdateType == UpdateType.Manual || ( ClonePool.HasInstance && ClonePool.Instance.CopyEntireProject ) ) return;
			if ( IsShortTitleUnaffectedBy( shortTitleDataChange ) ) return;

			string oldValue = _valueData.ShortTitle;
			// Clearing the stored short title is the whole update. When raisePropertyChanged is
			// false, the field is still cleared but no notification is sent.
			_valueData.ShortTitle = null;
			if ( raisePropertyChanged ) OnPropertyChanged( ReferencePropertyDescriptor.ShortTitle, oldValue, null, null, track, track );
		}

		/// <summary>
		/// Determines whether the short title is unaffected by the specified short title data change. The short title is also unaffected
		/// when it is configured to be unchanged.
		/// </summary>
		/// <param name="shortTitleDataChange">The change made to some underlying data.</param>
		/// <returns><c>true</c> when the short title is unaffected by changes made to the data; otherwise <c>false</c>.</returns>
		private bool IsShortTitleUnaffectedBy( ShortTitleDataChange shortTitleDataChange )
		{
			switch ( shortTitleDataChange )
			{
				case ShortTitleDataChange.Editors:
					// Editors only feed the short title when the type has no authors core field or
					// no authors are entered.
					return HasCoreField( ReferenceTypeCoreFieldId.Authors ) && _authors.Any();
				case ShortTitleDataChange.Organizations:
					// && binds tighter than ||, so an organization change only matters when the
					// type has neither authors nor editors as a filled core field.
					return HasCoreField( ReferenceTypeCoreFieldId.Authors ) && _authors.Any() || HasCoreField( ReferenceTypeCoreFieldId.Editors ) && _editors.Any();
				case ShortTitleDataChange.ParentReference:
					// The parent reference only matters when the type's own year and date core
					// fields are absent or empty.
					return HasCoreField( ReferenceTypeCoreFieldId.Year ) && !string.IsNullOrEmpty( _valueData.Year ) || HasCoreField( ReferenceTypeCoreFieldId.Date ) && !string.IsNullOrEmpty( _valueData.Date );
				default:
					return false;
			}
		}

		internal void RefreshPersonRoleDisplay( ReferencePropertyDescriptor personRoleProperty )
		{
			// Null old values with tracking off make this a display refresh only, not an undoable
			// change.
			OnPropertyChanged( personRoleProperty, null, null, null, false, false );
			switch ( personRoleProperty.PropertyId )
			{
				case ReferencePropertyId.Authors:
					UpdateShortTitle( ShortTitleDataChange.Authors, track: false );
					break;
				case ReferencePropertyId.Editors:
					UpdateShortTitle( ShortTitleDataChange.Editors, track: false );
					break;
				case ReferencePropertyId.Organizations:
					UpdateShortTitle( ShortTitleDataChange.Organizations, track: false );
					break;
				default:
					// Any other role is treated as affecting the whole short title.
					UpdateShortTitle( ShortTitleDataChange.All, track: false );
					break;
			}
		}

		/// <summary>
		/// Cleans the input of the ISBN Property by removing unwanted characters.
		/// </summary>
		/// <param name="input">String to clean.</param>
		/// <returns>cleaned string.</returns>
		public static string CleanIsbnInput( string input )
		{
			input = input.Clean( IllegalCharacters.NewLines );

			// Each of these code points is replaced with an ASCII hyphen so only one separator
			// character remains. The IndexOf check skips building a new string when the character
			// is absent.
			if ( input.IndexOf( (char)150 ) != -1 ) input = input.Replace( (char)150, '-' );
			if ( input.IndexOf( (char)151 ) != -1 ) input = input.Replace( (char)151, '-' );
			if ( input.IndexOf( (char)8208 ) != -1 ) input = input.Replace( (char)8208, '-' );
			if ( input.IndexOf( (char)8209 ) != -1 ) input = input.Replace( (char)8209, '-' );
			if ( input.IndexOf( (char)8210 ) != -1 ) input = input.Replace( (char)8210, '-' );
			if ( input.IndexOf( (char)8211 ) != -1 ) input = input.Replace( (char)8211, '-' );
			if ( input.IndexOf( (char)8212 ) != -1 ) input = input.Replace( (char)8212, '-' );
			if ( input.IndexOf( (char)8213 ) != -1 ) input = input.Replace( (char)8213, '-' );

			return input;
		}

		[Obsolete]
		public bool CompleteTitleData(ReferenceIdentifierSupport referenceIdentifierSupport = null, bool overrideData = true, bool downloadCover = true, params ReferencePropertyId[] omit )
			=> AsyncHelper.RunSync( ( ) => CompleteTitleDataAsync( referenceIdentifierSupport, overrideData, downloadCover, omitData: omit ) );

		/// <summary>
		/// Downloads information data for a reference based on its ISBN, DOI, ArXiv, PubMedId or PmcId and merges this data with the reference in Citavi.
		/// </summary>
		/// <param name="referenceIdentifierSupport">The support service used for identification.</param>
		/// <param name="overrideData">If true will override any existing data in the reference with data from the downloaded reference.</param>
		/// <param name="downloadCover">if true the cover will be downloaded if the reference has an ISBN.</param>
		/// <param name="omitData">The properties to leave unchanged in the reference.</param>
		/// <returns>true if data has been downloaded; otherwise, false.</returns>
		public async Task<bool> CompleteTitleDataAsync(ReferenceIdentifierSupport referenceIdentifierSupport = null, bool overrideData = true, bool downloadCover = true, CancellationToken cancellationToken = default, params ReferencePropertyId[] omitData)
		{
			try
			{
				if (referenceIdentifierSupport == null)
					referenceIdentifierSupport = new ReferenceIdentifierSupport( Project );

				Reference reference = null;
				var transformerManager = Project.Engine.TransformerManager;

				// Lookups are tried in the order ISBN, DOI, PubMedId, PmcId, arXiv, and the first
				// one that finds a reference wins.
				if ( !string.IsNullOrEmpty( (string)Isbn ) )
				{
					var referenceIdentifier = new ReferenceIdentifier( (string)Isbn, ReferenceIdentifierType.Isbn );
					reference = await referenceIdentifierSupport.FindReferenceAsync( transformerManager, Project, referenceIdentifier, cancellationToken );
				}

				if ( reference == null && !string.IsNullOrEmpty( Doi ) )
				{
					var referenceIdentifier = new ReferenceIdentifier( Doi, ReferenceIdentifierType.Doi );
					reference = await referenceIdentifierSupport.FindReferenceAsync( transformerManager, Project, referenceIdentifier, cancellationToken );
				}

				if ( reference == null && !string.IsNullOrEmpty( PubMedId ) )
				{
					var referenceIdentifier = new ReferenceIdentifier( PubMedId, ReferenceIdentifierType.PubMedId );
					reference = await referenceIdentifierSupport.FindReferenceAsync( transformerManager, Project, referenceIdentifier, cancellationToken );
				}

				if ( reference == null && !string.IsNullOrEmpty( PmcId ) )
				{
					var referenceIdentifier = new ReferenceIdentifier( PmcId, ReferenceIdentifierType.PmcId );
					reference = await referenceIdentifierSupport.FindReferenceAsync( transformerManager, Project, referenceIdentifier, cancellationToken );
				}

				if ( reference == null && !string.IsNullOrEmpty( ArxivId ) )
				{
					var referenceIdentifier = new ReferenceIdentifier( ArxivId, ReferenceIdentifierType.Arxiv );
					reference = await referenceIdentifierSupport.FindReferenceAsync( transformerManager, Project, referenceIdentifier, cancellationToken );
				}

				if ( reference == null ) return false;

				// Keys are generated after the merge because the merged fields can change what the
				// key assistants produce.
				MergeReference( reference, overrideData, omitData );

				// Update the BibTeX key and Citation Key if necessary
				if ( Project != null )
				{
					if ( Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled || Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled )
					{
						if ( Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled )
						{
							BibTeXKey = Project.BibTeXKeyAssistant.GenerateKey( this, false );
						}

						if ( Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled )
						{
							CitationKey = Project.CitationKeyAssistant.GenerateKey( this );
						}
					}
				}

				//Download Cover
				if ( downloadCover && !string.IsNullOrEmpty( (string)Isbn ) )
				{
					var coverLookup = new CoverLookup();
					// The cover lookup runs synchronously inside the async method and only when an
					// ISBN is present after the merge.
					var bitmap = coverLookup.Run( Isbn );
					if ( bitmap != null ) SetCoverFromBitmap( bitmap );
				}

				return true;
			}
			catch ( Exception e )
			{
				// Every exception, including cancellation of the token, ends here and yields
				// false. This also happens after a successful merge if key generation or the cover
				// download throws.
				e.TrackException();
				return false;
			}
		}

		/// <summary>
		/// Compares two Reference objects by their short titles.
		/// </summary>
		/// <param name="x">The first Reference.</param>
		/// <param name="y">The second Reference.</param>
		/// <returns>> A signed integer that indicates the relative order of the two compared Reference objects.<para /><para />
		/// Return Values:<para />
		/// 0: equal.<para />
		/// greater than 0: the first Reference is greater than the second Reference.<para />
		/// less than 0: the first Reference is less than the second Reference.<para /></returns>
		public static int Compare( Reference x, Reference y )
		{
			int result = 0;
			// Descriptors are applied in order, and the first nonzero result decides. Descriptors
			// that are not reference properties are ignored, and if all are equal the result is 0.
			foreach ( var propertyDescriptor in ReferenceComparer.ShortTitleAscending.GetSortDescriptors() )
			{
				int sortDirection = propertyDescriptor.SortDirection == ListSortDirection.Ascending ? 1 : -1;

				if ( propertyDescriptor.PropertyDescriptor is ReferencePropertyDescriptor property )
				{
					result = property.Compare( x, y ) * sortDirection;
					if ( result != 0 ) break;
				}
			}
			return result;
		}

		public int CompareTo( Reference other ) => Compare( this, other );

		/// <summary>
		/// Duplicates the Reference including its links to KnowledgeItems but <b>not its links to Documents, Attachments and Categories</b>.
		/// </summary>
		/// <returns>A copy of the Reference.</returns>
		public Reference Duplicate()
		{
			var cloneOptions = new CitaviEntityCloneOptions
			{
				MatchById = false,
				ResolveEntityLinks = true
			};
			// Resetting the pool first keeps state from an earlier clone from being reused for
			// this one.
			ClonePool.Reset();
			var clone = this.Clone( Project, cloneOptions );

			// The duplicate points to the same parent as the original rather than to a cloned
			// parent.
			if ( clone.ParentReference != null ) clone.ParentReference = ParentReference;
			// An empty title becomes just the duplicate label. Otherwise the label and a space are
			// prefixed.
			clone._valueData.Title = string.IsNullOrEmpty( clone._valueData.Title ) ? Strings.Duplicate : Strings.Duplicate + " " + clone._valueData.Title;
			clone._valueData.TitleTagged = string.IsNullOrEmpty( clone._valueData.TitleTagged ) ? Strings.Duplicate : Strings.Duplicate + " " + clone._valueData.TitleTagged;
			// Clearing the short title and forcing automatic updates lets the short title follow
			// the new title instead of copying the original's.
			clone._valueData.ShortTitle = null;
			clone.ShortTitleUpdateType = UpdateType.Automatic;
			return clone;
		}

		public void GenerateBibTeXKey( bool validateCoreFields = false )
		{
			// Throws when the feature is off. When validateCoreFields is set and the key cannot be
			// generated, it returns silently and leaves the key unchanged.
			if ( !Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled ) throw new InvalidOperationException( "Cannot generate the BibTeX key because Project.Engine.Settings.BibTeXCitationKey.IsTeXEnabled is false" );
			if ( validateCoreFields && !Project.BibTeXKeyAssistant.CanGenerateKey( this ) ) return;

			SetBibTeXKey( Project.BibTeXKeyAssistant.GenerateKey( this, validateCoreFields ) );
		}

		public void GenerateCitationKey( bool validateCoreFields = false )
		{
			// Same rules as the BibTeX key: throws when disabled and returns silently when
			// validation fails.
			if ( !Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled ) throw new InvalidOperationException( "Cannot generate the citation key because Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled is false" );
			if ( validateCoreFields && !Project.CitationKeyAssistant.CanGenerateKey( this ) ) return;

			SetCitationKey( Project.CitationKeyAssistant.GenerateKey( this ) );
		}

		/// <summary>
		/// Returns character identifier for specified numeric value.<para/>
		/// i.e. 0 = a, 1 = b, ... 25 = z, 26 =  aa, ...
		/// </summary>
		/// <param name="index">The numeric value.</param>
		/// <returns></returns>
		internal static string GetCharIdentifier( int index )
		{
			if ( index <= 25 )
			{
				return ( (char)( 97 + index ) ).ToString();
			}
			else
			{
				// Beyond 25 the index maps to two letters, the first counting whole blocks of 26
				// and the second the remainder. For example, 26 gives "aa", 27 gives "ab", 51
				// gives "az", 52 gives "ba" and 701 gives "zz".
				var firstLetter = ( (char)( 97 + ( Math.Floor( Convert.ToDecimal( index ) / 26 ) ) - 1 ) ).ToString();
				var secondLetter = ( (char)( 97 + index % 26 ) ).ToString();
				return firstLetter + secondLetter;
			}
		}

		/// <summary>
		/// Gets the distinct collection of all entity links for the reference including its locations, quotations and tasks.
		/// </summary>
		/// <returns>A distinct collection of all entity links for the reference including its locations, quotations and tasks.</returns>
		public override IEnumerable<EntityLink> GetEntityLinksDeep() => EntityLinks.Concat( Locations.SelectMany( location => location.GetEntityLinksDeep() ) )
																				   .Concat( Quotations.SelectMany( quotation => quotation.GetEntityLinksDeep() ) )
																				   .Concat( Tasks.SelectMany( task => task.GetEntityLinksDeep() ) )
																				   .Distinct();

		/// <summary>
		/// Gets the known source of the bibliographic information value english from the localized known source of bibliographic information value.
		/// </summary>
		/// <param name="nameLocalized">The localized known source of bibliographic information value.</param>
		/// <returns>The known source of the bibliographic information value english from the localized known source of bibliographic information value.</returns>
		public static string GetKnownSourceOfBibliographicInformationValueFromNameLocalized(string nameLocalized)
		{
			if (string.IsNullOrEmpty(nameLocalized)) return nameLocalized;
			var currentUiCulture = Thread.CurrentThread.CurrentUICulture;
			// The current UI culture is tried first. Other installed cultures are tried only when
			// it has no match, and matching ignores case.
			foreach ( SourceOfBibliographicInformationPreset knownSourceOfBibliographicInformationValue in Enum.GetValues(typeof(SourceOfBibliographicInformationPreset)))
			{
				var enumName = knownSourceOfBibliographicInformationValue.GetEnumName(currentUiCulture);
				if (string.IsNullOrEmpty(enumName)) continue;
				if (nameLocalized.Equals(enumName, StringComparison.OrdinalIgnoreCase)) return knownSourceOfBibliographicInformationValue.ToString();
			}
			foreach ( var installedUiCulture in CitaviEngine.InstalledUICultures )
			{
				if( installedUiCulture == currentUiCulture ) continue;
				foreach ( SourceOfBibliographicInformationPreset knownSourceOfBibliographicInformationValue in Enum.GetValues(typeof(SourceOfBibliographicInformationPreset)))
				{
					var enumName = knownSourceOfBibliographicInformationValue.GetEnumName(installedUiCulture);
					if (string.IsNullOrEmpty(enumName)) continue;
					if (nameLocalized.Equals(enumName, StringComparison.OrdinalIgnoreCase)) return knownSourceOfBibliographicInformationValue.ToString();
				}
			}
			// Unmatched input is returned unchanged, so free-text sources pass through.
			return nameLocalized;
		}

		/// <summary>
		/// Gets the localized known source of bibliographic information value name from the known source of the bibliographic information value.
		/// </summary>
		/// <param name="knownSourceOfBibliographicInformationValue">The known source of the bibliographic information value.</param>
		/// <returns>The localized known source of bibliographic information value name from the known source of the bibliographic information value.</returns>
		public static string GetNameLocalizedFromKnownSourceOfBibliographicInformationValue(string knownSourceOfBibliographicInformationValue)
		{
			// TryParse alone also accepts numeric strings. The string form of IsDefined accepts
			// only an exact defined name, so "3" is rejected and returned unchanged.
			if (!Enum.TryParse(knownSourceOfBibliographicInformationValue, out SourceOfBibliographicInformationPreset value)) return knownSourceOfBibliographicInformationValue;
			if (!Enum.IsDefined(typeof(SourceOfBibliographicInformationPreset), knownSourceOfBibliographicInformationValue)) return knownSourceOfBibliographicInformationValue;

			var enumValueName = $"{nameof(SourceOfBibliographicInformationPreset)}_{value}";
			// ResourceManager.GetString returns null when the resource key is missing.
			return ZenlaNia.Resources.Enums.ResourceManager.GetString(enumValueName);
		}

		/// <summary>
		/// Get all persons collected by person role.
		/// </summary>
		/// <returns>IEnumerable of Person</returns>
		public IEnumerable<Person> GetPersons() => Authors.Concat( Collaborators )
														  .Concat( Editors )
														  .Concat( Organizations )
														  .Concat( OthersInvolved )
														  .Concat( Translators )
														  .Distinct();

		/// <summary>
		/// Get <see cref="Reference"/> personal details by <see cref="PersonRole"/> value.
		/// </summary>
		/// <param name="personRole">
		/// Which <see cref="Reference"/> values you want to get by role.
		/// </param>
		/// <returns></returns>
		public ParentedKeyedCitaviEntityCollection<Person, Reference> GetPersons( PersonRole personRole )
		{
			switch ( personRole )
			{
				case PersonRole.Author:
					return Authors;
				case PersonRole.Collaborator:
					return Collaborators;
				case PersonRole.Editor:
					return Editors;
				case PersonRole.Organization:
					return Organizations;
				case PersonRole.OthersInvolved:
					return OthersInvolved;
				case PersonRole.Translator:
					return Translators;
				default:
					// An unhandled role is reported to telemetry and yields null, so callers must
					// check for null.
					Telemetry.TrackTrace( "PersonRole not handled", SeverityLevel.Warning, ( "PersonRole", personRole ) );
					return null;
			}
		}

		public object GetValue( ReferencePropertyId propertyId )
		{
			return ReferencePropertyDescriptor.GetPropertyDescriptor( propertyId ).GetValue( this );
		}

		/// <summary>
		/// Determines whether the reference type has the specified core field.
		/// </summary>
		/// <param name="coreFieldId">The core field identifier.</param>
		/// <returns>
		/// <c>true</c> if the reference type has the specified core field; otherwise, <c>false</c>.
		/// </returns>
		public bool HasCoreField( ReferenceTypeCoreFieldId coreFieldId )
		{
			return _referenceType.CoreFields.Contains( coreFieldId );
		}

		/// <summary>
		/// Determines whether the reference has formats for the specified property.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <returns>
		/// Is true when the reference has formats for the specified property; otherwise, false.
		/// </returns>
		public bool HasFormatsForProperty(ReferencePropertyDescriptor property)
		{
			switch ( property.PropertyId )
			{
				case ReferencePropertyId.Abstract:
				case ReferencePropertyId.AbstractRtf:
					// Both the plain and the RTF or tagged property ids are answered from the
					// formatted storage.
					return _abstract._valueData.TextRtf.HasRtfContent();
				case ReferencePropertyId.Evaluation:
				case ReferencePropertyId.EvaluationRtf:
					return _evaluation._valueData.TextRtf.HasRtfContent();
				case ReferencePropertyId.Subtitle:
				case ReferencePropertyId.SubtitleTagged:
					return _valueData.SubtitleTagged.HasTags();
				case ReferencePropertyId.TableOfContents:
				case ReferencePropertyId.TableOfContentsRtf:
					return _tableOfContents._valueData.TextRtf.HasRtfContent();
				case ReferencePropertyId.Title:
				case ReferencePropertyId.TitleTagged:
					return _valueData.TitleTagged.HasTags();
				case ReferencePropertyId.TitleSupplement:
				case ReferencePropertyId.TitleSupplementTagged:
					return _valueData.TitleSupplementTagged.HasTags();
			}
			return false;
		}

		public bool IsValueTagged(ReferencePropertyDescriptor property)
		{
			switch ( property.PropertyId )
			{
				case ReferencePropertyId.SubtitleTagged:
					return !string.IsNullOrEmpty( _valueData.SubtitleTagged );
				// Title is answered from TitleTagged, while Subtitle and TitleSupplement only
				// match on their tagged ids.
				case ReferencePropertyId.Title:
				case ReferencePropertyId.TitleTagged:
					return !string.IsNullOrEmpty( _valueData.TitleTagged );
				case ReferencePropertyId.TitleSupplementTagged:
					return !string.IsNullOrEmpty( _valueData.TitleSupplementTagged );
			}
			return false;
		}

		public void MergeReference( Reference reference, bool overrideData, List<ReferencePropertyId> omitData )
		{
			MergeReference( reference, overrideData, omitData.ToArray() );
		}
		#endregion

	}
}
