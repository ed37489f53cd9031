namespace ZenlaNia.Citavi.Citations
{
   /// <summary>
   /// Follows the usual comparer rule: the result must be consistent and antisymmetric, or sorting
   /// order is undefined.
   /// </summary>
   public interface ICustomCitationComparerMacro
   {
      /// <summary>
      /// Compare two <see cref="Citation"/> objects.
      /// </summary>
      /// <param name="x">
      /// First <see cref="Citation"/> object to compare to.
      /// </param>
      /// <param name="y">
      /// Second <see cref="Citation"/> object to compare to.
      /// </param>
      /// <returns>
      /// Less than zero when the first item sorts ahead of the second item.
      /// Zero when both items are the same for the purposes of sorting.
      /// Greater than zero when the first item sorts after the second item.
      /// </returns>
      int Compare(Citation x, Citation y);
   }
}
