using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Infragistics
{
    /// <summary>
    /// Ties an event of an element to a command. Placed on an element through
    /// <see cref="Commanding.CommandProperty"/> or <see cref="Commanding.GetCommands"/>, the source
    /// listens to the element's event named by <see cref="EventName"/>; when it fires, the command
    /// from <see cref="ResolveCommand"/> runs on the <see cref="ICommandTarget"/>s found from that
    /// element up the tree (then on the targets registered with
    /// <see cref="CommandSourceManager"/>) until one marks the source <see cref="Handled"/>.
    /// </summary>
    public abstract class CommandSource : DependencyObject
    {
        private ICommand _command;

        /// <summary>
        /// Identifies the <see cref="Parameter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ParameterProperty =
            DependencyProperty.Register("Parameter", typeof(object), typeof(CommandSource), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets a parameter that the command can read through <see cref="ParameterResolved"/>.
        /// </summary>
        public object Parameter
        {
            get { return this.GetValue(ParameterProperty); }
            set { this.SetValue(ParameterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the source element's event that invokes the command ("Click" by default).
        /// </summary>
        public string EventName { get; set; } = "Click";

        /// <summary>
        /// Gets the command this source invokes, resolved once through <see cref="ResolveCommand"/>.
        /// </summary>
        public ICommand Command
        {
            get
            {
                if (_command == null)
                    _command = this.ResolveCommand();

                return _command;
            }
        }

        /// <summary>
        /// Gets the element whose event invoked the command last.
        /// </summary>
        public DependencyObject SourceElement { get; internal set; }

        /// <summary>
        /// Gets the value of <see cref="Parameter"/> taken when the command was invoked.
        /// </summary>
        public object ParameterResolved { get; internal set; }

        /// <summary>
        /// Gets or sets whether a target has handled the current invocation; once set, the command
        /// is not offered to further targets.
        /// </summary>
        public bool Handled { get; set; }

        /// <summary>
        /// Returns the command that this source invokes.
        /// </summary>
        protected abstract ICommand ResolveCommand();

        /// <summary>
        /// Runs the command for an event raised by <paramref name="sourceElement"/>.
        /// </summary>
        internal void Invoke(DependencyObject sourceElement)
        {
            ICommand command = this.Command;
            if (command == null)
                return;

            this.SourceElement = sourceElement;
            this.ParameterResolved = this.Parameter;
            this.Handled = false;

            CommandBase commandBase = command as CommandBase;
            if (commandBase != null)
                commandBase.CommandSource = this;

            this.Execute(command, CommandSourceManager.GetTargets(sourceElement));
        }

        /// <summary>
        /// Offers the command to each target in turn until one marks this source handled.
        /// </summary>
        internal void Execute(ICommand command, IEnumerable<ICommandTarget> targets)
        {
            foreach (ICommandTarget target in targets)
            {
                if (!target.SupportsCommand(command))
                    continue;

                object parameter = target.GetParameter(this);
                if (!command.CanExecute(parameter))
                    continue;

                command.Execute(parameter);

                if (this.Handled)
                    break;
            }
        }

        #region Event hook

        private static readonly MethodInfo HandlerMethod =
            typeof(EventHook).GetMethod("OnEvent", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Starts listening to the <see cref="EventName"/> event of the element.
        /// </summary>
        internal object Attach(DependencyObject element)
        {
            if (element == null || string.IsNullOrEmpty(this.EventName))
                return null;

            EventInfo eventInfo = element.GetType().GetEvent(this.EventName, BindingFlags.Instance | BindingFlags.Public);
            if (eventInfo == null)
                throw new InvalidOperationException(string.Format("{0} has no event named {1}.", element.GetType(), this.EventName));

            EventHook hook = new EventHook(this, element);
            hook.EventInfo = eventInfo;
            hook.Handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, hook, HandlerMethod);
            eventInfo.AddEventHandler(element, hook.Handler);
            return hook;
        }

        /// <summary>
        /// Stops listening to the element's event hooked by <see cref="Attach"/>.
        /// </summary>
        internal static void Detach(object token)
        {
            EventHook hook = token as EventHook;
            if (hook != null)
                hook.EventInfo.RemoveEventHandler(hook.Element, hook.Handler);
        }

        private sealed class EventHook
        {
            internal readonly CommandSource Source;
            internal readonly DependencyObject Element;
            internal EventInfo EventInfo;
            internal Delegate Handler;

            internal EventHook(CommandSource source, DependencyObject element)
            {
                Source = source;
                Element = element;
            }

            private void OnEvent(object sender, EventArgs e)
            {
                Source.Invoke(Element);
            }
        }

        #endregion // Event hook
    }
}
