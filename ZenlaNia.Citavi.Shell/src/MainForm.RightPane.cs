/*
 * Decides what the right-hand preview pane shows for the active workspace. RefreshPreview renders
 * only while the Preview tab is active. Otherwise it refreshes the preview tools and sets
 * _refreshPreviewPending, which the next rendering pass clears. The reference editor shows either
 * a location or the content type chosen in the settings. The knowledge organizer shows the
 * selected items. The AI assistant shows the active AI reference's first location, where needed
 * after restoring a stored original URL. AI paper search shows an electronic-address location or
 * the reference content. Exceptions while rendering are reported through TrackException and not
 * rethrown.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    partial class MainForm
    {
        #region Properties

        public void RefreshPreview(bool forceLocationPreview = false, bool focusIfFullScreen = true)
        {
            // Off the Preview tab nothing is rendered; the pending flag marks the preview as
            // stale.
            if(ActiveRightPaneTab != RightPaneTab.Preview)
            {
                RefreshRightPanePreviewTools();
                _refreshPreviewPending = true;
            }
            else
            {
                _refreshPreviewPending = false;
                try
                {
                    switch (ActiveWorkspace)
                    {
                        case MainFormWorkspace.ReferenceEditor:
                            RefreshReferenceEditorPreview(forceLocationPreview, focusIfFullScreen);
                            break;
                        case MainFormWorkspace.KnowledgeOrganizer:
                            RefreshKnowledgeOrganizerPreview();
                            break;
                        case MainFormWorkspace.AiAssistant:
                            RefreshAiAssistantPreview(focusIfFullScreen);
                            break;
                        case MainFormWorkspace.AiPaperSearch:
                            RefreshAiPaperSearchPreview(focusIfFullScreen);
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is tracked and swallowed, so a failing preview does not reach
                    // the caller.
                    ex.TrackException();
                }
                finally
                {
                    // Clearing the temporary default location in finally means it affects one
                    // refresh only, even when rendering throws. The next reference editor refresh
                    // then falls back to Auto behaviour.
                    _tempDefaultLocation = null;
                }
            }
        }
        #region Private Methods

        private void RefreshReferenceEditorPreview(bool forceLocationPreview, bool focusIfFullScreen)
        {
            // The style is set before any Show call, so each branch renders in the main form
            // style.
            PreviewControl.Style = PreviewControlStyle.MainFormPreview;
            if (forceLocationPreview)
            {
                ShowForcedLocationPreview(focusIfFullScreen);
            }
            else
                ShowPreviewByContentType(focusIfFullScreen);
        }

        /// <summary>
        /// With no active location item, the preview is shown for the active reference with Auto
        /// behaviour and a literal true in place of focusIfFullScreen.
        /// </summary>
        private void ShowForcedLocationPreview(bool focusIfFullScreen)
        {
            if (uriLocationsSmartRepeater.ActiveListItem == null)
            {
                PreviewControl.ShowLocationPreview(null, _activeReference, PreviewBehaviour.Auto, true);
            }
            else
            {
                PreviewControl.ShowLocationPreview(uriLocationsSmartRepeater.ActiveListItem, PreviewBehaviour.ShowLoadButtonIfNecessary,
                    focusIfFullScreen);
            }
        }

        private void ShowPreviewByContentType(bool focusIfFullScreen)
        {
            // The content type comes from the saved main form settings. Any value not listed here,
            // including a plain location type, falls to the default branch and shows a location
            // preview.
            switch (Program.Settings.MainForm.ReferenceEditorActivePreviewContentType)
            {
                case ReferenceEditorPreviewContentType.Affiliation:
                    PreviewControl.ShowReferenceAffiliationPreview(_activeReference);
                    break;
                case ReferenceEditorPreviewContentType.Content:
                    PreviewControl.ShowReferenceContentPreview(_activeReference, false);
                    break;
                case ReferenceEditorPreviewContentType.Cover:
                    PreviewControl.ShowReferenceCoverPreview(_activeReference);
                    break;
                case ReferenceEditorPreviewContentType.Notes:
                    PreviewControl.ShowReferenceNotesPreview(_activeReference);
                    break;
                case ReferenceEditorPreviewContentType.None:
                    PreviewControl.ShowNoPreview();
                    break;
                case ReferenceEditorPreviewContentType.Quotations:
                    // Quotations are previewed from the repeater itself rather than from the
                    // reference.
                    PreviewControl.ShowReferenceQuotationsPreview(quotationSmartRepeater);
                    break;
                default:
                    ShowLocationPreviewForReferenceEditor(focusIfFullScreen);
                    break;
            }
        }

        /// <summary>
        /// Differs from ShowForcedLocationPreview only when an item is active: then the behaviour
        /// can come from _tempPreviewBehaviour.
        /// </summary>
        private void ShowLocationPreviewForReferenceEditor(bool focusIfFullScreen)
        {
            if (uriLocationsSmartRepeater.ActiveListItem == null)
            {
                PreviewControl.ShowLocationPreview(null, _activeReference, PreviewBehaviour.Auto, true);
            }
            else
            {
                // For example, if _tempDefaultLocation is set and _tempPreviewBehaviour is
                // ShowLoadButtonIfNecessary, that behaviour is used for this one refresh.
                // RefreshPreview then clears the location, so the next refresh uses Auto.
                var previewBehaviour = _tempDefaultLocation == null
                    ? PreviewBehaviour.Auto 
                    : _tempPreviewBehaviour;

                PreviewControl.ShowLocationPreview(uriLocationsSmartRepeater.ActiveListItem, previewBehaviour, focusIfFullScreen);
            }
        }

        private void RefreshKnowledgeOrganizerPreview()
        {
            PreviewControl.Style = PreviewControlStyle.MainFormPreview;
            var selectedKnowledgeItems = GetSelectedKnowledgeItems();
            // An empty selection shows no preview instead of passing an empty list on.
            if (!selectedKnowledgeItems.Any())
            {
                PreviewControl.ShowNoPreview();
            }
            else
            {
                PreviewControl.ShowKnowledgeOrganizerPreview(selectedKnowledgeItems, false);
            }
        }

        private void RefreshAiAssistantPreview(bool focusIfFullScreen)
        {
            // The style is set even when the method returns early. With no AI reference or no
            // location, the pane keeps its previous content, unlike paper search, which clears it.
            PreviewControl.Style = PreviewControlStyle.AiAssistantPreview;

            if (_activeAIReference == null)
            {
                return;
            }

            // Only the first location of the AI reference is previewed.
            var location = _activeAIReference.Locations.FirstOrDefault();
            if (location == null)
            {
                return;
            }

            ShowAiAssistantLocationPreview(location, focusIfFullScreen);
        }

        private void ShowAiAssistantLocationPreview(Location location, bool focusIfFullScreen)
        {
            // A bound reference is previewed as is; an unbound one needs a stored original URL
            // first.
            if (_activeAIReference.IsBound)
            {
                PreviewControl.ShowLocationPreview(location, PreviewBehaviour.ShowLoadButtonIfNecessary, focusIfFullScreen);
                return;
            }

            if (!TryRestoreOriginalUrlForPreview(location))
            {
                PreviewControl.ShowNoPreview();
                return;
            }

            PreviewControl.ShowLocationPreview(location, PreviewBehaviour.ShowLoadButtonIfNecessary, focusIfFullScreen);
        }

        /// <summary>
        /// Returns false when no URL is stored for the active AI reference or the URL is not
        /// absolute, and leaves the location unchanged. On success it rewrites the location's
        /// address in place to that URL as a remote URI.
        /// </summary>
        private bool TryRestoreOriginalUrlForPreview(Location location)
        {
            string originalUrl;
            if (!_aiReferenceOriginalUrls.TryGetValue(_activeAIReference, out originalUrl))
            {
                return false;
            }

            // A relative path fails UriKind.Absolute, so only complete URLs are written into the
            // address.
            if (!Uri.TryCreate(originalUrl, UriKind.Absolute, out var uri))
            {
                return false;
            }

            // The current preview is cleared before the address is changed.
            PreviewControl.ShowNoPreview();

            location.Address.SetUriStringInternal(originalUrl);
            location.Address.SetLinkedResourceTypeInternal(LinkedResourceType.RemoteUri);
            return true;
        }

        private void RefreshAiPaperSearchPreview(bool focusIfFullScreen)
        {
            PreviewControl.Style = PreviewControlStyle.AiAssistantPreview;

            if (_aiPaperSearchActiveReference == null)
            {
                PreviewControl.ShowNoPreview();
                return;
            }

            // In location mode the first electronic-address location is shown. If there is none,
            // or the mode is different, the reference content preview is shown instead.
            if (_aiPaperSearchPreviewMode == AiPaperSearchPreviewMode.Location)
            {
                var location = _aiPaperSearchActiveReference.Locations.FirstOrDefault(l => l.LocationType == LocationType.ElectronicAddress);

                if (location != null)
                {
                    PreviewControl.ShowLocationPreview(location, PreviewBehaviour.ShowLoadButtonIfNecessary, focusIfFullScreen);
                    return;
                }
            }

            PreviewControl.ShowReferenceContentPreview(_aiPaperSearchActiveReference);
        }

        /// <summary>
        /// Records the reference and the location mode so a later RefreshPreview shows the same
        /// kind of preview. A null location, or one without a reference, returns with no state
        /// changed.
        /// </summary>
        private void ShowLocationAiPaperSearchPreview(Location location, PreviewBehaviour previewBehaviour)
        {
            if (location == null || location.Reference == null)
                return;

            _aiPaperSearchActiveReference = location.Reference;
            _aiPaperSearchPreviewMode = AiPaperSearchPreviewMode.Location;
            // The right pane is expanded and switched to Preview before the location is shown.
            IsRightPaneCollapsed = false;
            ActiveRightPaneTab = RightPaneTab.Preview;
            PreviewControl.Style = PreviewControlStyle.AiAssistantPreview;
            PreviewControl.ShowLocationPreview(location, previewBehaviour, focusIfMaximized: true);
        }
        #endregion
        #endregion
    }
}
