/*
 * Wraps an OLAP member as a node in a filter tree, tracking whether it is expanded, whether its
 * children are loaded, and a tri-state selection kept consistent across the tree. Child nodes live
 * in a lazily created observable list that callers only see through a read-only wrapper, and
 * adding, removing or clearing children raises a FilterMembers change notice. Setting IsSelected
 * pushes a definite value down to the children and then recomputes the parent as true, false or
 * null for mixed, and each setter raises PropertyChanged only on an actual change.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Infragistics.Olap.Data.Base
{
	public class FilterMember : IFilterMember
	{
		private bool _isExpanded;
		private bool _isLoaded;
		private bool? _isSelected;
		private ObservableCollection<IFilterMember> _internalFilterMembers;
		private ReadOnlyObservableCollection<IFilterMember> _filterMembers;

		private const string FilterMembersPropertyName = "FilterMembers";
		private const string IsExpandedPropertyName = "IsExpanded";
		private const string IsLoadedPropertyName = "IsLoaded";

		public FilterMember(IFilterViewModel filterViewModel, IFilterMember parent, IMember member)
		{
			FilterViewModel = filterViewModel;
			// Root members start selected, and children take their parent's current state, which
			// may be null. This runs before ParentMember is assigned, so UpdateParentState leaves
			// the parent untouched during construction.
			IsSelected = (parent != null) ? parent.IsSelected : true;
			ParentMember = parent;
			Member = member;
		}

		#region IFilterMember members

		public string Name
		{
			get { return Member.Name; }
		}

		public string UniqueName
		{
			get { return Member.UniqueName; }
		}

		public string Caption
		{
			get { return Member.Caption; }
		}

		public IMember Member { get; private set; }

		public ReadOnlyObservableCollection<IFilterMember> FilterMembers
		{
			get { return _filterMembers; }
		}

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				if (_isExpanded != value)
				{
					_isExpanded = value;
					// Expanding a node expands every ancestor through the parent's own setter, but
					// collapsing leaves ancestors as they are.
					if (_isExpanded && ParentMember != null)
					{
						ParentMember.IsExpanded = true;
					}
					OnPropertyChanged(IsExpandedPropertyName);
				}
			}
		}

		public bool? IsSelected
		{
			get { return _isSelected; }
			set
			{
				if (_isSelected != value)
				{
					_isSelected = value;
					// Children are updated before the parent is recomputed, and the notice for
					// this node is raised last.
					UpdateChildrenState(_isSelected);
					UpdateParentState();
					OnPropertyChanged("IsSelected");
				}
			}
		}

		public bool IsLoaded
		{
			get { return _isLoaded; }
			set
			{
				if (_isLoaded != value)
				{
					_isLoaded = value;
					OnPropertyChanged(IsLoadedPropertyName);
				}
			}
		}

		public bool HasChildren
		{
			// An unloaded node can still report children through Member.ChildCount, before any
			// child nodes have been added.
			get { return (FilterMembers != null && FilterMembers.Count > 0) || Member.ChildCount > 0; }
		}

		public IFilterMember ParentMember { get; private set; }

		public IFilterViewModel FilterViewModel { get; private set; }
		#endregion

		/// <summary>
		/// Gets the observable collection of <see cref="IFilterMember"/>.
		/// </summary>
		internal ObservableCollection<IFilterMember> InternalFilterMembers
		{
			get
			{
				// FilterMembers stays null until this getter first runs, because the read-only
				// wrapper is created here over the same list.
				if (_internalFilterMembers == null)
				{
					_internalFilterMembers = new ObservableCollection<IFilterMember>();
					_filterMembers = new ReadOnlyObservableCollection<IFilterMember>(_internalFilterMembers);
				}
				return _internalFilterMembers;
			}
		}

		#region Public methods

		public void AddFilterMember(IFilterMember filterMember)
		{
			if (filterMember == null)
			{
				throw new ArgumentNullException("filterMember");  
			}
			lock (InternalFilterMembers)
			{
				InternalFilterMembers.Add(filterMember);
				OnPropertyChanged(FilterMembersPropertyName);
			}
		}

		public void AddFilterMembers(ObservableCollection<IFilterMember> filterMembers)
		{
			if (filterMembers == null)
			{
				throw new ArgumentNullException("filterMembers");
			}
			lock (InternalFilterMembers)
			{
				foreach (IFilterMember filterMember in filterMembers)
				{
					InternalFilterMembers.Add(filterMember);
				}
				OnPropertyChanged(FilterMembersPropertyName);
			}
		}

		public void ClearFilterMembers()
		{
			lock (InternalFilterMembers)
			{
				// The notice is raised only when something was actually removed, so clearing an
				// empty list is silent.
				if (InternalFilterMembers != null && InternalFilterMembers.Count > 0)
				{
					InternalFilterMembers.Clear();
					OnPropertyChanged(FilterMembersPropertyName);
				}
			}
		}

		public void RemoveFilterMember(IFilterMember filterMember)
		{
			if (filterMember == null)
			{
				throw new ArgumentNullException("filterMember");
			}
			
			InternalFilterMembers.Remove(filterMember);
			OnPropertyChanged(FilterMembersPropertyName);
		}

	#endregion
		#region Private helper methods

		private void UpdateChildrenState(bool? isSelected)
		{
			// A null (mixed) state is not pushed down, so children keep their own selections.
			if (FilterMembers != null && isSelected.HasValue)
			{
				foreach (FilterMember filterMember in FilterMembers)
				{
					filterMember.IsSelected = isSelected;
				}
			}
		}

		private void UpdateParentState()
		{
			if (ParentMember != null)
			{
				// One indeterminate child makes the parent indeterminate at once, without checking
				// the siblings.
				if (IsSelected == null)
				{
					ParentMember.IsSelected = null;
					return;
				}
				// For example, siblings true and false set the parent to null, while all true sets
				// it to true, and that assignment recurses further up through the parent's setter.
				foreach (var member in ParentMember.FilterMembers)
				{
					if (member.IsSelected != IsSelected)
					{
						ParentMember.IsSelected = null;
						return;
					}
				}
				ParentMember.IsSelected = IsSelected;
			}
		}
		#endregion

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
