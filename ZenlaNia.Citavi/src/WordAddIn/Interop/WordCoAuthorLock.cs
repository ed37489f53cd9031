namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// A lock another author holds on part of a shared Word document (a co-authoring lock or a locked
	/// subdocument); placeholders under it are not rewritten.
	/// </summary>
	public class WordCoAuthorLock
	{
		#region Properties

		/// <summary>
		/// The name of the author holding the lock.
		/// </summary>
		public string Name { get; set; }

		#endregion

		#region Methods

		public override string ToString()
		{
			return Name ?? string.Empty;
		}

		#endregion
	}
}
