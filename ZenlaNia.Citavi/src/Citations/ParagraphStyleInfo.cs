/*
 * Holds a paragraph style's name as a settable property.
 */
namespace ZenlaNia.Citavi.Citations
{
    public class ParagraphStyleInfo
    {
        #region Properties
        public string Name { get; set; }
        #endregion
    }
}
