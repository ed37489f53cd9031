/*
 * Collects the BibTeX keys cited in a LaTeX or LyX file and in the files it includes. The
 * constructor reads the main file (Latin1, or UTF-8 for .lyx) and extracts keys with cite patterns
 * from the engine settings. FindIncludeTags then follows include commands recursively and passes
 * each included file to the matching key finder. Keys collect in BibTeXKeyList, main-file keys
 * first. The document is valid only when the file exists and at least one key was found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Citations
{
	public class LaTeXDocument
	{
		/// <summary>
		/// Removes text from a % at line start or after whitespace to the line end: "text % note"
		/// becomes "text", while "50\% off" is kept because the % follows a backslash.
		/// </summary>
		static Regex _citeKeyRegex = new Regex(@"(\s|^)%.+$", RegexOptions.Multiline);
		string _fileName;
		bool _isLyXDocument;
		string _text;
		string _path;
		bool _isValid;
		List<string> _bibTeXKeyList = new List<string>();
		/// <summary>
		/// Include names already followed, so a file reached twice or through a cycle is read only
		/// once and the recursion ends.
		/// </summary>
		List<string> _checkedIncludeFiles = new List<string>();

		public LaTeXDocument(CitaviEngine engine, string filename)
		{
			if (engine == null)
				throw new ArgumentNullException("engine");
			Engine = engine;
			_fileName = filename;
			// A missing file leaves Text null, the key list empty and IsValid false.
			var fi = new FileInfo(_fileName);
			_path = fi.DirectoryName;
			Telemetry.TrackTrace("LaTexDocument constructor", SeverityLevel.Verbose, ("Description", "Creating TeX document"), ("FileName", filename));
			if (File.Exists(filename))
			{
				var encoding = Encoding.GetEncoding("Latin1");
				if (Path.GetExtension(filename).Equals(".lyx", StringComparison.OrdinalIgnoreCase))
				{
					encoding = Encoding.UTF8;
					_isLyXDocument = true;
				}

				_text = File.ReadAllText(filename, encoding);

				if (_isLyXDocument)
					FindLyXCiteKeys(_text);
				else
					FindCiteKeys();

				FindIncludeTags(_text);
				_isValid = _bibTeXKeyList.Count > 0;
			}
			else
				_isValid = false;
		}

		#region Properties

		public List<string> BibTeXKeyList { get { return _bibTeXKeyList; } }
		internal CitaviEngine Engine { get; private set; }
		internal string FileName { get { return _fileName; } }
		internal bool IsLyXDocument { get { return _isLyXDocument; } }
		internal bool IsValid { get { return _isValid; } }
		internal string Text { get { return _text; } }

		#endregion

		#region Methods
		private void FindIncludeTags(string text)
		{
			if (IsLyXDocument)
			{
				foreach (Match m in Regex.Matches(text, "LatexCommand include.+?filename.+?\"(?<INCLUDE>.+?)\"", RegexOptions.Singleline))
				{
					var include = m.Groups["INCLUDE"].Value;
					if (!_checkedIncludeFiles.Contains(include))
					{
						_checkedIncludeFiles.Add(include);
						// The include name is joined to the main file's folder, lowercased, and
						// given ".tex" when it lacks it. Example: "Intro" in folder "…\Thesis"
						// becomes "…\thesis\intro.tex". Nested includes also resolve against the
						// main file's folder.
						var fileName = string.Format(@"{0}\{1}", _path, include).ToLowerInvariant();
						if (!fileName.EndsWith(".tex"))
							fileName += ".tex";
						if (File.Exists(fileName))
						{
							var includeText = File.ReadAllText(fileName);
							FindLyXCiteKeys(includeText);
							FindIncludeTags(includeText);
						}
					}
				}
			}
			else
			{
				// The leading ^.*? makes each match start at its line start, so a comment earlier
				// on that line falls inside the match value.
				var matches = Regex.Matches(text, @"^.*?\\include{(?<KEY>.+?)}|^.*?\\input{(?<KEY>.+?)}", RegexOptions.Multiline);
				foreach (Match match in matches)
				{
					int indexOfFirstComment = -1;
					var regexCommentsInFront = new Regex(@"(\s|^)%", RegexOptions.Multiline);
					//line that shall be checked 
					var matchLine = match.Value;
					//check if there is a comment (involking % in the line after removing \% cases), if so we get the index of the comment (-1 if not)
					if (regexCommentsInFront.IsMatch(matchLine))
					{
						indexOfFirstComment = regexCommentsInFront.Match(matchLine).Index;
					}
					//we do not have a comment at all or the comment is behind the include - OK
					if (indexOfFirstComment <= -1 || indexOfFirstComment >= match.Groups["KEY"].Index)
					{
						var include = match.Groups["KEY"].Value;
						Telemetry.TrackTrace("FindIncludeTags", SeverityLevel.Verbose, ("FileName", include));
						if (!_checkedIncludeFiles.Contains(include))
						{
							_checkedIncludeFiles.Add(include);
							var fileName = string.Format(@"{0}\{1}", _path, include).ToLowerInvariant();
							if (!fileName.EndsWith(".tex"))
								fileName += ".tex";
							if (File.Exists(fileName))
							{
								Telemetry.TrackTrace("FindIncludeTags", SeverityLevel.Verbose, ("Description", "Check File"), ("IncludeFile", fileName));

								var includeText = File.ReadAllText(fileName);
								FindCiteKeys(includeText);
								FindIncludeTags(includeText);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Searches the main file's text; the overload below does the same on any given text. The
		/// pattern from settings must define a CITE group.
		/// </summary>
		private void FindCiteKeys()
		{
			var pattern = Engine.Settings.BibTeXCitationKey.GetCitePattern();

			var textWithoutComments = _citeKeyRegex.Replace(_text, string.Empty);

			var matches = Regex.Matches(textWithoutComments, pattern, RegexOptions.Multiline);

			foreach (Match match in matches)
			{
				var cite = match.Groups["CITE"].Value;

				if (cite.Length > 0)
				{
					// Takes every {...} group in the captured citation, later groups first.
					// Example: "\cite{smith, jones}" yields "smith, jones", which the split below
					// turns into "smith" and "jones".
					var regexBibTeXKeys = Regex.Matches(cite, "{(?<BIBTEXKEY>.+?)}", RegexOptions.RightToLeft);
					foreach (Match reg in regexBibTeXKeys)
					{
						var bibTeXKey = reg.Groups["BIBTEXKEY"].Value;
						Telemetry.TrackTrace("FindCiteKeys", SeverityLevel.Verbose, ("Description", "Found BibTeXKey"), ("BibTeXKey", bibTeXKey));
						// Keys are trimmed and added only once across the main file and all
						// included files.
						foreach (var key in bibTeXKey.Split(new char[] { ',' }))
							if (!_bibTeXKeyList.Contains(key.Trim()))
								_bibTeXKeyList.Add(key.Trim());
					}
				}
			}
		}
		private void FindCiteKeys(string text)
		{
			var pattern = Engine.Settings.BibTeXCitationKey.GetCitePattern();

			var textWithoutComments = _citeKeyRegex.Replace(text, string.Empty);

			var matches = Regex.Matches(textWithoutComments, pattern, RegexOptions.Multiline);

			foreach (Match match in matches)
			{
				var cite = match.Groups["CITE"].Value;

				if (cite.Length > 0)
				{
					var regexBibTeXKeys = Regex.Matches(cite, "{(?<BIBTEXKEY>.+?)}", RegexOptions.RightToLeft);
					foreach (Match reg in regexBibTeXKeys)
					{
						var bibTeXKey = reg.Groups["BIBTEXKEY"].Value;
						Telemetry.TrackTrace("FindCiteKeys", SeverityLevel.Verbose, ("Description", "Found BibTeXKey"), ("BibTeXKey", bibTeXKey));

						foreach (var key in bibTeXKey.Split(new char[] { ',' }))
							if (!_bibTeXKeyList.Contains(key.Trim()))
								_bibTeXKeyList.Add(key.Trim());
					}
				}
			}
		}
		private void FindLyXCiteKeys(string text)
		{
			var pattern = Engine.Settings.BibTeXCitationKey.GetLyXCitePattern();

			// Here any % starts a comment, and lines are joined with spaces so multi-line LyX
			// insets match as one text.
			var textWithoutComments = Regex.Replace(text, @"%.+$", string.Empty, RegexOptions.Multiline);

			textWithoutComments = textWithoutComments.Replace("\r\n", " ");

			var matches = Regex.Matches(textWithoutComments, pattern, RegexOptions.Singleline);

			foreach (Match match in matches)
			{
				var cite = match.Value;

				if (cite.Length > 0)
				{
					var bibTeXKey = Regex.Match(cite, "{.+?}").Value;

					if (cite.StartsWith("LatexCommand cite"))
					{
						// For a "LatexCommand cite" inset the keys come from its key line.
						// Example: key "smith,jones" becomes smith,jones once the key prefix and
						// quotes are stripped, and the split then adds both keys.
						bibTeXKey = Regex.Match(cite, @"key\s"".+?""").Value;
						bibTeXKey = bibTeXKey.Replace(@"key """, string.Empty);
					}
					bibTeXKey = bibTeXKey.Replace("{", string.Empty);
					bibTeXKey = bibTeXKey.Replace("}", string.Empty);
					bibTeXKey = bibTeXKey.Replace("\"", string.Empty);

					Telemetry.TrackTrace("FindLyXCiteKeys", SeverityLevel.Verbose, ("Description", "Found BibTeXKey"), ("BibTeXKey", bibTeXKey));
					foreach (var key in bibTeXKey.Split(new char[] { ',' }))
						_bibTeXKeyList.Add(key.Trim());
				}
			}
		}
		#endregion
	}
}
