using System.Windows;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a column resizing.
    /// </summary>
    public interface IResizable
    {
        /// <summary>
        /// Determinates the cursor resizing.
        /// </summary>
        /// <param name="mousePosition">mouse position</param>
        /// <returns>true if resizing cursor has been applied</returns>
        bool DeterminateCursor(Point mousePosition);

        /// <summary>
        /// Resizing starting.
        /// </summary>
        /// <returns>true if resizing has been started</returns>
        bool ResizingStarting();

        /// <summary>
        /// Resizing started.
        /// </summary>
        void ResizeStarted();

        /// <summary>
        /// Resizing stopped.
        /// </summary>
        /// <param name="resizeValue">resize value.</param>
        /// <param name="userCanceled">whether cancled by the user</param>
        void ResizeStoped(double resizeValue, bool userCanceled);

        /// <summary>
        /// Resizing.
        /// </summary>
        /// <param name="resizeValue">resize value</param>
        void Resizing(double resizeValue);

        /// <summary>
        /// Resizing is in doubleclick.
        /// </summary>
        /// <param name="resizeValue">resize value</param>
        void DoubleClick(double resizeValue);

        /// <summary>
        /// Gets the resizing start value.
        /// </summary>
        double ResizingStartValue { get; }
    }
}
