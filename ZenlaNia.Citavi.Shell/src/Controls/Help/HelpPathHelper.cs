using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Shell.Controls.Help
{
	/// <summary>
	/// Finds the help text for a help context: a custom file in the user's Custom Help folder wins,
	/// the most precise one first; otherwise the online help is asked. The online help is read from
	/// the address in the application setting "OnlineHelpAddress"; without it there is no online help.
	/// </summary>
	internal class HelpPathHelper
	{
		#region Fields

		static readonly HttpClient _httpClient = new HttpClient();

		/// <summary>
		/// Custom files are tried in this order, the most precise first.
		/// </summary>
		static readonly HelpPrecision[] _precisionOrder =
		{
			HelpPrecision.HelpContextReferenceTypeCurrentUICulture,
			HelpPrecision.HelpContextReferenceTypeInvariantCulture,
			HelpPrecision.HelpContextReferenceType,
			HelpPrecision.HelpContextCurrentUICulture,
			HelpPrecision.HelpContextInvariantCulture,
			HelpPrecision.HelpContext
		};

		#endregion

		#region Constructors

		public HelpPathHelper(HelpContext helpContext, ReferenceType referenceType, Exception lastException, string activeFilePath)
		{
			HelpContext = helpContext;
			ReferenceType = referenceType;
			LastException = lastException;
			ActiveFilePath = activeFilePath ?? string.Empty;
			HelpPaths = new HelpPathCollection(helpContext, referenceType);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The custom file the help box shows, or empty.
		/// </summary>
		public string ActiveFilePath { get; set; }

		public static string CustomHelpFolderPath => Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CustomHelp);

		public static bool CustomHelpFolderExists => Directory.Exists(CustomHelpFolderPath);

		public HelpContext HelpContext { get; }

		public HelpPathCollection HelpPaths { get; }

		public bool IsValidHelpContext => HelpContext != HelpContext.None;

		/// <summary>
		/// The error the help box met while showing the active file, or null.
		/// </summary>
		public Exception LastException { get; set; }

		public ReferenceType ReferenceType { get; }

		#endregion

		#region Methods

		/// <summary>
		/// The most precise existing custom help file for the context, or null when there is none.
		/// </summary>
		public static HelpPath FindHelpPath(HelpContext helpContext, ReferenceType referenceType)
		{
			if (helpContext == HelpContext.None || !CustomHelpFolderExists) return null;

			return _precisionOrder
				.Select(precision => new HelpPath(helpContext, HelpSource.Custom, precision, referenceType))
				.FirstOrDefault(helpPath => helpPath.FileExists);
		}

		/// <summary>
		/// The online help text (RTF) for the context in the given language (null: the UI language),
		/// specific to the reference type when one is given. Null when the online help has no such text
		/// or none is configured.
		/// </summary>
		public static async Task<string> FindHelpPathOnlineAsync(HelpContext helpContext, ReferenceType referenceType, string language)
		{
			var address = ConfigurationManager.AppSettings["OnlineHelpAddress"];
			if (string.IsNullOrEmpty(address) || helpContext == HelpContext.None) return null;

			var fileName = helpContext.ToString();
			if (referenceType != null) fileName += "-" + referenceType.ReferenceTypeId.ToString();
			fileName += "." + (language ?? Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName) + ".rtf";

			using (var response = await _httpClient.GetAsync(address.TrimEnd('/') + "/" + Uri.EscapeDataString(fileName)).ConfigureAwait(false))
			{
				if (response.StatusCode == HttpStatusCode.NotFound) return null;
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
			}
		}

		#endregion
	}

	/// <summary>
	/// The help paths of one context and reference type, one per source and precision.
	/// </summary>
	internal class HelpPathCollection
	{
		readonly Dictionary<(HelpSource, HelpPrecision), HelpPath> _paths = new Dictionary<(HelpSource, HelpPrecision), HelpPath>();
		readonly HelpContext _helpContext;
		readonly ReferenceType _referenceType;

		public HelpPathCollection(HelpContext helpContext, ReferenceType referenceType)
		{
			_helpContext = helpContext;
			_referenceType = referenceType;
		}

		public HelpPath GetHelpPath(HelpSource source, HelpPrecision precision)
		{
			if (!_paths.TryGetValue((source, precision), out var helpPath))
			{
				helpPath = new HelpPath(_helpContext, source, precision, _referenceType);
				_paths.Add((source, precision), helpPath);
			}
			return helpPath;
		}
	}
}
