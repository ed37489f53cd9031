/*
 * Supplies RTF markup fragments for building a document with a color table, a heading style,
 * hyperlink fields, bold labels and paragraph wrappers, plus a converter that makes plain text fit
 * to embed in that markup. The converter walks the input one character at a time and emits RTF
 * \'hh escapes for the listed characters. It escapes the braces and backslash that RTF reads as
 * control syntax, drops carriage returns, turns newlines into \line and copies everything else
 * through.
 */
using System;
using System.Linq;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.HelperClasses
{
	/// <summary>
	/// Contains constantes and methods to handle RTF Strings.
	/// </summary>
	public static class RtfHelper
	{
		/// <summary>
		/// The color table opens with an empty entry at index 0, so \cf1 in the hyperlink picks the
		/// first listed color and \cf2 in the heading style and section headings picks the second.
		/// </summary>
		public const string RTF_BEGIN_STRING = @"{\rtf1\ansi{\colortbl;\red5\green99\blue193;\red31\green77\blue120;}\fs24";
		public const string RTF_STYLE_SHEET = @"{\stylesheet{\s17\fs24\cf2 Heading 3;}}";
		public const string RTF_HYPERLINK = @"{\pard{\field{\*\fldinst HYPERLINK ""ONLINE_ADDRESS""}{\fldrslt\cf1\ul ONLINE_ADDRESS}}\par}\line";
		/// <summary>
		/// \s17 refers to the style defined in RTF_STYLE_SHEET, so each section heading gets that
		/// style's size and color.
		/// </summary>
		public const string RTF_ABSTRACT = @"{\s17\cf2Abstract\par}";
		public const string RTF_COMMENTS = @"{\s17\cf2Comments\par}";
		public const string RTF_DIRECT_QUOTATIONS = @"{\s17\cf2Direct Quotations\par}";
		public const string RTF_INDIRECT_QUOTATIONS = @"{\s17\cf2Indirect Quotations\par}";
		public const string RTF_SUMMARIES = @"{\s17\cf2Summaries\par}";
		/// <summary>
		/// {0} is a String.Format item; \b turns bold on and \b0 turns it off again after the
		/// inserted text.
		/// </summary>
		public const string RTF_CORE_STATEMENT = @"\b {0}\b0";
		public const string RTF_CORE_STATEMENT_TEXT = @"{0}\line";
		/// <summary>
		/// Opens a paragraph group that RTF_END_STRING closes, so the two must be used as a pair.
		/// </summary>
		public const string RTF_START_STRING = @"{\pard ";
		public const string RTF_END_STRING = @"\par}";
		public const string DIRECT_QUOTATIONS = @"Direct Quotations";
		public const string INDIRECT_QUOTATIONS = @"Indirect Quotations";
		public const string ABSTRACT = @"Abstract";
		public const string COMMENTS = @"Comments";
		public const string SUMMARIES = @"Summaries";
		public const string RTF_LINE_BREAK = @"\line";
		/// <summary>
		/// Counts \line occurrences in RTF_LINE_BREAK itself: splitting "\line" on "\line" yields
		/// two empty strings, so the value is 2 − 1 = 1.
		/// </summary>
		public static readonly int LINE_BREAK_COUNT = RTF_LINE_BREAK.Split(new string[] { RTF_LINE_BREAK }, StringSplitOptions.None).Length - 1;

		/// <summary>
		/// Replaces special chars with RTF codes in a string
		/// </summary>
		/// <param name="input">String to replace the characters in.</param>
		/// <returns>A String </returns>
		public static string ConvertSpecialCharsToRTFFormat( string input )
		{
			// A null input throws here; an empty input returns an empty string. Work is per UTF-16
			// code unit, so a surrogate pair reaches the default branch as two separate units.
			var chars = input.ToCharArray( );
			var builder = new StringBuilder( );

			for( int index = 0, length = chars.Length; index < length; index++ )
			{
				switch (chars[index] )
				{
					case'’':
						builder.Append( @"{\'92}" );
						break;
					case'`':
						builder.Append( @"{\'60}" );
						break;
					case'€':
						builder.Append( @"{\'80}" );
						break;
					case'…':
						builder.Append( @"{\'85}" );
						break;
					case'‘':
						builder.Append( @"{\'91}" );
						break;
					// This combining mark gets the same escape as the right single quote.
					case '̕':
						builder.Append( @"{\'92}" );
						break;
					case'“':
						builder.Append( @"{\'93}" );
						break;
					case'”':
						builder.Append( @"{\'94}" );
						break;
					case'•':
						builder.Append( @"{\'95}" );
						break;
					case '‒':
					case '–':
						builder.Append( @"{\'96}" );
						break;
					case'—':
						builder.Append( @"{\'97}" );
						break;
					case'©':
						builder.Append( @"{\'a9}" );
						break;
					case '«':
						builder.Append( @"{\'ab}" );
						break;
					case'±':
						builder.Append( @"{\'b1}" );
						break;
					// This character becomes a plain ASCII double quote, not an escape.
					case'„':
						builder.Append("\"");
						break;
					case'´':
						builder.Append( @"{\'b4}" );
						break;
					case'¸':
						builder.Append( @"{\'b8}" );
						break;
					case'»':
						builder.Append( @"{\'bb}" );
						break;
					case'½':
						builder.Append( @"{\'bd}" );
						break;
					case'Ä':
						builder.Append( @"{\'c4}" );
						break;
					case'È':
						builder.Append( @"{\'c8}" );
						break;
					case'É':
						builder.Append( @"{\'c9}" );
						break;
					case'Ë':
						builder.Append( @"{\'cb}" );
						break;
					case'Ï':
						builder.Append( @"{\'cf}" );
						break;
					case'Í':
						builder.Append( @"{\'cd}" );
						break;
					case'Ó':
						builder.Append( @"{\'d3}" );
						break;
					case'Ö':
						builder.Append( @"{\'d6}" );
						break;
					case'Ü':
						builder.Append( @"{\'dc}" );
						break;
					case'Ú':
						builder.Append( @"{\'da}" );
						break;
					case'ß':
					case'β':
						builder.Append( @"{\'df}" );
						break;
					case'à':
						builder.Append( @"{\'e0}" );
						break;
					case'á':
						builder.Append( @"{\'e1}" );
						break;
					case'ä':
						builder.Append( @"{\'e4}" );
						break;
					case'è':
						builder.Append( @"{\'e8}" );
						break;
					case'é':
						builder.Append( @"{\'e9}" );
						break;
					case'ê':
						builder.Append( @"{\'ea}" );
						break;
					case'ë':
						builder.Append( @"{\'eb}" );
						break;
					case'ï':
						builder.Append( @"{\'ef}" );
						break;
					case'í':
						builder.Append( @"{\'ed}" );
						break;
					case'ò':
						builder.Append( @"{\'f2}" );
						break;
					case'ó':
						builder.Append( @"{\'f3}" );
						break;
					case'ö':
						builder.Append( @"{\'f6}" );
						break;
					case'ú':
						builder.Append( @"{\'fa}" );
						break;
					case'ü':
						builder.Append( @"{\'fc}" );
						break;
					// Dropping \r means a \r\n pair yields only one \line, from the \n case.
					case'\r':
						builder.Append( @"" );
						break;
					case'\n':
						builder.Append( @"\line " );
						break;
					// Braces and backslash would otherwise open groups or start control words, so
					// they are written as escapes to stay literal text.
					case'{':
						builder.Append( @"{\'7b}" );
						break;
					case'}':
						builder.Append( @"{\'7d}" );
						break;
					case'\\':
						builder.Append( @"{\'5c}" );
						break;
					case'+':
						builder.Append( @"{\'2b}");
						break;
					// A non-breaking space becomes an ordinary space.
					case'\u00A0':
						builder.Append(" ");
						break;
					// Apart from code 8218, which becomes a comma, every character not listed
					// above is appended unchanged, whatever its value.
					default:
						if (chars[index] == ' ')
						{
							builder.Append(" ");
						}
						else if( chars[index] == 8218 )
						{
							builder.Append(",");
						}
						else if (chars[index] > 132)
						{
							builder.Append(chars[index]);
						}
						else
						{
							builder.Append(chars[index]);
						}
						break;
				}
			}
			return builder.ToString( );
		}
	}
}
