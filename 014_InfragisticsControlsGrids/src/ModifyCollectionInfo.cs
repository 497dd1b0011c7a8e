using System.Collections.Generic;
using System.Windows;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// One change to the data source's field areas, as <see cref="PivotExtensions.ModifyCollections"/>
    /// applies it: the items, the area, what to do and where (-1 appends).
    /// </summary>
    public class ModifyCollectionInfo
    {
        public ModifyCollectionInfo()
        {
            Index = -1;
            Items = new List<object>();
        }

        public int Index { get; set; }

        public PivotPartType PivotPartType { get; set; }

        public NeedChangeAction ChangeAction { get; set; }

        public ICollection<object> Items { get; set; }
    }

    /// <summary>
    /// Carries the <see cref="ModifyCollectionInfo"/> of an element whose command changes the areas
    /// (read by <see cref="PivotChangedCommand"/> when the command source resolves no parameter).
    /// </summary>
    public static class PivotCollectionModifier
    {
        public static readonly DependencyProperty CollectionInfoProperty =
            DependencyProperty.RegisterAttached("CollectionInfo", typeof(ModifyCollectionInfo), typeof(PivotCollectionModifier), new PropertyMetadata(null));

        public static ModifyCollectionInfo GetCollectionInfo(DependencyObject obj)
        {
            return obj == null ? null : (ModifyCollectionInfo)obj.GetValue(CollectionInfoProperty);
        }
    }
}
