using System;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Batches changes to a toolbars manager: updating begins when the block is created and ends
    /// when it is disposed.
    /// </summary>
    internal sealed class UpdateBlock : IDisposable
    {
        UltraToolbarsManager _toolbarsManager;

        public UpdateBlock(UltraToolbarsManager toolbarsManager)
        {
            _toolbarsManager = toolbarsManager;
            _toolbarsManager.BeginUpdate();
        }

        public void Dispose()
        {
            // A second Dispose does not end the update twice.
            _toolbarsManager?.EndUpdate();
            _toolbarsManager = null;
        }
    }
}
