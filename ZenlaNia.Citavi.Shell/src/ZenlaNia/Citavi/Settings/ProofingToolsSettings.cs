/*
 * Builds and stores the spell-check preferences: a default culture, a list of favorite culture
 * names and an on/off switch. The constructor seeds the favorites from the cultures the spell
 * engine offers. It takes the current thread culture, plus an English variant when that culture is
 * not English. LoadXml reads stored values element by element, keeps only favorites the engine
 * still offers, and reports bad values to telemetry instead of throwing. Favorites are kept as
 * culture names and turned into CultureInfo objects only when GetFavoriteSpellCheckCultures is
 * called.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;

namespace ZenlaNia.Citavi.Settings
{
	public class ProofingToolsSettings : CitaviSettingsBase
	{
		#region Variables

		CultureInfo _defaultSpellCheckCulture = null;

		#endregion

		#region Constructors

		public ProofingToolsSettings(CitaviSettingsProvider provider) : base(provider)
		{
			// Seeding runs on every construction, and LoadXml adds to this list without clearing
			// it, so stored favorites come after these seeded entries and duplicates are skipped
			// there.
			FavoriteSpellCheckCultures = new List<string>();

			// Try to find CultureInfo for current culture
			var availableCultures = Program.SpellEngine.GetAvailableCultures();
			// The thread culture is matched by full name first, then by language. For example, if
			// the thread culture is de-CH and the engine has no de-CH, the second search can
			// return any German culture such as de-DE.
			var currentCulture = availableCultures.Find(item => item.Name.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, StringComparison.OrdinalIgnoreCase));
			if (currentCulture == null)
				currentCulture = availableCultures.Find(item => item.TwoLetterISOLanguageName.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase));


			// If the engine offers nothing in the thread's language, the favorites stay empty,
			// even when English is available.
			if (currentCulture != null)
            {
				FavoriteSpellCheckCultures.Add(currentCulture.Name);
				// If current culture is not English, add a CultureInfo for English variant.
				if (!currentCulture.TwoLetterISOLanguageName.Equals("en", StringComparison.OrdinalIgnoreCase))
				{
					// We favor an explicit American English (en-US) or then a explicite British English (en-GB) variant
					var englishCulture = availableCultures.Find(item => item.Name.Equals("en-US", StringComparison.OrdinalIgnoreCase));
					// The fallback order is en-US, then en-GB, then the first culture whose
					// language is English.
					if (englishCulture == null)
					{
						englishCulture = availableCultures.Find(item => item.Name.Equals("en-GB", StringComparison.OrdinalIgnoreCase));
						// If we don't have an explicit American or das British English CultureInfo, just get the first neutral English
						if (englishCulture == null)
						{
							englishCulture = availableCultures.Find(item => item.TwoLetterISOLanguageName.Equals("en", StringComparison.OrdinalIgnoreCase));
						}
					}
					// With no English culture available, only the current culture becomes a
					// favorite.
					if (englishCulture != null) FavoriteSpellCheckCultures.Add(englishCulture.Name);
				}
			}
		}

		#endregion

		#region Public Properties

		[DataMember]
		public CultureInfo DefaultSpellCheckCulture
		{
			get
			{
				if (_defaultSpellCheckCulture == null)
				{
					// On first read the stored value is fetched, and the culture of the system's
					// default input language is the fallback; the result is cached in the field.
					_defaultSpellCheckCulture = GetValueOrGetDefault(InputLanguage.DefaultInputLanguage.Culture);
				}

				return _defaultSpellCheckCulture;
			}
			set
			{
				// Only when SetValue reports a change are the cache, the RTF default culture and
				// the change notification updated; assigning the same value again does nothing.
				if (SetValue(value))
				{
					_defaultSpellCheckCulture = value;
					RtfUtility.DefaultCulture = value;
					ZenlaNia.Citavi.Shell.Program.OnSettingsChanged(this);
				}
			}
		}

		/// <summary>
		/// The list is private but marked as a data member, so it is persisted; it holds names, not
		/// CultureInfo objects.
		/// </summary>
		[DataMember]
		private List<string> FavoriteSpellCheckCultures
		{
			get => GetValueOrCreateInstance<List<string>>();
			set => SetValue(value);
		}

		[DataMember]
		[DefaultValue(true)]
		public bool IsSpellCheckEnabled
		{
			get => GetValue<bool>();
			set
			{
				if (!SetValue(value)) return;
				ZenlaNia.Citavi.Shell.Program.OnSettingsChanged(this);
			}
		}

		#endregion

		#region Public Methods

		public List<CultureInfo> GetFavoriteSpellCheckCultures()
		{
			return FavoriteSpellCheckCultures.Select(cultureName => CultureInfo.GetCultureInfo(cultureName)).ToList();
		}

		internal void LoadXml(XmlReader r, Version version)
		{
			var availableCultures = Program.SpellEngine.GetAvailableCultures();
			while (r.ReadToElement())
			{
				try
				{
					// Only element nodes are read; other node types move on to the next node.
					if (r.NodeType != XmlNodeType.Element) continue;

					switch (r.Name)
					{
						case "DefaultSpellCheckCulture":
							string s = r.ReadElementContentAsString();
							// Assuming 6.0 setting
							if (s.Equals("null", StringComparison.OrdinalIgnoreCase)) continue;
							try
							{
								// An unknown culture name throws here; it is reported as a
								// warning, and the previous default is kept.
								var culture = CultureInfo.GetCultureInfo(s);
								DefaultSpellCheckCulture = culture;
								RtfUtility.DefaultCulture = culture;
							}
							catch (Exception ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.CheckSoftware, ("Description", "Illegal value for DefaultSpellCheckCulture in UISettings"), ("name", s));
							}
							break;
						case "FavoriteSpellCheckCultures":
							using (XmlReader subreader = r.ReadSubtree())
							{
								while (subreader.ReadToFollowing("FavoriteSpellCheckCulture"))
								{
									// Reads through the subreader and stops on the end tag, so the
									// next sibling is still found.
									var cultureName = subreader.ReadString();
									try
									{
										var culture = CultureInfo.GetCultureInfo(cultureName);
										// A stored name is kept only if the engine still offers
										// that culture and it is not already a favorite.
										if (availableCultures.Contains(culture) && !FavoriteSpellCheckCultures.Contains(culture.Name))
                                            FavoriteSpellCheckCultures.Add(culture.Name);
                                    }
									catch (Exception ex)
									{
										Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.CheckSoftware, ("Description", "Illegal value for FavoriteSpellingCulture in UISettings"), ("name", cultureName));
									}
								}
							}
							break;
						case "IsSpellCheckEnabled":
							IsSpellCheckEnabled = r.ReadElementContentAsBoolean();
							break;
					}
				}
				catch (Exception ex)
				{
					// A failure inside one element is logged, and the loop goes on with the next
					// element, so one bad entry does not stop the rest from loading.
					Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.CheckSoftware, ("Description", "Error while reading ProofingToolsSettings"));
				}
			}
		}

		public void SetFavoriteSpellCheckCultures(IList<CultureInfo> cultures)
		{
			var availableCultures = Program.SpellEngine.GetAvailableCultures();
			// The list is replaced, not merged. Unavailable or repeated cultures are dropped, so
			// an empty or fully unavailable input leaves no favorites.
			FavoriteSpellCheckCultures.Clear();
			foreach (var culture in cultures)
			{
				if (availableCultures.Contains(culture) && !FavoriteSpellCheckCultures.Contains(culture.Name)) FavoriteSpellCheckCultures.Add(culture.Name);
			}
		}

		#endregion
	}
}
