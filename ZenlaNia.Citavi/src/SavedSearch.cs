/*
 * Holds one named search query with its match-case, whole-word and equivalent-character flags, and
 * raises a change event when a setter changes a value. The XmlReader constructor sets fields
 * directly and raises nothing, while LoadXml goes through the setters so each changed value raises
 * an event. SaveXml writes the element names both readers recognise, so a search reads back
 * unchanged. Searches sort by Name.
 */
using ZenlaNia.Collections;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;

namespace ZenlaNia.Citavi
{
	public class SavedSearch : IComparable<SavedSearch>, INotifyPropertyChanged<SavedSearch>
	{
		#region Events

		public event PropertyChangedEventHandler<SavedSearch> PropertyChanged;

		#endregion Events

		#region Methods

		/// <summary>
		/// The handler call is wrapped in a callback and handed to Environment.SendEvent; the event
		/// args carry true only when the changed property is Query.
		/// </summary>
		private void OnPropertyChanged( [CallerMemberName] string property = "" )
		{
			if ( PropertyChanged != null )
			{
				Environment.SendEvent( new SendOrPostCallback( d =>
				{
					PropertyChanged.Invoke( this, new PropertyChangedEventArgs<SavedSearch>( property == nameof( Query ) ) );
				} ) );
			}
		}

		#endregion Methods

		#region Constructors

		public SavedSearch()
		{
		}

		/// <summary>
		/// Reads until XmlReaderUtility.ReadToElement returns false and skips unknown element
		/// names. An Id that isn't a valid Guid leaves the one from the field initializer.
		/// </summary>
		public SavedSearch( XmlReader r )
		{
			while ( XmlReaderUtility.ReadToElement( r ) )
			{
				if ( r.NodeType == XmlNodeType.Element )
				{
					switch ( r.Name )
					{
						case nameof( MatchCase ):
							_matchCase = r.ReadElementContentAsBoolean();
							break;
						case nameof( MatchWholeWord ):
							_matchWholeWord = r.ReadElementContentAsBoolean();
							break;
						case nameof( MatchEquivalentCharacters ):
							_matchEquivalentCharacters = r.ReadElementContentAsBoolean();
							break;
						case nameof( Name ):
							_name = r.ReadElementContentAsString();
							break;
						case nameof( Query ):
							_query = r.ReadElementContentAsString();
							break;
						case nameof( Id ):
							if ( Guid.TryParse( r.ReadElementContentAsString(), out var id ) )
								_id = id;
							break;
					}
				}
			}
		}

		#endregion Constructors

		#region Properties

		private bool _matchCase;

		public bool MatchCase
		{
			get { return _matchCase; }
			set
			{
				// Equal values return early, so assigning the same value raises no event; Name and
				// Query compare strings by value in the same way.
				if ( _matchCase == value ) return;

				_matchCase = value;
				OnPropertyChanged();
			}
		}

		private bool _matchWholeWord;

		public bool MatchWholeWord
		{
			get { return _matchWholeWord; }
			set
			{
				if ( _matchWholeWord == value ) return;

				_matchWholeWord = value;
				OnPropertyChanged();
			}
		}

		private bool _matchEquivalentCharacters;

		public bool MatchEquivalentCharacters
		{
			get { return _matchEquivalentCharacters; }
			set
			{
				if ( _matchEquivalentCharacters == value ) return;

				_matchEquivalentCharacters = value;
				OnPropertyChanged();
			}
		}

		private Guid _id = Guid.NewGuid();

		/// <summary>
		/// Identifies the saved search: kept in the xml and in copies, so a copy of it can be recognised.
		/// Searches saved without one get a new id when they are read.
		/// </summary>
		public Guid Id
		{
			get { return _id; }
			// This setter neither compares the value nor raises PropertyChanged.
			set { _id = value; }
		}

		private string _name;

		public string Name
		{
			get { return _name; }
			set
			{
				if ( _name == value ) return;

				_name = value;
				OnPropertyChanged();
			}
		}

		private string _query;

		public string Query
		{
			get { return _query; }
			set
			{
				if ( _query == value ) return;

				_query = value;
				OnPropertyChanged();
			}
		}

		#endregion Properties

		/// <summary>
		/// Sort order follows the current culture; StringComparer puts a null Name before any
		/// non-null one.
		/// </summary>
		public int CompareTo( SavedSearch other )
		{
			return StringComparer.CurrentCulture.Compare( Name, other.Name );
		}

		/// <summary>
		/// Values go through the setters, so listeners hear of each change; Id is set on the field
		/// and raises nothing.
		/// </summary>
		internal void LoadXml( XmlReader r )
		{
			while ( XmlReaderUtility.ReadToElement( r ) )
			{
				switch ( r.Name )
				{
					case nameof( MatchCase ):
						MatchCase = r.ReadElementContentAsBoolean();
						break;
					case nameof( MatchWholeWord ):
						MatchWholeWord = r.ReadElementContentAsBoolean();
						break;
					case nameof( MatchEquivalentCharacters ):
						MatchEquivalentCharacters = r.ReadElementContentAsBoolean();
						break;
					case nameof( Name ):
						Name = r.ReadElementContentAsString();
						break;
					case nameof( Query ):
						Query = r.ReadElementContentAsString();
						break;
					case nameof( Id ):
						if ( Guid.TryParse( r.ReadElementContentAsString(), out var id ) )
							_id = id;
						break;
				}
			}
		}

		internal void SaveXml( XmlWriterSafe w )
		{
			w.WriteStartElement( "SavedSearch" );
			// Booleans are written as lower-case "true" or "false", which
			// ReadElementContentAsBoolean accepts.
			w.WriteElementString( nameof( MatchCase ), _matchCase.ToString().ToLowerInvariant() );
			w.WriteElementString( nameof( MatchWholeWord ), _matchWholeWord.ToString().ToLowerInvariant() );
			w.WriteElementString( "MatchEquivalentCharacters", _matchEquivalentCharacters.ToString().ToLowerInvariant() );
			w.WriteElementString( nameof( Name ), _name );
			w.WriteElementString( nameof( Query ), _query );
			// Guid.TryParse reads the default Guid format written here, so the Id survives a round
			// trip.
			w.WriteElementString( nameof( Id ), _id.ToString() );
			w.WriteEndElement();
		}
	}
}
