/*
 * Gives this namespace its own query type, which hands its row, column and slicer axes and its
 * cube unchanged to the base query.
 */
using Infragistics.Olap.Data.Base;
using Infragistics.Olap.Data.Base.Cube;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class Query : Infragistics.Olap.Data.Base.Query
    {
        public Query(IQueryAxis rowAxis, IQueryAxis columnAxis, IQueryAxis slicerAxis, ICube cube) :base(rowAxis, columnAxis, slicerAxis, cube) { }
    }
}
