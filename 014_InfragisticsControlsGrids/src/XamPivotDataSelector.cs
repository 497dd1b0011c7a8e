using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Olap;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// An <see cref="XamPivotDataSelector"/> is a control used for selecting the data source in the XamPivotGrid.
	/// </summary>
    [System.Windows.TemplateVisualState(Name = "FlatDataSource", GroupName = "DataSourceTypeVisualParts")]
	[System.ComponentModel.LicenseProvider(typeof(Infragistics.Windows.Licensing.UltraLicenseProvider))]
	[Infragistics.Windows.Licensing.UltraLicenseAttribute("XamPivotDataSelector", Infragistics.Windows.Licensing.UltraLicenseAttribute.WpfProductType.XamPivotDataSelector)]
    [System.Windows.TemplateVisualState(Name = "Normal", GroupName = "DataSourceTypeVisualParts")]
	public class XamPivotDataSelector : System.Windows.Controls.Control, IPivotViewModel, IPivotStringSetting, Infragistics.ICommandTarget
	{
        /// <summary>
        /// Identifies DataSource dependency property.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource",
            typeof (IOlapViewModel), typeof (XamPivotDataSelector),
            new PropertyMetadata(new PropertyChangedCallback(DataSourceChanged)));

		private bool _isTemplateApplied = false;
		private bool _isLayoutUpdated = false;        
		private PivotStringSettings _setting;

		/// <summary>
		/// Creates an instance of <see cref="XamPivotDataSelector"/> class.
		/// </summary>
		public XamPivotDataSelector()
			: base()
		{
			DefaultStyleKey = typeof(XamPivotDataSelector);            
			this.LayoutUpdated += new EventHandler(XamPivotDataSelector_LayoutUpdated);
			_setting = new PivotStringSettings();
			Infragistics.Windows.Utilities.ValidateLicense(typeof(XamPivotDataSelector), this);
		}

		/// <summary>
		/// Returns or sets the data source of the <see cref="XamPivotDataSelector"/>. The source must be an <see cref="IOlapViewModel"/>.
		/// </summary>
		public IOlapViewModel DataSource
		{
			get
			{
				return (IOlapViewModel)GetValue(DataSourceProperty);
			}
			set
			{
				SetValue(DataSourceProperty, value);
			}
		}

        /// <summary>
        /// Runs for every assignment, null included; the visual state is refreshed first, but the
        /// schema is only requested once the first layout pass has happened, so a source set in
        /// XAML before layout waits for the LayoutUpdated handler instead of loading twice.
        /// </summary>
        private static void DataSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamPivotDataSelector selector = obj as XamPivotDataSelector;
            IOlapViewModel viewModel = e.NewValue as IOlapViewModel;
            if(selector != null)
            {
                selector.ChangeVisualState();
                if (viewModel != null && selector._isLayoutUpdated)
                {
                    viewModel.LoadSchemaAsync();
                }                
            }
        }

		private void XamPivotDataSelector_LayoutUpdated(object sender, EventArgs e)
		{
			// Makes sure the template and its visual states exist before the schema load starts,
			// in case layout ran without applying it.
			if (!this._isTemplateApplied)
			{
				this.ApplyTemplate();                
			}
			// The handler detaches itself, so this block runs once per instance; later layout
			// passes never reload the schema.
			this.LayoutUpdated -= new EventHandler(XamPivotDataSelector_LayoutUpdated);
			_isLayoutUpdated = true;
            // Covers a source assigned before the first layout pass, which DataSourceChanged
            // skipped because _isLayoutUpdated was still false.
            if (DataSource != null)
            {
                DataSource.LoadSchemaAsync();
            }
		}

		/// <summary>
		/// This callback is invoked when the template is applied and we have an opportunity to get references to the
		/// template parts.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			this._isTemplateApplied = true;            
            // A source set before the template existed had no states to go to, so the state is
            // applied again here.
            ChangeVisualState();            
		}

        /// <summary>
        /// Changes the visual state of this instance based on the type of <see cref="DataSource"/>
        /// </summary>
        protected virtual void ChangeVisualState()
        {            
            // With a null source no state change is made, so the control keeps whatever state it
            // last showed.
            if (DataSource != null)
            {                
                string state = "Normal";
                string flatDataType = "Infragistics.Olap.FlatData.FlatDataSource, LordeDex.Olap.FlatData.v11.1, Version=11.1.20111.1002, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";                
                // Type.GetType returns null when that assembly cannot be loaded, and the control
                // then stays in the "Normal" state instead of failing.
                Type clrFlatDataType = Type.GetType(flatDataType);
                // IsAssignableFrom also matches subclasses of the flat type, so derived flat
                // sources get the flat look too.
                if (clrFlatDataType != null && clrFlatDataType.IsAssignableFrom(DataSource.GetType()))
                {
                    state = "FlatDataSource";
                }
                VisualStateManager.GoToState(this, state, false);
            }
        }

		#region IPivotStringSetting Members
		/// <summary>
		/// Returns the <see cref="PivotStringSettings"/> for the <see cref="XamPivotDataSelector"/>. 
		/// </summary>
		public PivotStringSettings StringSetting
		{
			get { return _setting; }
			set { _setting = value; }
		} 
		#endregion

		#region Infragistics.ICommandTarget Members
		/// <summary>
		/// Returns a bool indicating whether the specified command is supported by the XamPivotDataSelector.
		/// </summary>
		/// <param name="command">The command.</param>
		public bool SupportsCommand(ICommand command)
		{
			return command is RefreshGridImmediatelyCommand ||
                command is RefreshGridCommand;
		}

		/// <summary>
		/// Returns the parameter that is used when executing the specified command.
		/// </summary>
		/// <param name="source">The command source.</param>
		public object GetParameter(CommandSource source)
		{
			// Both refresh commands act on the current source; any other command gets a null
			// parameter.
			if (source.Command is RefreshGridImmediatelyCommand ||
                source.Command is RefreshGridCommand)
			{
				return this.DataSource;
			}

			return null; 
		} 
		#endregion
	}

   
}
