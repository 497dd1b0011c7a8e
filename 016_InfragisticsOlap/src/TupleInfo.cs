using System.Collections.Generic;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// A tuple generated from a visual member tree, with the visual members it passes through.
    /// </summary>
    public class TupleInfo
    {
        private readonly List<VisualMember> _visualMembers = new List<VisualMember>();

        public ITuple Tuple { get; set; }

        public bool IsTupleVisible { get; set; }

        public bool IsInvalid { get; set; }

        public List<VisualMember> VisualMembers
        {
            get { return this._visualMembers; }
        }
    }
}
