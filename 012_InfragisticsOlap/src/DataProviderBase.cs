/*
 * Forms the base for data providers that load an OLAP schema asynchronously. Subclasses implement
 * the Load...Async methods and build cubes, dimensions, hierarchies, levels, members and filter
 * members through the protected static helpers, which write into those objects' internal lists.
 * Each finished load is reported through the matching On... method, which raises the public
 * completion event. The helpers throw ArgumentNullException on null input. Measure groups and
 * dimensions must be added to a cube before AddMeasureGroupDimensions can link them.
 */
using System;
using System.Collections.Generic;
using Infragistics.Olap.Data;
using System.ComponentModel;
using Member = Infragistics.Olap.Data.Base.Member;
using Level = Infragistics.Olap.Data.Base.Level;
using Cube = Infragistics.Olap.Data.Base.Cube;
using Dimension = Infragistics.Olap.Data.Base.Dimension;
using Hierarchy = Infragistics.Olap.Data.Base.Hierarchy;

namespace Infragistics.Olap
{
	/// <summary>
	/// Only the hierarchy overload of LoadMembersAsync and LoadMembers have bodies here; every
	/// other load method is abstract.
	/// </summary>
	public abstract class DataProviderBase : IDataProvider
	{
		#region Public members

		#region Abstract

		public abstract IConnectionSettings ConnectionSettings { get; }

		public abstract void LoadSchemaAsync();

		public abstract void LoadCubesAsync(string catalogName);

		public abstract void LoadMeasureGroupDimensionsAsync(Infragistics.Olap.Data.ICube cube);

		public abstract void LoadDimensionsAsync(Infragistics.Olap.Data.ICube cube);

		public abstract void LoadMeasureGroupsAsync(Infragistics.Olap.Data.ICube cube);

		public abstract void LoadMeasuresAsync(Infragistics.Olap.Data.ICube cube);

		public abstract void LoadMembersAsync(Infragistics.Olap.Data.ICube cube, Infragistics.Olap.Data.IMember member);

		public abstract void LoadMembersAsync(Infragistics.Olap.Data.ICube cube, Infragistics.Olap.Data.IFilterMember filterMember);

		public abstract void LoadMembersAsync(Infragistics.Olap.Data.ICube cube, Infragistics.Olap.Data.ILevel level);

		/// <summary>
		/// Loads the root level of the hierarchy and reports the hierarchy as loaded.
		/// </summary>
		public virtual void LoadMembersAsync(Infragistics.Olap.Data.ICube cube, Infragistics.Olap.Data.IHierarchy hierarchy)
		{
			// Only the first level of the hierarchy is requested; deeper levels are not loaded by
			// this call.
			LoadMembersAsync(cube, hierarchy.Levels[0]);
			// Raised as soon as the level call returns, with no error, not cancelled and the
			// hierarchy as UserState so listeners can tell which hierarchy it was.
			OnLoadMembersCompleted(new AsyncCompletedEventArgs(null, false, hierarchy));
		}

		#endregion // Abstract

		#region Events

		public event EventHandler<LoadSchemaCompletedEventArgs> LoadSchemaCompleted;

		public event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted;

		public event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupDimensionsCompleted;

		public event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupsCompleted;

		public event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted;

		public event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted;

		public event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted;

		/// <summary>
		/// The base implementation does nothing and never calls the action, so a provider that
		/// relies on this path has to override it.
		/// </summary>
		public virtual void LoadMembers(Infragistics.Olap.Data.ICube cube, IFilterViewModel filterViewModel, string memberUniqueName, int treeOpValue, Action<IFilterViewModel, PrefilteredMemberInfo> action)
		{

		}

		#endregion // Events

		#region Methods

		#region Methods (Schema Management)

		/// <summary>
		/// Both arguments are checked before the schema's internal cube list is touched, so a
		/// failed call leaves the schema unchanged.
		/// </summary>
		protected static void AddCube(Infragistics.Olap.Data.Base.OlapSchema schema, Infragistics.Olap.Data.ICube cube)
		{
			if (schema == null)
			{
				throw new ArgumentNullException("schema");
			}
			if (cube == null)
			{
				throw new ArgumentNullException("cube");
			}

			schema.CubesCollection.Add(cube);
		}

		protected static void ClearCubes(Infragistics.Olap.Data.Base.OlapSchema schema)
		{
			if (schema == null)
			{
				throw new ArgumentNullException("schema");
			}

			schema.CubesCollection.Clear();
		}

		#endregion // Methods (Schema Management)

		#region Methods (Cube Management)

		/// <summary>
		/// Adds to the cube's internal dimension list only; linking the dimension to a measure
		/// group is done separately by AddMeasureGroupDimensions.
		/// </summary>
		protected static void AddDimension(Cube cube, IDimension dimension)
		{
			if (cube == null)
			{
				throw new ArgumentNullException("cube");
			}
			if (dimension == null)
			{
				throw new ArgumentNullException("dimension");
			}

			cube.DimensionsCollection.Add(dimension);
		}

