/*
 * Keeps each command source in this collection hooked to the event of one element. Inserting,
 * replacing, removing and clearing attach or detach sources as they enter or leave, and changing
 * the element releases every hook and reattaches all sources to the new one. Each hook is the
 * token returned by CommandSource.Attach, stored with its source so it can be released later.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace Infragistics
{
    /// <summary>
    /// The command sources placed on one element (<see cref="Commanding.GetCommands"/>). Each source
    /// in the collection listens to its event on that element while it is in the collection.
    /// </summary>
    public class CommandSourceCollection : ObservableCollection<CommandSource>
    {
        private DependencyObject _element;
        /// <summary>
        /// One entry per successful attach; a source held twice gets two entries, and DetachSource
        /// releases only the first match.
        /// </summary>
        private readonly List<KeyValuePair<CommandSource, object>> _hooks = new List<KeyValuePair<CommandSource, object>>();

        /// <summary>
        /// Gets or sets the element whose events the sources listen to.
        /// </summary>
        internal DependencyObject Element
        {
            get { return _element; }
            set
            {
                if (_element == value)
                    return;

                // Hooks are released before the element changes because each token is bound to the
                // old element; a null element leaves all sources unhooked.
                this.DetachAll();
                _element = value;

                if (_element != null)
                {
                    foreach (CommandSource source in this)
                        this.AttachSource(source);
                }
            }
        }

        protected override void InsertItem(int index, CommandSource item)
        {
            base.InsertItem(index, item);
            this.AttachSource(item);
        }

        protected override void SetItem(int index, CommandSource item)
        {
            // The outgoing source is read and released before the base call overwrites that
            // position.
            this.DetachSource(this[index]);
            base.SetItem(index, item);
            this.AttachSource(item);
        }

        protected override void RemoveItem(int index)
        {
            this.DetachSource(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            this.DetachAll();
            base.ClearItems();
        }

        private void AttachSource(CommandSource source)
        {
            // Without an element, sources are only stored; the Element setter hooks them once an
            // element arrives.
            if (_element == null || source == null)
                return;

            object token = source.Attach(_element);
            // A null token means the source has no event name, so there is nothing to release
            // later.
            if (token != null)
                _hooks.Add(new KeyValuePair<CommandSource, object>(source, token));
        }

        private void DetachSource(CommandSource source)
        {
            int index = _hooks.FindIndex(h => h.Key == source);
            if (index < 0)
                return;

            CommandSource.Detach(_hooks[index].Value);
            _hooks.RemoveAt(index);
        }

        private void DetachAll()
        {
            foreach (KeyValuePair<CommandSource, object> hook in _hooks)
                CommandSource.Detach(hook.Value);

            _hooks.Clear();
        }
    }
}
