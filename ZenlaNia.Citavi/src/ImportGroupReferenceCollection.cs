/*
 * Holds the references of one import group. It overrides no change hooks, so it forwards nothing
 * to its parent, and Project is always read from that parent.
 */
using System;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    [Serializable]
    public class ImportGroupReferenceCollection : CitaviEntityCollection<Reference>
    {
        #region Constructors

        internal ImportGroupReferenceCollection(ImportGroup parent) : base(false, false, false, false, parent.Project) =>
            Parent = parent;

        #endregion

        #region Properties

        public ImportGroup Parent { get; private set; }

        public override Project Project => Parent.Project;

        #endregion
    }
}
