using System;
using System.Collections.Generic;
using Infragistics.Olap.Data;
using System.ComponentModel;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents metadata for a cube contained in a <see cref="ISchema"/> object.
    /// </summary>
    internal class StringCube : ICube, IOlapElement
    {
        /// <summary>
        /// Only Name is set. CatalogName stays null here, and Caption plus every collection member
        /// throw NotImplementedException, so only the name may be read.
        /// </summary>
        public StringCube(string name)
        {
            this.Name = name;
        }

        #region ICube Members

        /// <summary>
        /// When the user is authenticated in an OLAP data source, gets the catalog name for a given cube in that source.
        /// </summary>
        public string CatalogName
        {
            get; private set;
        }

        #endregion

        #region IOLapElement Members

        /// <summary>
        /// Gets the programmatic name of the cube.
        /// </summary>
        public string Name
        {
            get; private set;
        }

        /// <summary>
        /// Gets the programmatic identifier for the cube.
        /// </summary>
        public string UniqueName
        {
            get
            {
                // Unique name is the plain name, so two instances built with the same name share a
                // unique name.
                return Name;
            }
        }

        /// <summary>
        /// Gets the localizable name of the cube.
        /// </summary>
        public string Caption
        {
            get
            {
                // Any code that displays or binds this caption will throw.
                throw new NotImplementedException();
            }
        }

        #endregion

        #region ICube Members


        /// <summary>
        /// Gets the collection of measures associated with this cube.
        /// </summary>
        public OlapElementCollection<IMeasure> Measures
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Gets the collection of dimensions associated with this cube.
        /// </summary>
        public OlapElementCollection<IDimension> Dimensions
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Gets the collection of measure groups associated with this cube.
        /// </summary>
        public OlapElementCollection<IMeasureGroup> MeasureGroups
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Gets the dimension list for each measure group.
        /// </summary>
        public Dictionary<IMeasureGroup, List<IDimension>> MeasureGroupDimensions
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Gets the description of the cube.
        /// </summary>
        public string Description
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}
