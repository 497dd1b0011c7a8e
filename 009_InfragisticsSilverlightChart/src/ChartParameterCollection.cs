/*
 * Holds a chart's parameters as an observable list and keeps each item's Owner and ChartControl
 * pointing at this collection's values. Items get both values when inserted, and again when the
 * Add notification is raised, so any path that adds an item stamps it. Assigning Owner re-stamps
 * every item already held, using whatever ChartControl is set at that moment. Lookup by
 * ChartParameterType scans the list in order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Infragistics.Silverlight.Chart
{
	public class ChartParameterCollection : ObservableCollection<ChartParameter>
	{
		#region Members

		object _Owner;
		XamWebChart _chartControl;

		#endregion // Members

		#region Constructors

		public ChartParameterCollection()
		{
		}

		internal ChartParameterCollection(object owner)
		{
			this.Owner = owner;
		}

		internal ChartParameterCollection(object owner, XamWebChart chartControl)
		{
			this.Owner = owner;

			this.ChartControl = chartControl;
		}

		#endregion Constructors

		#region Public Properties
		/// <summary>
		/// With duplicate types, the earliest item in list order is returned.
		/// </summary>
		public ChartParameter this[ChartParameterType type]
		{
			//Gets parameter of specified type or null if none exists.
			get
			{
				return this.FindChartParameter(type);
			}
		}

		public ChartParameter this[int index]
		{
			get
			{
				return this.Items[index];
			}
		}
		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Linear scan, so cost grows with the count; returns null for an empty list or when no
		/// type matches.
		/// </summary>
		private ChartParameter FindChartParameter(ChartParameterType type)
		{
			foreach (ChartParameter p in this)
			{
				if (p.Type == type)
				{
					return p;
				}
			}

			return null;
		}

		public void Add(ChartParameter parameter)
		{
			parameter.Owner = this.Owner;
			parameter.ChartControl = this.ChartControl;
			base.Add(parameter);
		}

		protected override void InsertItem(int index, ChartParameter item)
		{
			item.Owner = this.Owner;
			item.ChartControl = this.ChartControl;
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
		}

		public void Remove(ChartParameter parameter)
		{
			base.Remove(parameter);
		}

		public void RemoveAt(int index)
		{
			base.RemoveAt(index);
		}

		/// <summary>
		/// Only Add actions re-stamp the new items; remove, move, replace and reset pass straight
		/// to the base handler.
		/// </summary>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			// Ignore any events, particularly remove and move not required to walk children.
			if (NotifyCollectionChangedAction.Add == e.Action)
			{
				foreach (ChartParameter p in e.NewItems)
				{
					p.Owner = this.Owner;
					p.ChartControl = this.ChartControl;
				}
			}

			base.OnCollectionChanged(e);
		}

        #endregion //Public Methods

        #region ##Internal Properties

        internal object Owner
        {
            get
            {
                return this._Owner;
            }
            // Every held item receives the new owner and the current ChartControl value.
            set
            {
                this._Owner = value;

                foreach (ChartParameter p in this)
                {
                    p.Owner = this.Owner;
                    p.ChartControl = this.ChartControl;
                }
            }
        }

		internal XamWebChart ChartControl
		{
			get
			{
				return this._chartControl;
			}
			// Items already held keep their old ChartControl until Owner is assigned again or they
			// are re-added.
			set
			{
				this._chartControl = value;
			}
		}
		#endregion //##Internal Properties
	}
}
