using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

/// <summary>
/// The resources other assemblies add to the ones SR searches.
/// </summary>
internal static partial class SR
{
    private static readonly Dictionary<string, ResourceManager> _addedResources = new Dictionary<string, ResourceManager>();

    /// <summary>
    /// Adds the resources of the given base name, searched after those already known; the
    /// assembly is found from the name when not given.
    /// </summary>
    internal static void AddResource(string name, Assembly assembly)
    {
        if (assembly == null)
        {
            assembly = Assembly.Load(name.Substring(0, name.LastIndexOf('.') > 0 ? name.LastIndexOf('.') : name.Length));
        }

        lock (_addedResources)
        {
            var manager = new ResourceManager(name, assembly);
            _addedResources[name] = manager;
            var managers = new List<ResourceManager>(ResourceManagers);
            managers.Add(manager);
            ResourceManagers = managers.ToArray();
        }
    }

    internal static void RemoveResource(string name)
    {
        lock (_addedResources)
        {
            ResourceManager manager;
            if (_addedResources.TryGetValue(name, out manager))
            {
                _addedResources.Remove(name);
                var managers = new List<ResourceManager>(ResourceManagers);
                managers.Remove(manager);
                ResourceManagers = managers.ToArray();
            }
        }
    }
}
