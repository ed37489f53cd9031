/*
 * Hosts a C# macro editor: a syntax-highlighting editor sits above a tab strip that holds a
 * property sheet for the macro's name and notes, a compiler output box and an error list. OnLoad
 * builds the assembly reference list, feeds it to a project resolver that serves as the document's
 * language data, and attaches the C# language to the document. Compile turns the editor text into
 * an assembly through Roslyn, converts the diagnostics into CodeDom CompilerResults and shows
 * them. RunAsync invokes the entry method of that stored result, so Compile must succeed first. A
 * static flag suppresses the TextChanged handler while text is set from code, so only user edits
 * mark the control Dirty, and LoadFile and Save clear it.
 */
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.CSharp;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
using Infragistics.Win.UltraWinTabControl;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CSharp;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Scripting;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
	public class MacroEditorControl : UserControl
	{
		#region Private Properties
		/// <summary>
		/// Read through ColorScheme, whose Dark color ChangeColorScheme applies to the property
		/// sheet tab.
		/// </summary>
		private ColorScheme _colorScheme = ColorSchemes.Blue;
		/// <summary>
		/// Set by macroEditor_TextChanged on edits and cleared by LoadFile and Save.
		/// </summary>
		private bool _dirty;

		/// <summary>
		/// Static, so one flag is shared by every instance of the control. Setters save the old
		/// value, clear the flag and restore it in finally, so that text changes made from code
		/// skip the Dirty update in macroEditor_TextChanged.
		/// </summary>
		static bool _eventsEnabled = true;
		/// <summary>
		/// Static, so SemanticParserService.Start runs at most once for all instances, however many
		/// editors are loaded.
		/// </summary>
		private static bool _semanticParserServiceStarted;
		/// <summary>
		/// Holds the result of the latest Compile of this instance, and RunAsync
		/// runs that assembly.
		/// </summary>
		private CompilerResults _compilerResults;
		/// <summary>
		/// Serves as the document's LanguageData. ResetDotNetProjectResolver rebuilds its
		/// references from _compilerParameters, and OnLoad sets its cache path.
		/// </summary>
		private DotNetProjectResolver _dotNetProjectResolver = new DotNetProjectResolver();
		/// <summary>
		/// Holds the reference list built in OnLoad and handed to the external references dialog.
		/// Entries matching the names in RemoveRestrictedAssembliesFromCompilerParameters are
		/// stripped before compiling and before resolving.
		/// </summary>
		private CompilerParameters _compilerParameters = new CompilerParameters();
		/// <summary>
		/// Static. LoadFile sets it to false so that the next DocumentAutomaticOutliningComplete
		/// event collapses regions once and sets it back to true. Starting at true means outlining
		/// passes before any LoadFile do not collapse anything.
		/// </summary>
		static bool _documentInitialized = true;
		private MacroEditorDisplayStyle _displayStyle;
		#endregion

		#region Protected Override Methods
		protected override void OnLoad(EventArgs e)
		{
			// At design time none of the parser, reference or file system setup below runs.
			if (DesignMode)
				return;

			// The panels get the default cursor explicitly because they would otherwise show the
			// split cursor set on the container; this leaves that cursor only on the splitter bar.
			mainSplitContainer.Cursor = ZenlaNia.Drawing.KnownCursors.HSplit;
			mainSplitContainer.Panel1.Cursor = Cursors.Default;
			mainSplitContainer.Panel2.Cursor = Cursors.Default;

			Cursor = Cursors.WaitCursor;

			if (!ZenlaNia.Environment.DesignTime)
			{
				//Check if SemanticParserService is already started
				if (!_semanticParserServiceStarted)
				{
					_semanticParserServiceStarted = true;
					SemanticParserService.Start();
				}

				// Framework assemblies are given by file name only. ResetDotNetProjectResolver
				// recognizes them by their "System" prefix and adds them as system assemblies
				// instead of loading them from a path.
				_compilerParameters.ReferencedAssemblies.Add("System.dll");
				_compilerParameters.ReferencedAssemblies.Add("System.Core.dll");
				_compilerParameters.ReferencedAssemblies.Add("System.Drawing.dll");
				_compilerParameters.ReferencedAssemblies.Add("System.Xml.dll");
				_compilerParameters.ReferencedAssemblies.Add("System.Windows.Forms.dll");
				_compilerParameters.ReferencedAssemblies.Add("System.Data.dll");
				_compilerParameters.ReferencedAssemblies.Add("System.Threading.dll");
				_compilerParameters.ReferencedAssemblies.Add("System.Threading.Tasks.dll");

				// The application's own assemblies are referenced by full path in the startup
				// folder, so ResetDotNetProjectResolver loads them with Assembly.LoadFrom.
				var pathToZenlaNiaDesktopExecutable = Application.StartupPath;
				_compilerParameters.ReferencedAssemblies.Add(Path.Combine(pathToZenlaNiaDesktopExecutable, "ZenlaNia.dll"));
				_compilerParameters.ReferencedAssemblies.Add(Path.Combine(pathToZenlaNiaDesktopExecutable, "ZenlaNia.Citavi.dll"));
				_compilerParameters.ReferencedAssemblies.Add(Path.Combine(pathToZenlaNiaDesktopExecutable, "ZenlaNia.Controls.dll"));
				_compilerParameters.ReferencedAssemblies.Add(Path.Combine(pathToZenlaNiaDesktopExecutable, "ZenlaNia.Resources.dll"));
				_compilerParameters.ReferencedAssemblies.Add(Path.Combine(pathToZenlaNiaDesktopExecutable, "ZenlaNia.WordProcessing.dll"));
				_compilerParameters.ReferencedAssemblies.Add(Path.Combine(pathToZenlaNiaDesktopExecutable, "Citavi.exe"));
				_compilerParameters.ReferencedAssemblies.Add(Path.Combine(pathToZenlaNiaDesktopExecutable, "Microsoft.WindowsAPICodePack.dll"));
				_compilerParameters.ReferencedAssemblies.Add(Path.Combine(pathToZenlaNiaDesktopExecutable, "Microsoft.WindowsAPICodePack.Shell.dll"));

				// The folder is created before its path is handed to the resolver as its cache
				// location.
				Program.Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.MacroCache, null);
				_dotNetProjectResolver.CachePath = Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.MacroCache, null);

				// Must run after the reference list is complete and before the resolver is
				// attached as LanguageData below.
				ResetDotNetProjectResolver();

				syntaxEditor.Document.Language = new CSharpSyntaxLanguage();
				syntaxEditor.Document.LanguageData = _dotNetProjectResolver;
				syntaxEditor.Document.Outlining.Mode = OutliningMode.Automatic;
				syntaxEditor.Document.SemanticParsingEnabled = true;
				syntaxEditor.Document.LexicalParsingEnabled = true;
			}

			Cursor = Cursors.Default;
			base.OnLoad(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Internal Properties
		internal TextBox Output => outputTextBox;
		/// <summary>
		/// Maps between the infoTabControl tab keys and MacroEditorInfoTab; an unknown key reads as
		/// None.
		/// </summary>
		internal MacroEditorInfoTab ActiveTab
		{
			get
			{
				switch (infoTabControl.SelectedTab.Key)
				{
					case "PropertySheet":
						return MacroEditorInfoTab.PropertySheet;
					case "Output":
						return MacroEditorInfoTab.Output;
					case "ErrorList":
						return MacroEditorInfoTab.ErrorList;
					default:
						return MacroEditorInfoTab.None;
				}
			}
			// Setting a hidden tab, or None, changes nothing. The selection is assigned only when
			// it differs from the current one.
			set
			{
				switch (value)
				{
					case MacroEditorInfoTab.PropertySheet:
						if (!infoTabControl.Tabs["PropertySheet"].Visible)
							return;

						if (infoTabControl.SelectedTab.Key != "PropertySheet")
							infoTabControl.SelectedTab = infoTabControl.Tabs["PropertySheet"];
						break;
					case MacroEditorInfoTab.Output:
						if (!infoTabControl.Tabs["Output"].Visible)
							return;

						if (infoTabControl.SelectedTab.Key != "Output")
							infoTabControl.SelectedTab = infoTabControl.Tabs["Output"];
						break;
					case MacroEditorInfoTab.ErrorList:
						if (!infoTabControl.Tabs["ErrorList"].Visible)
							return;

						if (infoTabControl.SelectedTab.Key != "ErrorList")
							infoTabControl.SelectedTab = infoTabControl.Tabs["ErrorList"];
						break;
				}
			}
		}

		#endregion

		#region Public Properties
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme => _colorScheme;
		public bool Dirty
		{
			get
			{
				return _dirty;
			}
			internal set
			{
				if (_dirty == value)
					return;

				_dirty = value;
			}
		}
		public MacroEditorDisplayStyle DisplayStyle
		{
			get
			{
				return _displayStyle;
			}
			set
			{
				// An undefined value, such as an integer cast to the enum outside its range,
				// throws before any state changes.
				if (!Enum.IsDefined(typeof(MacroEditorDisplayStyle), value))
					throw new ArgumentOutOfRangeException();

				// Repeating the current style returns early and leaves tab visibility untouched.
				if (value == _displayStyle)
					return;

				_displayStyle = value;

				// Only Editor, Standalone and Solution show the property sheet; any other defined
				// style hides it.
				switch (_displayStyle)
				{
					case MacroEditorDisplayStyle.Editor:
					case MacroEditorDisplayStyle.Standalone:
					case MacroEditorDisplayStyle.Solution:
						infoTabControl.Tabs["PropertySheet"].Visible = true;
						break;
					case MacroEditorDisplayStyle.IntelliPromptMethod:
					case MacroEditorDisplayStyle.WordAddInMethod:
					default:
						infoTabControl.Tabs["PropertySheet"].Visible = false;
						break;
				}
			}
		}
		public string MacroName
		{
			get
			{
				// The text is passed through Clean with the form-field rule on read as well as on
				// write, so callers get the cleaned value even when the box holds raw typed text.
				return nameEditor.Text.Clean(IllegalCharacters.FormField);
			}
			set
			{
				// The previous flag is saved rather than simply set back to true, so a call nested
				// inside another suppressed block leaves the flag off.
				bool events = _eventsEnabled;
				try
				{
					_eventsEnabled = false;
					value = value.Clean(IllegalCharacters.FormField);
					// Assigning only on a real difference avoids a needless TextChanged.
					if (nameEditor.Text != value) nameEditor.Text = value;
				}
				finally
				{
					_eventsEnabled = events;
				}
			}
		}
		public string MacroNotes
		{
			get
			{
				return notesEditor.Text.Clean();
			}
			set
			{
				bool events = _eventsEnabled;
				try
				{
					_eventsEnabled = false;
					value = value.Clean();
					if (notesEditor.Text != value) notesEditor.Text = value;
				}
				finally
				{
					_eventsEnabled = events;
				}
			}
		}
		/// <summary>
		/// Maps to the syntax editor's content, not the control's caption; setting it does not mark
		/// the control Dirty.
		/// </summary>
		public override string Text
		{
			get
			{
				return syntaxEditor.Text;
			}
			set
			{
				bool events = _eventsEnabled;
				try
				{
					_eventsEnabled = false;
					syntaxEditor.Text = value;
				}
				finally
				{
					_eventsEnabled = events;
				}
			}
		}
		#endregion

		#region Constructors
		public MacroEditorControl()
		{
			try
			{
				// Events are off while InitializeComponent wires and fills the controls, so texts
				// set by the designer do not mark Dirty. Afterwards the flag is forced to true,
				// not restored.
				_eventsEnabled = false;
				this.InitializeComponent();
			}
			finally
			{
				_eventsEnabled = true;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Suppresses events with the same save and restore pattern as the property setters.
		/// </summary>
		private void ChangeColorScheme()
		{
			bool events = _eventsEnabled;
			try
			{
				_eventsEnabled = false;

				infoTabControl.Tabs["PropertySheet"].Appearance.BackColor = this.ColorScheme.Dark;
			}
			finally
			{
				_eventsEnabled = events;
			}
		}
        #endregion Private Methods

        #region Public Methods
        /// <summary>
        /// Strips restricted references, compiles the current editor text, stores the converted
        /// result for RunAsync and refreshes the output box and error list. It returns that same
        /// stored result.
        /// </summary>
        public CompilerResults Compile()
		{
			// Runs on every compile, so entries added to the list after OnLoad are filtered as
			// well.
			RemoveRestrictedAssembliesFromCompilerParameters();

			_compilerParameters.GenerateInMemory = true;


			// Compile with Roslyn
			var roslynResult = CSharpCompiler.Compile(syntaxEditor.Text);

			// Convert Roslyn result to CompilerResults for backward compatibility
			_compilerResults = ConvertRoslynToCompilerResults(roslynResult);

			// Clear and populate output
			outputTextBox.Clear();
			
			// Each line gets CRLF appended, then the caret moves to the end and scrolls into view,
			// keeping the newest line visible.
			foreach (var outputLine in _compilerResults.Output)
			{
				outputTextBox.AppendText(outputLine + "\r\n");
				outputTextBox.Select(outputTextBox.TextLength, 0);
				outputTextBox.ScrollToCaret();
			}

			// Errors also holds warnings, because ConvertRoslynToCompilerResults adds both. A
			// compile with only warnings therefore still switches to the error list tab. A zero
			// count assigns an empty collection, which clears entries left from an earlier
			// compile.
			if (_compilerResults.Errors.Count == 0)
			{
				errorList.CompilerErrors = new CompilerErrorCollection();
			}
			else
			{
				errorList.CompilerErrors = _compilerResults.Errors;
				infoTabControl.SelectedTab = infoTabControl.Tabs["ErrorList"];
			}

			return _compilerResults;
		}

		/// <summary>
		/// Converts Roslyn CSharpCompilerResult to legacy CompilerResults for backward compatibility
		/// </summary>
		private CompilerResults ConvertRoslynToCompilerResults(CSharpCompilerResult roslynResult)
		{
			var compilerResults = new CompilerResults(new TempFileCollection());
			
			// Set compiled assembly if compilation succeeded
			if (roslynResult.Success && roslynResult.CompiledAssembly != null)
			{
				// CompiledAssembly is set only when compilation succeeded and produced an
				// assembly; otherwise it stays unset.
				compilerResults.CompiledAssembly = roslynResult.CompiledAssembly;
			}

			// Convert diagnostics to compiler errors
			foreach (var diagnostic in roslynResult.Diagnostics)
			{
				// Info and hidden diagnostics are dropped, so only errors and warnings reach the
				// error list.
				if (diagnostic.Severity == DiagnosticSeverity.Error || 
				    diagnostic.Severity == DiagnosticSeverity.Warning)
				{
					var lineSpan = diagnostic.Location.GetLineSpan();
					var compilerError = new System.CodeDom.Compiler.CompilerError
					{
						ErrorNumber = diagnostic.Id,
						ErrorText = diagnostic.GetMessage(),
						IsWarning = diagnostic.Severity == DiagnosticSeverity.Warning,
						Line = lineSpan.StartLinePosition.Line + 1, // 0-based to 1-based
						Column = lineSpan.StartLinePosition.Character + 1 // 0-based to 1-based
					};
					
					compilerResults.Errors.Add(compilerError);
				}
			}

			return compilerResults;
		}
		/// <summary>
		/// Routes the command to whichever control has focus, and the first match wins; when none
		/// is focused, nothing happens. ContainsFocus also counts focus held by child controls of
		/// the syntax editor.
		/// </summary>
		public void Copy()
		{
			if (syntaxEditor.ContainsFocus)
			{
				syntaxEditor.SelectedView.CopyToClipboard();
				return;
			}
			if (nameEditor.Focused)
			{
				nameEditor.Copy();
				return;
			}
			if (notesEditor.Focused)
			{
				notesEditor.Copy();
				return;
			}
			if (outputTextBox.Focused)
			{
				outputTextBox.Copy();
				return;
			}
		}
		/// <summary>
		/// Uses the same routing as Copy, but the output box is not a target.
		/// </summary>
		public void Cut()
		{
			if (syntaxEditor.ContainsFocus)
			{
				syntaxEditor.SelectedView.CutToClipboard();
				return;
			}
			if (nameEditor.Focused)
			{
				nameEditor.Cut();
				return;
			}
			if (notesEditor.Focused)
			{
				notesEditor.Cut();
				return;
			}
		}
		/// <summary>
		/// Folds the document into an outline. The using section collapses, classes directly inside
		/// a namespace stay open with their members folded, and every other node collapses along
		/// with its descendants. Types are compared exactly with GetType, so subclasses of these
		/// parse data types take the generic path.
		/// </summary>
		public void CollapseAllRegions()
		{

			if (syntaxEditor.Document == null) return;
			if (syntaxEditor.Document.Outlining == null) return;
			OutliningNode outliningNode = syntaxEditor.Document.Outlining.RootNode;
			if (outliningNode == null) return;
			foreach (OutliningNode node in outliningNode)
			{
				if (node.ParseData.GetType() == typeof(UsingDirectiveSection))
				{
					node.Expanded = false;
					continue;
				}
				if (node.ParseData.GetType() == typeof(NamespaceDeclaration))
				{
					foreach (OutliningNode itemNode in node)
					{
						if (itemNode.ParseData.GetType() == typeof(ClassDeclaration))
						{
							itemNode.CollapseDescendants();
							itemNode.Expanded = true;
						}
						else
						{
							itemNode.CollapseDescendants();
							itemNode.Expanded = false;
						}
					}
					continue;
				}
				node.CollapseDescendants();
				node.Expanded = false;
			}
		}
		/// <summary>
		/// Opens every top-level node and all nodes beneath it. A missing document, outlining or
		/// root node returns early.
		/// </summary>
		public void ExpandAllRegions()
		{
			if (syntaxEditor.Document == null) return;
			if (syntaxEditor.Document.Outlining == null) return;
			OutliningNode outliningNode = syntaxEditor.Document.Outlining.RootNode;
			if (outliningNode == null) return;
			foreach (OutliningNode node in outliningNode)
			{
				node.Expanded = true;
				node.ExpandDescendants();
			}
		}
		/// <summary>
		/// Clearing the flag first makes the outlining pass after the load collapse regions once.
		/// Dirty is reset after the load so that loaded text does not count as an edit.
		/// </summary>
		public void LoadFile(string filePath)
		{
			_documentInitialized = false;
			syntaxEditor.Document.LoadFile(filePath);
			Dirty = false;
		}
		/// <summary>
		/// Replaces the captions set by the designer with ControlTexts strings, looked up by the
		/// same tab keys.
		/// </summary>
		public void Localize()
		{
			infoTabControl.Tabs["Output"].Text = ControlTexts.MacroEditor_infoTabControl_Output;
			infoTabControl.Tabs["ErrorList"].Text = ControlTexts.MacroEditor_infoTabControl_ErrorList;
			infoTabControl.Tabs["PropertySheet"].Text = ControlTexts.MacroEditor_infoTabControl_Properties;
		}
		/// <summary>
		/// Uses the same routing as Cut; the output box is not a target.
		/// </summary>
		public void Paste()
		{
			if (syntaxEditor.ContainsFocus)
			{
				syntaxEditor.SelectedView.PasteFromClipboard();
				return;
			}
			if (nameEditor.Focused)
			{
				nameEditor.Paste();
				return;
			}
			if (notesEditor.Focused)
			{
				notesEditor.Paste();
				return;
			}
		}
		public void Redo()
		{
			syntaxEditor.Document.UndoRedo.Redo();
		}
		/// <summary>
		/// Looks up the macro type by name in the assembly from the last Compile. It prefers a
		/// method named Main, falls back to MainAsync, and invokes it as a static method with no
		/// arguments.
		/// </summary>
		public async Task RunAsync()
		{
			try
			{
				Type type = _compilerResults.CompiledAssembly.GetType("CitaviMacro");
				MethodInfo methodInfo = type.GetMethod("Main");
				if (methodInfo == null)
					methodInfo = type.GetMethod("MainAsync");
				var returnValue = methodInfo.Invoke(null, null);

				// A returned Task is awaited, so exceptions from an asynchronous macro reach the
				// catch block just as synchronous ones do.
				if (returnValue is Task task)
					await task;
			}
			catch (Exception ex)
			{
				// Invoke wraps an exception thrown by a synchronous macro in
				// TargetInvocationException. The message box therefore shows the wrapper's
				// message, while ToString in the output tab includes the inner exception.
				outputTextBox.Text = ex.ToString();
				infoTabControl.SelectedTab = infoTabControl.Tabs["Output"];
				MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		public void Undo()
		{
			syntaxEditor.Document.UndoRedo.Undo();
		}
		/// <summary>
		/// Writes CRLF line terminators whatever the loaded file used, then clears Dirty.
		/// </summary>
		public void Save(string filePath)
		{
			syntaxEditor.Document.SaveFile(filePath, LineTerminator.CarriageReturnLineFeed);
			Dirty = false;
		}
		/// <summary>
		/// The dialog receives the same parameters object that the control keeps. After OK,
		/// restricted entries are stripped and the resolver is rebuilt from the current list.
		/// </summary>
		public void ShowExternalReferencesDialog()
		{
			using (var dialog = new MacroEditorExternalReferencesDialog(FindForm(), _compilerParameters))
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					RemoveRestrictedAssembliesFromCompilerParameters();
					ResetDotNetProjectResolver();
				}
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Rebuilds the resolver's references from scratch: existing ones are removed, mscorlib is
		/// added, then each compiler reference is added.
		/// </summary>
		void ResetDotNetProjectResolver()
		{
			// Removal goes through a snapshot because the resolver's collection changes while
			// references are removed.
			List<string> referencesToRemove = new List<string>();

			foreach (var externalReference in _dotNetProjectResolver.ExternalReferences)
				referencesToRemove.Add(externalReference);

			foreach (var item in referencesToRemove)
				_dotNetProjectResolver.RemoveExternalReference(item);

			_dotNetProjectResolver.AddExternalReferenceForMSCorLib();

			foreach (var item in _compilerParameters.ReferencedAssemblies)
			{
				// An entry whose text starts with "System", such as "System.Xml.dll", is added as
				// a system assembly by name. Full paths, like those built in OnLoad, do not match
				// and are loaded from disk.
				if (item.StartsWith("System"))
				{
					_dotNetProjectResolver.AddExternalReferenceForSystemAssembly(item);
					continue;
				}
				try
				{
					Assembly assembly = Assembly.LoadFrom(item);
					_dotNetProjectResolver.AddExternalReference(assembly);

				}
				catch (Exception ex)
				{
					// A reference that fails to load is recorded in telemetry and skipped, so the
					// remaining references are still added.
					Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
				}
			}
		}
		/// <summary>
		/// Copies the list first so that entries can be removed during the scan. It then drops
		/// every reference whose text contains any of the four listed names, ignoring case; a match
		/// anywhere in a path counts, including in folder names.
		/// </summary>
		void RemoveRestrictedAssembliesFromCompilerParameters()
		{
			List<string> assembliesToRemove = new List<string>();
			foreach (var item in _compilerParameters.ReferencedAssemblies)
				assembliesToRemove.Add(item);

			foreach (var item in assembliesToRemove)
			{
				if (item.Contains("ActiproSoftware", StringComparison.OrdinalIgnoreCase))
				{
					_compilerParameters.ReferencedAssemblies.Remove(item);
					continue;
				}
				if (item.Contains("Aspose", StringComparison.OrdinalIgnoreCase))
				{
					_compilerParameters.ReferencedAssemblies.Remove(item);
					continue;
				}
				if (item.Contains("GdPicture", StringComparison.OrdinalIgnoreCase))
				{
					_compilerParameters.ReferencedAssemblies.Remove(item);
					continue;
				}
				if (item.Contains("PDFNet", StringComparison.OrdinalIgnoreCase))
				{
					_compilerParameters.ReferencedAssemblies.Remove(item);
					continue;
				}
			}
		}
		#endregion

		#region Event Handler
		/// <summary>
		/// Turns the clicked error's 1-based line and column back into the editor's 0-based
		/// position, moves the caret there and focuses the editor. Any exception is logged as a
		/// warning and swallowed.
		/// </summary>
		private void errorList_ErrorDoubleClick(object sender, ErrorListEventArgs e)
		{
			try
			{
				syntaxEditor.Caret.Offset = syntaxEditor.SelectedView.PositionToOffset(new ActiproSoftware.SyntaxEditor.EditPosition(e.CompilerError.Line - 1, e.CompilerError.Column - 1));
				syntaxEditor.Select();
			}
			catch(Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
			}

		}
		/// <summary>
		/// Acts only on the first outlining pass after LoadFile and leaves the user's own folding
		/// alone on later passes.
		/// </summary>
		private void syntaxEditor_DocumentAutomaticOutliningComplete(object sender, DocumentModificationEventArgs e)
		{
			if (_documentInitialized) return;
			CollapseAllRegions();
			_documentInitialized = true;
		}
		/// <summary>
		/// Shared by the TextChanged events of the name, notes and syntax editors; does nothing
		/// while a setter has events suppressed.
		/// </summary>
		private void macroEditor_TextChanged(object sender, EventArgs e)
		{
			if (!_eventsEnabled)
				return;

			Dirty = true;
		}
		/// <summary>
		/// On the member list trigger, rebuilds the text before the selection end from identifier,
		/// keyword-type and dot tokens. It then fills the member list by reflection over the loaded
		/// assemblies.
		/// </summary>
		private void syntaxEditor_TriggerActivated(object sender, TriggerEventArgs e)
		{
			switch (e.Trigger.Key)
			{
				case "MemberListTrigger":
					// The stream starts at the token holding the character just before the
					// selection end and is read backwards.
					TokenStream tokenStream = syntaxEditor.Document.GetTokenStream(syntaxEditor.Document.Tokens.IndexOf(syntaxEditor.SelectedView.Selection.EndOffset - 1));
					string typeName = string.Empty;
					int numOfDotsFound = 0;
					// Reading stops at the start of the document or at the first token of any
					// other kind, which sets Position to 0 to end the loop. Example: reading back
					// over String, ".", System builds "System.String" with one dot found.
					while (tokenStream.Position > 0)
					{
						IToken token = tokenStream.ReadReverse();
						switch (token.Key)
						{
							case "IdentifierToken":
							case "NativeTypeToken":
								typeName = syntaxEditor.Document.GetTokenText(token) + typeName;
								break;
							case "PunctuationToken" when token.Length == 1 && syntaxEditor.Document.GetTokenText(token) == ".":
								typeName = syntaxEditor.Document.GetTokenText(token) + typeName;
								numOfDotsFound++;
								break;
							default:
								tokenStream.Position = 0;
								break;
						}
					}
					// Keyword aliases are mapped only when no dot was found, so "int" becomes
					// "System.Int32". A dotted name is used unchanged.
					if (!string.IsNullOrEmpty(typeName) && (numOfDotsFound == 0))
					{
						switch (typeName)
						{
							case "bool":
								typeName = "System.Boolean";
								break;
							case "byte":
								typeName = "System.Byte";
								break;
							case "char":
								typeName = "System.Char";
								break;
							case "decimal":
								typeName = "System.Decimal";
								break;
							case "double":
								typeName = "System.Double";
								break;
							case "short":
								typeName = "System.Int16";
								break;
							case "int":
								typeName = "System.Int32";
								break;
							case "long":
								typeName = "System.Int64";
								break;
							case "object":
								typeName = "System.Object";
								break;
							case "sbyte":
								typeName = "System.SByte";
								break;
							case "float":
								typeName = "System.Single";
								break;
							case "string":
								typeName = "System.String";
								break;
							case "ushort":
								typeName = "System.UInt16";
								break;
							case "uint":
								typeName = "System.UInt32";
								break;
							case "ulong":
								typeName = "System.UInt64";
								break;
							case "void":
								typeName = "System.Void";
								break;
						}
					}

					if (!string.IsNullOrEmpty(typeName))
					{
						IntelliPromptMemberList memberList = syntaxEditor.IntelliPrompt.MemberList;
						memberList.ResetAllowedCharacters();
						memberList.Clear();

						// GetType with throwOnError and ignoreCase both false returns null where
						// the type is missing. The first assembly that has the type supplies its
						// members, static ones included.
						Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();

						foreach (Assembly assembly in assemblies)
						{
							Type type = assembly.GetType(typeName, false, false);
							if (type != null)
							{
								memberList.AddReflectionForTypeMembers(type, IntelliPromptTypeMemberFlags.AllMemberTypes | IntelliPromptTypeMemberFlags.AllAccessTypes | IntelliPromptTypeMemberFlags.Static);
								break;
							}
						}
						// With no type match, the text becomes a namespace or type filter over
						// every loaded assembly, listing public namespaces and types. Each
						// assembly gets the same filter flags.
						if (memberList.Count == 0)
						{
							System.Collections.Specialized.StringCollection namespacesOrTypesToFilterOn = new System.Collections.Specialized.StringCollection();
							namespacesOrTypesToFilterOn.Add(typeName);

							IntelliPromptNamespaceAndTypeFlags[] filters = new IntelliPromptNamespaceAndTypeFlags[assemblies.Length];
							for (int index = 0; (index < filters.Length); index++)
								filters[index] = IntelliPromptNamespaceAndTypeFlags.NamespacesAndTypes | IntelliPromptNamespaceAndTypeFlags.Public;
							memberList.AddReflectionForAssemblyNamespacesAndTypes(assemblies, filters, namespacesOrTypesToFilterOn, null, false);

							// Items at the image index checked below get a namespace description
							// taken from their tag. For types, IsEnum is tested before IsValueType
							// because enums are value types too.
							foreach (IntelliPromptMemberListItem item in memberList)
							{
								if (item.ImageIndex == 22)
								{
									item.Description = string.Format("namespace <b>{0}</b>", item.Tag.ToString());
								}
								else if (item.Tag is Type type2)
								{
									if (type2.IsEnum)
										item.Description = string.Format("enum <b>{0}</b>", type2.FullName);
									else if (type2.IsInterface)
										item.Description = string.Format("interface <b>{0}</b>", type2.FullName);
									else if (type2.IsValueType)
										item.Description = string.Format("struct <b>{0}</b>", type2.FullName);
									else if (type2.IsSubclassOf(typeof(Delegate)))
										item.Description = string.Format("delegate <b>{0}</b>", type2.FullName);
									else
										item.Description = string.Format("class <b>{0}</b>", type2.FullName);
								}
							}
						}
						// The list is shown only when it has at least one entry.
						if (memberList.Count > 0)
							memberList.Show();
					}
					break;
			}
		}

		#endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private SplitContainer mainSplitContainer;
		private ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor;
		private UltraTabControl infoTabControl;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private UltraTabPageControl outputUltraTabPageControl;
		private System.Windows.Forms.TextBox outputTextBox;
		private UltraTabPageControl errorListUltraTabPageControl;
		private ErrorListControl errorList;
		private UltraTabPageControl propertySheetUltraTabPageControl;
		private ZenlaNia.Controls.TextEditor notesEditor;
		private ZenlaNia.Controls.Label notesLabel;
		private ZenlaNia.Controls.TextEditor nameEditor;
		private ZenlaNia.Controls.Label nameLabel;

		/// <summary>
		/// Builds the layout: a horizontal split puts the syntax editor above a tab control whose
		/// tabs use the keys PropertySheet, Output and ErrorList, the same keys that ActiveTab,
		/// DisplayStyle, Localize and Compile look up. The name box is limited to 200 characters
		/// and the notes box to 2000, and all three text editors share macroEditor_TextChanged.
		/// </summary>
		private void InitializeComponent()
		{
			ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
			UltraTab propertySheetTab = new UltraTab();
			UltraTab outputTab = new UltraTab();
			UltraTab errorListTab = new UltraTab();
			this.propertySheetUltraTabPageControl = new UltraTabPageControl();
			this.notesEditor = new ZenlaNia.Controls.TextEditor();
			this.notesLabel = new ZenlaNia.Controls.Label();
			this.nameEditor = new ZenlaNia.Controls.TextEditor();
			this.nameLabel = new ZenlaNia.Controls.Label();
			this.outputUltraTabPageControl = new UltraTabPageControl();
			this.outputTextBox = new System.Windows.Forms.TextBox();
			this.errorListUltraTabPageControl = new UltraTabPageControl();
			this.errorList = new ErrorListControl();
			this.mainSplitContainer = new SplitContainer();
			this.syntaxEditor = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
			this.infoTabControl = new UltraTabControl();
			this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
			this.propertySheetUltraTabPageControl.SuspendLayout();
			this.outputUltraTabPageControl.SuspendLayout();
			this.errorListUltraTabPageControl.SuspendLayout();
			((ISupportInitialize)this.mainSplitContainer).BeginInit();
			this.mainSplitContainer.Panel1.SuspendLayout();
			this.mainSplitContainer.Panel2.SuspendLayout();
			this.mainSplitContainer.SuspendLayout();
			((ISupportInitialize)this.infoTabControl).BeginInit();
			this.infoTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// propertySheetUltraTabPageControl
			// 
			this.propertySheetUltraTabPageControl.Controls.Add(this.notesEditor);
			this.propertySheetUltraTabPageControl.Controls.Add(this.notesLabel);
			this.propertySheetUltraTabPageControl.Controls.Add(this.nameEditor);
			this.propertySheetUltraTabPageControl.Controls.Add(this.nameLabel);
			this.propertySheetUltraTabPageControl.Location = new System.Drawing.Point(1, 1);
			this.propertySheetUltraTabPageControl.Name = "propertySheetUltraTabPageControl";
			this.propertySheetUltraTabPageControl.Size = new System.Drawing.Size(868, 165);
			// 
			// notesEditor
			// 
			this.notesEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.notesEditor.Location = new System.Drawing.Point(98, 35);
			this.notesEditor.MaxLength = 2000;
			this.notesEditor.Multiline = true;
			this.notesEditor.Name = "notesEditor";
			this.notesEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
			this.notesEditor.Size = new System.Drawing.Size(756, 80);
			this.notesEditor.TabIndex = 11;
			this.notesEditor.TextChanged += new EventHandler(this.macroEditor_TextChanged);
			// 
			// notesLabel
			// 
			this.notesLabel.Location = new System.Drawing.Point(19, 38);
			this.notesLabel.Name = "notesLabel";
			this.notesLabel.Size = new System.Drawing.Size(34, 13);
			this.notesLabel.TabIndex = 10;
			this.notesLabel.Text = "Notiz:";
			// 
			// nameEditor
			// 
			this.nameEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.nameEditor.Location = new System.Drawing.Point(98, 15);
			this.nameEditor.MaxLength = 200;
			this.nameEditor.Name = "nameEditor";
			this.nameEditor.Size = new System.Drawing.Size(756, 21);
			this.nameEditor.TabIndex = 9;
			this.nameEditor.TextChanged += new EventHandler(this.macroEditor_TextChanged);
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(18, 18);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(38, 13);
			this.nameLabel.TabIndex = 8;
			this.nameLabel.Text = "Name:";
			// 
			// outputUltraTabPageControl
			// 
			this.outputUltraTabPageControl.Controls.Add(this.outputTextBox);
			this.outputUltraTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
			this.outputUltraTabPageControl.Name = "outputUltraTabPageControl";
			this.outputUltraTabPageControl.Size = new System.Drawing.Size(868, 165);
			// 
			// outputTextBox
			// 
			this.outputTextBox.BackColor = System.Drawing.Color.White;
			this.outputTextBox.Dock = DockStyle.Fill;
			this.outputTextBox.Location = new System.Drawing.Point(0, 0);
			this.outputTextBox.Multiline = true;
			this.outputTextBox.Name = "outputTextBox";
			this.outputTextBox.ScrollBars = ScrollBars.Both;
			this.outputTextBox.Size = new System.Drawing.Size(868, 165);
			this.outputTextBox.TabIndex = 2;
			// 
			// errorListUltraTabPageControl
			// 
			this.errorListUltraTabPageControl.Controls.Add(this.errorList);
			this.errorListUltraTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
			this.errorListUltraTabPageControl.Name = "errorListUltraTabPageControl";
			this.errorListUltraTabPageControl.Size = new System.Drawing.Size(868, 165);
			// 
			// errorList
			// 
			this.errorList.Dock = DockStyle.Fill;
			this.errorList.Location = new System.Drawing.Point(0, 0);
			this.errorList.Name = "errorList";
			this.errorList.Size = new System.Drawing.Size(868, 165);
			this.errorList.TabIndex = 0;
			this.errorList.ErrorDoubleClick += new ErrorListEventHandler(this.errorList_ErrorDoubleClick);
			// 
			// mainSplitContainer
			// 
			this.mainSplitContainer.Dock = DockStyle.Fill;
			this.mainSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.mainSplitContainer.Name = "mainSplitContainer";
			this.mainSplitContainer.Orientation = Orientation.Horizontal;
			this.mainSplitContainer.Panel1.Controls.Add(this.syntaxEditor);
			this.mainSplitContainer.Panel2.Controls.Add(this.infoTabControl);
			this.mainSplitContainer.Size = new System.Drawing.Size(872, 571);
			this.mainSplitContainer.SplitterDistance = 376;
			this.mainSplitContainer.TabIndex = 7;
			// 
			// syntaxEditor
			// 
			this.syntaxEditor.AllowDrop = true;
			this.syntaxEditor.BracketHighlightingVisible = true;
			this.syntaxEditor.Dock = DockStyle.Fill;
			document1.Filename = "Sample.txt";
			document1.LineModificationMarkingEnabled = true;
			document1.Outlining.Mode = OutliningMode.Automatic;
			this.syntaxEditor.Document = document1;
			this.syntaxEditor.IntelliPrompt.DropShadowEnabled = true;
			this.syntaxEditor.IntelliPrompt.SmartTag.ClearOnDocumentModification = true;
			this.syntaxEditor.IntelliPrompt.SmartTag.MultipleSmartTagsEnabled = false;
			this.syntaxEditor.LineNumberMarginVisible = true;
			this.syntaxEditor.Location = new System.Drawing.Point(0, 0);
			this.syntaxEditor.Name = "syntaxEditor";
			this.syntaxEditor.Size = new System.Drawing.Size(872, 376);
			this.syntaxEditor.TabIndex = 2;
			this.syntaxEditor.DocumentAutomaticOutliningComplete += new DocumentModificationEventHandler(this.syntaxEditor_DocumentAutomaticOutliningComplete);
			this.syntaxEditor.TriggerActivated += new TriggerEventHandler(this.syntaxEditor_TriggerActivated);
			this.syntaxEditor.TextChanged += new EventHandler(this.macroEditor_TextChanged);
			// 
			// infoTabControl
			// 
			this.infoTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
			this.infoTabControl.Controls.Add(this.outputUltraTabPageControl);
			this.infoTabControl.Controls.Add(this.errorListUltraTabPageControl);
			this.infoTabControl.Controls.Add(this.propertySheetUltraTabPageControl);
			this.infoTabControl.Dock = DockStyle.Fill;
			this.infoTabControl.Location = new System.Drawing.Point(0, 0);
			this.infoTabControl.Name = "infoTabControl";
			this.infoTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.infoTabControl.Size = new System.Drawing.Size(872, 191);
			this.infoTabControl.TabIndex = 0;
			this.infoTabControl.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.BottomLeft;
			propertySheetTab.Key = "PropertySheet";
			propertySheetTab.TabPage = this.propertySheetUltraTabPageControl;
			propertySheetTab.Text = "Eigenschaften";
			outputTab.Key = "Output";
			outputTab.TabPage = this.outputUltraTabPageControl;
			outputTab.Text = "Ausgabe";
			errorListTab.Key = "ErrorList";
			errorListTab.TabPage = this.errorListUltraTabPageControl;
			errorListTab.Text = "Fehlerliste";
			this.infoTabControl.Tabs.AddRange(new UltraTab[] { propertySheetTab, outputTab, errorListTab });
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(868, 165);
			// 
			// MacroEditorControl
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.Controls.Add(this.mainSplitContainer);
			this.Name = "MacroEditorControl";
			this.Size = new System.Drawing.Size(872, 571);
			this.propertySheetUltraTabPageControl.ResumeLayout(false);
			this.propertySheetUltraTabPageControl.PerformLayout();
			this.outputUltraTabPageControl.ResumeLayout(false);
			this.outputUltraTabPageControl.PerformLayout();
			this.errorListUltraTabPageControl.ResumeLayout(false);
			this.mainSplitContainer.Panel1.ResumeLayout(false);
			this.mainSplitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.mainSplitContainer).EndInit();
			this.mainSplitContainer.ResumeLayout(false);
			((ISupportInitialize)this.infoTabControl).EndInit();
			this.infoTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
