/*
 * Levels of name detail, from none up to full last, first and middle names, with explicit values 0
 * to 8.
 */
namespace ZenlaNia.Citavi.Citations
{
   public enum NameIdentity
   {
      None = 0,

      LastName = 1,

      LastNamePrefix = 2,

      LastNameFirstNameInitial = 3,

      LastNameFirstNameInitialMiddleNameInitial = 4,

      LastNameFirstNameInitialMiddleNameFull = 5,

      LastNameFirstNameFull = 6,

      LastNameFirstNameFullMiddleNameInitial = 7,

      LastNameFirstNameFullMiddleNameFull = 8
   }
}
