/*
 * A citation-style field element that prints a reference's locations as one semicolon-separated
 * text unit in a chosen font style. Switches can leave out electronic, library or
 * private-collection locations. An element can be built with defaults, read from XML or copied
 * through Clone, and Save writes the same element names the XML constructor reads. Changing a
 * setting marks the owning citation style dirty for this component part, and GetTextUnits stores
 * its result in CachedTextUnits, clearing it to null on each early exit.
 */
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public class LocationsFieldElement : FieldElement, IHasFontStyle
    {
        private ZenlaNia.Drawing.FontStyle _fontStyle;
    

        /// <summary>
        /// All three location kinds are included by default, both in new elements and when the XML
        /// omits the matching element.
        /// </summary>
        private bool _includeElectronicLocations = true;

    

        private bool _includeLibraryLocations = true;

        private bool _includePrivateCollectionLocations = true;


        public LocationsFieldElement(ComponentPart componentPart)
            : base(componentPart, ReferencePropertyId.Locations)
        {
            _fontStyle = FontStyle.Regular;
        }

        /// <summary>
        /// Only the four names below set fields; other element names set nothing here. _fontStyle
        /// is not set to Regular in this path, so XML without a FontStyle element leaves the field
        /// at its default value.
        /// </summary>
        internal LocationsFieldElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion)
            : base(componentPart, r, savedSchemaVersion)
        {
            while (r.ReadToElement())
            {
                switch (r.Name)
                {
                    case "FontStyle":
                        _fontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                        break;
                    case "IncludeElectronicLocations":
                        _includeElectronicLocations = r.ReadElementContentAsBoolean();
                        break;
                    case "IncludeLibraryLocations":
                        _includeLibraryLocations = r.ReadElementContentAsBoolean();
                        break;
                    case "IncludePrivateCollectionLocations":
                        _includePrivateCollectionLocations = r.ReadElementContentAsBoolean();
                        break;
                }
            }
        }

        internal LocationsFieldElement(ComponentPart componentPart, LocationsFieldElement model)
            : base(componentPart, model)
        {
            _fontStyle = model._fontStyle;
            _includeElectronicLocations = model._includeElectronicLocations;
            _includeLibraryLocations = model._includeLibraryLocations;
            _includePrivateCollectionLocations = model._includePrivateCollectionLocations;
        }

        #region Methods

        /// <summary>
        /// Unchanged values return early. A new value is stored and, if the element belongs to a
        /// style, reported through SetDirty for this component part; the three Include setters
        /// follow the same rule.
        /// </summary>
        public FontStyle FontStyle
        {
            get { return _fontStyle; }
            set
            {
                if (value == _fontStyle)
                {
                    return;
                }

                _fontStyle = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }

            }
        }
        public bool IncludeElectronicLocations
        {
            get
            {
                return _includeElectronicLocations;
            }
            set
            {
                if (value == _includeElectronicLocations)
                {
                    return;
                }

                _includeElectronicLocations = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }
        public bool IncludeLibraryLocations
        {
            get
            {
                return _includeLibraryLocations;
            }
            set
            {
                if (value == _includeLibraryLocations)
                {
                    return;
                }

                _includeLibraryLocations = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }
        public bool IncludePrivateCollectionLocations
        {
            get
            {
                return _includePrivateCollectionLocations;
            }
            set
            {
                if (value == _includePrivateCollectionLocations)
                {
                    return;
                }

                _includePrivateCollectionLocations = value;
                if (CitationStyle != null)
                {
                    CitationStyle.SetDirty(true, ComponentPart);
                }
            }
        }

        public override FieldElement Clone(ComponentPart parent)
        {
            return new LocationsFieldElement(parent, this);
        }

        public override TextUnitCollection GetTextUnits(Citation citation, Template template)
        {
            if (SuppressOutput)
            {
                CachedTextUnits = null;
                return null;
            }

            // Each exit without output clears CachedTextUnits first, so no result from an earlier
            // call is kept.
            if (template == null || citation == null || citation.Reference == null)
            {
                CachedTextUnits = null;
                return null;
            }

            if (citation is PlaceholderCitation p1)
            {
                // A person-only placeholder citation hides this field when the template has a
                // structural person element and lacks the person-only condition. A year-only
                // citation does the same when the template has a date-time element and lacks the
                // year-only condition.
                if ((p1.PersonOnly && template.StructuralPersonFieldElement != null && !template.ContainsCondition(BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly)) ||
                    (p1.YearOnly && template.StructuralDateTimeFieldElement != null && !template.ContainsCondition(BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly)))
                {
                    CachedTextUnits = null;
                    return null;
                }
            }

            var reference = citation.Reference;
            // With parent-reference scope, the locations come from the parent reference; if that
            // is null, the method ends with no output.
            if (ComponentPart != null && ComponentPart.Scope == ComponentPartScope.ParentReference)
            {
                reference = citation.Reference.ParentReference;
            }

            if (reference == null)
            {
                CachedTextUnits = null;
                return null;
            }

            // The property value is taken as a sequence of Location and copied into a new list, so
            // the filters below remove items from the copy only.
            var locations = ((IEnumerable<Location>)reference
                .GetValue(PropertyId)).ToList();

            if (!_includeElectronicLocations) { locations.RemoveAll(item => item.LocationType == LocationType.ElectronicAddress); }
            if (!_includeLibraryLocations) { locations.RemoveAll(item => item.LocationType == LocationType.Library); }
            if (!_includePrivateCollectionLocations) { locations.RemoveAll(item => item.LocationType == LocationType.PrivateCollection); }

            var values = new List<string>();
            // Locations that are remote URIs are written in unescaped form; every other location
            // uses its own ToString.
            foreach (var location in locations)
            {
                //if it is an electronic location, convert to string without quotes
                if (location.LocationType == LocationType.ElectronicAddress && location.Address.LinkedResourceType == LinkedResourceType.RemoteUri)
                {
                    values.Add(location.Address.ToString(UriFormatStyle.Unescaped));
                } else
                {
                values.Add(location.ToString());
                }
            }

            // Example: two locations whose strings are A and B give "A; B". If filtering removed
            // everything, the result is empty.
            var formatted = string.Join("; ", values);

            if (string.IsNullOrEmpty(formatted))
            {
                // For a required field, HandleMissingRequiredField decides what CachedTextUnits
                // holds, and that value is returned. An optional field returns null.
                if (Required) HandleMissingRequiredField(citation);
                else CachedTextUnits = null;
                return CachedTextUnits;
            }

            var textUnit = new FieldTextUnit(this, formatted) { FontStyle = FontStyle };
            CachedTextUnits = new TextUnitCollection() { textUnit };
            return CachedTextUnits;
        }

        internal override void Save(XmlWriterSafe w)
        {
            w.WriteStartElement("Element");
            w.WriteAttributeString("type", GetType().Name);
            base.Save(w);

            CitationStyle.SaveFontStyle(w, FontStyle, "FontStyle");
            // Booleans are written in lowercase, the form ReadElementContentAsBoolean accepts when
            // the XML constructor reads them back. These element names must match that
            // constructor's switch cases.
            w.WriteElementString("IncludeElectronicLocations", _includeElectronicLocations.ToString().ToLowerInvariant());
            w.WriteElementString("IncludeLibraryLocations", _includeLibraryLocations.ToString().ToLowerInvariant());
            w.WriteElementString("IncludePrivateCollectionLocations", _includePrivateCollectionLocations.ToString().ToLowerInvariant());

            w.WriteEndElement();
        }
        #endregion
    }
}
