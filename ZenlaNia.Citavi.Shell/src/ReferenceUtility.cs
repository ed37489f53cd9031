/*
 * Extension methods on Reference for the project shell: filling in a reference's title data from
 * an identifier lookup, checking for attached files, and opening an online bookstore page for its
 * ISBN. CompleteTitleData reads the chosen identifier and settles the download options. It runs
 * the lookup behind a progress dialog, merges the result while leaving out some properties, and
 * may then fetch a cover and fill empty keys. OrderOnline checks the ISBN, searches the favourite
 * bookstores behind a progress dialog and opens the URI it finds. Both lookups are async void, so
 * callers cannot await them.
 */
#region Imports

using Infragistics.Documents.Excel;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Windows.Forms;

#endregion Imports

namespace ZenlaNia.Citavi.Shell
{
    public static class ReferenceUtility
    {
#region Methods

        /// <summary>
        /// Completes a reference in place. Because it is async void, it returns to the caller at
        /// the first await and carries on with the merge once the lookup finishes. A null reference
        /// returns silently, with no message.
        /// </summary>
        public async static void CompleteTitleData(this Reference reference, ProjectShellForm parent, ReferenceIdentifierType referenceIdentifierType)
        {
            if (reference == null)
                return;
            var support = new ReferenceIdentifierSupport(reference.Project);
            string searchTerm = null;
            var type = referenceIdentifierType;
            // Each listed identifier type takes its matching field as the search term, and an
            // empty field shows a message and stops. Unknown, and any type not listed, leaves
            // searchTerm null and goes on to the lookup.
            switch (type)
            {
                case ReferenceIdentifierType.Doi:
                    if (string.IsNullOrEmpty(reference.Doi))
                    {
                        MessageBox.Show(parent, Strings.ReferenceDataCompletion_InvalidDoi, parent.ProductName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    searchTerm = reference.Doi;
                    break;

                case ReferenceIdentifierType.Isbn:
                    // Isbn is not a string itself, so it is cast for the emptiness check and again
                    // for the search term.
                    if (string.IsNullOrEmpty((string)reference.Isbn))
                    {
                        MessageBox.Show(parent, Strings.ReferenceDataCompletion_InvalidIsbn, parent.ProductName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    searchTerm = (string)reference.Isbn;
                    break;

                case ReferenceIdentifierType.PubMedId:
                    if (string.IsNullOrEmpty(reference.PubMedId))
                    {
                        MessageBox.Show(parent, Strings.ReferenceDataCompletion_InvalidPubMedID, parent.ProductName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    searchTerm = reference.PubMedId;
                    break;

                case ReferenceIdentifierType.PmcId:
                    if (string.IsNullOrEmpty(reference.PmcId))
                    {
                        MessageBox.Show(parent, Strings.ReferenceDataCompletion_InvalidPmcId, parent.ProductName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                        return;
                    }
                    searchTerm = reference.PmcId;
                    break;

                case ReferenceIdentifierType.Arxiv:
                    if (string.IsNullOrEmpty(reference.ArxivId))
                    {
                        MessageBox.Show(parent, Strings.ReferenceDataCompletion_InvalidArxivId, parent.ProductName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    searchTerm = reference.ArxivId;
                    break;

                case ReferenceIdentifierType.Unknown:
                    break;

            }
            // FillUp stays in effect unless the dialog returns another choice. Only Overwrite
            // changes the merge mode below.
            var downloadBehaviour = ReferenceIdentifierDownloadBehaviour.FillUp;
            bool downloadCoverPicture;
            bool downloadKeywords;
            bool downloadLocations;
            #region Download options
            // The options dialog appears only when the reference already holds core data, because
            // only then does the choice between filling up and overwriting matter. Cancelling it
            // ends the method before any lookup. An empty reference takes its options from the
            // engine settings instead. Both branches assign all three flags, which the later
            // checks require.
            if (!reference.AreCoreFieldsEmpty())
            {
                using (var dialog = new ReferenceIdentifierDownloadOptionsDialog(parent, referenceIdentifierType))
                {
                    if (dialog.ShowDialog(parent) == DialogResult.OK)
                    {
                        downloadBehaviour = dialog.DownloadBehaviour;
                        downloadCoverPicture = dialog.DownloadCover;
                        downloadKeywords = dialog.DownloadKeywords;
                        downloadLocations = dialog.DownloadLocations;
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else
            {
                downloadCoverPicture = Program.Engine.Settings.DataExchange.AutoDownloadCover;
                downloadKeywords = Program.Engine.Settings.DataExchange.IsbnDownloadKeywords;
                downloadLocations = Program.Engine.Settings.DataExchange.IsbnDownloadLocations;
            }
            #endregion Download options

            var searchReference = default(Reference);
            try
            {
                var identifier = new ReferenceIdentifier(searchTerm, referenceIdentifierType);
                // The lookup runs under a progress dialog. Cancellation returns with no message.
                // Any other exception goes to telemetry and leaves searchReference null, so the
                // user then sees the not-found message.
                searchReference = await GenericProgressDialog.RunTask<Project, ReferenceIdentifier, Reference>(parent, support.FindReferenceAsync, reference.Project, identifier);
            }
            catch (OperationCanceledException) { return; }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }

            if (searchReference == null)
            {
                // A failed ISBN lookup asks whether to open the ISBN research options page. Other
                // identifier types only report that nothing was found.
                if (referenceIdentifierType == ReferenceIdentifierType.Isbn)
                {
                    if (MessageBox.Show(parent, Strings.NoIsbnDataAvailable, parent.ProductName,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        parent.ProjectShell.ShowOptionsDialog(parent, OptionsDialogPage.ResearchIsbn);
                    }
                }
                else
                {
                    MessageBox.Show(parent, Strings.ReferenceDataCompletion_NotFound, parent.ProductName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return;
            }

            #region Build exclusion list

            // Lists the properties the merge must not touch. The identifier that was searched is
            // excluded so the reference keeps its own value. For example, a DOI search with
            // keywords turned off gives [Keywords, Doi]. PmcId and Arxiv searches add no
            // identifier entry.
            IList<ReferencePropertyId> excludedProperties = new List<ReferencePropertyId>();

            if (!downloadKeywords)
                excludedProperties.Add(ReferencePropertyId.Keywords);

            if (!downloadLocations)
                excludedProperties.Add(ReferencePropertyId.Locations);

            if (!downloadCoverPicture)
                excludedProperties.Add(ReferencePropertyId.CoverUri);

            if (referenceIdentifierType == ReferenceIdentifierType.Doi)
                excludedProperties.Add(ReferencePropertyId.Doi);

            if (referenceIdentifierType == ReferenceIdentifierType.PubMedId)
                excludedProperties.Add(ReferencePropertyId.PubMedId);

            if (referenceIdentifierType == ReferenceIdentifierType.Isbn)
                excludedProperties.Add(ReferencePropertyId.Isbn);

            #endregion

            // Passes true only for Overwrite. FillUp passes false.
            reference.MergeReference(searchReference, (downloadBehaviour == ReferenceIdentifierDownloadBehaviour.Overwrite), excludedProperties.ToArray());

            if (downloadCoverPicture)
            {
                // The cover is looked up by ISBN whatever identifier was searched. Running this
                // after the merge lets an ISBN brought in by the merge be used. A null result
                // means no cover was found and nothing changes.
                var resultCover = new CoverLookup().Run(reference.Isbn);
                if (resultCover != null)
                {
                    try
                    {
                        // An exception while setting the cover goes to telemetry and does not stop
                        // the key generation below.
                        reference.SetCoverFromBitmap(resultCover);
                        resultCover.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                    }
                }
            }
            // Keys are generated only when empty and only when their setting is enabled, so
            // existing keys are never replaced.
            if (string.IsNullOrEmpty(reference.BibTeXKey) && Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
                reference.GenerateBibTeXKey(false);

            if (string.IsNullOrEmpty(reference.CitationKey) && Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled)
                reference.GenerateCitationKey(false);

            // Only a MainForm parent gets its editor heading refreshed. Other ProjectShellForm
            // parents skip this step.
            var main = parent as MainForm;
            main?.RefreshReferenceEditorHeadingLabel();
        }

        #region HasAttachment

        /// <summary>
        /// True when at least one location is an electronic address whose linked resource is a
        /// remote attachment, an attachment file, or an absolute or relative file URI. Any stops at
        /// the first match. An empty Locations collection gives false.
        /// </summary>
        public static bool HasAttachment(this Reference reference)
        {
            return reference.Locations.Where(location => location.LocationType == LocationType.ElectronicAddress && (location.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote ||
                                                                                                                 location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile ||
                                                                                                                 location.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri ||
                                                                                                                 location.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri)).Any();
        }

        #endregion HasAttachment

        #region OrderOnline

        /// <summary>
        /// Opens a bookstore page for the reference's ISBN. An invalid ISBN shows a message and
        /// stops before any search. Like CompleteTitleData, it is async void and cannot be awaited.
        /// </summary>
        public static async void OrderOnline(this Reference reference, ProjectShellForm dialogOwner)
        {
            if (!reference.Isbn.IsValid)
            {
                MessageBox.Show(dialogOwner, Strings.OnlineOrderNotPossibleInvalidIsbn, dialogOwner.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Uri book = null;
            var manager = new BookstoreManager();
            try
            {
                // The ids of the favourite bookstores are passed as configured, together with the
                // ISBN. Cancellation returns quietly. Other exceptions go to telemetry and leave
                // book null, which leads to the no-data message.
                book = await GenericProgressDialog.RunFunc(dialogOwner, manager.FindBook, reference.Project.Engine.Settings.DataExchange.BookstoreFavorites.Select(item => item.Id), reference.Isbn);
            }
            catch (OperationCanceledException) { return; }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }

            if (book == null)
            {
                MessageBox.Show(dialogOwner, Strings.OnlineOrderNoDataAvailable, dialogOwner.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // The URI returned by AddReferrers is turned into an absolute string and handed to
                // Process.Start, which opens it with the system's default handler.
                Process.Start(book.AddReferrers().ToString(UriFormatStyle.AbsoluteUri));
            }
        }

        #endregion OrderOnline

        #endregion Methods
    }
}
