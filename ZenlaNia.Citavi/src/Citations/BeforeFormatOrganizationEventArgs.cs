/*
 * Carries one organization from a person field group to handlers before it is formatted. Handlers
 * can swap the organization, cancel, or change the name order and the text, font style and apply
 * condition placed before and after the name and the abbreviation. Each public setter stores its
 * value and sets Dirty; the value setters first return early on an unchanged value, so Dirty stays
 * false unless something really changed. Cancel and TextUnits never touch Dirty, and nothing here
 * clears it once set.
 */
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Citations
{
    public class BeforeFormatOrganizationEventArgs : System.EventArgs
    {
        /// <summary>
        /// The fields are internal backing fields, so assembly code can read or preset them without
        /// going through the setters. Writing them directly, as the constructor does for
        /// _organization, leaves Dirty false. Fields without an initializer start at their type's
        /// default value.
        /// </summary>
        internal Person _organization;
        internal OrganizationNameOrder _nameOrder;
        internal FontStyle _textBeforeNameFontStyle;
        internal TextBeforeAfterApplyCondition _textBeforeNameApplyCondition;
        internal FontStyle _nameFontStyle;
        internal FontStyle _textAfterNameFontStyle;
        internal TextBeforeAfterApplyCondition _textAfterNameApplyCondition;
        internal FontStyle _textBeforeAbbreviationFontStyle;
        internal TextBeforeAfterApplyCondition _textBeforeAbbreviationApplyCondition;
        internal FontStyle _abbreviationFontStyle;
        internal FontStyle _textAfterAbbreviationFontStyle;
        internal TextBeforeAfterApplyCondition _textAfterAbbreviationApplyCondition;
        /// <summary>
        /// The four text fields start as empty strings rather than null, so their getters return
        /// null only if someone assigns null, which the setters accept.
        /// </summary>
        internal string _textBeforeName = string.Empty;
        internal string _textAfterName = string.Empty;
        internal string _textBeforeAbbreviation = string.Empty;
        internal string _textAfterAbbreviation = string.Empty;
        /// <summary>
        /// Stays null until TextUnits is first read.
        /// </summary>
        internal TextUnitCollection _textUnits;

        /// <summary>
        /// Index and Group are fixed here and have no setters. The organization goes straight to
        /// the field, so creating the arguments does not mark them dirty.
        /// </summary>
        public BeforeFormatOrganizationEventArgs(Person organization, int index, PersonFieldGroup group)
        {
            _organization = organization;
            Index = index;
            Group = group;
        }

        #region Properties

        public Person Organization
        {
            get { return _organization; }
            // Unlike the other setters there is no equality check: assigning any organization,
            // even the current one, sets Dirty.
            set
            {
                _organization = value;
                Dirty = true;
            }
        }
        /// <summary>
        /// Only setters of this class can set it, and nothing resets it, so it records whether any
        /// tracked setting changed at least once during the handlers' run.
        /// </summary>
        public bool Dirty { get; private set; }
        /// <summary>
        /// The <see cref="PersonFieldGroup"/> containing the <see cref="Organization"/>.
        /// </summary>
        public PersonFieldGroup Group { get; }
        /// <summary>
        /// The index of <see cref="Organization"/> in its <see cref="Group"/>.
        /// </summary>
        public int Index { get; }
        /// <summary>
        /// Gets or sets a value indicating whether to cancel the formatting.
        /// </summary>
        public bool Cancel { get; set; }
        public OrganizationNameOrder NameOrder
        {
            get { return _nameOrder; }
            set
            {
                // Equal values return early, so a handler that re-applies the current order does
                // not set Dirty; every other value setter below uses the same check.
                if (value == _nameOrder)
                {
                    return;
                }

                _nameOrder = value;
                Dirty = true;
            }
        }
        public string TextBeforeName
        {
            get { return _textBeforeName; }
            set
            {
                // String == compares contents ordinally, so assigning an equal text held in a
                // different string instance still leaves Dirty false.
                if (value == _textBeforeName)
                {
                    return;
                }

                _textBeforeName = value;
                Dirty = true;
            }
        }
        public FontStyle TextBeforeNameFontStyle
        {
            get { return _textBeforeNameFontStyle; }
            set
            {
                if (value == _textBeforeNameFontStyle)
                {
                    return;
                }

                _textBeforeNameFontStyle = value;
                Dirty = true;
            }
        }
        public TextBeforeAfterApplyCondition TextBeforeNameApplyCondition
        {
            get { return _textBeforeNameApplyCondition; }
            set
            {
                if (value == _textBeforeNameApplyCondition)
                {
                    return;
                }

                _textBeforeNameApplyCondition = value;
                Dirty = true;
            }
        }
        public FontStyle NameFontStyle
        {
            get { return _nameFontStyle; }
            set
            {
                if (value == _nameFontStyle)
                {
                    return;
                }

                _nameFontStyle = value;
                Dirty = true;
            }
        }
        public string TextAfterName
        {
            get { return _textAfterName; }
            set
            {
                if (value == _textAfterName)
                {
                    return;
                }

                _textAfterName = value;
                Dirty = true;
            }
        }

        public FontStyle TextAfterNameFontStyle
        {
            get { return _textAfterNameFontStyle; }
            set
            {
                if (value == _textAfterNameFontStyle)
                {
                    return;
                }

                _textAfterNameFontStyle = value;
                Dirty = true;
            }
        }
        public TextBeforeAfterApplyCondition TextAfterNameApplyCondition
        {
            get { return _textAfterNameApplyCondition; }
            set
            {
                if (value == _textAfterNameApplyCondition)
                {
                    return;
                }

                _textAfterNameApplyCondition = value;
                Dirty = true;
            }
        }
        /// <summary>
        /// This property and the three after it mirror the name group for the abbreviation:
        /// separate text, font style and apply condition, each with the same change check and Dirty
        /// rule.
        /// </summary>
        public string TextBeforeAbbreviation
        {
            get { return _textBeforeAbbreviation; }
            set
            {
                if (value == _textBeforeAbbreviation)
                {
                    return;
                }

                _textBeforeAbbreviation = value;
                Dirty = true;
            }
        }
        public FontStyle TextBeforeAbbreviationFontStyle
        {
            get { return _textBeforeAbbreviationFontStyle; }
            set
            {
                if (value == _textBeforeAbbreviationFontStyle)
                {
                    return;
                }

                _textBeforeAbbreviationFontStyle = value;
                Dirty = true;
            }
        }
        public TextBeforeAfterApplyCondition TextBeforeAbbreviationApplyCondition
        {
            get { return _textBeforeAbbreviationApplyCondition; }
            set
            {
                if (value == _textBeforeAbbreviationApplyCondition)
                {
                    return;
                }

                _textBeforeAbbreviationApplyCondition = value;
                Dirty = true;
            }
        }
        public FontStyle AbbreviationFontStyle
        {
            get { return _abbreviationFontStyle; }
            set
            {
                if (value == _abbreviationFontStyle)
                {
                    return;
                }

                _abbreviationFontStyle = value;
                Dirty = true;
            }
        }
        public string TextAfterAbbreviation
        {
            get { return _textAfterAbbreviation; }
            set
            {
                if (value == _textAfterAbbreviation)
                {
                    return;
                }

                _textAfterAbbreviation = value;
                Dirty = true;
            }
        }
        public FontStyle TextAfterAbbreviationFontStyle
        {
            get { return _textAfterAbbreviationFontStyle; }
            set
            {
                if (value == _textAfterAbbreviationFontStyle)
                {
                    return;
                }

                _textAfterAbbreviationFontStyle = value;
                Dirty = true;
            }
        }
        public TextBeforeAfterApplyCondition TextAfterAbbreviationApplyCondition
        {
            get { return _textAfterAbbreviationApplyCondition; }
            set
            {
                if (value == _textAfterAbbreviationApplyCondition)
                {
                    return;
                }

                _textAfterAbbreviationApplyCondition = value;
                Dirty = true;
            }
        }
        /// <summary>
        /// Read-only with lazy creation, so the result is never null: the first read allocates an
        /// empty collection, and callers fill that collection in place. Adding units to it does not
        /// set Dirty.
        /// </summary>
        public TextUnitCollection TextUnits
        {
            get
            {
                if (_textUnits == null)
                {
                    _textUnits = new TextUnitCollection();
                }

                return _textUnits;
            }
        }
        #endregion
    }
}
