namespace Infragistics.Olap.Data.Base
{
    /// <summary>
    /// A group of measures of a cube.
    /// </summary>
    public class MeasureGroup : IMeasureGroup
    {
        public MeasureGroup(string name, string uniqueName, string caption, string description)
        {
            this.Name = name;
            this.UniqueName = uniqueName;
            this.Caption = caption;
            this.Description = description;
        }

        public string Name { get; private set; }

        public string UniqueName { get; private set; }

        public string Caption { get; private set; }

        public string Description { get; private set; }
    }
}
