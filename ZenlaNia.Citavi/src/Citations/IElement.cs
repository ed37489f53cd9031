namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// IElement interface
	/// </summary>
	public interface IElement : IGetTextUnits, IGetCachedTextUnits
	{
		/// <summary>
		/// Id of the <see cref="IElement"/>
		/// </summary>
		string Id { get; }

		/// <summary>
		/// The <see cref="global::ZenlaNia.Citavi.Citations.ComponentPart"/> the <see cref="IElement"/> belongs to
		/// </summary>
		ComponentPart ComponentPart { get; }

		/// <summary>
		/// Clones the <see cref="IElement"/> within the given <see cref="global::ZenlaNia.Citavi.Citations.ComponentPart"/>.
		/// </summary>
		/// <param name="componentPart">Sets the new <see cref="global::ZenlaNia.Citavi.Citations.ComponentPart"/> the <see cref="IElement"/> belongs to</param>
		/// <returns><see cref="IElement"/></returns>
		IElement Clone(ComponentPart componentPart);
	}

   /// <summary>
   /// IElement interface extender
   /// WARNING! Must not be used outside of Zenlania.Citavi
   /// </summary>
   public interface IElementInternal : IElement
   {
      /// <summary>
      /// Reassigns the owning ComponentPart in place, unlike Clone, which returns a new element.
      /// </summary>
      void SetComponentPart(ComponentPart componentPart);
   }
}
