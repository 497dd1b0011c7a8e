using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;

namespace Infragistics.Controls.Menus
{
    using System.Windows.Markup;

    #region RibbonToolContainer

    /// <summary>
    /// Base class for containers within the <see cref="GroupControl"/> that can arrange in certain 
    /// ways to support large numbers of tools.
    /// </summary>
    [ContentProperty("Tools")]
    public abstract class RibbonToolContainer : Infragistics.DependencyObjectNotifier, IRibbonGroupItem, IProvideRibbonTools
    {
        /// <summary>
        /// Created lazily by the Tools getter, so reading Tools is the only way to reach it; code
        /// inside the class should use Tools, not this field, or it may see null.
        /// </summary>
        private ObservableCollection<IRibbonGroupItem> _tools;
        /// <summary>
        /// Gets a collection of <see cref="RibbonToolBase"/> or <see cref="IProvideRibbonTools"/> 
        /// object to be displayed within the <see cref="GroupControl"/> via the container.
        /// </summary>
        public ObservableCollection<IRibbonGroupItem> Tools
        {
            get
            {
                if (this._tools == null)
                {
                    this._tools = new ObservableCollection<IRibbonGroupItem>();
                    // The handler is attached once, when the collection is first created, and
                    // stays attached for the container's lifetime.
                    this._tools.CollectionChanged += new NotifyCollectionChangedEventHandler(Tools_CollectionChanged);
                }
                return this._tools;
            }
        }

        /// <summary>
        /// Nothing is done here, so adding or removing tools does not by itself relayout any panel
        /// already built by ResolvePanel.
        /// </summary>
        private void Tools_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        #region Base Overrides

        /// <summary>
        /// Returns a <see cref="System.Windows.Controls.Panel"/> that will be used to display the 
        /// tools.
        /// </summary>
        /// <returns></returns>
        protected internal abstract System.Windows.Controls.Panel ResolvePanel();


        #endregion //Base Overrides

        #region Implementation

        /// <summary>
        /// Gets the <see cref="XamRibbonGroup"/> that contains the tool.
        /// </summary>
        /// <value>The <see cref="XamRibbonGroup"/> that contains the tool.</value>
        public XamRibbonGroup Group
        {
            get;
            // Only the assembly and derived types assign the group; it stays null until the
            // container is placed into one.
            protected internal set;

        }

        #endregion //Implementation

        #region IRibbonGroupItem Members

        /// <summary>
        /// Gets the type of the group item.
        /// </summary>
        public RibbonGroupItemType ItemType
        {
            // Always Container, which tells group layout to ask this item for a panel through
            // ResolvePanel instead of building a tool control.
            get { return RibbonGroupItemType.Container; }
        }

        XamRibbon IRibbonGroupItem.Ribbon
        {
            get;
            // Explicit implementation, so the ribbon is reachable only through an IRibbonGroupItem
            // reference.
            set;
        }

        string IRibbonGroupItem.Id
        {
            // A container never carries an id, so lookups by id never match it.
            get { return null; }
        }

        #endregion  //IRibbonGroupItem Members
    }

    #endregion //RibbonToolContainer
}
