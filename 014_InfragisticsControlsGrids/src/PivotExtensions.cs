/*
 * Extension methods on IOlapViewModel that check for, remove and move area items among its
 * Columns, Rows, Filters and Measures collections. ModifyCollections is the entry point that
 * PivotChangedCommand calls. It turns on DeferredLayoutUpdate and applies one NeedChangeAction to
 * one PivotPartType. For adds and inserts into Columns, Rows or Filters, it first calls
 * RemoveItems with the switching flag, so the items leave their old area before joining the new
 * one. RemoveItems sets IsSwitchingAreaItemLocation but never clears it; ModifyCollections resets
 * it in its finally block, along with the deferral flag and the passed items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    #region PivotExtensions

    /// <summary>
    /// Represents extensions for pivot grid.
    /// </summary>
    public static class PivotExtensions
    {
        /// <summary>
        /// Checks for already added items.
        /// </summary>
        /// <param name="viewModel">View model.</param>
        /// <param name="items">Items to check.</param>
        /// <returns>True if any items has been found in the collections otherwise false.</returns>
        public static bool IsItemsAlreadyAdded(this IOlapViewModel viewModel, IEnumerable<object> items)
        {
            // Four passes follow, one per target collection; the first match in any pass returns
            // true, and an empty items sequence returns false. Filter-type items are checked
            // against Columns, Rows and Filters, measure-type items only against Measures, and
            // items of neither type are ignored.
            foreach (object item in items)
            {
                var filter = item as IFilterViewModel;
                if (filter != null)
                {
                    foreach (var other in viewModel.Columns)
                    {
                        // Every entry of the collection is cast directly to IFilterViewModel, so
                        // the check requires Columns, Rows and Filters to hold only filter view
                        // models; any other entry raises InvalidCastException.
                        IFilterViewModel otherFilter = (IFilterViewModel)other;
                        // Identity is the hierarchy's UniqueName, not the object reference, so a
                        // different view model instance for the same hierarchy counts as already
                        // added.
                        if (otherFilter.Hierarchy.UniqueName == filter.Hierarchy.UniqueName)
                            return true;
                    }
                }
            }

            foreach (object item1 in items)
            {
                var filter = item1 as IFilterViewModel;
                if (filter != null)
                {
                    // Same comparison against Rows; a filter item whose hierarchy is already on
                    // rows returns true here after the Columns pass found nothing.
                    foreach (var other in viewModel.Rows)
                    {
                        var otherFilter = (IFilterViewModel)other;
                        if (otherFilter.Hierarchy.UniqueName == filter.Hierarchy.UniqueName)
                            return true;
                    }
                }
            }

            foreach (object item2 in items)
            {
                var filter = item2 as IFilterViewModel;
                if (filter != null)
                {
                    foreach (var other in viewModel.Filters)
                    {
                        var otherFilter = (IFilterViewModel)other;
                        if (otherFilter.Hierarchy.UniqueName == filter.Hierarchy.UniqueName)
                            return true;
                    }
                }
            }

            foreach (object item3 in items)
            {
                // Measures are matched by the measure's UniqueName and only against Measures,
                // never against the hierarchy-based collections.
                var measure = item3 as IMeasureViewModel;
                if (measure != null)
                {
                    foreach (var other in viewModel.Measures)
                    {
                        var otherMeans = (IMeasureViewModel)other;
                        if (otherMeans.Measure.UniqueName == measure.Measure.UniqueName)
                            return true;
                    }
                }
            }

            // Reached only when no item matched in any of the four passes.
            return false;
        }

        /// <summary>
        /// Removes the items from data source.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="items">The items.</param>
        /// <param name="isSwitchingAreaItemPosition">Is switching area item position. Default: false</param>
        public static void RemoveItems(this IOlapViewModel viewModel, IEnumerable<object> items, bool isSwitchingAreaItemPosition = false)
        {
            // Each collection gets its own pass: the items it reports as contained are gathered,
            // then removed with a single RemoveRange call, which is skipped when nothing matched.
            // An item present in several collections is removed from each of them.
            var itemsToRemove = new List<IAreaItemViewModel>();
            foreach (object item in items)
            {
                var areaItem = item as IAreaItemViewModel;
                if (viewModel.Columns.Contains(areaItem))
                    itemsToRemove.Add(areaItem);
            }

            if (itemsToRemove.Count > 0)
            {
                // The flag is written only when something is actually removed from this
                // collection, and this method never clears it; ModifyCollections resets it to
                // false in its finally block.
                viewModel.IsSwitchingAreaItemLocation = isSwitchingAreaItemPosition;
                viewModel.Columns.RemoveRange(itemsToRemove);
            }

            // A fresh list per collection keeps the previous pass's matches out of this
            // RemoveRange.
            itemsToRemove = new List<IAreaItemViewModel>();
            foreach (object item in items)
            {
                var areaItem = item as IAreaItemViewModel;
                if (viewModel.Rows.Contains(areaItem))
                    itemsToRemove.Add(areaItem);
            }

            if (itemsToRemove.Count > 0)
            {
                viewModel.IsSwitchingAreaItemLocation = isSwitchingAreaItemPosition;
                viewModel.Rows.RemoveRange(itemsToRemove);
            }

            itemsToRemove = new List<IAreaItemViewModel>();
            foreach (object item in items)
            {
                var areaItem = item as IAreaItemViewModel;
                if (viewModel.Filters.Contains(areaItem))
                    itemsToRemove.Add(areaItem);
            }

            if (itemsToRemove.Count > 0)
            {
                viewModel.IsSwitchingAreaItemLocation = isSwitchingAreaItemPosition;
                viewModel.Filters.RemoveRange(itemsToRemove);
            }

            itemsToRemove = new List<IAreaItemViewModel>();
            foreach (object item in items)
            {
                var areaItem = item as IAreaItemViewModel;
                if (viewModel.Measures.Contains(areaItem))
                    itemsToRemove.Add(areaItem);
            }

            // Unlike the other three passes, the Measures removal does not write
            // IsSwitchingAreaItemLocation.
            if (itemsToRemove.Count > 0)
            {
                viewModel.Measures.RemoveRange(itemsToRemove);
            }
        }

        /// <summary>
        /// Modifies the collections.
        /// </summary>
        /// <param name="viewModel">The data source.</param>
        /// <param name="modifyCollectionInfo">The pivot part type.</param>
        public static void ModifyCollections(this IOlapViewModel viewModel, ModifyCollectionInfo modifyCollectionInfo)
        {
            // Index is the target position; for Add, a value of -1 or below means append, while
            // Insert and Swap pass it on unchecked.
            int index = modifyCollectionInfo.Index;
            PivotPartType pivotPart = modifyCollectionInfo.PivotPartType;
            NeedChangeAction changeAction = modifyCollectionInfo.ChangeAction;
            ICollection<object> items = modifyCollectionInfo.Items;

            // The caller's deferral setting is saved and restored in finally rather than forced
            // back to false, so a call made while the layout is already deferred leaves it
            // deferred.
            var defferSource = viewModel.DeferredLayoutUpdate;
            viewModel.DeferredLayoutUpdate = true;
            try
            {
                switch (pivotPart)
                {
                    case PivotPartType.Columns:
                        {
                            // Cast is lazy, so castedItems reads items only when used, and that
                            // happens before finally clears items.
                            var castedItems = items.Cast<IAreaItemViewModel>();
                            switch (changeAction)
                            {
                                // Add first strips the items from every area, Columns included,
                                // with the switching flag set, so a moved item is not left in two
                                // places.
                                case NeedChangeAction.Add:
                                    RemoveItems(viewModel, items, true);
                                    // The index refers to positions after the removal: with
                                    // Columns [A,B,C], adding A at index 2 first gives [B,C], then
                                    // [B,C,A]; with index -1, A is appended instead.
                                    if (index > -1)
                                        viewModel.Columns.InsertRange(index, castedItems);
                                    else
                                        viewModel.Columns.AddRange(castedItems);
                                    break;
                                case NeedChangeAction.Remove:
                                    viewModel.Columns.RemoveRange(castedItems);
                                    break;
                                // Insert has no append fallback: Index goes straight to
                                // InsertRange, so it must be a valid position once RemoveItems has
                                // run.
                                case NeedChangeAction.Insert:
                                    RemoveItems(viewModel, items, true);
                                    viewModel.Columns.InsertRange(index, castedItems);
                                    break;
                                // Swap does not call RemoveItems; SwapItems receives the items and
                                // the index exactly as given.
                                case NeedChangeAction.Swap:
                                    viewModel.Columns.SwapItems(castedItems, index);
                                    break;
                            }

                            break;
                        }
                    case PivotPartType.Rows:
                        {
                            var castedItems = items.Cast<IAreaItemViewModel>();
                            switch (changeAction)
                            {
                                case NeedChangeAction.Add:
                                    RemoveItems(viewModel, items, true);
                                    if (index > -1)
                                        viewModel.Rows.InsertRange(index, castedItems);
                                    else
                                        viewModel.Rows.AddRange(castedItems);
                                    break;
                                case NeedChangeAction.Remove:
                                    viewModel.Rows.RemoveRange(castedItems);
                                    break;
                                case NeedChangeAction.Insert:
                                    RemoveItems(viewModel, items, true);
                                    viewModel.Rows.InsertRange(index, castedItems);
                                    break;
                                case NeedChangeAction.Swap:
                                    viewModel.Rows.SwapItems(castedItems, index);
                                    break;
                            }

                            break;
                        }
                    case PivotPartType.Measures:
                        {
                            var castedItems = items.Cast<IAreaItemViewModel>();
                            switch (changeAction)
                            {
                                // Measures never call RemoveItems, so adding or inserting a
                                // measure leaves the other areas and the switching flag untouched.
                                case NeedChangeAction.Add:
                                    if (index > -1)
                                        viewModel.Measures.InsertRange(index, castedItems);
                                    else
                                        viewModel.Measures.AddRange(castedItems);
                                    break;
                                case NeedChangeAction.Remove:
                                    viewModel.Measures.RemoveRange(castedItems);
                                    break;
                                case NeedChangeAction.Insert:
                                    viewModel.Measures.InsertRange(index, castedItems);
                                    break;
                                case NeedChangeAction.Swap:
                                    viewModel.Measures.SwapItems(castedItems, index);
                                    break;
                            }

                            break;
                        }
                    case PivotPartType.Filters:
                        {
                            var castedItems = items.Cast<IAreaItemViewModel>();
                            switch (changeAction)
                            {
                                case NeedChangeAction.Add:
                                    RemoveItems(viewModel, items, true);
                                    if (index > -1)
                                        viewModel.Filters.InsertRange(index, castedItems);
                                    else
                                        viewModel.Filters.AddRange(castedItems);
                                    break;
                                case NeedChangeAction.Remove:
                                    viewModel.Filters.RemoveRange(castedItems);
                                    break;
                                case NeedChangeAction.Insert:
                                    RemoveItems(viewModel, items, true);
                                    viewModel.Filters.InsertRange(index, castedItems);
                                    break;
                                case NeedChangeAction.Swap:
                                    viewModel.Filters.SwapItems(castedItems, index);
                                    break;
                            }

                            break;
                        }
                    // Removes the items from whichever collections hold them, passing the default
                    // false for the switching flag. A part type with no case, such as None,
                    // changes nothing, but finally still runs.
                    case PivotPartType.DeleteArea:
                        {
                            RemoveItems(viewModel, items);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the collection changes is shown in a message box and not
                // rethrown, so the caller sees a normal return.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The caller's Items collection is emptied on every path, including after an
                // exception or an unmatched part type, so the same ModifyCollectionInfo carries no
                // items into a second call.
                items.Clear();

                viewModel.DeferredLayoutUpdate = defferSource;
                // Clears the flag that RemoveItems may have set, so it does not outlast this call.
                viewModel.IsSwitchingAreaItemLocation = false;
            }
        }
    }

    #endregion PivotExtensions
}
