// Stand-in for WCF RIA Services (client): OperationBase, LoadOperation, LoadOperation<T>,
// SubmitOperation and DomainOperationException. On completion the callback runs; an
// error that neither marks as handled is thrown, as RIA does.
using System;
using System.Collections.Generic;

namespace System.ServiceModel.DomainServices.Client
{
    public abstract class OperationBase
    {
        private readonly Action<OperationBase> callback;

        internal OperationBase(Action<OperationBase> callback)
        {
            this.callback = callback;
        }

        public Exception Error { get; private set; }
        public bool HasError => Error != null;
        internal bool IsErrorHandled { get; private set; }

        public void MarkErrorAsHandled()
        {
            if (!HasError)
                throw new InvalidOperationException("The operation has no error to handle.");
            IsErrorHandled = true;
        }

        internal void Complete(Exception error)
        {
            Error = error;
            callback?.Invoke(this);
            if (HasError && !IsErrorHandled)
                throw Error;
        }
    }

    public class LoadOperation : OperationBase
    {
        internal LoadOperation(Action<OperationBase> callback)
            : base(callback)
        {
        }

        /// <summary>The entities the query returned (nothing is included with them), as held by the entity set.</summary>
        public IEnumerable<Entity> AllEntities { get; internal set; } = new Entity[0];
    }

    public sealed class LoadOperation<TEntity> : LoadOperation where TEntity : Entity
    {
        internal LoadOperation(Action<LoadOperation<TEntity>> callback)
            : base(callback == null ? null : op => callback((LoadOperation<TEntity>)op))
        {
        }
    }

    public sealed class SubmitOperation : OperationBase
    {
        internal SubmitOperation(Action<SubmitOperation> callback)
            : base(callback == null ? null : op => callback((SubmitOperation)op))
        {
        }
    }

    public class DomainOperationException : Exception
    {
        public DomainOperationException(string message, OperationErrorStatus status, Exception innerException = null)
            : base(message, innerException)
        {
            Status = status;
        }

        public OperationErrorStatus Status { get; }
    }
}
