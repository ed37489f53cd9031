using System;

namespace ZenlaNia.Citavi.Persistence;

internal static class FKConsolidationGuard
{
    public static void ApplyIfAuthoritative(
        EntityChange entityChange,
        System.Enum navigationPropertyId,
        System.Enum fkTableFieldId,
        bool isEntityLoaded)
    {
        // Must be read before ResetDirty clears the navigation property's dirty state.
        bool wasDirty = entityChange.OriginalValuesMap
            .ContainsKey(navigationPropertyId.ToString());

        EntityChangeUtility.ResetDirty(entityChange, navigationPropertyId);

        // The foreign key field is marked dirty only when the navigation changed or the entity is
        // loaded.
        if (wasDirty || isEntityLoaded)
        {
            /// Therefore we don't want to save the original fk again,
            /// which can cause conflicts.
            EntityChangeUtility.SetDirty(entityChange, fkTableFieldId, null);
        }
    }
}
