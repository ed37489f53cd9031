/*
 * Builds a Word document that lists task items in a three-column table whose columns are 2.6 cm,
 * 13 cm and 2.6 cm wide. Two header rows, showing the header text, the sort fields and today's
 * date, are marked as heading rows. Each task item then gets a separator row, a name row and
 * optional detail rows, each enabled by one of the Include flags. Field labels are black when
 * their field is in SortedBy and gray otherwise. Collection is written in its own enumeration
 * order; SortedBy only affects the printed sort text and the label colors, not the row order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Tables;
using Newtonsoft.Json;
using ZenlaNia.Resources;
using ControlTexts = ZenlaNia.Resources.ControlTexts;

namespace ZenlaNia.Citavi.Composition;

/// <summary>
/// A generic bibliography composer for <b>ZenlaNia.Citavi.Composition.TaskItem</b> collections.
/// </summary>
[System.Runtime.Serialization.DataContract]
public sealed class TaskItemCollectionComposer : CitaviEntityCollectionComposer, IComposer<TaskItem>, IComposer
{
	#region Constructors

	/// <summary>
	/// Parameterless constructor for JSON deserialization. It leaves Collection null, so
	/// ComposeDocument returns an empty styled document until Collection is set.
	/// </summary>
	[JsonConstructor]
	internal TaskItemCollectionComposer()
	{
	}

	/// <param name="engine"></param>
	public TaskItemCollectionComposer(CitaviEngine engine) : base(engine)
	{
	}

	/// <param name="engine"></param>
	/// <param name="collection"></param>
	public TaskItemCollectionComposer(CitaviEngine engine, IEnumerable<TaskItem> collection) : this(engine)
    {
        // Collection is stored as given, null included. ComposeDocument enumerates it only when
        // composing, not here.
        Collection = collection;
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Gets or sets the <see cref="ZenlaNia.Citavi.Composition.TaskItem"/> collection.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public IEnumerable<TaskItem> Collection { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether or not to include the TaskItem "AssignedTo"
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public bool IncludeAssignedTo { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether or not to include the TaskItem "AssignedOn"
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public bool IncludeAssignedOn { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether or not to include the TaskItem "Created" User
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public bool IncludeCreatedBy { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether or not to include the TaskItem "CreatedOn"
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public bool IncludeCreatedOn { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether or not to include the TaskItem "DueDate"
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public bool IncludeDueDate { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether or not to include the TaskItem "LocationLocations"
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public bool IncludeLibraryLocations { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether or not to include the TaskItem "ModifiedBy" User
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public bool IncludeModifiedBy { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether or not to include the TaskItem "ModifiedOn" User
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public bool IncludeModifiedOn { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether or not to include the TaskItem "Notes"
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public bool IncludeNotes { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether or not to include the TaskItem "Reference"
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public bool IncludeReference { get; set; }

    /// <summary>
    /// Gets or sets the Sort field.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public List<TaskItemCollectionComposerSortableField> SortedBy
    {
	    // Returns the stored list itself, which may be null. ComposeDocument treats null and an
	    // empty list alike: no sort text is written and every label is gray.
	    get => _sortedBy;
	    set
	    {
		    // A null value clears the sort selection instead of being passed to Distinct, which
		    // would throw on null.
		    if(value is null)
		    {
			    _sortedBy = null;
			    return;
		    }

		    // Distinct keeps the first occurrence of each field in its original order, so
		    // [DueDate, Name, DueDate] is stored as [DueDate, Name]. ToList builds a new list, so
		    // later changes to the caller's list do not reach this composer.
		    _sortedBy = value.Distinct().ToList();
	    }
    }
    /// <summary>
    /// Backing field for SortedBy. ComposeDocument reads this field directly rather than the
    /// property.
    /// </summary>
    private List<TaskItemCollectionComposerSortableField> _sortedBy;

    #endregion Properties

    #region Methods

    /// <summary>
    /// Composes the document.
    /// </summary>
    /// <returns>Aspose.Words.Document</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override Document ComposeDocument()
    {
	    var document = RtfUtility.CreateOutputDocument(false);
	    // Changing the Normal style gives every paragraph in the table, which uses Normal, 10 pt
	    // text and no space after.
	    var parentStyle = document.Styles[Aspose.Words.StyleIdentifier.Normal];
        parentStyle.Font.Size = 10;
        parentStyle.ParagraphFormat.SpaceAfter = 0;

        // Cell widths are set in points. 2.6 cm is about 73.7 pt and 13 cm is about 368.5 pt, so
        // each row spans 18.2 cm.
        var width1 = ZenlaNia.MeasurementUnit.Centimeters.ConvertValue(2.6f, ZenlaNia.MeasurementUnitType.Points);
        var width2 = ZenlaNia.MeasurementUnit.Centimeters.ConvertValue(13f, ZenlaNia.MeasurementUnitType.Points);

        var documentBuilder = new DocumentBuilder(document);

	    // With a null Collection the styled document is returned without a table. An empty
	    // collection still produces the two header rows.
	    if(Collection is null)
		    return document; //no entry was found.

	    // The table must be started before the first InsertCell so that the cells belong to this
	    // table.
	    var table = documentBuilder.StartTable();

	    //HEADER
	    var cell = documentBuilder.InsertCell();
        // First header row: a shaded label cell, the header text, and the task-list caption in the
        // right-hand cell.
        documentBuilder.Write(ZenlaNia.Resources.Strings.CitaviProject + ":");
        cell.CellFormat.Width = width1;
        cell.CellFormat.Shading.BackgroundPatternColor = ZenlaNia.Drawing.KnownColors.LightGray;

        cell = documentBuilder.InsertCell();

        // Bold is switched on only for HeaderText and switched off again before the next cell. A
        // null HeaderText is written as an empty string.
        documentBuilder.Bold = true;
        documentBuilder.Write(HeaderText ?? string.Empty);
        documentBuilder.Bold = false;

        cell.CellFormat.Width = width2;
        cell = documentBuilder.InsertCell();
        documentBuilder.Write(ZenlaNia.Resources.Strings.TaskItemCollectionComposer_TaskList);
        cell.CellFormat.Width = width1;

        // Ends the first header row. The second header row holds the sort label, the sort fields
        // and the date.
        documentBuilder.EndRow();

        documentBuilder.InsertCell();
        cell.CellFormat.Width = width1;
        // The label in the first cell of the second header row is followed by a colon, like every
        // field label in the body.
        documentBuilder.Write(ZenlaNia.Resources.Strings.TaskItemCollectionComposer_SortedBy + ":");
        cell = documentBuilder.InsertCell();
        cell.CellFormat.Width = width2;
        // The sort cell stays empty when no sort fields are set.
        if(_sortedBy is not null && _sortedBy.Any())
        {
	        // Maps each sort field to its localized label, keeping SortedBy order. ShortTitle is
	        // shown with the reference label. A field with no case in the switch adds no text.
	        var sortStrings = new List<string>(_sortedBy.Count);
	        foreach(var item in _sortedBy)
	        {
		        switch(item)
		        {
			        case TaskItemCollectionComposerSortableField.AssignedTo:
				        sortStrings.Add(Entities.TaskItem_AssignedTo);
				        break;
			        case TaskItemCollectionComposerSortableField.AssignedOn:
				        sortStrings.Add(Entities.TaskItem_AssignedOn);
				        break;
			        case TaskItemCollectionComposerSortableField.CreatedBy:
				        sortStrings.Add(Entities.CommonProperty_CreatedBy);
				        break;
			        case TaskItemCollectionComposerSortableField.CreatedOn:
				        sortStrings.Add(Entities.CommonProperty_CreatedOn);
				        break;
			        case TaskItemCollectionComposerSortableField.DueDate:
				        sortStrings.Add(Entities.TaskItem_DueDate);
				        break;
			        case TaskItemCollectionComposerSortableField.ModifiedBy:
				        sortStrings.Add(Entities.CommonProperty_ModifiedBy);
				        break;
			        case TaskItemCollectionComposerSortableField.ModifiedOn:
				        sortStrings.Add(Entities.CommonProperty_ModifiedOn);
				        break;
			        case TaskItemCollectionComposerSortableField.HasPdfTaskItemLink:
				        sortStrings.Add(Entities.TaskItem_HasPdfTaskItemLink);
				        break;
			        case TaskItemCollectionComposerSortableField.LibraryLocations:
				        sortStrings.Add(ControlTexts.MainForm_TaskPlannerGrid_ColumnHeader_LibraryLocations);
				        break;
			        case TaskItemCollectionComposerSortableField.Name:
				        sortStrings.Add(Entities.TaskItem_Name);
				        break;
			        case TaskItemCollectionComposerSortableField.Notes:
				        sortStrings.Add(Entities.TaskItem_Notes);
				        break;
			        case TaskItemCollectionComposerSortableField.ShortTitle:
				        sortStrings.Add(Entities.TaskItem_Reference);
				        break;
		        }
	        }
	        // Writes the labels as one string, using "; " as the separator.
	        documentBuilder.Write(sortStrings.ToString("; "));
        }

        cell = documentBuilder.InsertCell();
        cell.CellFormat.Width = width1;

        // Third cell of the second header row: today's date in the current culture's short date
        // pattern ("d"), not a date taken from the task items.
        documentBuilder.Write(DateTime.Today.ToString("d"));

        documentBuilder.EndRow();

        //BODY
        //-------------------------------------------------------------------------------
        table.AllowAutoFit = true;
        // Cell padding: zero at top and bottom, 1 mm at left and right.
        table.TopPadding = 0;
        table.BottomPadding = 0;
        table.LeftPadding = ZenlaNia.MeasurementUnit.Millimeters.ConvertValue(1, ZenlaNia.MeasurementUnitType.Points);
        table.RightPadding = ZenlaNia.MeasurementUnit.Millimeters.ConvertValue(1, ZenlaNia.MeasurementUnitType.Points);

        // Counts the items written so far. It is used only to spot the first item's separator row.
        int index = 0;
        foreach(var taskItem in Collection)
        {
	        // Separator row: one cell merged across all three columns. All its borders are set to
	        // Single, then left, bottom and right are removed, which leaves a line above each
	        // item. KeepWithNext keeps this row on the same page as the name row.
	        cell = documentBuilder.InsertCell();
	        cell.CellFormat.Width = width1;

	        // Only the first item's separator cell has its shading reset to Color.Empty.
	        if(index == 0)
	        {
		        cell.CellFormat.Shading.BackgroundPatternColor = System.Drawing.Color.Empty;
	        }
	        cell.CellFormat.VerticalAlignment = CellVerticalAlignment.Center;
	        cell.CellFormat.HorizontalMerge = CellMerge.First;
	        cell.CellFormat.Borders.LineStyle = LineStyle.Single;
	        cell.CellFormat.Borders.Left.LineStyle = LineStyle.None;
	        cell.CellFormat.Borders.Bottom.LineStyle = LineStyle.None;
	        cell.CellFormat.Borders.Right.LineStyle = LineStyle.None;
	        cell.FirstParagraph.ParagraphFormat.KeepWithNext = true;

	        // CellMerge.Previous joins the second and third cells to the first cell, whose merge
	        // is set to First.
	        cell = documentBuilder.InsertCell();
	        cell.CellFormat.Width = width2;
	        cell.CellFormat.HorizontalMerge = CellMerge.Previous;
	        cell = documentBuilder.InsertCell();
	        cell.CellFormat.Width = width1;
	        cell.CellFormat.HorizontalMerge = CellMerge.Previous;
	        documentBuilder.EndRow();

	        // Name row: a label cell, then the name cell merged with the third cell so the name
	        // spans 15.6 cm.
	        cell = documentBuilder.InsertCell();
	        cell.CellFormat.Width = width1;

	        // Same pattern as every label below: black when the matching field is in SortedBy,
	        // otherwise FontGray. The value text is then reset to black.
	        documentBuilder.Font.Color = _sortedBy is not null && _sortedBy.Contains(TaskItemCollectionComposerSortableField.Name) ? System.Drawing.Color.Black : ZenlaNia.Drawing.KnownColors.FontGray;
	        documentBuilder.Write(Entities.TaskItem + ":");
	        // The label cell has no borders.
	        cell.CellFormat.Borders.LineStyle = LineStyle.None;

	        cell = documentBuilder.InsertCell();
	        cell.CellFormat.Width = width2;

	        documentBuilder.Font.Color = System.Drawing.Color.Black;
	        // High importance is shown by writing the name in bold and appending " (!)". Any other
	        // importance gives plain text with no marker.
	        if(taskItem.Importance == TaskImportance.High)
		        documentBuilder.Bold = true;

	        documentBuilder.Write(taskItem.Name);
	        if(taskItem.Importance == TaskImportance.High)
		        documentBuilder.Write(" (!)");

	        // Resets bold so that the following cells and rows are not written in bold.
	        documentBuilder.Bold = false;
	        cell.CellFormat.HorizontalMerge = CellMerge.First;

	        cell = documentBuilder.InsertCell();
	        cell.CellFormat.Width = width1;
	        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

	        documentBuilder.EndRow();

	        //DueDate
	        if(IncludeDueDate)
	        {
		        // Even when IncludeDueDate is set, no due date row is written for a task without a
		        // due date.
		        if(taskItem.DueDate.HasValue)
		        {
			        cell = documentBuilder.InsertCell();
			        cell.CellFormat.Width = width1;

			        documentBuilder.Font.Color = _sortedBy is not null && _sortedBy.Contains(TaskItemCollectionComposerSortableField.DueDate) ? System.Drawing.Color.Black : ZenlaNia.Drawing.KnownColors.FontGray;
			        documentBuilder.Write(Entities.TaskItem_DueDate + ":");

			        cell = documentBuilder.InsertCell();
			        cell.CellFormat.Width = width2;

			        documentBuilder.Font.Color = System.Drawing.Color.Black;
			        // The time is added only when the hour or the minute is not zero. 14:30 shows
			        // date and time, 00:15 shows the time because its minute is 15, and 00:00
			        // shows the date alone. Seconds are not checked.
			        documentBuilder.Write(taskItem.DueDate.Value.Hour != 0 || taskItem.DueDate.Value is { Minute: not 0 }
				                              ? taskItem.DueDate.Value.ToShortDateString() + " " + taskItem.DueDate.Value.ToShortTimeString()
				                              : taskItem.DueDate.Value.ToShortDateString());
			        cell.CellFormat.HorizontalMerge = CellMerge.First;

			        cell = documentBuilder.InsertCell();
			        cell.CellFormat.Width = width1;
			        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

			        documentBuilder.EndRow();
		        }
	        }

	        //Reference
	        if(IncludeReference && taskItem.Reference is not null)
	        {
		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;

		        documentBuilder.Font.Color = _sortedBy is not null && _sortedBy.Contains(TaskItemCollectionComposerSortableField.ShortTitle) ? System.Drawing.Color.Black : ZenlaNia.Drawing.KnownColors.FontGray;
		        documentBuilder.Write(Entities.TaskItem_Reference + ":");
		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width2;

		        documentBuilder.Font.Color = System.Drawing.Color.Black;
		        CompositionUtility.InsertReference(documentBuilder, taskItem.Reference);

		        cell.CellFormat.HorizontalMerge = CellMerge.First;

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;
		        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

		        documentBuilder.EndRow();
	        }

	        //LibraryLocations
	        if(IncludeLibraryLocations && taskItem.Reference is not null)
	        {
		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;

		        documentBuilder.Font.Color = _sortedBy is not null && _sortedBy.Contains(TaskItemCollectionComposerSortableField.LibraryLocations) ? System.Drawing.Color.Black : ZenlaNia.Drawing.KnownColors.FontGray;
		        documentBuilder.Write(Entities.Reference_Locations + ":");
		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width2;

		        documentBuilder.Font.Color = System.Drawing.Color.Black;

		        // The reference's Library-type locations, joined with "; ".
		        var libraryLocations = taskItem.Reference.Locations.GetLocationsOfType(LocationType.Library).ToString("; ");

		        // Without a parent reference the reference's own locations are written as they
		        // are, even when that string is empty.
		        if(taskItem.Reference.ParentReference is null)
		        {
			        documentBuilder.Write(libraryLocations);
		        }
		        else
		        {
			        var parentLibraryLocations = taskItem.Reference.ParentReference.Locations.GetLocationsOfType(LocationType.Library).ToString("; ");
			        // Combines own and parent locations. Own "A; B" with parent "C" gives "A; B
			        // [C]". Own empty with parent "C" gives "[C]". An empty parent gives the own
			        // locations only, so if both are empty nothing visible is written.
			        if(string.IsNullOrEmpty(parentLibraryLocations))
			        {
				        documentBuilder.Write(libraryLocations);
			        }
			        else if (string.IsNullOrEmpty(libraryLocations))
			        {
				        documentBuilder.Write($"[{parentLibraryLocations}]");
			        }
			        else
			        {
				        documentBuilder.Write($"{libraryLocations} [{parentLibraryLocations}]");

			        }
		        }

		        cell.CellFormat.HorizontalMerge = CellMerge.First;

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;
		        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

		        documentBuilder.EndRow();
	        }

	        //Notes
	        if(IncludeNotes && !string.IsNullOrEmpty(taskItem.Notes))
	        {
		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;

		        documentBuilder.Font.Color = _sortedBy is not null && _sortedBy.Contains(TaskItemCollectionComposerSortableField.Notes) ? System.Drawing.Color.Black : ZenlaNia.Drawing.KnownColors.FontGray;
		        documentBuilder.Write(Entities.TaskItem_Notes + ":");
		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width2;

		        documentBuilder.Font.Color = System.Drawing.Color.Black;
		        documentBuilder.Write(taskItem.Notes);

		        cell.CellFormat.HorizontalMerge = CellMerge.First;

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;
		        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

		        documentBuilder.EndRow();
	        }

	        //AssignedTo
	        if(IncludeAssignedTo)
	        {
		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;

		        documentBuilder.Font.Color = _sortedBy is not null && _sortedBy.Contains(TaskItemCollectionComposerSortableField.AssignedTo) ? System.Drawing.Color.Black : ZenlaNia.Drawing.KnownColors.FontGray;
		        documentBuilder.Write(Entities.TaskItem_AssignedTo + ":");

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width2;

		        documentBuilder.Font.Color = System.Drawing.Color.Black;
		        // The assignee's FullName comes from GetAssigned(). The row is written whenever
		        // IncludeAssignedTo is set, without a check on the task.
		        documentBuilder.Write(taskItem.GetAssigned().FullName);
		        cell.CellFormat.HorizontalMerge = CellMerge.First;

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;
		        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

		        documentBuilder.EndRow();
	        }

	        //AssignedOn
	        if(IncludeAssignedOn)
	        {
		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;

		        documentBuilder.Font.Color = _sortedBy is not null && _sortedBy.Contains(TaskItemCollectionComposerSortableField.AssignedOn) ? System.Drawing.Color.Black : ZenlaNia.Drawing.KnownColors.FontGray;
		        documentBuilder.Write(Entities.TaskItem_AssignedOn + ":");

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width2;

		        documentBuilder.Font.Color = System.Drawing.Color.Black;
		        // Formatted with the "d" short date pattern, so no time is shown.
		        documentBuilder.Write($"{taskItem.AssignedOn:d}");
		        cell.CellFormat.HorizontalMerge = CellMerge.First;

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;
		        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

		        documentBuilder.EndRow();
	        }

	        //CreatedBy
	        if(IncludeCreatedBy)
	        {
		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;

		        documentBuilder.Font.Color = _sortedBy is not null && _sortedBy.Contains(TaskItemCollectionComposerSortableField.CreatedBy) ? System.Drawing.Color.Black : ZenlaNia.Drawing.KnownColors.FontGray;
		        documentBuilder.Write(Entities.CommonProperty_CreatedBy + ":");

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width2;

		        documentBuilder.Font.Color = System.Drawing.Color.Black;
		        // The creator's FullName is written from taskItem.Created without a null check in
		        // this method.
		        documentBuilder.Write(taskItem.Created.FullName);
		        cell.CellFormat.HorizontalMerge = CellMerge.First;

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;
		        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

		        documentBuilder.EndRow();
	        }

	        //CreatedOn
	        if(IncludeCreatedOn)
	        {
		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;

		        documentBuilder.Font.Color = _sortedBy is not null && _sortedBy.Contains(TaskItemCollectionComposerSortableField.CreatedOn) ? System.Drawing.Color.Black : ZenlaNia.Drawing.KnownColors.FontGray;
		        documentBuilder.Write(Entities.CommonProperty_CreatedOn + ":");

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width2;

		        documentBuilder.Font.Color = System.Drawing.Color.Black;
		        // Creation and modification dates are written as short dates only; unlike the due
		        // date, they never show a time.
		        documentBuilder.Write(taskItem.CreatedOn.ToShortDateString());
		        cell.CellFormat.HorizontalMerge = CellMerge.First;

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;
		        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

		        documentBuilder.EndRow();
	        }

	        //ModifiedBy
	        if(IncludeModifiedBy)
	        {
		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;

		        documentBuilder.Font.Color = _sortedBy is not null && _sortedBy.Contains(TaskItemCollectionComposerSortableField.ModifiedBy) ? System.Drawing.Color.Black : ZenlaNia.Drawing.KnownColors.FontGray;
		        documentBuilder.Write(Entities.CommonProperty_ModifiedBy + ":");

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width2;

		        documentBuilder.Font.Color = System.Drawing.Color.Black;
		        // The last editor's FullName is written from taskItem.Modified without a null
		        // check in this method.
		        documentBuilder.Write(taskItem.Modified.FullName);
		        cell.CellFormat.HorizontalMerge = CellMerge.First;

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;
		        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

		        documentBuilder.EndRow();
	        }

	        //ModifiedOn
	        if(IncludeModifiedOn)
	        {
		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;

		        documentBuilder.Font.Color = _sortedBy is not null && _sortedBy.Contains(TaskItemCollectionComposerSortableField.ModifiedOn) ? System.Drawing.Color.Black : ZenlaNia.Drawing.KnownColors.FontGray;
		        documentBuilder.Write(Entities.CommonProperty_ModifiedOn + ":");

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width2;

		        documentBuilder.Font.Color = System.Drawing.Color.Black;
		        documentBuilder.Write(taskItem.ModifiedOn.ToShortDateString());
		        cell.CellFormat.HorizontalMerge = CellMerge.First;

		        cell = documentBuilder.InsertCell();
		        cell.CellFormat.Width = width1;
		        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

		        documentBuilder.EndRow();
	        }

	        // Closing row: an empty cell merged across all three columns. It sets KeepWithNext to
	        // false, unlike the separator row, and every item ends with this row.
	        cell = documentBuilder.InsertCell();
	        cell.CellFormat.Width = width1;
	        cell.CellFormat.HorizontalMerge = CellMerge.First;
	        cell.FirstParagraph.ParagraphFormat.KeepWithNext = false;
	        cell = documentBuilder.InsertCell();
	        cell.CellFormat.Width = width2;
	        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

	        cell = documentBuilder.InsertCell();
	        cell.CellFormat.Width = width1;
	        cell.CellFormat.HorizontalMerge = CellMerge.Previous;

	        documentBuilder.EndRow();

	        // Counts the item so that only the first separator row matches index 0.
	        index++;
        }

        // Marks both header rows as heading rows so that they repeat at the top of each page. Rows
        // 0 and 1 exist here even for an empty collection, because both header rows are written
        // before the loop.
        table.Rows[0].RowFormat.HeadingFormat = true;
        table.Rows[1].RowFormat.HeadingFormat = true;
        return document;
    }

    #endregion Methods

    #region Interface Implementations

    /// <summary>
    /// The type name this composer reports through the non-generic IComposer interface.
    /// </summary>
    string IComposer.CollectedTypeName => "TaskItem";

    /// <summary>
    /// Non-generic access to the same Collection property for callers using IComposer.
    /// </summary>
    System.Collections.IEnumerable IComposer.Collection
    {
	    get => Collection;
	    // The cast throws InvalidCastException unless the value is an IEnumerable<TaskItem>. A
	    // null value passes the cast and is stored as null.
	    set => Collection = (IEnumerable<TaskItem>)value;
    }
    #endregion //Interface Implementations
}
