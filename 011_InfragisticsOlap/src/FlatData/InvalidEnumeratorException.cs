using System;

namespace Infragistics.Olap.FlatData
{
    /// <summary>
    ///     Represents the exception that is thrown when an enumerator is invalid.
    /// </summary>
    public class InvalidEnumeratorException : Exception
    {
        /// <summary>
        ///     Initializes a new instance of <see cref="InvalidEnumeratorException"/> class.
        /// </summary>
        public InvalidEnumeratorException()
        {
        }

        /// <summary>
        ///      Initializes a new instance of <see cref="InvalidEnumeratorException"/> class using a specific message.
        /// </summary>
        /// <param name="message">The error message.</param>
        public InvalidEnumeratorException(string message)
            : base(message)
        {
        }

        /// <summary>
        ///    Initializes a new instance of <see cref="InvalidEnumeratorException"/> class using a specific message and an inner exception.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public InvalidEnumeratorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
