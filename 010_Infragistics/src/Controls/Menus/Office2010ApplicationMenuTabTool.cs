using System.ComponentModel;
using System.Windows;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// A tool which adds a button to the navigation list of <see cref="XamRibbonApplicationMenu2010"/>.
    /// </summary>
    [System.Windows.Markup.ContentProperty("Content")]
    public class Office2010ApplicationMenuTabTool : Infragistics.DependencyObjectNotifier, IRibbonBackStageItem, IRibbonGroupItem
    {
        #region Private Members

        /// <summary>
        /// Backing field for ApplicationMenu. Set only through the protected internal setter.
        /// </summary>
        private XamRibbonApplicationMenu2010 _applicationMenu;

        #endregion //Private Members
        
        #region Methods

        #region Protected/Internal

        #region ResolveToolControl
        /// <summary>
        /// Resolves the <see cref="Office2010ApplicationMenuTabToolControl"/> for this tool.
        /// </summary>
        /// <returns>Returns new <see cref="Office2010ApplicationMenuTabToolControl"/> instance.</returns>
        protected internal Office2010ApplicationMenuTabToolControl ResolveToolControl()
        {
            // Each call builds a new control. Callers that want a single control per tool must
            // keep the result themselves.
            Office2010ApplicationMenuTabToolControl instance = new Office2010ApplicationMenuTabToolControl();

            // make sure that the instance is set at the hookup level
            instance.Tool = this;
            return instance;
        }
        #endregion //ResolveToolControl
        #endregion //Protected/Internal

        #endregion //Methods

        #region Properties

        #region Public

        #region Id

        /// <summary>
        /// Identifies the <see cref="Id"/> dependency property
        /// </summary>
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register("Id",
            typeof(string), typeof(Office2010ApplicationMenuTabTool), new PropertyMetadata(new PropertyChangedCallback(Office2010ApplicationMenuTabTool.IdChanged)));

        /// <summary>
        /// Returns the value of <see cref="Id"/> property.
        /// </summary>
        public string Id
        {
            get
            {
                return (string)this.GetValue(Office2010ApplicationMenuTabTool.IdProperty);
            }
            set
            {
                this.SetValue(Office2010ApplicationMenuTabTool.IdProperty, value);
            }
        }

        private static void IdChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            Office2010ApplicationMenuTabTool tool = (Office2010ApplicationMenuTabTool)obj;
            // Mirrors the dependency property change to INotifyPropertyChanged listeners under the
            // same name.
            tool.OnPropertyChanged("Id");
        }
        #endregion //Id

        #region Caption

        /// <summary>
        /// Identifies the <see cref="Caption"/> dependency property
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption",
            typeof(string), typeof(Office2010ApplicationMenuTabTool), new PropertyMetadata(new PropertyChangedCallback(Office2010ApplicationMenuTabTool.CaptionChanged)));

        /// <summary>
        /// Returns the value of <see cref="Caption"/> property.
        /// </summary>
        public string Caption
        {
            get
            {
                return (string)this.GetValue(Office2010ApplicationMenuTabTool.CaptionProperty);
            }
            set
            {
                this.SetValue(Office2010ApplicationMenuTabTool.CaptionProperty, value);
            }
        }

        private static void CaptionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            Office2010ApplicationMenuTabTool tool = (Office2010ApplicationMenuTabTool)obj;
            // Mirrors the dependency property change to INotifyPropertyChanged listeners under the
            // same name.
            tool.OnPropertyChanged("Caption");
        }
        #endregion //Caption

        #region Content

        /// <summary>
        /// Identifies the <see cref="Content"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content",
            typeof(object), typeof(Office2010ApplicationMenuTabTool), new PropertyMetadata(new PropertyChangedCallback(Office2010ApplicationMenuTabTool.ContentChanged)));

        /// <summary>
        /// Returns the value of <see cref="Content"/> property.
        /// </summary>
        public object Content
        {
            get
            {
                return this.GetValue(Office2010ApplicationMenuTabTool.ContentProperty);
            }
            set
            {
                this.SetValue(Office2010ApplicationMenuTabTool.ContentProperty, value);
            }
        }

        private static void ContentChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            Office2010ApplicationMenuTabTool tool = (Office2010ApplicationMenuTabTool)obj;
            // Mirrors the dependency property change to INotifyPropertyChanged listeners under the
            // same name.
            tool.OnPropertyChanged("Content");
        }
        #endregion //Content

        #region ContentTemplate

        /// <summary>
        /// Identifies the <see cref="ContentTemplate"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register("ContentTemplate",
            typeof(DataTemplate), typeof(Office2010ApplicationMenuTabTool), new PropertyMetadata(new PropertyChangedCallback(Office2010ApplicationMenuTabTool.ContentTemplateChanged)));

        /// <summary>
        /// Returns the value of <see cref="ContentTemplate"/> property.
        /// </summary>
        public DataTemplate ContentTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(Office2010ApplicationMenuTabTool.ContentTemplateProperty);
            }
            set
            {
                this.SetValue(Office2010ApplicationMenuTabTool.ContentTemplateProperty, value);
            }
        }

        private static void ContentTemplateChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            Office2010ApplicationMenuTabTool tool = (Office2010ApplicationMenuTabTool)obj;
            // Mirrors the dependency property change to INotifyPropertyChanged listeners under the
            // same name.
            tool.OnPropertyChanged("ContentTemplate");
        }
        #endregion //ContentTemplate

        #region ApplicationMenu

        /// <summary>
        /// Gets/sets the <see cref="XamRibbonApplicationMenu2010"/> on which the tool is located.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>ApplicationMenu</b> property specifies the <see cref="XamRibbonApplicationMenu2010"/> on which the tool is located.
        /// It is resolved automatically (through databinding) when the tool is added to the <see cref="XamRibbonApplicationMenu2010.BackStage"/>
        /// collection. 
        /// </para>
        /// </remarks>        
        public XamRibbonApplicationMenu2010 ApplicationMenu
        {
            get
            {
                return _applicationMenu;
            }
            protected internal set
            {
                if (value != _applicationMenu)
                {
                    _applicationMenu = value;
                }

                if (_applicationMenu == null)
                {
                    return;
                }

                // A tool that was marked selected before it was attached becomes the menu's
                // selected and initial tab, but only if the menu has no selected tab yet.
                if (this.IsSelected && _applicationMenu.SelectedTab == null)
                {
                    _applicationMenu.SelectedTab = this;
                    _applicationMenu.InitialSelectedTab = this;
                }

                _applicationMenu.PropertyChanged += new PropertyChangedEventHandler(this.ApplicationMenu_PropertyChanged);
                _applicationMenu = value;
            }
        }

        private void ApplicationMenu_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to SelectedTab changes on the menu. Other property notifications are
            // ignored.
            XamRibbonApplicationMenu2010 value = (XamRibbonApplicationMenu2010)sender;
            if (!string.IsNullOrEmpty(e.PropertyName)
           && "SelectedTab" == e.PropertyName)
            {
                // When another tab becomes the menu's selection, this tool drops its own
                // IsSelected, so at most one tool stays selected.
                if (value != null && value.SelectedTab != this)
                {
                    this.IsSelected = false;
                }
            }
        }
        #endregion //ApplicationMenu

        #region IsSelected

        /// <summary>
        /// Identifies the <see cref="IsSelected"/> dependency property
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected",
            typeof(bool), typeof(Office2010ApplicationMenuTabTool), new PropertyMetadata(new PropertyChangedCallback(Office2010ApplicationMenuTabTool.IsSelectedChanged)));

        /// <summary>
        /// Returns the value of the <see cref="IsSelected"/> property.
        /// </summary>        
        public bool IsSelected
        {
            get
            {
                return (bool)this.GetValue(Office2010ApplicationMenuTabTool.IsSelectedProperty);
            }
            set
            {
                this.SetValue(Office2010ApplicationMenuTabTool.IsSelectedProperty, value);
            }
        }

        /// <summary>
        /// Called when the <see cref="IsSelected"/> property value changed.
        /// </summary>
        private static void IsSelectedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            Office2010ApplicationMenuTabTool instance = (Office2010ApplicationMenuTabTool)obj;
            // While the tool is detached, IsSelected changes only the flag. The menu picks it up
            // later, through the ApplicationMenu setter.
            if (instance.ApplicationMenu != null)
            {
                // Selecting pushes this tool into the menu. That raises SelectedTab, and the other
                // tools then deselect themselves.
                if (instance.IsSelected == true)
                {
                    instance.ApplicationMenu.SelectedTab = instance;
                }
                else if (instance == instance.ApplicationMenu.SelectedTab)
                {
                    instance.ApplicationMenu.SelectedTab = null;
                }
            }
            // Raised after the menu has been updated, so listeners see a consistent SelectedTab.
            instance.OnPropertyChanged("IsSelected");
        }


        #endregion //IsSelected

        #region Style

        /// <summary>
        /// Identifies the <see cref="Style"/> dependency property
        /// </summary>
        public static readonly DependencyProperty StyleProperty = DependencyProperty.Register("Style",
            typeof(Style), typeof(Office2010ApplicationMenuTabTool), new PropertyMetadata(new PropertyChangedCallback(Office2010ApplicationMenuTabTool.StyleChanged)));

        /// <summary>
        /// Returns the value of <see cref="Style"/> property.
        /// </summary>
        public Style Style
        {
            get
            {
                return (Style)this.GetValue(Office2010ApplicationMenuTabTool.StyleProperty);
            }
            set
            {
                this.SetValue(Office2010ApplicationMenuTabTool.StyleProperty, value);
            }
        }

        private static void StyleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            Office2010ApplicationMenuTabTool tool = (Office2010ApplicationMenuTabTool)obj;
            // Mirrors the dependency property change to INotifyPropertyChanged listeners under the
            // same name.
            tool.OnPropertyChanged("Style");
        }
        #endregion //Style
        #endregion //Public

        #region Internal/Protected
        #region ItemType

        /// <summary>
        /// Returns the type of the item.
        /// </summary>
        public RibbonGroupItemType ItemType
        {
            // Always reports Tool, so groups treat this item as a tool.
            get { return RibbonGroupItemType.Tool; }
        }
        #endregion // ItemType
        #region Ribbon

        /// <summary>
        /// Explicit auto-property. The ribbon reference is reachable only through IRibbonGroupItem,
        /// and nothing in this class reads it.
        /// </summary>
        XamRibbon IRibbonGroupItem.Ribbon { get; set; }

        #endregion // Ribbon
        #endregion //Internal/Protected
        #endregion //Properties
    }
}
