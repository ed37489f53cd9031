/*
 * Renders a reference property, usually the online address, as text units for a citation. When the
 * value parses as an absolute URI, it can drop the scheme, a leading www label, or the path and
 * query. It can also insert zero-width spaces so long addresses can wrap at line ends. The four
 * options and the font style are read in the XML constructor, copied by the clone constructor and
 * written by Save. Each setter marks the owning CitationStyle dirty only when the value actually
 * changes. GetTextUnits stores its result in CachedTextUnits and returns it, and clears that cache
 * to null on each early exit.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;
using ZenlaNia.WordProcessing;
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public class ElectronicAddressFieldElement : FieldElement, IHasFontStyle
    {
        #region Variables

        /// <summary>
        /// The rewrite options all default to false, so a new element outputs the address
        /// unchanged.
        /// </summary>
        bool _makePathWrappable;
        bool _suppressProtocol;
        bool _suppressWWW;
        bool _suppressPath;
        /// <summary>
        /// Replaced only if the XML contains a FontStyle element.
        /// </summary>
        FontStyle _fontStyle = CitationStyle.DefaultFontStyle;

        #endregion

        #region Constructors

        public ElectronicAddressFieldElement(ComponentPart componentPart, ReferencePropertyId propertyId) : base(componentPart, propertyId) { }

        /// <summary>
        /// The base constructor reads the shared field data first; this loop then picks up the
        /// options specific to this class. ReadElementContentAsBoolean expects xs:boolean text,
        /// which is why Save writes the values in lowercase.
        /// </summary>
        internal ElectronicAddressFieldElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion) : base(componentPart, r, savedSchemaVersion)
        {
            while (XmlReaderUtility.ReadToElement(r))
            {
                switch (r.Name)
                {
                    case "MakePathWrappable":
                        _makePathWrappable = r.ReadElementContentAsBoolean();
                        break;

                    case "SuppressProtocol":
                        _suppressProtocol = r.ReadElementContentAsBoolean();
                        break;

                    case "SuppressWWW":
                        _suppressWWW = r.ReadElementContentAsBoolean();
                        break;

                    case "SuppressPath":
                        _suppressPath = r.ReadElementContentAsBoolean();
                        break;

                    case "FontStyle":
                        _fontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                }
            }
        }

        /// <summary>
        /// Copy constructor behind Clone. It copies the options and font style on top of whatever
        /// the base copies.
        /// </summary>
        internal ElectronicAddressFieldElement(ComponentPart parent, ElectronicAddressFieldElement model) : base(parent, model)
        {
            _makePathWrappable = model._makePathWrappable;
            _suppressProtocol = model._suppressProtocol;
            _suppressWWW = model._suppressWWW;
            _suppressPath = model._suppressPath;
            _fontStyle = model._fontStyle;
        }

        #endregion

        public FontStyle FontStyle
        {
            get { return _fontStyle; }
            set
            {
                // Returning early for an unchanged value keeps the style from being marked dirty
                // needlessly. Without a CitationStyle, the value is only stored.
                if (value == _fontStyle)
                    return;
                _fontStyle = value;
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);
            }
        }

        public bool MakePathWrappable
        {
            get { return _makePathWrappable; }
            set
            {
                if (value == _makePathWrappable)
                    return;
                _makePathWrappable = value;
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);

            }
        }

        public bool SuppressProtocol
        {
            get { return _suppressProtocol; }
            set
            {
                if (value == _suppressProtocol)
                    return;
                _suppressProtocol = value;
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);
            }
        }

        public bool SuppressWWW
        {
            get { return _suppressWWW; }
            set
            {
                if (value == _suppressWWW)
                    return;
                _suppressWWW = value;
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);
            }
        }

        public bool SuppressPath
        {
            get { return _suppressPath; }
            set
            {
                if (value == _suppressPath)
                    return;
                _suppressPath = value;
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);

            }
        }

        public override FieldElement Clone(ComponentPart parent) => new ElectronicAddressFieldElement(parent, this);

        public override TextUnitCollection GetTextUnits(Citation citation, Template template)
        {
            #region Preconditions

            // Each precondition that fails clears CachedTextUnits, so a stale result from an
            // earlier citation cannot be reused.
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

            // Placeholder citations that show only the person or only the year skip this element
            // when the template has the matching structural element. The exception is a template
            // that carries the corresponding format condition, in which case the element still
            // renders.
            if (citation is PlaceholderCitation placeholderCitation)
            {
                if ((placeholderCitation.PersonOnly && template.StructuralPersonFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly)) ||
                    (placeholderCitation.YearOnly && template.StructuralDateTimeFieldElement != null && !CitationsUtility.ContainsCondition(template, BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly)))
                {
                    CachedTextUnits = null;
                    return null;
                }
            }

            // Elements in a ParentReference-scoped part read from the parent reference. If that
            // parent is null, the null check below ends the call.
            var reference = citation.Reference;
            if (ComponentPart != null)
                if (ComponentPart.Scope == ComponentPartScope.ParentReference)
                    reference = citation.Reference.ParentReference;

            // The value is null?
            if (reference == null)
            {
                CachedTextUnits = null;
                return null;
            }
            #endregion

            string value;
            bool hasTaggedText = false;
            // Only the OnlineAddress property is read directly and tested for tags. Other
            // properties go through GetValue and are never treated as tagged text.
            if (PropertyId == ReferencePropertyId.OnlineAddress)
            {
                value = reference.OnlineAddress;
                hasTaggedText = TaggedTextUtility.HasTags(value);
            }
            else
            {
                var referenceValue = reference.GetValue(PropertyId);

                // Skip if empty
                if (referenceValue == null)
                {
                    // For required fields, the result is whatever HandleMissingRequiredField
                    // leaves in CachedTextUnits; optional fields yield null.
                    if (Required)
                        HandleMissingRequiredField(citation);
                    else
                        CachedTextUnits = null;

                    return CachedTextUnits;
                }

                // Collection values are joined with a semicolon and a space; for example, the
                // items a and b become "a; b".
                if (referenceValue is ICollection referenceValueCollection)
                {
                    value = string.Join("; ", referenceValueCollection.Cast<object>());
                }
                else
                {
                    value = referenceValue.ToString();
                }
            }

            // Skip if value is still empty
            if (string.IsNullOrEmpty(value))
            {
                if (Required)
                    HandleMissingRequiredField(citation);
                else
                    CachedTextUnits = null;

                return CachedTextUnits;
            }

            // Tagged text skips all URI rewriting and is converted directly into styled units.
            if (hasTaggedText)
            {
                // If the field have tagged texts
                CachedTextUnits = TextUnitCollectionUtility.TaggedTextToTextUnits(this, value, FontStyle);
            }
            else
            {
                // Protocol / Path wrapping handler
                if ((MakePathWrappable || SuppressPath || SuppressProtocol || SuppressWWW) 
                    && Uri.TryCreate(value, UriKind.Absolute, out var uri) && uri != null && uri.IsWellFormedOriginalString())
                {
                    // This branch runs only when at least one option is set and the value parses
                    // as an absolute, well-formed URI. Anything else falls through to the
                    // unchanged output below. The pieces come from Uri, so their case and escaping
                    // can differ from the stored text.
                    var protocol = uri.Scheme;
                    var path = uri.AbsolutePath;
                    var query = uri.Query;
                    var host = uri.Host;
                    var fragment = uri.Fragment;

                    string wwwLess = string.Empty;

                    string[] uriHostSplit = uri.Host.Split('.');

                    if (uriHostSplit.Count() > 0 && uriHostSplit[0].Equals("www", StringComparison.OrdinalIgnoreCase))
                    {
                        wwwLess = string.Join(".", uriHostSplit.Where((x, index) => index > 0));
                    }
                    else if (uriHostSplit.Count() > 0)
                    {
                        wwwLess = string.Join(".", uriHostSplit);
                    }

                    // U+200B, the zero-width space, is used as the break opportunity.
                    var insertZeroWidthSpace = '\u200b'.ToString();

                    // Previews never receive break characters, even when MakePathWrappable is set.
                    bool isPreview = citation is PreviewCitation || citation.CitationManager == null || citation.CitationManager.IsPreview;

                    var makePathWrappable = MakePathWrappable && !isPreview;

                    //Add Zero Width Space after each occurrence of [/ _ , ; : \ ~ -] if not already followed by one.
                    //C# uses the "$1" construct instead of "\1" known from JS for referring to a capture group.
                    if (makePathWrappable && !string.IsNullOrEmpty(path) && !path.Contains(insertZeroWidthSpace))
                    {
                        // Adds a zero-width space after each of / _ , ; : \ ~ - unless the next
                        // character is a zero-width space, another of these characters, or a dot.
                        // For example, /a/b-c gains one after each slash and after the hyphen. A
                        // path that already contains a zero-width space is left alone.
                        string expressionForPath = @"([/_,;:\\~-](?![\u200B/_,;:.\\~-]))";
                        path = Regex.Replace(path, expressionForPath, "$1" + insertZeroWidthSpace);
                    }

                    //Add Zero Width Space after each occurrence of [? & =] if not already followed by one.
                    if (makePathWrappable && !string.IsNullOrEmpty(query) && !query.Contains(insertZeroWidthSpace))
                    {
                        // Adds a zero-width space after ?, & and = unless another of these
                        // follows. For example, ?a=1&b=2 gains one after ?, each = and &.
                        string expressionForQuery = @"([?&=](?![?&=]))";
                        query = Regex.Replace(query, expressionForQuery, "$1" + insertZeroWidthSpace);
                    }

                    if (SuppressProtocol)
                        protocol = string.Empty;

                    // The :// separator is only appended when the scheme is kept.
                    if (!string.IsNullOrEmpty(protocol))
                        protocol += "://";

                    if (SuppressWWW)
                        host = wwwLess;

                    // User info and a non-default port are added back to the host here. wwwLess
                    // was built from the bare host, so these survive SuppressWWW.
                    if (!string.IsNullOrEmpty(uri.UserInfo))
                        host = uri.UserInfo + "@" + host;

                    if (!uri.IsDefaultPort)
                        host += ":" + uri.Port;

                    // SuppressPath clears the path and query, but the fragment is still output.
                    if (SuppressPath)
                    {
                        path = string.Empty;
                        query = string.Empty;
                    }

                    // Adds one zero-width space between the scheme separator and the host. The
                    // next line adds another after the host when a host is present, as long as
                    // neither side already has one.
                    string protocolInsertZeroWidthSpace = makePathWrappable && !string.IsNullOrEmpty(protocol) && !protocol.EndsWith(insertZeroWidthSpace) && !host.StartsWith(insertZeroWidthSpace) ? insertZeroWidthSpace : "";

                    //ADD ZERO_WIDTH_SPACE

                    string hostInsertZeroWidthSpace = makePathWrappable && !string.IsNullOrEmpty(host) && !protocol.EndsWith(insertZeroWidthSpace) && !host.StartsWith(insertZeroWidthSpace) ? insertZeroWidthSpace : "";

                    // A break after the path is only added when a query or fragment follows it;
                    // likewise, a break after the query requires a fragment.
                    string pathInsertZeroWidthSpace = makePathWrappable && !string.IsNullOrEmpty(path) && (!string.IsNullOrEmpty(query) || !string.IsNullOrEmpty(fragment)) && !path.EndsWith(insertZeroWidthSpace) && !query.StartsWith(insertZeroWidthSpace) ? insertZeroWidthSpace : "";

                    string queryInsertZeroWidthSpace = makePathWrappable && !string.IsNullOrEmpty(query) && !string.IsNullOrEmpty(fragment) && !query.EndsWith(insertZeroWidthSpace) ? insertZeroWidthSpace : "";

                    //Combine the wrapped protocol, path, query and fragment
                    var recombinedOnlineAddress = $"{protocol}{protocolInsertZeroWidthSpace}{host}{hostInsertZeroWidthSpace}{path}{pathInsertZeroWidthSpace}{query}{queryInsertZeroWidthSpace}{fragment}";

                    var fieldTextUnit = new FieldTextUnit(this, recombinedOnlineAddress);
                    fieldTextUnit.FontStyle = FontStyle;
                    CachedTextUnits = new TextUnitCollection { fieldTextUnit };
                }
                else
                {
                    // Values that are not rewritten are output exactly as read, in the element's
                    // font style.
                    var fieldTextUnit = new FieldTextUnit(this, value);
                    fieldTextUnit.FontStyle = FontStyle;
                    CachedTextUnits = new TextUnitCollection { fieldTextUnit };
                }
            }

            return CachedTextUnits;
        }

        internal override void Save(XmlWriterSafe w)
        {
            // The type attribute records the class name so the element can be matched to its class
            // when loaded. The options are written in lowercase for ReadElementContentAsBoolean in
            // the XML constructor.
            w.WriteStartElement("Element");
            w.WriteAttributeString("type", GetType().Name);
            base.Save(w);
            w.WriteElementString("MakePathWrappable", _makePathWrappable.ToString().ToLowerInvariant());
            w.WriteElementString("SuppressProtocol", _suppressProtocol.ToString().ToLowerInvariant());
            w.WriteElementString("SuppressWWW", _suppressWWW.ToString().ToLowerInvariant());
            w.WriteElementString("SuppressPath", _suppressPath.ToString().ToLowerInvariant());
            CitationStyle.SaveFontStyle(w, FontStyle, "FontStyle");
            w.WriteEndElement();
        }
    }
}
