// Stand-in for Unosquare Swan's JsonPropertyAttribute, written for this project with only the
// members the program calls. It is a plain marker: nothing in this library reads it.
using System;

namespace Swan.Formatters
{
    /// <summary>Names the JSON property a member maps to.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class JsonPropertyAttribute : Attribute
    {
        public JsonPropertyAttribute(string propertyName)
        {
        }
    }
}
