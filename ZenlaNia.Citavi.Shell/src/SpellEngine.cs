using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZenlaNia.Controls.WordProcessor;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Checks the spelling of the program's text editors against the dictionaries in the proofing tools folder:
	/// one dictionary a culture, in the Hunspell format (<c>de_DE.dic</c> with its affix file <c>de_DE.aff</c>).
	/// Words the user adds are kept per culture as plain word lists in the custom proofing tools folder.
	/// </summary>
	public class SpellEngine : ISpellEngine
	{
		#region Fields
		private readonly Dictionary<string, HashSet<string>> _words = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, string> _tryCharacters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private List<CultureInfo> _availableCultures;
		#endregion

		#region Methods
		/// <summary>
		/// The word is known to the dictionary of <paramref name="culture"/> (or one of the user's words). Without a
		/// dictionary for the culture nothing is marked.
		/// </summary>
		public bool IsCorrect(string word, CultureInfo culture)
		{
			var words = GetWords(culture);
			if (words == null || string.IsNullOrEmpty(word) || word.Any(char.IsDigit)) return true;
			// A capitalised word (at the start of a sentence) or one in capitals is right when its usual form is.
			return words.Contains(word) || words.Contains(word.ToLower(culture)) || words.Contains(word.Substring(0, 1) + word.Substring(1).ToLower(culture));
		}

		/// <summary>
		/// Known words one edit (a letter left out, added, replaced, or two letters swapped) away from <paramref name="word"/>.
		/// </summary>
		public IList<string> GetSuggestions(string word, CultureInfo culture)
		{
			var suggestions = new List<string>();
			if (GetWords(culture) == null || string.IsNullOrEmpty(word)) return suggestions;

			_tryCharacters.TryGetValue(culture.Name, out var letters);
			letters = string.IsNullOrEmpty(letters) ? "abcdefghijklmnopqrstuvwxyz" : letters;
			var candidates = new List<string>();
			for (var i = 0; i <= word.Length; i++)
			{
				if (i < word.Length) candidates.Add(word.Remove(i, 1));
				if (i < word.Length - 1) candidates.Add(word.Substring(0, i) + word[i + 1] + word[i] + word.Substring(i + 2));
				foreach (var letter in letters)
				{
					if (i < word.Length) candidates.Add(word.Substring(0, i) + letter + word.Substring(i + 1));
					candidates.Add(word.Insert(i, letter.ToString()));
				}
			}
			foreach (var candidate in candidates.Distinct())
			{
				if (candidate.Length > 0 && candidate != word && IsCorrect(candidate, culture)) suggestions.Add(candidate);
				if (suggestions.Count == 10) break;
			}
			return suggestions;
		}

		/// <summary>
		/// The cultures a dictionary is installed for.
		/// </summary>
		public List<CultureInfo> GetAvailableCultures()
		{
			if (_availableCultures == null)
			{
				_availableCultures = new List<CultureInfo>();
				var folder = GetFolder(CitaviFolder.UserProofingTools);
				if (folder != null && Directory.Exists(folder))
				{
					foreach (var file in Directory.GetFiles(folder, "*.dic"))
					{
						try
						{
							var culture = CultureInfo.GetCultureInfo(Path.GetFileNameWithoutExtension(file).Replace('_', '-'));
							if (!_availableCultures.Contains(culture)) _availableCultures.Add(culture);
						}
						catch (CultureNotFoundException)
						{
							// A file not named after a culture is no dictionary.
						}
					}
				}
			}
			return new List<CultureInfo>(_availableCultures);
		}

		/// <summary>
		/// Forgets the loaded dictionaries and the known cultures, so that dictionaries installed or removed since are seen.
		/// </summary>
		public void Refresh()
		{
			_availableCultures = null;
			_words.Clear();
			_tryCharacters.Clear();
		}

		/// <summary>
		/// Adds <paramref name="word"/> to the user's words of <paramref name="culture"/> (the culture of the text in
		/// <paramref name="editor"/> when none is given); it is no longer marked.
		/// </summary>
		public void AddCustomWord(Control editor, string word, CultureInfo culture)
		{
			culture = culture ?? EditorOf(editor)?.Selection.Culture;
			var words = GetWords(culture);
			if (words == null || string.IsNullOrWhiteSpace(word) || !words.Add(word)) return;

			var folder = GetFolder(CitaviFolder.UserCustomProofingTools);
			if (folder == null) return;
			Directory.CreateDirectory(folder);
			File.AppendAllText(Path.Combine(folder, culture.Name + ".dic"), word + System.Environment.NewLine, Encoding.UTF8);
		}

		/// <summary>
		/// The editor no longer checks its spelling with this engine (it is closing).
		/// </summary>
		public void Unregister(Control editor)
		{
			var wordProcessor = EditorOf(editor);
			if (wordProcessor != null && wordProcessor.SpellEngine == this) wordProcessor.SpellEngine = null;
		}

		static WordProcessorControl EditorOf(Control control) => control as WordProcessorControl ?? (control as WordProcessorControlEx)?.Editor;

		static string GetFolder(CitaviFolder folder) => Program.Engine?.DesktopEngineConfiguration.GetFolderPath(folder);

		/// <summary>
		/// The words of the culture's dictionary with all forms its affix rules make, and the user's words; null when
		/// there is no dictionary for the culture.
		/// </summary>
		HashSet<string> GetWords(CultureInfo culture)
		{
			if (culture == null) return null;
			if (_words.TryGetValue(culture.Name, out var words)) return words;
			if (!GetAvailableCultures().Contains(culture)) return null;

			words = new HashSet<string>(StringComparer.Ordinal);
			var basePath = Path.Combine(GetFolder(CitaviFolder.UserProofingTools), culture.Name.Replace('-', '_'));
			if (!File.Exists(basePath + ".dic")) basePath = Path.Combine(GetFolder(CitaviFolder.UserProofingTools), culture.Name);
			LoadDictionary(basePath + ".dic", basePath + ".aff", words, culture.Name);

			var customFile = Path.Combine(GetFolder(CitaviFolder.UserCustomProofingTools) ?? string.Empty, culture.Name + ".dic");
			if (File.Exists(customFile)) words.UnionWith(File.ReadAllLines(customFile, Encoding.UTF8).Select(line => line.Trim()).Where(line => line.Length > 0));

			_words[culture.Name] = words;
			return words;
		}

		/// <summary>
		/// Reads a Hunspell dictionary: each stem with the forms of its prefix and suffix rules (PFX/SFX), prefixes and
		/// suffixes combined where both rules allow it.
		/// </summary>
		void LoadDictionary(string dicPath, string affPath, HashSet<string> words, string cultureName)
		{
			var encoding = Encoding.UTF8;
			var flagType = string.Empty;
			var rules = new Dictionary<string, List<AffixRule>>();
			if (File.Exists(affPath))
			{
				var setLine = File.ReadLines(affPath, Encoding.ASCII).FirstOrDefault(line => line.StartsWith("SET ", StringComparison.Ordinal));
				if (setLine != null)
				{
					try { encoding = Encoding.GetEncoding(setLine.Substring(4).Trim()); }
					catch (ArgumentException) { }
				}
				foreach (var line in File.ReadLines(affPath, encoding))
				{
					var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length == 2 && parts[0] == "FLAG") flagType = parts[1];
					else if (parts.Length == 2 && parts[0] == "TRY") _tryCharacters[cultureName] = parts[1];
					else if (parts.Length >= 4 && (parts[0] == "PFX" || parts[0] == "SFX"))
					{
						if (!rules.TryGetValue(parts[1], out var list)) rules[parts[1]] = list = new List<AffixRule>();
						if (parts.Length == 4 && !list.Any()) list.Add(new AffixRule { IsHeader = true, CrossProduct = parts[2] == "Y" });
						else if (parts.Length >= 5) list.Add(new AffixRule(parts[0] == "PFX", parts[2], parts[3], parts[4], list.FirstOrDefault()?.CrossProduct ?? false));
					}
				}
			}

			foreach (var line in File.ReadLines(dicPath, encoding).Skip(1))
			{
				var entry = line.Split('\t')[0].Trim();
				var slash = entry.IndexOf('/');
				var stem = slash < 0 ? entry : entry.Substring(0, slash);
				if (stem.Length == 0) continue;
				words.Add(stem);
				if (slash < 0) continue;

				var flagRules = SplitFlags(entry.Substring(slash + 1), flagType).Where(rules.ContainsKey).SelectMany(flag => rules[flag]).Where(rule => !rule.IsHeader).ToList();
				var suffixed = flagRules.Where(rule => !rule.IsPrefix).Select(rule => rule.Apply(stem)).Where(form => form != null).ToList();
				words.UnionWith(suffixed);
				foreach (var prefix in flagRules.Where(rule => rule.IsPrefix))
				{
					if (prefix.Apply(stem) is string form) words.Add(form);
					if (!prefix.CrossProduct) continue;
					foreach (var suffix in flagRules.Where(rule => !rule.IsPrefix && rule.CrossProduct))
					{
						if (suffix.Apply(stem) is string suffixedForm && prefix.Apply(suffixedForm) is string both) words.Add(both);
					}
				}
			}
		}

		static IEnumerable<string> SplitFlags(string flags, string flagType)
		{
			if (flagType == "num") return flags.Split(',');
			if (flagType == "long") return Enumerable.Range(0, flags.Length / 2).Select(i => flags.Substring(i * 2, 2));
			return flags.Select(flag => flag.ToString());
		}
		#endregion

		#region AffixRule
		/// <summary>
		/// One prefix or suffix rule: what is taken from the stem, what is put in its place, and the condition the stem
		/// must meet.
		/// </summary>
		class AffixRule
		{
			readonly string _strip;
			readonly string _add;
			readonly Regex _condition;

			public AffixRule()
			{
			}

			public AffixRule(bool isPrefix, string strip, string add, string condition, bool crossProduct)
			{
				IsPrefix = isPrefix;
				CrossProduct = crossProduct;
				_strip = strip == "0" ? string.Empty : strip;
				add = add.Split('/')[0];
				_add = add == "0" ? string.Empty : add;
				_condition = condition == "." ? null : new Regex(isPrefix ? "^(" + condition + ")" : "(" + condition + ")$", RegexOptions.CultureInvariant);
			}

			public bool IsHeader { get; set; }

			public bool IsPrefix { get; }

			public bool CrossProduct { get; set; }

			/// <summary>The form the rule makes of <paramref name="stem"/>, or null when the rule does not apply.</summary>
			public string Apply(string stem)
			{
				if (_condition != null && !_condition.IsMatch(stem)) return null;
				if (IsPrefix) return stem.StartsWith(_strip, StringComparison.Ordinal) ? _add + stem.Substring(_strip.Length) : null;
				return stem.EndsWith(_strip, StringComparison.Ordinal) ? stem.Substring(0, stem.Length - _strip.Length) + _add : null;
			}
		}
		#endregion
	}
}
