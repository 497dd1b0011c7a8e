namespace ElbeTra.Web.ClientBin
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.ServiceModel.DomainServices.Client;
    
    
    /// <summary>
    /// The 'Alphabetical_list_of_product' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Alphabetical_list_of_product : Entity
    {
        private int? _categoryID;
        private string _categoryName;
        private bool _discontinued;
        private int _productID;
        private string _productName;
        private string _quantityPerUnit;
        private short? _reorderLevel;
        private int? _supplierID;
        private decimal? _unitPrice;
        private short? _unitsInStock;
        private short? _unitsOnOrder;
        
        [DataMember]
        public int? CategoryID
        {
            get
            {
                return this._categoryID;
            }
            set
            {
                if ((this._categoryID != value))
                {
                    this.RaiseDataMemberChanging("CategoryID");
                    this.ValidateProperty("CategoryID", value);
                    this._categoryID = value;
                    this.RaiseDataMemberChanged("CategoryID");
                }
            }
        }
        
        [Key()]
        [Editable(false, AllowInitialValue=true)]
        [RoundtripOriginal()]
        [Required()]
        [StringLength(15)]
        [DataMember()]
        public string CategoryName
        {
            get
            {
                return this._categoryName;
            }
            set
            {
                if ((this._categoryName != value))
                {
                    this.ValidateProperty("CategoryName", value);
                    this._categoryName = value;
                    this.RaisePropertyChanged("CategoryName");
                }
            }
        }
        
        [Key()]
        [Editable(false, AllowInitialValue=true)]
        [RoundtripOriginal()]
        [DataMember()]
        public bool Discontinued
        {
            get
            {
                return this._discontinued;
            }
            set
            {
                if ((this._discontinued != value))
                {
                    this.ValidateProperty("Discontinued", value);
                    this._discontinued = value;
                    this.RaisePropertyChanged("Discontinued");
                }
            }
        }
        
        [Key()]
        [Editable(false, AllowInitialValue=true)]
        [RoundtripOriginal()]
        [DataMember()]
        public int ProductID
        {
            get
            {
                return this._productID;
            }
            set
            {
                if ((this._productID != value))
                {
                    this.ValidateProperty("ProductID", value);
                    this._productID = value;
                    this.RaisePropertyChanged("ProductID");
                }
            }
        }
        
        [Key()]
        [Editable(false, AllowInitialValue=true)]
        [RoundtripOriginal()]
        [Required()]
        [StringLength(40)]
        [DataMember()]
        public string ProductName
        {
            get
            {
                return this._productName;
            }
            set
            {
                if ((this._productName != value))
                {
                    this.ValidateProperty("ProductName", value);
                    this._productName = value;
                    this.RaisePropertyChanged("ProductName");
                }
            }
        }
        
        [DataMember()]
        [StringLength(20)]
        public string QuantityPerUnit
        {
            get
            {
                return this._quantityPerUnit;
            }
            set
            {
                if ((this._quantityPerUnit != value))
                {
                    this.RaiseDataMemberChanging("QuantityPerUnit");
                    this.ValidateProperty("QuantityPerUnit", value);
                    this._quantityPerUnit = value;
                    this.RaiseDataMemberChanged("QuantityPerUnit");
                }
            }
        }
        
        [DataMember()]
        public short? ReorderLevel
        {
            get
            {
                return this._reorderLevel;
            }
            set
            {
                if ((this._reorderLevel != value))
                {
                    this.RaiseDataMemberChanging("ReorderLevel");
                    this.ValidateProperty("ReorderLevel", value);
                    this._reorderLevel = value;
                    this.RaiseDataMemberChanged("ReorderLevel");
                }
            }
        }
        
        [DataMember()]
        public int? SupplierID
        {
            get
            {
                return this._supplierID;
            }
            set
            {
                if ((this._supplierID != value))
                {
                    this.RaiseDataMemberChanging("SupplierID");
                    this.ValidateProperty("SupplierID", value);
                    this._supplierID = value;
                    this.RaiseDataMemberChanged("SupplierID");
                }
            }
        }
        
        [DataMember()]
        public decimal? UnitPrice
        {
            get
            {
                return this._unitPrice;
            }
            set
            {
                if ((this._unitPrice != value))
                {
                    this.RaiseDataMemberChanging("UnitPrice");
                    this.ValidateProperty("UnitPrice", value);
                    this._unitPrice = value;
                    this.RaiseDataMemberChanged("UnitPrice");
                }
            }
        }
        
        [DataMember()]
        public short? UnitsInStock
        {
            get
            {
                return this._unitsInStock;
            }
            set
            {
                if ((this._unitsInStock != value))
                {
                    this.RaiseDataMemberChanging("UnitsInStock");
                    this.ValidateProperty("UnitsInStock", value);
                    this._unitsInStock = value;
                    this.RaiseDataMemberChanged("UnitsInStock");
                }
            }
        }
        
        [DataMember()]
        public short? UnitsOnOrder
        {
            get
            {
                return this._unitsOnOrder;
            }
            set
            {
                if ((this._unitsOnOrder != value))
                {
                    this.RaiseDataMemberChanging("UnitsOnOrder");
                    this.ValidateProperty("UnitsOnOrder", value);
                    this._unitsOnOrder = value;
                    this.RaiseDataMemberChanged("UnitsOnOrder");
                }
            }
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity()
        {
            if (((this._categoryName == null) 
                        || (this._productName == null)))
            {
                return null;
            }
            else
            {
                return EntityKey.Create(this._categoryName, this._discontinued, this._productID, this._productName);
            }
        }
    }
    
    /// <summary>
    /// The 'Category_Sales_for_1997' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Category_Sales_for_1997 : Entity
    {
        private string _categoryName;
        private decimal? _categorySales;
        
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [Required()]
        [RoundtripOriginal()]
        [StringLength(15)]
        public string CategoryName
        {
            get
            {
                return this._categoryName;
            }
            set
            {
                if ((this._categoryName != value))
                {
                    this.ValidateProperty("CategoryName", value);
                    this._categoryName = value;
                    this.RaisePropertyChanged("CategoryName");
                }
            }
        }
        
        [DataMember()]
        public decimal? CategorySales
        {
            get
            {
                return this._categorySales;
            }
            set
            {
                if ((this._categorySales != value))
                {
                    this.RaiseDataMemberChanging("CategorySales");
                    this.ValidateProperty("CategorySales", value);
                    this._categorySales = value;
                    this.RaiseDataMemberChanged("CategorySales");
                }
            }
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity()
        {
            return this._categoryName;
        }
    }
    
    /// <summary>
    /// The 'Current_Product_List' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Current_Product_List : Entity
    {
        private int _productID;
        private string _productName;
        
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public int ProductID
        {
            get
            {
                return this._productID;
            }
            set
            {
                if ((this._productID != value))
                {
                    this.ValidateProperty("ProductID", value);
                    this._productID = value;
                    this.RaisePropertyChanged("ProductID");
                }
            }
        }
        
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [Required()]
        [RoundtripOriginal()]
        [StringLength(40)]
        public string ProductName
        {
            get
            {
                return this._productName;
            }
            set
            {
                if ((this._productName != value))
                {
                    this.ValidateProperty("ProductName", value);
                    this._productName = value;
                    this.RaisePropertyChanged("ProductName");
                }
            }
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity()
        {
            if ((this._productName == null))
            {
                return null;
            }
            else
            {
                return EntityKey.Create(this._productID, this._productName);
            }
        }
    }
    
    /// <summary>
    /// The 'Customer_and_Suppliers_by_City' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Customer_and_Suppliers_by_City : Entity
    {
        private string _city;
        private string _companyName;
        private string _contactName;
        private string _relationship;
        
        [DataMember()]
        [StringLength(15)]
        public string City
        {
            get
            {
                return this._city;
            }
            set
            {
                if ((this._city != value))
                {
                    this.RaiseDataMemberChanging("City");
                    this.ValidateProperty("City", value);
                    this._city = value;
                    this.RaiseDataMemberChanged("City");
                }
            }
        }
        
        [Key()]
        [Editable(false, AllowInitialValue=true)]
        [RoundtripOriginal()]
        [Required()]
        [StringLength(40)]
        [DataMember()]
        public string CompanyName
        {
            get
            {
                return this._companyName;
            }
            set
            {
                if ((this._companyName != value))
                {
                    this.ValidateProperty("CompanyName", value);
                    this._companyName = value;
                    this.RaisePropertyChanged("CompanyName");
                }
            }
        }
        
        [DataMember()]
        [StringLength(30)]
        public string ContactName
        {
            get
            {
                return this._contactName;
            }
            set
            {
                if ((this._contactName != value))
                {
                    this.RaiseDataMemberChanging("ContactName");
                    this.ValidateProperty("ContactName", value);
                    this._contactName = value;
                    this.RaiseDataMemberChanged("ContactName");
                }
            }
        }
        
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [Required()]
        [RoundtripOriginal()]
        [StringLength(9)]
        public string Relationship
        {
            get
            {
                return this._relationship;
            }
            set
            {
                if ((this._relationship != value))
                {
                    this.ValidateProperty("Relationship", value);
                    this._relationship = value;
                    this.RaisePropertyChanged("Relationship");
                }
            }
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity()
        {
            if (((this._companyName == null) 
                        || (this._relationship == null)))
            {
                return null;
            }
            else
            {
                return EntityKey.Create(this._companyName, this._relationship);
            }
        }
    }
    
    /// <summary>
    /// The 'CustomerDemographic' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class CustomerDemographic : Entity
    {
        private string _customerDesc;
        private string _customerTypeID;
        
        [DataMember()]
        public string CustomerDesc
        {
            get
            {
                return this._customerDesc;
            }
            set
            {
                if ((this._customerDesc != value))
                {
                    this.RaiseDataMemberChanging("CustomerDesc");
                    this.ValidateProperty("CustomerDesc", value);
                    this._customerDesc = value;
                    this.RaiseDataMemberChanged("CustomerDesc");
                }
            }
        }
        
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [Required()]
        [RoundtripOriginal()]
        [StringLength(10)]
        public string CustomerTypeID
        {
            get
            {
                return this._customerTypeID;
            }
            set
            {
                if ((this._customerTypeID != value))
                {
                    this.ValidateProperty("CustomerTypeID", value);
                    this._customerTypeID = value;
                    this.RaisePropertyChanged("CustomerTypeID");
                }
            }
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity()
        {
            return this._customerTypeID;
        }
    }
    
    /// <summary>
    /// The 'DailySales' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class DailySales : Entity
    {
        private System.DateTime _orderDate;
        private double _totalSales;
        
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public System.DateTime OrderDate
        {
            get
            {
                return this._orderDate;
            }
            set
            {
                if ((this._orderDate != value))
                {
                    this.ValidateProperty("OrderDate", value);
                    this._orderDate = value;
                    this.RaisePropertyChanged("OrderDate");
                }
            }
        }
        
        [DataMember()]
        public double TotalSales
        {
            get
            {
                return this._totalSales;
            }
            set
            {
                if ((this._totalSales != value))
                {
                    this.RaiseDataMemberChanging("TotalSales");
                    this.ValidateProperty("TotalSales", value);
                    this._totalSales = value;
                    this.RaiseDataMemberChanged("TotalSales");
                }
            }
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity()
        {
            return this._orderDate;
        }
    }
}
