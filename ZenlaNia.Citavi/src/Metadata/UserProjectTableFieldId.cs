/*
 * Field ids for the project key, role and user id columns, numbered 0 to 2 with no audit columns.
 */
namespace ZenlaNia.Citavi.Metadata
{
    internal enum UserProjectTableFieldId
    {
        ProjectKey,
        Role,
        UserId
    }
}
