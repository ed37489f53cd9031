namespace ZenlaNia.Controls
{
	/// <summary>
	/// Lets a <see cref="ComboBoxHelperCollection"/> take ready-made helpers (also in collection initializers).
	/// </summary>
	public static class ComboBoxHelperCollectionExtensions
	{
		/// <summary>Appends an item with the helper's value and text.</summary>
		public static ComboBoxHelper Add(this ComboBoxHelperCollection collection, ComboBoxHelper comboBoxHelper)
		{
			return collection.Add(comboBoxHelper.Value, comboBoxHelper.Text);
		}
	}
}
