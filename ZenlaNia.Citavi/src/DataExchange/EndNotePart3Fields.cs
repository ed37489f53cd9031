namespace ZenlaNia.Citavi.DataExchange
{
   /// <summary>
   /// Numbers for tags that are visible in EndNote8/EndNoteX/EndNoteX1/EndNoteX2 when using tagged exchange format with fields >201 and &lt;=300.
   /// </summary>
   public enum EndNotePart3Fields
   {
      /// <summary>
      /// Base is 0xFF and covers all eight field bits.
      /// </summary>
      Base = 0b_1111_1111,
      None = 0b_0000_0000,

      /// <summary>
      /// One bit per field, so Keywords | URL is 0x21.
      /// </summary>
      Keywords		= 0b_0000_0001,
      TypeOfWork	= 0b_0000_0010,
      Date			= 0b_0000_0100,
      Abstract		= 0b_0000_1000,
      Label			= 0b_0001_0000,
      URL			= 0b_0010_0000,
      SeriesTitle	= 0b_0100_0000,
      OthersInvolved = 0b_1000_0000,
   }
}
