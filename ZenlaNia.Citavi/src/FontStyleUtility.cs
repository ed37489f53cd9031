/*
 * Combines two font styles into the set of known style flags that both carry, for text whose parts
 * are formatted differently.
 */
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi
{
    public static class FontStyleUtility
    {
        /// <summary>
        /// Interpolates the result of two FontStyles for the case that some text section contains multiple formatting values
        /// </summary>
        public static Drawing.FontStyle GetInterpolatedFontStyle(Drawing.FontStyle styleFirst, Drawing.FontStyle styleSecond)
        {
            // Only styleFirst is tested for the special values Mixed, Empty and 0; these return at
            // once without looking at styleSecond.
            if(styleFirst == Drawing.FontStyle.Mixed)
            {
                return Drawing.FontStyle.Mixed;
            }
            else if(styleFirst == Drawing.FontStyle.Empty)
            {
                return Drawing.FontStyle.Empty;
            }
            else if(styleFirst == 0)
            {
                return Drawing.FontStyle.None;
            }
            else
            {
                Drawing.FontStyle interpolatedStyle = Drawing.FontStyle.None;

                // Only these nine flags can appear in the result; any other bits in either input
                // are dropped.
                var styles = new Drawing.FontStyle[]
                {
                    Drawing.FontStyle.SuperScript,
                    Drawing.FontStyle.SubScript,
                    Drawing.FontStyle.Title,
                    Drawing.FontStyle.AlmostAllCaps,
                    Drawing.FontStyle.Strikeout,
                    Drawing.FontStyle.Underline,
                    Drawing.FontStyle.Italic,
                    Drawing.FontStyle.Bold,
                    Drawing.FontStyle.NoCaps
                };

                foreach (Drawing.FontStyle style in styles)
                {
                    // A flag is kept only if all its bits are set in both inputs, so Bold|Italic
                    // and Bold|Underline give Bold.
                    if( ( (int)styleFirst & (int)style ) == (int)style && ( (int)styleSecond & (int)style ) == (int)style)
                    {
                        interpolatedStyle |= style;
                    }
                }

                return interpolatedStyle;
            }
        }
    }
}
