using System.Collections.ObjectModel;

namespace Infragistics.Olap.Data
{
    /// <summary>
    /// Represents the results of an internal query set.
    /// The <see cref="ExceptMembers"/> represents 
    /// the members of <see cref="ExceptMembers"/> that have to be 
    /// excluded from the set. With the result, these members are not 
    /// expanded.
    /// </summary>    
    public interface IMemberSet : IQuerySet
    {
        /// <summary>
        /// Gets the members.
        /// </summary>
        /// <value>The members.</value>
        ReadOnlyCollection<ITuple> Tuples { get; }       

        /// <summary>
        /// Gets the except members.
        /// </summary>
        /// <value>The except members.</value>
        OlapElementCollection<IMember> ExceptMembers { get; }

        ///<summary>
        ///Gets a flag which indicates whether the Parent member 
        /// appears in front of the child member.
        ///</summary>
        bool ParentInFront { get; }
    }
}
