/*
 * Turns one person list of a reference (authors, editors, organizations and so on) into a key
 * fragment. A general set (two person formats plus a list element that limits and abbreviates the
 * list) covers any number of persons. An optional second set has formats for exactly one, two or
 * three persons. GenerateKey picks the list and the set, and the private overload renders names,
 * trims the trailing separator, appends the abbreviation text and hands off to FinalizeContent.
 * Load reads both the nested XML layout and a legacy flat layout, and Save writes the nested one.
 */
using System;
using System.Linq;
using System.Xml;

using System.Collections.Generic;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.BibTeXCitationKey;

public class PersonKeyItem : KeyItem, IEquatable<PersonKeyItem>
{

	#region Fields

	/// <summary>
	/// General set: element 1 formats persons before its FormatEndIndex, element 2 formats the
	/// rest.
	/// </summary>
	PersonElement _personElement1;
	PersonElement _personElement2;
	PersonListElement _personListElement;


	/// <summary>
	/// Per-count set, used only when UseDifferentSetsForDifferentNumberOfPersons is on and the list
	/// element would not shorten the list.
	/// </summary>
	PersonElement _personElementForOnePerson;
	PersonElement _personElement1ForTwoPersons;
	PersonElement _personElement2ForTwoPersons;
	PersonElement _personElement1ForThreePersons;
	PersonElement _personElement2ForThreePersons;

	bool _useDifferentSetsForDifferentNumberOfPersons;

	#endregion

	#region Properties

	/// <summary>
	/// This getter and the ones below create a default element on first read, so callers never see
	/// null even after a null is assigned.
	/// </summary>
	public PersonElement PersonElement1
	{
		get
		{
			if( _personElement1 == null )
				_personElement1 = new PersonElement( );
			return _personElement1;
		}
		set
		{
			_personElement1 = value;
		}
	}

	public PersonElement PersonElement2
	{
		get
		{
			if( _personElement2 == null )
				_personElement2 = new PersonElement( );
			return _personElement2;
		}
		set
		{
			_personElement2 = value;
		}
	}

	public PersonListElement PersonListElement
	{
		get
		{
			if( _personListElement == null )
				_personListElement = new PersonListElement( );
			return _personListElement;
		}
		set
		{
			_personListElement = value;
		}
	}


	public PersonElement PersonElementForOnePerson
	{
		get
		{
			if( _personElementForOnePerson == null )
				_personElementForOnePerson = new PersonElement( );
			return _personElementForOnePerson;
		}
		set
		{
			_personElementForOnePerson = value;
		}
	}

	public PersonElement PersonElement1ForTwoPersons
	{
		get
		{
			if( _personElement1ForTwoPersons == null )
				_personElement1ForTwoPersons = new PersonElement( );
			return _personElement1ForTwoPersons;
		}
		set
		{
			_personElement1ForTwoPersons = value;
		}
	}

	public PersonElement PersonElement2ForTwoPersons
	{
		get
		{
			if( _personElement2ForTwoPersons == null )
				_personElement2ForTwoPersons = new PersonElement( );
			return _personElement2ForTwoPersons;
		}
		set
		{
			_personElement2ForTwoPersons = value;
		}
	}

	public PersonElement PersonElement1ForThreePersons
	{
		get
		{
			if( _personElement1ForThreePersons == null )
				_personElement1ForThreePersons = new PersonElement( );
			return _personElement1ForThreePersons;
		}
		set
		{
			_personElement1ForThreePersons = value;
		}
	}

	public PersonElement PersonElement2ForThreePersons
	{
		get
		{
			if( _personElement2ForThreePersons == null )
				_personElement2ForThreePersons = new PersonElement( );
			return _personElement2ForThreePersons;
		}
		set
		{
			_personElement2ForThreePersons = value;
		}
	}

