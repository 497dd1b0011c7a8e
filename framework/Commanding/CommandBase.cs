using System;
using System.Windows.Input;

namespace Infragistics
{
    /// <summary>
    /// Base class of the commands that a <see cref="CommandSource"/> resolves. While a command
    /// runs, <see cref="CommandSource"/> is the source that invoked it, so the command can read
    /// the source's element and parameter and mark it handled.
    /// </summary>
    public abstract class CommandBase : ICommand
    {
        /// <summary>
        /// Gets or sets the command source that is invoking this command.
        /// </summary>
        public CommandSource CommandSource { get; set; }

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Returns whether the command can execute with the given parameter.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Executes the command. Derived commands do their work and then call the base.
        /// </summary>
        public virtual void Execute(object parameter)
        {
        }

        /// <summary>
        /// Raises <see cref="CanExecuteChanged"/>.
        /// </summary>
        protected virtual void OnCanExecuteChanged()
        {
            EventHandler handler = this.CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
