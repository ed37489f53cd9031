// Stand-in for the Infragistics WinForms suite (Infragistics.Win): base of the suite's controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>Base of the suite's controls: appearance, filters and theme switches.</summary>
	public class UltraControlBase : Control, IProvideDrawFilter, ISupportInitialize
	{
		private Appearance appearance;

		public UltraControlBase()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public Appearance Appearance
		{
			get { return appearance ?? (appearance = new Appearance()); }
			set { appearance = value; ApplyAppearance(); }
		}

		public bool HasAppearance => appearance != null;

		public IUIElementDrawFilter DrawFilter { get; set; }
		public IUIElementCreationFilter CreationFilter { get; set; }
		public bool UseOsThemes { get; set; } = true;
		public DefaultableBoolean UseFlatMode { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }

		/// <summary>Copies the appearance's colours and font onto the control.</summary>
		protected void ApplyAppearance() => appearance?.ApplyTo(this);

		/// <summary>Element under a point of the control (the control's own element where no finer one is known).</summary>
		public virtual UIElement ElementFromPoint(Point clientPoint) => new ControlUIElementBase(this, this);

		private UIElement elementUnderMouse;

		public event UIElementEventHandler MouseEnterElement;
		public event UIElementEventHandler MouseLeaveElement;

		/// <summary>Raises MouseLeaveElement and MouseEnterElement when the mouse moves onto another element (another row, cell or node).</summary>
		protected void TrackMouseElement(Point clientPoint)
		{
			var element = ElementFromPoint(clientPoint);
			if (element != null && elementUnderMouse != null && element.GetType() == elementUnderMouse.GetType() && Equals(element.Context, elementUnderMouse.Context))
				return;
			if (elementUnderMouse != null)
				MouseLeaveElement?.Invoke(this, new UIElementEventArgs(elementUnderMouse));
			elementUnderMouse = element;
			if (element != null)
				MouseEnterElement?.Invoke(this, new UIElementEventArgs(element));
		}

		protected void ClearMouseElement()
		{
			if (elementUnderMouse != null)
				MouseLeaveElement?.Invoke(this, new UIElementEventArgs(elementUnderMouse));
			elementUnderMouse = null;
		}

		protected bool Initializing { get; private set; }

		public virtual void BeginInit() => Initializing = true;

		public virtual void EndInit()
		{
			Initializing = false;
			ApplyAppearance();
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			ApplyAppearance();
		}
	}
}
