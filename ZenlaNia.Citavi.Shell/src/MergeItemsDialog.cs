/*
 * Lets the user pick two project entities of one kind and choose which one the other is merged
 * into. A public Merge method calls Reset, which stores the kind in _type, fills both drop-down
 * editors with the same list, preselects the given entities and refreshes the radio buttons.
 * Target is the item of the editor whose radio button is checked, and Source is the item of the
 * other editor. UpdateGui and okButton_Click both require a checked radio button and, for
 * categories, that the source is not an ancestor of the target. Localize builds the title from
 * _type, so its text depends on which Merge method ran last.
 */
using System;
using System.Linq;
using ZenlaNia.Citavi;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
  public partial class MergeItemsDialog : ProjectShellForm
  {
    #region Fields

    /// <summary>
    /// Entity type set by the last Reset; it is null until a Merge method runs. Localize, UpdateGui
    /// and okButton_Click branch on it.
    /// </summary>
    Type _type;

    #endregion
    #region Constructors

    public MergeItemsDialog(ProjectShellForm dialogOwner) : base(dialogOwner)
    {
      InitializeComponent();
    }

    #endregion

    #region Properties
    /// <summary>
    /// Is null while no radio button is checked. Comparing by reference works because
    /// RefreshRadioButtons unchecks both radio buttons whenever the two editors hold the same item.
    /// </summary>
    public ICitaviEntity Source
    {
      get
      {
        var target = Target;
        if (target == null) return null;
        if (target == firstItemEditor.SelectedItem)
        {
          return (ICitaviEntity)secondItemEditor.SelectedItem;
        }
        return (ICitaviEntity)firstItemEditor.SelectedItem;
      }
    }

    /// <summary>
    /// The first radio button wins if both report Checked. Each editor's selected item must be an
    /// ICitaviEntity, or the cast throws.
    /// </summary>
    public ICitaviEntity Target
    {
      get
      {
        if (firstItemRadioButton.Checked)
        {
          return (ICitaviEntity)firstItemEditor.SelectedItem;
        }
        if (secondItemRadioButton.Checked)
        {
          return (ICitaviEntity)secondItemEditor.SelectedItem;
        }
        return null;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// If _type matches none of the eight kinds, for example before any Merge method has run,
    /// titleLabel keeps its current text.
    /// </summary>
    public override void Localize()
    {
      LocalizationSupport.LocalizeControls(this, mergeToLabel, okButton, cancelledButton, mergeCategoriesInformationLabel);
      if (_type == typeof(Category))
      {
        titleLabel.Text = string.Format(ControlTexts.MergeItemsDialog_titleLabel, Entities.Categories);
      }
      else if (_type == typeof(Group))
      {
        titleLabel.Text = string.Format(ControlTexts.MergeItemsDialog_titleLabel, Entities.Groups);
      }
      else if (_type == typeof(Keyword))
      {
        titleLabel.Text = string.Format(ControlTexts.MergeItemsDialog_titleLabel, Entities.Keywords);
      }
      else if (_type == typeof(Library))
      {
        titleLabel.Text = string.Format(ControlTexts.MergeItemsDialog_titleLabel, Entities.Libraries);
      }
      else if (_type == typeof(Periodical))
      {
        titleLabel.Text = string.Format(ControlTexts.MergeItemsDialog_titleLabel, Entities.Periodicals);
      }
      else if (_type == typeof(Person))
      {
        titleLabel.Text = string.Format(ControlTexts.MergeItemsDialog_titleLabel, Entities.Persons);
      }
      else if (_type == typeof(Publisher))
      {
        titleLabel.Text = string.Format(ControlTexts.MergeItemsDialog_titleLabel, Entities.Publishers);
      }
      else if (_type == typeof(SeriesTitle))
      {
        titleLabel.Text = string.Format(ControlTexts.MergeItemsDialog_titleLabel, Entities.SeriesTitles);
      }
      base.Localize();
    }

    public void MergeCategories(Category category1, Category category2)
    {
      Reset(typeof(Category), category1, category2);
    }

    public void MergeGroups(Group group1, Group group2)
    {
      Reset(typeof(Group), group1, group2);
    }

    /// <summary>
    /// The second entity is optional here; Reset skips a null entity, so the second editor's
    /// selection is not set and the user must choose it.
    /// </summary>
    public void MergeKeywords(Keyword keyword1, Keyword keyword2 = null)
    {
      Reset(typeof(Keyword), keyword1, keyword2);
    }

    public void MergeLibraries(Library library1, Library library2 = null)
    {
      Reset(typeof(Library), library1, library2);
    }

    public void MergePeriodicals(Periodical periodical1, Periodical periodical2)
    {
      Reset(typeof(Periodical), periodical1, periodical2);
    }

    public void MergePersons(Person person1, Person person2)
    {
      Reset(typeof(Person), person1, person2);
    }

    public void MergePublishers(Publisher publisher1, Publisher publisher2 = null)
    {
      Reset(typeof(Publisher), publisher1, publisher2);
    }

    public void MergeSeriesTitles(SeriesTitle seriesTitle1, SeriesTitle seriesTitle2)
    {
      Reset(typeof(SeriesTitle), seriesTitle1, seriesTitle2);
    }

    /// <summary>
    /// Each radio button shows its editor's selected item, or, with nothing selected, its label
    /// text without the trailing colon (for example "Keyword 2:" shown as "Keyword 2").
    /// </summary>
    void RefreshRadioButtons()
    {
      if (firstItemEditor.SelectedItem == null)
        firstItemRadioButton.Text = firstItemLabel.Text.ToToolbarString().Trim(':');
      else
        firstItemRadioButton.Text = firstItemEditor.SelectedItem.ToString().ToToolbarString();

      if (secondItemEditor.SelectedItem == null)
        secondItemRadioButton.Text = secondItemLabel.Text.ToToolbarString().Trim(':');
      else
        secondItemRadioButton.Text = secondItemEditor.SelectedItem.ToString().ToToolbarString();

      // A merge needs two distinct selections. Otherwise both radio buttons are disabled and
      // unchecked, so Target and Source become null and UpdateGui disables OK. When they are
      // re-enabled, their checked state is left as it was.
      if (firstItemEditor.SelectedItem == null || secondItemEditor.SelectedItem == null || firstItemEditor.SelectedItem == secondItemEditor.SelectedItem)
      {
        firstItemRadioButton.Enabled = false;
        secondItemRadioButton.Enabled = false;
        firstItemRadioButton.Checked = false;
        secondItemRadioButton.Checked = false;
      }
      else
      {
        firstItemRadioButton.Enabled = true;
        secondItemRadioButton.Enabled = true;
      }
    }

    /// <summary>
    /// Sets the kind, the list source, the labels and the preselection, then refreshes the radio
    /// buttons. Order matters: lists are assigned before selections.
    /// </summary>
    void Reset(Type type, ICitaviEntity entity1, ICitaviEntity entity2)
    {
      _type = type;
      // The client height ends 10 scaled pixels below the lowest visible element, which is the
      // category hint label for categories and the OK button for every other kind.
      if (type == typeof(Category))
      {
        mergeCategoriesInformationLabel.Visible = true;
        ClientSize = new System.Drawing.Size(ClientSize.Width, contentPanel.Top + mergeCategoriesInformationLabel.Bottom + Control2.ScaleY(10));
      }
      else
      {
        mergeCategoriesInformationLabel.Visible = false;
        ClientSize = new System.Drawing.Size(ClientSize.Width, contentPanel.Top + okButton.Bottom + Control2.ScaleY(10));
      }

      if (type == typeof(Category))
      {
        // A sorted copy with the default comparer; both editors share this one list object.
        var items = Project.AllCategories.ToList();
        items.Sort();
        firstItemEditor.ListItems = items;
        secondItemEditor.ListItems = items;
        firstItemLabel.Text = Entities.Category + " 1:";
        secondItemLabel.Text = Entities.Category + " 2:";
      }
      else if (type == typeof(Group))
      {
				// The project's own group collection becomes the list source. AutoSort is switched
				// on in place, and stays on, with notifications suspended around the change.
				if (!Project.Groups.AutoSort)
				{
					Project.Groups.SuspendNotification();
					Project.Groups.AutoSort = true;
					Project.Groups.ResumeNotification(false,false);
				}
        firstItemEditor.ListItems = Project.Groups;
        secondItemEditor.ListItems = Project.Groups;
        firstItemLabel.Text = Entities.Group + " 1:";
        secondItemLabel.Text = Entities.Group + " 2:";
      }
      else if (type == typeof(Keyword))
      {
				if (!Project.Keywords.AutoSort)
				{
					Project.Keywords.SuspendNotification();
					Project.Keywords.AutoSort = true;
					Project.Keywords.ResumeNotification(false, false);
				}
				firstItemEditor.ListItems = Project.Keywords;
        secondItemEditor.ListItems = Project.Keywords;
        firstItemLabel.Text = Entities.Keyword + " 1:";
        secondItemLabel.Text = Entities.Keyword + " 2:";
      }
      else if (type == typeof(Library))
      {
        // Libraries are sorted by Name in a copied list, so the project collection itself is not
        // reordered.
        var items = Project.Libraries.ToList();
        items.Sort((x, y) => x.Name.CompareTo(y.Name));
        firstItemEditor.ListItems = items;
        secondItemEditor.ListItems = items;
        firstItemLabel.Text = Entities.Library + " 1:";
        secondItemLabel.Text = Entities.Library + " 2:";
      }
      else if (type == typeof(Person))
      {
				if (!Project.Persons.AutoSort) { Project.Persons.SuspendNotification(); Project.Persons.AutoSort = true; Project.Persons.ResumeNotification(false, false); }
				firstItemEditor.ListItems = Project.Persons;
        secondItemEditor.ListItems = Project.Persons;
        firstItemLabel.Text = Entities.Person + " 1:";
        secondItemLabel.Text = Entities.Person + " 2:";
      }
      else if (type == typeof(Publisher))
      {
				if (!Project.Publishers.AutoSort) { Project.Publishers.SuspendNotification(); Project.Publishers.AutoSort = true; Project.Publishers.ResumeNotification(false, false); }
				firstItemEditor.ListItems = Project.Publishers;
        secondItemEditor.ListItems = Project.Publishers;
        firstItemLabel.Text = Entities.Publisher + " 1:";
        secondItemLabel.Text = Entities.Publisher + " 2:";
      }
      else if (type == typeof(SeriesTitle))
      {
				if (!Project.SeriesTitles.AutoSort) { Project.SeriesTitles.SuspendNotification(); Project.SeriesTitles.AutoSort = true; Project.SeriesTitles.ResumeNotification(false, false); }
				firstItemEditor.ListItems = Project.SeriesTitles;
        secondItemEditor.ListItems = Project.SeriesTitles;
        firstItemLabel.Text = Entities.SeriesTitle + " 1:";
        secondItemLabel.Text = Entities.SeriesTitle + " 2:";
      }
      else if (type == typeof(Periodical))
      {
				if (!Project.Periodicals.AutoSort) { Project.Periodicals.SuspendNotification(); Project.Periodicals.AutoSort = true; Project.Periodicals.ResumeNotification(false, false); }
				
				firstItemEditor.ListItems = Project.Periodicals;
        secondItemEditor.ListItems = Project.Periodicals;
        firstItemLabel.Text = Entities.Periodical + " 1:";
        secondItemLabel.Text = Entities.Periodical + " 2:";
      }

      // Selections are applied only after the new lists are assigned. A null entity leaves that
      // editor's selection untouched.
      if (entity1 != null) firstItemEditor.SelectedItem = entity1;
      if (entity2 != null) secondItemEditor.SelectedItem = entity2;

      // Rebuilds the captions and the enabled state for the new selections.
      RefreshRadioButtons();
    }

    /// <summary>
    /// For categories, OK stays disabled when the source is an ancestor of the target, which blocks
    /// merging a category into its own descendant.
    /// </summary>
    protected override void UpdateGui()
    {
      try
      {
        if (_type == typeof(Category))
        {
          bool enabled = firstItemRadioButton.Checked || secondItemRadioButton.Checked;
          if (enabled)
          {
            var source = (Category)Source;
            var target = (Category)Target;
            enabled = !source.IsAncestorOf(target);
          }
          okButton.Enabled = enabled;
        }
        else
        {
          okButton.Enabled = firstItemRadioButton.Checked || secondItemRadioButton.Checked;
        }
      }
      catch (Exception exception)
      {
        // An exception is reported and swallowed; okButton then keeps its previous Enabled value,
        // and base.UpdateGui still runs.
        Telemetry.TrackException(exception);
      }
      base.UpdateGui();
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Selecting an item in an editor changes the captions and whether a merge is possible, so the
    /// radio buttons are refreshed.
    /// </summary>
    void firstItemEditor_AutoCompleted(object sender, EventArgs e)
    {
      RefreshRadioButtons();
    }

    /// <summary>
    /// A double-click on a radio button acts like pressing OK. It goes through the same checks in
    /// okButton_Click.
    /// </summary>
    void firstItemRadioButton_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Clicks > 1)
      {
        okButton_Click(firstItemRadioButton, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Repeats the UpdateGui conditions because the radio buttons' double-click handlers call this
    /// directly. When they fail, DialogResult is not set and the dialog stays open.
    /// </summary>
    void okButton_Click(object sender, EventArgs e)
    {
      if ((firstItemRadioButton.Checked || secondItemRadioButton.Checked) && !(_type == typeof(Category) && ((Category)Source).IsAncestorOf((Category)Target)))
      {
        DialogResult = System.Windows.Forms.DialogResult.OK;
      }
    }

    /// <summary>
    /// Mirrors the first editor's handler for the second selection.
    /// </summary>
    void secondItemEditor_AutoCompleted(object sender, EventArgs e)
    {
      RefreshRadioButtons();
    }

    /// <summary>
    /// Same double-click shortcut as the first radio button.
    /// </summary>
    void secondItemRadioButton_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Clicks > 1)
      {
        okButton_Click(secondItemRadioButton, EventArgs.Empty);
      }
    }

    #endregion
  }
}
