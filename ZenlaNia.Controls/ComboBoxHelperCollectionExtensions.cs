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

		/// <summary>Inserts an item with the helper's value and text at <paramref name="index"/>.</summary>
		public static ComboBoxHelper Insert(this ComboBoxHelperCollection collection, int index, ComboBoxHelper comboBoxHelper)
		{
			return collection.Insert(index, comboBoxHelper.Value, comboBoxHelper.Text);
		}
	}
}
