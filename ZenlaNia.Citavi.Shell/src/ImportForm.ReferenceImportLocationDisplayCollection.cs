/*
 * Binds a reference's locations to a grid in the import dialog and turns a reset of the reference
 * into a reset of its locations list. Setting Reference moves the PropertyChanged subscription
 * from the old reference to the new one; the constructor sets it after the base wrapper has taken
 * reference.Locations, and Dispose sets it to null so the handler is detached before the base
 * wrapper is disposed.
 */
using System.ComponentModel;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell
{
  /// <summary>
  /// Displays a locations collection of a reference int the import dialog
  /// </summary>
  internal class ReferenceImportLocationDisplayCollection : BindingCollectionWrapper<Location, ReferenceImportLocationDisplayItem>
  {
    #region Variables
    private Reference _reference;
    #endregion

    public ReferenceImportLocationDisplayCollection(UltraGrid ultraGrid, Reference reference) : base(ultraGrid, reference.Locations)
    {
      Reference = reference;
    }

    #region Properties

    public Reference Reference
    {
      get { return _reference; }
      set
      {
        // Assigning the same reference again returns early, so the handler is never attached
        // twice.
        if (value == _reference) return;

        if (_reference != null)
          _reference.PropertyChanged -= reference_PropertyChanged;

        _reference = value;
        
        if (_reference != null)
          _reference.PropertyChanged += reference_PropertyChanged;
      }
    }
    #endregion


    #region Methods

    protected override void Dispose(bool disposing)
    {
      Reference = null;
      base.Dispose(disposing);
    }

    #endregion

    #region EventHandler
    protected override bool ShouldIgnoreSourceCollectionChange(CollectionChangedEventArgs<Location> e)
    {
      // Every change in the locations list is passed on to the grid.
      return false;
    }

    private void reference_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var reference = sender as Reference;

      if (reference == null) return;

      var pe = e as CitaviPropertyChangedEventArgs;

      // Only Citavi property changes flagged as resets count; any other change, or event arguments
      // of another type, are ignored.
      if (pe?.IsReset ?? false)
      {
        // The reset is raised on the stored reference's locations, not on the sender's.
        _reference.Locations.RaiseReset();
      }
    }
    #endregion
  }
}
