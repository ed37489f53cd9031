using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The list part of a removal confirmation (<see cref="ConfirmationDialog"/>): the kind of the items it lists.
	/// </summary>
	internal static class CloudItemsRemovedConfirmationDialogContent
	{
		/// <summary>The kind of the items listed.</summary>
		internal enum DataType
		{
			References
		}

		/// <summary>The heading above the listed items of the kind.</summary>
		internal static string GetHeading(DataType dataType)
		{
			switch (dataType)
			{
				case DataType.References:
					return Entities.References + ":";
				default:
					return string.Empty;
			}
		}
	}
}
