namespace Infragistics.Olap
{
    /// <summary>
    /// An interface used by consuming clients.
    /// </summary>
    public interface IOlapConnection
    {
        /// <summary>
        /// Gets the connection settings.
        /// </summary>
        /// <value>The connection settings.</value>
        IConnectionSettings ConnectionSettings { get; }
    }
}
