/*
 * Describes a dimension with a fixed name, unique name, caption and description, plus a hierarchy
 * list exposed through a collection wrapper, while the internal property lets data provider
 * helpers append to it.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
	public class Dimension : IDimension, IOlapElement
	{
		#region Private members

		private readonly List<IHierarchy> _hierarchies = new List<IHierarchy>();

		#endregion // Private members

		#region Constructors

		public Dimension(string name, string uniqueName, string caption, string description)
		{
			this.Name = name;
			this.UniqueName = uniqueName;
			// Unlike Cube, the caption has no fallback to the name, so a null caption stays null.
			this.Caption = caption;
			this.Description = description;

			this.Hierarchies = new OlapElementCollection<IHierarchy>( _hierarchies );
		}

		#endregion // Constructors


		#region Public members

		public string Name 
		{ 
			get; 
			private set; 
		}

		public string UniqueName
		{ 
			get; 
			private set; 
		}

		public string Caption
		{ 
			get; 
			private set; 
		}

		public string Description
		{ 
			get; 
			private set; 
		}

		public OlapElementCollection<IHierarchy> Hierarchies
		{ 
			get; 
			private set;
		}

		#endregion // Public members


		#region Internal members

		internal List<IHierarchy> HierarchiesCollection
		{
			get { return _hierarchies; }
		}

		#endregion // Internal members
	}
}
