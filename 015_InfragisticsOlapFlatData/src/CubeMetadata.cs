/*
 * Describes a cube built over flat data. It holds a display name, the full name of the data type
 * as a string, and a list of per-dimension settings. The ContentProperty attribute makes that list
 * the element's content in XAML.
 */
using System.Collections.Generic;
using Infragistics.Olap.Data;
using System.Windows.Markup;

namespace Infragistics.Olap.FlatData
{
    [ContentProperty("DimensionSettings")]
    public partial class CubeMetadata
    {
        #region fields
        private List<DimensionMetadata> _dimensionSettings;
        #endregion

        #region ctor
        public CubeMetadata()
        {
        }
        #endregion

        #region properties
        public string DisplayName { get; set; }

        public string DataTypeFullName { get; set; }

        /// <summary>
        /// Created on first read and never replaced; there is no setter, so callers add to the
        /// returned list.
        /// </summary>
        public List<DimensionMetadata> DimensionSettings
        {
            get
            {
                if (_dimensionSettings == null)
                {
                    _dimensionSettings = new List<DimensionMetadata>();
                }
                return _dimensionSettings;
            }
        }
        #endregion
       
    }
}