	public bool UseDifferentSetsForDifferentNumberOfPersons
	{
		get
		{
			return _useDifferentSetsForDifferentNumberOfPersons;
		}
		set
		{
			_useDifferentSetsForDifferentNumberOfPersons = value;
		}
	}



	#endregion

	[Newtonsoft.Json.JsonConstructor]
	public PersonKeyItem( ReferencePropertyId referencePropertyId ) : base( referencePropertyId )
	{
	}

	/// <summary>
	/// Goes through the getters, so unset elements become default elements before cloning and the
	/// copy never holds a null element.
	/// </summary>
	public override KeyItem Clone( )
	{
		return new PersonKeyItem( ReferencePropertyId )
		{
			_personElement1 = PersonElement1.Clone( ),
			_personElement2 = PersonElement2.Clone( ),
			_personListElement = PersonListElement.Clone( ),
			_personElementForOnePerson = PersonElementForOnePerson.Clone( ),
			_personElement1ForTwoPersons = PersonElement1ForTwoPersons.Clone( ),
			_personElement2ForTwoPersons = PersonElement2ForTwoPersons.Clone( ),
			_personElement1ForThreePersons = PersonElement1ForThreePersons.Clone( ),
			_personElement2ForThreePersons = PersonElement2ForThreePersons.Clone( ),
			Lowercase = Lowercase,
			TextAfter = TextAfter,
			TextBefore = TextBefore,
			Uppercase = Uppercase,
			_useDifferentSetsForDifferentNumberOfPersons = _useDifferentSetsForDifferentNumberOfPersons
		};
	}


	/// <summary>
	/// Compares every person element, the list element and the flag, then the shared KeyItem
	/// settings. The getters may create default elements on both objects as a side effect.
	/// </summary>
	public bool Equals( PersonKeyItem item )
	{
		// Check for null value.
		if( item is null )
			return false;

		if( !item.PersonElement1.Equals( PersonElement1 ) )
			return false;
		if( !item.PersonElement2.Equals( PersonElement2 ) )
			return false;
		if( !item.PersonListElement.Equals( PersonListElement ) )
			return false;


		if( !item.UseDifferentSetsForDifferentNumberOfPersons.Equals( UseDifferentSetsForDifferentNumberOfPersons ) )
			return false;

		if( !item.PersonElementForOnePerson.Equals( PersonElementForOnePerson ) )
			return false;

		if( !item.PersonElement1ForTwoPersons.Equals( PersonElement1ForTwoPersons ) )
			return false;
		if( !item.PersonElement2ForTwoPersons.Equals( PersonElement2ForTwoPersons ) )
			return false;

		if( !item.PersonElement1ForThreePersons.Equals( PersonElement1ForThreePersons ) )
			return false;
		if( !item.PersonElement2ForThreePersons.Equals( PersonElement2ForThreePersons ) )
			return false;

		return base.Equals( item );
	}

