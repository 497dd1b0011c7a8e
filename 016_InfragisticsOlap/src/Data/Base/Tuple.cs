using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
    /// <summary>
    /// A tuple of an axis: one member per area item.
    /// </summary>
    public class Tuple : ITuple
    {
        public Tuple(OlapElementCollection<IMember> members)
        {
            this.Members = members;
        }

        /// <summary>
        /// A tuple without members, standing for an axis without area items.
        /// </summary>
        public static Tuple Empty
        {
            get { return new Tuple(new OlapElementCollection<IMember>(new List<IMember>())); }
        }

        public OlapElementCollection<IMember> Members { get; private set; }

        public bool IsTotal { get; set; }
    }
}
