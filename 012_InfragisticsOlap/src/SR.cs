using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

/// <summary>
/// Provides access to the string resources of the assembly.
/// </summary>
internal static partial class SR
{
    private static ResourceManager[] _ResourceManagers;

    /// <summary>
    /// Gets or sets the resource managers that are searched for strings.
    /// </summary>
    private static ResourceManager[] ResourceManagers
    {
        get { return _ResourceManagers; }
        set { _ResourceManagers = value; }
    }

    static SR()
    {
        Assembly assembly = typeof(SR).Assembly;
        // A missing attribute fails the static constructor, and every later use of SR then throws
        // TypeInitializationException.
        object[] attributes = assembly.GetCustomAttributes(typeof(Infragistics.StringResourceLocationAttribute), true);
        if (attributes == null || attributes.Length == 0)
        {
            throw new InvalidOperationException("Assembly is missing the StringResourceLocation attribute.");
        }

        var locationAttribute = attributes[0] as Infragistics.StringResourceLocationAttribute;
        if (locationAttribute == null)
        {
            throw new InvalidOperationException("Error retrieving the StringResourceLocation attribute.");
        }

        var managers = new List<ResourceManager>();
        // Locations are separated by ';'; empty entries, such as a trailing separator, are
        // skipped.
        foreach (string location in locationAttribute.Location.Split(';'))
        {
            if (!string.IsNullOrEmpty(location))
            {
                // Managers are searched in the order the locations are listed.
                managers.Add(new ResourceManager(location, assembly));
            }
        }

        ResourceManagers = managers.ToArray();
    }

    /// <summary>
    /// Gets the string resource with the specified name from the first resource manager that holds it.
    /// </summary>
    /// <param name="resourceName">The name of the resource.</param>
    /// <returns>The resource string or <c>null</c> if it is not found.</returns>
    internal static string GetString(string resourceName)
    {
        // The first manager that returns a non-null string wins, so earlier locations override
        // later ones for the same name.
        foreach (ResourceManager manager in ResourceManagers)
        {
            string text = manager.GetString(resourceName);
            if (text != null)
            {
                return text;
            }
        }

        return null;
    }

    /// <summary>
    /// Gets the string resource with the specified name and formats it with the specified arguments.
    /// </summary>
    /// <param name="resourceName">The name of the resource.</param>
    /// <param name="args">The format arguments.</param>
    /// <returns>The formatted resource string or <c>null</c> if it is not found.</returns>
    internal static string GetString(string resourceName, params object[] args)
    {
        string text = GetString(resourceName);
        // Formatting is skipped for missing text, no arguments, or text of two characters or less.
        if (text != null && args != null && args.Length > 0 && text.Length > 2)
        {
            try
            {
                // A null format provider makes string.Format use the current culture.
                IFormatProvider provider = null;
                // If formatting throws, the unformatted resource text is returned.
                text = string.Format(provider, text, args);
            }
            catch
            {
            }
        }

        return text;
    }
}