	public override string GenerateKey( Reference reference )
	{
		IList<Person> persons;
		// Any property id not listed here, including unexpected ones, falls back to
		// AuthorsOrEditorsOrOrganizations.
		if( ReferencePropertyId == ReferencePropertyId.Authors )
			persons = reference.Authors;
		else if( ReferencePropertyId == ReferencePropertyId.Collaborators )
			persons = reference.Collaborators;
		else if( ReferencePropertyId == ReferencePropertyId.Editors )
			persons = reference.Editors;
		else if( ReferencePropertyId == ReferencePropertyId.Organizations )
			persons = reference.Organizations;
		else if( ReferencePropertyId == ReferencePropertyId.OthersInvolved )
			persons = reference.OthersInvolved;
		else
			persons = reference.AuthorsOrEditorsOrOrganizations;


		if( _useDifferentSetsForDifferentNumberOfPersons )
		{
			switch( persons.Count )
			{
				// No persons gives an empty fragment, without TextBefore or TextAfter.
				case 0:
					return string.Empty;
				case 1:
					// If MaxPersonCount is below the actual count and not -1 (no limit), the list
					// would be abbreviated, so the general set is used. Example: MaxPersonCount 0
					// with one author gives the general set; MaxPersonCount -1 or 1 gives
					// PersonElementForOnePerson with no list element.
					if( PersonListElement.MaxPersonCount < 1 && PersonListElement.MaxPersonCount != -1 )
						return GenerateKey( persons, PersonElement1, PersonElement2, PersonListElement );
					else
						return GenerateKey( persons, PersonElementForOnePerson, null, null );
				case 2:
					if( PersonListElement.MaxPersonCount < 2 && PersonListElement.MaxPersonCount != -1 )
						return GenerateKey( persons, PersonElement1, PersonElement2, PersonListElement );
					else
						return GenerateKey( persons, PersonElement1ForTwoPersons, PersonElement2ForTwoPersons, null );
				case 3:
					if( PersonListElement.MaxPersonCount < 3 && PersonListElement.MaxPersonCount != -1 )
						return GenerateKey( persons, PersonElement1, PersonElement2, PersonListElement );
					else
						return GenerateKey( persons, PersonElement1ForThreePersons, PersonElement2ForThreePersons, null );
				// Four or more persons always use the general set.
				default:
					return GenerateKey( persons, PersonElement1, PersonElement2, PersonListElement );
			}
		}
		else
		{
			return GenerateKey( persons, PersonElement1, PersonElement2, PersonListElement );
		}
	}

	/// <summary>
	/// Example: persons Smith and Jones, last-name-first format, FirstNameCharCount 0,
	/// TextBetweenPersons "_". Each first name is cut to "", so the name separator is dropped. The
	/// loop builds "Smith_Jones_", and the trailing "_" is then trimmed to give "Smith_Jones".
	/// </summary>
	string GenerateKey( IList<Person> persons, PersonElement personElement1, PersonElement personElement2, PersonListElement personListElement )
	{
		var key = string.Empty;
		var last = string.Empty;
		var personsCount = persons.Count( );
		// Abbreviation needs a list element, more persons than MaxPersonCount with a real limit,
		// and more persons than AbbreviateAfterPersonIndex. An index of -1 passes that last test
		// for any count, keeps every name and still appends AbbreviateText. Example: 5 authors,
		// MaxPersonCount 3, index 1, text "EtAl" renders only the first author, followed by
		// "EtAl".
		if( personListElement != null && personsCount > personListElement.MaxPersonCount && personListElement.MaxPersonCount != -1
			&& personsCount != 0 && personsCount > personListElement.AbbreviateAfterPersonIndex )
		{
			personsCount = personListElement.AbbreviateAfterPersonIndex;
			if( personsCount == -1 )
				personsCount = persons.Count;
			last = personListElement.AbbreviateText;
		}
		string firstName, lastName, separatingString = string.Empty, textBetweenPersons = string.Empty, addString = string.Empty,
			second = string.Empty;
		for( var i = 0; i < personsCount; i++ )
		{
			firstName = persons[ i ].FirstName;
			lastName = persons[ i ].LastName;
			// A FormatEndIndex of -1 applies element 1 to every person. Otherwise persons at
			// indexes below it use element 1, and later ones use element 2.
			if( i < personElement1.FormatEndIndex || personElement1.FormatEndIndex == -1 )
			{
				// Char counts of -1 keep the whole name. Otherwise a name longer than the count is
				// cut, so LastNameCharCount 3 turns "Miller" into "Mil".
				if( personElement1.FirstNameCharCount < firstName.Length && personElement1.FirstNameCharCount != -1 )
					firstName = firstName.Substring( 0, personElement1.FirstNameCharCount );

				if( personElement1.LastNameCharCount < lastName.Length && personElement1.LastNameCharCount != -1 )
					lastName = lastName.Substring( 0, personElement1.LastNameCharCount );

				separatingString = personElement1.TextBetweenFirstNameLastName;
				textBetweenPersons = personElement1.TextBetweenPersons;

				// The name separator is dropped when either part is empty, and the person
				// separator only when both are, so a nameless person leaves no text.
				if( firstName.Length == 0 || lastName.Length == 0 )
					separatingString = string.Empty;
				if( firstName.Length == 0 && lastName.Length == 0 )
					textBetweenPersons = string.Empty;

				if( personElement1.PersonNameFormatType == PersonNameFormatType.FirstNameLastName )
					key += $"{firstName}{separatingString}{lastName}{textBetweenPersons}";
				else
					key += $"{lastName}{separatingString}{firstName}{textBetweenPersons}";
				// Remembers the separator of the last rendered person so it can be trimmed from
				// the end after the loop.
				second = personElement1.TextBetweenPersons;
			}
			else if( personElement2 != null )
			{
				if( personElement2.FirstNameCharCount < firstName.Length && personElement2.FirstNameCharCount != -1 )
					firstName = firstName.Substring( 0, personElement2.FirstNameCharCount );

				if( personElement2.LastNameCharCount < lastName.Length && personElement2.LastNameCharCount != -1 )
					lastName = lastName.Substring( 0, personElement2.LastNameCharCount );

				separatingString = personElement2.TextBetweenFirstNameLastName;
				textBetweenPersons = personElement2.TextBetweenPersons;

				if( string.IsNullOrEmpty( firstName ) || string.IsNullOrEmpty( lastName ) )
					separatingString = string.Empty;
				if( string.IsNullOrEmpty( firstName ) && string.IsNullOrEmpty( lastName ) )
					textBetweenPersons = string.Empty;

				if( personElement2.PersonNameFormatType == PersonNameFormatType.FirstNameLastName )
					key += $"{firstName}{separatingString}{lastName}{textBetweenPersons}";
				else
					key += $"{lastName}{separatingString}{firstName}{textBetweenPersons}";
				second = personElement2.TextBetweenPersons;
			}
		}

		// The length check matters because every string ends with "", which would otherwise pass
		// the test.
		if( key.EndsWith( second ) && second.Length > 0 )
			key = key.Remove( key.Length - second.Length );

		// The abbreviation text is added after the trailing separator has been removed, so the
		// result reads "Smith_Jones" then "EtAl" with no separator between them.
		key += last;
		return FinalizeContent( key, Lowercase, Uppercase, TextBefore, TextAfter );
	}