		protected static void AddMeasureGroupDimensions(Cube cube, string measureGroupUniqueName, string dimensionUniqueName)
		{
			if (cube == null)
			{
				throw new ArgumentNullException("cube");
			}

			// Both lookups take the first item whose unique name matches exactly (ordinal,
			// case-sensitive string equality); if either name is not found the call quietly does
			// nothing.
			IMeasureGroup measureGroup = null;
			foreach (IMeasureGroup mg in cube.MeasureGroups)
			{
				if (mg.UniqueName == measureGroupUniqueName)
				{
					measureGroup = mg;
					break;
				}
			}
			IDimension dimension = null;
			foreach (IDimension d in cube.Dimensions)
			{
				if (d.UniqueName == dimensionUniqueName)
				{
					dimension = d;
					break;
				}
			}

			if (measureGroup != null && dimension != null)
			{
				// A known group gets the dimension appended only once; a new group gets a fresh
				// one-item list. E.g. linking group "Sales" to "Date", "Date" and "Store" leaves
				// the list [Date, Store].
				if (cube.MeasureGroupDimensions.ContainsKey(measureGroup))
				{
					List<IDimension> dimensions = cube.MeasureGroupDimensions[measureGroup];
					if (!dimensions.Contains(dimension))
					{
						dimensions.Add(dimension);
					}
				}
				else
				{
					cube.MeasureGroupDimensions.Add(measureGroup, new List<IDimension>(new IDimension[] { dimension }));
				}
			}
		}

		protected static void AddMeasureGroup(Cube cube, IMeasureGroup measureGroup)
		{
			if (cube == null)
			{
				throw new ArgumentNullException("cube");
			}
			if (measureGroup == null)
			{
				throw new ArgumentNullException("measureGroup");
			}

			cube.MeasureGroupsCollection.Add(measureGroup);
		}

		#endregion // Methods (Cube Management)

		#region Methods (Member Management)

		protected static void AddMember(Member parentMember, IMember member)
		{
			if (parentMember == null)
			{
				throw new ArgumentNullException("parentMember");
			}
			if (member == null)
			{
				throw new ArgumentNullException("member");
			}

			parentMember.MembersCollection.Add(member);
		}

		protected static void RemoveMember(Member parentMember, IMember member)
		{
			if (parentMember == null)
			{
				throw new ArgumentNullException("parentMember");
			}
			if (member == null)
			{
				throw new ArgumentNullException("member");
			}

			parentMember.MembersCollection.Remove(member);
		}

		protected static void RemoveMember(Level parentLevel, IMember member)
		{
			if (parentLevel == null)
			{
				throw new ArgumentNullException("parentLevel");
			}
			if (member == null)
			{
				throw new ArgumentNullException("member");
			}

			parentLevel.MembersCollection.Remove(member);
		}

		protected static void RemoveFilterMember(FilterViewModelBase filterViewModel, IFilterMember filterMember)
		{
			if (filterViewModel == null)
			{
				throw new ArgumentNullException("filterViewModel");
			}
			if (filterMember == null)
			{
				throw new ArgumentNullException("filterMember");
			}

			// Removes from the view model's internal filter member list, not from a parent filter
			// member's children.
			filterViewModel.FilterMembersCollection.Remove(filterMember);
		}

		#endregion // Methods (Member Management)

		#region Methods (Measure Management)

		protected static void AddMeasure(Cube cube, IMeasure measure)
		{
			if (cube == null)
			{
				throw new ArgumentNullException("cube");
			}
			if (measure == null)
			{
				throw new ArgumentNullException("measure");
			}

			cube.MeasuresCollection.Add(measure);
		}

		#endregion // Methods (Measure Management)

		#region Methods (Dimension Management)

		protected static void AddHierarchy(Dimension dimension, IHierarchy hierarchy)
		{
			if (dimension == null)
			{
				throw new ArgumentNullException("dimension");
			}
			if (hierarchy == null)
			{
				throw new ArgumentNullException("hierarchy");
			}
			// The hierarchy must already point to this dimension as its parent; a mismatch throws
			// a plain Exception with no message before anything is added.
			if (dimension != hierarchy.ParentDimension)
			{
				throw new Exception();
			}

			dimension.HierarchiesCollection.Add(hierarchy);
		}

		protected static void AddLevel(Hierarchy hierarchy, ILevel level)
		{
			if (hierarchy == null)
			{
				throw new ArgumentNullException("hierarchy");
			}
			if (level == null)
			{
				throw new ArgumentNullException("level");
			}
			// Same rule as AddHierarchy: the level must already name this hierarchy as its parent,
			// otherwise a plain Exception is thrown.
			if (level.ParentHierarchy != hierarchy)
			{
				throw new Exception();
			}

			hierarchy.LevelsCollection.Add(level);
		}

