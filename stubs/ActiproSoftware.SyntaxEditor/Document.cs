// Stands in for the document side of Actipro SyntaxEditor (Document, tokens, outlining, undo/redo,
// languages and the .NET add-on's parse-data types): a C# lexer by regular expressions and an
// outline built from braces, using directives, namespaces and classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;

namespace ActiproSoftware.SyntaxEditor
{
	public enum LineTerminator { CarriageReturnLineFeed = 0, Newline = 1, CarriageReturn = 2 }
	public enum OutliningMode { None = 0, Manual = 1, Automatic = 2 }

	public class DocumentModificationEventArgs : EventArgs { }
	public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);

	public interface IToken
	{
		string Key { get; }
		int StartOffset { get; }
		int EndOffset { get; }
		int Length { get; }
	}

	class Token : IToken
	{
		public string Key { get; set; }
		public int StartOffset { get; set; }
		public int Length { get; set; }
		public int EndOffset => StartOffset + Length;
	}

	public class TokenCollection : IEnumerable<IToken>
	{
		readonly List<IToken> _tokens;
		internal TokenCollection(List<IToken> tokens) { _tokens = tokens; }
		public int Count => _tokens.Count;
		public IToken this[int index] => _tokens[index];

		/// <summary>The index of the token that holds the offset (the last token for offsets past the end).</summary>
		public int IndexOf(int offset)
		{
			for (int i = 0; i < _tokens.Count; i++)
				if (offset < _tokens[i].EndOffset) return offset < _tokens[i].StartOffset ? Math.Max(0, i - 1) : i;
			return _tokens.Count - 1;
		}

		public IEnumerator<IToken> GetEnumerator() => _tokens.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>Reads tokens forward or backward; Position is the index of the next token read forward.</summary>
	public class TokenStream
	{
		readonly TokenCollection _tokens;
		internal TokenStream(TokenCollection tokens, int position) { _tokens = tokens; Position = position; }
		public int Position { get; set; }
		public IToken Peek() => Position < _tokens.Count ? _tokens[Position] : null;
		public IToken Read() => Position < _tokens.Count ? _tokens[Position++] : null;
		public IToken ReadReverse() => Position > 0 ? _tokens[--Position] : null;
	}

	/// <summary>The background parser service; the stand-in parses when the text changes, so Start only marks it running.</summary>
	public static class SemanticParserService
	{
		public static bool IsRunning { get; private set; }
		public static void Start() => IsRunning = true;
		public static void Stop() => IsRunning = false;
	}

	public abstract class SyntaxLanguage
	{
		internal abstract List<IToken> Lex(string text);
	}

	public class UndoRedoStateCollection
	{
		readonly Document _document;
		readonly Stack<string> _undo = new Stack<string>(), _redo = new Stack<string>();
		internal UndoRedoStateCollection(Document document) { _document = document; }
		public bool CanUndo => _undo.Count > 0;
		public bool CanRedo => _redo.Count > 0;
		internal void Record(string previous) { _undo.Push(previous); _redo.Clear(); }
		public void Undo() { if (!CanUndo) return; _redo.Push(_document.Text); _document.SetText(_undo.Pop(), false); }
		public void Redo() { if (!CanRedo) return; _undo.Push(_document.Text); _document.SetText(_redo.Pop(), false); }
		public void Clear() { _undo.Clear(); _redo.Clear(); }
	}

	public class OutliningNode : IEnumerable<OutliningNode>
	{
		internal readonly List<OutliningNode> Children = new List<OutliningNode>();
		public int StartOffset { get; internal set; }
		public int EndOffset { get; internal set; }
		public object ParseData { get; internal set; }
		public bool Expanded { get; set; } = true;
		public OutliningNode ParentNode { get; internal set; }
		public int Count => Children.Count;
		public void CollapseDescendants() { foreach (var child in Children) { child.Expanded = false; child.CollapseDescendants(); } }
		public void ExpandDescendants() { foreach (var child in Children) { child.Expanded = true; child.ExpandDescendants(); } }
		public IEnumerator<OutliningNode> GetEnumerator() => Children.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class OutliningManager
	{
		public OutliningMode Mode { get; set; } = OutliningMode.None;
		public OutliningNode RootNode { get; internal set; } = new OutliningNode();
	}

	public class Document
	{
		string _text = string.Empty;
		List<IToken> _tokens;

		public Document()
		{
			UndoRedo = new UndoRedoStateCollection(this);
		}

		internal event EventHandler TextReplaced;

		public string Text { get => _text; set => SetText(value, true); }
		public SyntaxLanguage Language { get; set; }
		public object LanguageData { get; set; }
		public bool SemanticParsingEnabled { get; set; }
		/// <summary>
		/// SemanticParsingEnabled, LexicalParsingEnabled and LineModificationMarkingEnabled are
		/// only stored here. Tokens are lexed on demand whatever they say, and no lines are marked.
		/// In Actipro, these switches turn that parsing and marking on or off.
		/// </summary>
		public bool LexicalParsingEnabled { get; set; } = true;
		public bool Modified { get; set; }
		public string Filename { get; set; }
		public bool LineModificationMarkingEnabled { get; set; }
		public OutliningManager Outlining { get; } = new OutliningManager();
		public UndoRedoStateCollection UndoRedo { get; }
		public int Length => _text.Length;

		internal void SetText(string text, bool recordUndo)
		{
			text = text ?? string.Empty;
			if (text == _text) return;
			if (recordUndo) UndoRedo.Record(_text);
			_text = text;
			_tokens = null;
			Modified = true;
			if (Outlining.Mode == OutliningMode.Automatic) Outlining.RootNode = BuildOutline(_text);
			TextReplaced?.Invoke(this, EventArgs.Empty);
		}

		public TokenCollection Tokens => new TokenCollection(_tokens ?? (_tokens = (Language ?? new Addons.CSharp.CSharpSyntaxLanguage()).Lex(_text)));
		public TokenStream GetTokenStream(int tokenIndex) => new TokenStream(Tokens, Math.Max(0, tokenIndex + 1));
		public string GetTokenText(IToken token) => _text.Substring(token.StartOffset, token.Length);

		public void LoadFile(string path) { SetText(File.ReadAllText(path), false); UndoRedo.Clear(); Modified = false; }

		public void SaveFile(string path, LineTerminator lineTerminator)
		{
			var terminator = lineTerminator == LineTerminator.CarriageReturnLineFeed ? "\r\n" : lineTerminator == LineTerminator.Newline ? "\n" : "\r";
			File.WriteAllText(path, Regex.Replace(_text, "\r\n|\r|\n", terminator), Encoding.UTF8);
			Modified = false;
		}

		/// <summary>Outline of C# code: a run of using directives, and every brace block, named by what opens it.</summary>
		static OutliningNode BuildOutline(string text)
		{
			var root = new OutliningNode { EndOffset = text.Length };
			var usings = Regex.Matches(text, @"^[ \t]*using\s+[\w.=\s]+;[ \t]*$", RegexOptions.Multiline).Cast<Match>().ToList();
			if (usings.Count > 1)
				root.Children.Add(new OutliningNode { StartOffset = usings[0].Index, EndOffset = usings.Last().Index + usings.Last().Length, ParseData = new UsingDirectiveSection(), ParentNode = root });
			var current = root;
			var code = Regex.Replace(text, @"//[^\n]*|/\*[\s\S]*?\*/|@""(?:""""|[^""])*""|""(?:\\.|[^""\\\n])*""|'(?:\\.|[^'\\\n])+'", m => new string(' ', m.Length));
			for (int i = 0; i < code.Length; i++)
			{
				if (code[i] == '{')
				{
					int lineStart = code.LastIndexOfAny(new[] { ';', '{', '}' }, Math.Max(0, i - 1)) + 1;
					var head = code.Substring(lineStart, i - lineStart);
					object parseData = Regex.IsMatch(head, @"\bnamespace\s") ? new NamespaceDeclaration() : Regex.IsMatch(head, @"\bclass\s") ? new ClassDeclaration() : (object)new Statement();
					var node = new OutliningNode { StartOffset = i, ParseData = parseData, ParentNode = current };
					current.Children.Add(node);
					current = node;
				}
				else if (code[i] == '}' && current != root)
				{
					current.EndOffset = i + 1;
					current = current.ParentNode;
				}
			}
			return root;
		}
	}
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast
{
	/// <summary>Parse data of an outlining node.</summary>
	public abstract class AstNode { }
	public class UsingDirectiveSection : AstNode { }
	public class NamespaceDeclaration : AstNode { }
	public class ClassDeclaration : AstNode { }
	public class Statement : AstNode { }
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom
{
	/// <summary>Kinds of .NET members in the add-on's type model.</summary>
	public enum DomMemberType { Unknown = 0, Field = 1, Property = 2, Method = 3, Event = 4, Constructor = 5 }
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet
{
	/// <summary>The assemblies the code may use.</summary>
	public class DotNetProjectResolver
	{
		readonly List<string> _references = new List<string>();
		/// <summary>The folder where the resolver keeps what it read from the references.</summary>
		public string CachePath { get; set; }
		public IEnumerable<string> ExternalReferences => _references.ToList();
		public void AddExternalReference(Assembly assembly) => Add(assembly.FullName);
		public void AddExternalReferenceForMSCorLib() => Add(typeof(object).Assembly.FullName);
		public void AddExternalReferenceForSystemAssembly(string name) => Add(name);
		public void RemoveExternalReference(string name) => _references.Remove(name);
		void Add(string name) { if (!_references.Contains(name)) _references.Add(name); }
	}
}

namespace ActiproSoftware.SyntaxEditor.Addons.CSharp
{
	public class CSharpSyntaxLanguage : SyntaxLanguage
	{
		static readonly Regex Lexer = new Regex(@"(?<WhitespaceToken>\s+)|(?<CommentToken>//[^\n]*|/\*[\s\S]*?\*/)|(?<StringToken>@""(?:""""|[^""])*""|""(?:\\.|[^""\\\n])*""|'(?:\\.|[^'\\\n])+')|(?<NumberToken>\d[\w.]*)|(?<NativeTypeToken>\b(?:bool|byte|char|decimal|double|float|int|long|object|sbyte|short|string|uint|ulong|ushort|void)\b)|(?<KeywordToken>\b(?:abstract|as|base|break|case|catch|class|const|continue|default|delegate|do|else|enum|event|false|finally|for|foreach|if|in|interface|internal|is|namespace|new|null|out|override|private|protected|public|readonly|ref|return|static|struct|switch|this|throw|true|try|typeof|using|var|virtual|while)\b)|(?<IdentifierToken>@?[\p{L}_][\p{L}\p{Nd}_]*)|(?<PunctuationToken>.)", RegexOptions.Compiled);

		internal override List<IToken> Lex(string text)
		{
			var tokens = new List<IToken>();
			foreach (Match m in Lexer.Matches(text))
			{
				var key = Lexer.GetGroupNames().Skip(1).First(name => m.Groups[name].Success);
				tokens.Add(new Token { Key = key, StartOffset = m.Index, Length = m.Length });
			}
			return tokens;
		}
	}
}
