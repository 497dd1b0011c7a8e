using System.Windows.Input;

namespace Infragistics
{
    /// <summary>
    /// An object that commands raised by a <see cref="CommandSource"/> can act on. The target is
    /// found by walking up from the element that raised the command, then among the targets
    /// registered with <see cref="CommandSourceManager"/>.
    /// </summary>
    public interface ICommandTarget
    {
        /// <summary>
        /// Returns whether the command acts on this target.
        /// </summary>
        bool SupportsCommand(ICommand command);

        /// <summary>
        /// Returns the parameter passed to the command when it runs on this target.
        /// </summary>
        object GetParameter(CommandSource source);
    }
}
