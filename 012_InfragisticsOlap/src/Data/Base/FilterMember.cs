/*
 * Models one node of a filter tree with a tri-state check box. Selecting a node pushes the value
 * down to its loaded children and then recomputes the parent, which becomes null when the children
 * disagree. Children are added in batches after loading, and expanding a node also expands every
 * ancestor. Property changes are reported through INotifyPropertyChanged so bound views can
 * refresh.
 */
using System;

using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Infragistics.Olap.Data.Base
{
	public class FilterMember : IFilterMember, INotifyPropertyChanged
	{
		#region Private members

		private const string FilterMembersPropertyName = "FilterMembers";
		private const string IsExpandedPropertyName = "IsExpanded";
		private const string IsLoadedPropertyName = "IsLoaded";

		private bool _isExpanded;
		private bool _isLoaded;
		private bool? _isSelected;
		private ObservableCollection<IFilterMember> _internalFilterMembers;
		private ReadOnlyObservableCollection<IFilterMember> _filterMembers;

		#endregion // Private members


		#region Constructors

		public FilterMember( IFilterViewModel filterViewModel, IFilterMember parent, IMember member )
		{
			this.FilterViewModel = filterViewModel;
			// Selection is copied from the parent, or true for a root. This runs before
			// ParentMember is set and before any children exist, so it neither touches the parent
			// nor cascades.
			this.IsSelected = parent != null ? parent.IsSelected : true;
			this.ParentMember = parent;
			this.Member = member;
		}

		#endregion // Constructors


		#region Public members

		public event PropertyChangedEventHandler PropertyChanged;

		public IMember Member
		{
			get;
			private set;
		}

		public ReadOnlyObservableCollection<IFilterMember> FilterMembers
		{
			get
			{
				return _filterMembers;
			}
		}

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				if( _isExpanded != value )
				{
					_isExpanded = value;

					// Expanding walks up through each parent's setter so the whole path opens;
					// collapsing leaves ancestors as they are.
					if( _isExpanded && this.ParentMember != null )
					{
						this.ParentMember.IsExpanded = true;
					}

					OnPropertyChanged( IsExpandedPropertyName );
				}
			}
		}

		public bool? IsSelected
		{
			get { return _isSelected; }
			set
			{
				if( _isSelected != value )
				{
					_isSelected = value;

					UpdateChildrenState( _isSelected );
					UpdateParentState();

					OnPropertyChanged( "IsSelected" );
				}
			}
		}

		public bool IsLoaded
		{
			get { return _isLoaded; }
			set
			{
				if( _isLoaded != value )
				{
					_isLoaded = value;
					OnPropertyChanged( IsLoadedPropertyName );
				}
			}
		}

		public bool HasChildren
		{
			get
			{
				// A member whose children are not loaded yet still reports children through
				// Member.ChildCount, so it can be shown as expandable.
				return ( this.FilterMembers != null && this.FilterMembers.Count > 0 ) || this.Member.ChildCount > 0;
			}
		}

		public IFilterMember ParentMember
		{
			get;
			private set;
		}

		public IFilterViewModel FilterViewModel
		{
			get;
			private set;
		}

		#endregion
		#region Private methods
		private ObservableCollection<IFilterMember> InternalFilterMembers
		{
			get
			{
				// FilterMembers stays null until this property is first read, which creates the
				// editable list and its read-only view together.
				if( _internalFilterMembers == null )
				{
					_internalFilterMembers = new ObservableCollection<IFilterMember>();
					_filterMembers = new ReadOnlyObservableCollection<IFilterMember>( _internalFilterMembers );
				}

				return _internalFilterMembers;
			}
		}
		#endregion

		#region Methods

		public void AddFilterMembers( ObservableCollection<IFilterMember> filterMembers )
		{
			if( filterMembers == null )
			{
				throw new ArgumentNullException( "filterMembers" );
			}

			foreach( IFilterMember childFilterMember in filterMembers )
			{
				this.InternalFilterMembers.Add( childFilterMember );
			}

			OnPropertyChanged( FilterMembersPropertyName );
		}

		public void ClearFilterMembers()
		{
			if( InternalFilterMembers != null && InternalFilterMembers.Count > 0 )
			{
				this.InternalFilterMembers.Clear();
				OnPropertyChanged( FilterMembersPropertyName );
			}
		}
		
		private void UpdateChildrenState( bool? isSelected )
		{
			// A null (indeterminate) value is not pushed down, so children keep their mixed
			// states; every child must be a FilterMember or the loop's cast throws.
			if( this.FilterMembers != null && isSelected.HasValue )
			{
				foreach( FilterMember childFilterMember in this.FilterMembers )
				{
					childFilterMember.IsSelected = isSelected;
				}
			}
		}

		private void UpdateParentState()
		{
			if( this.ParentMember != null )
			{
				// An indeterminate child makes the parent indeterminate at once.
				if( this.IsSelected == null )
				{
					this.ParentMember.IsSelected = null;
					return;
				}

				// The loop also visits this node. E.g. if siblings are true, true, false the
				// parent becomes null; if all are true the parent becomes true, and its own
				// cascade then changes no child.
				foreach( IFilterMember childFilterMember in this.ParentMember.FilterMembers )
				{
					if( childFilterMember.IsSelected != this.IsSelected )
					{
						this.ParentMember.IsSelected = null;
						return;
					}
				}

				this.ParentMember.IsSelected = this.IsSelected;
			}
		}

		#endregion // Methods

		#region Event Invocators

		protected virtual void OnPropertyChanged( string propertyName )
		{
			if( this.PropertyChanged != null )
			{
				this.PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
			}
		}

		#endregion // Event Invocators
	}
}