	/// <summary>
	/// Each known child element is read through its own subtree reader, so the nested element
	/// consumes only its own content. Unknown names go to the base class.
	/// </summary>
	internal override void Load( XmlReader reader )
	{
		// Counts legacy flat person blocks to map them, in the order they appear, onto the seven
		// person elements.
		var personElementIndex = 0;
		while( reader.ReadToElement( ) )
		{
			switch( reader.Name )
			{
				case "PersonListElement":
					using( var stringReader = reader.ReadSubtree( ) )
						PersonListElement.Load( stringReader );
					break;
				case "PersonElement1":
					using( var personElementReader1 = reader.ReadSubtree( ) )
						PersonElement1.Load( personElementReader1 );
					break;
				case "PersonElement2":
					using( var personElementReader2 = reader.ReadSubtree( ) )
						PersonElement2.Load( personElementReader2 );
					break;

				case "PersonElementForOnePerson":
					using( var personElementReader2 = reader.ReadSubtree( ) )
						PersonElementForOnePerson.Load( personElementReader2 );
					break;
				case "PersonElement1ForTwoPersons":
					using( var personElementReader2 = reader.ReadSubtree( ) )
						PersonElement1ForTwoPersons.Load( personElementReader2 );
					break;
				case "PersonElement2ForTwoPersons":
					using( var personElementReader2 = reader.ReadSubtree( ) )
						PersonElement2ForTwoPersons.Load( personElementReader2 );
					break;
				case "PersonElement1ForThreePersons":
					using( var personElementReader2 = reader.ReadSubtree( ) )
						PersonElement1ForThreePersons.Load( personElementReader2 );
					break;
				case "PersonElement2ForThreePersons":
					using( var personElementReader2 = reader.ReadSubtree( ) )
						PersonElement2ForThreePersons.Load( personElementReader2 );
					break;
				case "UseDifferentSetsForDifferentNumberOfPersons":
					_useDifferentSetsForDifferentNumberOfPersons = reader.ReadElementContentAsBoolean( );
					break;
				#region Legacy
				// Legacy layout: each block starts at FirstNameCharCount, and ReadToFollowing then
				// jumps forward to the remaining fields, which must come in this order.
				case "FirstNameCharCount":
					{
						var personElement = new PersonElement( );
						personElement.FirstNameCharCount = Convert.ToInt32( reader.ReadElementContentAsString( ) );
						reader.ReadToFollowing( "FormatEndIndex" );
						personElement.FormatEndIndex = Convert.ToInt32( reader.ReadElementContentAsString( ) );
						reader.ReadToFollowing( "FormatStartIndex" );
						personElement.FormatStartIndex = Convert.ToInt32( reader.ReadElementContentAsString( ) );
						reader.ReadToFollowing( "LastNameCharCount" );
						personElement.LastNameCharCount = Convert.ToInt32( reader.ReadElementContentAsString( ) );
						reader.ReadToFollowing( "PersonNameFormatType" );
						personElement.PersonNameFormatType = (PersonNameFormatType)Enum
							.Parse( typeof( PersonNameFormatType ), reader.ReadElementContentAsString( ) );
						reader.ReadToFollowing( "TextBetweenFirstNameLastName" );
						personElement.TextBetweenFirstNameLastName = reader.ReadElementContentAsString( );
						reader.ReadToFollowing( "TextBetweenPersons" );
						personElement.TextBetweenPersons = reader.ReadElementContentAsString( );
						// Blocks past the seventh are read but not assigned.
						switch( personElementIndex )
						{
							case 0:
								PersonElement1 = personElement;
								break;
							case 1:
								PersonElement2 = personElement;
								break;
							case 2:
								PersonElementForOnePerson = personElement;
								break;
							case 3:
								PersonElement1ForTwoPersons = personElement;
								break;
							case 4:
								PersonElement2ForTwoPersons = personElement;
								break;
							case 5:
								PersonElement1ForThreePersons = personElement;
								break;
							case 6:
								PersonElement2ForThreePersons = personElement;
								break;
						}
						personElementIndex++;
						break;
					}
				#endregion
				default:
					base.Load( reader );
					break;
			}
		}
		base.Load( reader );
	}

	/// <summary>
	/// Writes base settings first, then the elements under the names that Load matches.
	/// </summary>
	internal override void Save( XmlWriterSafe writer )
	{
		writer.WriteStartElement( "KeyItem" );
		base.Save( writer );
		PersonElement1.Save( writer, "PersonElement1" );
		PersonElement2.Save( writer, "PersonElement2" );
		PersonListElement.Save( writer );

		// Lowercased because XmlReader's boolean parsing accepts "true"/"false" but not
		// "True"/"False".
		writer.WriteElementString( "UseDifferentSetsForDifferentNumberOfPersons", _useDifferentSetsForDifferentNumberOfPersons.ToString( ).ToLowerInvariant( ) );
		PersonElementForOnePerson.Save( writer, "PersonElementForOnePerson" );
		PersonElement1ForTwoPersons.Save( writer, "PersonElement1ForTwoPersons" );
		PersonElement2ForTwoPersons.Save( writer, "PersonElement2ForTwoPersons" );
		PersonElement1ForThreePersons.Save( writer, "PersonElement1ForThreePersons" );
		PersonElement2ForThreePersons.Save( writer, "PersonElement2ForThreePersons" );
		writer.WriteEndElement( );
	}
}
