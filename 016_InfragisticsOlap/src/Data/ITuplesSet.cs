using System.Collections.ObjectModel;

namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Represents the results of an internal query set.
    /// </summary>
    public interface ITuplesSet
    {
        /// <summary>
        /// Gets the tuples.
        /// </summary>
        /// <value>The tuples.</value>
        ReadOnlyCollection<ITuple> Tuples { get; }

        /// <summary>
        /// Gets the except members.
        /// </summary>
        /// <value>The except members.</value>
        OlapElementCollection<IMember> ExceptMembers { get; }
    }
}
