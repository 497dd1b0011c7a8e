using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// Describes what a result build is for: the axis member switched and its context.
    /// </summary>
    public class ResultBuildInfo
    {
        public ExecutionContext ExecutionContext { get; set; }

        public VisualMember VisualMember { get; set; }

        public IFilterMember SwitchAxisFilterMember { get; set; }
    }
}
