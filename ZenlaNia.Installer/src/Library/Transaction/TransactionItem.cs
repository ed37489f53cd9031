using System;
using ZenlaNia.Installer.Definitions;

namespace ZenlaNia.Installer.Library.Transaction
{
    /// <summary>
    /// Beschreibt einen Installationsschritt.
    /// </summary>
    abstract class TransactionItem
    {
        #region internal Properties
        // Beschreibt Informationen über die Installation bzw. über den Abfragepfad.
        internal String Description { get { return this._description; } set { this._description = value; } }
        // Id für den Installationseintrag.
        internal String Path { get { return this._path; } set { this._path = value; } }
        #endregion

        #region Variables
        /// <summary>
        /// Both fields start empty, not null, so ToString and Path never return null unless a
        /// setter assigns null.
        /// </summary>
        private String _description = String.Empty;
        /// <summary>
        /// Path doubles as the item's id: a folder, file or shortcut path, depending on the
        /// subclass.
        /// </summary>
        private String _path = String.Empty;
        #endregion

        #region override
        /// <summary>
        /// Gets a string that represents the current Description.
        /// </summary>
        public override String ToString() { return this._description; }
        #endregion

        #region Methods (abstract)
        /// <summary>
        /// Cleanup the Transaction.
        /// </summary>
        internal abstract void CleanUp();

        /// <summary>
        /// Commit.
        /// </summary>
        internal abstract Exception Commit();

        /// <summary>
        /// Rollback the Transaction.
        /// </summary>
        internal abstract bool Rollback();

        /// <summary>
        /// Uninstall the installation.
        /// </summary>
        internal abstract bool Uninstall();
        #endregion


    }
}
