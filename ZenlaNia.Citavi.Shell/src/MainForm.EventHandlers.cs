/*
 * Reacts to property changes on the reference shown in the main form and keeps the editor tabs,
 * navigation grid and side panels in step with it. The handler drops events for other references
 * and events raised after disposal, and moves itself onto the UI thread when needed. When the
 * changed reference is the pending new one, it gives the reference the memberships selected by the
 * editor's active filters and adds it to the project. Other events regenerate citation or BibTeX
 * keys, then either redraw the control of the visible tab or set one of the shared
 * _refresh…Pending flags to mark a hidden tab as stale.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	using Resources = ZenlaNia.Citavi.Shell.Properties.Resources;

	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region Event Handlers

		#region ActiveReference
		/// <summary>
		/// The order is fixed: guards and UI-thread marshalling, then the pending new reference,
		/// then key regeneration, then reset events, and last a dispatch on the single changed
		/// descriptor.
		/// </summary>
		void activeReference_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			// Senders that are not a Reference become null through the as cast and are ignored
			// rather than throwing.
			var reference = sender as Reference;
			if( reference == null )
				return;

			// Null when plain PropertyChangedEventArgs arrive; every later use goes through ?. so
			// such an event can still refresh ModifiedBy text or regenerate keys, and ends at the
			// descriptor pattern check further down.
			var citaviPropertyChanged = e as CitaviPropertyChangedEventArgs;

			if ( IsDisposed || Disposing )
				return;

			// Only the reference currently shown is handled; changes to any other reference are
			// dropped here.
			if ( !( reference == _activeReference ) )
				return;
			
			// Re-enters this same handler on the UI thread with the same arguments, so all the
			// guards above run again there before any control is touched.
			if( InvokeRequired )
			{
				SafeInvoke( this, () => activeReference_PropertyChanged( sender, e ) );
				return;
			}

			// A reference created in the editor but not yet in the project is finalized on its
			// first change. _newReference is cleared before any edit, so changes raised while
			// finalizing do not take this branch again.
			if ( _activeReference == _newReference )
			{
				var newRef = _newReference;
				_newReference = null;

				// If this first change added locations and the first electronic address among them
				// links to a resource, title data is completed before the reference joins the
				// project.
				var refProp = citaviPropertyChanged?.PropertyDescriptor as ReferencePropertyDescriptor;
				if ( refProp != null && refProp == ReferencePropertyDescriptor.Locations )
				{
					var collRecords = citaviPropertyChanged?.CollectionChangedTrigger.Records.Cast<CollectionChangeRecord<Location>>().Select( record => record.Item );
					var onlineAddressRecs = collRecords?.Where( location => location.LocationType == LocationType.ElectronicAddress );
					if ( onlineAddressRecs?.Any() == true )
					{
						var first = onlineAddressRecs.First();
						if ( first.Address.LinkedResourceType != LinkedResourceType.Empty )
						{
							// RunSync blocks the UI thread until the completion finishes, so the
							// completed data is in place before Project.References.Add runs.
							AsyncHelper.RunSync(() => newRef.CompleteTitleDataAsync());							
						}
					}
				}
				
				// The new reference gets whatever the editor's active filters select. For example,
				// with a category filter and a keyword filter active, it receives that category
				// and that keyword.
				if ( !ReferenceEditorFilterSet.IsEmpty )
				{
					// Notifications stay suspended for the whole batch of adds and are resumed
					// only after the loop; the resume must follow every add.
					newRef.SuspendPropertyChangeNotification();
					foreach ( ReferenceFilter filter in ReferenceEditorFilterSet.Filters )
					{
						switch ( filter.FilterTypeInternal )
						{
							case ReferenceFilterTypeInternal.Category:
								newRef.Categories.Add( filter.Category );
								break;

							case ReferenceFilterTypeInternal.Group:
								newRef.Groups.Add( filter.Group );
								break;

							case ReferenceFilterTypeInternal.Keyword:
								newRef.Keywords.Add( filter.Keyword );
								break;

							case ReferenceFilterTypeInternal.Label1:
								// Here reference, newRef and _activeReference are the same object,
								// so setting the label on reference marks the new reference.
								reference.HasLabel1 = true;
								break;

							case ReferenceFilterTypeInternal.Label2:
								reference.HasLabel2 = true;
								break;
						}
					}
					newRef.ResumePropertyChangeNotification();
				}

				// The reference returned by Add becomes the active one, and the return skips the
				// per-property handling for this first event.
				ChangeActiveReference( Project.References.Add( reference ) );
				return;
			}

			// A ModifiedBy pair marked IsRefreshed gets fresh modification text on every change.
			// When such a pair exists, key generation below is skipped for this event.
			ReferencePropertyLabelEditorPair modifiedByPair = _additionalFieldsLabelAndEditorPairs.Find( item => item.IsRefreshed && item.Property == ReferencePropertyDescriptor.ModifiedBy );
			if( modifiedByPair is not null )
			{
				modifiedByPair.TextEditor.Text = _activeReference.GetModificationText();
			}
			else if( citaviPropertyChanged?.PropertyDescriptor != ReferencePropertyDescriptor.BibTeXKey 
			         && citaviPropertyChanged?.PropertyDescriptor != ReferencePropertyDescriptor.CitationKey
			         && citaviPropertyChanged?.PropertyDescriptor != ReferencePropertyDescriptor.ModifiedBy )
			{
				if ( Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled || Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled )
				{
					// A BibTeX key is generated only while it is empty. The citation key is
					// regenerated on every qualifying change, but only when the template
					// AutoUpdate flag is set and this reference's update type is Automatic.
					if ( Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled && string.IsNullOrEmpty( _activeReference.BibTeXKey ) )
					{
						_activeReference.GenerateBibTeXKey( true );
					}

					if ( Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled && Project.CitationKeyAssistant.KeyTemplates.AutoUpdate && _activeReference.CitationKeyUpdateType == UpdateType.Automatic )
					{
						_activeReference.GenerateCitationKey( true );
					}
				}
			}
			
			// A reset marks all tabs and label editors stale, redraws both label icons, and
			// refreshes at once only the tab visible in the reference editor, then returns.
			if (citaviPropertyChanged?.IsReset ?? false )
			{
				RefreshTabForeColor();

				if ( Program.Settings.MainForm.ShowActiveReferenceInCitationStyle )
					RefreshActiveReferenceEditor();

				// Every flag is set, including the one for the tab refreshed immediately below.
				_refreshOverviewPending = true;
				_refreshReferencePending = true;
				_refreshContentPending = true;
				_refreshContextPending = true;
				_refreshQuotationsPending = true;
				_refreshTasksAndLocationsPending = true;
				_refreshPreviewPending = true;

				// Reset LabelEditor
				_refreshAuthorsEditorPending = true;
				_refreshCollaboratorsEditorPending = true;
				_refreshEditorsEditorPending = true;
				_refreshGroupsEditorPending = true;
				_refreshKeywordsEditorPending = true;
				_refreshOrganizationsEditorPending = true;
				_refreshOthersInvolvedEditorPending = true;
				_refreshPeriodicalEditorPending = true;
				_refreshPublishersEditorPending = true;
				_refreshSeriesTitleEditorPending = true;

				// Labels
				label2PictureBox.Image = _activeReference.HasLabel2 ? Resources.Label2.ScaleBitmap() : Resources.Label2White.ScaleBitmap();
				label1PictureBox.Image = _activeReference.HasLabel1 ? Resources.Label1.ScaleBitmap() : Resources.Label1White.ScaleBitmap();

				
				// Only the reference editor workspace refreshes now; in any other workspace only
				// the flags set above record the stale state.
				switch ( ActiveWorkspace )
				{
					case MainFormWorkspace.ReferenceEditor:
						switch ( ActiveReferenceEditorTabPage )
						{
							case MainFormReferencesTabPage.Content:
								RefreshContent();
								break;

							case MainFormReferencesTabPage.Context:
								RefreshContext();
								break;

							case MainFormReferencesTabPage.Overview:
								RefreshOverview();
								break;

							case MainFormReferencesTabPage.Quotations:
								RefreshQuotations();
								break;

							case MainFormReferencesTabPage.Reference:
								RefreshReference();
								break;

							case MainFormReferencesTabPage.TasksAndLocations:
								RefreshTasksAndLocations();
								break;
						}

						break;
				}

				return;
			}
			
			// Events without a ReferencePropertyDescriptor, including null args, end here.
			if ( citaviPropertyChanged?.PropertyDescriptor is not ReferencePropertyDescriptor propertyDescriptor )
				return;

			// Normalizes variant property ids to one descriptor each. For example,
			// ObjectAbstractFormatted becomes Abstract, and the Rtf and Html variants of abstract,
			// evaluation and table of contents end the handler.
			switch ( propertyDescriptor.PropertyId )
			{
				case ReferencePropertyId.ObjectAbstract:
				case ReferencePropertyId.ObjectAbstractFormatted:
					propertyDescriptor = ReferencePropertyDescriptor.Abstract;
					break;

				case ReferencePropertyId.ObjectAbstractRtf:
				case ReferencePropertyId.ObjectAbstractHtml:
					return;

				case ReferencePropertyId.AssessmentFormatted:
				case ReferencePropertyId.ObjectEvaluation:
				case ReferencePropertyId.ObjectEvaluationFormatted:
					propertyDescriptor = ReferencePropertyDescriptor.Evaluation;
					break;

				case ReferencePropertyId.ObjectEvaluationRtf:
				case ReferencePropertyId.ObjectEvaluationHtml:
					return;

				// These cases swap in the static descriptor instance, so the == comparisons
				// against ReferencePropertyDescriptor members below hold for it.
				case ReferencePropertyId.ShortTitle:
					propertyDescriptor = ReferencePropertyDescriptor.ShortTitle;
					break;

				case ReferencePropertyId.ObjectTableOfContentsFormatted:
				case ReferencePropertyId.ObjectTableOfContents:
					propertyDescriptor = ReferencePropertyDescriptor.TableOfContents;
					break;

				case ReferencePropertyId.ObjectTableOfContentsRtf:
				case ReferencePropertyId.ObjectTableOfContentsHtml:
					return;

				case ReferencePropertyId.Subtitle:
					propertyDescriptor = ReferencePropertyDescriptor.Subtitle;
					break;

				case ReferencePropertyId.Title:
					propertyDescriptor = ReferencePropertyDescriptor.Title;
					break;

				case ReferencePropertyId.TitleSupplement:
					propertyDescriptor = ReferencePropertyDescriptor.TitleSupplement;
					break;
			}

			// && binds tighter than ||, so the ModifiedBy exclusion applies only to the
			// bibliography-composition clause. A core field, CitationKey or BibTeXKey always
			// reaches the overview refresh.
			if ( propertyDescriptor.IsCoreField || 
			     propertyDescriptor == ReferencePropertyDescriptor.CitationKey ||
			     propertyDescriptor == ReferencePropertyDescriptor.BibTeXKey ||
			     overviewSmartRepeater.BibliographyComposition.Rows.Contains( propertyDescriptor ) && overviewSmartRepeater.BibliographyComposition.IsRowVisible( propertyDescriptor ) && propertyDescriptor != ReferencePropertyDescriptor.ModifiedBy )
			{
				if ( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Overview )
					RefreshOverview();
				else
					_refreshOverviewPending = true;
			}

			// Each branch of this chain updates its control directly when that tab is visible and
			// otherwise only sets the matching pending flag.
			if( propertyDescriptor == ReferencePropertyDescriptor.Abstract )
			{
				RefreshTabForeColor();

				if( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Content )
				{
					// Selection is saved before the content is reloaded and restored after it, so
					// the user's caret position survives the reload.
					int selectionStart = abstractEditor.Editor.Selection.Start;
					int selectionLength = abstractEditor.Editor.Selection.Length;

					// An abstract without RTF content is loaded as empty text rather than passing
					// the RTF through.
					if( RtfUtility.HasRtfContent( _activeReference.Abstract.TextRtf ) )
					{
						abstractEditor.SetRtf( _activeReference.Abstract.TextRtf, _activeReference.Abstract.TextComplexity,_activeReference.Abstract.TextSourceTextFormat, Project.DesktopProjectConfiguration.Permissions.PermissionResolved );
					}
					else
					{
						abstractEditor.SetText( string.Empty, Project.DesktopProjectConfiguration.Permissions.PermissionResolved );
					}

					abstractEditor.Editor.Selection.Start = selectionStart;
					abstractEditor.Editor.Selection.Length = selectionLength;
				}
				else
				{
					_refreshContentPending = true;
				}

				// The reference-content preview shows the abstract, so it is refreshed whatever
				// tab is active.
				if( PreviewControl.ActivePreviewType == Shell.Controls.Preview.PreviewType.ReferenceContent )
					RefreshPreview( false, true );
			}
			else if( propertyDescriptor == ReferencePropertyDescriptor.Categories )
			{
				RefreshTabForeColor();

				// Only matters while filtering is on, because a category change can move the
				// active reference out of the filter result.
				if( _referenceEditorDisplayCollection != null && !_referenceEditorFilterSet.IsEmpty )
				{
					_referenceEditorDisplayCollection.RefreshFilter();

					UltraGridRow activeRow = _activeReference != null ? referenceEditorNavigationGrid.Rows.GetRowWithListObject<Reference, ReferenceNavigationGridDisplayItem>( _activeReference ) : null;
					// If the active reference's row is now missing or hidden, the first visible
					// row becomes active and the only selected row. Nothing changes when no row is
					// visible.
					if ( ( activeRow == null || activeRow.Hidden ) && referenceEditorNavigationGrid.Rows.VisibleRowCount > 0 )
					{
						referenceEditorNavigationGrid.ActiveRow = referenceEditorNavigationGrid.Rows.GetRowAtVisibleIndex( 0 );

						if( referenceEditorNavigationGrid.ActiveRow != null )
						{
							referenceEditorNavigationGrid.Selected.Rows.Clear();
							referenceEditorNavigationGrid.ActiveRow.Selected = true;
						}
					}
				}
			}
			else if( propertyDescriptor == ReferencePropertyDescriptor.ChildReferences )
			{
				UpdateChildReferencesLabel();
			}
			else if( propertyDescriptor == ReferencePropertyDescriptor.CitationKeyUpdateType )
			{
				// Automatic citation keys make the editor read-only, using the project color
				// scheme's read-only color; manual keys make it editable with a white background.
				var pair = _additionalFieldsLabelAndEditorPairs.Find( item => item.IsRefreshed && item.Property == ReferencePropertyDescriptor.CitationKey );
				if ( pair == null )
					return;

				if (_activeReference.CitationKeyUpdateType == UpdateType.Automatic)
				{
					pair.TextEditor.ReadOnly = true;
					pair.TextEditor.BackColor = _activeReference.Project.ProjectSettings.ColorScheme.ReadOnly;
				} 
				else
				{
					pair.TextEditor.ReadOnly = false;
					pair.TextEditor.BackColor = Color.White;
				}
			}

			else if( propertyDescriptor == ReferencePropertyDescriptor.CitationKey ||
				 propertyDescriptor == ReferencePropertyDescriptor.BibTeXKey)
			{
				// Key changes update the grid row and the citation-style view before the editor
				// lookup, so these updates happen even when no editor pair exists.
				RefreshReferenceNavigationGridRow( _activeReference );

				if ( Program.Settings.MainForm.ShowActiveReferenceInCitationStyle )
					RefreshActiveReferenceEditor();
				
				var pair = _additionalFieldsLabelAndEditorPairs.Find( item => item.IsRefreshed && item.Property == propertyDescriptor );
				if ( pair == null )
					return;

				// Off the Reference tab only the flag is set. With auto-show on, the field set may
				// change, so fields are rebuilt; otherwise the text is written only when it
				// differs by ordinal comparison.
				if( ActiveWorkspace != MainFormWorkspace.ReferenceEditor || ActiveReferenceEditorTabPage != MainFormReferencesTabPage.Reference)
				{
					_refreshReferencePending = true;
				}
				else if ( Program.Settings.ReferenceTabFields.AutoShowFieldsWithValues )
				{
					RefreshAdditionalFields();
					RefreshReferenceValues();
				}
				else
				{
					string value = pair.GetValue( _activeReference );
					if ( !value.Equals( pair.TextEditor.Text, StringComparison.Ordinal ) )
					{
						pair.TextEditor.Text = value;
					}
				}
			}
			else if( propertyDescriptor == ReferencePropertyDescriptor.CoverPath)
			{
				return;
			}
			else if( propertyDescriptor == ReferencePropertyDescriptor.EntityLinks )
			{
				// Only the first EntityLink record is inspected, and only when it belongs to the
				// active reference.
				if( citaviPropertyChanged?.CollectionChangedTrigger != null && citaviPropertyChanged.CollectionChangedTrigger.HasRecords )
				{
					var entityLink = citaviPropertyChanged.CollectionChangedTrigger.Records.OfType<CollectionChangeRecord<EntityLink>>().FirstOrDefault()?.Item;
					if( entityLink != null && entityLink.Source == _activeReference )
					{
						switch( entityLink.Indication )
						{
							case "PdfAbstract":
								// The chain button reflects whether any link with this indication
								// remains. For example, after one of two PdfAbstract links is
								// removed, the button stays visible.
								var hasAbstractEntityLinks = Project.EntityLinks.Where( item => item.Source == _activeReference && item.Indication.Equals( "PdfAbstract", StringComparison.Ordinal ) ).Any();

								if( hasAbstractEntityLinks )
								{
									// The bitmap is scaled only once the button's handle exists;
									// before that the unscaled resource is assigned.
									abstractChainButton.Image = abstractChainButton.IsHandleCreated ? Resources.Chain.ScaleBitmap() : Resources.Chain;
									abstractChainButton.Visible = true;
								}
								else
								{
									abstractChainButton.Visible = false;
								}
								break;

							case "PdfTableOfContents":
								var hasTOCEntityLinks = Project.EntityLinks.Where( item => item.Source == _activeReference && item.Indication.Equals( "PdfTableOfContents", StringComparison.Ordinal ) ).Any();

								if( hasTOCEntityLinks )
								{
									tableOfContentsChainButton.Image = tableOfContentsChainButton.IsHandleCreated ? Resources.Chain.ScaleBitmap() : Resources.Chain;
									tableOfContentsChainButton.Visible = true;
								}
								else
								{
									tableOfContentsChainButton.Visible = false;
								}
								break;
						}
					}
				}
			}
			else if( propertyDescriptor == ReferencePropertyDescriptor.Evaluation )
			{
				// The inner checks test the descriptor as received in the event args, not the
				// normalized propertyDescriptor.
				if( citaviPropertyChanged?.PropertyDescriptor == ReferencePropertyDescriptor.Evaluation ||
				    citaviPropertyChanged?.PropertyDescriptor == ReferencePropertyDescriptor.EvaluationRtf ||
				    citaviPropertyChanged?.PropertyDescriptor == ReferencePropertyDescriptor.EvaluationHtml )
				{
					RefreshTabForeColor();

					// Same save, reload and restore sequence as for the abstract, applied to the
					// evaluation editor.
					if( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Content )
					{
						int selectionStart = evaluationEditor.Editor.Selection.Start;
						int selectionLength = evaluationEditor.Editor.Selection.Length;

						if( RtfUtility.HasRtfContent( _activeReference.Evaluation.TextRtf ) )
						{
							evaluationEditor.SetRtf( _activeReference.Evaluation.TextRtf, _activeReference.Evaluation.TextComplexity, _activeReference.Evaluation.TextSourceTextFormat, Project.DesktopProjectConfiguration.Permissions.PermissionResolved );
						}
						else
						{
							evaluationEditor.SetText( string.Empty, Project.DesktopProjectConfiguration.Permissions.PermissionResolved );
						}

						evaluationEditor.Editor.Selection.Start = selectionStart;
						evaluationEditor.Editor.Selection.Length = selectionLength;
					}
					else
					{
						_refreshContentPending = true;
					}
				}
				else if( citaviPropertyChanged?.PropertyDescriptor == ReferencePropertyDescriptor.Rating)
				{
					if( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Content )
						ratingEditor.Value = _activeReference.Rating;
					else
						_refreshContentPending = true;
				}

				if( PreviewControl.ActivePreviewType == Shell.Controls.Preview.PreviewType.ReferenceContent )
					RefreshPreview( false, true );
			}
			else if( propertyDescriptor == ReferencePropertyDescriptor.Groups )
			{
				RefreshTabForeColor();

				// Groups are shown as the collection's string form in the Context tab.
				if( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Context )
					groupsEditor.Text = _activeReference.Groups.ToString();
				else
					_refreshContextPending = true;
			}
			else if( propertyDescriptor == ReferencePropertyDescriptor.Keywords )
			{
				RefreshTabForeColor();

				if( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Context )
					keywordsEditor.Text = _activeReference.Keywords.ToString();
				else
					_refreshContextPending = true;
			}
			else if( propertyDescriptor == ReferencePropertyDescriptor.HasLabel1 )
			{
				// Label icons are updated here only when the citation-style setting is on.
				if( Program.Settings.MainForm.ShowActiveReferenceInCitationStyle )
					label1PictureBox.Image = _activeReference.HasLabel1 ? Resources.Label1.ScaleBitmap() : Resources.Label1White.ScaleBitmap();
			}
			else if( propertyDescriptor == ReferencePropertyDescriptor.HasLabel2 )
			{
				if( Program.Settings.MainForm.ShowActiveReferenceInCitationStyle )
					label2PictureBox.Image = _activeReference.HasLabel2 ? Resources.Label2.ScaleBitmap() : Resources.Label2White.ScaleBitmap();
			}
			else if( propertyDescriptor == ReferencePropertyDescriptor.LanguageCode)
			{
				// Do nothing
				return;
			}
			else if( propertyDescriptor == ReferencePropertyDescriptor.Locations )
			{
				RefreshTabForeColor();

				if (citaviPropertyChanged?.IsReset ?? false) 
					RefreshUriLocationsSmartRepeater();
			}
			else
			{
				// ParentReference is not an else-if branch: after this block the descriptor also
				// runs through the chain below, where it reaches the field-pair lookup.
				if( propertyDescriptor == ReferencePropertyDescriptor.ParentReference )
				{
					UpdateParentReferenceLabel();

					// With no repeater data, a refresh is needed only when a parent now exists.
					// With data, a removed parent clears and hides the panel, and a different
					// parent triggers a refresh.
					if( parentReferenceLocationsSmartRepeater.DataSource == null )
					{
						if( _activeReference.ParentReference != null )
						{
							if( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations )
								RefreshTasksAndLocations();
							else
								_refreshTasksAndLocationsPending = true;
						}
					}
					else
					{
						if( _activeReference.ParentReference == null )
						{
							parentReferenceLocationsSmartRepeater.DataSource = null;
							parentReferenceLocationsPanel.Visible = false;
						}
						else
						{
							var locations = parentReferenceLocationsSmartRepeater.DataSource as ReferenceLocationCollection;
							// A refresh happens only when the displayed collection belongs to
							// another parent, so repeated events for the same parent cost nothing.
							if( locations != null && locations.Parent != _activeReference.ParentReference )
							{
								if( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations )
									RefreshTasksAndLocations();
								else
									_refreshTasksAndLocationsPending = true;
							}
						}
					}
				}

				if( propertyDescriptor == ReferencePropertyDescriptor.Quotations )
				{
					RefreshTabForeColor();
				}
				else if( propertyDescriptor == ReferencePropertyDescriptor.ReferenceType )
				{
					if ( Program.Settings.MainForm.ShowActiveReferenceInCitationStyle )
						RefreshActiveReferenceEditor();

					if( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference )
						RefreshReference();
					else
						_refreshReferencePending = true;
				}
				else if( propertyDescriptor == ReferencePropertyDescriptor.TableOfContents )
				{
					RefreshTabForeColor();

					if( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Content )
					{
						int selectionStart = tableOfContentsEditor.Editor.Selection.Start;
						int selectionLength = tableOfContentsEditor.Editor.Selection.Length;

						if( RtfUtility.HasRtfContent( _activeReference.TableOfContents.TextRtf ) )
						{
							tableOfContentsEditor.SetRtf( _activeReference.TableOfContents.TextRtf, _activeReference.TableOfContents.TextComplexity, _activeReference.TableOfContents.TextSourceTextFormat, Project.DesktopProjectConfiguration.Permissions.PermissionResolved );
						}
						else
						{
							tableOfContentsEditor.SetText( string.Empty, Project.DesktopProjectConfiguration.Permissions.PermissionResolved );
						}

						tableOfContentsEditor.Editor.Selection.Start = selectionStart;
						tableOfContentsEditor.Editor.Selection.Length = selectionLength;
					}
					else
					{
						_refreshContentPending = true;
					}

					if( PreviewControl.ActivePreviewType == Shell.Controls.Preview.PreviewType.ReferenceContent )
						RefreshPreview( false, true );
				}
				else if( propertyDescriptor == ReferencePropertyDescriptor.Tasks )
				{
					RefreshTabForeColor();

					// Immediate handling needs the Tasks tab to be visible and a first TaskItem
					// record that carries a nested property-change trigger; any other case only
					// sets the flag.
					if( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.TasksAndLocations &&
					    citaviPropertyChanged?.CollectionChangedTrigger is not null && citaviPropertyChanged.CollectionChangedTrigger.HasRecords && citaviPropertyChanged.CollectionChangedTrigger.Records.OfType<CollectionChangeRecord<TaskItem>>().FirstOrDefault()?.Trigger != null )
					{
						var propertyChangedArgs = citaviPropertyChanged.CollectionChangedTrigger.Records.Cast<CollectionChangeRecord<TaskItem>>().First().Trigger;

						// Propagates a changed importance or state to the other selected tasks.
						// For example, with three tasks selected and one set to a new importance,
						// the other two receive it. The source item and items already matching are
						// skipped.
						if( propertyChangedArgs.Property == TaskItemPropertyDescriptor.Importance && tasksSmartRepeater.SelectedItems.Count > 1)
						{
							var tagetImportance = citaviPropertyChanged.CollectionChangedTrigger.Records.Cast<CollectionChangeRecord<TaskItem>>().First().Item as TaskItem;
							foreach ( TaskItem selectedItem in tasksSmartRepeater.SelectedItems )
							{
								if(selectedItem == tagetImportance || selectedItem.Importance == tagetImportance.Importance)
									continue;

								selectedItem.Importance = tagetImportance.Importance;
							}
						}
						else if ( propertyChangedArgs.Property == TaskItemPropertyDescriptor.State && tasksSmartRepeater.SelectedItems.Count > 1)
						{
							var tagetState = citaviPropertyChanged.CollectionChangedTrigger.Records.Cast<CollectionChangeRecord<TaskItem>>().First().Item as TaskItem;
							foreach ( TaskItem selectedItem in tasksSmartRepeater.SelectedItems )
							{
								if(selectedItem == tagetState || selectedItem.State == tagetState.State)
									continue;

								selectedItem.State = tagetState.State;
							}
						}
					}
					else
					{
						_refreshTasksAndLocationsPending = true;
					}
				}
				else
				{
					// TextLinks updates its editor here and then continues to the field-pair
					// lookup like any other field.
					if( propertyDescriptor == ReferencePropertyDescriptor.TextLinks )
					{
						RefreshTabForeColor();
						textLinksEditor.Text = _activeReference.TextLinks;
					}

					// Reference Tab
					var pair = _coreFieldsLabelAndEditorPairs.Find( item => item.IsRefreshed && item.Property == propertyDescriptor );
					if( pair != null )
					{
						RefreshReferenceNavigationGridRow( _activeReference );
						if ( Program.Settings.MainForm.ShowActiveReferenceInCitationStyle )
							RefreshActiveReferenceEditor();

						if ( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference)
						{
							switch ( propertyDescriptor.PropertyId)
							{
								// Title-like fields are compared and written through TaggedText;
								// other fields use Text. In each case the write is skipped when
								// the value is equal by ordinal comparison.
								case ReferencePropertyId.BookTitle:
								case ReferencePropertyId.Periodical:
								case ReferencePropertyId.SeriesTitle:
								case ReferencePropertyId.Subtitle:
								case ReferencePropertyId.Title:
								case ReferencePropertyId.TitleSupplement:
								{
									var value = pair.GetValue( _activeReference );
									if (!value.Equals( pair.TextEditor.TaggedText, StringComparison.Ordinal ))
										pair.TextEditor.TaggedText = value;
									break;
								}
								case ReferencePropertyId.PageRangeNumber:

									var pageRangeNumberValue = pair.GetValue( _activeReference );
									if ( !pageRangeNumberValue.Equals( pair.TextEditor.TaggedText, StringComparison.Ordinal ) )
										pair.TextEditor.TaggedText = pageRangeNumberValue;
									
									// The label caption follows the page range's numbering type,
									// so it can change even when the value text does not.
									pair.Label.Text = ResourceHelper.GetNumberingTypeFormCaption(_activeReference.PageRange.NumberingType.ToString());
									break;

								default:
								{
									var value = pair.GetValue( _activeReference );
									if (!value.Equals( pair.TextEditor.Text, StringComparison.Ordinal ))
										pair.TextEditor.Text = value;
									break;
								}
							}
							
						}
						else
						{
							_refreshReferencePending = true;
						}
					}
					else
					{
						// With no core pair, the additional-field pairs are searched next.
						pair = _additionalFieldsLabelAndEditorPairs.Find( item => item.IsRefreshed && item.Property == propertyDescriptor );
						if( pair == null )
						{
							// Refresh editor if the edited reference field should be shown automatically.
							if ( Program.Settings.ReferenceTabFields.AutoShowFieldsWithValues &&
							     ( propertyDescriptor.IsAdditionalField || propertyDescriptor.IsCoreField && !_activeReference.HasCoreField( propertyDescriptor.CoreFieldId ) ) )
							{
								if ( Program.Settings.MainForm.ShowActiveReferenceInCitationStyle )
									RefreshActiveReferenceEditor();

								if ( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference)
								{
									RefreshAdditionalFields();
									RefreshReferenceValues();
								}
								else
								{
									_refreshReferencePending = true;
								}

								return;
							}
						}
						else
						{
							// An existing additional-field pair is updated like the key editors
							// above, and the handler returns.
							if ( Program.Settings.MainForm.ShowActiveReferenceInCitationStyle )
								RefreshActiveReferenceEditor();

							if ( ActiveWorkspace == MainFormWorkspace.ReferenceEditor && ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Reference)
							{
								if ( Program.Settings.ReferenceTabFields.AutoShowFieldsWithValues)
								{
									RefreshAdditionalFields();
									RefreshReferenceValues();
								}
								else
								{
									string value = pair.GetValue( _activeReference );
									if (!value.Equals( pair.TextEditor.Text, StringComparison.Ordinal ))
									{
										pair.TextEditor.Text = value;
									}
								}
							}
							else
							{
								_refreshReferencePending = true;
							}

							return;
						}

						// Reached only when no pair matched and auto-show did not apply.
						// ShortTitle updates the grid row and heading; any other descriptor is
						// logged as a warning trace together with the event args.
						if( propertyDescriptor == ReferencePropertyDescriptor.ShortTitle )
						{
							RefreshReferenceNavigationGridRow( _activeReference );
							headingLabel.Text = _activeReference.ToString();
						}
						else
							Telemetry.TrackTrace( "ActiveReference.PropertyChanged is not treated", SeverityLevel.Warning, ( "e", e ) );
					}
				}
			}
		}
		#endregion ActiveReference

		#endregion Event Handlers
	}
}
