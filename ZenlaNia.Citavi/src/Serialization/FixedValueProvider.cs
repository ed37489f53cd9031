/*
 * Supplies a JSON.NET value provider that returns the object given at construction for every
 * target, so a property can serialize a fixed value. Writing a value back throws.
 */
using System;
using Newtonsoft.Json.Serialization;
namespace ZenlaNia.Citavi.Serialization
{
    public class FixedValueProvider : IValueProvider
    {     
        private readonly object value;

        public FixedValueProvider(object value)
        {
            this.value = value;
        }

        public object GetValue(object target)
        {
            return value;
        }

        public void SetValue(object target, object value)
        {
            throw new NotImplementedException("SetValue not implemented for fixed properties; set JsonProperty.Writable = false.");
        }
    }   
}
