/*
 * Holds one BibTeX field's name and content plus a required flag, and renders the field as one
 * text line for export. Missing is recomputed on every read and is true only when the field is
 * required and its content is empty. ToString applies the transformer's export settings: optional
 * braces around each capital letter, then one of three delimiter styles.
 */
using System;

namespace ZenlaNia.Citavi.DataExchange
{
    public class BibTeXField
    {
        #region Variables
        string _content = string.Empty;
        string _name = string.Empty;

        bool _missing;
        bool _required;
        #endregion

        #region Construction
        internal BibTeXField()
        {
        }
        #endregion
        #region Properties
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        public bool Missing
        {
            get
            {
                Validate();
                return _missing;
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool Required
        {
            get { return _required; }
            set { _required = value; }
        }
        #endregion
        #region Methods

        void Validate()
        {
            if (_required) _missing = _content.Length == 0;
            else _missing = false;
        }

        internal string ToString(Transformer transformer)
        {
            string content = this.Content;

            if (transformer.BibTeXExportSettings.PlaceCapitalLettersInBraces)
            {
                int pos = 0;
                // Loops over the original content while inserting into a copy, and pos tracks the
                // matching index in the copy. For "AB": 'A' gives "{A}B" and pos 3, then 'B' gives
                // "{A}{B}".
                foreach (char letter in Content.ToCharArray())
                {
                    if (Char.IsUpper(letter))
                    {
                        content = content.Insert(pos, "{");
                        content = content.Insert(pos + 2, "}");
                        pos = pos + 2;
                    }
                    pos++;
                }
            }
            // With content x and name title, the results are: Braces gives title = {x},
            // QuotesAndBraces gives title = "{x}", and any other setting gives title = "x". Each
            // is preceded by a line break and space and followed by a comma.
            if (transformer.BibTeXExportSettings.FieldDelimiter == BibTeXFieldDelimiter.Braces)
            {
                return "\r\n " + Name + " = {" + content + "},";
            }
            else if (transformer.BibTeXExportSettings.FieldDelimiter == BibTeXFieldDelimiter.QuotesAndBraces)
            {
                return "\r\n " + Name + " = \"{" + content + "}\",";
            }
            else
            {
                return "\r\n " + Name + " = \"" + content + "\",";
            }
            
        }
        #endregion
    }
}
