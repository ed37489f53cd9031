/*
 * A fixed piece of text in a citation template, with its own font style and apply condition, plus
 * an optional attribute and linked FieldElement. Changes to ApplyCondition, FontStyle and Text
 * raise PropertyChanged and mark the CitationStyle dirty. GetTextUnits turns the text into a
 * single LiteralTextUnit and caches it until ClearCache. It is saved to and loaded from XML as
 * ApplyCondition, FontStyle and Text, in that order.
 */
using System;
using ZenlaNia.Drawing;
using System.ComponentModel;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public class LiteralElement : IElement, IGetTextUnits, IGetCachedTextUnits, IElementInternal, IXmlSaveable, INotifyPropertyChanged, IHasFontStyle
    {
        #region Properties
        ElementApplyCondition _applyCondition;

        /// <summary>
        /// Setting the current value does nothing; a change notifies listeners first and then marks
        /// the style dirty for this ComponentPart.
        /// </summary>
        public ElementApplyCondition ApplyCondition
        {
            get { return _applyCondition; }
            set
            {
                if (value == ApplyCondition)
                    return;

                _applyCondition = value;

                OnPropertyChanged("ApplyCondition");

                //Mark CitationStyle as dirty
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);
            }
        }

        public CitationStyle CitationStyle
        {
            get { return ComponentPart.CitationStyle; }
        }

        public ComponentPart ComponentPart
        {
            get { return _componentPart; }
        }

        protected TextUnitCollection CachedTextUnits
        {
            get { return _cachedTextUnits; }
        }

        /// <summary>
        /// New literals start with the style's default font style; the XML and copy constructors
        /// may overwrite it.
        /// </summary>
        FontStyle _fontStyle = CitationStyle.DefaultFontStyle;
        public FontStyle FontStyle
        {
            get { return _fontStyle; }
            set
            {
                if (value == _fontStyle)
                    return;

                _fontStyle = value;

                OnPropertyChanged("FontStyle");

                //Mark CitationStyle as dirty
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);
            }
        }

        string _id;
        /// <summary>
        /// Lazily assigned a new GUID on first read when none was copied, then kept.
        /// </summary>
        public string Id
        {
            get
            {
                if (string.IsNullOrEmpty(_id))
                    _id = Guid.NewGuid().ToString();

                return _id;
            }
        }

        /// <summary>
        /// Carried into each LiteralTextUnit as OriginIElement and copied by the copy constructor.
        /// </summary>
        public FieldElement FieldElement { get; set; }

        /// <summary>
        /// Carried into each LiteralTextUnit as OriginAttribute and copied by the copy constructor.
        /// </summary>
        public string Attribute { get; set; }

        public bool SuppressOutput
        {
            get { return _suppressOutput; }
            set
            {
                if (value == _suppressOutput)
                    return;

                _suppressOutput = value;
            }
        }

        string _text;

        /// <summary>
        /// Gets or sets the literal text.
        /// </summary>
        /// <value>The literal text.</value>
        public string Text
        {
            get { return _text; }
            set
            {
                value = StringUtility.Clean(value, false);

                if (value.Equals(_text, StringComparison.Ordinal))
                    return;

                _text = value;

                OnPropertyChanged("Text");

                //Mark CitationStyle as dirty
                if (CitationStyle != null)
                    CitationStyle.SetDirty(true, ComponentPart);
            }
        }
        #endregion

        #region Constructors
        public LiteralElement(ComponentPart componentPart, string text) : this(componentPart, text, ElementApplyCondition.Always) { }

        /// <summary>
        /// Text is cleaned as in the Text setter, but the setter is bypassed, so construction
        /// raises no event and marks nothing dirty.
        /// </summary>
        public LiteralElement(ComponentPart componentPart, string text, ElementApplyCondition applyCondition)
        {
            _componentPart = componentPart;

            _text = StringUtility.Clean(text, false);
            _applyCondition = applyCondition;
        }

        internal LiteralElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion)
        {
            _componentPart = componentPart;

            // Reads child elements until Text and then returns. Elements before Text fill
            // ApplyCondition and FontStyle, and anything after Text is left on the reader for the
            // caller.
            while (r.Read())
            {
                if (r.NodeType == XmlNodeType.Element)
                {
                    switch (r.Name)
                    {
                        case "ApplyCondition":
                            _applyCondition = r.ReadEnum<ElementApplyCondition>();
                            break;
                        case "FontStyle":
                            _fontStyle = CitationStyle.LoadFontStyle(r, savedSchemaVersion);
                            break;
                        case "Text":
                            _text = r.ReadElementContentAsString();
                            return;
                    }
                }
            }
        }

        internal LiteralElement(ComponentPart componentPart, LiteralElement model)
        {
            _componentPart = componentPart;

            // Filter clones keep the model's Id; other copies get a new GUID.
            if (componentPart != null && componentPart.IsFilterComponentPartClone)
                _id = model.Id;
            else
                _id = Guid.NewGuid().ToString();

            _applyCondition = model._applyCondition;
            _fontStyle = model._fontStyle;

            _text = model.Text;
            FieldElement = model.FieldElement;
            Attribute = model.Attribute;

            _suppressOutput = model._suppressOutput;
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null componentPart clones onto this element's own ComponentPart.
        /// </summary>
        public LiteralElement Clone(ComponentPart componentPart = null)
        {
            if (componentPart == null)
                componentPart = ComponentPart;

            return new LiteralElement(componentPart, this);
        }

        public LiteralTextUnit GetLiteralTextUnit()
        {
            return new LiteralTextUnit(this) { OriginComponentPart = this.ComponentPart, OriginIElement = this.FieldElement, OriginAttribute = this.Attribute };
        }

        /// <summary>
        /// Suppressed output and empty text both yield null and clear the cache; otherwise the
        /// cache holds exactly one text unit.
        /// </summary>
        public TextUnitCollection GetTextUnits(Citation citation, Template template)
        {
            if (SuppressOutput)
            {
                _cachedTextUnits = null;
                return null;
            }

            if (string.IsNullOrEmpty(Text))
            {
                _cachedTextUnits = null;
                return null;
            }

            _cachedTextUnits = new TextUnitCollection { GetLiteralTextUnit() };
            return _cachedTextUnits;
        }

        void Save(XmlWriterSafe w)
        {
            Save(w, "Element");
        }

        /// <summary>
        /// Writes a start element named localName with a type attribute holding the class name. It
        /// then writes ApplyCondition, FontStyle and Text in the order the XML constructor expects,
        /// with Text last because reading stops there.
        /// </summary>
        internal void Save(XmlWriterSafe w, string localName)
        {
            //This overload is used for saving down LiteralElements that have an IElement value assigned
            //without having to create a new object by going through FilterComponentPart.Clone()
            w.WriteStartElement(localName);

            w.WriteAttributeString("type", this.GetType().Name);

            w.WriteElementString("ApplyCondition", ApplyCondition.ToString());
            CitationStyle.SaveFontStyle(w, FontStyle, "FontStyle");
            w.WriteElementString("Text", Text);

            w.WriteEndElement();
        }

        internal void SetComponentPart(ComponentPart componentPart)
        {
            _componentPart = componentPart;
        }
        #endregion

        #region Fields
        ComponentPart _componentPart;

        [NonSerialized]
        TextUnitCollection _cachedTextUnits;

        [NonSerialized]
        bool _suppressOutput;
        #endregion

        #region IXmlSaveable Implementation
        void IXmlSaveable.Save(System.Xml.XmlWriterSafe w)
        {
            Save(w);
        }
        #endregion

        #region IGetCachedTextUnits Implementation
        TextUnitCollection IGetCachedTextUnits.CachedTextUnits
        {
            get { return CachedTextUnits; }
        }

        /// <summary>
        /// Resets the cache and the suppression flag so the next GetTextUnits call recomputes.
        /// </summary>
        void IGetCachedTextUnits.ClearCache()
        {
            _cachedTextUnits = null;
            _suppressOutput = false;
        }
        #endregion

        #region IElement Implementation
        IElement IElement.Clone(ComponentPart componentPart)
        {
            return Clone(componentPart);
        }

        void IElementInternal.SetComponentPart(ComponentPart componentPart)
        {
            SetComponentPart(componentPart);
        }
        #endregion

        #region INotifyPropertyChanged Implementation
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Nothing is sent when there are no subscribers; otherwise the handler call is wrapped in
        /// a delegate and handed to Environment.SendEvent instead of being invoked here.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                Environment.SendEvent(delegate
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                });

        }
        #endregion
    }
}
