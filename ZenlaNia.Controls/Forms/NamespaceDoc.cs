namespace ZenlaNia.Controls.Forms
{
	/// <summary>
	/// Namespace of the program's controls that forms import; the types they use from it live in ZenlaNia.Controls.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
