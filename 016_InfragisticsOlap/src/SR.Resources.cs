using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

/// <summary>
/// The resources other assemblies add to the ones SR searches (FlatDataSource.RegisterResources).
/// </summary>
internal static partial class SR
{
    private static readonly Dictionary<string, List<ResourceManager>> _addedResources = new Dictionary<string, List<ResourceManager>>();

    /// <summary>
    /// Adds the string resources of the assembly whose names start with the given namespace; they
    /// are searched before those already known, so they can localize them. The assembly is loaded
    /// by that name when not given.
    /// </summary>
    internal static void AddResource(string name, Assembly assembly)
    {
        if (assembly == null)
        {
            assembly = Assembly.Load(name);
        }

        var added = new List<ResourceManager>();
        foreach (var resourceName in assembly.GetManifestResourceNames())
        {
            if (resourceName.StartsWith(name, StringComparison.Ordinal) && resourceName.EndsWith(".resources", StringComparison.Ordinal))
            {
                added.Add(new ResourceManager(resourceName.Substring(0, resourceName.Length - ".resources".Length), assembly));
            }
        }

        lock (_addedResources)
        {
            RemoveResource(name);
            _addedResources[name] = added;
            var managers = new List<ResourceManager>(added);
            managers.AddRange(ResourceManagers);
            ResourceManagers = managers.ToArray();
        }
    }

    /// <summary>
    /// Removes the resources added for the given namespace.
    /// </summary>
    internal static void RemoveResource(string name)
    {
        lock (_addedResources)
        {
            List<ResourceManager> added;
            if (_addedResources.TryGetValue(name, out added))
            {
                _addedResources.Remove(name);
                var managers = new List<ResourceManager>(ResourceManagers);
                managers.RemoveAll(added.Contains);
                ResourceManagers = managers.ToArray();
            }
        }
    }
}
