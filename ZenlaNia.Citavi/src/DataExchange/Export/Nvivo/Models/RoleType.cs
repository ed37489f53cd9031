/*
 * Lists the ways one NVivo item relates to another, such as child, link or category assignment.
 */
namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public enum RoleType
    {
        Own,
        Child,
        Root,
        Shortcut,
        Relation,
        /// <summary>
        /// Value 5 has no member; AttributeValue is 6, and the rest follow up to HasSourceElement
        /// at 18.
        /// </summary>
        AttributeValue = 6,
        AssignedAttributeValue,
        Result,
        Link,
        RelateFrom,
        RelateTo,
        None,
        Category,
        AssignedCategory,
        Aggregate,
        Contains,
        IsAssignedTo,
        HasSourceElement,
    }
}
