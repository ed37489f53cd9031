/*
 * Produces a localized display name for a culture and orders cultures by it. ToString picks the
 * name, stores it in DisplayName and returns it; CompareTo compares these texts, so sorting also
 * fills DisplayName.
 */
using ZenlaNia;
using ZenlaNia.Resources;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.BackOffice
{
	public class CitaviCultureInfo : IComparable
	{
		#region Field

		public string DisplayName;
		public CultureInfo Culture;

		#endregion

		#region Method

		public override string ToString()
		{
			if (Culture == null)
				return DisplayName;

			string originalCountryName = string.Empty;
			string mappedCountryName = string.Empty;
			if (Culture.IsNeutralCulture == true)
			{
				originalCountryName = Culture.DisplayName;
				// Neutral cultures take the language name from resources, keeping only the part
				// before the first '|'.
				mappedCountryName = ResourceHelper.GetLanguageName(Culture.TwoLetterISOLanguageName).Split('|')[0];
			}
			else
			{
				RegionInfo regionInfo;
				try
				{
					regionInfo = new RegionInfo(Culture.LCID);
				}
				catch (ArgumentException)
				{
					regionInfo = null;
				}
				if (regionInfo != null)
					originalCountryName = regionInfo.DisplayName;
				else
				{
					// Without a region, the country is taken from the parentheses of the culture's
					// display name, dropping everything up to the first comma: "X (Y, Z)" gives
					// "Z".
					originalCountryName = Regex.Match(Culture.DisplayName, @"\((?<COUNTRY>.+?)\)").Groups["COUNTRY"].Value;
					originalCountryName = Regex.Replace(originalCountryName, @"^.+?,", string.Empty).Trim();
				}
				Regex regex = new Regex(@"^(?<LANGUAGE>[a-z]{2,3})-(?<COUNTRY>[A-Z]{2,3})(?:-(Cyrl|Latn))?$", RegexOptions.Singleline);
				var countryCode = regex.Match(Culture.Name).Groups["COUNTRY"].Value;
				// Both codes are mapped to CN for the resource lookup.
				if (countryCode == "CHT" || countryCode == "CHS")
					countryCode = "CN";
				if (regionInfo != null)
					mappedCountryName = ResourceHelper.GetCountryName(regionInfo.TwoLetterISORegionName);
				else
					mappedCountryName = ResourceHelper.GetCountryName(countryCode);
			}
			// A resource name equal to the two-letter language code counts as missing; the
			// culture's own display name is the last fallback.
			if (!string.IsNullOrEmpty(mappedCountryName) && !mappedCountryName.Equals(Culture.TwoLetterISOLanguageName))
				DisplayName = mappedCountryName;
			else if (!string.IsNullOrEmpty(originalCountryName))
				DisplayName = originalCountryName;
			if (string.IsNullOrEmpty(DisplayName))
				DisplayName = Culture.DisplayName;
			return DisplayName;
		}

		#endregion

		#region Interface Methods

		public int CompareTo(object obj)
		{
			return ToString().CompareTo(obj.ToString());
		}

		#endregion
	}
}