		protected static void AddMember(Level level, IMember member)
		{
			if (level == null)
			{
				throw new ArgumentNullException("level");
			}
			if (member == null)
			{
				throw new ArgumentNullException("member");
			}

			level.MembersCollection.Add(member);
		}

		#endregion // Methods (Dimension Management)

		#region Methods (Member Lazy Loading Management)

		protected static void ClearMemberChildren(Level level)
		{
			if (level == null)
			{
				throw new ArgumentNullException("level");
			}

			// Empties the level's member list so a later AddMember(Level, IMember) starts from an
			// empty list.
			level.MembersCollection.Clear();
		}

		protected static void ClearMemberChildren(Member parentMember)
		{
			if (parentMember == null)
			{
				throw new ArgumentNullException("parentMember");
			}

			// Empties only this member's direct child list; grandchildren stay attached to the
			// removed children.
			parentMember.MembersCollection.Clear();
		}

		#endregion // Methods (Member Lazy Loading Management)

		#region Methods (Member Lazy Loaded Flagging)

		/// <summary>
		/// Sets the value of <see cref="Infragistics.Olap.Data.Base.Member.DrilledDown"/> property.
		/// </summary>
		/// <param name="member">Member to apply to.</param>
		/// <param name="drilled">Value to set.</param>
		/// <exception cref="System.ArgumentNullException">If member is a null reference.</exception>
		protected internal static void SetMemberDrilledDown(Member member, bool drilled)
		{
			// Being protected internal, this and the two setters below can also be called by any
			// code in this assembly, not only by derived providers.
			if (member == null)
			{
				throw new ArgumentNullException("member");
			}

			member.DrilledDown = drilled;
		}

		/// <summary>
		/// Sets the value of <see cref="Infragistics.Olap.Data.Base.Member.ParentSameAsPrevious"/> property.
		/// </summary>
		/// <param name="member">Member to apply to.</param>
		/// <param name="parentSameAsPrevious">Value to set.</param>
		/// <exception cref="System.ArgumentNullException">If member is a null reference.</exception>
		protected internal static void SetMemberParentSameAsPrevious(Member member, bool parentSameAsPrevious)
		{
			if (member == null)
			{
				throw new ArgumentNullException("member");
			}

			member.ParentSameAsPrevious = parentSameAsPrevious;
		}

		/// <summary>
		/// Sets the value of <see cref="Infragistics.Olap.Data.Base.Member.IsTotal"/> property.
		/// </summary>
		/// <param name="member">Member to apply to.</param>
		/// <param name="isTotal">Value to set.</param>
		/// <exception cref="System.ArgumentNullException">If member is a null reference.</exception>
		protected internal static void SetMemberIsTotal(Member member, bool isTotal)
		{
			if (member == null)
			{
				throw new ArgumentNullException("member");
			}

			member.IsTotal = isTotal;
		}

		#endregion // Methods (Member Lazy Loaded Flagging)

		#region Methods (Raising Events)

		protected void OnLoadSchemaCompleted(LoadSchemaCompletedEventArgs args)
		{
			// Each On... method checks for subscribers first, so raising with no handlers does
			// nothing; handlers run synchronously on the calling thread.
			if (LoadSchemaCompleted != null)
			{
				LoadSchemaCompleted(this, args);
			}
		}

		protected void OnLoadCubesCompleted(LoadCubesCompletedEventArgs args)
		{
			if (LoadCubesCompleted != null)
			{
				LoadCubesCompleted(this, args);
			}
		}

		protected void OnLoadMeasureGroupDimensionsCompleted(AsyncCompletedEventArgs args)
		{
			if (LoadMeasureGroupDimensionsCompleted != null)
			{
				LoadMeasureGroupDimensionsCompleted(this, args);
			}
		}

		protected void OnLoadMeasureGroupsCompleted(AsyncCompletedEventArgs args)
		{
			if (LoadMeasureGroupsCompleted != null)
			{
				LoadMeasureGroupsCompleted(this, args);
			}
		}

		protected void OnLoadMeasuresCompleted(AsyncCompletedEventArgs args)
		{
			if (LoadMeasuresCompleted != null)
			{
				LoadMeasuresCompleted(this, args);
			}
		}

		protected void OnLoadDimensionsCompleted(AsyncCompletedEventArgs args)
		{
			if (LoadDimensionsCompleted != null)
			{
				LoadDimensionsCompleted(this, args);
			}
		}

		protected void OnLoadMembersCompleted(AsyncCompletedEventArgs args)
		{
			// Also raised by the hierarchy overload of LoadMembersAsync.
			if (LoadMembersCompleted != null)
			{
				LoadMembersCompleted(this, args);
			}
		}

		#endregion // Methods (Raising Events)

		#endregion // Methods

		#endregion // Public members
	}
}
