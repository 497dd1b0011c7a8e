// Stand-in for WCF RIA Services (client): Entity, the base of the generated client entities.
// Tracks its state in its EntitySet, captures the original values of [RoundtripOriginal] members
// on the first change, validates property values (Editable rule, an initial value only until its
// insert is sent; then the member's validation attributes: a failure throws), is filled from the
// service's rows without tracking, and as an IEditableObject undoes a grid's cancelled row edit.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace System.ServiceModel.DomainServices.Client
{
    public abstract class Entity : INotifyPropertyChanged, IEditableObject
    {
        private bool materializing;
        internal Dictionary<string, object> originalValues;
        // Counts the changes made to the entity, so a submit accepts only what it sent unchanged.
        internal int changeCount;
        // The member values, state and originals when an edit began; null outside an edit.
        private Tuple<Dictionary<string, object>, EntityState, Dictionary<string, object>> editStart;

        public event PropertyChangedEventHandler PropertyChanged;

        public EntityState EntityState { get; internal set; } = EntityState.Detached;

        internal EntitySet EntitySet { get; set; }

        /// <summary>The identity (key value) of the entity; null while it has none.</summary>
        public virtual object GetIdentity() => null;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaiseDataMemberChanging(string propertyName)
        {
            if (materializing || EntitySet == null || EntityState == EntityState.New)
                return;
            if ((EntitySet.Operations & EntitySetOperations.Edit) == 0)
                throw new InvalidOperationException($"This EntitySet of type '{GetType().FullName}' does not support the 'Edit' operation.");
            if (originalValues == null)
                originalValues = DataMembers(GetType()).Where(p => p.IsDefined(typeof(RoundtripOriginalAttribute), true))
                    .ToDictionary(p => p.Name, p => p.GetValue(this, null));
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            if (!materializing)
            {
                changeCount++;
                if (EntityState == EntityState.Unmodified)
                    EntityState = EntityState.Modified;
            }
            RaisePropertyChanged(propertyName);
        }

        protected void ValidateProperty(string propertyName, object value)
        {
            if (materializing)
                return;
            PropertyInfo property = GetType().GetProperty(propertyName);
            var editable = (EditableAttribute)Attribute.GetCustomAttribute(property, typeof(EditableAttribute));
            if (editable != null && !editable.AllowEdit &&
                !(editable.AllowInitialValue && (EntityState == EntityState.Detached ||
                    EntityState == EntityState.New && !EntitySet.EntityContainer.submitting.Contains(this))))
                throw new InvalidOperationException($"The property '{propertyName}' is read-only.");
            Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName });
        }

        // A grid and its row's bindings both begin and end the one edit: only the first begin counts.
        void IEditableObject.BeginEdit()
        {
            if (editStart == null)
                editStart = Tuple.Create(MemberValues(), EntityState, originalValues);
        }

        void IEditableObject.EndEdit() => editStart = null;

        /// <summary>Puts back the values of the edit's start; a change tracked by the edit alone is dropped.</summary>
        void IEditableObject.CancelEdit()
        {
            var start = editStart;
            editStart = null;
            if (start == null)
                return;
            materializing = true;
            try
            {
                foreach (PropertyInfo property in DataMembers(GetType()))
                    property.SetValue(this, start.Item1[property.Name], null);
            }
            finally
            {
                materializing = false;
            }
            if (EntityState == EntityState.Modified)
            {
                // An insert that landed during the edit leaves the entity unmodified.
                EntityState = start.Item2 == EntityState.New ? EntityState.Unmodified : start.Item2;
                originalValues = start.Item3;
            }
        }

        /// <summary>An instance of the same type holding the original values of the [RoundtripOriginal] members.</summary>
        internal Entity GetOriginal() =>
            originalValues == null ? null : Materialize(GetType(), originalValues);

        /// <summary>A detached instance of the same type holding this entity's current member values.</summary>
        internal Entity Copy() => Materialize(GetType(), MemberValues());

        private Dictionary<string, object> MemberValues() => DataMembers(GetType()).ToDictionary(p => p.Name, p => p.GetValue(this, null));

        internal static IEnumerable<PropertyInfo> DataMembers(Type type) =>
            type.GetProperties().Where(p => p.IsDefined(typeof(DataMemberAttribute), true) && p.CanWrite);

        /// <summary>Creates an entity of the given type from a row of member values, as deserialization does.</summary>
        internal static Entity Materialize(Type type, IDictionary<string, object> row)
        {
            var entity = (Entity)Activator.CreateInstance(type);
            entity.materializing = true;
            try
            {
                foreach (PropertyInfo property in DataMembers(type))
                {
                    if (!row.TryGetValue(property.Name, out object value))
                        continue;
                    property.SetValue(entity, ConvertValue(value, property.PropertyType), null);
                }
            }
            finally
            {
                entity.materializing = false;
            }
            return entity;
        }

        private static object ConvertValue(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (target.IsInstanceOfType(value))
                return value;
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
