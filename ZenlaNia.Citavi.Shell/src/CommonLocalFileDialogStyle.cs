/*
 * Styles of the local file dialog, by the kind of resource, cover or link it picks.
 */
using System.Security.AccessControl;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public enum CommonLocalFileDialogStyle
	{
		LocalResource,
		Cover,
		FileKnowledgeItem,
		Custom,
		CloudLocalResource,
		CloudLocalLink
	}
}
