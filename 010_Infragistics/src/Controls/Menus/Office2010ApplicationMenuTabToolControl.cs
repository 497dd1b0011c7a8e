/*
 * Displays one tab of an application menu and serves both as a key tip provider and as the key tip
 * container for that tab's back stage content. The control follows its Tool through
 * PropertyChanged, copying the tool's Style and refreshing the visual state whenever the tool
 * reports a change. EnsureVisualState gives selection priority over mouse-over, and it reads
 * Tool.IsSelected, so Tool must be assigned before the template is applied or mouse input arrives.
 * A mouse click and key tip activation both select the tool, and deactivation clears the
 * selection. While the tool is selected, its child key tips come from the Panel shown in the
 * application menu's back stage content area.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Infragistics.Controls.Menus.Primitives;
using System.Windows.Automation.Peers;

namespace Infragistics.Controls.Menus
{
    public class Office2010ApplicationMenuTabToolControl : Control, IKeyTipProvider, IKeyTipContainer
    {
		#region Members
        private bool _isMouseOver;

        /// <summary>
        /// Caches the last key tip position computed by KeyTipLocation, so a position is still
        /// available when the control has no size.
        /// </summary>
        private Point _location;

        /// <summary>
        /// Set from the template's "SelectMark" part; it is null when the template has no Path of
        /// that name.
        /// </summary>
        private Path _selectMark;

        private Office2010ApplicationMenuTabTool _tool;
		#endregion Members
		
		#region Constructor
        public Office2010ApplicationMenuTabToolControl()
        {
            DefaultStyleKey = typeof(Office2010ApplicationMenuTabToolControl);
        }
		#endregion // Constructor

		#region Properties

        public bool IsMouseOver
        {
            get
            {
                return _isMouseOver;
            }
            set
            {
                // Skips the state refresh when the value has not changed, so repeated enter or
                // leave notifications cost nothing.
                if (_isMouseOver != value)
                {
                    _isMouseOver = value;
                    EnsureVisualState();
                }
            }
        }

        public Office2010ApplicationMenuTabTool Tool
        {
            get
            {
                return _tool;
            }
            set
            {
                if (_tool != value)
                {
                    // Unsubscribes from the previous tool so that its later changes no longer
                    // restyle this control or alter its visual state.
                    if (_tool != null)
                    {
                        _tool.PropertyChanged -= new PropertyChangedEventHandler(Tool_PropertyChanged);
                    }

                    _tool = value;

                    if (_tool != null)
                    {
                        _tool.PropertyChanged += new PropertyChangedEventHandler(Tool_PropertyChanged);

                        // Adopts the tool's Style at assignment time; later Style changes arrive
                        // through Tool_PropertyChanged.
                        if (this.Style != _tool.Style)
                        {
                            this.Style = _tool.Style;
                        }
                    }
                }
            }
        }
		#endregion // Properties

		#region Methods

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            
            IsMouseOver = true;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            
            IsMouseOver = false;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // A click always selects and never toggles, so clicking an already selected tab leaves
            // it selected.
            Tool.IsSelected = true;

            EnsureVisualState();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The "as" cast yields null rather than throwing when the part is missing or is not a
            // Path.
            _selectMark = this.GetTemplateChild("SelectMark") as Path;

            EnsureVisualState();
        }

        private void Tool_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The cast holds because this handler is only attached to
            // Office2010ApplicationMenuTabTool instances in the Tool setter.
            Office2010ApplicationMenuTabTool tool = (Office2010ApplicationMenuTabTool)sender;

            if (e.PropertyName == "Style")
            {
                if (tool.Style != this.Style)
                {
                    this.Style = tool.Style;
                }
            }

            // Runs for every property change, not only Style, so any change the tool reports is
            // reflected in the displayed state.
            EnsureVisualState();
        }

        /// <summary>
        /// Picks exactly one state, checking Selected first, then MouseOver, then Normal, with
        /// transitions off; a selected tab under the mouse therefore stays in "Selected".
        /// </summary>
        protected internal void EnsureVisualState()
        {
            if (Tool.IsSelected)
            {
                VisualStateManager.GoToState(this, "Selected", false);
            }
            else
            {
                if (this.IsMouseOver)
                {
                    VisualStateManager.GoToState(this, "MouseOver", false);
                }
                else
                {
                    VisualStateManager.GoToState(this, "Normal", false);
                }
            }
        }
		#endregion // Methods

        #region IKeyTipProvider Members

        /// <summary>
        /// Each explicit interface member forwards to a protected virtual member below, so derived
        /// controls change key tip behaviour by overriding those members.
        /// </summary>
        bool IKeyTipProvider.Activate()
        {
            return this.Activate();
        }

        bool IKeyTipProvider.Equals(IKeyTipProvider provider)
        {
            return this.Equals(provider);
        }

        IKeyTipContainer IKeyTipProvider.GetContainer()
        {
            return this.GetContainer();
        }

        KeyTipAlignment IKeyTipProvider.Alignment
        {
            get { return this.Alignment; }
        }

        string IKeyTipProvider.AutoGeneratePrefix
        {
            get { return this.AutoGeneratePrefix; }
        }

        string IKeyTipProvider.Caption
        {
            get
            {				
                // Caption may be any object; a null caption becomes an empty string, and any other
                // object is turned into text through ToString.
                return this.Tool.Caption == null ? string.Empty : this.Tool.Caption.ToString();
            }
        }

        bool IKeyTipProvider.DeactivateParentContainersOnActivate
        {
            get { return this.DeactivateParentContainersOnActivate; }
        }

        bool IKeyTipProvider.IsKeyTipEnabled
        {
            get { return this.IsKeyTipEnabled; }
        }

        bool IKeyTipProvider.IsVisible
        {
            get { return this.IsVisible; }
        }

        string IKeyTipProvider.KeyTipValue
        {
            get { return this.KeyTipValue; }
        }

        string IKeyTipProvider.KeyTipValueResolved
        {
            get
            {
                return this.KeyTipValueResolved;
            }
            set
            {
                this.KeyTipValueResolved = value;
            }
        }

        Point IKeyTipProvider.KeyTipLocation
        {
            get { return this.KeyTipLocation; }
        }

        char IKeyTipProvider.Mnemonic
        {
            get { return this.Mnemonic; }
        }

        UIElement IKeyTipProvider.AdornedElement
        {
            get { return this.AdornedElement; }
        }

        char IKeyTipProvider.DefaultPrefix
        {
            get { return this.DefaultPrefix; }
        }

        bool IKeyTipProvider.CanAutoGenerateKeyTip
        {
            get { return this.CanAutoGenerateKeyTip; }
        }

        #endregion

        #region IKeyTipContainer Members

        bool IKeyTipContainer.Deactivate()
        {
            return this.Deactivate();
        }

        IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
        {
            return this.GetKeyTipProviders();
        }

        bool IKeyTipContainer.ReuseParentKeyTips
        {
            get { return this.ReuseParentKeyTips; }
        }

        #endregion

        #region Routed KeyTip members

        /// <summary>
        /// Clears pending key input on the owning ribbon first, then reports success by reading
        /// IsSelected back, so the result is false if the tool did not accept the selection.
        /// </summary>
        protected virtual bool Activate()
        {
            this.Tool.ApplicationMenu.Ribbon.ClearKeyInput();
            
            this.Tool.IsSelected = true;
            return this.Tool.IsSelected;
        }

        /// <summary>
        /// Uses reference identity, so only this same control instance counts as equal.
        /// </summary>
        protected virtual bool Equals(IKeyTipProvider provider)
        {
            return provider == this;
        }

        protected virtual IKeyTipContainer GetContainer()
        {
            // This control is the container that key tips return to for this tab.
            return this;
        }

        /// <summary>
        /// Places the key tip at the middle of the left side of the adorned element.
        /// </summary>
        protected virtual KeyTipAlignment Alignment
        {
            get { return KeyTipAlignment.MiddleLeft; }
        }

        protected virtual string AutoGeneratePrefix
        {
            get { return ""; }
        }

        protected virtual bool DeactivateParentContainersOnActivate
        {
            get { return false; }
        }

        /// <summary>
        /// Follows IsEnabled, so a disabled tab shows no key tip.
        /// </summary>
        protected virtual bool IsKeyTipEnabled
        {
            get { return IsEnabled; }
        }

        protected virtual bool IsVisible
        {
            get { return Visibility == Visibility.Visible; }
        }

        protected virtual string KeyTipValue
        {
            // The key tip value is fixed at "F" and does not depend on the caption.
            get { return "F"; }
        }

        protected virtual string KeyTipValueResolved { get; set; }

        protected virtual Point KeyTipLocation
        {
            get
            {
                // Recomputes the position only once the control has a size; before the first
                // layout it returns the cached value, which starts at (0,0).
                if (this.ActualHeight != 0 && this.ActualWidth != 0)
                {
                    // Maps the control's top-left corner into root-visual coordinates and shifts
                    // it 13.5 to the right, so a tab at (100, 20) gives (113.5, 20).
                    GeneralTransform gt = this.TransformToVisual(Application.Current.RootVisual);
                    _location = gt.Transform(new Point(0, 0));
                    _location.X += 13.5;

                    return _location;
                }

                return _location;
            }
        }

        protected virtual char Mnemonic
        {
            // Derives the mnemonic from the tool's caption using the current culture.
            get { return Utilities.GetFirstMnemonicChar(this.Tool.Caption, System.Globalization.CultureInfo.CurrentCulture); }
        }

        protected virtual UIElement AdornedElement
        {
            get { return this; }
        }

        protected virtual char DefaultPrefix
        {
            // Uses the first letter of the tool's runtime type name, which is 'O' for an
            // Office2010ApplicationMenuTabTool itself.
            get { return this.Tool.GetType().Name[0]; }
        }

        protected virtual bool CanAutoGenerateKeyTip
        {
            get { return true; }
        }

        /// <summary>
        /// Deselecting the tool is all this does, and it always reports success.
        /// </summary>
        protected virtual bool Deactivate()
        {
            this.Tool.IsSelected = false;
            return true;
        }

        protected virtual IKeyTipProvider[] GetKeyTipProviders()
        {
            List<IKeyTipProvider> providers = new List<IKeyTipProvider>();

            // A tab that is not selected offers no child key tips, so the back stage content is
            // only reachable after the tab is activated.
            if (!this.Tool.IsSelected)
            {
                return providers.ToArray();
            }

            // Looks only at the direct children of the back stage content, and only if that
            // content is a Panel; any other content yields an empty array.
            Panel layout = this.Tool.ApplicationMenu.BackStageContentArea.Content as Panel;
            if (layout != null)
            {
                foreach (UIElement child in layout.Children)
                {
                    IKeyTipProvider p = child as IKeyTipProvider;
                    if (p != null)
                    {
                        providers.Add(p);
                    }

                    // A child that is both a provider and a container contributes itself and also
                    // every provider it returns.
                    IKeyTipContainer container = child as IKeyTipContainer;
                    if (container != null)
                    {
                        providers.AddRange(container.GetKeyTipProviders());
                    }
                }
            }

            return providers.ToArray();
        }

        protected virtual bool ReuseParentKeyTips
        {
            get { return false; }
        }

        #endregion

    }
}
