using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Instances can be serialized, so field changes affect stored data.
    /// </summary>
    [Serializable()]
    public class KnownCitationStyle : IComparable<KnownCitationStyle>
    {
        #region Variables

        /// <summary>
        /// Environment.NullDate marks a date that the file or source did not provide.
        /// </summary>
        private DateTime _createdOn = Environment.NullDate;
        private DateTime _modifiedOn = Environment.NullDate;
        #endregion

        #region Properties

        /// <summary>
        /// Static, so setting it changes Refresh behaviour for every instance.
        /// </summary>
        public static bool IsWordAddInContext { get; set; }

        /// <summary>
        /// Gets the (optional) abbreviations dictionary.
        /// </summary>
        public string Abbreviations { get; private set; }

        /// <summary>
        /// Gets the name of the style that this <see cref="CitationStyle"/> is based on.
        /// </summary>
        public string BasedOnStyleName { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="CitationStyle"/> is a built-in style or a custom style.
        /// </summary>
        /// <value>
        /// <c>true</c> if this <see cref="CitationStyle"/> is a built-in style; otherwise, <c>false</c> if it is a custom style.
        /// </value>
        public bool BuiltIn { get; private set; }

        /// <summary>
        /// Gets the citation system.
        /// </summary>
        public CitationSystem CitationSystem { get; private set; }

        /// <summary>
        /// Gets the <see cref="BackOffice.ConcentrationArea"/>.
        /// </summary>
        public ConcentrationArea ConcentrationArea { get; private set; }

        public string CreatedBy { get; private set; }

        /// <summary>
        /// Gets the date when the underlying XML file was created.
        /// </summary>
        /// <value>
        /// The date when the underlying XML file was created. If no such date information is provided, this value is <see cref="Environment.NullDate"/>.
        /// </value>
        public DateTime CreatedOn
        {
            get { return _createdOn; }
            private set
            {
                // Assigning the current value does nothing.
                if (value == _createdOn)
                    return;

                _createdOn = value;
            }
        }

        /// <summary>
        /// Gets the (optional) culture that defines the locale for the style.
        /// </summary>
        internal CultureInfo Culture { get; private set; }

        /// <summary>
        /// Gets the file name of the style.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets the help context.
        /// </summary>
        public string HelpContext { get; set; }

        /// <summary>
        /// Gets the unique identifier of the style.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the (optional) keywords (tags).
        /// </summary>
        public string Keywords { get; private set; }

        /// <summary>
        /// Gets the master ID.
        /// </summary>
        /// <value>
        /// The master ID, or <c>null</c> if the current style does not translate the master style.
        /// </value>
        public Guid? MasterId { get; private set; }

        /// <summary>
        /// Gets the person that has modified the XML file (for information only).
        /// </summary>
        public string ModifiedBy { get; private set; }

        /// <summary>
        /// Gets the date when the underlying XML file was last modified.
        /// </summary>
        /// <value>
        /// The date when the underlying XML file was last modified. If no such date information is provided, this value is <see cref="Environment.NullDate"/>.
        /// </value>
        public DateTime ModifiedOn
        {
            get { return _modifiedOn; }
            private set
            {
                // Assigning the current value does nothing.
                if (value == _modifiedOn)
                    return;

                _modifiedOn = value;
            }
        }

        /// <summary>
        /// Gets the name of the style.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the (optional) notes.
        /// </summary>
        public string Notes { get; private set; }

        /// <summary>
        /// Gets the (optional) preview.
        /// </summary>
        public CitationStylePreview Preview { get; internal set; }

        /// <summary>
        /// Gets the version of the XML file.
        /// </summary>
        public int Version { get; private set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Sets only the Id. Name stays null until something else assigns it.
        /// </summary>
        internal KnownCitationStyle(Guid id)
        {
            Id = id;
        }

        /// <summary>
        /// Copies every summary field from the fully loaded style.
        /// </summary>
        internal KnownCitationStyle(CitationStyle citationStyle)
        {
            Refresh(citationStyle);
        }

        internal KnownCitationStyle(BackOffice.CitationStyleInfo citationStyleInfo)
        {
            // Entries from the server listing carry only a name and an id, and are always treated
            // as built-in. The id string must parse as a GUID.
            Name = citationStyleInfo.Name;
            Id = new Guid(citationStyleInfo.Id);
            BuiltIn = true;
        }

        internal KnownCitationStyle(string path)
        {
            FileName = path;
            // The file must exist and be well-formed XML. The reader is disposed even if Load
            // throws.
            using (var xr = XmlReader.Create(path))
                Load(xr);

            // Fallback when the file has no Name element or it is empty. For example,
            // "Styles\Harvard.xml" becomes "Harvard". This keeps Name non-null for sorting.
            if (string.IsNullOrEmpty(Name))
                Name = Path.GetFileNameWithoutExtension(path);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="other">The other.</param>
        public int CompareTo(KnownCitationStyle other) => Name.CompareTo(other.Name);

        /// <summary>
        /// Loads the specified XmlReader.
        /// </summary>
        /// <param name="r">The XmlReader.</param>
        private void Load(XmlReader r)
        {
            r.MoveToContent();

            // CitationStyle attributes
            r.MoveToFirstAttribute();
            // The root element's first attribute is taken as the style Id, so it must be a GUID
            // string or the constructor throws. A later "Id" child element overrides it.
            Id = new Guid(r.ReadContentAsString());

            // Child elements
            while (r.ReadToElement())
            {
                // Only direct children of the root are read. Elements with the same names nested
                // deeper are skipped, so they cannot overwrite these values.
                if (r.Depth != 1) continue;
                switch (r.Name)
                {
                    case "Abbreviations":
                        Abbreviations = r.ReadElementContentAsString();
                        break;
                    case "BasedOnStyleName":
                        BasedOnStyleName = r.ReadElementContentAsString();
                        break;
                    case "BuiltIn":
                        BuiltIn = r.ReadElementContentAsBoolean();
                        break;
                    case "CitationSystem":
                        CitationSystem = StringUtility.ParseEnum<CitationSystem>(r.ReadString());
                        break;
                    case "ConcentrationArea":
                        ConcentrationArea = StringUtility.ParseEnum<ConcentrationArea>(r.ReadString());
                        break;
                    // This is the element name older style files use. Its text is mapped by the
                    // converter rather than parsed as the enum name.
                    case "ConcentrationAreas": // Case for Citavi 5 style files
                        ConcentrationArea = TransformerConverter.ParseConcentrationArea(r.ReadElementContentAsString());
                        break;
                    case "CreatedBy":
                        // Surrounding newlines, tabs and spaces from indented XML are trimmed
                        // here. Name, Notes and Keywords are stored untrimmed.
                        CreatedBy = r.ReadElementContentAsString().Trim('\n', '\t', ' ');
                        break;
                    case "CreatedOn":
                        // File dates are converted to local time, so values read here compare
                        // directly with dates copied in Refresh.
                        CreatedOn = r.ReadElementContentAsDateTime().ToLocalTime();
                        break;
                    case "Culture":
                        // An unknown culture name throws CultureNotFoundException and aborts
                        // loading the whole file.
                        Culture = new CultureInfo(r.ReadElementContentAsString());
                        break;
                    case "HelpContext":
                        HelpContext = r.ReadString().Trim('\n', '\t', ' ');
                        break;
                    case "Id":
                        Id = new Guid(r.ReadString());
                        break;
                    case "Keywords":
                        Keywords = r.ReadElementContentAsString();
                        break;
                    case "MasterId":
                        var masterId = r.ReadElementContentAsString();
                        // An empty element means the style translates no master, so it yields null
                        // rather than Guid.Empty.
                        if (string.IsNullOrEmpty(masterId))
                            MasterId = null;
                        else
                            MasterId = new Guid(masterId);
                        break;
                    case "ModifiedBy":
                        ModifiedBy = r.ReadElementContentAsString().Trim('\n', '\t', ' ');
                        break;
                    case "ModifiedOn":
                        ModifiedOn = r.ReadElementContentAsDateTime().ToLocalTime();
                        break;
                    case "Name":
                        // Read as raw text with no culture handling, so the file's Name is used as
                        // is.
                        Name = r.ReadString(); // Name is not localizable
                        break;
                    case "Notes":
                        Notes = r.ReadElementContentAsString();
                        break;
                    case "ContentVersion":
                        // A dotted value such as "5.0.1" comes from an older file that has no
                        // content version and maps to 1. A plain integer such as "12" becomes 12.
                        // Any other text, including an empty element, makes Convert.ToInt32 throw.
                        var version = r.ReadElementContentAsString();

                        // Does the version contain a dot?
                        if (version.IndexOf(".") != -1) // Then it is a Citavi 5 file without a content version
                            Version = 1;
                        else
                            Version = Convert.ToInt32(version);
                        break;
                }
            }
        }

        /// <summary>
        /// Refreshes the specified citation style.
        /// </summary>
        /// <param name="citationStyle">The citation style.</param>
        internal void Refresh(CitationStyle citationStyle)
        {
            Abbreviations = citationStyle.Abbreviations;
            BasedOnStyleName = citationStyle.BasedOnStyleName;
            BuiltIn = citationStyle.BuiltIn;
            CitationSystem = citationStyle.CitationSystem;
            ConcentrationArea = citationStyle.ConcentrationArea;
            CreatedBy = citationStyle.CreatedBy;
            CreatedOn = citationStyle.CreatedOn;
            Culture = citationStyle.Culture;
            FileName = citationStyle.FileName;
            HelpContext = citationStyle.HelpContext;
            FileName = citationStyle.FileName;
            Id = citationStyle.Id;
            Keywords = citationStyle.Keywords;
            MasterId = citationStyle.MasterId;
            ModifiedBy = citationStyle.ModifiedBy;
            ModifiedOn = citationStyle.ModifiedOn;
            Name = citationStyle.Name;
            Notes = citationStyle.Notes;
            HelpContext = citationStyle.HelpContext;

            // In the Word add-in context the preview is not copied, so any existing Preview stays
            // unchanged.
            if (!IsWordAddInContext)
                Preview = citationStyle.Preview;
            // The style's ContentVersion maps onto Version, matching the "ContentVersion" element
            // read from files.
            Version = citationStyle.ContentVersion;
        }

        public override string ToString() => Name;
        #endregion
    }
}
