/*
 * Change kinds on distinct bits, so one value can combine Add, Remove and Replace.
 */
using System;

namespace Infragistics.Olap.FlatData
{
    [Flags]
    public enum FlatDataModelProviderChangeType
    {
        Add = 1,
        Remove = 2,
        Replace = 4
    }
}
