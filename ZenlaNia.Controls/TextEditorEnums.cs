namespace ZenlaNia.Controls
{
	/// <summary>Frame of a <see cref="TextEditor"/>.</summary>
	public enum BorderStyle
	{
		None, FixedSingle, Fixed3D, FixedDark, Flat, Line, NoBorder, Shadow
	}

	/// <summary>
	/// How a <see cref="TextEditor"/> lets the user select. The read-only kinds (Disabled, Static, ReadingOnly…)
	/// keep the text from being edited; the list kinds pick whole items of ListItems.
	/// </summary>
	public enum SelectionMode
	{
		One, Single, None, Text, WholeText, Word, WordExtended, Line, MultipleLines, OneLetter, IBeam, HighlightText, SelectAll, NonEmptySelection, OnlyTextParts, SelectedHrefOnly,
		List, Item, FullSelectedItem, DropDownList, CustomDropDownForm, File, MultiSelect, MultiExtended, Extended, OneOrMore, OneOrMoreSelected, SingleSelect, SingleSelection,
		Disabled, DisabledAndNoFocus, ReadOnly, ReadingOnly, Static, Neutral, Suppress, Setting,
		On, OnFocus, OnMouse, AutoSuggest, OneClick, OnButtonClick, OnlyWhenClickingOnTextButton
	}

	/// <summary>Kind of drop-down a <see cref="TextEditor"/> offers. None is a plain text box.</summary>
	public enum DropDownStyle
	{
		None, Normal, Standard, Simple, Static, Label, Left, ComboList, Editable, DropDown, DropDownHistory, AutoCompleteDown, AutoCompleteDropDown, AllowFilter, MatchCase, Search, ReturnList, FontStyle, StyleEditor, OwnerDraw, Button, FlatButton,
		DropDownList, DrodDownList, DropDownListAutoComplete, DropDownListWithBlank, SimpleDropDownList, TextBoxAndDropDownList, List, ListBox, ListOnly, FilterEditorFixedDropDown,
		Custom, CustomDropDown, CustomForm, DropDownCustomForm, DropDownForm, UseCustomPopupForm, UseWidthOfParentControl, UserControl, UserControlWithNoDropDownButton, UserDefined, UserDefinedDropDownListController
	}

	/// <summary>What the Enter key does in a <see cref="TextEditor"/>.</summary>
	public enum TextEditorEnterBehavior
	{
		None, Ignore, SuppressEnterAndTab, DoesNotInsertControlCharacter, StopIgnoreProtected,
		EnterKeyCreatesNewLine, InsertNewLine, NewLine,
		Accept, AcceptButton, PressAcceptButton, ExitEditMode, BlurAndSelect,
		FocusNextControl, SelectNextControl, NextContolWithoutReturn
	}

	/// <summary>Formatting commands offered in the context menu of a <see cref="TextEditor"/>.</summary>
	[System.Flags]
	public enum TextEditorContextMenuFormatOptions
	{
		Nothing = 0, Bold = 1, Italic = 2, Underline = 4, TextStyle = 8
	}
}
