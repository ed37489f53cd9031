/*
 * Runs the extended search grid: rows of a modifier dropdown, an open-parenthesis box, a field
 * editor, a criteria editor and a close-parenthesis box, held in five parallel lists that share a
 * row index. The modifier list is one shorter and shifted, so _modifierEditors[i - 1] joins row i
 * to the rows before it, and the first row has no modifier. InitializeExtendedWorkspace must fill
 * these lists before anything else, because AddRow copies positions and sizes from their first and
 * last entries. BuildExtendedQuery turns the rows into query text through ParseFieldEditor and
 * ParseCriteriaEditor, parses it, and shows the normalized, colored result. SetExtendedQuery goes
 * the other way, walking a parsed Query tree into the rows and adding rows as it runs out.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public partial class SearchForm
	{
		#region Methods

		/// <summary>
		/// Appends one row of five editors below the current last row, reusing the left edge and
		/// size of row 0, and moves the add and clear labels under it. Layout and GUI updates stay
		/// suspended until every control is in place, and are resumed in finally even if a step
		/// throws.
		/// </summary>
		private void AddRow()
		{
			try
			{
				SuspendGui();
				extendedSearchDefinitionInnerPanel.SuspendLayout();

				// The Bottom - 1 offset makes each new editor overlap the one above it by one
				// pixel, which keeps the column layout of the existing rows.
				var modifierEditor = new TextEditor
				{
					DropDownStyle = DropDownStyle.DropDownList,
					ListItems = new[] { "AND", "NOT", "OR" },
					AllowContextMenu = false,
					ForeColor = System.Drawing.Color.Gray,

					SelectedIndex = 0,
					Location = new System.Drawing.Point(_modifierEditors[0].Left, _modifierEditors[_modifierEditors.Count - 1].Bottom - 1),
					Size = _modifierEditors[0].Size
				};
				ObserveModifierEditor(modifierEditor, true);
				extendedSearchDefinitionInnerPanel.Controls.Add(modifierEditor);
				_modifierEditors.Add(modifierEditor);

				var openParenthesisEditor = new TextEditor
				{
					AllowContextMenu = false,
					AllowPaste = false,
					AllowUndo = false,
					AllowZoom = false,
					Location = new System.Drawing.Point(_openParenthesisEditors[0].Left, _openParenthesisEditors[_openParenthesisEditors.Count - 1].Bottom - 1),
					Size = _openParenthesisEditors[0].Size
				};
				ObserveOpenParenthesisEditor(openParenthesisEditor, true);
				extendedSearchDefinitionInnerPanel.Controls.Add(openParenthesisEditor);
				_openParenthesisEditors.Add(openParenthesisEditor);

				var fieldEditor = new TextEditor
				{
					AllowContextMenu = false,
					AllowZoom = false,
					DropDownStyle = DropDownStyle.DropDown,
					Location = new System.Drawing.Point(_fieldEditors[0].Left, _fieldEditors[_fieldEditors.Count - 1].Bottom - 1),
					Size = _fieldEditors[0].Size
				};
				ObserveFieldEditor(fieldEditor, true);
				extendedSearchDefinitionInnerPanel.Controls.Add(fieldEditor);
				_fieldEditors.Add(fieldEditor);

				var criteriaEditor = new TextEditor
				{
					MaxDropDownItems = 15,
					Location = new System.Drawing.Point(_criteriaEditors[0].Left, _criteriaEditors[_criteriaEditors.Count - 1].Bottom - 1),
					Size = _criteriaEditors[0].Size,
					Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right
				};
				ObserveCriteriaEditor(criteriaEditor, true);
				extendedSearchDefinitionInnerPanel.Controls.Add(criteriaEditor);
				_criteriaEditors.Add(criteriaEditor);

				var closeParenthesesEditor = new TextEditor
				{
					AllowContextMenu = false,
					AllowPaste = false,
					AllowUndo = false,
					AllowZoom = false,
					Location = new System.Drawing.Point(_closeParenthesisEditors[0].Left, _closeParenthesisEditors[_closeParenthesisEditors.Count - 1].Bottom - 1),
					Size = _closeParenthesisEditors[0].Size,
					Anchor = AnchorStyles.Right | AnchorStyles.Top
				};
				ObserveCloseParenthesisEditor(closeParenthesesEditor, true);
				extendedSearchDefinitionInnerPanel.Controls.Add(closeParenthesesEditor);
				_closeParenthesisEditors.Add(closeParenthesesEditor);

				// The labels sit a DPI-scaled 30 pixels below the top of the new row;
				// clearAllFieldsLabel shares that Top so both stay on one line.
				addRowLabel.Top = _openParenthesisEditors[_openParenthesisEditors.Count - 1].Top + Control2.ScaleY(30);
				clearAllFieldsLabel.Top = addRowLabel.Top;
			}
			finally
			{
				extendedSearchDefinitionInnerPanel.ResumeLayout();
				ResumeGui();
			}
		}

		/// <summary>
		/// Rebuilds the preview and the start button state from the current rows; a row counts only
		/// when both its field and criteria text are non-empty. Example: row 0 with field shortcut
		/// ti gives " ti: " plus the converted criteria, and row 1 with OR and no field adds " OR
		/// full: " plus its criteria.
		/// </summary>
		private void BuildExtendedQuery()
		{
			var sb = new StringBuilder();

			// Row 0 has no modifier, so its fragment is added with only a leading space.
			if (!string.IsNullOrEmpty(_criteriaEditors[0].Text) &&
				!string.IsNullOrEmpty(_fieldEditors[0].Text))
			{
				sb.Append(" ");
				sb.Append(_openParenthesisEditors[0].Text);
				var fieldEditorResult = ParseFieldEditor(_fieldEditors[0]);
				sb.Append(fieldEditorResult);
				sb.Append(ParseCriteriaEditor(_criteriaEditors[0], fieldEditorResult));
				sb.Append(_closeParenthesisEditors[0].Text);
			}

			for (var i = 1; i < _fieldEditors.Count; i++)
			{
				// iterate from the second row, the first row is always an AND search statement
				if (!string.IsNullOrEmpty(_criteriaEditors[i].Text) &&
					!string.IsNullOrEmpty(_fieldEditors[i].Text))
				{
					// When no earlier row produced text, AND and OR have no left operand and are
					// dropped; only NOT is kept as a prefix.
					if (sb.Length == 0)
					{
						if (string.CompareOrdinal(_modifierEditors[i - 1].SelectedItem.ToString(), "NOT") == 0)
						{
							sb.Append(_modifierEditors[i - 1].SelectedItem.ToString());
							sb.Append(" ");
						}
					}
					else
					{
						sb.Append(" ");
						sb.Append(_modifierEditors[i - 1].SelectedItem.ToString());
						sb.Append(" ");
					}
					sb.Append(_openParenthesisEditors[i].Text);
					var fieldEditorResult = ParseFieldEditor(_fieldEditors[i]);
					sb.Append(fieldEditorResult);
					sb.Append(ParseCriteriaEditor(_criteriaEditors[i], fieldEditorResult));
					sb.Append(_closeParenthesisEditors[i].Text);
				}
			}

			// The preview is cleared first, so an empty query leaves it blank while the start
			// button is disabled.
			extendedSearchCriteriaEditor.ResetText();

			if (string.IsNullOrEmpty(sb.ToString()))
			{
				extendedSearchStartButton.Enabled = false;
			}
			else
			{
				try
				{
					// Parsing the assembled text with "full" as the default field checks it, and
					// query.ToString() gives the normalized form shown to the user.
					var query = QueryParser.Parse("full", sb.ToString(), false);
					var queryText = query.ToString();
					extendedSearchCriteriaEditor.ForeColor = System.Drawing.Color.Black;
					extendedSearchCriteriaEditor.Text = query.ToString();

					// Match positions come from queryText and are applied to the editor, which was
					// just given the same ToString() output. Each match loses its last character
					// and any surrounding quotes before it is checked as a field name; only known
					// fields turn blue.
					foreach (Match match in _fieldRegex.Matches(queryText))
					{
						var fieldName = match.Value.Substring(0, match.Value.Length - 1);
						if (fieldName.StartsWith("\"") && fieldName.EndsWith("\""))
							fieldName = fieldName.Substring(1, fieldName.Length - 2);
						if (VirtualSearchField.Exists(fieldName))
						{
							extendedSearchCriteriaEditor.Select(match.Index, match.Length);
							extendedSearchCriteriaEditor.SelectionColor = System.Drawing.Color.Blue;
						}
					}

					foreach (Match match in _modifierRegex.Matches(extendedSearchCriteriaEditor.Text))
					{
						extendedSearchCriteriaEditor.Select(match.Index, match.Length);
						extendedSearchCriteriaEditor.SelectionColor = ZenlaNia.Drawing.KnownColors.DarkLineGray;
					}
					
					// Collapsing the selection to the start keeps the coloring selections from
					// being left highlighted.
					extendedSearchCriteriaEditor.Select(0, 0);
					extendedSearchStartButton.Enabled = true;
					AcceptButton = extendedSearchStartButton;
				}
				catch(ParserException ex)
				{
					extendedSearchStartButton.Enabled = false;
					extendedSearchCriteriaEditor.Text = GetParserExceptionText(ex);
					extendedSearchCriteriaEditor.SelectAll();
					extendedSearchCriteriaEditor.ForeColor = System.Drawing.Color.Red;
				}
				catch (Exception ex)
				{
					// Any other failure is logged and swallowed, and a generic invalid-query text
					// takes its place.
					Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
					extendedSearchStartButton.Enabled = false;
					extendedSearchCriteriaEditor.Text = Strings.SearchForm_InvalidQuery;
					extendedSearchCriteriaEditor.SelectAll();
					extendedSearchCriteriaEditor.ForeColor = System.Drawing.Color.Red;
				}
			}
		}

		/// <summary>
		/// Resets every row to AND with empty text and no field, then grays all rows. The previous
		/// _eventsEnabled value is restored instead of true, so a caller that had already turned
		/// events off keeps them off.
		/// </summary>
		private void ClearAllExtendedSearchFields()
		{
			var eventsEnabled = _eventsEnabled;
			try
			{
				_eventsEnabled = false;
				extendedSearchCriteriaEditor.Clear();

				foreach (var modifierEditor in _modifierEditors)
				{
					modifierEditor.Text = "AND";
				}

				foreach (var openParenthesisEditor in _openParenthesisEditors)
				{
					openParenthesisEditor.Clear();
				}

				foreach (var fieldEditor in _fieldEditors)
				{
					fieldEditor.Clear();
					fieldEditor.SelectedItem = null;
				}

				foreach (var criteriaEditor in _criteriaEditors)
				{
					criteriaEditor.Clear();
					// Criteria editors lose their dropdown style, search trimming and Tag, so no
					// setting from the old field choice carries over.
					criteriaEditor.DropDownStyle = DropDownStyle.None;
					criteriaEditor.TrimSpacesOnListBoxSearch = false;
					criteriaEditor.Tag = null;
				}

				foreach (var closeParenthesesEditor in _closeParenthesisEditors)
				{
					closeParenthesesEditor.Clear();
				}
				RefreshForeColor();
			}
			finally
			{
				_eventsEnabled = eventsEnabled;
			}
		}

		/// <summary>
		/// Puts the designer's five rows into the parallel lists; the modifier list starts at
		/// modifierEditor2 because the first row has none. Events are off while this runs and are
		/// set back to true afterwards, whatever they were before.
		/// </summary>
		private void InitializeExtendedWorkspace()
		{
			try
			{
				_eventsEnabled = false;

				// modifier editors
				_modifierEditors.Add(modifierEditor2);
				_modifierEditors.Add(modifierEditor3);
				_modifierEditors.Add(modifierEditor4);
				_modifierEditors.Add(modifierEditor5);
				// Every modifier shares one list in AND, NOT, OR order; SetExtendedQuery relies on
				// these indices 0, 1 and 2.
				string[] listItems = { "AND", "NOT", "OR" };
				for (var i = 0; i < _modifierEditors.Count; i++)
				{
					_modifierEditors[i].ListItems = listItems;
					_modifierEditors[i].SelectedIndex = 0;
				}

				// parenthesis
				_openParenthesisEditors.Add(openParenthesisEditor1);
				_openParenthesisEditors.Add(openParenthesisEditor2);
				_openParenthesisEditors.Add(openParenthesisEditor3);
				_openParenthesisEditors.Add(openParenthesisEditor4);
				_openParenthesisEditors.Add(openParenthesisEditor5);

				_fieldEditors.Add(fieldEditor1);
				_fieldEditors.Add(fieldEditor2);
				_fieldEditors.Add(fieldEditor3);
				_fieldEditors.Add(fieldEditor4);
				_fieldEditors.Add(fieldEditor5);

				_criteriaEditors.Add(criteriaEditor1);
				_criteriaEditors.Add(criteriaEditor2);
				_criteriaEditors.Add(criteriaEditor3);
				_criteriaEditors.Add(criteriaEditor4);
				_criteriaEditors.Add(criteriaEditor5);

				// parenthesis
				_closeParenthesisEditors.Add(closeParenthesisEditor1);
				_closeParenthesisEditors.Add(closeParenthesisEditor2);
				_closeParenthesisEditors.Add(closeParenthesisEditor3);
				_closeParenthesisEditors.Add(closeParenthesisEditor4);
				_closeParenthesisEditors.Add(closeParenthesisEditor5);
			}
			finally
			{
				_eventsEnabled = true;
			}
		}

		/// <summary>
		/// Converts one criteria text into query syntax for the given field text. It splits off a
		/// relational operator, normalizes dates and numbers, escapes quotes and backslashes, and
		/// quotes the value where needed.
		/// </summary>
		private string ParseCriteriaEditor(TextEditor criteriaEditor, string fieldEditorResult)
		{
			// Trailing colons and spaces are trimmed, so "rc: " from ParseFieldEditor compares as
			// "rc".
			fieldEditorResult = fieldEditorResult.TrimEnd(new[] { ':', ' ' });
			var criteria = criteriaEditor.Text;
			string relationalOperatorString = string.Empty;
			var isCollection = false;
			var isCRX = false;
			var isNumberOrDate = false;
			// The collection fields c, rc and kic skip date and number conversion further down.
			switch (fieldEditorResult)
			{
				case "c":
				case "rc":
				case "kic":
					isCollection = true;
					break;
			}
			// e.g.: "RX_0"
			if (criteria.Length > 5
				&& string.CompareOrdinal(criteria.Substring(0, 4), "\"RX_") == 0
				&& criteria[criteria.Length - 1] == '\"'
			)
			{
				// A quoted RX_ value is kept as is: it is not converted, its quotes are not
				// escaped, and it is not wrapped in quotes again.
				isCRX = true;
			}

			var findRelationalOperatorResult = QueryEngine.RelationalOperatorRegex.Match(criteria);
			if(findRelationalOperatorResult.Success)
			{
				Telemetry.TrackTrace($"{nameof(SearchForm)}.Extended.{nameof(ParseCriteriaEditor)}: FindRelationalOperator.Match.Success = true", SeverityLevel.Information);
				// The operator is the two named groups joined, and only the trimmed Value group
				// goes on through the conversions.
				relationalOperatorString = findRelationalOperatorResult.Groups["RelationalOperator1"].Value + findRelationalOperatorResult.Groups["RelationalOperator2"].Value;
				criteria = findRelationalOperatorResult.Groups["Value"].Value.Trim();
			}

			if(!isCRX && !isCollection)
			{
				var dateTimeMatches = DateTimeInformation.Matches(criteria);
				if(dateTimeMatches.Any())
				{
					// The first recognized date is used if the text parses under the current UI
					// culture, or if that match carries a nonzero hour or minute. Midnight becomes
					// yyyy-MM-dd, such as 2004-07-01; otherwise yyyy-MM-ddTHH-mm, such as
					// 2004-07-01T14-30.
					if (DateTime.TryParse(criteria, CultureInfo.CurrentUICulture.DateTimeFormat, DateTimeStyles.None, out var dateTime) || dateTimeMatches.First().DateTime.Hour != 0 || dateTimeMatches.First().DateTime.Minute != 0)
					{
						dateTime = dateTimeMatches.First().DateTime;
						Telemetry.TrackTrace($"{nameof(SearchForm)}.Extended.{nameof(ParseCriteriaEditor)}: TryParse as DateTime successful", SeverityLevel.Verbose);
						// In the case that the hour value could not be parsed, we simply use the date and omit the time to avoid
						// all search results having the same time (00:00:00), e.g. when the criteria is "July 2004"
						criteria = dateTime.Hour == 0 && dateTime.Minute == 0 && dateTime.Second == 0 ? dateTime.ToString("yyyy-MM-dd") : dateTime.ToString("yyyy-MM-ddTHH-mm");
					}
					// Any date match marks the value as a date even when it is not rewritten, and
					// this blocks the decimal conversion below.
					isNumberOrDate = true;
				}
				if (!isNumberOrDate && decimal.TryParse(criteria, out var criteriaDecimalResult))
				{
					Telemetry.TrackTrace($"{nameof(SearchForm)}.Extended.{nameof(ParseCriteriaEditor)}: TryParse as decimal successful", SeverityLevel.Verbose);
					// A value that parses as a decimal is written back in its canonical form, so
					// "007" becomes "7".
					criteria = criteriaDecimalResult.ToString();
				}
			}

			// Escaping runs when non-RX_ text has a quote, or when any text has a backslash. Each
			// quote becomes \" and each backslash becomes \\, so a"b turns into a\"b.
			if((!isCRX && criteria.Contains('"')) || criteria.Contains('\\'))
			{
				var sb = new StringBuilder();
				foreach (var c in criteria)
				{
					if (c == '"')
						sb.Append("\\\"");
					else if (c == '\\')
						sb.Append(@"\\");
					else
						sb.Append(c);
				}
				criteria = sb.ToString();
			}

			if(!isCRX && _queryEngineNeedsQuotationsMarksRegex.IsMatch(criteria))
			{
				criteria = $"\"{criteria}\"";
			}

			Telemetry.TrackTrace($"{nameof(SearchForm)}.Extended.{nameof(ParseCriteriaEditor)}", SeverityLevel.Verbose, ("relationalOperatorString", relationalOperatorString));
			Telemetry.TrackTrace($"{nameof(SearchForm)}.Extended.{nameof(ParseCriteriaEditor)}", SeverityLevel.Verbose, ("criterion", criteria));
			// The operator and value are joined by a space and trimmed, so a criterion without an
			// operator has no leading space.
			return $"{relationalOperatorString} {criteria}".Trim();
		}
		
		/// <summary>
		/// Returns the field prefix for one row, always ending in ": ".
		/// </summary>
		private string ParseFieldEditor(TextEditor fieldEditor)
		{
			// field is not specified, return default value
			if (fieldEditor.SelectedItem == null)
			{
				// Rows with no selected field search the full-text field.
				return "full: ";
			}

			var field = (VirtualSearchField)fieldEditor.SelectedItem;
			if (string.IsNullOrEmpty(field.Shortcut))
			{
				var fieldAsString = field.ToString();
				// A name with a space, a non-breaking space, AND, OR, a parenthesis or a colon is
				// quoted so the parser reads it as one field name. The check is case-sensitive and
				// matches substrings, so any name containing uppercase OR is quoted.
				if (fieldAsString.Contains(' '.ToString()) ||
					fieldAsString.Contains('\u00A0'.ToString()) ||
					fieldAsString.Contains("AND") ||
					fieldAsString.Contains("OR") ||
					fieldAsString.Contains("(") ||
					fieldAsString.Contains(")") ||
					fieldAsString.Contains(":"))
				{
					return $"\"{fieldAsString}\": ";
				}
				else
				{
					return $"{fieldAsString}: ";
				}
			}
			else
			{
				return $"{field.Shortcut}: ";
			}
		}

		/// <summary>
		/// Grays a row whose field or criteria is empty and blackens a complete one. The criteria
		/// editor's current color decides whether the row needs repainting, so rows already in the
		/// right state are left untouched. Row 0 has no modifier to recolor.
		/// </summary>
		private void RefreshForeColor()
		{
			for (var i = 0; i < _criteriaEditors.Count; i++)
			{
				if (string.IsNullOrEmpty(_criteriaEditors[i].Text) || string.IsNullOrEmpty(_fieldEditors[i].Text))
				{
					if (_criteriaEditors[i].ForeColor != System.Drawing.Color.Gray)
					{
						if (i != 0)
							_modifierEditors[i - 1].ForeColor = System.Drawing.Color.Gray;
						_openParenthesisEditors[i].ForeColor = System.Drawing.Color.Gray;
						_fieldEditors[i].ForeColor = System.Drawing.Color.Gray;
						_criteriaEditors[i].ForeColor = System.Drawing.Color.Gray;
						_closeParenthesisEditors[i].ForeColor = System.Drawing.Color.Gray;
					}
				}
				else
				{
					if (_criteriaEditors[i].ForeColor != System.Drawing.Color.Black)
					{
						if (i != 0)
							_modifierEditors[i - 1].ForeColor = System.Drawing.Color.Black;
						_openParenthesisEditors[i].ForeColor = System.Drawing.Color.Black;
						_fieldEditors[i].ForeColor = System.Drawing.Color.Black;
						_criteriaEditors[i].ForeColor = System.Drawing.Color.Black;
						_closeParenthesisEditors[i].ForeColor = System.Drawing.Color.Black;
					}
				}
			}
		}

		/// <summary>
		/// A null query leaves the rows as they are. Otherwise a row counter starting at 0 is
		/// shared by reference through the whole recursive walk.
		/// </summary>
		private void SetExtendedQuery(Query query)
		{
			if (query != null)
			{
				var index = 0;
				SetExtendedQuery(query, ref index);
			}
		}

		/// <summary>
		/// Each term fills the row at index and then advances it. Boolean groups add parentheses
		/// around the rows filled by their clauses.
		/// </summary>
		private void SetExtendedQuery(Query query, ref int index)
		{
			switch (query.QueryType)
			{
				case QueryType.Boolean:
					{
						var booleanQuery = (BooleanQuery)query;
						// A nested group adds "(" to the row of its first term. The += lets
						// several groups that open on the same row stack up, as in "((".
						if (booleanQuery.Clause != null)
						{
							_openParenthesisEditors[index].Text += "(";
						}

						if (index != 0)
						{
							// Required maps to AND (0), Prohibited to NOT (1), and anything else
							// to OR (2), matching the modifier list order.
							if (query.Clause.Required)
							{
								_modifierEditors[index - 1].SelectedIndex = 0;
							}
							else if (query.Clause.Prohibited)
							{
								_modifierEditors[index - 1].SelectedIndex = 1;
							}
							else
							{
								_modifierEditors[index - 1].SelectedIndex = 2;
							}
						}

						foreach (var clause in booleanQuery.Clauses)
						{
							SetExtendedQuery(clause.Query, ref index);
						}

						if (booleanQuery.Clause != null)
						{
							// After the children run, index points past the last filled row, so
							// the closing parenthesis goes on index - 1.
							_closeParenthesisEditors[index - 1].Text += ")";
						}
					}
					break;
				default:
					var termQuery = (TermQuery)query;

					// A term that is first in its clause list gets no modifier.
					if (query.Clause.Clauses.IndexOf(query.Clause) != 0)
					{
						if (query.Clause.Required)
						{
							_modifierEditors[index - 1].SelectedIndex = 0;
						}
						else if (query.Clause.Prohibited)
						{
							_modifierEditors[index - 1].SelectedIndex = 1;
						}
						else
						{
							_modifierEditors[index - 1].SelectedIndex = 2;
						}
					}

					_fieldEditors[index].SelectedItem = termQuery.Term.VirtualSearchField;
					ReferencePropertyDescriptor customIndex = null;
					switch (termQuery.Term.VirtualSearchField.VirtualSearchFieldType)
					{
						case VirtualSearchFieldType.CustomField1:
						{
							customIndex = ReferencePropertyDescriptor.CustomField1;
						}
						break;
						case VirtualSearchFieldType.CustomField2:
						{
							customIndex = ReferencePropertyDescriptor.CustomField2;
						}
						break;
						case VirtualSearchFieldType.CustomField3:
						{
							customIndex = ReferencePropertyDescriptor.CustomField3;
						}
						break;
						case VirtualSearchFieldType.CustomField4:
						{
							customIndex = ReferencePropertyDescriptor.CustomField4;
						}
						break;
						case VirtualSearchFieldType.CustomField5:
						{
							customIndex = ReferencePropertyDescriptor.CustomField5;
						}
						break;
						case VirtualSearchFieldType.CustomField6:
						{
							customIndex = ReferencePropertyDescriptor.CustomField6;
						}
						break;
						case VirtualSearchFieldType.CustomField7:
						{
							customIndex = ReferencePropertyDescriptor.CustomField7;
						}
						break;
						case VirtualSearchFieldType.CustomField8:
						{
							customIndex = ReferencePropertyDescriptor.CustomField8;
						}
						break;
						case VirtualSearchFieldType.CustomField9:
						{
							customIndex = ReferencePropertyDescriptor.CustomField9;
						}
						break;
					}
					// Custom fields are shown with their localized project name followed by the
					// field, in the form "Name (= Field)"; other fields show the field text.
					_fieldEditors[index].Text = customIndex == null ? termQuery.Term.VirtualSearchField.ToString() : $"{customIndex.GetNameLocalized(Project, false, null)} (= {termQuery.Term.VirtualSearchField.ToString()})";

					SetDropDownStyle(_criteriaEditors[index], termQuery.Term.VirtualSearchField.VirtualSearchFieldType);

					var queryTextBuilder = new StringBuilder();

					switch (termQuery.QueryType)
					{
						case QueryType.Boolean:
							break;
						default:
							queryTextBuilder.Append(termQuery.Term);
							break;
					}

					// The term text is prefixed with its operator symbol, so Greater with 2004
					// gives "> 2004". Operators not listed add no prefix.
					switch (termQuery.Term.RelationalOperator)
					{
						case RelationalOperator.Equal:
							queryTextBuilder.Insert(0, "= ");
							break;
						case RelationalOperator.Greater:
							queryTextBuilder.Insert(0, "> ");
							break;
						case RelationalOperator.GreaterOrEqual:
							queryTextBuilder.Insert(0, ">= ");
							break;
						case RelationalOperator.Lower:
							queryTextBuilder.Insert(0, "< ");
							break;
						case RelationalOperator.LowerOrEqual:
							queryTextBuilder.Insert(0, "<= ");
							break;
					}
					
					_criteriaEditors[index].Text = queryTextBuilder.ToString();
					
					index++;
					// A new row is added once the last row is filled, so the next term always has
					// a row to use.
					if (index == _criteriaEditors.Count)
					{
						AddRow();
					}
					break;
			}

			// This runs at the end of every recursive call, so colors and the start button are
			// refreshed after each term and each group.
			RefreshForeColor();
			extendedSearchStartButton.Enabled = true;
			AcceptButton = extendedSearchStartButton;
		}

		#endregion
	}
}
