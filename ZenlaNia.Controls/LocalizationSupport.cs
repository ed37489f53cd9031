using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Sets the texts of controls and tools for the current UI culture from the localized resources of the form or
	/// control that owns them, as the designer stored them (resource names "control.Text", "tool.Caption"…).
	/// Controls without such resources keep their texts.
	/// </summary>
	public static class LocalizationSupport
	{
		public static void LocalizeControls(this Control owner, params Control[] controls) => LocalizeControls(owner, null, controls);

		/// <summary>
		/// As above, for the given culture instead of the current UI culture.
		/// </summary>
		public static void LocalizeControls(this Control owner, CultureInfo culture, params Control[] controls)
		{
			var resources = GetResources(owner);
			if (resources == null) return;
			foreach (var control in controls)
			{
				if (control == null || string.IsNullOrEmpty(control.Name)) continue;
				var text = GetString(resources, control.Name + ".Text", culture);
				if (text != null) control.Text = text;
			}
		}

		/// <summary>
		/// Sets the tools' captions from the tool texts, stored under "OwnerName_ToolKey" (the designer captions are the
		/// keys), and what the owner's own resources hold for its tools and toolbars.
		/// </summary>
		public static void LocalizeToolbar(Control owner, UltraToolbarsManager toolbarsManager)
		{
			if (toolbarsManager == null) return;
			foreach (ToolBase tool in toolbarsManager.Tools)
			{
				var caption = ZenlaNia.Resources.Localization.GetToolCaption(owner.Name, tool.Key, CultureInfo.CurrentUICulture);
				if (caption != null) tool.SharedProps.Caption = caption;
			}
			var resources = GetResources(owner);
			if (resources == null) return;
			foreach (ToolBase tool in toolbarsManager.Tools)
			{
				if (string.IsNullOrEmpty(tool.Key)) continue;
				var caption = GetString(resources, tool.Key + ".Caption") ?? GetString(resources, tool.Key + ".SharedProps.Caption");
				if (caption != null) tool.SharedProps.Caption = caption;
				var toolTip = GetString(resources, tool.Key + ".ToolTipText") ?? GetString(resources, tool.Key + ".SharedProps.ToolTipText");
				if (toolTip != null) tool.SharedProps.ToolTipText = toolTip;
			}
			foreach (UltraToolbar toolbar in toolbarsManager.Toolbars)
			{
				var text = GetString(resources, toolbar.Key + ".Text");
				if (text != null) toolbar.Text = text;
			}
		}

		static ResourceManager GetResources(Control owner)
		{
			if (owner == null) return null;
			var type = owner.GetType();
			return type.Assembly.GetManifestResourceInfo(type.FullName + ".resources") == null ? null : new ComponentResourceManager(type);
		}

		static string GetString(ResourceManager resources, string name, CultureInfo culture = null)
		{
			try
			{
				return resources.GetString(name, culture ?? CultureInfo.CurrentUICulture);
			}
			catch (MissingManifestResourceException)
			{
				return null;
			}
		}
	}

	/// <summary>Texts for toolbar tools.</summary>
	public static class ToolbarsManagerStringUtility
	{
		/// <summary>
		/// The text as a tool caption: null becomes empty and line breaks spaces; with
		/// <paramref name="escapeMnemonics"/> an '&amp;' is doubled so that it shows instead of marking an access key.
		/// </summary>
		public static string ToToolbarString(this string text, bool escapeMnemonics = true)
		{
			if (string.IsNullOrEmpty(text)) return string.Empty;
			text = text.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
			return escapeMnemonics ? text.Replace("&", "&&") : text;
		}
	}
}
