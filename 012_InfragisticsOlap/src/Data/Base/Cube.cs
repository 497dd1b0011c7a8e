/*
 * Describes an OLAP cube whose measures, dimensions and measure groups live in private lists.
 * Those lists are exposed publicly through collection wrappers built once in the constructor,
 * while the internal list properties let the data provider helpers in the same assembly fill them.
 * MeasureGroupDimensions is a separate map from each measure group to the dimensions it uses,
 * filled once both groups and dimensions are present.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
	public class Cube : ICube, IOlapElement
	{
		#region Private members

		private string _caption;

		private readonly List<IMeasure> _measures = new List<IMeasure>();
		private readonly List<IDimension> _dimensions = new List<IDimension>();
		private readonly List<IMeasureGroup> _measureGroups = new List<IMeasureGroup>();

		#endregion // Private members


		#region Constructors

		public Cube(string name, string catalogName, string caption, string description)
		{
			this.Name = name;
			this.CatalogName = catalogName;
			_caption = caption;
			this.Description = description;

			// Each wrapper is handed the same list object that the matching internal property
			// returns.
			this.Dimensions = new OlapElementCollection<IDimension>( _dimensions );
			this.Measures = new OlapElementCollection<IMeasure>( _measures );
			this.MeasureGroups = new OlapElementCollection<IMeasureGroup>( _measureGroups );
			this.MeasureGroupDimensions = new Dictionary<IMeasureGroup, List<IDimension>>();
		}

		#endregion // Constructors


		#region Public members

		public string CatalogName
		{
			get;
			private set;
		}

		public string Name
		{
			get;
			private set;
		}

		/// <summary>
		/// The cube's name doubles as its unique name.
		/// </summary>
		public string UniqueName
		{
			get 
			{
				return this.Name;
			}
		}

		public string Caption
		{
			get 
			{
				// Only null falls back to Name; an empty caption is returned as it is.
				if (_caption == null)
				{
					return this.Name;
				}
				else
				{
					return _caption;
				}
			}
		}

		public string Description
		{
			get;
			private set;
		}

		public OlapElementCollection<IMeasure> Measures
		{
			get;
			private set;
		}

		public OlapElementCollection<IDimension> Dimensions
		{
			get;
			private set;
		}

		public OlapElementCollection<IMeasureGroup> MeasureGroups
		{
			get;
			private set;
		}

		public Dictionary<IMeasureGroup, List<IDimension>> MeasureGroupDimensions
		{
			get;
			private set;
		}

		#endregion // Public members


		#region Internal members

		internal List<IMeasure> MeasuresCollection
		{
			get { return _measures; }
		}

		internal List<IDimension> DimensionsCollection
		{
			get { return _dimensions; }
		}

		internal List<IMeasureGroup> MeasureGroupsCollection
		{
			get { return _measureGroups; }
		}

		#endregion // Internal members
	}
}
