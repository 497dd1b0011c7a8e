/*
 * Carries the rows added and removed by one change to the flat data. The one-list constructor puts
 * the items in the added or deleted slot according to the change type, while the two-list
 * constructor fills both.
 */
namespace Infragistics.Olap.FlatData
{
	#region Namespaces

	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Infragistics.Olap.Data;

	#endregion //Namespaces

	public class FlatDataModelProviderSourceChangedInfo : DataProviderSourceChangedInfo
	{
		#region Members

		private IList<DataRowMetadata> _newAddedData;
		private IList<DataRowMetadata> _deletedData;

		#endregion //Members

		#region Constructors

		public FlatDataModelProviderSourceChangedInfo(FlatDataModelProviderChangeType changeType,
			IList<DataRowMetadata> items)
		{
			if (null == items)
				throw new ArgumentNullException("items");

			// For a change type other than Add or Remove, both lists stay null and only ChangeType
			// is recorded.
			switch (changeType)
			{
				case FlatDataModelProviderChangeType.Add:
					this._newAddedData = items;
					break;

				case FlatDataModelProviderChangeType.Remove:
					this._deletedData = items;
					break;
			}

			this.ChangeType = changeType;
		}

		public FlatDataModelProviderSourceChangedInfo(FlatDataModelProviderChangeType changeType,
			IList<DataRowMetadata> newDataItems, IList<DataRowMetadata> deletedDataItems)
		{
			if (null == newDataItems)
				throw new ArgumentNullException("newDataItems");

			if (null == deletedDataItems)
				throw new ArgumentNullException("deletedDataItems");

			this._newAddedData = newDataItems;
			this._deletedData = deletedDataItems;

			this.ChangeType = changeType;
		}
		#endregion //Constructors

		#region Properties

		public FlatDataModelProviderChangeType ChangeType { get; private set; }

		/// <summary>
		/// Each read copies the stored list into a new array, so callers cannot change the stored
		/// rows through it.
		/// </summary>
		public DataRowMetadata[] NewAddedData
		{
			get
			{
				return this._newAddedData.ToArray();
			}
		}

		public DataRowMetadata[] DeletedData
		{
			get
			{
				return this._deletedData.ToArray();
			}
		}

		#endregion //Properties
	}
}
