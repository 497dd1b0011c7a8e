using System.Windows;

namespace Infragistics
{
    /// <summary>
    /// Attached properties that place command sources on an element: <c>Command</c> for one
    /// source, <c>Commands</c> for several.
    /// </summary>
    public static class Commanding
    {
        #region Command

        /// <summary>
        /// Identifies the Command attached property.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(CommandSource), typeof(Commanding),
                new PropertyMetadata(null, OnCommandChanged));

        // The hook of the single Command source, kept on the element.
        private static readonly DependencyProperty CommandHookProperty =
            DependencyProperty.RegisterAttached("CommandHook", typeof(object), typeof(Commanding), new PropertyMetadata(null));

        /// <summary>
        /// Gets the command source placed on the element.
        /// </summary>
        public static CommandSource GetCommand(DependencyObject element)
        {
            return (CommandSource)element.GetValue(CommandProperty);
        }

        /// <summary>
        /// Places a command source on the element.
        /// </summary>
        public static void SetCommand(DependencyObject element, CommandSource value)
        {
            element.SetValue(CommandProperty, value);
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CommandSource.Detach(d.GetValue(CommandHookProperty));
            d.ClearValue(CommandHookProperty);

            CommandSource source = e.NewValue as CommandSource;
            if (source != null)
                d.SetValue(CommandHookProperty, source.Attach(d));
        }

        #endregion // Command

        #region Commands

        /// <summary>
        /// Identifies the Commands attached property.
        /// </summary>
        public static readonly DependencyProperty CommandsProperty =
            DependencyProperty.RegisterAttached("Commands", typeof(CommandSourceCollection), typeof(Commanding),
                new PropertyMetadata(null, OnCommandsChanged));

        /// <summary>
        /// Gets the live collection of command sources placed on the element, creating it on first
        /// use; sources added to it listen to the element's events at once.
        /// </summary>
        public static CommandSourceCollection GetCommands(DependencyObject element)
        {
            CommandSourceCollection commands = (CommandSourceCollection)element.GetValue(CommandsProperty);
            if (commands == null)
            {
                commands = new CommandSourceCollection();
                element.SetValue(CommandsProperty, commands);
            }

            return commands;
        }

        private static void OnCommandsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CommandSourceCollection oldCommands = e.OldValue as CommandSourceCollection;
            if (oldCommands != null)
                oldCommands.Element = null;

            CommandSourceCollection newCommands = e.NewValue as CommandSourceCollection;
            if (newCommands != null)
                newCommands.Element = d;
        }

        #endregion // Commands
    }
}
