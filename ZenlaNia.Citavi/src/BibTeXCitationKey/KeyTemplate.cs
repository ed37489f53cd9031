/*
 * Holds the ordered key items for one reference type and builds a key by joining the output of
 * each real item. The owning collection sets Parent when it adds or clones the template, and
 * ToString uses Parent to choose between raw property ids and localized names. GenerateKeyAddition
 * keeps its letter-suffix state in three fields, and ResetKeyAddition must be called before each
 * new key. Load reads several XML layouts, Save writes one of them, and JSON serialization goes
 * through the public properties.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;

namespace ZenlaNia.Citavi.BibTeXCitationKey
{
    public class KeyTemplate
    {
        #region Properties

        /// <summary>
        /// Set by KeyTemplateCollection. It is left out of JSON and restored by the collection's
        /// OnDeserialized; when null, ToString prints raw enum names.
        /// </summary>
        private KeyTemplateCollection _parent;

        [DefaultValue(ReferenceTypeId.None)]
        public ReferenceTypeId ReferenceTypeId { get; set; }

        /// <summary>
        /// List order is segment order in the key. Items with ReferencePropertyId.None are
        /// placeholder slots that add nothing to a key.
        /// </summary>
        private List<KeyItem> _keyItems = new List<KeyItem>();
        public List<KeyItem> KeyItems
        {
            get { return _keyItems; }
            private set { _keyItems = value; }
        }

        /// <summary>
        /// True as soon as one item points at a real property. A template made only of placeholders
        /// is invalid.
        /// </summary>
        [JsonIgnore]
        public bool IsValid
        {
            get
            {
                foreach (var item in _keyItems)
                {
                    if (item.ReferencePropertyId != ReferencePropertyId.None)
                        return true;
                }
                return false;
            }
        }

        [JsonIgnore]
        internal KeyTemplateCollection Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Returns the first item with the id, or null, which is what Contains tests.
        /// </summary>
        public KeyItem this[ReferencePropertyId referencePropertyId]
        {
            get
            {
                foreach (var item in _keyItems)
                {
                    if (item.ReferencePropertyId == referencePropertyId)
                        return item;
                }
                return null;
            }
        }

        #endregion Properties

        [JsonConstructor]
        internal KeyTemplate()
        {
        }

        /// <summary>
        /// A new template starts with five None placeholders that Replace(int, KeyItem) overwrites
        /// by position. CreateTemplate fills slots 0 and 1 and leaves three placeholders.
        /// </summary>
        internal KeyTemplate(ReferenceTypeId referenceTypeId)
        {
            ReferenceTypeId = referenceTypeId;

            KeyItems.Add(KeyItem.CreateNew(ReferencePropertyId.None));
            KeyItems.Add(KeyItem.CreateNew(ReferencePropertyId.None));
            KeyItems.Add(KeyItem.CreateNew(ReferencePropertyId.None));
            KeyItems.Add(KeyItem.CreateNew(ReferencePropertyId.None));
            KeyItems.Add(KeyItem.CreateNew(ReferencePropertyId.None));
        }

        #region Methods

        /// <summary>
        /// Dropping placeholders shifts positions, so an index taken before CleanUp may point at a
        /// different item after it.
        /// </summary>
        public void CleanUp()
        {
            var keyItems = new List<KeyItem>();

            foreach (var keyItem in KeyItems)
            {
                if (keyItem.ReferencePropertyId != ReferencePropertyId.None)
                    keyItems.Add(keyItem);
            }

            _keyItems = keyItems;
        }

        public KeyTemplate Clone(KeyTemplateCollection newParent)
        {
            // The constructor's five placeholders are overwritten slot by slot; a source with more
            // items has the extra ones appended by Replace. A cleaned-up source with two items
            // therefore clones to those two clones plus three None placeholders.
            var keyTemplate = new KeyTemplate(ReferenceTypeId) { Parent = newParent };
            var index = 0;
            foreach (var keyItem in KeyItems)
            {
                keyTemplate.Replace(index, keyItem.Clone());
                index++;
            }
            return keyTemplate;
        }

        public bool Contains(ReferencePropertyId referencePropertyId)
        {
            return this[referencePropertyId] != null;
        }

        /// <summary>
        /// The loop runs over the argument's items. Positions past the end of this list count as
        /// equal only when the argument holds a None placeholder there. For example, a two-item
        /// template compared with its five-slot clone returns true.
        /// </summary>
        public bool Equals(KeyTemplate keyTemplate)
        {
            if (ReferenceTypeId != keyTemplate.ReferenceTypeId)
                return false;

            for (int i = 0; i < keyTemplate.KeyItems.Count; i++)
            {
                if (KeyItems.Count <= i)
                {
                    if (keyTemplate.KeyItems[i].ReferencePropertyId != ReferencePropertyId.None)
                        return false;
                }
                else if (!keyTemplate.KeyItems[i].Equals(KeyItems[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Placeholders are skipped, so the key is the direct join of each real item's text, with
        /// no separator apart from what the items themselves add.
        /// </summary>
        internal string GenerateKey(Reference reference)
        {
            var sb = new StringBuilder();
            //Generate the string
            foreach (var keyItem in KeyItems)
            {
                if (keyItem.ReferencePropertyId != ReferencePropertyId.None)
                    sb.Append(keyItem.GenerateKey(reference));
            }
            return sb.ToString();
        }
        /// <summary>
        /// _loopCounter, _loopList and _firstRound together hold the suffix position between calls.
        /// Only ResetKeyAddition restores their starting values.
        /// </summary>
        int _loopCounter = -1;
        List<int> _loopList = new List<int>();
        bool _firstRound = true;
        /// <summary>
        /// The counter maps to a letter through +97; for example, counter 2 gives 'c' (2 + 97 =
        /// 99). Each time the counter reaches a multiple of 26 the call returns "b" and advances
        /// the prefix entries in _loopList. After the first wrap _loopList holds 0, so counter 1
        /// then yields "ab".
        /// </summary>
        internal string GenerateKeyAddition()
        {
            _loopCounter++;
            var keyAddition = string.Empty;
            if (_loopCounter % 26 == 0)
            {
                if (!_firstRound)
                {
                    // Resetting to 0 keeps the counter inside one 26-letter cycle after each wrap.
                    _loopCounter = 0;
                    //recursive calculation like Excel
                    if (!_loopList.Any())
                        _loopList.Add(-1);

                    for (int i = 0; i < _loopList.Count; i++)
                    {
                        _loopList[i]++;
                        if (_loopList[i] > 26)
                        {
                            _loopList[i] = 0;
                            _loopList.Add(0);
                        }
                    }
                }
                _firstRound = false;
                return "b"; //the minimum ascii is "a" because "a" is the original documentCitation key
            }

            if (_loopList.Count > 0)
            {
                foreach (var item in _loopList)
                {
                    // Each prefix entry becomes one letter, and % 26 keeps it in the range 'a' to
                    // 'z'.
                    keyAddition += ((char)((item % 26) + 97)).ToString();
                }
            }

            keyAddition += ((char)((_loopCounter % 26) + 97)).ToString();
            return keyAddition;
        }

        /// <summary>
        /// -1 is ignored; it matches the value Remove returns when nothing was removed. An index at
        /// or past the end appends instead of replacing.
        /// </summary>
        public void Replace(int index, KeyItem keyItem)
        {
            if (index == -1)
                return;

            if (index >= KeyItems.Count)
            {
                KeyItems.Add(keyItem);
                return;
            }
            KeyItems.RemoveAt(index);
            KeyItems.Insert(index, keyItem);
        }
        /// <summary>
        /// Replaces the first item with the given id in place. If no item matches, the new item is
        /// appended at the end.
        /// </summary>
        public void Replace(ReferencePropertyId id, KeyItem keyItem)
        {
            int index = 0;

            foreach (var item in _keyItems)
            {
                if (item.ReferencePropertyId == id)
                    break;
                index++;
            }
            if (index >= KeyItems.Count)
            {
                KeyItems.Add(keyItem);
                return;
            }
            KeyItems.RemoveAt(index);
            KeyItems.Insert(index, keyItem);
        }

        /// <summary>
        /// Accepts a KeyTemplate element with a type attribute, a ReferenceTypeId element, or a
        /// BuiltInReferenceTypeKind element. Key items come either as KeyItem elements (with an
        /// attribute or a child id) or inside a KeyItems wrapper. Items are appended to the
        /// existing list, which is empty when the template comes from the parameterless
        /// constructor.
        /// </summary>
        internal void Load(XmlReader reader)
        {
            while (XmlReaderUtility.ReadToElement(reader))
            {
                switch (reader.Name)
                {
                    case "KeyTemplate":
                        if (!reader.HasAttributes)
                        {
                            // Inside the switch, continue moves on to the next element of the
                            // outer while loop.
                            continue;
                        }
                        reader.MoveToFirstAttribute();
                        ReferenceTypeId = EnumConverter.ConvertLegacyReferenceTypeName(reader.Value);
                        break;

                    case "ReferenceTypeId":
                        ReferenceTypeId = XmlReaderUtility.ReadEnum<ReferenceTypeId>(reader);
                        break;

                    case "BuiltInReferenceTypeKind":
                        ReferenceTypeId = EnumConverter.ConvertLegacyReferenceTypeName(reader.ReadString());
                        // Skips ahead to the KeyItems element so the elements in between are not
                        // read as template data.
                        reader.ReadToFollowing("KeyItems");
                        break;

                    case "KeyItem":
                        if (reader.HasAttributes)
                        {
                            reader.MoveToFirstAttribute();
                            var id = EnumConverter.ConvertReferencePropertyId(reader.Value);
                            // Ids that convert to None are dropped, so placeholders are never
                            // loaded from XML.
                            if (id == ReferencePropertyId.None)
                                continue;
                            reader.MoveToElement();
                            // ReadSubtree limits the item's Load to this element; closing the
                            // subtree reader leaves the outer reader at the element's end.
                            using (var subReader = reader.ReadSubtree())
                            {
                                var keyItem = KeyItem.CreateNew(id);
                                keyItem.Load(subReader);
                                KeyItems.Add(keyItem);
                            }
                            break;
                        }
                        using (var subReader = reader.ReadSubtree())
                        {
                            subReader.ReadToFollowing("ReferencePropertyId");
                            var id = EnumConverter.ConvertReferencePropertyId(subReader.ReadString());
                            // This continue leaves the using block, which disposes the subtree
                            // reader before the next element is read.
                            if (id == ReferencePropertyId.None)
                                continue;
                            var keyItem = KeyItem.CreateNew(id);
                            keyItem.Load(subReader);
                            KeyItems.Add(keyItem);
                        }
                        break;

                    case "KeyItems":
                        using (var subReader = reader.ReadSubtree())
                        {
                            while (subReader.ReadToFollowing("KeyItem"))
                            {
                                using (var itemReader = subReader.ReadSubtree())
                                {
                                    itemReader.ReadToFollowing("ReferencePropertyId");
                                    // A failure on one item is reported and that item is skipped;
                                    // the following items still load.
                                    try
                                    {
                                        var keyItem = KeyItem.CreateNew(XmlReaderUtility.ReadEnum<ReferencePropertyId>(itemReader));
                                        keyItem.Load(itemReader);
                                        KeyItems.Add(keyItem);
                                    }
                                    catch (Exception ex)
                                    {
                                        Telemetry.TrackException(ex);
                                    }
                                    continue;
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the index the item held before removal, or -1 when no item has the id.
        /// </summary>
        public int Remove(ReferencePropertyId referencePropertyId)
        {
            int index = -1;
            foreach (var item in _keyItems)
            {
                if (item.ReferencePropertyId == referencePropertyId)
                {
                    index = _keyItems.IndexOf(item);
                    _keyItems.Remove(item);
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Restores the starting state, so the next GenerateKeyAddition call takes the first-call
        /// path and returns "b".
        /// </summary>
        internal void ResetKeyAddition()
        {
            _loopCounter = -1;
            _loopList = new List<int>();
            _firstRound = true;
        }

        /// <summary>
        /// Writes the ReferenceTypeId-element layout, which Load reads through its ReferenceTypeId
        /// and KeyItems cases. Every item, including placeholders, is handed to KeyItem.Save.
        /// </summary>
        internal void Save(XmlWriterSafe writer)
        {
            writer.WriteStartElement("KeyTemplate");

            writer.WriteElementString("ReferenceTypeId", ReferenceTypeId.ToString());

            writer.WriteStartElement("KeyItems");
            foreach (var keyItem in KeyItems)
            {
                keyItem.Save(writer);
            }

            writer.WriteEndElement(); //KeyItems

            writer.WriteEndElement(); //KeyTemplate
        }

        /// <summary>
        /// Without a Parent the output is raw names, for example
        /// "[AuthorsOrEditorsOrOrganizations][YearResolved]" for the default template. With a
        /// Parent, custom fields take their name from the project and other fields from the
        /// reference type. The None template uses ReferenceType.Unknown.
        /// </summary>
        public string ToString(Project project)
        {
            var sb = new StringBuilder();
            foreach (var keyItem in KeyItems)
            {
                if (keyItem.ReferencePropertyId != ReferencePropertyId.None)
                {
                    if (Parent == null)
                    {
                        sb.AppendFormat("[{0}]", keyItem.ReferencePropertyId.ToString());
                    }
                    else
                    {
                        var descriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(keyItem.ReferencePropertyId);

                        var refType = ReferenceType.Unknown;
                        if (ReferenceTypeId != ReferenceTypeId.None)
                            refType = ReferenceType.GetReferenceType(ReferenceTypeId);

                        sb.AppendFormat("[{0}]", descriptor.IsCustomField ? descriptor.GetNameLocalized(project) : descriptor.GetNameLocalized(refType));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// With validateCoreFields set, returns false at the first empty value whose property is a
        /// core field, AuthorsOrEditorsOrOrganizations or YearResolved. Exceptions are reported,
        /// and the method then returns true.
        /// </summary>
        internal bool ValidateReference(Reference reference, bool validateCoreFields = false)
        {
            try
            {
                foreach (var keyItem in KeyItems)
                {
                    if (keyItem.ReferencePropertyId != ReferencePropertyId.None)
                    {
                        // A null property value is treated as an empty string.
                        var value = reference.GetValue(keyItem.ReferencePropertyId) == null ? string.Empty : reference.GetValue(keyItem.ReferencePropertyId).ToString();
                        //Not Empty AND
                        if (!string.IsNullOrEmpty(value) && !validateCoreFields)
                            return true;

                        //Empty, but need AuthorOrEditor
                        if (string.IsNullOrEmpty(value) && validateCoreFields)
                        {
                            var propertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(keyItem.ReferencePropertyId);
                            if ((propertyDescriptor.IsCoreField) ||
                            keyItem.ReferencePropertyId == ReferencePropertyId.AuthorsOrEditorsOrOrganizations ||
                            keyItem.ReferencePropertyId == ReferencePropertyId.YearResolved)
                            {
                                if (string.IsNullOrEmpty(value))
                                    return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
            return true;
        }

        #endregion Methods
    }
}
