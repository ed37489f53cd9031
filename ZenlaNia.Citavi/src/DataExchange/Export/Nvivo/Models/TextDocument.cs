/*
 * A text document holds content and thumbnail bytes, plain text, an input position and a list of
 * paragraphs. Each paragraph is a start position, a length and a style name, and it can be cloned
 * or compared by content.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public class TextDocument
    {
        public List<TextParagraph> Paragraphs { get; set; }

        public byte[] Content { get; set; }
        public byte[] Thumbnail { get; set; }
        public string PlainText { get; set; }

        public int InputPosition { get; set; }
    }
    public class TextParagraph : ICloneable
    {
        int myStartPosition;
        int myLength;
        /// <summary>
        /// Initialized to String.Empty rather than null, though the three-argument constructor may
        /// still store null.
        /// </summary>
        string myTextStyleName = String.Empty;
        public TextParagraph()
            : base()
        {

        }

        public TextParagraph(int aStartPosition, int aLength, string aTextStyleName)
        {
            this.myStartPosition = aStartPosition;
            this.myLength = aLength;
            this.myTextStyleName = aTextStyleName;
        }

        #region ICloneable Members

        /// <summary>
        /// Copies all three fields into a new paragraph; the style string reference is shared, and
        /// strings are immutable.
        /// </summary>
        public object Clone()
        {
            return new TextParagraph()
            {
                myLength=this.myLength
               , myStartPosition=this.myStartPosition
               , myTextStyleName = this.myTextStyleName
            };
        }

        /// <summary>
        /// Compares start, length and style, with the style compared by ordinal string value rather
        /// than by reference. A null argument throws NullReferenceException.
        /// </summary>
        public bool ContentEquals(TextParagraph anOther)
        {
            return myStartPosition.Equals(anOther.myStartPosition) && myLength.Equals(anOther.myLength) && myTextStyleName == anOther.myTextStyleName;
        }
        #endregion

        #region Properties
        public int StartPosition
        {
            get
            { 
                return myStartPosition;
            }
            set
            {
                myStartPosition = value;
            }
        }
        public int Length
        {
            get
            {
                return myLength; 
            }
            set
            {
                myLength = value; 
            }
        }
        public string TextStyleName
        {
            get
            {
                return myTextStyleName;
            }
            set
            {
                myTextStyleName = value;
            }
        }
        #endregion
    }
}
