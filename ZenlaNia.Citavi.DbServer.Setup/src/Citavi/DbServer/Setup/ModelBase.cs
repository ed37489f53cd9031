/*
 * Base class for the view models' property-change notification. A property setter calls
 * SetAndNotify, which stores the value and raises PropertyChanged with the caller's member name,
 * supplied by CallerMemberName.
 */
using System.Runtime.CompilerServices;

namespace ZenlaNia.Citavi.DbServer.Setup
{
	public class ModelBase : System.ComponentModel.INotifyPropertyChanged
	{
		#region Event
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		/// <summary>
		/// No old/new comparison is made, so every assignment raises PropertyChanged, even when the
		/// value is unchanged.
		/// </summary>
		internal void SetAndNotify<T>(ref T obj, T value, [CallerMemberName] string propertyName = null)
		{
			// Set Property value and property changed called event
			obj = value;
			OnPropertyChanged(propertyName);
		}
		#endregion
	}
}
