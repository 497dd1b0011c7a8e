/*
 * Displays an item of the hierarchies panel by mapping the item type of its bound HierarchicalItem
 * onto one of twelve named visual states in the ItemTypeStates group. SwitchState does the mapping
 * and runs from two places: the HierarchicalItem property-changed callback and OnApplyTemplate.
 * The second call matters because VisualStateManager.GoToState has nothing to act on before a
 * template is loaded. Re-running it after the template is applied puts the new visual tree into
 * the state that matches the current item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents control that shows visual representation of item in Hierarchies/Item panel.
    /// </summary>
    [TemplateVisualState(Name = "Cube", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Measure", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Dimension", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Group", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "UserDefinedHierarchy", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "SystemEnabledHierarchy", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "ParentChildHierarchy", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Level1", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Level2", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Level3", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Level4", GroupName = "ItemTypeStates")]
    [TemplateVisualState(Name = "Level5", GroupName = "ItemTypeStates")]
    public class XamHierarchicalItem : Control
    {
        #region Constructor

        static XamHierarchicalItem()
        {
            // Points the default style key at this type, so WPF looks up a theme style keyed by
            // XamHierarchicalItem instead of using the base Control style; without it the template
            // and its visual states would not be found.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XamHierarchicalItem), new FrameworkPropertyMetadata(typeof(XamHierarchicalItem)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XamHierarchicalItem"/> class.
        /// </summary>
        public XamHierarchicalItem()
        {
        }

        #endregion

        #region Properties

        #region HierarchicalItem

        /// <summary>
        /// Object's HierarchicalItem.
        /// </summary>
        public HierarchicalItem HierarchicalItem
        {
            // This is a plain wrapper over the dependency property, so bindings and styles that
            // set the value skip these accessors and go straight to the property system.
            get { return (HierarchicalItem)GetValue(HierarchicalItemProperty); }
            set { SetValue(HierarchicalItemProperty, value); }
        }

        /// <summary> 
        /// Identifies the <see cref="HierarchicalItem"/> dependency property
        /// </summary>
        public static readonly DependencyProperty HierarchicalItemProperty =
            DependencyProperty.Register("HierarchicalItem", typeof(HierarchicalItem), typeof(XamHierarchicalItem), new PropertyMetadata(HierarchicalItemChanged));

        /// <summary>
        /// Handles value changes of <see cref="HierarchicalItem"/> property.
        /// </summary>
        /// <param name="obj">Dependency object whose property has changed.</param>
        /// <param name="e">A DependencyPropertyChangedEventArgs that contains the event data.</param>
        private static void HierarchicalItemChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and receives the owner as a DependencyObject, so it is cast
            // back before the instance state is switched.
            var item = obj as XamHierarchicalItem;
            if (item != null)
            {
                item.SwitchState();
            }
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        ///  Called when ApplyTemplate is called.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Runs after the base call so that a state chosen before the template existed is
            // applied again to the parts the template has just created.
            SwitchState();
        }

        #endregion

        #region Private Methods

        private void SwitchState()
        {
            // A null item leaves the control in whatever state it last entered, because no state
            // is reset here.
            if (HierarchicalItem == null)
            {
                return;
            }

            // Each ItemTypes value goes to the state of the same name, with transitions enabled so
            // that any animations defined in the template are played.
            switch (HierarchicalItem.ItemType)
            {
                case ItemTypes.Cube:
                    VisualStateManager.GoToState(this, "Cube", true);
                    break;
                case ItemTypes.Measure:
                    VisualStateManager.GoToState(this, "Measure", true);
                    break;
                case ItemTypes.Dimension:
                    VisualStateManager.GoToState(this, "Dimension", true);
                    break;
                case ItemTypes.Group:
                    VisualStateManager.GoToState(this, "Group", true);
                    break;
                case ItemTypes.UserDefinedHierarchy:
                    VisualStateManager.GoToState(this, "UserDefinedHierarchy", true);
                    break;
                case ItemTypes.SystemEnabledHierarchy:
                    VisualStateManager.GoToState(this, "SystemEnabledHierarchy", true);
                    break;
                case ItemTypes.ParentChildHierarchy:
                    VisualStateManager.GoToState(this, "ParentChildHierarchy", true);
                    break;
                case ItemTypes.Level1:
                    VisualStateManager.GoToState(this, "Level1", true);
                    break;
                case ItemTypes.Level2:
                    VisualStateManager.GoToState(this, "Level2", true);
                    break;
                case ItemTypes.Level3:
                    VisualStateManager.GoToState(this, "Level3", true);
                    break;
                case ItemTypes.Level4:
                    VisualStateManager.GoToState(this, "Level4", true);
                    break;
                case ItemTypes.Level5:
                    VisualStateManager.GoToState(this, "Level5", true);
                    break;
                // Any other ItemTypes value leaves the current visual state unchanged.
                default:
                    return;
            }
        }

        #endregion
    }
}
