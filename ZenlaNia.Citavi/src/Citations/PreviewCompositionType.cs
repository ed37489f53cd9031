/*
 * Kinds of preview composition: simple, full, or large title.
 */
namespace ZenlaNia.Citavi.Citations
{
   public enum PreviewCompositionType
   {
      Simple,
      Full,
      LargeTitle
   }
}
