// Stand-in for the Infragistics WinForms suite (Infragistics.Win): embeddable editors and their owners, value lists, conditions.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>Whoever hosts an embeddable editor (a grid column, a tree column...): gives the value and state for a context.</summary>
	public abstract class EmbeddableEditorOwnerBase
	{
		public abstract object GetValue(object ownerContext);

		public virtual bool IsEnabled(object ownerContext) => true;

		public virtual bool DesignMode => false;

		public virtual Control GetControl(object ownerContext) => null;

		public virtual bool ResolveAppearance(object ownerContext, ref AppearanceData appearance) => false;
	}

	/// <summary>A mouse press on an editor's element; handlers set EatMessage to keep the host from handling it too.</summary>
	public class EmbeddableMouseDownEventArgs : EventArgs
	{
		public EmbeddableMouseDownEventArgs(EmbeddableUIElementBase element, bool isButton, MouseEventArgs mouseArgs, bool eatMessage, bool adjustableArea)
		{
			Element = element;
			IsButton = isButton;
			MouseArgs = mouseArgs;
			EatMessage = eatMessage;
			AdjustableArea = adjustableArea;
		}

		public EmbeddableUIElementBase Element { get; }
		public bool IsButton { get; }
		public MouseEventArgs MouseArgs { get; }
		public bool EatMessage { get; set; }
		public bool AdjustableArea { get; }
		public object OwnerContext => Element?.OwnerContext;
	}

	public delegate void EmbeddableMouseDownEventHandler(object sender, EmbeddableMouseDownEventArgs e);

	/// <summary>Editor that draws and edits a value inside a host (cell, node, tool).</summary>
	public abstract class EmbeddableEditorBase : IDisposable
	{
		/// <summary>What the host asks when it measures the editor.</summary>
		public struct EditorSizeInfo
		{
			public EmbeddableEditorOwnerBase Owner;
			public object OwnerContext;
			public Graphics Graphics;
			public Font Font;
			public object Value;
			public int MaxWidth;
		}

		protected EmbeddableEditorBase() { }

		protected EmbeddableEditorBase(EmbeddableEditorOwnerBase defaultOwner)
		{
			DefaultOwner = defaultOwner;
		}

		public EmbeddableEditorOwnerBase DefaultOwner { get; private set; }

		public EmbeddableUIElementBase ElementBeingEdited { get; protected set; }

		public bool IsInEditMode => ElementBeingEdited != null;

		public object Tag { get; set; }

		public abstract bool CanFocus { get; }

		public abstract bool Focused { get; }

		public abstract bool Focus();

		public abstract bool CanEditType(Type type);

		public abstract bool CanRenderType(Type type);

		public abstract EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement);

		public abstract Type GetEmbeddableElementType();

		protected abstract Size GetSize(ref EditorSizeInfo sizeInfo);

		public abstract EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner);

		protected virtual void InitializeFrom(EmbeddableEditorBase source)
		{
			Tag = source.Tag;
		}

		public abstract string CurrentEditText { get; }

		public abstract object Value { get; set; }

		public abstract bool IsValid { get; }

		public abstract bool IsInputKey(Keys keyData);

		public virtual bool EnterEditMode(EmbeddableUIElementBase element)
		{
			ElementBeingEdited = element;
			return true;
		}

		/// <summary>Editors that show editable text override these; others have no text selection.</summary>
		public virtual bool SupportsSelectableText => false;

		public virtual string SelectedText { get { return string.Empty; } set { } }

		/// <summary>Editors with a drop-down override these.</summary>
		public virtual bool SupportsDropDown => false;

		public virtual bool IsDroppedDown => false;

		public virtual void CloseUp() { }

		/// <summary>
		/// This stub ignores both arguments, always leaves edit mode and always returns true. In
		/// the library, ExitEditMode can return false and stay in edit mode when the exit is not
		/// forced and is cancelled.
		/// </summary>
		public virtual bool ExitEditMode(bool forceExit, bool applyChanges)
		{
			ElementBeingEdited = null;
			return true;
		}

		/// <summary>Raised when an element of this editor is pressed.</summary>
		public event EmbeddableMouseDownEventHandler MouseDown;

		protected internal virtual void OnMouseDown(EmbeddableMouseDownEventArgs e) => MouseDown?.Invoke(this, e);

		public virtual void Dispose() { }
	}

	/// <summary>The element an embeddable editor draws itself into.</summary>
	public class EmbeddableUIElementBase : UIElement
	{
		public EmbeddableUIElementBase(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement)
		{
			Initialize(owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}

		public EmbeddableEditorOwnerBase Owner { get; private set; }

		public EmbeddableEditorBase Editor { get; private set; }

		public object OwnerContext { get; private set; }

		public bool IncludeEditElements { get; private set; }

		public bool ReserveSpaceForEditElements { get; private set; }

		public bool DrawOuterBorders { get; private set; }

		public bool IsToolTip { get; private set; }

		public override object Context => OwnerContext;

		public object Value => Owner?.GetValue(OwnerContext);

		public virtual void Initialize(EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
		{
			Owner = owner;
			Editor = editor;
			OwnerContext = ownerContext;
			IncludeEditElements = includeEditElements;
			ReserveSpaceForEditElements = reserveSpaceForEditElements;
			DrawOuterBorders = drawOuterBorders;
			IsToolTip = isToolTip;
		}

		public override bool Enabled
		{
			get { return (Owner == null || Owner.IsEnabled(OwnerContext)) && base.Enabled; }
			set { base.Enabled = value; }
		}

		/// <summary>Passes a mouse press on this element to the editor's MouseDown handlers.</summary>
		protected void RaiseMouseDownEvent(EmbeddableMouseDownEventArgs e) => Editor?.OnMouseDown(e);

		public override Control Control => Owner?.GetControl(OwnerContext) ?? base.Control;
	}

	/// <summary>Editor that shows a WinForms control (one for rendering, one for editing) in a host.</summary>
	public class ControlContainerEditor : EmbeddableEditorBase
	{
		private object value;

		public ControlContainerEditor() { }

		public ControlContainerEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner) { }

		public Control RenderingControl { get; set; }
		public Control EditingControl { get; set; }
		public string RenderingControlPropertyName { get; set; }
		public string EditingControlPropertyName { get; set; }
		public bool EnterEditModeOnClick { get; set; }

		/// <summary>Puts the value into the rendering control's property and gives back the control.</summary>
		public Control Render(object value)
		{
			if (RenderingControl == null)
				return null;
			SetValue(RenderingControl, RenderingControlPropertyName, value);
			return RenderingControl;
		}

		internal static void SetValue(Control control, string propertyName, object value)
		{
			var property = TypeDescriptor.GetProperties(control)[propertyName ?? "Text"];
			if (property != null && !property.IsReadOnly)
				property.SetValue(control, property.PropertyType == typeof(string) ? Convert.ToString(value) : value);
		}

		public override bool CanFocus => EditingControl != null && EditingControl.CanFocus;
		public override bool Focused => EditingControl != null && EditingControl.Focused;
		public override bool Focus() => EditingControl != null && EditingControl.Focus();
		public override bool CanEditType(Type type) => EditingControl != null;
		public override bool CanRenderType(Type type) => RenderingControl != null;

		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
		{
			if (previousElement != null && previousElement.GetType() == typeof(EmbeddableUIElementBase) && previousElement.Parent == parentElement)
			{
				previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
				return previousElement;
			}
			return new EmbeddableUIElementBase(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}

		public override Type GetEmbeddableElementType() => typeof(EmbeddableUIElementBase);

		protected override Size GetSize(ref EditorSizeInfo sizeInfo) => RenderingControl?.PreferredSize ?? Size.Empty;

		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			var clone = new ControlContainerEditor(defaultOwner)
			{
				RenderingControl = RenderingControl,
				EditingControl = EditingControl,
				RenderingControlPropertyName = RenderingControlPropertyName,
				EditingControlPropertyName = EditingControlPropertyName,
				EnterEditModeOnClick = EnterEditModeOnClick
			};
			clone.InitializeFrom(this);
			return clone;
		}

		public override string CurrentEditText => EditingControl?.Text ?? string.Empty;

		public override object Value
		{
			get { return value; }
			set
			{
				this.value = value;
				if (EditingControl != null)
					SetValue(EditingControl, EditingControlPropertyName, value);
			}
		}

		public override bool IsValid => true;

		public override bool IsInputKey(Keys keyData) => EditingControl != null;

		public override bool SupportsSelectableText => EditingControl is TextBoxBase;

		public override string SelectedText
		{
			get { return (EditingControl as TextBoxBase)?.SelectedText ?? string.Empty; }
			set { var box = EditingControl as TextBoxBase; if (box != null) box.SelectedText = value ?? string.Empty; }
		}

		public override bool SupportsDropDown => EditingControl is ComboBox;

		public override bool IsDroppedDown => (EditingControl as ComboBox)?.DroppedDown ?? false;

		public override void CloseUp()
		{
			var combo = EditingControl as ComboBox;
			if (combo != null)
				combo.DroppedDown = false;
		}
	}

	/// <summary>Something that maps stored values to shown texts.</summary>
	public interface IValueList
	{
		string GetText(object dataValue, ref int index);
		object GetValue(string text, ref int index);
	}

	/// <summary>A stored value with its shown text and look.</summary>
	public class ValueListItem : KeyedSubObjectBase
	{
		private Appearance appearance;

		public ValueListItem() { }

		public ValueListItem(object dataValue) : this(dataValue, Convert.ToString(dataValue)) { }

		public ValueListItem(object dataValue, string displayText)
		{
			DataValue = dataValue;
			DisplayText = displayText;
		}

		public object DataValue { get; set; }

		private string displayText;

		public string DisplayText
		{
			get { return displayText ?? Convert.ToString(DataValue); }
			set { displayText = value; }
		}

		public Appearance Appearance
		{
			get { return appearance ?? (appearance = new Appearance()); }
			set { appearance = value; }
		}

		public bool HasAppearance => appearance != null;

		public bool Visible { get; set; } = true;

		public ValueList ValueList { get; internal set; }

		public int Index => ValueList == null ? -1 : ValueList.ValueListItems.IndexOf(this);

		public override string ToString() => DisplayText;
	}

	public class ValueListItemsCollection : KeyedSubObjectsCollectionBase<ValueListItem>
	{
		private readonly ValueList owner;

		internal ValueListItemsCollection(ValueList owner)
		{
			this.owner = owner;
		}

		public ValueList ValueList => owner;

		protected override void OnAdding(ValueListItem item)
		{
			item.ValueList = owner;
		}

		public ValueListItem Add(object dataValue)
		{
			var item = new ValueListItem(dataValue);
			base.Add(item);
			return item;
		}

		public ValueListItem Add(object dataValue, string displayText)
		{
			var item = new ValueListItem(dataValue, displayText);
			base.Add(item);
			return item;
		}

		public void AddRange(params ValueListItem[] items) => base.AddRange(items);
	}

	public enum ValueListDisplayStyle { Default = 0, DisplayText, Picture, DataValue, DisplayTextAndPicture, DataValueAndPicture }

	public enum ValueListSortStyle { None = 0, Ascending, Descending, AscendingByValue, DescendingByValue }

	/// <summary>Values with shown texts; a column or editor shows the text of its value.</summary>
	public class ValueList : KeyedSubObjectBase, IValueList
	{
		private Appearance appearance;

		public ValueList()
		{
			ValueListItems = new ValueListItemsCollection(this);
		}

		public ValueList(int key) : this()
		{
			Key = key.ToString();
		}

		public ValueListItemsCollection ValueListItems { get; }

		public ValueListDisplayStyle DisplayStyle { get; set; }

		public ValueListSortStyle SortStyle { get; set; }

		public int MaxDropDownItems { get; set; } = 8;

		public System.Drawing.Size PreferredDropDownSize { get; set; }

		public Appearance Appearance
		{
			get { return appearance ?? (appearance = new Appearance()); }
			set { appearance = value; }
		}

		public int SelectedItemIndex { get; set; } = -1;

		public ValueListItem SelectedItem => SelectedItemIndex >= 0 && SelectedItemIndex < ValueListItems.Count ? ValueListItems[SelectedItemIndex] : null;

		public string GetText(object dataValue, ref int index)
		{
			for (int i = 0; i < ValueListItems.Count; i++)
			{
				if (Equals(ValueListItems[i].DataValue, dataValue))
				{
					index = i;
					return ValueListItems[i].DisplayText;
				}
			}
			index = -1;
			return null;
		}

		public object GetValue(string text, ref int index)
		{
			for (int i = 0; i < ValueListItems.Count; i++)
			{
				if (string.Equals(ValueListItems[i].DisplayText, text, StringComparison.CurrentCultureIgnoreCase))
				{
					index = i;
					return ValueListItems[i].DataValue;
				}
			}
			index = -1;
			return null;
		}
	}

	public class ValueListsCollection : KeyedSubObjectsCollectionBase<ValueList>
	{
		public ValueList Add(string key)
		{
			var list = new ValueList { Key = key };
			Add(list);
			return list;
		}
	}

	/// <summary>Gives a condition the row or node it tests.</summary>
	public interface IConditionContextProvider
	{
		object Context { get; }
	}

	/// <summary>A test on a value; when it matches, its appearance applies.</summary>
	public interface ICondition
	{
		bool Matches(object value, IConditionContextProvider contextProvider);
		event EventHandler PropertyChanged;
	}

	/// <summary>Appearances chosen by conditions on a value, first match wins.</summary>
	public class ConditionValueAppearance : IEnumerable<KeyValuePair<ICondition, Appearance>>
	{
		private readonly List<KeyValuePair<ICondition, Appearance>> entries = new List<KeyValuePair<ICondition, Appearance>>();

		public void Add(ICondition condition, Appearance appearance) => entries.Add(new KeyValuePair<ICondition, Appearance>(condition, appearance));

		public int Count => entries.Count;

		public void Clear() => entries.Clear();

		public Appearance GetMatchingAppearance(object value, IConditionContextProvider contextProvider)
		{
			foreach (var entry in entries)
			{
				if (entry.Key.Matches(value, contextProvider))
					return entry.Value;
			}
			return null;
		}

		public IEnumerator<KeyValuePair<ICondition, Appearance>> GetEnumerator() => entries.GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => entries.GetEnumerator();
	}
}
