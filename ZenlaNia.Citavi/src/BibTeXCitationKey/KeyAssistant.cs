/*
 * Builds citation keys for a set of references from a key template collection. If no templates are
 * passed and references exist, the constructor takes them from the first reference's project
 * settings, picking the BibTeX or the citation template set by the runtime type. CanGenerateKey
 * checks a reference against the template for its reference type. The preview methods concatenate
 * key item output, and Normalize reduces a key to plain ASCII.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.BibTeXCitationKey;

public abstract class KeyAssistant
{
	public abstract KeyAssistant Clone( );

	public KeyAssistant( IEnumerable<Reference> references, KeyTemplateCollection keyTemplates )
	{
		References = references;

		// references must not be null, since Any is called on it; with no templates and no
		// references, KeyTemplates stays null.
		if( keyTemplates == null && references.Any( ) )
		{
			if( this is BibTeXKeyAssistant )
				KeyTemplates = references.First( ).Project.Engine.Settings.BibTeXCitationKey.BibTeXKeyTemplates;
			else
				KeyTemplates = references.First( ).Project.Engine.Settings.BibTeXCitationKey.CitationKeyTemplates;
		}
		else
		{
			KeyTemplates = keyTemplates;
		}
	}

	public KeyTemplateCollection KeyTemplates { get; set; }
	public IEnumerable<Reference> References { get; private set; }

	public bool CanGenerateKey( Reference reference )
	{
		var template = KeyTemplates[ reference.ReferenceType.ReferenceTypeId ];
		// A reference type with no template has no requirements, so a key counts as possible.
		if( template == null )
			return true;
		return template.ValidateReference( reference, true );
	}

	public virtual string GenerateTemplatePreview( KeyTemplate template, Reference reference )
	{
		var stringBuilder = new StringBuilder( );
		foreach( var keyItem in template.KeyItems )
		{
			// Items bound to no property add nothing to the preview.
			if( keyItem.ReferencePropertyId == ReferencePropertyId.None )
				continue;
			stringBuilder.Append( keyItem.GenerateKey( reference ) );
		}
		return stringBuilder.ToString( );
	}

	public virtual string GenerateKeyPreview( KeyItem keyItem, Reference reference )
	{
		return keyItem.GenerateKey( reference );
	}

	#region Methods

	System.Text.Encoding
		_ascii = System.Text.Encoding.GetEncoding( "us-ascii", new EncoderReplacementFallback( string.Empty ), new DecoderReplacementFallback( string.Empty ) );
	/// <summary>
	/// FormD splits accented letters into base letter plus combining mark, and the ASCII encoding
	/// drops every non-ASCII char through its empty fallbacks, so "é" becomes "e" and a char with
	/// no ASCII base is removed.
	/// </summary>
	internal string Normalize( string key )
	{
		var encodedString = key.Normalize( System.Text.NormalizationForm.FormD );
		var bytes = new byte[ _ascii.GetByteCount( encodedString ) ];
		_ascii.GetBytes( encodedString, 0, encodedString.Length, bytes, 0 );
		return _ascii.GetString( bytes );
	}
	#endregion
}
