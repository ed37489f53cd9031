/*
 * Represents a task that belongs to a project and may also hang off a reference, keeping every
 * stored value in one TaskItemData instance (_valueData). Public setters clean or convert the
 * incoming value, return early when it matches what is stored, write it, and then route through
 * OnPropertyChanged, which updates modification info, tracks the change and raises notifications
 * unless they are suspended. Names are stored in uniform form (the KnownTaskName enum text) when
 * they match a localized known-task name in any installed UI culture, and are localized again on
 * read. The private DataContract* properties serve serialization and write straight into
 * _valueData with no notifications. The multi-user methods preview or apply incoming database
 * values property by property.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace ZenlaNia.Citavi;

/// <summary>
/// Natural ordering comes from CompareTo(TaskItem), and IResortAfterItemChange lets sorted
/// collections skip re-sorting after entity-link changes.
/// </summary>
[DataContract]
public sealed class TaskItem : CitaviEntity, IProjectEntity<TaskItem>, ICitaviEntity<TaskItem>, ICitaviEntity, IComparable, IComparable<TaskItem>, Collections.IResortAfterItemChange<TaskItem>, IReferenceSubEntity<TaskItem>, IReferenceSubEntity, IDetachable
{
    #region Fields/s

    /// <summary>
    /// Holds every persisted value of the task. ReplaceContentByEditItem swaps in a new instance,
    /// so code holding the old instance does not see later values.
    /// </summary>
    internal TaskItemData _valueData;
    /// <summary>
    /// Parent reference, or null for a task created from a Project alone; only constructors and
    /// deserialization set it.
    /// </summary>
    internal Reference _reference;

    /// <summary>
    /// Lazily parsed cache of _valueData.ReservedData, filled by the ReservedData getter and
    /// excluded from serialization.
    /// </summary>
    [NonSerialized]
    internal XmlDocument _reservedData;

    internal Guid? _dataContractReferenceId;
    #endregion

#pragma warning disable 0067
    [Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
    [field: NonSerialized]
    public event PropertyChangedEventHandler<TaskItem> LegacyPropertyChanged;
#pragma warning restore 0067

    /// <summary>
    /// Tracking runs before the suspension check, so modification info and change tracking are
    /// still recorded while notifications are suspended; only the events are skipped. The legacy
    /// arguments are converted once and then delivered through Environment.SendEvent.
    /// </summary>
    private void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track)
    {
        if (track)
        {
            UpdateModificationInfo(true);
            TrackModification(e);
        }

        if (IsPropertyChangeNotificationSuspended)
        {
            return;
        }

        RaisePropertyChanged(e);

        if (LegacyPropertyChanged is not null)
        {
            var legacyArgs = e.ToLegacy<TaskItem>();

            Environment.SendEvent(_ =>
                LegacyPropertyChanged.Invoke(this, legacyArgs));
        }
    }

    /// <summary>
    /// Overload for plain property setters: there is no collection or property trigger, and
    /// tracking is on.
    /// </summary>
    private void OnPropertyChanged(Metadata.TaskItemPropertyDescriptor property, object oldValue)
    {
        OnPropertyChanged(property, oldValue, null, null, true);
    }

    private void OnPropertyChanged(Metadata.TaskItemPropertyDescriptor property, object oldValue, ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger, bool track)
    {
        // A null descriptor or enum yields an empty property name instead of an exception.
        var propertyName = property?.PropertyEnum?.ToString() ?? string.Empty;

        var changeArgs = new CitaviPropertyChangedEventArgs(propertyName, property, oldValue, collectionChangedTrigger, propertyChangedTrigger);

        OnPropertyChanged(changeArgs, track);
    }

    #region Constructor/s

    /// <summary>
    /// All public constructors funnel into the private one. Those taking only a Project create a
    /// task with no parent reference.
    /// </summary>
    public TaskItem(Project project)
        : this(project, null, string.Empty)
    { }

    public TaskItem(Project project, string name)
        : this(project, null, name)
    { }

    public TaskItem(Reference parentReference)
        : this(parentReference.Project, parentReference, string.Empty)
    { }

    public TaskItem(Reference parentReference, string name)
        : this(parentReference.Project, parentReference, name)
    { }

    /// <summary>
    /// The enum text passed here is already the uniform form that _valueData stores.
    /// </summary>
    public TaskItem(Reference parentReference, KnownTaskName name)
    : this(parentReference.Project, parentReference, name.ToString())
    { }

    /// <summary>
    /// The name is cleaned and converted to uniform form before it is stored. Validate is not
    /// called, so an empty name is accepted here.
    /// </summary>
    private TaskItem(Project project, Reference parentReference, string name) : base(project)
    {
        _valueData = new TaskItemData(this);

        name = Metadata.TaskItemPropertyDescriptor.Name.Clean(name);

        _valueData.Name = GetUniformTaskNameFromNameLocalized(name);
        _reference = parentReference;
    }

    /// <summary>
    /// Loading path: either the given id is kept or a new one is generated, and values stay at
    /// TaskItemData defaults with no reference.
    /// </summary>
    internal TaskItem(Project project, Guid id, bool createNewId) : base(project, id, createNewId)
    {
        _valueData = new TaskItemData(this);
    }

    /// <summary>
    /// Keeps the given id unchanged (createNewId is false).
    /// </summary>
    [JsonConstructor]
    internal TaskItem(Project project, Guid id) : base(project, id, false)
    {
        _valueData = new TaskItemData(this);
    }

    /// <summary>
    /// The chained project clone constructor runs first, and the parent reference is assigned
    /// afterwards because that constructor does not copy one.
    /// </summary>
    internal TaskItem(Reference parentReference, TaskItem template, CitaviEntityCloneOptions options) : this(parentReference.Project, template, options)
    {
        _reference = parentReference;
    }
    /// <summary>
    /// Reuses template.Id unless options.CreateNewId is set. Values are copied through
    /// TaskItemData.Clone bound to the new owner, and creation and modification info is copied only
    /// when it is not meant to be refreshed.
    /// </summary>
    internal TaskItem(Project project, TaskItem template, CitaviEntityCloneOptions options) : base(project, template.Id, options.CreateNewId)
    {
        _valueData = template._valueData.Clone(this);

        // Clone CreationAndModification Info
        if (!options.UpdateCreationAndModificationInfo)
        {
            CloneCreationAndModificationInfo(template);
        }
    }
    #endregion

    #region Properties

    /// <summary>
    /// The address of the PDF that the task is linked to through its PDF annotation, or null for a task without one.
    /// </summary>
    public LinkedResource Address => (Project?.EntityLinks.FirstOrDefault(link => link.Source == this && link.Indication == EntityLink.PdfTaskItemIndication)?.Target as Annotation)?.Location?.Address;

    /// <summary>
    /// When the project was loaded as UTC, the stored value is UTC. The getter converts it to local
    /// time, and the setter converts to UTC before the equality check, so both sides are compared
    /// in the same form. An unset value reads as CreatedOn, yet assigning that same value still
    /// stores it because the stored null differs from it.
    /// </summary>
    public DateTime AssignedOn
    {
        get
        {
            if (_valueData.AssignedOn.HasValue)
            {
                return Project?.DesktopProjectConfiguration?.WasUtcWhenLoaded == true
                    ? _valueData.AssignedOn.Value.ToLocalTime()
                    : _valueData.AssignedOn.Value;
            }

            return CreatedOn;
        }
        set
        {
            if (Project?.DesktopProjectConfiguration?.WasUtcWhenLoaded == true)
            {
                value = value.ToUniversalTime();
            }

            if (_valueData.AssignedOn == value)
            {
                return;
            }

            var valuePrevious = _valueData.AssignedOn;
            _valueData.AssignedOn = value;
            OnPropertyChanged(Metadata.TaskItemPropertyDescriptor.AssignedOn, valuePrevious);
        }
    }

    /// <summary>
    /// An empty stored value reads as CreatedBy. Setting an empty string when null is stored counts
    /// as a change, because the string == operator treats the two as different.
    /// </summary>
    public string AssignedTo
    {
        get
        {
            if (!string.IsNullOrEmpty(_valueData.AssignedTo))
            {
                return _valueData.AssignedTo;
            }

            return CreatedBy;
        }
        set
        {
            if (value == _valueData.AssignedTo)
            {
                return;
            }

            var valuePrevious = _valueData.AssignedTo;
            _valueData.AssignedTo = value;
            OnPropertyChanged(Metadata.TaskItemPropertyDescriptor.AssignedTo, valuePrevious);
        }
    }

    /// <summary>
    /// The setter applies TrimToDay and then converts to UTC if the project was loaded as UTC. If
    /// TrimToDay yields local 00:00, a UTC+2 zone stores 22:00 UTC of the previous day, and the
    /// getter's ToLocalTime turns it back into 00:00.
    /// </summary>
    public DateTime? DueDate
    {
        get
        {
            if (_valueData.DueDate is null)
            {
                return null;
            }

            return Project?.DesktopProjectConfiguration?.WasUtcWhenLoaded == true
                ? _valueData.DueDate.Value.ToLocalTime()
                : _valueData.DueDate;
        }
        set
        {
            if (value.HasValue)
            {
                if (Project?.DesktopProjectConfiguration?.WasUtcWhenLoaded == true)
                {
                    value = value.Value.TrimToDay().ToUniversalTime();
                }
                else
                {
                    value = value.Value.TrimToDay();
                }
            }

            if (value == _valueData.DueDate)
            {
                return;
            }

            var valuePrevious = _valueData.DueDate;
            _valueData.DueDate = value;
            OnPropertyChanged(Metadata.TaskItemPropertyDescriptor.DueDate, valuePrevious);
        }
    }

    public override string FullName
    {
        get
        {
            var assignAsync = GetAssignedAsync();
            Task.WaitAll(assignAsync);

            if (_valueData.DueDate.HasValue)
            {
                return string.Format(Resources.Strings.TaskItemDisplayName, Name, assignAsync.Result.FullName.Replace(' ', '\x00a0').Trim(), DueDate.Value.ToString("d"));
            }

            return Name + " (@" + assignAsync.Result.FullName.Replace(' ', '\x00a0').Trim() + ")";
        }

    }

    public TaskImportance Importance
    {
        get { return _valueData.Importance; }
        set
        {
            if (value == _valueData.Importance)
            {
                return;
            }

            var valuePrevious = _valueData.Importance;
            _valueData.Importance = value;
            OnPropertyChanged(Metadata.TaskItemPropertyDescriptor.Importance, valuePrevious);
        }
    }

    /// <summary>
    /// Validate relies on this to skip its checks for tasks that exist only in memory.
    /// </summary>
    public override bool IsBound => Project.AllTaskItems.Contains(this);

    /// <summary>
    /// The setter compares twice. The first check, after cleaning, catches a value that already
    /// equals the stored form and avoids validation for it. The second check, after conversion to
    /// uniform form, means that entering the localized text of the known name already stored raises
    /// no change.
    /// </summary>
    public string Name    // name is localized (from logical, uniform names stored in the database)
    {
        get { return GetNameLocalizedFromUniformTaskName(_valueData.Name); }
        set
        {
            value = Metadata.TaskItemPropertyDescriptor.Name.Clean(value);

            if (string.CompareOrdinal(value, _valueData.Name) == 0)
            {
                return;
            }

            Validate(value);

            value = GetUniformTaskNameFromNameLocalized(value);

            if (string.CompareOrdinal(value, _valueData.Name) == 0)
            {
                return;
            }

            var valuePrevious = _valueData.Name;
            _valueData.Name = value;
            OnPropertyChanged(Metadata.TaskItemPropertyDescriptor.Name, valuePrevious);
        }
    }

    public string Notes
    {
        get { return _valueData.Notes; }
        set
        {
            // Cleaning happens before the ordinal comparison, so a value that differs only in what
            // Clean removes is not a change.
            value = Metadata.TaskItemPropertyDescriptor.Notes.Clean(value);

            if (string.CompareOrdinal(value, _valueData.Notes) == 0)
            {
                return;
            }

            var valuePrevious = _valueData.Notes;
            _valueData.Notes = value;
            OnPropertyChanged(Metadata.TaskItemPropertyDescriptor.Notes, valuePrevious);
        }
    }

    public Reference Reference
    {
        get { return _reference; }
    }

    /// <summary>
    /// Returns null when the stored string is null or empty. A parse failure is reported to
    /// Telemetry with ExceptionFlow.Eat and also returns null, so callers must handle null.
    /// </summary>
    internal XmlDocument ReservedData
    {
        get
        {
            if (_reservedData is not null)
            {
                return _reservedData;
            }

            var reservedDataString = _valueData.ReservedData;

            if (string.IsNullOrEmpty(reservedDataString))
            {
                return null;
            }

            try
            {
                _reservedData = new XmlDocument();
                _reservedData.LoadFromString(reservedDataString);
                return _reservedData;
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Eat);
                return null;
            }
        }
    }

    public TaskState State
    {
        get
        {
            return _valueData.State;
        }
        set
        {
            if (value == _valueData.State)
            {
                return;
            }

            var valuePrevious = _valueData.State;
            _valueData.State = value;
            OnPropertyChanged(Metadata.TaskItemPropertyDescriptor.State, valuePrevious);
        }
    }

    #endregion

    #region Methods

    #region ICitaviEntity

    /// <summary>
    /// Forwards handlers to the _entityPropertyChanged field rather than to an event of this class.
    /// </summary>
    event EventHandler ICitaviEntity.PropertyChanged
    {
        add { _entityPropertyChanged += value; }
        remove { _entityPropertyChanged -= value; }
    }

    /// <summary>
    /// Raised with tracking off, so link changes leave modification info untouched. SuppressResort
    /// returns true for this property, so sorted collections are not reordered.
    /// </summary>
    void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
    {
        OnPropertyChanged(Metadata.TaskItemPropertyDescriptor.EntityLinks, null, trigger, null, false);
    }

    /// <summary>
    /// Anything that is not a TaskItem, including null, is compared through GetEntityCompareValue
    /// instead of the task ordering.
    /// </summary>
    int IComparable.CompareTo(object obj)
    {
        if (obj is TaskItem item)
        {
            return CompareTo(item);
        }

        var entity = obj as ICitaviEntity;
        return GetEntityCompareValue(this).CompareTo(GetEntityCompareValue(entity));
    }

    /// <summary>
    /// A task counts as detached only when its reference is detached. With no reference the cast
    /// yields null and the result is false.
    /// </summary>
    bool IDetachable.IsDetached()
    {
        return ((IDetachable)Reference)?.IsDetached() ?? false;
    }

    #endregion

    /// <summary>
    /// Sorts task items in their natural order (see <see cref="CompareTo(TaskItem)"/>).
    /// </summary>
    public static IComparer<TaskItem> TaskSorter { get; } = Comparer<TaskItem>.Default;

    /// <summary>
    /// A null argument sorts before this item. Keys are tried in turn: due date, importance, name,
    /// then creation date, each through its property descriptor's Compare, and the first non-zero
    /// result wins.
    /// </summary>
    public int CompareTo(TaskItem value)
    {
        if (value is null)
        {
            return 1;
        }

        var result = Metadata.TaskItemPropertyDescriptor.DueDate.Compare(this, value);

        if (result != 0)
        {
            return result;
        }

        result = Metadata.TaskItemPropertyDescriptor.Importance.Compare(this, value);

        if (result != 0)
        {
            return result;
        }

        result = Metadata.TaskItemPropertyDescriptor.Name.Compare(this, value);

        if (result != 0)
        {
            return result;
        }

        return Metadata.TaskItemPropertyDescriptor.CreatedOn.Compare(this, value);
    }

    /// <summary>
    /// Matching is exact and case-sensitive, since the switch compares whole strings. Some results
    /// are resource texts from Resources.Enums and others are enum text, and two ids both give
    /// Photocopy. An empty or unlisted id gives the resource text for Other.
    /// </summary>
    internal static string ConvertLegacyTaskTypeId(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return Resources.Enums.KnownTaskName_Other;
        }

        switch (id)
        {
            case "C01FA475-3EF6-4a18-BF13-A12BFA612620": return Resources.Enums.KnownTaskName_WriteOrEditAbstract;
            case "191DFF57-D510-46eb-95FD-EA8316C43068": return KnownTaskName.VerifyBibliographicInformation.ToString();
            case "BA366B75-B540-46b3-AFFC-5B5FD8A07107": return KnownTaskName.Borrow.ToString();
            case "307168A9-9E1D-4a1b-9504-B4D0CB4AE26B": return KnownTaskName.Photocopy.ToString();
            case "A479F903-6CF2-4d01-8330-D18F6E9E2484": return Resources.Enums.KnownTaskName_Recall;
            case "F5F86C47-EB40-470a-8F7A-9D9851DF0CFA": return KnownTaskName.Read.ToString();
            case "8AC77CFB-11C7-4d1d-83CA-602784C2DB47": return KnownTaskName.ExamineAndAssess.ToString();
            case "23590745-208D-4713-BA5E-41FDB7FCAA01": return Resources.Enums.KnownTaskName_EnterLocations;
            case "9F87FEBB-281D-46ac-B508-34118FE493DF": return KnownTaskName.ExcerptQuotations.ToString();
            case "959EB82B-D697-44a9-B28B-F2270121AFFE": return KnownTaskName.Photocopy.ToString();
            case "F5F86C47-EB40-470a-8F7A-9D9851DF0CFB": return KnownTaskName.BuyOrOrder.ToString();
            case "C77A817D-5632-4f1e-8497-2F86D93CD099": return KnownTaskName.Return.ToString();
            case "3E7297BA-7D68-4581-B2F2-D41497799C19": return KnownTaskName.GoThroughBibliography.ToString();
            default: return Resources.Enums.KnownTaskName_Other;
        }
    }

    /// <summary>
    /// AssignedTo falls back to CreatedBy, so an unassigned task looks up its creator's contact.
    /// </summary>
    public ContactInfo GetAssigned()
    {
        return Project.Contacts.Get(AssignedTo);
    }

    /// <summary>
    /// Wraps the same synchronous lookup in an already completed task.
    /// </summary>
    public async Task<ContactInfo> GetAssignedAsync()
    {
        return await Task.FromResult(Project.Contacts.Get(AssignedTo));
    }

    /// <summary>
    /// Combines the contact's full name with AssignedOn, which is already converted to local time
    /// for UTC-loaded projects.
    /// </summary>
    public string GetAssignedText()
    {
        return Project.Engine.Settings.General.GetCreationOrModificationText(GetAssigned().FullName, AssignedOn);
    }

    public async Task<string> GetAssignedTextAsync()
    {
        var generalSettings = Project.Engine.Settings.General;
        var assigned = await GetAssignedAsync();
        return generalSettings.GetCreationOrModificationText(assigned.FullName, AssignedOn);
    }

    /// <summary>
    /// Builds the same text as FullName but awaits the lookup instead of blocking, so the two
    /// formats must change together.
    /// </summary>
    public async Task<string> GetFullNameAsync()
    {
        if (_valueData.DueDate.HasValue)
        {
            return string.Format(Resources.Strings.TaskItemDisplayName, Name, (await GetAssignedAsync()).FullName.Replace(' ', '\x00a0').Trim(), DueDate.Value.ToString("d"));
        }

        return Name + " (@" + (await GetAssignedAsync()).FullName.Replace(' ', '\x00a0').Trim() + ")";
    }

    /// <summary>
    /// Returns the stored name: "Read" stays "Read" under any UI culture, and a custom name comes
    /// back as it was entered.
    /// </summary>
    public string GetUniformName()
    {
        return _valueData.Name;
    }

    /// <summary>
    /// The current UI culture is searched first, then every other installed culture, so the current
    /// culture wins when two cultures share a text. Matching ignores case and returns the enum
    /// text. For example, the localized text of Read in another installed culture still stores
    /// "Read". Null, empty and unmatched names are returned unchanged.
    /// </summary>
    public static string GetUniformTaskNameFromNameLocalized(string nameLocalized)
    {
        if (string.IsNullOrEmpty(nameLocalized))
        {
            return nameLocalized;
        }

        var currentCulture = Thread.CurrentThread.CurrentUICulture;

        // Try current culture first
        foreach (KnownTaskName knownTaskName in Enum.GetValues(typeof(KnownTaskName)))
        {
            var name = ResourceHelper.GetEnumName(knownTaskName, currentCulture);

            if (!string.IsNullOrEmpty(name) && nameLocalized.Equals(name, StringComparison.OrdinalIgnoreCase))
            {
                return knownTaskName.ToString();
            }
        }

        foreach (var culture in CitaviEngine.InstalledUICultures)
        {
            if (culture == currentCulture)
            {
                continue;
            }

            foreach (KnownTaskName knownTaskName in Enum.GetValues(typeof(KnownTaskName)))
            {
                var name = ResourceHelper.GetEnumName(knownTaskName, culture);

                if (!string.IsNullOrEmpty(name) && nameLocalized.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return knownTaskName.ToString();
                }
            }
        }

        return nameLocalized; // if we did not find a uniform name, this is a custom task name and we keep it as is
    }

    /// <summary>
    /// Enum.TryParse is case-sensitive by default here, so only exact enum text is localized. The
    /// resource key is "KnownTaskName_" plus the value, and a missing resource falls back to the
    /// stored text.
    /// </summary>
    public static string GetNameLocalizedFromUniformTaskName(string knownTaskName)
    {
        // If we did not get a uniform name, this this is a custom task name, and we do not localize it
        if (!Enum.TryParse<KnownTaskName>(knownTaskName, out var result))
        {
            return knownTaskName;
        }

        var propertyId = string.Format("KnownTaskName_{0}", result);
        return Resources.Enums.ResourceManager.GetString(propertyId) ?? knownTaskName;
    }

    /// <summary>
    /// Looks up the descriptor for the id and lets it read the value, so callers can work with
    /// properties chosen at run time.
    /// </summary>
    public object GetValue(Metadata.TaskItemPropertyId propertyId)
    {
        return Metadata.TaskItemPropertyDescriptor.GetPropertyDescriptor(propertyId).GetValue(this);
    }

    /// <summary>
    /// A task counts as due when it is not Done and its local due date falls from today through the
    /// seventh day after. A date seven days ahead is due, but eight days ahead is not. A null due
    /// date makes both lifted comparisons false.
    /// </summary>
    public bool IsDue()
    {
        if (_valueData.State == TaskState.Done)
        {
            return false;
        }

        return DueDate >= DateTime.Today && DueDate < DateTime.Today.AddDays(8);
    }

    /// <summary>
    /// The stored name must equal an enum text exactly, matching case, so custom names return
    /// false.
    /// </summary>
    public bool IsKnownTask()
    {
        foreach (var knownTaskName in Enum.GetValues(typeof(KnownTaskName)))
        {
            if (knownTaskName.ToString().Equals(_valueData.Name, StringComparison.Ordinal))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Done tasks and tasks without a due date are never overdue. Any due date before today's
    /// midnight counts.
    /// </summary>
    public bool IsOverdue()
    {
        if (_valueData.State == TaskState.Done)
        {
            return false;
        }

        return DueDate < DateTime.Today;
    }

    /// <summary>
    /// Drops the base class handlers and the legacy event's handlers, so no subscriber keeps
    /// receiving events after release.
    /// </summary>
    internal override void ReleaseEvents()
    {
        ReleaseBaseEvents();
        LegacyPropertyChanged = null;
    }

    /// <summary>
    /// Validation runs first and may throw ConstraintException for a bound task, so a failed edit
    /// leaves this item untouched. The differences are computed before _valueData is replaced. Then
    /// one notification is raised per changed descriptor, with null as the old value. The reference
    /// is not taken from editItem.
    /// </summary>
    public void ReplaceContentByEditItem(TaskItem editItem, out bool change)
    {
        change = false;

        Validate(editItem._valueData.Name);

        var changes = _valueData.GetChanges(editItem._valueData).ToList();
        change = changes.Any();

        if (change)
        {
            _valueData = editItem._valueData.Clone(this);

            foreach (var descriptor in changes)
            {
                OnPropertyChanged(descriptor, null);
            }
        }
    }

    /// <summary>
    /// Writes through the descriptor found by id, the counterpart of GetValue.
    /// </summary>
    public void SetValue(Metadata.TaskItemPropertyId propertyId, object value)
    {
        Metadata.TaskItemPropertyDescriptor.GetPropertyDescriptor(propertyId).SetValue(this, value);
    }

    /// <summary>
    /// Id entries are skipped. A property without a table field goes through its descriptor.
    /// Otherwise the old value is read before SetValueFromDb writes the database value, and then a
    /// tracked notification is raised with that old value.
    /// </summary>
    internal void UpdateMultiUserChanges(IEnumerable<Persistence.PropertyValuePair<TaskItem>> propertyValues)
    {
        foreach (var item in propertyValues)
        {
            var property = (Metadata.TaskItemPropertyDescriptor)item.Property;

            // NOTE: This should never happen
            if (property == Metadata.TaskItemPropertyDescriptor.Id)
            {
                continue;
            }

            var tableFieldDescriptor = property.CorrespondingTableFieldDescriptor;

            if (tableFieldDescriptor is null)
            {
                property.SetValue(this, item.Value);
            }
            else
            {
                var valuePrevious = GetValue(property.PropertyId);
                tableFieldDescriptor.SetValueFromDb(this, item.Value);
                OnPropertyChanged(property, valuePrevious);
            }
        }
    }

    /// <summary>
    /// In-memory tasks skip validation entirely. Bound tasks reject null or empty names.
    /// </summary>
    private void Validate(string name)
    {
        if (!IsBound)
        {
            // The entity is still working in memory in the client
            return;
        }

        if (!ValidateFieldValues(name))
        {
            throw new ConstraintException("Task name must not be empty.");
        }
    }

    private bool ValidateFieldValues(string name)
    {
        return !string.IsNullOrEmpty(name);
    }

    /// <summary>
    /// This is a lazy iterator, so nothing runs until it is enumerated. It follows the same
    /// branching as UpdateMultiUserChanges, so the preview matches the path that would apply each
    /// value.
    /// </summary>
    internal IEnumerable<(Persistence.PropertyValuePair<TaskItem> propertyValuePair, bool willUpdate)> WillUpdateMultiUserChanges(IEnumerable<Persistence.PropertyValuePair<TaskItem>> propertyValues)
    {
        foreach (var item in propertyValues)
        {
            var property = (Metadata.TaskItemPropertyDescriptor)item.Property;

            // NOTE: This should never happen
            if (property == Metadata.TaskItemPropertyDescriptor.Id)
            {
                continue;
            }

            var tableFieldDescriptor = (Metadata.TaskItemTableFieldDescriptor)property.CorrespondingTableFieldDescriptor;

            if (tableFieldDescriptor is null)
            {
                yield return (item, property.WillUpdate(this, item.Value));
            }
            else
            {
                yield return (item, tableFieldDescriptor.WillUpdate(this, item.Value));
            }
        }
    }

    #endregion

    #region Serialization

    #region Project
    /// <summary>
    /// Serialization members read and write _valueData directly, with no UTC conversion, no
    /// equality check and no notifications.
    /// </summary>
    [CitaviDataMember, BreezeDataMember(Name = "AssignedOn")]
    private DateTime? DataContractAssignedOn
    {
        get { return _valueData.AssignedOn; }
        set { _valueData.AssignedOn = value; }
    }

    [CitaviDataMember, BreezeDataMember(Name = "AssignedTo")]
    private string DataContractAssignedTo
    {
        get
        {
            return _valueData.AssignedTo;
        }
        set
        {
            _valueData.AssignedTo = value;
        }
    }

    [CitaviDataMember]
    private DateTime? DataContractDueDate
    {
        get { return _valueData.DueDate; }
        set { _valueData.DueDate = value; }
    }

    [CitaviDataMember]
    private TaskImportance DataContractImportance
    {
        get
        {
            return _valueData.Importance;
        }
        set
        {
            _valueData.Importance = value;
        }
    }

    /// <summary>
    /// String form of Importance for Breeze. A null or empty string leaves importance unchanged,
    /// and unparseable text throws ArgumentException.
    /// </summary>
    [BreezeDataMember(Name = "Importance")]
    private string DataContractImportance2
    {
        get { return _valueData.Importance.ToString(); }
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            if (!Enum.TryParse(value, out TaskImportance importance))
            {
                throw new ArgumentException(StringUtility.FormatString("Illegal value for TaskItem.Importance: {0}", value));
            }

            _valueData.Importance = importance;
        }
    }

    /// <summary>
    /// Carries the uniform name. The setter cleans the value but does not convert a localized name.
    /// </summary>
    [CitaviDataMember]
    private string DataContractName
    {
        get { return _valueData.Name; }
        set { _valueData.Name = Metadata.TaskItemPropertyDescriptor.Name.Clean(value); }
    }

    [CitaviDataMember]
    private string DataContractNotes
    {
        get { return _valueData.Notes; }
        set { _valueData.Notes = Metadata.TaskItemPropertyDescriptor.Notes.Clean(value); }
    }

    /// <summary>
    /// Object form of the reference, used by every serializer except Breeze.
    /// </summary>
    [CitaviDataMember(Breeze = false)]
    private Reference DataContractReference
    {
        get { return _reference; }
        set { _reference = value; }
    }

    /// <summary>
    /// Id form of the reference. A null value leaves the current reference in place. An id missing
    /// from Project.References throws ProjectDatabaseInconsistencyException, so references must be
    /// loaded before tasks are.
    /// </summary>
    [DesktopCloudDataMember(Name = "Reference"), BreezeDataMember(Name = "ReferenceId")]
    private Guid? DataContractReference2
    {
        get
        {
            _ = Project.ProjectType;

            return _reference is not null ? _reference.Id : null;
        }
        set
        {
            _ = Project.ProjectType;

            if (value.HasValue)
            {
                var reference = Project.References.FindId(value.Value);

                if (reference is null)
                {
                    throw new ProjectDatabaseInconsistencyException(string.Format("Inconsistency found when deserializing a task item. Reference with ID {0} was not found in project.", value.Value));
                }

                _reference = reference;
            }
        }
    }

    /// <summary>
    /// True only when the stored due date is exactly DateTime.MinValue, and false when it is null.
    /// Incoming values are ignored.
    /// </summary>
    [BreezeDataMember]
    private bool? DataContractResetDueDate
    {
        get { return _valueData.DueDate == null ? false : _valueData.DueDate == DateTime.MinValue; }
        set { }
    }

    [CitaviDataMember]
    private TaskState DataContractState
    {
        get
        {
            return _valueData.State;
        }
        set
        {
            _valueData.State = value;
        }
    }

    /// <summary>
    /// String form of State for Breeze. A null or empty string leaves the state unchanged, and
    /// unparseable text throws ArgumentException.
    /// </summary>
    [BreezeDataMember(Name = "State")]
    private string DataContractState2
    {
        get { return _valueData.State.ToString(); }
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            if (!Enum.TryParse(value, out TaskState state))
            {
                throw new ArgumentException(StringUtility.FormatString("Illegal value for TaskItem.State: {0}", value));
            }

            _valueData.State = state;
        }
    }

    #endregion

    CitaviEntityCollection<TaskItem> IProjectEntity<TaskItem>.ProjectCollection => Project.Tasks;

    /// <summary>
    /// Always 0, so every task reports the same position within its reference.
    /// </summary>
    int IReferenceSubEntity.Index => 0;

    CitaviEntityCollection<TaskItem> IReferenceSubEntity<TaskItem>.ReferenceSubCollection => Reference.Tasks;

    /// <summary>
    /// Only an EntityLinks change suppresses re-sorting. Any other descriptor, or a property that
    /// is not a task descriptor, lets the collection re-sort.
    /// </summary>
    bool Collections.IResortAfterItemChange<TaskItem>.SuppressResort(Collections.PropertyChangedEventArgs<TaskItem> e)
    {
        var property = e.Property as Metadata.TaskItemPropertyDescriptor;

        if (property is null)
        {
            return false;
        }

        if (property.PropertyId == Metadata.TaskItemPropertyId.EntityLinks)
        {
            return true;
        }

        return false;
    }

    #endregion
}
