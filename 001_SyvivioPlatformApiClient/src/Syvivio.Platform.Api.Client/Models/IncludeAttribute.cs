using System;

namespace Syvivio.Platform.Api.Client.Models
{
    /// <summary>
    /// Marks a property that the API returns only when its name is sent in the "include" query parameter
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IncludeAttribute : Attribute
    {
        public string Name { get; }

        public IncludeAttribute(string name)
        {
            Name = name;
        }
    }
}
