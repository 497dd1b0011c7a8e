// Stand-in for WCF RIA Services (client): EntityKey, the value-equal identity of an entity with a
// composite key.
using System;
using System.Linq;

namespace System.ServiceModel.DomainServices.Client
{
    public sealed class EntityKey : IEquatable<EntityKey>
    {
        private readonly object[] values;

        private EntityKey(object[] values)
        {
            this.values = values;
        }

        public static EntityKey Create(params object[] keyValues)
        {
            if (keyValues == null || keyValues.Length == 0 || keyValues.Any(v => v == null))
                throw new ArgumentNullException(nameof(keyValues));
            return new EntityKey((object[])keyValues.Clone());
        }

        public bool Equals(EntityKey other) => other != null && values.SequenceEqual(other.values);

        public override bool Equals(object obj) => Equals(obj as EntityKey);

        public override int GetHashCode() => values.Aggregate(17, (h, v) => h * 31 + v.GetHashCode());

        public override string ToString() => "{" + string.Join(",", values) + "}";
    }
}
