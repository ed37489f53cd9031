/*
 * Marker attributes for Swagger documentation: one gives a title, one marks an item to ignore, one
 * assigns a type name. Titles and ignore marks may go on classes, enums and properties; type names
 * only on classes and enums.
 */
using System;

namespace ZenlaNia.Azure.Swagger
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Property)]
    public class SwaggerAttribute : Attribute
    {
        public SwaggerAttribute(string title)
        {
            Title = title;
        }

        public string Title { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Property)]
    public class SwaggerIgnoreAttribute : Attribute
    {
        public SwaggerIgnoreAttribute()
        {

        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum)]
    public class SwaggerTypeAttribute : Attribute
    {
        public SwaggerTypeAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
