/*
 * Search result codes with Success at 0; GeneralError is 2 here, unlike its value of 1 among the
 * get-sources codes.
 */
namespace ZenlaNia.Citavi.DataExchange
{
    public enum RightFindSearchResultCodes
    {
        Success,
        ClientNotAuthorized,
        GeneralError,
        InvalidParameter,
        InvalidKeywords
    }
}
