using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using TeX = ZenlaNia.Resources.TeX;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Stands in for the LaTeX formula renderer, which these machines lack: the formula's source
	/// text is drawn into an image, and the image is embedded as a PNG picture in RTF that keeps the
	/// source as the picture's description, so the formula can be read back and edited again.
	/// </summary>
	public static class LaTeXFormula
	{
		static readonly Regex _descriptionRegex = new Regex(@"\{\\sn\s*wzDescription\}\s*\{\\sv ?((?:\\u-?\d+\?|\\.|[^\\}])*)\}", RegexOptions.Compiled);
		static readonly Regex _escapeRegex = new Regex(@"\\u(-?\d+)\?|\\(.)", RegexOptions.Compiled);

		/// <summary>
		/// Reads back the formula source embedded by <see cref="ConvertImageToRtf"/>; empty if the RTF holds none.
		/// </summary>
		public static string AnalysePictureData(string rtf)
		{
			var match = string.IsNullOrEmpty(rtf) ? Match.Empty : _descriptionRegex.Match(rtf);
			if (!match.Success)
				return string.Empty;
			return _escapeRegex.Replace(match.Groups[1].Value, m => m.Groups[1].Success ? ((char)(short)int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToString() : m.Groups[2].Value);
		}

		/// <summary>
		/// The formula drawn as text, in the size named by <paramref name="formulaSize"/> (one of
		/// TeX.FormulaSize1 to FormulaSize5; any other name gives size 3); null for an empty formula.
		/// </summary>
		public static Image Create(string formula, string formulaSize)
		{
			if (string.IsNullOrWhiteSpace(formula))
				return null;

			var index = Array.IndexOf(new[] { TeX.FormulaSize1, TeX.FormulaSize2, TeX.FormulaSize3, TeX.FormulaSize4, TeX.FormulaSize5 }, formulaSize);
			using (var font = new Font(FontFamily.GenericSerif, 8f + 2f * (index < 0 ? 2 : index), FontStyle.Italic))
			{
				Size size;
				using (var measureImage = new Bitmap(1, 1))
				using (var graphics = Graphics.FromImage(measureImage))
					size = Size.Ceiling(graphics.MeasureString(formula, font));

				var image = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
				using (var graphics = Graphics.FromImage(image))
				{
					graphics.Clear(Color.White);
					graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
					graphics.DrawString(formula, font, Brushes.Black, 0, 0);
				}
				return image;
			}
		}

		/// <summary>
		/// RTF holding <paramref name="image"/> as a PNG picture, sized for the resolution of
		/// <paramref name="graphics"/>, with <paramref name="formula"/> as its description.
		/// </summary>
		public static string ConvertImageToRtf(Image image, string formula, Graphics graphics)
		{
			byte[] png;
			using (var stream = new MemoryStream())
			{
				image.Save(stream, ImageFormat.Png);
				png = stream.ToArray();
			}

			var rtf = new StringBuilder(@"{\rtf1\ansi{\pict\pngblip");
			rtf.AppendFormat(CultureInfo.InvariantCulture, @"\picw{0}\pich{1}\picwgoal{2}\pichgoal{3}", image.Width, image.Height, (int)(image.Width * 1440 / graphics.DpiX), (int)(image.Height * 1440 / graphics.DpiY));
			rtf.Append(@"{\*\picprop{\sp{\sn wzDescription}{\sv ");
			foreach (var c in formula ?? string.Empty)
			{
				if (c == '\\' || c == '{' || c == '}')
					rtf.Append('\\').Append(c);
				else if (c < 32 || c > 126)
					rtf.Append(@"\u").Append(((short)c).ToString(CultureInfo.InvariantCulture)).Append('?');
				else
					rtf.Append(c);
			}
			rtf.AppendLine("}}}");
			foreach (var b in png)
				rtf.Append(b.ToString("x2", CultureInfo.InvariantCulture));
			return rtf.Append("}}").ToString();
		}
	}
}
