/*
 * Event arguments that hand handlers a dictionary of EntityChange values keyed by object; the
 * dictionary reference is stored as given rather than copied.
 */
using ZenlaNia.Citavi.Persistence;
using System.Collections.Generic;

namespace ZenlaNia.Citavi
{
    public class ProjectSaveEventArgs : System.EventArgs
    {
        #region Constructors

        public ProjectSaveEventArgs(Dictionary<object, EntityChange> changeMap) => ChangeMap = changeMap;

        #endregion Constructors

        #region Properties

        public Dictionary<object, EntityChange> ChangeMap { get; private set; }

        #endregion Properties
    }
}
