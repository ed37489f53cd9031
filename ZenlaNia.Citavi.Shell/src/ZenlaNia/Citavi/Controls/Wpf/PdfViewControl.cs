// Stands in for the PDF viewer control of the program (a WPF control on the PDFNet SDK's viewer). It keeps the
// viewer's state on the pdftron stand-in under stubs/pdftron: the open document and its location, the page, the
// zoom, the tool, the selection, the search and the entry points, and raises the viewer's events when that state
// changes. It draws no pages: the events of gestures on a drawn page (creating, editing or deleting an annotation
// with the mouse) come from the real viewer only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using pdftron.PDF;
using pdftron.PDF.PDFViewWPF;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Drawing;
using ZenlaNia.Pdf;
using ZenlaNia.Pdf.Analysis;
using Document = ZenlaNia.Pdf.Document;
using TextSearch = pdftron.PDF.TextSearch;

namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// Shows a PDF attachment (a <see cref="Location"/>) and hands selections on it to the program as
	/// <see cref="Content"/> with an <see cref="Annotation"/>.
	/// </summary>
	public class PdfViewControl : UserControl, IDisposable
	{
		#region Fields

		readonly bool _allowAnnotating;
		readonly Dictionary<string, string> _passwords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		readonly List<int> _selectedPages = new List<int>();
		Annotation _currentAnnotation;
		int _currentPage;
		double _currentZoom = 1;
		bool _isBitmapScalingActive;
		bool _isSidebarVisible;
		PageViewMode _pageViewMode = PageViewMode.e_fit_width;
		Document _passwordProtectedDocument;
		string _path;

		#endregion

		#region Constructors

		/// <param name="allowAnnotating">True for the main preview, where selections become annotations; false for a read-only viewer.</param>
		public PdfViewControl(bool allowAnnotating)
		{
			_allowAnnotating = allowAnnotating;
			Focusable = true;
			Tool = new Tool(this, ToolType.PanAndZoom, ToolSettings.Default, 0, ToolMode.Persistent);
		}

		#endregion

		#region Events

		public event EventHandler AnnotationDisplaying;
		public event EventHandler AnnotationEdited;
		public event EventHandler AnnotationHighlighted;
		public event EventHandler<AnnotationCreatingArgs> AnnotationCreating;
		public event EventHandler<AnnotationDeletingArgs> AnnotationDeleting;
		public event EventHandler DocumentChanged;
		public event EventHandler<DocumentClosingArgs> DocumentClosing;
		public event EventHandler<ExceptionThrowArgs> ExceptionThrow;
		public event EventHandler Focusing;

		/// <summary>
		/// Raised with the new value (a bool) as the sender.
		/// </summary>
		public event EventHandler IsBitmapScalingActiveChanged;
		public event EventHandler IsSidebarVisibleChanged;
		public event EventHandler PageNumberChanged;
		public event EventHandler PasswordValidatedSuccessfully;

		/// <summary>
		/// Raised with the <see cref="PdfSearchInfo"/> that was searched as the sender.
		/// </summary>
		public event EventHandler SearchExecuted;
		public event EventHandler SelectionChanged;
		public event EventHandler ToolChanged;
		public event EventHandler ViewerSizeChanged;
		public event EventHandler ZoomChanged;

		#endregion

		#region Properties

		/// <summary>
		/// The annotations of the open location that are drawn over the document, the latest in front.
		/// </summary>
		public IList<AdornmentCanvas> AdornmentCanvases => Location == null
			? new List<AdornmentCanvas>()
			: Location.Annotations.Where(annotation => annotation.Visible && (AnnotationFilter == null || AnnotationFilter(annotation))).Select((annotation, index) => new AdornmentCanvas(annotation, index)).ToList();

		public Func<Annotation, bool> AnnotationFilter { get; set; }

		public ColorScheme ColorScheme { get; private set; }

		/// <summary>
		/// The page shown, counted from 1; 0 without a document. Pages outside the document are ignored.
		/// </summary>
		public int CurrentPage
		{
			get => _currentPage;
			set
			{
				if (value < 1 || value > PageCount || value == _currentPage)
					return;

				_currentPage = value;
				PageNumberChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The zoom factor: 1 is 100 %.
		/// </summary>
		public double CurrentZoom
		{
			get => _currentZoom;
			set
			{
				if (value <= 0 || value == _currentZoom)
					return;

				_currentZoom = value;
				ZoomChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The open document; null without one and while it waits for its password.
		/// </summary>
		public Document Document { get; private set; }

		public bool DrawAnnotations { get; set; }

		public bool IsBitmapScalingActive
		{
			get => _isBitmapScalingActive;
			set
			{
				if (value == _isBitmapScalingActive)
					return;

				_isBitmapScalingActive = value;
				RenderOptions.SetBitmapScalingMode(this, value ? BitmapScalingMode.HighQuality : BitmapScalingMode.LowQuality);
				IsBitmapScalingActiveChanged?.Invoke(value, EventArgs.Empty);
			}
		}

		/// <summary>
		/// True once the viewer has made an annotation on the open document.
		/// </summary>
		public bool IsDocumentChanged { get; private set; }

		/// <summary>
		/// True while the open document waits for its password (see <see cref="EnterPassword"/>).
		/// </summary>
		public bool IsPasswordControlActive => _passwordProtectedDocument != null;

		public bool IsSidebarVisible
		{
			get => _isSidebarVisible;
			set
			{
				if (value == _isSidebarVisible)
					return;

				_isSidebarVisible = value;
				IsSidebarVisibleChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The location whose document is open.
		/// </summary>
		public Location Location { get; private set; }

		public int PageCount => Document?.GetPageCount() ?? 0;

		public PageViewMode PageViewMode
		{
			get => _pageViewMode;
			set
			{
				if (value == _pageViewMode)
					return;

				_pageViewMode = value;
				ZoomChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool SupressContextMenu { get; set; }

		public Tool Tool { get; private set; }

		#endregion

		#region Methods

		public void ActivateTool(ToolType toolType, ToolSettings toolSettings = ToolSettings.Default, short relevance = 0, ToolMode toolMode = ToolMode.Persistent)
		{
			Tool = new Tool(this, toolType, toolSettings, relevance, toolMode);
			ToolChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The toolbar's shortcuts apply only while the viewer has the keyboard focus.
		/// </summary>
		public bool AllowShortcuts(System.Windows.Forms.Shortcut shortcut) => IsKeyboardFocusWithin;

		/// <summary>
		/// Called when the application is idle: the viewer redraws.
		/// </summary>
		public void ApplicationIdle() => InvalidateVisual();

		public void ChangeColorScheme(ColorScheme colorScheme)
		{
			ColorScheme = colorScheme;
			if (colorScheme == null)
				return;

			var light = colorScheme.Light;
			Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(light.R, light.G, light.B));
		}

		public void ClearSelection()
		{
			if (_selectedPages.Count == 0)
				return;

			_selectedPages.Clear();
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Closes the open document; <see cref="DocumentClosing"/> comes first, while the document and its state are still there.
		/// </summary>
		public void CloseDocument()
		{
			if (Location != null)
				DocumentClosing?.Invoke(this, new DocumentClosingArgs(Location));

			Document?.Dispose();
			_passwordProtectedDocument?.Dispose();
			Document = null;
			_passwordProtectedDocument = null;
			Location = null;
			_path = null;
			_currentAnnotation = null;
			_currentPage = 0;
			_selectedPages.Clear();
			IsDocumentChanged = false;
		}

		/// <summary>
		/// Puts the selected text on the clipboard.
		/// </summary>
		public void Copy()
		{
			var text = GetSelectedText();
			if (!string.IsNullOrEmpty(text))
				Clipboard.SetText(text);
		}

		/// <summary>
		/// The password the document at <paramref name="path"/> was opened with; null when it needed none.
		/// </summary>
		public string D1284302788628769(string path) => path != null && _passwords.TryGetValue(path, out var password) ? password : null;

		public void Dispose() => CloseDocument();

		/// <summary>
		/// The password control: opens the waiting document with <paramref name="password"/>; false when it does not open.
		/// </summary>
		public bool EnterPassword(string password)
		{
			if (_passwordProtectedDocument == null || !_passwordProtectedDocument.Enable(password))
				return false;

			_passwords[_path] = password;
			Document = _passwordProtectedDocument;
			_passwordProtectedDocument = null;
			RestoreEntryPoint();
			PasswordValidatedSuccessfully?.Invoke(this, EventArgs.Empty);
			DocumentChanged?.Invoke(this, EventArgs.Empty);
			return true;
		}

		/// <summary>
		/// The password to open the document at <paramref name="path"/> with once the viewer has let it go.
		/// </summary>
		public string GetPdfDocumentFileToBeClosed(string path) => D1284302788628769(path);

		/// <summary>
		/// The label of the current page: the page number.
		/// </summary>
		public string GetLogicalPageNumberFromCurrentPage() => _currentPage > 0 ? _currentPage.ToString() : string.Empty;

		/// <summary>
		/// The text of the whole document; null without one.
		/// </summary>
		public string GetPlainText()
		{
			if (Document == null)
				return null;

			return string.Join(Environment.NewLine, Enumerable.Range(1, PageCount).Select(GetPageText));
		}

		/// <summary>
		/// Text for selected pages with text, an image for selected pages without; None without a selection.
		/// </summary>
		public ContentType GetSelectedContentType()
		{
			if (Document == null || _selectedPages.Count == 0)
				return ContentType.None;

			return string.IsNullOrWhiteSpace(GetSelectedText()) ? ContentType.Image : ContentType.Text;
		}

		/// <summary>
		/// The selection as <paramref name="contentType"/> with a new annotation over it; null when nothing of that type is selected
		/// or the viewer is read-only.
		/// </summary>
		/// <param name="maxWordCount">The plain text is cut after so many words; -1 keeps all.</param>
		/// <param name="quadsOnly">Only the annotation is made: no text, rich text or image.</param>
		/// <param name="clearSelection">The selection is dropped afterwards.</param>
		public Content GetSelectedContentFromType(ContentType contentType, int maxWordCount = -1, bool quadsOnly = false, bool clearSelection = false)
		{
			// A read-only viewer makes no annotations.
			if (!_allowAnnotating || Document == null || Location == null || _selectedPages.Count == 0)
				return null;

			var selectedType = GetSelectedContentType();
			Content content;
			switch (contentType)
			{
				case ContentType.Text:
				case ContentType.TextOrImage when selectedType == ContentType.Text:
				case ContentType.Form:
				case ContentType.TextFormField:
				case ContentType.Field:
					if (selectedType != ContentType.Text)
						return null;

					string text = null, rtf = null;
					if (!quadsOnly)
					{
						var selectedText = GetSelectedText();
						rtf = selectedText.PlainTextToDocument().DocumentToRtf();
						var words = selectedText.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
						text = maxWordCount > 0 && words.Length > maxWordCount ? string.Join(" ", words.Take(maxWordCount)) : string.Join(" ", words);
					}
					content = CreateContent(annotation => new TextContent(contentType, annotation, GetSources(annotation), GetSelectedPageRange(), text, rtf));
					break;

				case ContentType.Image:
				case ContentType.TextOrImage:
				case ContentType.Screenshot:
					content = CreateContent(annotation => new ImageContent(annotation, GetSources(annotation), GetSelectedPageRange(), quadsOnly ? null : Document.GetImage(_selectedPages.Min())));
					break;

				default:
					// Annotations, notes and objects are selected on the drawn page only.
					return null;
			}

			if (clearSelection)
				ClearSelection();

			return content;
		}

		public void GoToAnnotation(Annotation annotation, Quad quad = null)
		{
			if (annotation == null || annotation.Location != Location || !annotation.Quads.Any())
				return;

			_currentAnnotation = annotation;
			CurrentPage = (quad ?? annotation.Quads.Min()).PageIndex + 1;
		}

		public void GoToLink(EntityLink link)
		{
			if (link?.Target is Annotation annotation)
				GoToAnnotation(annotation);
		}

		public void GoToNextAnnotation() => GoToAnnotationBeside(1);

		public void GoToPreviousAnnotation() => GoToAnnotationBeside(-1);

		public void NextPage() => CurrentPage = _currentPage + 1;

		/// <summary>
		/// Opens the document of <paramref name="location"/> at <paramref name="path"/> where it was last left; a document that
		/// needs a password it was not yet given waits for it (<see cref="IsPasswordControlActive"/>).
		/// </summary>
		public void OpenDocument(Location location, string path)
		{
			CloseDocument();

			try
			{
				var document = new Document(path);
				Location = location;
				_path = path;

				if (document.Enable() || (_passwords.TryGetValue(path, out var password) && document.Enable(password)))
				{
					Document = document;
					RestoreEntryPoint();
				}
				else
				{
					_passwordProtectedDocument = document;
				}
			}
			catch (Exception exception)
			{
				ExceptionThrow?.Invoke(this, new ExceptionThrowArgs(exception, true, false));
			}

			DocumentChanged?.Invoke(this, EventArgs.Empty);
		}

		public void PreviousPage() => CurrentPage = _currentPage - 1;

		/// <summary>
		/// Keeps the page and the zoom of the open document, so it opens there next time.
		/// </summary>
		public void SaveEntryPoint()
		{
			var settings = Location?.Project?.Engine?.Settings?.Location;
			if (Document == null || settings == null)
				return;

			var entryPoints = settings.EntryPoints;
			entryPoints.RemoveAll(entryPoint => entryPoint.LocationId == Location.Id);
			entryPoints.Add(new EntryPoint { LocationId = Location.Id, PageIndex = _currentPage - 1, Zoom = _currentZoom });
			settings.EntryPoints = entryPoints;
		}

		/// <summary>
		/// Searches the open document and goes to the first page found.
		/// </summary>
		public async Task Search(PdfSearchInfo searchInfo)
		{
			var document = Document;
			if (document == null || string.IsNullOrEmpty(searchInfo?.Text))
				return;

			var mode = (searchInfo.MatchCase ? TextSearch.SearchMode.e_case_sensitive : 0) | (searchInfo.MatchWholeWord ? TextSearch.SearchMode.e_whole_word : 0);
			var firstPage = await Task.Run(() =>
			{
				using (var search = new TextSearch())
				{
					int pageNumber = 0;
					string result = null, ambient = null;
					if (search.Begin(document, searchInfo.Text, (int)mode) && search.Run(ref pageNumber, ref result, ref ambient, null) == TextSearch.ResultCode.e_found)
						return pageNumber;
					return 0;
				}
			});

			if (document != Document)
				return;

			if (firstPage > 0)
				CurrentPage = firstPage;

			SearchExecuted?.Invoke(searchInfo, EventArgs.Empty);
		}

		public void SelectAll()
		{
			if (Document == null)
				return;

			_selectedPages.Clear();
			_selectedPages.AddRange(Enumerable.Range(1, PageCount));
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The sidebar's search box takes the keyboard focus; the viewer itself in the stand-in, which has no sidebar.
		/// </summary>
		public void SetFocusToSearchInputBox() => Focus();

		Content CreateContent(Func<Annotation, Content> create)
		{
			var annotation = new Annotation(Location)
			{
				Quads = _selectedPages.Select(pageNumber =>
				{
					var box = Document.GetPage(pageNumber).GetCropBox();
					return new Quad { PageIndex = pageNumber - 1, MinX = Math.Min(box.x1, box.x2), MinY = Math.Min(box.y1, box.y2), MaxX = Math.Max(box.x1, box.x2), MaxY = Math.Max(box.y1, box.y2) };
				}).ToList()
			};
			IsDocumentChanged = true;
			return create(annotation);
		}

		string GetPageText(int pageNumber)
		{
			using (var extractor = new TextExtractor())
			{
				extractor.Begin(Document.GetPage(pageNumber));
				return extractor.GetAsText();
			}
		}

		string GetSelectedPageRange()
		{
			var first = _selectedPages.Min();
			var last = _selectedPages.Max();
			return first == last ? first.ToString() : first + "-" + last;
		}

		string GetSelectedText()
		{
			if (Document == null)
				return string.Empty;

			return string.Join(Environment.NewLine, _selectedPages.Select(GetPageText)).Trim();
		}

		/// <summary>
		/// The visible annotations that lie wholly under <paramref name="annotation"/>: it stands in for them.
		/// </summary>
		IEnumerable<Annotation> GetSources(Annotation annotation)
		{
			return Location.Annotations.Where(existing => existing.Visible && existing.Quads.Any() && existing.Quads.All(quad => annotation.Quads.Any(newQuad => newQuad.Contains(quad)))).ToList();
		}

		void GoToAnnotationBeside(int step)
		{
			var annotations = AdornmentCanvases.Select(canvas => canvas.Annotation).Where(annotation => annotation.Quads.Any()).OrderBy(annotation => annotation.Quads.Min()).ToList();
			if (annotations.Count == 0)
				return;

			var index = annotations.IndexOf(_currentAnnotation);
			if (index < 0)
				index = step > 0 ? -1 : annotations.Count;

			index += step;
			if (index >= 0 && index < annotations.Count)
				GoToAnnotation(annotations[index]);
		}

		void RestoreEntryPoint()
		{
			var entryPoint = Location?.Project?.Engine?.Settings?.Location?.EntryPoints.FirstOrDefault(point => point.LocationId == Location.Id);
			_currentPage = PageCount == 0 ? 0 : 1;
			CurrentPage = (entryPoint?.PageIndex ?? 0) + 1;
			if (entryPoint != null && entryPoint.Zoom > 0)
				CurrentZoom = entryPoint.Zoom;
		}

		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);
			Focusing?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);
			ViewerSizeChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion
	}
}
