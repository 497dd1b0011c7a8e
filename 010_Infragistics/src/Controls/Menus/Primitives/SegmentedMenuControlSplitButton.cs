/*
 * Exposes the drop-down half of a split button as a KeyTip target, so keyboard KeyTip navigation
 * can open the owner menu. Nearly every member reads OwnerMenu or its Tool without a null check,
 * so OwnerMenu must be assigned before the KeyTip system queries this element. Activation opens
 * the drop-down and clears pending ribbon key input. The KeyTip text, caption, enabled state and
 * mnemonic are all read from the owner menu's tool.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Infragistics;

namespace Infragistics.Controls.Menus.Primitives
{
    /// <summary>
    /// A nested part in the <see cref="SplitButtonControl"/>
    /// </summary>
    public class SegmentedMenuControlSplitButton : Grid, IKeyTipProvider
    {
        #region Variables

        // Location of the KeyTip.
        private Point _location;

        #endregion // Variables

        #region Properties

        #region OwnerMenu

        /// <summary>
        /// Gets or sets the <see cref="MenuToolControlBase"/> associated with the <see cref="SplitButtonControl"/>.
        /// </summary>
        public MenuToolControlBase OwnerMenu
        {
            // Must be set before any KeyTip member that dereferences it is used.
            get;
            set;
        }

        #endregion // OwnerMenu

        #endregion // Properties

        #region IKeyTipProvider Members

        bool IKeyTipProvider.Activate()
        {
            // Activation always reports success; dropping down happens before the ribbon's typed
            // KeyTip input is cleared.
            this.OwnerMenu.IsDroppedDown = true;

            this.OwnerMenu.Tool.Ribbon.ClearKeyInput();

            return true;
        }

        bool IKeyTipProvider.Equals(IKeyTipProvider provider)
        {
            // Reference identity, so two parts sharing one OwnerMenu still count as distinct
            // providers.
            return provider == this;
        }

        IKeyTipContainer IKeyTipProvider.GetContainer()
        {
            return this.OwnerMenu;
        }

        KeyTipAlignment IKeyTipProvider.Alignment
        {
            get { return KeyTipAlignment.BottomCenter; }
        }

        string IKeyTipProvider.AutoGeneratePrefix
        {
            get { return null; }
        }

        string IKeyTipProvider.Caption
        {
            get { return ((MenuToolBase)this.OwnerMenu.Tool).Caption; }
        }

        bool IKeyTipProvider.DeactivateParentContainersOnActivate
        {
            get { return true; }
        }

        bool IKeyTipProvider.IsKeyTipEnabled
        {
            // A tool with zero items gets no KeyTip even when the menu is enabled, since there
            // would be nothing to drop down.
            get { return ((MenuToolBase)this.OwnerMenu.Tool).Items.Count > 0 && this.OwnerMenu.IsEnabled; }
        }

        bool IKeyTipProvider.IsVisible
        {
            get { return this.OwnerMenu.Visibility == Visibility.Visible; }
        }

        string IKeyTipProvider.KeyTipValue
        {
            // Uses the tool's DropDownKeyTip rather than its KeyTip, giving the drop-down part a
            // key sequence separate from the button.
            get { return ((SegmentedMenuToolBase)this.OwnerMenu.Tool).DropDownKeyTip; }
        }

        string IKeyTipProvider.KeyTipValueResolved
        {
            get { return this.KeyTipValueResolved; }
            // Routes through the protected virtual property so subclasses can intercept the
            // resolved value.
            set { this.KeyTipValueResolved = value; }
        }

        /// <summary>
        /// Gets or sets the KeyTip value that has been resolved.
        /// </summary>
        protected virtual string KeyTipValueResolved
        {
            get;
            set;
        }

        Point IKeyTipProvider.KeyTipLocation
        {
            get
            {
                Point result;
                // Maps this element's origin into root-visual coordinates, for example (100, 50);
                // in a Menu the Y becomes 44, and in the application menu or its submenus it
                // becomes 78. Any other location keeps 50.
                GeneralTransform xform = this.TransformToVisual(Application.Current.RootVisual);
                this._location = xform.Transform(new Point(0, 0));
                if (this.OwnerMenu.Location == ToolLocation.Menu)
                {
                    this._location.Y = this._location.Y - 6;
                }
                else if (this.OwnerMenu.Location == ToolLocation.ApplicationMenu || this.OwnerMenu.Location == ToolLocation.ApplicationMenuSubmenu)
                {
                    this._location.Y = this._location.Y + 28;
                }
                result = this._location;
                return result;
            }
        }

        char IKeyTipProvider.Mnemonic
        {
            // Reads the caption through a RibbonTool cast, unlike Caption above, which casts to
            // MenuToolBase.
            get { return Utilities.GetFirstMnemonicChar(((RibbonTool)this.OwnerMenu.Tool).Caption, CultureInfo.CurrentCulture); }
        }

        UIElement IKeyTipProvider.AdornedElement
        {
            get { return this; }
        }

        char IKeyTipProvider.DefaultPrefix
        {
            get { return 'S'; }
        }

        bool IKeyTipProvider.CanAutoGenerateKeyTip
        {
            get { return true; }
        }

        #endregion // IKeyTipProvider Members
    }
}
