using System;
using System.Collections.ObjectModel;
using System.Windows;
using Infragistics;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// Represents a 'tool' (e.g. button, dropdown, menu) in a <see cref="XamRibbon"/> control.
    /// </summary>
    public abstract class RibbonTool : RibbonToolBase
    {
        #region Events

        /// <summary>
        /// Occurs when the <see cref="RibbonTool"/> has been activated. 
        /// </summary>
        public event EventHandler<RibbonToolEventArgs> Click;

        #endregion 

        #region Properties

        #region Caption

        /// <summary>
        /// The caption of the <see cref="RibbonTool"/>.
        /// </summary>        
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(RibbonTool), new PropertyMetadata(CaptionChanged));

        /// <summary>
        /// Called when the value of 'Caption' is changed.
        /// </summary>        
        private static void CaptionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Every change callback here forwards the property name to OnPropertyChanged so that
            // tool controls built from this tool can react; the name string must match the CLR
            // property name exactly, because listeners compare it as text.
            RibbonTool tool = (RibbonTool)obj;
            tool.OnPropertyChanged("Caption");
        }

        /// <summary>
        /// Gets or sets the caption of the <see cref="RibbonTool"/>.
        /// </summary>        
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        #endregion //Caption

        #region SmallImage

        /// <summary>
        /// The small image of the <see cref="RibbonTool"/>.
        /// </summary>        
        public static readonly DependencyProperty SmallImageProperty = DependencyProperty.Register("SmallImage", typeof(Uri), typeof(RibbonTool), new PropertyMetadata(SmallImageChanged));

        /// <summary>
        /// Called when the value of 'SmallImage' is changed.
        /// </summary>        
        private static void SmallImageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Only raises a notification; the image itself is resolved by whoever listens for
            // "SmallImage".
            RibbonTool tool = (RibbonTool)obj;
            tool.OnPropertyChanged("SmallImage");
        }

        /// <summary>
        /// Gets or sets the small image of the <see cref="RibbonTool"/>.
        /// </summary>        
        public Uri SmallImage
        {
            get { return (Uri)GetValue(SmallImageProperty); }
            set { SetValue(SmallImageProperty, value); }
        }

        #endregion //SmallImage

        #region LargeImage

        /// <summary>
        /// The large image of the <see cref="RibbonTool"/>.
        /// </summary>        
        public static readonly DependencyProperty LargeImageProperty = DependencyProperty.Register("LargeImage", typeof(Uri), typeof(RibbonTool), new PropertyMetadata(LargeImageChanged));

        /// <summary>
        /// called when the value of 'LargeImage' is changed.
        /// </summary>        
        private static void LargeImageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Same pattern as Caption: the name passed on must stay "LargeImage" for listeners
            // that match on it.
            RibbonTool tool = (RibbonTool)obj;
            tool.OnPropertyChanged("LargeImage");
        }

        /// <summary>
        /// Gets or sets the large image of the <see cref="RibbonTool"/>.
        /// </summary>        
        public Uri LargeImage
        {
            get { return (Uri)GetValue(LargeImageProperty); }
            set { SetValue(LargeImageProperty, value); }
        }

        #endregion //LargeImage

        #region KeyTip

        /// <summary>
        /// The KeyTip associated with the <see cref="RibbonTool"/>. 
        /// </summary>        
        /// <remarks>
        /// <para class="body">
        /// The KeyTip allows the <see cref="RibbonTool"/> to be accessed via the keyboard. When KeyTip Access mode is active,
        /// the characters/sequence that activate this button will be displayed.
        /// The format for the KeyTip is a sequence of characters, such as 'H' or 'XD', that will result in a keyboard 
        /// action taking place on the the object which the KeyTip is assigned to. 
        /// </para>
        /// <para class="body">
        /// A KeyTip item does not necessarily display in the current mode; its enabled state is determined  
        /// based upon its visibility, its parent's enabled state, and the mode being switched to.
        /// Some commands, such as those on the Ribbon's application menu, may be hidden based upon the current mode.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty KeyTipProperty = DependencyProperty.Register("KeyTip", typeof(string), typeof(RibbonTool), new PropertyMetadata(KeyTipChanged));

        /// <summary>
        /// Called when the value of 'KeyTip' is changed.
        /// </summary>        
        private static void KeyTipChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Gets or sets the KeyTip associated with control. 
        /// </summary>        
        public string KeyTip
        {
            // Changing KeyTip raises no notification, because its callback is empty, so a control
            // bound through OnPropertyChanged will not see a new value set at runtime.
            get { return (string)GetValue(KeyTipProperty); }
            set { SetValue(KeyTipProperty, value); }
        }

        #endregion //KeyTip

        #region IsEnabled

        /// <summary>
        /// Identifies the <see cref="IsEnabled"/> dependency property.
        /// </summary>        
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(RibbonTool), new PropertyMetadata(true, IsEnabledChanged));

        /// <summary>
        /// Defaults to true through the metadata, so a tool is enabled unless set otherwise; the
        /// change is forwarded so tool controls can re-evaluate their own enabled state.
        /// </summary>
        private static void IsEnabledChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RibbonTool tool = (RibbonTool)obj;
            tool.OnPropertyChanged("IsEnabled");
        }

        /// <summary>
        /// Gets or sets whether the <see cref="RibbonTool"/> is enabled/active.
        /// </summary>        
        public bool IsEnabled
        {
            get { return (bool)this.GetValue(IsEnabledProperty); }
            set { this.SetValue(IsEnabledProperty, value); }
        }

        #endregion //IsEnabled

        #region Description

        /// <summary>
        /// The Description of the <see cref="RibbonTool"/>.
        /// </summary>        
        /// <remarks>
        /// The Description of attempts to add additional information beyond what is displayed
        /// in the Caption. The value of this property is usually displayed as the tooltip of the item.
        /// </remarks>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(RibbonTool), new PropertyMetadata(DescriptionChanged));

        /// <summary>
        /// Called when the value of 'Description' is changed.
        /// </summary>        
        private static void DescriptionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            RibbonTool tool = (RibbonTool)obj;
            tool.OnPropertyChanged("Description");
        }

        /// <summary>
        /// Gets or sets the Description of the <see cref="RibbonTool"/>.
        /// </summary>        
        /// <remarks>
        /// <para class="body">
        /// The Description of attempts to add additional information beyond what is displayed
        /// in the Caption. The value of this property is usually displayed as the tooltip of the item.
        /// </para>
        /// </remarks>
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        #endregion //Description

        #region IsQatCommonTool

        /// <summary>
        /// Identifies the <see cref="IsQatCommonTool"/> dependency property
        /// </summary>
        public static readonly DependencyProperty IsQatCommonToolProperty = DependencyProperty.Register("IsQatCommonTool", typeof(bool), typeof(RibbonTool), new PropertyMetadata(IsQatCommonToolChanged));

        /// <summary>
        /// The property change handler for the IsQatCommonTool dependency property
        /// </summary>
        /// <param name="sender">The sender of the dependency property change</param>
        /// <param name="e">The event arguments</param>
        private static void IsQatCommonToolChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Registration only happens while the tool is attached to a ribbon. A value set before
            // Ribbon is assigned is not registered here, and detaching does not unregister it.
            RibbonTool tool = (RibbonTool)sender;
            if (tool.Ribbon != null)
            {
                // True registers and false unregisters. The callback runs only when the value
                // actually changes, so setting true twice registers once.
                if ((bool)e.NewValue)
                {
                    tool.Ribbon.RegisterQATCommonTool(tool);
                }
                else
                {
                    tool.Ribbon.UnregisterQATCommonTool(tool);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the tool should be added to be part of the Quick Access Toolbar collection
        /// of commonly added tools
        /// </summary>
        public bool IsQatCommonTool
        {
            get { return (bool)GetValue (IsQatCommonToolProperty); }
            set { SetValue(IsQatCommonToolProperty, value); }
        }

        #endregion //IsQatCommonTool

        #region Commands

        /// <summary>
        /// Created lazily on first read, so a tool whose commands are never touched allocates no
        /// collection.
        /// </summary>
        private ObservableCollection<CommandSource> _commands;

        /// <summary>
        /// Returns the collection of commands that should be executed
        /// when a <see cref="RibbonTool"/> is invoked.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> A <see cref="RibbonTool"/> can also execute commands when an event handler 
        /// is attached to that tool's <see cref="Click"/> event.</para>
        /// </remarks>
        public ObservableCollection<CommandSource> Commands
        {
            get
            {
                // Never returns null, so callers can add to Commands without a null check.
                if (_commands == null)
                    _commands = new ObservableCollection<CommandSource>();

                return _commands;
            }
        }

        #endregion //Commands

        #region QatCommonTool (internal)

        internal CheckBoxTool QatCommonTool
        {
            get;
            set;
        }

        #endregion //QatCommonTool

        #endregion //Properties

        #region Methods

        #region GetToolControl (internal)

        internal override RibbonToolBaseControl GetToolControl()
        {
            // The base call supplies the control; its command list is then rebuilt from this
            // tool's Commands each time.
            RibbonToolBaseControl toolControl = base.GetToolControl();

            // copy commands to the ribbon tool control being exposed by this ribbon tool
            CommandSourceCollection toolCommands = Commanding.GetCommands(toolControl);
            // Clearing first keeps the control's list an exact copy of Commands. Without it, each
            // call would append duplicates, for example two commands becoming four after a second
            // call.
            toolCommands.Clear();

            foreach (CommandSource command in this.Commands)
            {
                // The same CommandSource instances are shared between the tool and the control
                // rather than cloned.
                toolCommands.Add(command);
            }

            return toolControl;
        }

        #endregion //GetToolControl (internal)

        #region OnToolClick (protected, internal)

        /// <summary>
        /// Invoked when the <see cref="RibbonTool"/> is clicked.
        /// </summary>        
        protected internal virtual void OnToolClick()
        {
            // Click carries the tool itself in the event arguments, so one handler can serve
            // several tools.
            if (this.Click != null)
            {
                this.Click(this, new RibbonToolEventArgs { Tool = this });
            }
        }

        #endregion //OnToolClick (protected, internal)

        #endregion //Methods
    }
}
