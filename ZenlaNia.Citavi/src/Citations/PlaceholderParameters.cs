/*
 * Holds the settings of one placeholder: bibliography and paragraph switches, person-only and
 * year-only output, prefix, suffix, quotation type, page range, rule-set override and three
 * generic options. NumberingType and NumeralSystem have no storage of their own and read and write
 * through PageRange. Clone returns a new instance with the same property values.
 */
namespace ZenlaNia.Citavi.Citations
{
    public class PlaceholderParameters
    {
        /// <summary>
        /// The tagged-text, standard-prefix and standard-suffix flags default to true; every other
        /// setting starts at its type's default.
        /// </summary>
        private bool _useTaggedText = true;
        private bool _useStandardPrefix = true;
        private bool _useStandardSuffix = true;
        private RuleSetOverride _ruleSetOverride;

        #region Properties
        public bool BibOnly { get; set; }

        public bool NoBib { get; set; }

        public bool NoPar { get; set; }

        /// <summary>
        /// How the page range counts (pages, columns, paragraphs…); setting it updates PageRange.
        /// </summary>
        public NumberingType NumberingType
        {
            get { return PageRange.NumberingType; }
            // PageRange.Update returns a range that is assigned back, so setting NumberingType or
            // NumeralSystem replaces the PageRange property value. Reading either one goes through
            // the current PageRange.
            set { PageRange = PageRange.Update(value); }
        }

        /// <summary>
        /// The numerals the page range is written in; setting it updates PageRange.
        /// </summary>
        public NumeralSystem NumeralSystem
        {
            get { return PageRange.NumeralSystem; }
            set { PageRange = PageRange.Update(value); }
        }

        public bool Option1 { get; set; }
        public bool Option2 { get; set; }
        public bool Option3 { get; set; }

        public PageRange PageRange { get; set; }

        public bool PersonOnly { get; set; }

        public string Prefix { get; set; }

        public QuotationType QuotationType { get; set; }

        /// <summary>
        /// A plain property over _ruleSetOverride with no change tracking, like the rest of this
        /// class.
        /// </summary>
        public RuleSetOverride RuleSetOverride
        {
            get { return _ruleSetOverride; }
            set { _ruleSetOverride = value; }
        }

        public string Suffix { get; set; }
        public bool UseTaggedText
        {
            get { return _useTaggedText; }
            set { _useTaggedText = value; }
        }
        public bool UseStandardPrefix
        {
            get { return _useStandardPrefix; }
            set { _useStandardPrefix = value; }
        }
        public bool UseStandardSuffix
        {
            get { return _useStandardSuffix; }
            set { _useStandardSuffix = value; }
        }
        public bool YearOnly { get; set; }
        #endregion

        #region Methods
        public PlaceholderParameters Clone()
        {
            // Each stored property is assigned. NumberingType and NumeralSystem are left out
            // because they follow from PageRange.
            return new PlaceholderParameters
            {
                BibOnly = BibOnly,
                NoBib = NoBib,
                NoPar = NoPar,
                PageRange = PageRange,
                PersonOnly = PersonOnly,
                Prefix = Prefix,
                QuotationType = QuotationType,
                RuleSetOverride = RuleSetOverride,
                Suffix = Suffix,
                UseTaggedText = UseTaggedText,
                UseStandardPrefix = UseStandardPrefix,
                UseStandardSuffix = UseStandardSuffix,
                YearOnly = YearOnly,
                Option1 = Option1,
                Option2 = Option2,
                Option3 = Option3
            };
        }
        #endregion
    }
}
