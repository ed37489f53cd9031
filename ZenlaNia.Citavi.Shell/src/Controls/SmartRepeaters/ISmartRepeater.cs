/*
 * Smart repeater contract: color scheme, select all, and suspending then resuming refresh.
 */
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
    public interface ISmartRepeater
    {
        void ChangeColorScheme( ColorScheme colorScheme );
        void ResumeRefresh();
        void SelectAll();
        void SuspendRefresh();
    }
}
