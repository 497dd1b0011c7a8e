using System;

namespace Infragistics
{
    /// <summary>
    /// Names the base names of an assembly's string resources, separated by ';', in the order
    /// its SR class searches them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class StringResourceLocationAttribute : Attribute
    {
        public StringResourceLocationAttribute(string location)
        {
            Location = location;
        }

        public string Location { get; }
    }
}
