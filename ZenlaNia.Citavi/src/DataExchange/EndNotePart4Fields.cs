namespace ZenlaNia.Citavi.DataExchange
{
   /// <summary>
   /// Numbers for tags that are visible in EndNote8/EndNoteX/EndNoteX1/EndNoteX2 when using tagged exchange format with fields >302 and &lt;=400.
   /// </summary>
   public enum EndNotePart4Fields
   {
      /// <summary>
      /// Base is 0xFF and covers all eight field bits.
      /// </summary>
      Base = 0b_1111_1111,
      None = 0b_0000_0000,

      /// <summary>
      /// One bit per field, combined bitwise.
      /// </summary>
      Notes			= 0b_0000_0001,
      ISBN			= 0b_0000_0010,
      Custom1		= 0b_0000_0100,
      Custom2		= 0b_0000_1000,
      Custom3		= 0b_0001_0000,
      Custom4		= 0b_0010_0000,
      AlternateTitle = 0b_0100_0000,
      AccessionNumber = 0b_1000_0000,
   }
}
