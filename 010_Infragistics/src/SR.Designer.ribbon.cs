/*
 * Gives access to ribbon string resources through a ResourceManager. Its base name comes from the
 * first StringResourceLocationAttribute on the assembly. If the attribute is missing or of another
 * type, the static constructor throws InvalidOperationException, so the first use of the class
 * fails with a type initialization error and GetString cannot be called.
 */
using System.Resources;

internal static class SRRibbon
{
    private static System.Resources.ResourceManager _ResourceManager;

    private static System.Resources.ResourceManager ResourceManager
    {
        get { return _ResourceManager; }
        set { _ResourceManager = value; }
    }

    static SRRibbon()
    {
        System.Object[] attrs = typeof(SRRibbon).Assembly.GetCustomAttributes(typeof(Infragistics.StringResourceLocationAttribute), true);
        if ((attrs == null) || (attrs.Length == 0))
            throw new System.InvalidOperationException("Assembly is missing the StringResourceLocation attribute.");

        Infragistics.StringResourceLocationAttribute attrib = attrs[0] as Infragistics.StringResourceLocationAttribute;
        if (attrib == null)
            throw new System.InvalidOperationException("Error retrieving the StringResourceLocation attribute.");

        ResourceManager = new System.Resources.ResourceManager(attrib.Location, typeof(SRRibbon).Assembly);
    }

    internal static string GetString(string resourceName)
    {
        return ResourceManager.GetString(resourceName);
    }
}
