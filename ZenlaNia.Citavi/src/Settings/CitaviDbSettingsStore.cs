/*
 * Holds a DbConnection for a settings store and watches its Disposed event. A connection disposed
 * elsewhere therefore leaves Connection null rather than pointing at a dead object.
 */
using System;
using System.Data.Common;

namespace ZenlaNia.Citavi.Settings
{
    public abstract class CitaviDbSettingsStore : CitaviSettingsStore
    {
        #region Variables

        private DbConnection _connection;

        #endregion

        #region Properties

        public DbConnection Connection
        {
            get { return _connection; }
            // Unhooks the old connection before the swap so it can no longer clear this store;
            // assigning null only unhooks, because Observe skips a null connection.
            set
            {
                if (_connection != null) Observe(false);
                _connection = value;
                Observe(true);
            }
        }

        #endregion

        #region Methods

        private void Observe(bool start)
        {
            if (_connection == null) return;

            if (start) _connection.Disposed += Connection_Disposed;
            else _connection.Disposed -= Connection_Disposed;
        }

        #endregion

        #region Events

        private void Connection_Disposed(object sender, EventArgs e)
        {
            _connection = null;
        }

        #endregion
    }
}
