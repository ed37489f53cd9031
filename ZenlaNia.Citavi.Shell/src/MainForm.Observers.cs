/*
 * Attaches or detaches the main form's event handlers for the recycle bin, the reference editor's
 * category editor, filter set and navigation grid, cloud connectivity, system display settings and
 * task planner filter radio buttons. Each helper takes a start flag: true adds the handlers and
 * false removes the same ones. Calls are meant to be paired, because adding twice registers a
 * handler twice, and each removal takes away only one registration.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region Observer helpers

		/// <summary>
		/// Handlers are attached to whatever RecycleBinManager Project holds at call time, so the
		/// stop call must run while Project still refers to the same object, or the handlers stay
		/// on the old manager.
		/// </summary>
		void ObserveRecycleBin(bool start)
		{
			if (start)
			{
				Project.RecycleBinManager.MaxRecycleBinCapacityExceeded += OnMaxRecycleBinCapacityExceeded;
				Project.RecycleBinManager.ContainsUnsavedEntities += OnContainsUnsavedEntities;
			}
			else
			{
				Project.RecycleBinManager.MaxRecycleBinCapacityExceeded -= OnMaxRecycleBinCapacityExceeded;
				Project.RecycleBinManager.ContainsUnsavedEntities -= OnContainsUnsavedEntities;
			}
		}

		void ObserveReferenceEditorCategoryEditor(bool start)
		{
			if (start)
			{
				referenceEditorCategoriesEditor.ReferencesDragDropMoveEffectStarts += referenceEditorCategoryEditor_ReferencesDragDropMoveEffectStarts;
				referenceEditorCategoriesEditor.ReferencesDragDropMoveEffectFinished += referenceEditorCategoryEditor_ReferencesDragDropMoveEffectFinished;
				// The handler sits on the SelectedCategories collection object itself, so it only
				// hears changes to the collection instance present when start ran.
				referenceEditorCategoriesEditor.SelectedCategories.CollectionChanged += ReferenceEditorCatgoriesEditor_SelectedCategories_CollectionChanged;
			}
			else
			{
				referenceEditorCategoriesEditor.ReferencesDragDropMoveEffectStarts -= referenceEditorCategoryEditor_ReferencesDragDropMoveEffectStarts;
				referenceEditorCategoriesEditor.ReferencesDragDropMoveEffectFinished -= referenceEditorCategoryEditor_ReferencesDragDropMoveEffectFinished;
				referenceEditorCategoriesEditor.SelectedCategories.CollectionChanged -= ReferenceEditorCatgoriesEditor_SelectedCategories_CollectionChanged;
			}
		}

		void ObserveReferenceEditorFilterSet(bool start)
		{
			if (start)
				_referenceEditorFilterSet.Filters.CollectionChanged += referenceEditorFilters_CollectionChanged;
			else
				_referenceEditorFilterSet.Filters.CollectionChanged -= referenceEditorFilters_CollectionChanged;
		}

		void ObserveReferenceEditorNavigationGrid(bool start)
		{
			if (start)
				referenceEditorNavigationGrid.TypeAheadBufferChanged += referenceEditorNavigationGrid_TypeAheadBufferChanged;
			else
				referenceEditorNavigationGrid.TypeAheadBufferChanged -= referenceEditorNavigationGrid_TypeAheadBufferChanged;

			// Both grid events are toggled by the same flag, so they are always attached or
			// detached together.
			if (start)
				referenceEditorNavigationGrid.AfterSelectChange += referenceEditorNavigationGrid_AfterSelectChange;
			else
				referenceEditorNavigationGrid.AfterSelectChange -= referenceEditorNavigationGrid_AfterSelectChange;
		}

		void ObserveCloudConnectivity(bool start)
		{
			// For any project type other than DesktopCloud, both start and stop return here
			// without touching the connectivity event or the timer.
			if (Project.ProjectType != ProjectType.DesktopCloud) return;

			if (start)
			{
				// Track connectivity for notifications
				_disconnectionStartTime = DateTime.MinValue;
				// Any timer left from an earlier session is disposed before subscribing, and
				// MinValue marks that no disconnection is being timed.
				_disconnectionTimer?.Dispose();
				_disconnectionTimer = null;

				AblyConnectivity.ConnectivityChanged += CloudConnectivity_ConnectivityChanged;

				// Initialize start time if already offline
				if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Offline)
				{
					// The event reports only later changes, so an outage already present at start
					// gets its alert here and its start time recorded in UTC.
					ShowDesktopAlert(DesktopAlertContext.LostConnectionToCloud);
					_disconnectionStartTime = DateTime.UtcNow;
				}
			}
			else
			{
				// Clean up disconnection tracking
				_disconnectionTimer?.Dispose();
				_disconnectionTimer = null;

				// The timer is disposed before unsubscribing, so no pending disconnection tracking
				// outlives the observation.
				AblyConnectivity.ConnectivityChanged -= CloudConnectivity_ConnectivityChanged;
			}
		}

		void ObserveSystemEvents(bool start)
		{
			// SystemEvents is static and keeps a reference to this handler until it is removed, so
			// stop must run before the form is discarded.
			if (start)
				SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
			else
				SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
		}

		/// <summary>
		/// The radio button is passed in, so several buttons can share these handlers; each button
		/// needs its own stop call.
		/// </summary>
		void ObserveTaskPlannerCustomFilterRadioButton(ZenlaNia.Controls.RadioButton radioButton, bool start)
		{
			if (start)
			{
				radioButton.CheckedChanged += taskPlannerCustomFilterRadioButton_CheckedChanged;
				radioButton.MouseDown += taskPlannerCustomFilterRadioButton_MouseDown;
				radioButton.MouseUp += taskPlannerCustomFilterRadioButton_MouseUp;

			}
			else
			{
				radioButton.CheckedChanged -= taskPlannerCustomFilterRadioButton_CheckedChanged;
				radioButton.MouseDown -= taskPlannerCustomFilterRadioButton_MouseDown;
				radioButton.MouseUp -= taskPlannerCustomFilterRadioButton_MouseUp;
			}
		}

		#endregion
	}
}
