// Stands in for the Actipro SyntaxEditor control (SyntaxEditor, EditorView, Selection, Caret, triggers,
// IntelliPrompt member list, EditPosition): a multi-line TextBox holds the document's text; typing "."
// in C# raises the member-list trigger, and the member list is a plain context menu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
	public struct EditPosition
	{
		public EditPosition(int line, int character) { Line = line; Character = character; }
		public int Line { get; }
		public int Character { get; }
	}

	public class Trigger
	{
		internal Trigger(string key) { Key = key; }
		public string Key { get; }
	}

	public class TriggerEventArgs : EventArgs
	{
		internal TriggerEventArgs(Trigger trigger) { Trigger = trigger; }
		public Trigger Trigger { get; }
	}

	public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);

	public class Selection
	{
		readonly TextBox _box;
		internal Selection(TextBox box) { _box = box; }
		public int StartOffset => _box.SelectionStart;
		public int EndOffset => _box.SelectionStart + _box.SelectionLength;
		public int Length => _box.SelectionLength;
		public void SelectRange(int offset, int length) => _box.Select(offset, length);
	}

	public class Caret
	{
		readonly TextBox _box;
		internal Caret(TextBox box) { _box = box; }
		public int Offset { get => _box.SelectionStart; set { _box.SelectionStart = Math.Max(0, Math.Min(value, _box.TextLength)); _box.SelectionLength = 0; _box.ScrollToCaret(); } }
	}

	public class EditorView
	{
		readonly TextBox _box;
		internal EditorView(TextBox box) { _box = box; Selection = new Selection(box); }
		public Selection Selection { get; }
		public string SelectedText => _box.SelectedText;
		public void CopyToClipboard() => _box.Copy();
		public void CutToClipboard() => _box.Cut();
		public void PasteFromClipboard() => _box.Paste();

		/// <summary>The offset of a zero-based line and character, clamped to the text.</summary>
		public int PositionToOffset(EditPosition position)
		{
			int line = Math.Max(0, Math.Min(position.Line, Math.Max(0, _box.Lines.Length - 1)));
			int lineStart = _box.GetFirstCharIndexFromLine(line);
			int lineLength = _box.Lines.Length > line ? _box.Lines[line].Length : 0;
			return Math.Max(0, lineStart) + Math.Max(0, Math.Min(position.Character, lineLength));
		}
	}

	[Flags]
	public enum IntelliPromptTypeMemberFlags { Public = 1, Protected = 2, Internal = 4, Private = 8, AllAccessTypes = 15, Static = 16, Instance = 32, Fields = 64, Properties = 128, Methods = 256, Events = 512, AllMemberTypes = 960 }
	[Flags]
	public enum IntelliPromptNamespaceAndTypeFlags { Namespaces = 1, Types = 2, NamespacesAndTypes = 3, Public = 4, NonPublic = 8 }

	public class IntelliPromptMemberListItem
	{
		public IntelliPromptMemberListItem(string text, int imageIndex, string description = null) { Text = text; ImageIndex = imageIndex; Description = description; }
		public string Text { get; set; }
		public int ImageIndex { get; set; }
		public string Description { get; set; }
		public object Tag { get; set; }
	}

	/// <summary>Completion list: filled from reflection and shown as a context menu at the caret.</summary>
	public class IntelliPromptMemberList : IEnumerable<IntelliPromptMemberListItem>
	{
		readonly SyntaxEditor _editor;
		readonly List<IntelliPromptMemberListItem> _items = new List<IntelliPromptMemberListItem>();
		internal IntelliPromptMemberList(SyntaxEditor editor) { _editor = editor; }
		public int Count => _items.Count;
		public IntelliPromptMemberListItem this[int index] => _items[index];
		public void Add(IntelliPromptMemberListItem item) => _items.Add(item);
		public void Clear() => _items.Clear();
		/// <summary>
		/// Does nothing in this stub, whereas Actipro resets the list's allowed characters to their
		/// defaults.
		/// </summary>
		public void ResetAllowedCharacters() { }

		public void AddReflectionForTypeMembers(Type type, IntelliPromptTypeMemberFlags flags)
		{
			var binding = BindingFlags.DeclaredOnly | BindingFlags.FlattenHierarchy
				| (flags.HasFlag(IntelliPromptTypeMemberFlags.Public) ? BindingFlags.Public : 0)
				| (flags.HasFlag(IntelliPromptTypeMemberFlags.Private) || flags.HasFlag(IntelliPromptTypeMemberFlags.Internal) ? BindingFlags.NonPublic : 0)
				| (flags.HasFlag(IntelliPromptTypeMemberFlags.Static) ? BindingFlags.Static : 0)
				| (flags.HasFlag(IntelliPromptTypeMemberFlags.Instance) ? BindingFlags.Instance : 0);
			foreach (var group in type.GetMembers(binding & ~BindingFlags.DeclaredOnly).Where(m => !(m is MethodInfo method && method.IsSpecialName) && !(m is ConstructorInfo)).GroupBy(m => m.Name).OrderBy(g => g.Key))
			{
				var member = group.First();
				int image = member is MethodInfo ? 1 : member is PropertyInfo ? 2 : member is EventInfo ? 3 : member is FieldInfo ? 4 : 0;
				_items.Add(new IntelliPromptMemberListItem(member.Name, image, member.ToString()) { Tag = member });
			}
		}

		/// <summary>Adds the namespaces and types below the filter namespaces; namespaces get image 22, as in the library.</summary>
		public void AddReflectionForAssemblyNamespacesAndTypes(Assembly[] assemblies, IntelliPromptNamespaceAndTypeFlags[] flags, StringCollection namespacesOrTypes, string[] namespaceAliases, bool includeExtensionMethods)
		{
			var prefixes = namespacesOrTypes.Cast<string>().Select(p => p + ".").ToList();
			var seen = new HashSet<string>(_items.Select(i => i.Text));
			for (int a = 0; a < assemblies.Length; a++)
			{
				Type[] types;
				try { types = assemblies[a].GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				bool publicOnly = a < flags.Length && !flags[a].HasFlag(IntelliPromptNamespaceAndTypeFlags.NonPublic);
				foreach (var type in types.Where(t => (!publicOnly || t.IsPublic) && t.FullName != null))
					foreach (var prefix in prefixes.Where(p => type.FullName.StartsWith(p, StringComparison.Ordinal)))
					{
						var rest = type.FullName.Substring(prefix.Length);
						int dot = rest.IndexOf('.');
						var name = dot < 0 ? rest : rest.Substring(0, dot);
						if (name.Length == 0 || name.Contains('`') || !seen.Add(name)) continue;
						_items.Add(dot < 0 ? new IntelliPromptMemberListItem(name, 0) { Tag = type } : new IntelliPromptMemberListItem(name, 22) { Tag = prefix + name });
					}
			}
		}

		/// <summary>
		/// Only the first 200 items, sorted by text, are shown, as menu entries that insert their
		/// text at the caret. The library's list shows every item and narrows it as the user types.
		/// </summary>
		public void Show()
		{
			var menu = new ContextMenuStrip();
			foreach (var item in _items.OrderBy(i => i.Text).Take(200))
			{
				var menuItem = new ToolStripMenuItem(item.Text) { ToolTipText = item.Description };
				menuItem.Click += (s, e) => _editor.InsertAtCaret(item.Text);
				menu.Items.Add(menuItem);
			}
			var position = _editor.TextBox.GetPositionFromCharIndex(Math.Max(0, _editor.TextBox.SelectionStart - 1));
			menu.Show(_editor.TextBox, new Point(position.X, position.Y + _editor.TextBox.Font.Height));
		}

		public IEnumerator<IntelliPromptMemberListItem> GetEnumerator() => _items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class SmartTagSettings
	{
		public bool ClearOnDocumentModification { get; set; }
		public bool MultipleSmartTagsEnabled { get; set; } = true;
	}

	public class IntelliPrompt
	{
		internal IntelliPrompt(SyntaxEditor editor) { MemberList = new IntelliPromptMemberList(editor); }
		public bool DropShadowEnabled { get; set; }
		public SmartTagSettings SmartTag { get; } = new SmartTagSettings();
		public IntelliPromptMemberList MemberList { get; }
	}

	/// <summary>The code editor: a multi-line TextBox showing its Document.</summary>
	public class SyntaxEditor : UserControl
	{
		internal readonly TextBox TextBox = new TextBox { Multiline = true, AcceptsTab = true, AcceptsReturn = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9.75f), HideSelection = false };
		Document _document;
		bool _syncing;

		public SyntaxEditor()
		{
			Controls.Add(TextBox);
			SelectedView = new EditorView(TextBox);
			Caret = new Caret(TextBox);
			IntelliPrompt = new IntelliPrompt(this);
			Document = new Document();
			TextBox.TextChanged += (s, e) =>
			{
				if (_syncing) return;
				_syncing = true;
				_document.Text = TextBox.Text;
				_syncing = false;
			};
			TextBox.KeyPress += (s, e) =>
			{
				if (e.KeyChar == '.' && _document.Language is Addons.CSharp.CSharpSyntaxLanguage)
					BeginInvoke((Action)(() => TriggerActivated?.Invoke(this, new TriggerEventArgs(new Trigger("MemberListTrigger")))));
			};
		}

		public event DocumentModificationEventHandler DocumentAutomaticOutliningComplete;
		public event TriggerEventHandler TriggerActivated;

		public Document Document
		{
			get => _document;
			set
			{
				if (_document != null) _document.TextReplaced -= OnDocumentTextReplaced;
				_document = value ?? new Document();
				_document.TextReplaced += OnDocumentTextReplaced;
				OnDocumentTextReplaced(_document, EventArgs.Empty);
			}
		}

		void OnDocumentTextReplaced(object sender, EventArgs e)
		{
			if (!_syncing)
			{
				_syncing = true;
				TextBox.Text = _document.Text;
				_syncing = false;
			}
			OnTextChanged(EventArgs.Empty);
			if (_document.Outlining.Mode == OutliningMode.Automatic)
				DocumentAutomaticOutliningComplete?.Invoke(this, new DocumentModificationEventArgs());
		}

		public override string Text { get => _document.Text; set => _document.Text = value; }
		public EditorView SelectedView { get; }
		public Caret Caret { get; }
		public IntelliPrompt IntelliPrompt { get; }
		/// <summary>
		/// These two flags are only stored. The TextBox shows neither bracket highlighting nor a
		/// line-number margin, unlike the SyntaxEditor control, which draws them when they are set.
		/// </summary>
		public bool BracketHighlightingVisible { get; set; }
		public bool LineNumberMarginVisible { get; set; }
		public bool WordWrap { get => TextBox.WordWrap; set => TextBox.WordWrap = value; }
		public bool ReadOnly { get => TextBox.ReadOnly; set => TextBox.ReadOnly = value; }

		internal void InsertAtCaret(string text)
		{
			TextBox.SelectedText = text;
			TextBox.Focus();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			TextBox.Focus();
		}
	}
}
