namespace Infragistics.Olap
{
    /// <summary>
    /// Class that contains information regarding filtered member and its parent in the case of member filtration.
    /// </summary>
    public class PrefilteredMemberInfo
    {
        /// <summary>
        /// Gets or sets the unique name of the member.
        /// </summary>
        /// <value>The unique name of the member.</value>
        public string UniqueName { get; set; }

        /// <summary>
        /// Gets or sets a value specifying whether the member selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if the member selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets the child of the member.
        /// </summary>
        /// <value>The child member.</value>
        public PrefilteredMemberInfo Child { get; set; }

        /// <summary>
        /// Gets or sets the parent member instance.
        /// </summary>
        /// <value>The parent member instance.</value>
        public PrefilteredMemberInfo Parent { get; set; }
    } // PrefilteredMemberInfo
}
