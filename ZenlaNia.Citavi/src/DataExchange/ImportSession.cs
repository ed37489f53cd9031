/*
 * Base for an import run. It owns a scratch Project and lists of categories, keywords, thoughts,
 * periodicals and groups for an import to fill, plus the collection of imported references.
 * Subclasses implement ImportAsync; when a BackgroundWorker is assigned, its DoWork runs
 * ImportAsync synchronously, and the OnProgress overloads report through that worker:
 * OnProgress(int) sets the maximum, and each OnProgress() raises the running count. Abort sets a
 * cancel flag that blocks later status reports other than Cancel, and EndImport sends a final text
 * covering success, a bibliography entry that was not found, or failure. Changes to Name,
 * DisplayQuery, ProgressText and the progress count raise Changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Collections;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.DataExchange
{
    public abstract class ImportSession : IDisposable
    {
        #region Fields

        bool              _cancelRequested;
        /// <summary>
        /// Set by OnProgress(int) and shown as the second number in the cancellation text.
        /// </summary>
        int               _maxProgressCount;
        Project           _project;
        bool              _isDisposed;

        DataExchangeProperty              _dataExchangeProperty;
        /// <summary>
        /// Every reference added here gets an automatic short title if it has none, through
        /// References_CollectionChanged.
        /// </summary>
        NotificationCollection<Reference> _references;
        List<Category>                    _projectCategories;
        List<KnowledgeItem>               _projectThougths;
        List<Keyword>                     _projectKeywords;
        List<Periodical>                  _projectPeriodicals;

        #endregion Fields

        #region Properties

        public event EventHandler Changed;
        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// When run by the worker it is called with no arguments, so the token is default and
        /// progress is null.
        /// </summary>
        public abstract Task<IEnumerable<Reference>> ImportAsync(CancellationToken cancellationToken = default(CancellationToken), IProgress<PercentageAndTextProgressInfo> progress = null);

        #region Protected

        protected bool CancelRequested
        {
            get => _cancelRequested;
            set => _cancelRequested = value;
        }
        public DataExchangeProperty DataExchangeProperty
        {
            get => _dataExchangeProperty;
            internal set => _dataExchangeProperty = value;
        }
        public string DisplayQuery
        {
            get => _displayQuery;
            set
            {
                _displayQuery = value;
                OnChanged();
            }
        }
        /// <summary>
        /// Read by GetEndProgressText to choose the failure text at the end of the import.
        /// </summary>
        public Exception Exception { get; protected set; }
        public bool IsWorking
        {
            get => _isWorking;
            set => _isWorking = value;
        }
        public int Index { get; set; } = 0;
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnChanged();
            }
        }
        public string ProgressText
        {
            get => _progressText;
            set
            {
                _progressText = value;
                OnChanged();
            }
        }

        public int ProgressCount
        {
            get => _progressCount;
            set => _progressCount = value;
        }


        [Bindable(false)]
        internal Project Project
        {
            get => _project;
        }

        [Bindable(false)]
        public List<KnowledgeItem> ProjectThoughts
        {
            get => _projectThougths;
        }

        [Bindable(false)]
        public List<Category> ProjectCategories
        {
            get => _projectCategories;
        }

        [Bindable(false)]
        public List<Keyword> ProjectKeywords
        {
            get => _projectKeywords;
        }

        [Bindable(false)]
        public List<Group> ProjectGroups
        {
            get => _projectGroups;
        }



        [Bindable(false)]
        public NotificationCollection<Reference> References
        {
            get => _references;
        }

        /// <summary>
        /// EndImport sends its end status only when this is true, that is, when a worker exists and
        /// reports progress.
        /// </summary>
        internal bool ReportProgress
        {
            get => Worker != null && Worker.WorkerReportsProgress;
        }

        /// <summary>
        /// Replacing the worker detaches the old one from DoWork, asks it to cancel if it supports
        /// that, and disposes it before the new one is hooked up.
        /// </summary>
        public BackgroundWorker Worker
        {
            get => _worker;
            set
            {
                if (_worker != null)
                {
                    _worker.DoWork -= _worker_DoWork;
                    if (_worker.WorkerSupportsCancellation)
                        _worker.CancelAsync();
                    _worker.Dispose();
                }

                _worker = value;

                if (_worker != null)
                    _worker.DoWork += _worker_DoWork;
            }
        }
        #endregion Protected

        #endregion Properties

        #region Methods

        protected ImportSession()
        {
            _project = new Project();
            _references = new NotificationCollection<Reference>(false, true, true, true);
            _projectCategories = new List<Category>();
            _projectKeywords = new List<Keyword>();
            _projectThougths = new List<KnowledgeItem>();
            _projectPeriodicals = new List<Periodical>();

            // Subscribes the short-title handler; Dispose removes it again with Observe(false).
            Observe(true);
        }

        /// <summary>
        /// The pending status is reported before the flag is set, because OnProgress drops every
        /// status except Cancel once the flag is true, and the reversed order would lose the
        /// pending text.
        /// </summary>
        public void Abort()
        {
            OnProgress(ProgressStatus.CancelPending);
            _cancelRequested = true;
        }

        /// <summary>
        /// Cache of keys per reference; entries are never removed, so the keys first computed for a
        /// reference are returned even if its fields change later.
        /// </summary>
        Dictionary<Reference, IEnumerable<string>> _referenceKeys = new Dictionary<Reference, IEnumerable<string>>();
        /// <summary>
        /// Yields the ISBN digits, the DOI, and a normalized title-year-author key. Example: ISBN
        /// "978-3-16-148410-0" gives "9783161484100". Title "Data Mining", subtitle ": A Primer",
        /// year "2010" and an author text "Smith, J." give "Data Mining: A Primer2010Smith, J.",
        /// which becomes "dataminingaprimer2010smithj" once non-word characters are removed and the
        /// text is lowercased.
        /// </summary>
        protected IEnumerable<string> BuildReferenceKeys(Reference reference)
        {
            if (_referenceKeys.ContainsKey(reference))
            {
                return _referenceKeys[reference];
            }
            var referenceKeys = new List<string>();
            // The finally block caches the list on every exit, including the early return and a
            // thrown exception; it stores the list itself, so a later cache hit skips Distinct.
            try {
                //Wenn vorhanden ISBN hinzufügen
                if (!string.IsNullOrEmpty(reference.Isbn))
                    referenceKeys.Add(System.Text.RegularExpressions.Regex.Replace(reference.Isbn, @"\D", string.Empty));

                //Wenn DOI vorhanden hinzufügen
                if (!string.IsNullOrEmpty(reference.Doi))
                    referenceKeys.Add(reference.Doi);

                //Titel und Untertitel muss zusammengesetzt in Betracht gezogen werden
                var title = reference.Title + reference.Subtitle;
                var year = reference.Year;

                // Conference proceedings take their title from SpecificField7 plus SpecificField1,
                // falling back to Title, and their year from SpecificField4 when Year is empty.
                // Without any title the year is cleared, so the check below returns only the ISBN
                // and DOI keys.
                if (reference.ReferenceType == ReferenceType.ConferenceProceedings)
                {
                    title = reference.SpecificField7 + reference.SpecificField1;
                    if (string.IsNullOrEmpty(title))
                        title = reference.Title;

                    if (string.IsNullOrEmpty(year))
                        year = reference.SpecificField4;

                    if (string.IsNullOrEmpty(title))
                        year = string.Empty;
                }

                // The combined key is left out only when both title and year are empty; if just
                // one is empty, the key is still built from the rest.
                if (string.IsNullOrEmpty(title) && string.IsNullOrEmpty(year))
                        return referenceKeys.Distinct();

                //Der zusätzliche Key wird aus Titel/Untertitel, Jahr und Autor zusammengesetzt
                var key = title + year + reference.AuthorsOrEditorsOrOrganizations;

                //Es werden nur die Buchstaben und Zahlen behalten
                key = System.Text.RegularExpressions.Regex.Replace(key, @"\W", string.Empty).Trim().ToLowerInvariant();

                referenceKeys.Add(key);

                return referenceKeys.Distinct();
            }
            finally
            {
                _referenceKeys.Add(reference, referenceKeys);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// On .NET Framework this attribute lets the catch below also receive corrupted-state
        /// exceptions during teardown.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;
            // The flag is set before any teardown, so a failure partway through is not retried by
            // a second Dispose.
            _isDisposed = true;
            try
            {
                if(disposing)
                {
                    // Same detach, cancel and dispose steps as the Worker setter, then the field
                    // is cleared so later progress calls return early.
                    if (Worker != null)
                    {
                        _worker.DoWork -= _worker_DoWork;
                        if (_worker.WorkerSupportsCancellation)
                            _worker.CancelAsync();

                        _worker.Dispose();
                        _worker = null;
                    }

                    Observe(false);

                    // Dropping all Changed subscribers stops later property changes from reaching
                    // old listeners.
                    Changed = null;
                    Project.Dispose();
                }
            }
            catch (Exception ex)
            {
                ex.Track();
            }


        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        internal void EndImport()
        {
            try
            {
                if (ReportProgress)
                {
                    var args = new ProgressEventArgs(this)
                    {
                        Status = ProgressStatus.End
                    };

                    ProgressText = GetEndProgressText();

                    OnProgress(args);
                }
                IsWorking = false;
            }
            catch (Exception ex) { ex.Track(SeverityLevel.Warning); }
        }

        /// <summary>
        /// Checks run in order: any references mean success, unless a bibliography entry was looked
        /// up and not found; with no references, a credential failure is named before any other
        /// exception, and otherwise the plain failure text is used.
        /// </summary>
        private string GetEndProgressText()
        {
            if (References.Any())
            {
                if (DataExchangeProperty.BibliographyEntry != null
                    && !DataExchangeProperty.BibliographyEntry.Found)
                {
                    return Strings.BibliographyImport_NotFound_Progress;
                }

                return Strings.ImportSourceStatusCaption_ImportSuccess_Smart.FormatSmart(References.Count);
            }

            if (Exception is UnauthorizedAccessException)
                return Strings.OnlineCredentialCheckNotOK;

            if (Exception != null)
                return Strings.ImportSourceStatusCaption_NotSuccess + " " + Exception.Message;

            return Strings.ImportSourceStatusCaption_NotSuccess;
        }

        bool _isWorking = true;
        string _name = string.Empty;
        string _displayQuery = string.Empty;
        /// <summary>
        /// -1 means no Progress status has been reported yet; the first one sets it to 1.
        /// </summary>
        int _progressCount = -1;
        /// <summary>
        /// Last arguments sent; if their Cancel flag is set, the next OnProgress call turns on the
        /// cancel request.
        /// </summary>
        ProgressEventArgs _progressEventArgs = new ProgressEventArgs(ProgressStatus.Initializing);
        List<Group> _projectGroups = new List<Group>();
        List<SeriesTitle> _projectSeriesTitles = new List<SeriesTitle>();

        protected Hashtable _parentReferenceTable = new Hashtable();
        string _progressText;
        BackgroundWorker _worker;
        protected void OnProgress(ProgressStatus progressStatus)
        {
            // After Abort only Cancel still passes; a Cancel reported later shows the count
            // reached against the maximum.
            if (_cancelRequested && progressStatus != ProgressStatus.Cancel)
                return;

            if (Worker == null)
                return;

            // This sets the request but still reports the current status; only later calls are
            // dropped.
            if (_progressEventArgs.Cancel)
                _cancelRequested = true;

            _progressEventArgs = new ProgressEventArgs(this, progressStatus);

            switch (progressStatus)
            {
                case ProgressStatus.Cancel:
                    ProgressText = string.Format(Strings.ImportProgressCancelled,
                        ProgressCount.ToString(), _maxProgressCount.ToString());
                    break;
                case ProgressStatus.CancelPending:
                    switch (DataExchangeProperty.TransformerType)
                    {
                        case TransformerType.FileImport:
                        case TransformerType.ApplicationImport:
                            ProgressText = Strings.Import_File_CancelPending;
                            break;
                        case TransformerType.OnlineImport:
                            ProgressText = Strings.Import_Online_CancelPending;
                            break;
                    }
                    break;
                case ProgressStatus.Progress:
                    // Three Progress calls in a row leave the count at 1, 2, then 3; each call
                    // raises Changed.
                    if (_progressCount == -1)
                        _progressCount = 1;
                    else
                        _progressCount++;
                    OnChanged();
                    break;
                case ProgressStatus.Start:
                    break;
            }

            // Reports are sent only while the worker runs, and any failure while reporting is
            // tracked instead of thrown.
            if (Worker.IsBusy)
            {
                try
                {
                    Worker.ReportProgressSafe(0, _progressEventArgs);
                }
                catch (Exception ex) { ex.Track(); }
            }
        }

        /// <summary>
        /// Sends the given arguments without the cancel and busy checks, which is how EndImport's
        /// End status still goes out after Abort.
        /// </summary>
        protected void OnProgress(ProgressEventArgs e)
        {
            if (Worker == null)
                return;
            
             Worker.ReportProgressSafe(0, e);
               
        }
        protected void OnProgress()
        {
            OnProgress(ProgressStatus.Progress);
        }

        /// <summary>
        /// Stores the maximum and reports a Start status carrying it; after Abort it does nothing.
        /// </summary>
        protected void OnProgress(int maximum)
        {
            if (_cancelRequested)
                return;

            if (Worker == null)
                return;

            if (_progressEventArgs.Cancel)
                _cancelRequested = true;

            _maxProgressCount = maximum;
            _progressEventArgs = new ProgressEventArgs(this, ProgressStatus.Start, new ProgressEventArgsDetails(string.Empty, maximum, false, true));

            Worker.ReportProgressSafe(0, _progressEventArgs);
           
        }

        /// <summary>
        /// Blocks the worker thread until ImportAsync finishes.
        /// </summary>
        void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            AsyncHelper.RunSync(() => ImportAsync());
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// Only additions are handled; an empty short title is filled from BuildAutoShortTitle.
        /// </summary>
        void References_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
        {
            if (e.ChangeType == CollectionChangeType.Add)
            {
                foreach (var record in e.Records)
                {
                    if (string.IsNullOrEmpty(record.Item.ShortTitle))
                        record.Item.ShortTitle = record.Item.BuildAutoShortTitle();
                }
            }
        }

        private void Observe(bool start)
        {
            if (start)
            {
                this._references.CollectionChanged += References_CollectionChanged;
            }
            else
            {
                this._references.CollectionChanged -= References_CollectionChanged;
            }
        }

        #endregion Events
    }
}
