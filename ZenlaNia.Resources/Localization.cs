using System.Globalization;

namespace ZenlaNia.Resources
{
	public static class Localization
	{
		/// <summary>
		/// A toolbar tool's caption, stored in Tools under "FormName_ToolKey".
		/// </summary>
		public static string GetToolCaption(string formName, string toolKey, CultureInfo culture)
		{
			return Tools.ResourceManager.GetString(formName + "_" + toolKey, culture);
		}

		public static string GetControlText(string name)
		{
			return ControlTexts.ResourceManager.GetString(name, ControlTexts.Culture);
		}
	}
}
