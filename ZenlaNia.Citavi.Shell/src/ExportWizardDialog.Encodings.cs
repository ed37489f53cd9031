/*
 * Declares one encoding table that all instances of this dialog share.
 */
using System.Collections.Generic;
using System.Text;

namespace ZenlaNia.Citavi.Shell
{
	public partial class ExportWizardDialog : ProjectShellForm
	{
		/// <summary>
		/// Entries stay ordered by their string key.
		/// </summary>
		static SortedDictionary<string, EncodingInfo> _encodingDic = new SortedDictionary<string, EncodingInfo>();
	}
}
