using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This interface is implemented by a class in order to provide the UltraToolbarsManager with an UltraTool instance when requested.
	/// </summary>
    public interface IToolProvider
    {
	    /// <summary>
		/// Returns an UltraTool from a GUID and a string key. Since the manager doesn't assume the key needs to be unique, it is useful to provide another key to the consumer to help reinforce its uniqueness.
	    /// </summary>
		/// <param name="toolID">The GUID that's passed into the IToolProvider.CreateToolInstance</param>
		/// <param name="key">The string key that's passed into the IToolProvider.CreateToolInstance</param>
		/// <returns>An UltraTool instance, which is serialized with the UltraToolbarsManager.</returns>
        ToolBase CreateToolInstance(Guid toolID, string key);
    }
}
