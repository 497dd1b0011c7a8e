namespace ElbeTra.Web.ClientBin
{
    public class AdventureWorksEntities : System.Data.Objects.ObjectContext
    {
        #region Constructors
    
        /// <summary>
        /// Initializes a new AdventureWorksEntities object using the connection string found in the 'AdventureWorksEntities' section of the application configuration file.
        /// </summary>
        public AdventureWorksEntities() : 
                base("name=AdventureWorksEntities", "AdventureWorksEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new AdventureWorksEntities object.
        /// </summary>
        public AdventureWorksEntities(string connectionString) : 
                base(connectionString, "AdventureWorksEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new AdventureWorksEntities object.
        /// </summary>
        public AdventureWorksEntities(System.Data.EntityClient.EntityConnection connection) : 
                base(connection, "AdventureWorksEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        #endregion
        #region ObjectSet Properties
        public System.Data.Objects.ObjectSet<vSalesPersonSalesByFiscalYear> vSalesPersonSalesByFiscalYears
        {
            get
            {
                if ((this._vSalesPersonSalesByFiscalYears == null))
                {
                    this._vSalesPersonSalesByFiscalYears = base.CreateObjectSet<vSalesPersonSalesByFiscalYear>("vSalesPersonSalesByFiscalYears");
                }
                return this._vSalesPersonSalesByFiscalYears;
            }
        }
        private System.Data.Objects.ObjectSet<vSalesPersonSalesByFiscalYear> _vSalesPersonSalesByFiscalYears;
        #endregion
        #region AddTo Methods
        /// <summary>
        /// Deprecated Method for adding a new object to the vSalesPersonSalesByFiscalYears EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTovSalesPersonSalesByFiscalYears(vSalesPersonSalesByFiscalYear vSalesPersonSalesByFiscalYear)
        {
            base.AddObject("vSalesPersonSalesByFiscalYears", vSalesPersonSalesByFiscalYear);
        }
        #endregion
    }
    #region Entities
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="AdventureWorksModel", Name="vSalesPersonSalesByFiscalYear")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class vSalesPersonSalesByFiscalYear : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new vSalesPersonSalesByFiscalYear object.
        /// </summary>
        /// <param name="title">Initial value of the Title property.</param>
        /// <param name="salesTerritory">Initial value of the SalesTerritory property.</param>
        public static vSalesPersonSalesByFiscalYear CreatevSalesPersonSalesByFiscalYear(string title, string salesTerritory)
        {
            vSalesPersonSalesByFiscalYear vSalesPersonSalesByFiscalYear = new vSalesPersonSalesByFiscalYear();
            vSalesPersonSalesByFiscalYear.Title = title;
            vSalesPersonSalesByFiscalYear.SalesTerritory = salesTerritory;
            return vSalesPersonSalesByFiscalYear;
        }
        #endregion
        #region Primitive Properties
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> SalesPersonID
        {
            get
            {
                return this._SalesPersonID;
            }
            set
            {
                this.ReportPropertyChanging("SalesPersonID");
                this._SalesPersonID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SalesPersonID");
            }
        }
        private global::System.Nullable<int> _SalesPersonID;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FullName
        {
            get
            {
                return this._FullName;
            }
            set
            {
                this.ReportPropertyChanging("FullName");
                this._FullName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("FullName");
            }
        }
        private string _FullName;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                if ((this._Title != value))
                {
                    this.ReportPropertyChanging("Title");
                    this._Title = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Title");
                }
            }
        }
        private string _Title;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SalesTerritory
        {
            get
            {
                return this._SalesTerritory;
            }
            set
            {
                if ((this._SalesTerritory != value))
                {
                    this.ReportPropertyChanging("SalesTerritory");
                    this._SalesTerritory = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("SalesTerritory");
                }
            }
        }
        private string _SalesTerritory;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> C2002
        {
            get
            {
                return this._C2002;
            }
            set
            {
                this.ReportPropertyChanging("C2002");
                this._C2002 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("C2002");
            }
        }
        private global::System.Nullable<decimal> _C2002;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> C2003
        {
            get
            {
                return this._C2003;
            }
            set
            {
                this.ReportPropertyChanging("C2003");
                this._C2003 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("C2003");
            }
        }
        private global::System.Nullable<decimal> _C2003;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> C2004
        {
            get
            {
                return this._C2004;
            }
            set
            {
                this.ReportPropertyChanging("C2004");
                this._C2004 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("C2004");
            }
        }
        private global::System.Nullable<decimal> _C2004;
        #endregion
    }
    #endregion
}
