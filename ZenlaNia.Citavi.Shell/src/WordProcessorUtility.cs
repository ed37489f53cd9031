using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Drawing;
using System;

namespace ZenlaNia.Citavi.Shell
{
    public static class WordProcessorUtility
    {
        public static void ResetDefaultFont(this WordProcessorControl wordProcessor)
        {
            // Converts the default RTF font size from points to twips, rounded to a whole
            // number.
            var sizeInPoints = Convert.ToInt32(MeasurementUnit.Points.ConvertValue(ZenlaNia.Environment.DefaultFontForRtf.SizeInPoints, MeasurementUnitType.Twips));
            // Applies the default RTF typeface at that size, in black, with the configured
            // spell-check culture.
            wordProcessor.SetTerDefaultFont(ZenlaNia.Environment.DefaultFontForRtf.Name, -sizeInPoints, 0,System.Drawing.Color.Black, Program.Settings.ProofingTools.DefaultSpellCheckCulture, false);
        }
    }
}
