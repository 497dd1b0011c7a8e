/*
 * Selects one of three dimension-generation modes; these are plain values, not flags.
 */
namespace Infragistics.Olap.FlatData
{
    public enum DimensionsGenerationMode
    {
        Property,
        Metadata,
        Mixed
    }
}
