/*
 * Holds the plain values of annotations, import groups and groups apart from the entities that own
 * them. Each holder has a Clone that copies its values into a new holder for another parent, and a
 * GetChanges that yields descriptors for compared values that differ from another holder. Each
 * also has a ReservedData property: once the parent has parsed its XML, it returns that document
 * saved back to text, and before that it returns the stored string. String values that may be null
 * read as empty, so the ordinal comparisons in GetChanges treat null and empty as equal.
 */
using System.Xml;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace ZenlaNia.Citavi
{
    [Serializable]
    internal class AnnotationData : CitaviEntityData
    {
        #region Field

        private string _reservedData;

        /// <summary>
        /// Starts as Annotation.DefaultColor and visible, matching the default of
        /// DataContractVisible.
        /// </summary>
        private Color _originalColor = Annotation.DefaultColor;
        private bool _visible = true;

        #endregion

        #region Method

        /// <summary>
        /// Reserved data is copied through the getter, so a parsed document on the source parent is
        /// carried over as its saved text.
        /// </summary>
        public AnnotationData Clone(Annotation parent)
        {
            return new AnnotationData(parent)
            {
                OriginalColor = OriginalColor,
                _reservedData = ReservedData,

                Visible = Visible,
            };
        }

        /// <summary>
        /// Reserved data is not compared; only color and visibility can be reported, in that order.
        /// </summary>
        public IEnumerable<AnnotationPropertyDescriptor> GetChanges(AnnotationData other)
        {
            if (OriginalColor != other.OriginalColor)
                yield return AnnotationPropertyDescriptor.OriginalColor;

            if (Visible != other.Visible)
                yield return AnnotationPropertyDescriptor.Visible;
        }
        #endregion

        #region Constructors

        public AnnotationData(Annotation annotation) : base(annotation)
        {
        }

        #endregion

        #region Properties

        public Color OriginalColor
        {
            get
            {
                return this._originalColor;
            }
            set
            {
                this._originalColor = value;
            }
        }

        public string ReservedData
        {
            get
            {
                var parent = this.Entity as Annotation;
                // Once the parent has parsed its reserved data, that document is the current value
                // and is saved to text on each read.
                if (parent._reservedData == null)
                    return this._reservedData;
                else
                {
                    return XmlReaderUtility.SaveToString(parent._reservedData);
                }
            }
            set
            {
                // Whitespace-only input is stored as null, so "  " and "" both read back as null
                // while the parent holds no parsed document.
                this._reservedData = string.IsNullOrWhiteSpace(value) == true ? null : value;
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
            }
        }
        #endregion
    }

    [Serializable]
    internal class ImportGroupData : CitaviEntityData
    {
        #region Field

        private string _notes;
        private string _reservedData;
        private string _source;

        #endregion

        #region Method

        /// <summary>
        /// Copies the raw notes and source fields, so null stays null in the copy; reserved data
        /// goes through the getter, as in AnnotationData.Clone.
        /// </summary>
        public ImportGroupData Clone(ImportGroup parent)
        {
            return new ImportGroupData(parent)
            {
                ImportGroupType = this.ImportGroupType,

                _notes = this._notes,
                _reservedData = ReservedData,
                _source = this._source

            };
        }

        /// <summary>
        /// Notes and Source are compared ordinally through their getters. A null on one side and an
        /// empty string on the other count as equal, while "A" and "a" differ.
        /// </summary>
        public IEnumerable<ImportGroupPropertyDescriptor> GetChanges(ImportGroupData other)
        {
            if (ImportGroupType != other.ImportGroupType)
                yield return ImportGroupPropertyDescriptor.ImportGroupType;

            if (Notes.Equals(other.Notes, StringComparison.Ordinal) == false)
                yield return ImportGroupPropertyDescriptor.Notes;
            if (Source.Equals(other.Source, StringComparison.Ordinal) == false)
                yield return ImportGroupPropertyDescriptor.Source;

        }
        #endregion

        #region Constructors

        public ImportGroupData(ImportGroup collection) : base(collection)
        {
        }

        #endregion

        #region Properties

        public ImportGroupType ImportGroupType
        {
            get;
            set;
        }

        public string Notes
        {
            get
            {
                // Null reads as empty, which the comparison in GetChanges relies on.
                return _notes ?? string.Empty;
            }
            set
            {
                _notes = value;
            }
        }

        public string ReservedData
        {
            get
            {
                var parent = this.Entity as ImportGroup;
                // Same rule as AnnotationData.ReservedData, with the parsed document taken from
                // the ImportGroup.
                if (parent._reservedData == null)
                    return this._reservedData;
                else
                {
                    return XmlReaderUtility.SaveToString(parent._reservedData);
                }
            }
            set
            {
                this._reservedData = string.IsNullOrWhiteSpace(value) == true ? null : value;
            }
        }

        public string Source
        {
            get
            {
                return _source ?? string.Empty;
            }
            set
            {
                _source = value;
            }
        }

        #endregion
    }

    [Serializable]
    internal class GroupData : CitaviEntityData
    {
        #region Field

        private string _name;
        private string _notes;
        private string _reservedData;

        #endregion

        #region Method

        /// <summary>
        /// Copies the display type and the raw name and notes; reserved data goes through the
        /// getter.
        /// </summary>
        public GroupData Clone(Group parent)
        {
            return new GroupData(parent)
            {
                DisplayType = DisplayType,

                _name = _name,
                _notes = _notes,
                _reservedData = ReservedData,

            };
        }

        /// <summary>
        /// Reports DisplayType, Name and Notes, in that order; reserved data is not compared.
        /// </summary>
        public IEnumerable<GroupPropertyDescriptor> GetChanges(GroupData other)
        {
            if (DisplayType != other.DisplayType)
                yield return GroupPropertyDescriptor.DisplayType;

            if (Name.Equals(other.Name, StringComparison.Ordinal) == false)
                yield return GroupPropertyDescriptor.Name;

            if (Notes.Equals(other.Notes, StringComparison.Ordinal) == false)
                yield return GroupPropertyDescriptor.Notes;
        }
        #endregion

        #region Constructors

        public GroupData(Group collection) : base(collection)
        {
        }

        #endregion

        #region Properties

        public GroupDisplayType DisplayType
        {
            get;
            set;
        }

        public string Name
        {
            get
            {
                // Null reads as empty, so a group whose name is null compares equal to one whose
                // name is an empty string.
                return _name ?? string.Empty;
            }
            set
            {
                _name = value;
            }
        }

        public string Notes
        {
            get
            {
                return _notes ?? string.Empty;
            }
            set
            {
                _notes = value;
            }
        }

        public string ReservedData
        {
            get
            {
                var parent = this.Entity as Group;
                // Same rule as the other holders, with the parsed document taken from the Group.
                if (parent._reservedData == null)
                    return this._reservedData;
                else
                {
                    return XmlReaderUtility.SaveToString(parent._reservedData);
                }
            }
            set
            {
                this._reservedData = string.IsNullOrWhiteSpace(value) == true ? null : value;
            }
        }

        #endregion
    }
}
