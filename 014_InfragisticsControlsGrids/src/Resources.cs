using System.Resources;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// The grid's string resources (Resources.resx, embedded under this class's full name).
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager Manager =
            new ResourceManager("Infragistics.Controls.Grids.Resources", typeof(Resources).Assembly);

        /// <summary>Gets the text for a key in the current UI culture.</summary>
        public static string GetString(string name)
        {
            return Manager.GetString(name);
        }
    }
}
