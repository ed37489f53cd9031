/*
 * Holds the entries of one Word placeholder and re-sorts them by the publication's citation style
 * after inserts, removals, clears and replacements. Change notifications can be held back: while
 * suspended, OnCollectionChanged queues each event, and ResumeEvents either replays the queue in
 * order or drops it. The structural overrides suspend, call the base change, re-sort, then resume
 * in a finally block, so queued events are raised even when sorting throws. AddRange and Insert
 * create entries from references and add them through the base insert path.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Citations
{
  [DataContract]
  public class WordPlaceholderEntryCollection : ObservableCollection<WordPlaceholderEntry>
  {
    #region Properties

    /// <summary>
    /// Events raised while suspended, kept in arrival order until ResumeEvents replays or discards
    /// them.
    /// </summary>
    private Queue<NotifyCollectionChangedEventArgs> _notificationQueue = new Queue<NotifyCollectionChangedEventArgs>();
    private bool IsNotificationSuspended { get; set; }
    /// <summary>
    /// Set by the internal constructor; the JSON constructor leaves it null.
    /// </summary>
    public WordPlaceholder Placeholder { get; internal set; }

    #endregion

    #region Constructors

    [JsonConstructor]
    private WordPlaceholderEntryCollection() { }

    internal WordPlaceholderEntryCollection(WordPlaceholder placeholder)
    {
      Placeholder = placeholder;
    }

    #endregion

    #region Methods
    
    /// <summary>
    /// Returns the created entries. A null or empty reference list still adds one entry without a
    /// reference and returns only that entry.
    /// </summary>
    public List<WordPlaceholderEntry> AddRange(IList<Reference> references, PlaceholderParameters placeholderParameters = null, bool suspendEvents = true)
    {
      try
      {
        if (suspendEvents)
          SuspendEvents();

        if (references == null || !references.Any())
          return new List<WordPlaceholderEntry>(1) { Insert(Count, null) };

        var list = new List<WordPlaceholderEntry>(references.Count);

        foreach (var reference in references)
        {
          var placeholderEntry = Insert(Count, reference);
          placeholderEntry.ApplyPlaceholderParameters(placeholderParameters);
          list.Add(placeholderEntry);
        }
        
        // Every entry of the placeholder takes the first entry's NoPar value, so the whole
        // placeholder shares one setting.
        foreach (var entry in Placeholder.Entries)
          entry.NoPar = Placeholder.Entries[0].NoPar;

        if (Placeholder.WordField != null)
          Placeholder.SortEntries(Placeholder.Publication.CitationStyle);
        
        return list;
      }
      finally
      {
        if (suspendEvents)
          ResumeEvents(raisePendingEvents: true);
      }
    }

    protected override void ClearItems()
    {
      try
      {
        SuspendEvents();
        
        base.ClearItems();
        Placeholder.SortEntries(Placeholder.Publication.CitationStyle);
      }
      finally
      {
        ResumeEvents(raisePendingEvents: true);
      }
    }

    protected override void InsertItem(int index, WordPlaceholderEntry item)
    {
      try
      {
        SuspendEvents();

        base.InsertItem(index, item);

        // Sorting is skipped without a placeholder or Word field, for example when the JSON
        // constructor has left Placeholder null.
        if (Placeholder != null && Placeholder.WordField != null)
          Placeholder.SortEntries(Placeholder.Publication.CitationStyle);
      }
      finally
      {
        ResumeEvents(raisePendingEvents: true);
      }
    }

    public WordPlaceholderEntry Insert(int index, Reference reference = null)
    {
      // The entry stores the reference returned by AddReference, which need not be the one passed
      // in.
      if (reference != null)
        reference = Placeholder.WordPublication.AddReference(reference);

      var placeholderEntry = new WordPlaceholderEntry(Placeholder);
      placeholderEntry.Reference = reference;
      base.Insert(index, placeholderEntry);
      
      return placeholderEntry;
    }

    public void Move(int oldIndex, int newIndex)
    {
      base.Move(oldIndex, newIndex);
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
      if (IsNotificationSuspended)
      {
        _notificationQueue.Enqueue(e);
        return;
      }
      base.OnCollectionChanged(e);
    }

    public void ResumeEvents(bool raisePendingEvents = true)
    {
      IsNotificationSuspended = false;

      // Events are raised oldest first. Because the flag is already cleared, OnCollectionChanged
      // passes each event straight to the base class.
      if (raisePendingEvents)
        while (_notificationQueue.Count > 0)
          OnCollectionChanged(_notificationQueue.Dequeue());

      // When raisePendingEvents is false, the queued events are discarded here instead.
      _notificationQueue.Clear();
    }

    protected override void RemoveItem(int index)
    {
      try
      {
        SuspendEvents();

        base.RemoveItem(index);
        Placeholder.SortEntries(Placeholder.Publication.CitationStyle);
      }
      finally
      {
        ResumeEvents(raisePendingEvents: true);
      }
    }
    
    protected override void SetItem(int index, WordPlaceholderEntry item)
    {
      base.SetItem(index, item);
      Placeholder.SortEntries(Placeholder.Publication.CitationStyle);
    }

    internal void Sort(CitationStyle citationStyle)
    {
      
    }

    public void SuspendEvents()
    {
      IsNotificationSuspended = true;
    }

    #endregion
  }
}
