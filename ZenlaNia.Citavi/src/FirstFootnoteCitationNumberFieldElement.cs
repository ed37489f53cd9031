/*
 * A citation style field element that outputs the footnote reference text of the footnote where a
 * reference was first cited. GetTextUnits walks the citation manager's footnote citations in
 * order. It stops at the first one whose reference matches this citation's reference, optionally
 * through parent references. It then stores either one styled unit or null in CachedTextUnits and
 * returns that. Two options control the matching and the case where that first footnote is the
 * current one; they and the font style are loaded from XML, copied, saved, and mark the owning
 * style dirty when changed.
 */
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;
using System;
using System.Xml;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public class FirstFootnoteCitationNumberFieldElement : FieldElement, IHasFontStyle
	{
        private bool _considerParentReference;
        private FontStyle _fontStyle;
		private bool _suppressOutputIfFirstFootnoteEqualsCurrentFootnote;

		#region Constructors

		public FirstFootnoteCitationNumberFieldElement(ComponentPart componentPart)
			: base(componentPart, ReferencePropertyId.FirstFootnoteCitationNumber)
		{
			// New elements take the style-wide default font style, and both options start as
			// false.
			_fontStyle = CitationStyle.DefaultFontStyle;
		}

		internal FirstFootnoteCitationNumberFieldElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion)
			: base(componentPart, r, savedSchemaVersion)
		{
			// Child elements are read by name. Names not listed do nothing here, and their fields
			// keep their defaults.
			while (r.ReadToElement())
			{
				switch (r.Name)
				{
					case "ConsiderParentReference":
						_considerParentReference = r.ReadElementContentAsBoolean();
						break;
					case "SuppressOutputIfFirstFootnoteEqualsCurrentFootnote":
						_suppressOutputIfFirstFootnoteEqualsCurrentFootnote = r.ReadElementContentAsBoolean();
						break;
					case "FontStyle":
						_fontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
						break;
				}
			}
		}

		internal FirstFootnoteCitationNumberFieldElement(ComponentPart componentPart, FirstFootnoteCitationNumberFieldElement model)
			: base(componentPart, model)
		{
			_considerParentReference = model._considerParentReference;
			_suppressOutputIfFirstFootnoteEqualsCurrentFootnote = model._suppressOutputIfFirstFootnoteEqualsCurrentFootnote;
			_fontStyle = model._fontStyle;
		}

		#endregion

        #region Properties

        public bool ConsiderParentReference
        {
            get
            {
                return _considerParentReference;
            }
            set
            {
                // An equal value returns early, so the style is marked dirty only on a real
                // change, and only when the element belongs to a style.
                if (value == _considerParentReference)
                    return;

                _considerParentReference = value;

				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

        #endregion
		public FontStyle FontStyle
		{
			get
			{
				return _fontStyle;
			}
			set
			{
				if (value == FontStyle)
					return;

				_fontStyle = value;
				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		public bool SuppressOutputIfFirstFootnoteEqualsCurrentFootnote
		{
			get
			{
				return _suppressOutputIfFirstFootnoteEqualsCurrentFootnote;
			}
			set
			{
				if (value == _suppressOutputIfFirstFootnoteEqualsCurrentFootnote)
					return;

				_suppressOutputIfFirstFootnoteEqualsCurrentFootnote = value;
				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

        #region Methods

        public override FieldElement Clone(ComponentPart parent)
		{
            // A null parent throws, because the copy is built for a component part.
            if (parent == null) throw new ArgumentNullException("");
			return new FirstFootnoteCitationNumberFieldElement(parent, this);
		}

		public override TextUnitCollection GetTextUnits(Citation citation, Template template)
		{
			// Every early exit clears CachedTextUnits as well as returning null, so no output from
			// an earlier call is left behind.
			if (SuppressOutput)
			{
				CachedTextUnits = null;
				return null;
			}

			if (template == null || citation == null || citation.Reference == null)
			{
				CachedTextUnits = null;
				return null;
			}

			// Only show the citation number or abbreviated citation number if there is not partial output for the templates
			PlaceholderCitation pc = citation as PlaceholderCitation;
			// For a placeholder citation that shows only the person or only the year, the number
			// is hidden when the template has the matching structural element but not the matching
			// format condition.
			if (pc != null)
			{
				if (pc.PersonOnly && template.StructuralPersonFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly))
				{
					CachedTextUnits = null;
					return null;
				}
				if (pc.YearOnly && template.StructuralDateTimeFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly))
				{
					CachedTextUnits = null;
					return null;
				}
			}

			Reference reference = citation.Reference;
			// With parent-reference scope, output needs the parent to exist, but the matching
			// below still compares against the citation's own reference.
			if (ComponentPart != null && ComponentPart.Scope == ComponentPartScope.ParentReference)
			{
				reference = citation.Reference.ParentReference;
			}

			if (reference == null)
			{
				CachedTextUnits = null;
				return null;
			}

			int firstFootnoteIndex = 0;
			string firstFootnoteReference = string.Empty;
			// Only these footnote citation types search. Any other type leaves the reference text
			// empty and so produces no output.
			switch (citation.CitationTypeInternal)
			{
				case CitationTypeInternal.Default: // Fußnote oder Endnote
				case CitationTypeInternal.VirtualDefault: // Fußnote oder Endnote in temporärer Datei
				case CitationTypeInternal.CollectorDefault: // Fußnote oder Endnote in Citavi Bibliography Collector
					foreach (FootnoteCitation currentCitation in citation.CitationManager.FootnoteCitations)
					{
						// Without ConsiderParentReference only the identical reference matches.
						// With it, a match also counts when either side is the other's parent or
						// both share a parent.
						bool found = false;

						// Same reference as in loop or this citation's reference?
						if (currentCitation.Reference == citation.Reference)
						{
							found = true;
						}
						else if (_considerParentReference)
						{
							if (currentCitation.Reference.ParentReference != null)
							{
								// Parent reference of current citation's reference is this citation's reference?
								found = currentCitation.Reference.ParentReference == citation.Reference;
								if (!found && citation.Reference.ParentReference != null)
								{
									// They have the same parent reference?
									found = currentCitation.Reference.ParentReference == citation.Reference.ParentReference;
								}
							}
							if (!found && citation.Reference.ParentReference != null)
							{
								// Current citation's reference is this citation's reference's parent?
								found = currentCitation.Reference == citation.Reference.ParentReference;
							}
						}

						// Same reference found? Output field content with found index.
						if (found)
						{
							// The first match ends the search even when it has no placeholder, and
							// in that case nothing is output.
							if (currentCitation.Entry == null || currentCitation.Entry.Placeholder == null)
							{
								break;
							}
							firstFootnoteIndex = currentCitation.Entry.Placeholder.FootnoteIndex;
							firstFootnoteReference = currentCitation.Entry.Placeholder.FootnoteReference;
							break;
						}
					}
					break;
			}

			// Do not show the citation number if it points to the citation number of this citation? (Suppress output if the footnote in which the reference was first cited, equals the current footnote.)
			if (string.IsNullOrEmpty(firstFootnoteReference))
			{
				CachedTextUnits = null;
			}
			else if (_suppressOutputIfFirstFootnoteEqualsCurrentFootnote)
			{
				// Example: for a reference first cited in footnote 3 and cited again in footnote
				// 7, footnote 7 shows footnote 3's reference text. With this option on, the
				// citation in footnote 3 itself shows nothing, and so does any citation that is
				// not a footnote citation with a placeholder.
				FootnoteCitation footnoteCitation = citation as FootnoteCitation;
				if (footnoteCitation != null && footnoteCitation.Entry != null && footnoteCitation.Entry.Placeholder != null)
				{
					// Show the citation number if it points to the citation number of a previous footnote? Do not show the citation number if it points to the citation number of this citation.
					if (footnoteCitation.Entry.Placeholder.FootnoteIndex == firstFootnoteIndex)
					{
						CachedTextUnits = null;
					}
					else
					{
						var unit = new FieldTextUnit(this, firstFootnoteReference)
						{
							FontStyle = FontStyle
						};
						CachedTextUnits = new TextUnitCollection() { unit };
					}
				}
				else
				{
					CachedTextUnits = null;
				}
			}
			else
			{
				var unit = new FieldTextUnit(this, firstFootnoteReference)
				{
					FontStyle = FontStyle
				};
				CachedTextUnits = new TextUnitCollection() { unit };
			}
			return CachedTextUnits;
		}
		#endregion

		#region Serialization

		/// <summary>
		/// Writes an Element tagged with the class name, then the base fields, then the same child
		/// names that the XML constructor reads.
		/// </summary>
		internal override void Save(XmlWriterSafe w)
		{
			w.WriteStartElement("Element");
			w.WriteAttributeString("type", GetType().Name);
			base.Save(w);
			// Booleans are written in lower case because ReadElementContentAsBoolean accepts true
			// and false but not True and False.
			w.WriteElementString("ConsiderParentReference", _considerParentReference.ToString().ToLowerInvariant());
			w.WriteElementString("SuppressOutputIfFirstFootnoteEqualsCurrentFootnote", _suppressOutputIfFirstFootnoteEqualsCurrentFootnote.ToString().ToLowerInvariant());
			CitationStyle.SaveFontStyle(w, FontStyle, "FontStyle");
			w.WriteEndElement();
		}
		#endregion
	}
}
