/*
 * Derives a key fragment from one text property of a reference according to TextKeyFormatType.
 * Abbreviate takes word initials, FirstWord takes the first word not in a stop word list, None
 * keeps the whole text, and NumberOfChars and NumberOfWords cut a prefix. The result goes through
 * FinalizeContent. Any exception is reported to telemetry and yields an empty string. Load and
 * Save move the three settings through XML.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.ComponentModel;
using System.Collections.Generic;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.BibTeXCitationKey;

public class TextKeyItem : KeyItem, IEquatable<TextKeyItem>
{

	#region Properties

	/// <summary>
	/// Shared by all instances and filled from the resource word list on the first FirstWord use.
	/// </summary>
	static List<string> _stopWords = new List<string>( );
	/// <summary>
	/// The lazy match runs from one word boundary to the next, so "don't" yields "don", "'" and "t"
	/// as separate matches.
	/// </summary>
	static Regex _textKeyItemFirstWordRegex = new Regex( @"\b(\S+?)\b" );
	/// <summary>
	/// Any whitespace or non-word char separates, so Abbreviate turns "Data-Driven Design" into
	/// "DDD".
	/// </summary>
	static Regex _textKeyItemSplitRegex = new Regex( @"\s|\W" );


	[DefaultValue( 1 )]
	public int NumberOfChars { get; set; }
	[DefaultValue( 1 )]
	public int NumberOfWords { get; set; }
	[DefaultValue( TextKeyFormatType.None )]
	public TextKeyFormatType TextKeyFormatType { get; set; }

	#endregion
	[Newtonsoft.Json.JsonConstructor]
	public TextKeyItem( ReferencePropertyId referencePropertyId ) : base( referencePropertyId )
	{
	}

	public override KeyItem Clone( )
	{
		return new TextKeyItem( ReferencePropertyId )
		{
			NumberOfChars = NumberOfChars,
			NumberOfWords = NumberOfWords,
			TextKeyFormatType = TextKeyFormatType,
			Lowercase = Lowercase,
			TextAfter = TextAfter,
			TextBefore = TextBefore,
			Uppercase = Uppercase
		};
	}

	public bool Equals( TextKeyItem other )
	{
		// Check for null value
		if( other == null )
			return false;

		if( other.NumberOfChars != NumberOfChars )
			return false;
		if( other.NumberOfWords != NumberOfWords )
			return false;
		if( other.TextKeyFormatType != TextKeyFormatType )
			return false;

		return base.Equals( other );
	}

	public override string GenerateKey( Reference reference )
	{
		try
		{
			if( reference == null )
				return string.Empty;
			var value = reference.GetValue( ReferencePropertyId );
			if( value == null )
				value = string.Empty;
			var content = value.ToString( );
			var contentBuilder = string.Empty;
			if( !string.IsNullOrEmpty( content ) )
			{
				switch( TextKeyFormatType )
				{
					case TextKeyFormatType.Abbreviate:
						var abbreviation = _textKeyItemSplitRegex.Split( content );
						foreach( var word in abbreviation )
						{
							// Split leaves empty strings between adjacent separators, so they are
							// skipped.
							if( word.Trim( ).Length > 0 )
								contentBuilder += word.Substring( 0, 1 );
						}
						break;
					case TextKeyFormatType.FirstWord:
						if( _stopWords is null || !_stopWords.Any( ) )
						{
							var resourceDocument = new XmlDocument( );
							resourceDocument.LoadXml( Properties.Resources.TextKeyItemStopWordList );
							foreach( XmlElement word in resourceDocument[ "WordList" ].ChildNodes )
								_stopWords.Add( word.InnerText );
						}
						var matches = _textKeyItemFirstWordRegex.Matches( content );
						foreach( Match word in matches )
						{
							// Stop words are compared in lowercase. If every match is a stop word,
							// the fragment is empty.
							if( _stopWords.IndexOf( word.Groups[ 0 ].Value.ToLowerInvariant( ) ) == -1 )
							{
								contentBuilder = word.Groups[ 0 ].Value;
								break;
							}
						}
						break;
					case TextKeyFormatType.None:
						contentBuilder = content;
						break;
					case TextKeyFormatType.NumberOfChars:
						// Math.Min keeps text shorter than NumberOfChars from failing the
						// Substring call.
						contentBuilder = content.Substring( 0, Math.Min( content.Length, NumberOfChars ) );
						break;
					case TextKeyFormatType.NumberOfWords:
						var numberOfWords = 0;
						// A word is counted when a separator follows a non-separator char. Hyphens
						// stay inside words, and separators before any content are copied without
						// counting. Example: "Data-Driven Design Patterns" with 2 words counts 1
						// at the first space, then stops at the second space and gives
						// "Data-Driven Design".
						for( var i = 0; i < content.Length; i++ )
						{
							if( numberOfWords >= NumberOfWords )
								break;

							if( _textKeyItemSplitRegex.IsMatch( content[ i ].ToString( ) ) && content[ i ].ToString( ) != "-" )
							{
								if( contentBuilder.Length > 0 )
								{
									if( !_textKeyItemSplitRegex.IsMatch( content[ i - 1 ].ToString( ) ) )
										numberOfWords++;
								}
								if( numberOfWords == NumberOfWords )
									break;
								contentBuilder += content[ i ].ToString( );
								continue;
							}
							contentBuilder += content[ i ].ToString( );
						}
						break;
				}
				content = contentBuilder;
			}
			return FinalizeContent( content, Lowercase, Uppercase, TextBefore, TextAfter );
		}
		catch( Exception exception )
		{
			// Every failure, such as a negative NumberOfChars, is swallowed here, and the item
			// contributes nothing to the key.
			Telemetry.TrackException( exception, SeverityLevel.Error, ExceptionFlow.Eat, ( "Description", ReferencePropertyId.ToString( ) ) );
			return string.Empty;
		}
	}

	internal override void Load( XmlReader reader )
	{
		while( reader.ReadToElement( ) )
		{
			switch( reader.Name )
			{
				case "NumberOfChars":
					NumberOfChars = reader.ReadElementContentAsInt( );
					break;
				case "NumberOfWords":
					NumberOfWords = reader.ReadElementContentAsInt( );
					break;
				case "TextKeyFormatType":
					TextKeyFormatType = reader.ReadEnum<TextKeyFormatType>( );
					break;
				default:
					base.Load( reader );
					break;
			}
		}
	}

	/// <summary>
	/// Writes the base settings first, then the three values under the names Load reads.
	/// </summary>
	internal override void Save( XmlWriterSafe writer )
	{
		writer.WriteStartElement( "KeyItem" );
		base.Save( writer );
		writer.WriteElementString( "NumberOfChars", NumberOfChars.ToString( ) );
		writer.WriteElementString( "NumberOfWords", NumberOfWords.ToString( ) );
		writer.WriteElementString( "TextKeyFormatType", TextKeyFormatType.ToString( ) );
		writer.WriteEndElement( );
	}
}
