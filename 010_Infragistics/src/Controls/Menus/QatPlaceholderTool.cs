using System.Windows;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Allows you to add controls to the <see cref="XamRibbon.QuickAccessToolbar"/> at design/xaml time via the <see cref="XamRibbon.QatPlaceholderTools"/>.
    /// </summary>
    public class QatPlaceholderTool : Infragistics.DependencyObjectNotifier
    {
        #region Properties

        #region Public 

        #region TargetId
        /// <summary>
        /// Identifies the <see cref="TargetId"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TargetIdProperty =
            DependencyProperty.Register("TargetId",
            typeof(string), typeof(QatPlaceholderTool),
            new PropertyMetadata(new PropertyChangedCallback(TargetIdChanged)));

        /// <summary>
        /// Empty callback; changing TargetId raises no notification here.
        /// </summary>
        private static void TargetIdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Specifies the <see cref="RibbonToolBase.Id"/> or <see cref="GroupTool.CategoryName"/> the tools should point to as well as
        /// being used to identify the order in which the tools are displayed within the quick access toolbar (specified on the <see cref="XamRibbon.QatPlaceholder"/>tool).
        /// </summary>
        public string TargetId
        {
            // Holds the id of the tool or group to place on the quick access toolbar; TargetType
            // tells which of the two it names.
            get { return (string)this.GetValue(QatPlaceholderTool.TargetIdProperty); }
            set { this.SetValue(QatPlaceholderTool.TargetIdProperty, value); }
        }
        #endregion // TargetId

        #region TargetType
        /// <summary>
        /// Identifies the <see cref="TargetType"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TargetTypeProperty =
            DependencyProperty.Register("TargetType",
            typeof(QatPlaceholderToolType), typeof(QatPlaceholderTool),
            new PropertyMetadata(QatPlaceholderToolType.Tool, new PropertyChangedCallback(TargetTypeChanged)));

        /// <summary>
        /// Empty callback; changing TargetType raises no notification here.
        /// </summary>
        private static void TargetTypeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Indicates what type of tool that the <see cref="TargetId"/> is targeting. 
        /// </summary>
        public QatPlaceholderToolType TargetType
        {
            // Defaults to Tool, so a placeholder without TargetType is treated as naming a tool
            // id.
            get { return (QatPlaceholderToolType)this.GetValue(QatPlaceholderTool.TargetTypeProperty); }
            set { this.SetValue(QatPlaceholderTool.TargetTypeProperty, value); }
        }
        #endregion // TargetType 

        #endregion //Public 

        #endregion //Properties
    }
}
