using System;
using System.ComponentModel;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents a contract for data providers.
    /// </summary>
    public interface IDataProvider
    {
        /// <summary>
        /// Occurs when loading a schema is completed.
        /// </summary>
        event EventHandler<LoadSchemaCompletedEventArgs> LoadSchemaCompleted;

        /// <summary>
        /// Occurs when loading the cubes is completed.
        /// </summary>
        event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted;

        /// <summary>
        /// Occurs when loading measure group dimensions is completed.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupDimensionsCompleted;

        /// <summary>
        /// Occurs when loading measure groups is completed.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupsCompleted;

        /// <summary>
        /// Occurs when loading measures is completed.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted;

        /// <summary>
        /// Occurs when loading dimensions is completed.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted;

        /// <summary>
        /// Occurs when loading members is completed.
        /// </summary>
        event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted;

        /// <summary>
        /// Gets the connection settings.
        /// </summary>
        IConnectionSettings ConnectionSettings { get; }

        /// <summary>
        /// Loads the schema.
        /// </summary>
        void LoadSchemaAsync();

        /// <summary>
        /// Loads the cubes.
        /// </summary>
        /// <param name="catalogName">Name of the catalog.</param>
        void LoadCubesAsync(string catalogName);

        /// <summary>
        /// Loads all the dimensions for cube.
        /// </summary>
        /// <param name="cube">The cube.</param>
        void LoadDimensionsAsync(ICube cube);

        /// <summary>
        /// Loads the measure group dimensions for all the measure groups from <paramref name="cube"/>.
        /// </summary>
        /// <param name="cube">The cube.</param>
        void LoadMeasureGroupDimensionsAsync(ICube cube);

        /// <summary>
        /// Loads the measure groups from specified <paramref name="cube" />.
        /// </summary>
        /// <param name="cube">The cube.</param>
        void LoadMeasureGroupsAsync(ICube cube);

        /// <summary>
        /// Loads the measures for cube.
        /// </summary>
        /// <param name="cube">The cube.</param>
        void LoadMeasuresAsync(ICube cube);

        /// <summary>
        /// Loads the members for the specified <paramref name="member"/>.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="member">The member.</param>
        void LoadMembersAsync(ICube cube, IMember member);

        /// <summary>
        /// Loads the members for the specified <paramref name="filterMember"/>.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="filterMember">The filter member where members should be added.</param>
        void LoadMembersAsync(ICube cube, IFilterMember filterMember);

        /// <summary>
        /// Loads the members for level.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="level">The level.</param>
        void LoadMembersAsync(ICube cube, ILevel level);

        /// <summary>
        /// Loads the members for hierarchy.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="hierarchy">The hierarchy.</param>
        void LoadMembersAsync(ICube cube, IHierarchy hierarchy);

        /// <summary>
        /// Loads the members.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="filterViewModel">The filter view model.</param>
        /// <param name="memberUniqueName">The unique name of member.</param>
		/// <param name="treeOpValue">The tree op value.</param>
        /// <param name="action">The action on result.</param>
        void LoadMembers(ICube cube, IFilterViewModel filterViewModel, string memberUniqueName, int treeOpValue, Action<IFilterViewModel, PrefilteredMemberInfo> action);
    }
}
