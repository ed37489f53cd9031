namespace ZenlaNia.Citavi.DataExchange
{
   /// <summary>
   /// Defines the type of export filter
   /// </summary>
   public enum ExportFilterType
   {
      /// <summary>
      /// Export filter for EndNote
      /// </summary>
      EndNote
   }
}
