/*
 * Keeps an ordered list of LaTeX commands of one kind, cite or quote, serialized with Json.NET
 * through the private Items list and TeXCommandType. The active command is left out of
 * serialization. Validate and the ActiveTeXCommand getter both fall back to one default command
 * ("\cite" for Cite, "quote" otherwise) when the list is empty, so the active command can be read
 * even from an empty collection.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	[JsonObject]
	public class LaTeXCommandCollection : IEnumerable<LaTeXCommand>
	{
		LaTeXCommand _activeTeXCommand;
		List<LaTeXCommand> _innerList = new List<LaTeXCommand>();
		
		internal LaTeXCommandCollection() { }

		internal LaTeXCommandCollection(TeXCommandType teXCommandType)
		{
			TeXCommandType = teXCommandType;
		}

		/// <summary>
		/// Gets or sets the <see cref="LaTeXCommand"/> that should be used for new <see cref="Reference"/>s. This value is never null.
		/// </summary>
		[JsonIgnore]
		public LaTeXCommand ActiveTeXCommand
		{
			// After deserialization the active command is null, so the getter picks the first
			// item.
			get
			{
				if (_activeTeXCommand == null)
				{
					if (_innerList.Count == 0)
					{
						if (TeXCommandType == TeXCommandType.Cite)
							Add(new CiteCommand("\\cite"));
						else
							Add(new LaTeXQuoteCommand("quote"));
					}

					_activeTeXCommand = _innerList[0];
				}

				return _activeTeXCommand;
			}
			set { _activeTeXCommand = value; }
		}

		[JsonProperty]
		List<LaTeXCommand> Items
		{
			get { return _innerList; }
			set { _innerList = value; }
		}

		[JsonProperty]
		internal TeXCommandType TeXCommandType { get; set; }

		#region [Methods]

		public LaTeXCommand this[int index] { get { return _innerList[index]; } }

		/// <summary>
		/// Ignores blank command texts. An entry with the exact same text (case-sensitive) is
		/// removed and the new one appended at the end. The break stops the foreach right after the
		/// list changes.
		/// </summary>
		public void Add(LaTeXCommand teXCommand)
		{
			if (teXCommand.CommandText.Trim().Length > 0)
			{
				// Remove existing with the same name
				foreach (var command in this)
					if (command.CommandText.Equals(teXCommand.CommandText))
					{
						_innerList.Remove(command);
						break;
					}
				_innerList.Add(teXCommand);
			}
		}
		/// <summary>
		/// Example: "\cite;\citep;;\cite" on an empty list yields [\citep, \cite], because the
		/// second "\cite" removes the first and re-adds it at the end; the active command becomes
		/// \citep.
		/// </summary>
		public void AddRangeString(string textCommandsString, bool reset)
		{
			if (reset)
				_innerList.Clear();
			foreach (var teXCommandString in textCommandsString.Split(new char[] { ';' }))
			{
				if (string.IsNullOrEmpty(teXCommandString))
					continue;
				if (teXCommandString.Trim().Length <= 0)
					continue;
				if (TeXCommandType == TeXCommandType.Cite)
					Add(new CiteCommand(teXCommandString));
				else
					Add(new LaTeXQuoteCommand(teXCommandString));
			}
			Validate();
			// Validate guarantees at least one item, so index 0 exists.
			_activeTeXCommand = _innerList[0];
		}
		public void Clear()
		{
			_innerList.Clear();
		}
		/// <summary>
		/// Copies items directly, without Add's blank and duplicate filtering; null leaves only the
		/// default command.
		/// </summary>
		internal void Replace(LaTeXCommandCollection commands)
		{
			_innerList.Clear();
			if(commands!=null)
				foreach (var command in commands)
					_innerList.Add(command);
			Validate();
		}
		/// <summary>
		/// Produces the ";"-separated form that AddRangeString reads back.
		/// </summary>
		public override string ToString()
		{
			var builder = new StringBuilder();
			foreach (LaTeXCommand command in this)
				builder.AppendFormat("{0};", command.CommandText);
			return builder.ToString().TrimEnd(new char[] { ';' });
		}
		public void Validate()
		{
			if (_innerList.Count == 0)
			{
				if (TeXCommandType == TeXCommandType.Cite)
					Add(new CiteCommand("\\cite"));
				else
					Add(new LaTeXQuoteCommand("quote"));
			}
		}
		#endregion

		#region [IEnumerator]
		public IEnumerator<LaTeXCommand> GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _innerList.GetEnumerator();

		}
		#endregion
	}
}
