/*
 * A template use case links one reference type, optionally paired with a parent reference type, to
 * its list of citation templates within a rule set. Its key, built from the two type ids,
 * identifies it in the rule set's keyed collection and is the value that inheritance links store.
 * Setters that change saved state mark the citation style dirty; changing the inheritance source
 * also strips the use case back to an empty fallback template. Save writes a use case to XML and
 * the XML constructor rebuilds it, converting ids from older schemas. A read-only collection
 * offers lookup by key or by reference types over an internal keyed collection that creates use
 * cases from id text.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
	#region TemplateUseCase

	[Serializable]
	public class TemplateUseCase : IComparable, IXmlSaveable
	{
		#region Methods

		/// <summary>
		/// The comparison is culture-sensitive and uses the cached localized names; a null argument
		/// throws when its name is read.
		/// </summary>
		public int CompareTo( TemplateUseCase useCase )
		{
			return string.Compare( NameLocalized, useCase.NameLocalized );
		}

		/// <summary>
		/// Only conditional templates are compared, so the fallback never counts as a match.
		/// </summary>
		public bool ConditionalTemplateExists( List<TemplateCondition> conditions )
		{
			foreach( var template in _templates )
			{
				var conditionalTemplate = template as ConditionalTemplate;
				if( conditionalTemplate == null )
					continue;

				if( CollectionUtility.ContentEquals( conditionalTemplate.Conditions, conditions ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// A reference type with no allowed parents gets a single-type name: Standard and Unknown
		/// use fixed editor strings, and other types use their name as a child. Otherwise the
		/// combined name is looked up from both id names, in the given culture or the current one
		/// when culture is null.
		/// </summary>
		public string GetNameLocalized( CultureInfo culture = null )
		{
			//If no allowed parents are found, the combined localization is not needed.
			if( !ReferenceType.GetAllowedParents().Any() )
			{
				if( ReferenceType.ReferenceTypeId == ReferenceTypeId.Standard )
					return StyleEditor.TemplateUseCase_ReferenceType_Standard;

				if( ReferenceType.ReferenceTypeId == ReferenceTypeId.Unknown )
					return StyleEditor.TemplateUseCase_ReferenceType_Unknown;

				if( culture == null )
					return ReferenceType.NameLocalizedAsChild;

				return ReferenceType.GetNameLocalizedAsChild( culture );
			}

			if( culture == null )
				return ResourceHelper.GetTemplateUseCaseNameLocalized( _referenceTypeId.ToString(), _parentReferenceTypeId.ToString() );

			return ResourceHelper.GetTemplateUseCaseNameLocalized( _referenceTypeId.ToString(), _parentReferenceTypeId.ToString(), culture );
		}

		/// <summary>
		/// Clearing the cache makes the next NameLocalized read rebuild the name.
		/// </summary>
		internal void RefreshLookupProject()
		{
			_nameLocalized = null;
		}

		void IXmlSaveable.Save( XmlWriterSafe w )
		{ Save( w ); }

		/// <summary>
		/// The element names written here are the ones the XML constructor switches on, and each
		/// template saves itself inside Templates.
		/// </summary>
		private void Save( XmlWriterSafe w )
		{
			w.WriteStartElement( "TemplateUseCase" );

			w.WriteElementString( "EditState", EditState.ToString() );
			w.WriteElementString( "InheritFrom", _inheritFromKey );
			w.WriteElementString( "ParentReferenceTypeId", _parentReferenceTypeId.ToString() );
			w.WriteElementString( "ReferenceTypeId", _referenceTypeId.ToString() );
			// The lowercase text matches the xs:boolean form that ReadElementContentAsBoolean
			// accepts when loading.
			w.WriteElementString( "ShowInGui", _showInGui.ToString().ToLowerInvariant() );

			w.WriteStartElement( "Templates" );
			foreach( var template in Templates )
				( (IXmlSaveable)template ).Save( w );
			w.WriteEndElement(); //Templates

			w.WriteEndElement(); //TemplateUseCase
		}

		internal void SetRuleSet( RuleSet value )
		{ _ruleSet = value; }

		/// <summary>
		/// Both names use the "en" culture, so the text, a use case name and a rule set name joined
		/// by " - ", does not depend on the UI culture.
		/// </summary>
		public override string ToString()
		{
			var culture = CultureInfo.GetCultureInfo( "en" );
			return string.Format( "{0} - {1}", GetNameLocalized( culture ), RuleSet.GetNameLocalized( culture ) );
		}

		/// <summary>
		/// Any object that is not a use case, including null, compares as equal (0).
		/// </summary>
		int IComparable.CompareTo( object obj )
		{
			if( obj is TemplateUseCase )
				return CompareTo( (TemplateUseCase)obj );

			return 0;
		}

		#endregion //Methods

		#region Properties

		[NonSerialized]
		string _nameLocalized;

		/// <summary>
		/// Each call returns a new list, so changing it does not affect the templates.
		/// </summary>
		public List<ConditionalTemplate> ConditionalTemplates
		{ get { return _templates.OfType<ConditionalTemplate>().ToList(); } }

		public CitationStyle CitationStyle
		{ get { return RuleSet.CitationStyle; } }

		public TemplateUseCaseEditState EditState
		{
			get { return _editState; }
			set
			{
				if( value == _editState )
					return;

				_editState = value;
				CitationStyle.SetDirty( true );
			}
		}

		/// <summary>
		/// None and any value not listed here both give the None icon.
		/// </summary>
		public Bitmap EditStateIcon
		{
			get
			{
				switch( EditState )
				{
					case TemplateUseCaseEditState.None:
					default: return Properties.Resources.EditStateNone;
					case TemplateUseCaseEditState.NotNeeded: return Properties.Resources.EditStateNotNeeded;
					case TemplateUseCaseEditState.UnderConstruction: return Properties.Resources.EditStateUnderConstruction;
					case TemplateUseCaseEditState.NeedsReview: return Properties.Resources.EditStateNeedsReview;
					case TemplateUseCaseEditState.Completed: return Properties.Resources.EditStateCompleted;
				}
			}
		}

		/// <summary>
		/// First() throws if no fallback template is present.
		/// </summary>
		public FallbackTemplate FallbackTemplate
		{ get { return _templates.OfType<FallbackTemplate>().First(); } }

		public TemplateUseCase InheritFrom
		{
			get
			{
				if( string.IsNullOrEmpty( _inheritFromKey ) )
					return null;

				// This uses the string indexer, so a key that matches no use case yields null
				// rather than throwing.
				return RuleSet.TemplateUseCases[_inheritFromKey];
			}
			set
			{
				var remoteKey = string.Empty;
				if( value != null )
				{
					// The setter rejects self-inheritance and walks the chain of the proposed
					// source; if that chain reaches this use case, the link would form a loop.
					// Example: if B inherits from A, then setting A.InheritFrom = B throws.
					if( value == this )
						throw new InvalidOperationException( "This relationship would cause a circular reference." );
					if( value.InheritFrom != null )
					{
						var parent = value;
						while( parent.InheritFrom != null )
						{
							parent = parent.InheritFrom;
							if( parent == this )
								throw new InvalidOperationException( "This relationship would cause a circular reference." );
						}
					}
					remoteKey = value.Key;
				}

				// Only a real change of key resets the content: every template after index 0 is
				// removed, and the fallback at index 0 loses its component parts. Setting null
				// stores an empty key.
				if( string.CompareOrdinal( _inheritFromKey, remoteKey ) != 0 )
				{
					_inheritFromKey = remoteKey;

					//Remove any custom templates
					while( Templates.Count > 1 )
					{
						Templates.RemoveAt( 1 );
					}

					//Remove any component parts in the fallback template
					Templates[0].ComponentParts.Clear();

					CitationStyle.SetDirty( true );
				}
			}
		}

		/// <summary>
		/// The key is the reference id name, followed by the parent id name when a parent exists;
		/// for example, Unknown under Unknown gives "UnknownUnknown".
		/// </summary>
		public string Key
		{ get { return _parentReferenceTypeId != ReferenceTypeId.None ? _referenceTypeId.ToString() + _parentReferenceTypeId.ToString() : _referenceTypeId.ToString(); } }

		/// <summary>
		/// An empty or null cache counts as unset, so the name is rebuilt until a non-empty one is
		/// found.
		/// </summary>
		public string NameLocalized
		{
			get
			{
				if( string.IsNullOrEmpty( _nameLocalized ) )
					_nameLocalized = GetNameLocalized();
				return _nameLocalized;
			}
		}

		/// <summary>
		/// When _parentReferenceTypeId is None, no parent exists and the result is null.
		/// </summary>
		public ReferenceType ParentReferenceType
		{ get { return _parentReferenceTypeId == ReferenceTypeId.None ? null : ReferenceType.GetReferenceType( _parentReferenceTypeId ); } }

		public ReferenceType ReferenceType
		{ get { return ReferenceType.GetReferenceType( _referenceTypeId ); } }
		public RuleSet RuleSet
		{ get { return _ruleSet; } }

		public bool ShowInGui
		{
			get { return _showInGui; }
			set
			{
				if( value == _showInGui )
					return;

				_showInGui = value;
				CitationStyle.SetDirty( true );
			}
		}

		public TemplateCollection Templates
		{ get { return _templates; } }

		TemplateUseCaseEditState _editState;

		string _inheritFromKey;
		RuleSet _ruleSet;

		ReferenceTypeId _parentReferenceTypeId;
		ReferenceTypeId _referenceTypeId;

		bool _showInGui;
		TemplateCollection _templates;
		#endregion //Properties

		#region Constructors
		/// <summary>
		/// A parent id of None is allowed and means no parent, but the reference id must be a real
		/// type.
		/// </summary>
		internal TemplateUseCase( RuleSet ruleSet, ReferenceTypeId referenceTypeId, ReferenceTypeId parentReferenceTypeId )
		{
			if( ruleSet == null )
				throw new ArgumentNullException( "RuleSet must not be null." );

			if( referenceTypeId == ReferenceTypeId.None )
				throw new ArgumentException( "ReferenceTypeId must not be None." );

			_editState = TemplateUseCaseEditState.None;
			_inheritFromKey = string.Empty;

			_ruleSet = ruleSet;
			_referenceTypeId = referenceTypeId;
			_parentReferenceTypeId = parentReferenceTypeId;

			_templates = new TemplateCollection( this );
		}

		/// <summary>
		/// The constructor reads elements until the reader ends, filling fields by element name.
		/// Fields missing from the XML keep their defaults; for example, _inheritFromKey stays
		/// null, which InheritFrom treats the same as empty.
		/// </summary>
		internal TemplateUseCase( RuleSet ruleSet, XmlReader r, Version savedSchemaVersion )
		{
			if( ruleSet == null )
				throw new ArgumentNullException( "RuleSet must not be null." );

			_ruleSet = ruleSet;

			_templates = new TemplateCollection( this );

			while( r.Read() )
			{
				if( r.NodeType != XmlNodeType.Element )
					continue;

				switch( r.Name )
				{
					case "EditState":
						_editState = r.ReadEnum<TemplateUseCaseEditState>();
						break;

					case "InheritFrom":
						_inheritFromKey = r.ReadElementContentAsString();
						if( !string.IsNullOrEmpty( _inheritFromKey ) )
						{
							#region if( savedSchemaVersion < 2.9 )
							// For schemas before 2.9, a key longer than 36 characters is split at
							// character 36 and each half is converted, which gives a reference id
							// name followed by a parent id name. A shorter key that contains a
							// hyphen is converted whole, and any other key is kept as it is.
							if( savedSchemaVersion < new Version( 2, 9, 0, 0 ) )
							{
								if( _inheritFromKey.Length > 36 )
									_inheritFromKey = ReferenceType.ConvertLegacyReferenceTypeId( _inheritFromKey.Substring( 0, 36 ) ).ReferenceTypeId.ToString() +
													  ReferenceType.ConvertLegacyReferenceTypeId( _inheritFromKey.Substring( 36 ) ).ReferenceTypeId.ToString();
								else if( _inheritFromKey.IndexOf( "-" ) != -1 )
									_inheritFromKey = ReferenceType.ConvertLegacyReferenceTypeId( _inheritFromKey ).ReferenceTypeId.ToString();
							}
							#endregion
						}
						break;

					case "ParentReferenceTypeId":
						#region if( savedSchemaVersion < 2.9 )

						// On this older-schema path, legacy text is converted, and empty or
						// unconvertible text gives None.
						if( savedSchemaVersion.Major < 3 && savedSchemaVersion.Minor < 9 )
						{
							var text = r.ReadElementContentAsString();
							if( string.IsNullOrEmpty( text ) )
								_parentReferenceTypeId = ReferenceTypeId.None;
							else
							{
								var legacy = ReferenceType.ConvertLegacyReferenceTypeId( text );
								if( legacy == null )
									_parentReferenceTypeId = ReferenceTypeId.None;
								else
									_parentReferenceTypeId = legacy.ReferenceTypeId;
							}
						}
						else
							_parentReferenceTypeId = r.ReadEnum<ReferenceTypeId>();
						#endregion
						break;

					// This alternative element name sets the same field and is read directly as an
					// enum.
					case "ParentReferenceTypeKind":
						_parentReferenceTypeId = r.ReadEnum<ReferenceTypeId>();
						break;

					case "ReferenceTypeId":
						#region if( savedSchemaVersion < 2.9 )

						// Legacy text that cannot be converted gives None through the
						// null-conditional and null-coalescing operators.
						if( savedSchemaVersion.Major < 3 && savedSchemaVersion.Minor < 9 )
							_referenceTypeId = ReferenceType.ConvertLegacyReferenceTypeId( r.ReadElementContentAsString() )?.ReferenceTypeId ?? ReferenceTypeId.None;
						else
							_referenceTypeId = r.ReadEnum<ReferenceTypeId>();

						#endregion
						break;

					case "ReferenceTypeKind":
						_referenceTypeId = r.ReadEnum<ReferenceTypeId>();
						break;

					case "ShowInGui":
						_showInGui = r.ReadElementContentAsBoolean();
						break;

					case "Templates":
						using( var sr = r.ReadSubtree() )
						{
							// Guards and dirty marking are off while saved templates are added, so
							// the fallback can take index 0 and loading does not flag the style as
							// changed.
							Templates.Initializing = true;
							while( sr.ReadToFollowing( "Template" ) )
							{
								// The first attribute of each Template element chooses its kind;
								// elements with any other value are skipped.
								r.MoveToFirstAttribute();

								switch( r.ReadContentAsString() )
								{
									case "Fallback":
										// MoveToElement returns the reader from the attribute to
										// the element so that ReadSubtree covers the whole
										// template.
										r.MoveToElement();
										using( var sr2 = sr.ReadSubtree() )
											Templates.Add( new FallbackTemplate( this, sr2, savedSchemaVersion ) );
										break;

									case "BuiltInCondition":
									case "Conditional":
										r.MoveToElement();
										// A conditional template that fails to load is reported to
										// telemetry and left out, so the rest still loads; a
										// failing fallback template is not caught.
										try
										{
											using( var sr2 = sr.ReadSubtree() )
												Templates.Add( new ConditionalTemplate( this, sr2, savedSchemaVersion ) );
										}
										catch( Exception ex )
										{ Telemetry.TrackException( ex ); }
										break;

									case "Custom":
										r.MoveToElement();
										try
										{
											using( var sr2 = sr.ReadSubtree() )
												Templates.Add( new ConditionalTemplate( this, sr2, savedSchemaVersion ) );
										}
										catch( Exception ex )
										{ Telemetry.TrackException( ex ); }
										break;
								}
							}
							Templates.Initializing = false;
						}
						break;
				}
			}
		}
		#endregion //Constructors
	}
	#endregion //TemplateUseCase

	#region TemplateUseCaseCollection

	[Serializable]
	public class TemplateUseCaseCollection : ReadOnlyCollection<TemplateUseCase>
	{
		#region Properties

		/// <summary>
		/// The wrapped list is cast back to the keyed internal collection the constructor passed
		/// in, which gives internal code Add and the rule set.
		/// </summary>
		internal TemplateUseCaseCollectionInternal Items
		{ get { return (TemplateUseCaseCollectionInternal)base.Items; } }

		public RuleSet RuleSet
		{ get { return Items.RuleSet; } }

		//CompoundKey = ReferenceTypeKey.ToString() + ParentReferenceTypeKey.ToString()
		public TemplateUseCase this[string key]
		{
			// The lookup scans all use cases with ordinal comparison. On a miss, the key
			// "UnknownUnknown" falls back to the use case for Unknown alone, and any other key
			// returns null; a null key throws at Equals after the scan.
			get
			{
				foreach( var templateUseCase in this )
					if( string.CompareOrdinal( templateUseCase.Key, key ) == 0 )
						return templateUseCase;

				#region if( string.Equals( key, "UnknownUnknown", StringComparison.Ordinal ) )
				//Needed for {ReferenceType=Unknown,ParentReferenceType=Unknown}
				if( key.Equals( "UnknownUnknown", StringComparison.Ordinal ) )
					return this[Citavi.ReferenceType.Unknown];
				#endregion

				return null;
			}
		}

		public TemplateUseCase this[ReferenceType referenceType]
		{
			get
			{
				if( referenceType == null )
					throw new ArgumentNullException( "referenceType" );
				return this[referenceType.ReferenceTypeId.ToString()];
			}
		}

		/// <summary>
		/// A null parent selects the use case with no parent, the same as the single-type indexer.
		/// </summary>
		public TemplateUseCase this[ReferenceType referenceType, ReferenceType parentReferenceType]
		{
			get
			{
				if( referenceType == null )
					throw new ArgumentNullException( "referenceType" );
				if( parentReferenceType == null )
					return this[referenceType.ReferenceTypeId.ToString()];
				else
					return this[referenceType.ReferenceTypeId.ToString() + parentReferenceType.ReferenceTypeId.ToString()];
			}
		}

		#endregion //Properties

		#region Constructors
		internal TemplateUseCaseCollection( RuleSet ruleSet )
			: base( new TemplateUseCaseCollectionInternal( ruleSet ) )
		{ }
		#endregion //Constructors

	}
	#endregion

	#region TemplateUseCaseCollectionInternal

	[Serializable]
	internal class TemplateUseCaseCollectionInternal : KeyedCollection<string, TemplateUseCase>
	{
		#region Methods

		/// <summary>
		/// Both ids are parsed by enum name, and Enum.Parse throws for text it does not recognise.
		/// A null or empty parent text means no parent.
		/// </summary>
		public TemplateUseCase Add( string referenceTypeIdText, string parentReferenceTypeIdText )
		{
			if( referenceTypeIdText == null )
				throw new ArgumentNullException( "referenceTypeIdText" );

			var referenceTypeId = (ReferenceTypeId)Enum.Parse( typeof( ReferenceTypeId ), referenceTypeIdText );
			var parentReferenceTypeId = ReferenceTypeId.None;

			if( !string.IsNullOrEmpty( parentReferenceTypeIdText ) )
				parentReferenceTypeId = (ReferenceTypeId)Enum.Parse( typeof( ReferenceTypeId ), parentReferenceTypeIdText );

			TemplateUseCase useCase = new TemplateUseCase( RuleSet, referenceTypeId, parentReferenceTypeId );

			// The keyed Add throws if a use case with the same Key is already present.
			Add( useCase );
			return useCase;
		}

		/// <summary>
		/// The id fields behind Key are set only in the constructors, so an item's key does not
		/// change after it is added.
		/// </summary>
		protected override string GetKeyForItem( TemplateUseCase item )
		{ return item.Key; }

		#endregion //Methods

		#region Properties

		public RuleSet RuleSet
		{ get { return _ruleSet; } }

		RuleSet _ruleSet;

		#endregion //Properties

		#region Constructors

		internal TemplateUseCaseCollectionInternal( RuleSet ruleSet )
		{
			_ruleSet = ruleSet;
		}

		#endregion //Constructors
	}
	#endregion //TemplateUseCaseCollectionInternal
}
