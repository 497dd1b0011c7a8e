namespace Infragistics.Olap.FlatData
{
	using System;

	/// <summary>
	/// Exception type for an enumerator that cannot be used.
	/// </summary>
	public class InvalidEnumeratorException : System.Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidEnumeratorException"/> class.
		/// </summary>
		public InvalidEnumeratorException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidEnumeratorException"/> class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public InvalidEnumeratorException(string message)
            : base(message)
		{
		}

		/// <summary>
		/// Keeps the causing exception as InnerException.
		/// </summary>
		public InvalidEnumeratorException(string message, Exception innerException)
            : base(message, innerException)
		{
		}
	}
}
