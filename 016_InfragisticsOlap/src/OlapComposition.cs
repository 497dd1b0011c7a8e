using System;
using System.Collections.Generic;
using System.Reflection;

namespace Infragistics.Olap
{
    /// <summary>
    /// The parts that make up one kind of OLAP object for one kind of connection settings. Each
    /// part is a class and the interfaces its constructor takes; a constructor argument comes from
    /// the parameters given to <see cref="ResolveOlapPart{T}"/> or, failing that, from another
    /// part of the composition.
    /// </summary>
    public class OlapComposition : IOlapComposition
    {
        private readonly List<KeyValuePair<Type, Type[]>> _parts = new List<KeyValuePair<Type, Type[]>>();

        public void AddOlapPart<T>(params Type[] interfaceConnectors) where T : class
        {
            if (typeof(T).IsInterface || typeof(T).IsAbstract)
            {
                throw new ArgumentException(OlapResources.GetString(OlapResources.ClassRequiredStringConstant));
            }

            this._parts.Add(new KeyValuePair<Type, Type[]>(typeof(T), interfaceConnectors));
        }

        public T ResolveOlapPart<T>(params object[] parameters) where T : class
        {
            return this.Create(typeof(T), parameters, new List<Type>()) as T;
        }

        private object Create(Type requested, object[] parameters, List<Type> building)
        {
            foreach (var part in this._parts)
            {
                if (!requested.IsAssignableFrom(part.Key) || building.Contains(part.Key))
                {
                    continue;
                }

                ConstructorInfo constructor = part.Key.GetConstructor(part.Value);
                if (constructor == null)
                {
                    throw new InvalidOperationException(OlapResources.GetString(OlapResources.MissingConstructorStringConstant));
                }

                building.Add(part.Key);
                var arguments = new object[part.Value.Length];
                for (int i = 0; i < part.Value.Length; i++)
                {
                    arguments[i] = Array.Find(parameters, p => part.Value[i].IsInstanceOfType(p))
                        ?? this.Create(part.Value[i], parameters, building);
                }

                building.Remove(part.Key);
                return constructor.Invoke(arguments);
            }

            return null;
        }
    }

    /// <summary>
    /// Resolves OLAP objects of type T through the composition registered for the type of the
    /// connection settings.
    /// </summary>
    public class OlapContainer<T> where T : class
    {
        private static readonly OlapContainer<T> _instance = new OlapContainer<T>();
        private readonly Dictionary<Type, IOlapComposition> _compositions = new Dictionary<Type, IOlapComposition>();

        public static OlapContainer<T> Instance
        {
            get { return _instance; }
        }

        public void Register(Type connectionSettingsType, IOlapComposition composition)
        {
            this._compositions[connectionSettingsType] = composition;
        }

        /// <summary>
        /// The settings are the first parameter the parts can take; the others follow.
        /// </summary>
        public T Resolve(IConnectionSettings settings, params object[] parameters)
        {
            IOlapComposition composition;
            if (!this._compositions.TryGetValue(settings.GetType(), out composition))
            {
                throw new NotSupportedException(OlapResources.GetString(OlapResources.NotSupportedObjectTypeStringConstant));
            }

            var allParameters = new List<object> { settings };
            allParameters.AddRange(parameters);
            return composition.ResolveOlapPart<T>(allParameters.ToArray());
        }
    }
}
