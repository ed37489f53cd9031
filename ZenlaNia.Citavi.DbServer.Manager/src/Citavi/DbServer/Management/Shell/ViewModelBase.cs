/*
 * Abstract base for the shell view models. It gives derived classes two notifications to raise, an
 * exception message and a culture change, plus a ViewClose flag stored through the inherited Set
 * helper.
 */
using System;
using System.Linq.Expressions;
using System.Globalization;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Settings;
using System.Windows;
using System.Security.Cryptography;
using ZenlaNia.Security;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public abstract class ViewModelBase : EntityBase, IViewModelBase
    {
        #region Private Fields

        private bool _viewClose = false;

        #endregion

        #region Public Fields

	    public event ExceptionNotified ExceptionNotified;
	    protected void OnExceptionNotified(string message)
	    {
	        this.ExceptionNotified?.Invoke(message);
	    }

        #endregion

        #region Constructors

        protected ViewModelBase()
        {
        }

        #endregion

        #region Public Events

        public event EventHandler Localized;
        
        protected void OnLocalized(CultureInfo culture)
        {
            // The culture is passed as the sender with empty event args, so handlers must cast
            // sender to CultureInfo to read it.
            Localized?.Invoke(culture, EventArgs.Empty);
        }

        #endregion

        #region Public Properties

        public bool ViewClose
        {
            get => _viewClose;
            set => Set(ref _viewClose,value);
        }

        #endregion
    }
}
