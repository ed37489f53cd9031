/*
 * Contract for the host of an inplace editor. The host supplies size limits, the field, character,
 * column and line to focus first, the knowledge item, the shell form and the screen location.
 */
using System.Drawing;
using ZenlaNia.Citavi.Metadata;
using System.Windows.Forms;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// T must derive from CitaviEntity and must also implement ICitaviEntity&lt;T&gt; for itself.
	/// </summary>
	public interface IInplaceEditorParent<T> where T: CitaviEntity, ICitaviEntity<T>
	{
		int MaxHeight { get; }

		int MaxBottom { get; }

		int Width { get; }

		ZenlaNia.Collections.PropertyDescriptor<T> InitiallyFocusedFieldProperty { get; }

		int InitiallyFocusedFieldPropertyCharIndex { get; }

		int InitiallyFocusedFieldPropertyColumnIndex { get; }

		int InitiallyFocusedFieldPropertyLineIndex { get; }

		KnowledgeItem Item { get; }

		ProjectShellForm ProjectShellForm { get; } 

		Point ScreenLocation { get; }

		void SetInitialFocusInfo(Control control, MouseEventArgs e);
	}
}
