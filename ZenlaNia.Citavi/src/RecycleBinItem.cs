/*
 * Decides which Citavi entities and tables belong to the recycle bin and maps them to a
 * RecycleBinEntityType, a readable description and a cloud project subset. Four kinds are
 * supported: Reference, KnowledgeItem, Location and TaskItem. The entity and table checks accept
 * the same four; other values throw NotSupportedException in the mapping methods or
 * NotImplementedException in the subset mapping. Null arguments throw NullReferenceException
 * explicitly. The exception type at the end is raised when a requested bin item no longer exists.
 */
using System;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi;

internal static class RecycleBinEntityTypeUtilities
{
    /// <summary>
    /// Returns true only for the four recycle-bin entity types; unlike GetRecycleBinEntityType it
    /// returns false instead of throwing for other types, so it can guard that call.
    /// </summary>
    internal static bool IsRecycleBinEntity(this CitaviEntity entity)
    {
        if (entity == null)
            throw new NullReferenceException();
        if (
            entity is Reference
            || entity is KnowledgeItem
            || entity is Location
            || entity is TaskItem
        )
            return true;
        return false;
    }

    internal static bool IsRecycleBinEntity(this TableDescriptor tableDescriptor)
    {
        if (tableDescriptor == null)
            throw new NullReferenceException();
        // Matches on table name, the table-side counterpart of the entity check above.
        switch (tableDescriptor.TableName)
        {
            case TableDescriptorId.KnowledgeItem:
            case TableDescriptorId.Location:
            case TableDescriptorId.Reference:
            case TableDescriptorId.TaskItem:
                return true;
            default:
                return false;
        }
    }

    internal static RecycleBinEntityType GetRecycleBinEntityType(this CitaviEntity entity)
    {
        if (entity == null)
            throw new NullReferenceException();
        switch (entity)
        {
            case Reference _:
                return RecycleBinEntityType.Reference;
            case KnowledgeItem _:
                return RecycleBinEntityType.KnowledgeItem;
            case Location _:
                return RecycleBinEntityType.Location;
            case TaskItem _:
                return RecycleBinEntityType.TaskItem;
            default:
                throw new NotSupportedException(entity.GetType().Name + " not supported");
        }
    }

    internal static RecycleBinEntityType GetRecycleBinEntityType(
        this TableDescriptor tableDescriptor
    )
    {
        if (tableDescriptor == null)
            throw new NullReferenceException();
        switch (tableDescriptor.TableName)
        {
            case TableDescriptorId.Reference:
                return RecycleBinEntityType.Reference;
            case TableDescriptorId.KnowledgeItem:
                return RecycleBinEntityType.KnowledgeItem;
            case TableDescriptorId.Location:
                return RecycleBinEntityType.Location;
            case TableDescriptorId.TaskItem:
                return RecycleBinEntityType.TaskItem;
            default:
                throw new NotSupportedException($"{tableDescriptor.TableName} not supported");
        }
    }

    /// <summary>
    /// Picks the text shown for a deleted entity: short title, core statement, full name, or for a
    /// location its address.
    /// </summary>
    internal static string GetRecycleBinItemDescription(this CitaviEntity entity)
    {
        if (entity == null)
            throw new NullReferenceException();
        var description = string.Empty;
        switch (entity)
        {
            case Reference reference:
                description = reference.ShortTitle;
                break;
            case KnowledgeItem knowledgeItem:
                description = knowledgeItem.CoreStatement;
                break;
            case Location location:
                // A location with an address is described by the absolute URI without query or
                // fragment; otherwise its full name is used.
                if (!LinkedResource.IsNullOrEmpty(location.Address))
                {
                    description = location.Address.ToString(
                        UriFormatStyle.AbsoluteUriNoQueryOrFragment,
                        true
                    );
                }
                else
                {
                    description = location.FullName;
                }

                break;
            case TaskItem taskItem:
                description = taskItem.FullName;
                break;
            default:
                throw new NotSupportedException(entity.GetType().Name + " not supported");
        }

        // Null or empty text becomes "N/A", so every supported entity gets a non-empty
        // description.
        return string.IsNullOrEmpty(description) ? "N/A" : description;
    }

    /// <summary>
    /// Maps each entity type to its FullDesktop subset; any other enum value throws
    /// NotImplementedException.
    /// </summary>
    internal static CloudProjectSubset GetCloudProjectSubset(
        this RecycleBinEntityType entityType
    )
    {
        switch (entityType)
        {
            case RecycleBinEntityType.KnowledgeItem:
                return CloudProjectSubset.KnowledgeItemFullDesktop;
            case RecycleBinEntityType.Location:
                return CloudProjectSubset.LocationFullDesktop;
            case RecycleBinEntityType.Reference:
                return CloudProjectSubset.ReferenceFullDesktop;
            case RecycleBinEntityType.TaskItem:
                return CloudProjectSubset.TaskItemFullDesktop;
            default:
                throw new NotImplementedException();
        }
    }
}

/// <summary>
/// Thrown by GetCompressedEntityDataAsync when a requested item id has no row; the fixed message
/// asks the user to reload the recycle bin.
/// </summary>
public class RecycleBinItemNotFoundException : Exception
{
    public override string Message =>
        "One or more RecycleBinItem could not be found. It may was restored or deleted by another user. Please reload your RecycleBin information.";
}
