using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Drawing;
using System.Windows.Forms;
using KCU = ZenlaNia.Drawing.KnownCursors;
using PQSD = ZenlaNia.Citavi.Shell.Properties.Resources;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Embeddable UI element for a task importance icon
	/// </summary>
	internal class TaskImportanceUIElement : EmbeddableUIElementBase
	{
		/// <summary>
		/// Icons shared by all elements and loaded once; tasks without a reference use the project
		/// set, the rest the reference set.
		/// </summary>
		private static Bitmap _referenceTaskMinor;
		private static Bitmap _referenceTaskNormal;
		private static Bitmap _referenceTaskImportant;

		private static Bitmap _projectTaskMinor;
		private static Bitmap _projectTaskNormal;
		private static Bitmap _projectTaskImportant;

		private static int _imageWidth;
		private static int _imageHeight;

		static TaskImportanceUIElement()
		{
			_referenceTaskMinor = PQSD.ReferenceTaskImportanceLow;
			_referenceTaskNormal = PQSD.ReferenceTaskImportanceMiddle;
			_referenceTaskImportant = PQSD.ReferenceTaskImportanceHigh;

			_projectTaskMinor = PQSD.ProjectTaskImportanceLow;
			_projectTaskNormal = PQSD.ProjectTaskImportanceMiddle;
			_projectTaskImportant = PQSD.ProjectTaskImportanceHigh;

			// All icons are drawn at the scaled size of the low reference icon, so the other
			// bitmaps are assumed to be the same size.
			_imageWidth = Control2.ScaleProportional(_referenceTaskMinor.Width);
			_imageHeight = Control2.ScaleProportional(_referenceTaskMinor.Height);
		}

		#region Constructor

		public TaskImportanceUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{ }
		#endregion // Constructor

		#region Cursor

		/// <summary>
		/// Returns the Cursor (<see cref="P:System.Windows.Forms.Cursor"/>) used when the mouse is moved over this object.
		/// </summary>
		/// <value>
		/// <para class="body">
		/// The Cursor that should be used when the mouse is over this object.
		/// </para>
		/// </value>
		/// <remarks>
		/// <para class="body">
		/// Returns the Cursor (<see cref="P:System.Windows.Forms.Cursor"/>) that should be used when the mouse is over this object.
		/// You can return Cursors.Hand or Cursors.Default here, or you could pull your cursor object from a custom resource.
		/// If you don't wish to do anything with the cursor do not override this property or return null from the base class.
		/// </para>
		/// </remarks>
		public override Cursor Cursor
		{
			get
			{
				UltraGridRow row = this.GetContext(typeof(UltraGridRow), true) as UltraGridRow;

				// The hand cursor appears only when a click would change importance: a task row in
				// a project opened read-write.
				if(row == null) return Cursors.Default;
				var item = row.GetSourceItem<TaskItem, TaskPlannerDisplayItem>();

				if(item == null) return Cursors.Default;
				if(item.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite) return Cursors.Default;

				return KCU.Hand;
			}
		}
		#endregion // Cursor

		#region DrawForeground

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle bounds = this.RectInsideBorders;

			object value = this.Owner.GetValue(this.OwnerContext);

			// An empty cell (null or DBNull) is drawn as Normal importance.
			TaskImportance taskImportance = value == null || value == DBNull.Value ? TaskImportance.Middle : (TaskImportance)value;

			// Centres the icon in the cell, e.g. a 24 px wide cell with a 16 px icon starts 4 px
			// in.
			Rectangle drawingRectangle = new Rectangle(bounds.Left + ((bounds.Width - _imageWidth) / 2), bounds.Top + ((bounds.Height - _imageHeight) / 2), _imageWidth, _imageHeight);
			bool isMasterProject = false;
			var row = this.GetContext(typeof(UltraGridRow), true) as UltraGridRow;
			if(row != null)
			{
				var item = row.GetSourceItem<TaskItem, TaskPlannerDisplayItem>();
				if(item != null)
					isMasterProject = item.Reference == null;
			}

			switch(taskImportance)
			{
				case TaskImportance.Low:
					drawParams.Graphics.DrawImage(isMasterProject ? _projectTaskMinor : _referenceTaskMinor, drawingRectangle);
					break;

				case TaskImportance.High:
					drawParams.Graphics.DrawImage(isMasterProject ? _projectTaskImportant : _referenceTaskImportant, drawingRectangle);
					break;

				// Normal and any value not otherwise listed use the Normal icon.
				default:
					drawParams.Graphics.DrawImage(isMasterProject ? _projectTaskNormal : _referenceTaskNormal, drawingRectangle);
					break;
			}
		}
		#endregion // DrawForeground

		#region OnMouseDown

		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			EmbeddableMouseDownEventArgs mouseDownEventArgs = new EmbeddableMouseDownEventArgs(this, false, e, false, false);

			bool ownerDisabled = this.Owner != null && !this.Owner.IsEnabled(this.OwnerContext);

			bool ownerInDesignMode = this.Owner != null && this.Owner.DesignMode;

			// Disabled or design-mode owners get default handling and importance is never changed.
			if(ownerDisabled ||
				ownerInDesignMode)
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			// Raised first so handlers can set EatMessage; it is still returned when the click
			// does not change anything.
			base.RaiseMouseDownEvent(mouseDownEventArgs);

			bool eatMessage = mouseDownEventArgs.EatMessage;

			if(e.Button == MouseButtons.Left)
			{
				var row = this.GetContext(typeof(UltraGridRow), true) as UltraGridRow;
				if(row == null)
					return eatMessage;
				var item = row.GetSourceItem<TaskItem, TaskPlannerDisplayItem>();
				if(item == null)
					return eatMessage;
				if(item.Project.DesktopProjectConfiguration.Permissions.PermissionResolved != ProjectPermissionResolved.ReadWrite)
					return eatMessage;

				// Each left click cycles Important to Minor, Minor to Normal and Normal to
				// Important.
				item.Importance = item.Importance == TaskImportance.High ? TaskImportance.Low : item.Importance == TaskImportance.Low ? TaskImportance.Middle : TaskImportance.High;
				// Marks the click as handled once importance changed, so the grid does not treat
				// it further.
				eatMessage = true;
			}
			return eatMessage;
		}
		#endregion //OnMouseDown
	}
}
