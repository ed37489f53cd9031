/*
 * Result codes for a get-sources call, with Success at 0 and the other values naming error or
 * match outcomes.
 */
namespace ZenlaNia.Citavi.DataExchange
{
    public enum RightFindGetSourcesResultCodes
    {
        Success,
        GeneralError,
        ClientNotAuthorized,
        InvalidClientId,
        InvalidEmailOrCustomId,
        InvalidUseId,
        InvalidCitation,
        ItemNotFound,
        MultipleMatches
    }
}
