/*
 * Keeps a GroupVariant list plus a dictionary keyed by each variant's ResizeAction, updated on
 * every add and remove, so the action indexer can find a variant directly.
 */
using System.Collections.Generic;
using Infragistics.Controls.Menus;

namespace Infragistics
{
    public class GroupVariantsCollection : Infragistics.Collections.CollectionBase<GroupVariant>
    {
        protected override void OnItemAdded(int index, GroupVariant item)
        {
            base.OnItemAdded(index, item);
            // On a duplicate action the newer variant replaces the older in the lookup: add A then
            // B with the same action, and the indexer returns B.
            if (!this._hashTable.ContainsKey(item.ResizeAction))
            {
                this._hashTable.Add(item.ResizeAction, item);
            }
            else
                this._hashTable[item.ResizeAction] = item;
        }

        protected override void OnItemRemoved(int index, GroupVariant item)
        {
            base.OnItemRemoved(index, item);

            // Removing any variant drops its action's key, even if another variant shares it.
            if (this._hashTable.ContainsKey(item.ResizeAction))
            {
                this._hashTable.Remove(item.ResizeAction);
            }
        }

        public GroupVariant this[GroupVariantResizeAction action]
        {
            get
            {
                // Returns null when no variant has this action.
                if (this._hashTable.ContainsKey(action))
                    return this._hashTable[action];

                return null;
            }
        }

        private Dictionary<GroupVariantResizeAction, GroupVariant> _hashTable = new Dictionary<GroupVariantResizeAction, GroupVariant>();
    }
}
