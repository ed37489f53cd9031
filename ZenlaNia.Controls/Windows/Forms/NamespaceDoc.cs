namespace ZenlaNia.Windows.Forms
{
	/// <summary>
	/// Namespace of the program's Windows Forms helpers that forms import; the types they use live in ZenlaNia.Controls.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
