namespace Infragistics.Olap
{
    /// <summary>
    /// Specifies the type of an item in the metadata tree.
    /// </summary>
    public enum ItemTypes
    {
        /// <summary>
        /// A cube.
        /// </summary>
        Cube,

        /// <summary>
        /// A dimension.
        /// </summary>
        Dimension,

        /// <summary>
        /// A group.
        /// </summary>
        Group,

        /// <summary>
        /// A user defined hierarchy.
        /// </summary>
        UserDefinedHierarchy,

        /// <summary>
        /// A system enabled hierarchy.
        /// </summary>
        SystemEnabledHierarchy,

        /// <summary>
        /// A parent-child hierarchy.
        /// </summary>
        ParentChildHierarchy,

        /// <summary>
        /// A measure.
        /// </summary>
        Measure,

        /// <summary>
        /// A level of the first kind.
        /// </summary>
        Level1,

        /// <summary>
        /// A level of the second kind.
        /// </summary>
        Level2,

        /// <summary>
        /// A level of the third kind.
        /// </summary>
        Level3,

        /// <summary>
        /// A level of the fourth kind.
        /// </summary>
        Level4,

        /// <summary>
        /// A level of the fifth kind.
        /// </summary>
        Level5
    }
}
