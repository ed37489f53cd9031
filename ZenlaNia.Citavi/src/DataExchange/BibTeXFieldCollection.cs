/*
 * Keeps an entry's fields in insertion order and joins them into the entry body. A new field with
 * an existing name only updates the content of the field already there, unless duplicates are
 * allowed.
 */
using System.Collections.Generic;


namespace ZenlaNia.Citavi.DataExchange
{
    public class BibTeXFieldCollection : List<BibTeXField>
    {        
        #region Construction
        internal BibTeXFieldCollection()
        {
        }
        #endregion
        #region Methods
        internal void Add(BibTeXField item, bool allowDuplicate = false)
        {
            if (item == null) return;
            foreach (BibTeXField bibTeXField in this)
            {
                // The existing field keeps its position and Required flag; only its content is
                // replaced.
                if (bibTeXField.Name == item.Name && !allowDuplicate)
                {
                    bibTeXField.Content = item.Content;
                    return;
                }
            }
            base.Add(item);
        }

        internal string ToString(Transformer transformer, int startLenght)
        {
            string itemString = string.Empty;
            string lastItem;
            foreach (BibTeXField bibTeXField in this)
            {
                lastItem = bibTeXField.ToString(transformer);
                itemString += lastItem;
            }

            // Each field ends with a comma, and trimming it from the end leaves the last field
            // without one, as BibTeX expects. An empty collection returns an empty string.
            return itemString.TrimEnd(new char[] { ',' });
        }
        #endregion

    }
}
