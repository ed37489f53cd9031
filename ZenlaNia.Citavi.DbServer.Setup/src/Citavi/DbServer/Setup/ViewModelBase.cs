/*
 * Shared INotifyPropertyChanged base for the setup view models. Properties store through
 * SetAndNotify, which raises PropertyChanged with the calling property's name, and DisplayName is
 * an overridable title.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZenlaNia.Citavi.DbServer.Setup
{
  public abstract class ViewModelBase : INotifyPropertyChanged
  {
    string _displayName;

    public virtual string DisplayName
    {
      get
      {
        return _displayName;
      }
      set
      {
        SetAndNotify(ref _displayName, value);
      }
    }
    /// <summary>
    /// Always assigns and raises, even when the new value equals the old one. CallerMemberName
    /// fills in the calling property's name.
    /// </summary>
    internal void SetAndNotify<T>(ref T property, T value, [CallerMemberName]string propertyName = null)
    {
      property = value;
      OnPropertyChanged(propertyName);
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
