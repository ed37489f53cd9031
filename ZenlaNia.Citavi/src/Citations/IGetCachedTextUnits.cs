namespace ZenlaNia.Citavi.Citations
{
   /// <summary>
   /// After a change that alters output, ClearCache must run, or CachedTextUnits returns stale text
   /// units.
   /// </summary>
   public interface IGetCachedTextUnits
   {
      /// <summary>
      /// Gets the cached <see cref="TextUnitCollection"/> of an <see cref="IElement"/>.
      /// Cached <see cref="TextUnitCollection"/> will be clear when <see cref="ClearCache"/> is called
      /// </summary>
      TextUnitCollection CachedTextUnits { get; }
      
      /// <summary>
      /// Gets or sets whether <see cref="TextUnitCollection"/> of an <see cref="IElement"/> should be suppressed.
      /// </summary>
      bool SuppressOutput { get; set; }

      /// <summary>
      /// Clears the cached <see cref="TextUnitCollection"/> values at runtime whenever an
      /// <see cref="IElement"/>s value in <see cref="GetTextUnits"/> could change.
      /// </summary>
      void ClearCache();
   }
}
