/*
 * Holds the key templates, at most one per reference type, together with shared settings:
 * characters to strip, normalization and auto update. The indexer resolves a template for a type,
 * falling back to the None template and creating defaults when needed. Save and Load carry the
 * settings through XML; Export and Import wrap them and restore a clone on failure. JSON uses
 * Items, and OnDeserialized reattaches Parent. Reset and CreateTemplate give defaults that differ
 * for BibTeX keys.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace ZenlaNia.Citavi.BibTeXCitationKey
{
    [Serializable]
    [JsonObject]
    public class KeyTemplateCollection : IEnumerable<KeyTemplate>
    {
        #region Properties

        public bool AutoUpdate { get; set; }
        public List<char> CharsToRemove { get; set; }

        /// <summary>
        /// Order is insertion order, and Equals compares templates by position in this list.
        /// </summary>
        private List<KeyTemplate> _innerList = new List<KeyTemplate>();

        [JsonIgnore]
        public int Count => _innerList.Count;

        /// <summary>
        /// Private, so the list can only be changed from outside through Add, Remove and Replace.
        /// JsonProperty still lets Newtonsoft read and write it.
        /// </summary>
        [JsonProperty]
        private List<KeyTemplate> Items
        {
            get => _innerList;
            set => _innerList = value;
        }

        public bool IsBibTeXKey { get; set; }
        public bool NormalizeKeys { get; set; }
        /// <summary>
        /// Reading can change the collection: an empty collection is reset first. A type with no
        /// template of its own gets the None template; for example, a lookup for any type on a
        /// freshly reset collection returns the default None template.
        /// </summary>
        public KeyTemplate this[ReferenceTypeId builtInReferenceType]
        {
            get
            {
                if (Count == 0)
                    Reset();

                foreach (var keyTemplate in this)
                {
                    if (keyTemplate.ReferenceTypeId == builtInReferenceType)
                        return keyTemplate;
                }

                foreach (var keyTemplate in this)
                {
                    if (keyTemplate.ReferenceTypeId == ReferenceTypeId.None)
                        return keyTemplate;
                }

                // Reached only when templates exist but neither the requested type nor None has
                // one.
                Add(CreateTemplate(ReferenceTypeId.None));
                return _innerList.Where(i => i.ReferenceTypeId == ReferenceTypeId.None).FirstOrDefault();
            }
        }

        #endregion Properties

        #region Constructor

        [JsonConstructor]
        public KeyTemplateCollection()
        {
            CharsToRemove = new List<char>();
        }

        public KeyTemplateCollection(bool isBibTeXKey)
        {
            IsBibTeXKey = isBibTeXKey;
            CharsToRemove = new List<char>();
        }

        #endregion Constructor

        #region Methods

        public void Add(KeyTemplate keyTemplate)
        {
            // Adding a type that is already present removes the old template, so the new one ends
            // up at the end of the list.
            if (Contains(keyTemplate.ReferenceTypeId))
                Remove(keyTemplate.ReferenceTypeId);

            keyTemplate.Parent = this;
            _innerList.Add(keyTemplate);
        }

        public void Clear()
        {
            _innerList.Clear();
        }

        public KeyTemplateCollection Clone()
        {
            // IsBibTeXKey is passed through the constructor, CharsToRemove is copied into a new
            // list, and each template is cloned with the new collection as its parent.
            var keyTemplateCollection = new KeyTemplateCollection(IsBibTeXKey);
            keyTemplateCollection.CharsToRemove = CharsToRemove != null ? new List<char>(CharsToRemove) : new List<char>();
            keyTemplateCollection.NormalizeKeys = NormalizeKeys;
            keyTemplateCollection.AutoUpdate = AutoUpdate;
            foreach (var item in this)
            {
                keyTemplateCollection.Add(item.Clone(keyTemplateCollection));
            }
            return keyTemplateCollection;
        }

        public bool Contains(ReferenceTypeId builtInReferenceType)
        {
            foreach (var keyTemplate in this)
            {
                if (keyTemplate.ReferenceTypeId == builtInReferenceType)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Fills slot 0 with a single-person author item (no first-name characters, up to 100
        /// last-name characters) and slot 1 with the year, leaving three placeholders. BibTeX keys
        /// use "." as the separators and no " et al." text. Other keys add " et al." when
        /// abbreviated and format the year as "yyyy" after a space.
        /// </summary>
        public KeyTemplate CreateTemplate(ReferenceTypeId referenceTypeId)
        {
            var keyTemplate = new KeyTemplate(referenceTypeId);

            var author = new PersonKeyItem(ReferencePropertyId.AuthorsOrEditorsOrOrganizations);
            if (IsBibTeXKey)
            {
                author.PersonListElement.AbbreviateText = string.Empty;
                author.PersonElement1.TextBetweenPersons = ".";
            }
            else
                author.PersonListElement.AbbreviateText = " et al.";

            author.PersonListElement.MaxPersonCount = 1;
            author.PersonListElement.AbbreviateAfterPersonIndex = 1;
            author.PersonElement1.FirstNameCharCount = 0;
            author.PersonElement1.LastNameCharCount = 100;
            author.PersonElement1.FormatEndIndex = -1;
            keyTemplate.Replace(0, author);

            var year = new DateKeyItem(ReferencePropertyId.YearResolved);
            if (IsBibTeXKey)
                year.TextBefore = ".";
            else
            {
                year.TextBefore = " ";
                year.FormatDate = true;
                year.DateTimePattern = "yyyy";
            }
            // Parent is set here as well as in Add, so a template that is never added still gets
            // localized names in ToString.
            keyTemplate.Parent = this;
            keyTemplate.Replace(1, year);

            return keyTemplate;
        }

        /// <summary>
        /// Wraps Save output in a KeyTemplateSettings root with a Version element, which Load does
        /// not act on. Returns false, after reporting, on any exception.
        /// </summary>
        public bool Export(string filename)
        {
            try
            {
                using (var writer = XmlWriterSafe.Create(filename, new XmlWriterSettings { Encoding = Encoding.UTF8, Indent = true }))
                {
                    writer.WriteStartElement("KeyTemplateSettings");
                    writer.WriteElementString("Version", Environment.InformationalVersion.ToString());
                    Save(writer);
                    writer.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// CharsToRemove is compared by count and membership, so ['a','b'] equals ['b','a'].
        /// Templates are compared by position. IsBibTeXKey is not compared.
        /// </summary>
        public bool Equals(KeyTemplateCollection keyTemplateCollection)
        {
            if (
                keyTemplateCollection.Count != Count ||
                keyTemplateCollection.NormalizeKeys != NormalizeKeys ||
                keyTemplateCollection.AutoUpdate != AutoUpdate ||
                keyTemplateCollection.CharsToRemove.Count != CharsToRemove.Count)
                return false;

            foreach (var item in CharsToRemove)
            {
                if (!keyTemplateCollection.CharsToRemove.Contains(item))
                    return false;
            }

            for (int i = 0; i < Count; i++)
            {
                if (!keyTemplateCollection._innerList[i].Equals(_innerList[i]))
                    return false;
            }

            return true;
        }

        public bool Import(string filename)
        {
            // The snapshot is taken before clearing, so a failed Load can be undone through
            // Replace.
            var clone = Clone();

            try
            {
                Clear();
                // AutoUpdate and NormalizeKeys are not cleared; they keep their values unless the
                // file sets them.
                CharsToRemove.Clear();
                using (var reader = XmlReader.Create(filename))
                {
                    Load(reader);
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                Replace(clone);
                return false;
            }
            return true;
        }

        public bool Import(System.IO.Stream stream)
        {
            // Same rollback as the file overload, reading from the stream instead.
            var clone = Clone();

            try
            {
                Clear();
                CharsToRemove.Clear();
                using (var reader = XmlReader.Create(stream))
                {
                    Load(reader);
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
                Replace(clone);
                return false;
            }
            return true;
        }

        public void Load(XmlReader reader)
        {
            // An empty element yields default settings rather than an empty collection.
            if (reader.IsEmptyElement)
            {
                Reset();
                return;
            }
            while (XmlReaderUtility.ReadToElement(reader))
            {
                switch (reader.Name)
                {
                    case "AutoUpdate":
                        // Convert.ToBoolean accepts "true" and "false" in any letter case, which
                        // includes the lowercase form Save writes.
                        AutoUpdate = Convert.ToBoolean(reader.ReadString());
                        continue;

                    case "CharsToRemove":
                        CharsToRemove.Clear();
                        using (var subReader = reader.ReadSubtree())
                        {
                            while (XmlReaderUtility.ReadToElement(subReader))
                            {
                                if (subReader.IsEmptyElement)
                                    continue;

                                if (subReader.Name == "CharToRemove")
                                {
                                    // Save stores a space as "..", and that value is mapped back
                                    // here. Convert.ToChar throws on any other text that is not
                                    // exactly one character, and Import then rolls back.
                                    var character = subReader.ReadElementContentAsString();

                                    //This condition is for backwards compatibility. This change was introduced with Version 1.5.0.0
                                    if (character == "..")
                                        CharsToRemove.Add(' ');
                                    else
                                        CharsToRemove.Add(Convert.ToChar(character));

                                }
                            }
                        }
                        continue;

                    case "KeyTemplate":
                        using (var subReader = reader.ReadSubtree())
                        {
                            var keyTemplate = new KeyTemplate();
                            keyTemplate.Load(subReader);
                            // Add replaces any earlier template of the same type, so the last one
                            // in the file wins.
                            Add(keyTemplate);
                        }
                        continue;

                    case "NormalizeKeys":
                    // Both element names set the same flag.
                    case "Normalize":
                        NormalizeKeys = Convert.ToBoolean(reader.ReadString());
                        continue;
                }
            }
        }

        /// <summary>
        /// Parent is marked JsonIgnore, so after JSON deserialization each template's
        /// back-reference is restored here.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            foreach (var item in _innerList)
            {
                item.Parent = this;
            }
        }

        /// <summary>
        /// Templates are cloned, so later edits to the source do not reach this collection;
        /// IsBibTeXKey is not copied. A null source leads to Reset, which applies this collection's
        /// own BibTeX or non-BibTeX defaults.
        /// </summary>
        internal void Replace(KeyTemplateCollection keyTemplates)
        {
            _innerList = new List<KeyTemplate>();
            CharsToRemove = new List<char>();
            if (keyTemplates != null)
            {
                AutoUpdate = keyTemplates.AutoUpdate;
                NormalizeKeys = keyTemplates.NormalizeKeys;
                foreach (var keyTemplate in keyTemplates)
                {
                    Add(keyTemplate.Clone(this));
                }
                if (keyTemplates.CharsToRemove != null)
                    CharsToRemove.AddRange(keyTemplates.CharsToRemove);
            }
            else
                Reset();
        }

        public void Remove(ReferenceTypeId referenceTypeId)
        {
            foreach (var item in this)
            {
                if (item.ReferenceTypeId == referenceTypeId)
                {
                    _innerList.Remove(item);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes every occurrence of each listed character. With the BibTeX list, "van Dyke-2001"
        /// becomes "vanDyke2001".
        /// </summary>
        internal void RemoveChars(ref string key)
        {
            try
            {
                foreach (var character in CharsToRemove)
                {
                    key = key.Replace(character.ToString(), string.Empty);
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// Leaves exactly one template, the None default. BibTeX collections strip brackets,
        /// quotes, separators and spaces, normalize and do not auto update; other collections auto
        /// update and do not normalize.
        /// </summary>
        public void Reset()
        {
            Clear();
            Add(CreateTemplate(ReferenceTypeId.None));
            CharsToRemove = new List<char>();
            if (IsBibTeXKey)
            {
                var bc = new char[] { '/', '\\', '#', '%', '\'', '|', ',', '=', '{', '}', '"', ' ', '-', '[', ']', '(', ')' };
                CharsToRemove.AddRange(bc);
                NormalizeKeys = true;
                AutoUpdate = false;
            }
            else
            {
                AutoUpdate = true;
                NormalizeKeys = false;
            }
        }

        public void Save(XmlWriterSafe writer)
        {
            // Booleans are written in lowercase; Load reads them back with Convert.ToBoolean.
            writer.WriteElementString("AutoUpdate", AutoUpdate.ToString().ToLowerInvariant());

            writer.WriteStartElement("CharsToRemove");
            foreach (var keyTemplate in CharsToRemove)
            {
                //This condition is for backwards compatibility. This change was introduced with Version 1.5.0.0
                if (keyTemplate == ' ')
                    writer.WriteElementString("CharToRemove", "..");
                else
                    writer.WriteElementString("CharToRemove", keyTemplate.ToString());
            }
            writer.WriteEndElement();

            writer.WriteElementString("NormalizeKeys", NormalizeKeys.ToString().ToLowerInvariant());
            // Load has no case for KeyTemplates itself and acts on the KeyTemplate elements it
            // meets.
            writer.WriteStartElement("KeyTemplates");
            foreach (var keyTemplate in this)
            {
                keyTemplate.Save(writer);
            }
            writer.WriteEndElement();
        }

        public IEnumerator<KeyTemplate> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        #endregion Methods
    }
}
