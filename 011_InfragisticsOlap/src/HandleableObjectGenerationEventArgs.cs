using System;

namespace Infragistics.Olap
{
    /// <summary>
    ///     Represents an event that can be used by anObjectProvider to explicitly create a new object of the specified type.
    /// </summary>
    public class HandleableObjectGenerationEventArgs : HandleableEventArgs
    {
        /// <summary>
        ///     Gets or sets the object being created.
        /// </summary>
        /// <remarks>
        ///     This property does not need to be set if <see cref="HandleableEventArgs.Handled"/> property is false.
        ///     In that case the object will be created using default routine.
        /// </remarks>
        public object NewObject { get; set; }

        /// <summary>
        ///     Gets the type of the object that needs to be created.
        /// </summary>
        /// <remarks>
        ///     If this property is set, the type of the created object should match this type (e.g. the created object should be assignable to the type).
        ///     The <see cref="ObjectType"/> property and <see cref="CollectionType"/> can not be set to a non-null reference simultaneously.
        /// </remarks>
        public Type ObjectType { get; protected internal set; }

        /// <summary>
        ///     Gets the type of the collection the created object will be added to.
        /// </summary>
        /// <remarks>
        ///     If this property is set, the type of the created object should match the element type of the collection (e.g. the created object should be assignable to that type).
        ///     The <see cref="ObjectType"/> property and <see cref="CollectionType"/> can not be set to a non-null reference simultaneously.
        /// </remarks>
        public Type CollectionType { get; protected internal set; }
    }
}
