/*
 * Three visibility states as plain values; Visible is zero and therefore the default.
 */
namespace Infragistics.Olap.FlatData
{
    public enum ExtendedVisibility
    {
        Visible,
        Collapsed,
        Hidden
    }
}
