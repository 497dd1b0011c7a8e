#pragma warning disable 1591

namespace ElbeTra.Web.ClientBin {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel.DomainServices.Client;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// The 'Orders_Qry' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Orders_Qry : Entity {
        
        private string _address;
        
        private string _city;
        
        private string _companyName;
        
        private string _country;
        
        private string _customerID;
        
        private Nullable<int> _employeeID;
        
        private Nullable<decimal> _freight;
        
        private Nullable<System.DateTime> _orderDate;
        
        private int _orderID;
        
        private string _postalCode;
        
        private string _region;
        
        private Nullable<System.DateTime> _requiredDate;
        
        private string _shipAddress;
        
        private string _shipCity;
        
        private string _shipCountry;

        private string _shipName;
        
        private Nullable<System.DateTime> _shippedDate;
        
        private string _shipPostalCode;
        
        private string _shipRegion;
        
        private Nullable<int> _shipVia;
        /// <summary>
        /// Initializes a new instance of the <see cref="Orders_Qry"/> class.
        /// </summary>
        public Orders_Qry() {
        }
        
        /// <summary>
        /// Gets or sets the 'Address' value.
        /// </summary>
        [DataMember()]
        [StringLength(60)]
        public string Address {
            get {
                return this._address;
            }
            set {
                if ((this._address != value)) {
                    this.RaiseDataMemberChanging("Address");
                    this.ValidateProperty("Address", value);
                    this._address = value;
                    this.RaiseDataMemberChanged("Address");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'City' value.
        /// </summary>
        [DataMember()]
        [StringLength(15)]
        public string City {
            get {
                return this._city;
            }
            set {
                if ((this._city != value)) {
                    this.RaiseDataMemberChanging("City");
                    this.ValidateProperty("City", value);
                    this._city = value;
                    this.RaiseDataMemberChanged("City");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'CompanyName' value.
        /// </summary>
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [Required()]
        [StringLength(40)]
        public string CompanyName {
            get {
                return this._companyName;
            }
            set {
                if ((this._companyName != value)) {
                    this.ValidateProperty("CompanyName", value);
                    this._companyName = value;
                    this.RaisePropertyChanged("CompanyName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Country' value.
        /// </summary>
        [DataMember()]
        [StringLength(15)]
        public string Country {
            get {
                return this._country;
            }
            set {
                if ((this._country != value)) {
                    this.RaiseDataMemberChanging("Country");
                    this.ValidateProperty("Country", value);
                    this._country = value;
                    this.RaiseDataMemberChanged("Country");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'CustomerID' value.
        /// </summary>
        [DataMember()]
        [StringLength(5)]
        public string CustomerID {
            get {
                return this._customerID;
            }
            set {
                if ((this._customerID != value)) {
                    this.RaiseDataMemberChanging("CustomerID");
                    this.ValidateProperty("CustomerID", value);
                    this._customerID = value;
                    this.RaiseDataMemberChanged("CustomerID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'EmployeeID' value.
        /// </summary>
        [DataMember()]
        public Nullable<int> EmployeeID {
            get {
                return this._employeeID;
            }
            set {
                if ((this._employeeID != value)) {
                    this.RaiseDataMemberChanging("EmployeeID");
                    this.ValidateProperty("EmployeeID", value);
                    this._employeeID = value;
                    this.RaiseDataMemberChanged("EmployeeID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Freight' value.
        /// </summary>
        [DataMember()]
        public Nullable<decimal> Freight {
            get {
                return this._freight;
            }
            set {
                if ((this._freight != value)) {
                    this.RaiseDataMemberChanging("Freight");
                    this.ValidateProperty("Freight", value);
                    this._freight = value;
                    this.RaiseDataMemberChanged("Freight");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'OrderDate' value.
        /// </summary>
        [DataMember()]
        public Nullable<System.DateTime> OrderDate {
            get {
                return this._orderDate;
            }
            set {
                if ((this._orderDate != value)) {
                    this.RaiseDataMemberChanging("OrderDate");
                    this.ValidateProperty("OrderDate", value);
                    this._orderDate = value;
                    this.RaiseDataMemberChanged("OrderDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'OrderID' value.
        /// </summary>
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public int OrderID {
            get {
                return this._orderID;
            }
            set {
                if ((this._orderID != value)) {
                    this.ValidateProperty("OrderID", value);
                    this._orderID = value;
                    this.RaisePropertyChanged("OrderID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'PostalCode' value.
        /// </summary>
        [DataMember()]
        [StringLength(10)]
        public string PostalCode {
            get {
                return this._postalCode;
            }
            set {
                if ((this._postalCode != value)) {
                    this.RaiseDataMemberChanging("PostalCode");
                    this.ValidateProperty("PostalCode", value);
                    this._postalCode = value;
                    this.RaiseDataMemberChanged("PostalCode");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Region' value.
        /// </summary>
        [DataMember()]
        [StringLength(15)]
        public string Region {
            get {
                return this._region;
            }
            set {
                if ((this._region != value)) {
                    this.RaiseDataMemberChanging("Region");
                    this.ValidateProperty("Region", value);
                    this._region = value;
                    this.RaiseDataMemberChanged("Region");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'RequiredDate' value.
        /// </summary>
        [DataMember()]
        public Nullable<System.DateTime> RequiredDate {
            get {
                return this._requiredDate;
            }
            set {
                if ((this._requiredDate != value)) {
                    this.RaiseDataMemberChanging("RequiredDate");
                    this.ValidateProperty("RequiredDate", value);
                    this._requiredDate = value;
                    this.RaiseDataMemberChanged("RequiredDate");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipAddress' value.
        /// </summary>
        [DataMember()]
        [StringLength(60)]
        public string ShipAddress {
            get {
                return this._shipAddress;
            }
            set {
                if ((this._shipAddress != value)) {
                    this.RaiseDataMemberChanging("ShipAddress");
                    this.ValidateProperty("ShipAddress", value);
                    this._shipAddress = value;
                    this.RaiseDataMemberChanged("ShipAddress");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipCity' value.
        /// </summary>
        [DataMember()]
        [StringLength(15)]
        public string ShipCity {
            get {
                return this._shipCity;
            }
            set {
                if ((this._shipCity != value)) {
                    this.RaiseDataMemberChanging("ShipCity");
                    this.ValidateProperty("ShipCity", value);
                    this._shipCity = value;
                    this.RaiseDataMemberChanged("ShipCity");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipCountry' value.
        /// </summary>
        [DataMember()]
        [StringLength(15)]
        public string ShipCountry {
            get {
                return this._shipCountry;
            }
            set {
                if ((this._shipCountry != value)) {
                    this.RaiseDataMemberChanging("ShipCountry");
                    this.ValidateProperty("ShipCountry", value);
                    this._shipCountry = value;
                    this.RaiseDataMemberChanged("ShipCountry");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipName' value.
        /// </summary>
        [DataMember()]
        [StringLength(40)]
        public string ShipName {
            get {
                return this._shipName;
            }
            set {
                if ((this._shipName != value)) {
                    this.RaiseDataMemberChanging("ShipName");
                    this.ValidateProperty("ShipName", value);
                    this._shipName = value;
                    this.RaiseDataMemberChanged("ShipName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShippedDate' value.
        /// </summary>
        [DataMember()]
        public Nullable<System.DateTime> ShippedDate {
            get {
                return this._shippedDate;
            }
            set {
                if ((this._shippedDate != value)) {
                    this.RaiseDataMemberChanging("ShippedDate");
                    this.ValidateProperty("ShippedDate", value);
                    this._shippedDate = value;
                    this.RaiseDataMemberChanged("ShippedDate");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipPostalCode' value.
        /// </summary>
        [DataMember()]
        [StringLength(10)]
        public string ShipPostalCode {
            get {
                return this._shipPostalCode;
            }
            set {
                if ((this._shipPostalCode != value)) {
                    this.RaiseDataMemberChanging("ShipPostalCode");
                    this.ValidateProperty("ShipPostalCode", value);
                    this._shipPostalCode = value;
                    this.RaiseDataMemberChanged("ShipPostalCode");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipRegion' value.
        /// </summary>
        [DataMember()]
        [StringLength(15)]
        public string ShipRegion {
            get {
                return this._shipRegion;
            }
            set {
                if ((this._shipRegion != value)) {
                    this.RaiseDataMemberChanging("ShipRegion");
                    this.ValidateProperty("ShipRegion", value);
                    this._shipRegion = value;
                    this.RaiseDataMemberChanged("ShipRegion");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ShipVia' value.
        /// </summary>
        [DataMember()]
        public Nullable<int> ShipVia {
            get {
                return this._shipVia;
            }
            set {
                if ((this._shipVia != value)) {
                    this.RaiseDataMemberChanging("ShipVia");
                    this.ValidateProperty("ShipVia", value);
                    this._shipVia = value;
                    this.RaiseDataMemberChanged("ShipVia");
                }
            }
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity() {
            if ((this._companyName == null)) {
                return null;
            }
            return EntityKey.Create(this._companyName, this._orderID);
        }
    }
    
    /// <summary>
    /// The 'Product' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Product : Entity {
        
        private EntityRef<Category> _category;
        
        private Nullable<int> _categoryID;
        
        private bool _discontinued;
        
        private EntityCollection<Order_Detail> _order_Details;

        private int _productID;
        
        private string _productName;
        
        private string _quantityPerUnit;
        
        private Nullable<short> _reorderLevel;
        
        private EntityRef<Supplier> _supplier;
        
        private Nullable<int> _supplierID;
        
        private Nullable<decimal> _unitPrice;
        
        private Nullable<short> _unitsInStock;
        
        private Nullable<short> _unitsOnOrder;
        /// <summary>
        /// Initializes a new instance of the <see cref="Product"/> class.
        /// </summary>
        public Product() {
        }
        
        /// <summary>
        /// Gets or sets the 'Category' value.
        /// </summary>
        [Association("Category_Product", "CategoryID", "CategoryID", IsForeignKey=true)]
        [System.Xml.Serialization.XmlIgnore()]
        public Category Category {
            get {
                if ((this._category == null)) {
                    this._category = new EntityRef<Category>(this, "Category", this.FilterCategory);
                }
                return this._category.Entity;
            }
            set {
                Category previousValue = this.Category;
                if ((previousValue != value)) {
                    this.ValidateProperty("Category", value);
                    if ((previousValue != null)) {
                        this._category.Entity = null;
                        previousValue.Products.Remove(this);
                    }
                    if ((value != null)) {
                        this.CategoryID = value.CategoryID;
                    }
                    else {
                        this.CategoryID = default(Nullable<int>);
                    }
                    this._category.Entity = value;
                    if ((value != null)) {
                        value.Products.Add(this);
                    }
                    this.RaisePropertyChanged("Category");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'CategoryID' value.
        /// </summary>
        [DataMember()]
        [RoundtripOriginal()]
        public Nullable<int> CategoryID {
            get {
                return this._categoryID;
            }
            set {
                if ((this._categoryID != value)) {
                    this.RaiseDataMemberChanging("CategoryID");
                    this.ValidateProperty("CategoryID", value);
                    this._categoryID = value;
                    this.RaiseDataMemberChanged("CategoryID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Discontinued' value.
        /// </summary>
        [DataMember()]
        public bool Discontinued {
            get {
                return this._discontinued;
            }
            set {
                if ((this._discontinued != value)) {
                    this.RaiseDataMemberChanging("Discontinued");
                    this.ValidateProperty("Discontinued", value);
                    this._discontinued = value;
                    this.RaiseDataMemberChanged("Discontinued");
                }
            }
        }
        
        /// <summary>
        /// Gets the 'Order_Details' value.
        /// </summary>
        [Association("Product_Order_Detail", "ProductID", "ProductID")]
        [System.Xml.Serialization.XmlIgnore()]
        public EntityCollection<Order_Detail> Order_Details {
            get {
                if ((this._order_Details == null)) {
                    this._order_Details = new EntityCollection<Order_Detail>(this, "Order_Details", this.FilterOrder_Details, this.AttachOrder_Details, this.DetachOrder_Details);
                }
                return this._order_Details;
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ProductID' value.
        /// </summary>
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public int ProductID {
            get {
                return this._productID;
            }
            set {
                if ((this._productID != value)) {
                    this.ValidateProperty("ProductID", value);
                    this._productID = value;
                    this.RaisePropertyChanged("ProductID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ProductName' value.
        /// </summary>
        [DataMember()]
        [Required()]
        [StringLength(40)]
        public string ProductName {
            get {
                return this._productName;
            }
            set {
                if ((this._productName != value)) {
                    this.RaiseDataMemberChanging("ProductName");
                    this.ValidateProperty("ProductName", value);
                    this._productName = value;
                    this.RaiseDataMemberChanged("ProductName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'QuantityPerUnit' value.
        /// </summary>
        [DataMember()]
        [StringLength(20)]
        public string QuantityPerUnit {
            get {
                return this._quantityPerUnit;
            }
            set {
                if ((this._quantityPerUnit != value)) {
                    this.RaiseDataMemberChanging("QuantityPerUnit");
                    this.ValidateProperty("QuantityPerUnit", value);
                    this._quantityPerUnit = value;
                    this.RaiseDataMemberChanged("QuantityPerUnit");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ReorderLevel' value.
        /// </summary>
        [DataMember()]
        public Nullable<short> ReorderLevel {
            get {
                return this._reorderLevel;
            }
            set {
                if ((this._reorderLevel != value)) {
                    this.RaiseDataMemberChanging("ReorderLevel");
                    this.ValidateProperty("ReorderLevel", value);
                    this._reorderLevel = value;
                    this.RaiseDataMemberChanged("ReorderLevel");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Supplier' value.
        /// </summary>
        [Association("Supplier_Product", "SupplierID", "SupplierID", IsForeignKey=true)]
        [System.Xml.Serialization.XmlIgnore()]
        public Supplier Supplier {
            get {
                if ((this._supplier == null)) {
                    this._supplier = new EntityRef<Supplier>(this, "Supplier", this.FilterSupplier);
                }
                return this._supplier.Entity;
            }
            set {
                Supplier previousValue = this.Supplier;
                if ((previousValue != value)) {
                    this.ValidateProperty("Supplier", value);
                    if ((previousValue != null)) {
                        this._supplier.Entity = null;
                        previousValue.Products.Remove(this);
                    }
                    if ((value != null)) {
                        this.SupplierID = value.SupplierID;
                    }
                    else {
                        this.SupplierID = default(Nullable<int>);
                    }
                    this._supplier.Entity = value;
                    if ((value != null)) {
                        value.Products.Add(this);
                    }
                    this.RaisePropertyChanged("Supplier");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'SupplierID' value.
        /// </summary>
        [DataMember()]
        [RoundtripOriginal()]
        public Nullable<int> SupplierID {
            get {
                return this._supplierID;
            }
            set {
                if ((this._supplierID != value)) {
                    this.RaiseDataMemberChanging("SupplierID");
                    this.ValidateProperty("SupplierID", value);
                    this._supplierID = value;
                    this.RaiseDataMemberChanged("SupplierID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'UnitPrice' value.
        /// </summary>
        [DataMember()]
        public Nullable<decimal> UnitPrice {
            get {
                return this._unitPrice;
            }
            set {
                if ((this._unitPrice != value)) {
                    this.RaiseDataMemberChanging("UnitPrice");
                    this.ValidateProperty("UnitPrice", value);
                    this._unitPrice = value;
                    this.RaiseDataMemberChanged("UnitPrice");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'UnitsInStock' value.
        /// </summary>
        [DataMember()]
        public Nullable<short> UnitsInStock {
            get {
                return this._unitsInStock;
            }
            set {
                if ((this._unitsInStock != value)) {
                    this.RaiseDataMemberChanging("UnitsInStock");
                    this.ValidateProperty("UnitsInStock", value);
                    this._unitsInStock = value;
                    this.RaiseDataMemberChanged("UnitsInStock");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'UnitsOnOrder' value.
        /// </summary>
        [DataMember()]
        public Nullable<short> UnitsOnOrder {
            get {
                return this._unitsOnOrder;
            }
            set {
                if ((this._unitsOnOrder != value)) {
                    this.RaiseDataMemberChanging("UnitsOnOrder");
                    this.ValidateProperty("UnitsOnOrder", value);
                    this._unitsOnOrder = value;
                    this.RaiseDataMemberChanged("UnitsOnOrder");
                }
            }
        }
        
        private bool FilterCategory(Category entity) {
            return (entity.CategoryID == this.CategoryID);
        }
        
        private void AttachOrder_Details(Order_Detail entity) {
            entity.Product = this;
        }
        
        private void DetachOrder_Details(Order_Detail entity) {
            entity.Product = null;
        }
        
        private bool FilterOrder_Details(Order_Detail entity) {
            return (entity.ProductID == this.ProductID);
        }
        
        private bool FilterSupplier(Supplier entity) {
            return (entity.SupplierID == this.SupplierID);
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity() {
            return this._productID;
        }
    }
    
    /// <summary>
    /// The 'Product_Sales_for_1997' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Product_Sales_for_1997 : Entity {
        
        private string _categoryName;
        
        private string _productName;
        
        private Nullable<decimal> _productSales;
        /// <summary>
        /// Initializes a new instance of the <see cref="Product_Sales_for_1997"/> class.
        /// </summary>
        public Product_Sales_for_1997() {
        }
        
        /// <summary>
        /// Gets or sets the 'CategoryName' value.
        /// </summary>
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [Required()]
        [StringLength(15)]
        public string CategoryName {
            get {
                return this._categoryName;
            }
            set {
                if ((this._categoryName != value)) {
                    this.ValidateProperty("CategoryName", value);
                    this._categoryName = value;
                    this.RaisePropertyChanged("CategoryName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ProductName' value.
        /// </summary>
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [Required()]
        [StringLength(40)]
        public string ProductName {
            get {
                return this._productName;
            }
            set {
                if ((this._productName != value)) {
                    this.ValidateProperty("ProductName", value);
                    this._productName = value;
                    this.RaisePropertyChanged("ProductName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ProductSales' value.
        /// </summary>
        [DataMember()]
        public Nullable<decimal> ProductSales {
            get {
                return this._productSales;
            }
            set {
                if ((this._productSales != value)) {
                    this.RaiseDataMemberChanging("ProductSales");
                    this.ValidateProperty("ProductSales", value);
                    this._productSales = value;
                    this.RaiseDataMemberChanged("ProductSales");
                }
            }
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity() {
            if (((this._categoryName == null) 
                        || (this._productName == null))) {
                return null;
            }
            return EntityKey.Create(this._categoryName, this._productName);
        }
    }
    
    /// <summary>
    /// The 'Products_Above_Average_Price' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Products_Above_Average_Price : Entity {
        
        private string _productName;
        
        private Nullable<decimal> _unitPrice;
        /// <summary>
        /// Initializes a new instance of the <see cref="Products_Above_Average_Price"/> class.
        /// </summary>
        public Products_Above_Average_Price() {
        }
        
        /// <summary>
        /// Gets or sets the 'ProductName' value.
        /// </summary>
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [Required()]
        [StringLength(40)]
        public string ProductName {
            get {
                return this._productName;
            }
            set {
                if ((this._productName != value)) {
                    this.ValidateProperty("ProductName", value);
                    this._productName = value;
                    this.RaisePropertyChanged("ProductName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'UnitPrice' value.
        /// </summary>
        [DataMember()]
        public Nullable<decimal> UnitPrice {
            get {
                return this._unitPrice;
            }
            set {
                if ((this._unitPrice != value)) {
                    this.RaiseDataMemberChanging("UnitPrice");
                    this.ValidateProperty("UnitPrice", value);
                    this._unitPrice = value;
                    this.RaiseDataMemberChanged("UnitPrice");
                }
            }
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity() {
            return this._productName;
        }
    }
    
    /// <summary>
    /// The 'Products_by_Category' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Products_by_Category : Entity {
        
        private string _categoryName;
        
        private bool _discontinued;
        
        private string _productName;
        
        private string _quantityPerUnit;
        
        private Nullable<short> _unitsInStock;
        /// <summary>
        /// Initializes a new instance of the <see cref="Products_by_Category"/> class.
        /// </summary>
        public Products_by_Category() {
        }
        
        /// <summary>
        /// Gets or sets the 'CategoryName' value.
        /// </summary>
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [Required()]
        [StringLength(15)]
        public string CategoryName {
            get {
                return this._categoryName;
            }
            set {
                if ((this._categoryName != value)) {
                    this.ValidateProperty("CategoryName", value);
                    this._categoryName = value;
                    this.RaisePropertyChanged("CategoryName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Discontinued' value.
        /// </summary>
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public bool Discontinued {
            get {
                return this._discontinued;
            }
            set {
                if ((this._discontinued != value)) {
                    this.ValidateProperty("Discontinued", value);
                    this._discontinued = value;
                    this.RaisePropertyChanged("Discontinued");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ProductName' value.
        /// </summary>
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [Required()]
        [StringLength(40)]
        public string ProductName {
            get {
                return this._productName;
            }
            set {
                if ((this._productName != value)) {
                    this.ValidateProperty("ProductName", value);
                    this._productName = value;
                    this.RaisePropertyChanged("ProductName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'QuantityPerUnit' value.
        /// </summary>
        [DataMember()]
        [StringLength(20)]
        public string QuantityPerUnit {
            get {
                return this._quantityPerUnit;
            }
            set {
                if ((this._quantityPerUnit != value)) {
                    this.RaiseDataMemberChanging("QuantityPerUnit");
                    this.ValidateProperty("QuantityPerUnit", value);
                    this._quantityPerUnit = value;
                    this.RaiseDataMemberChanged("QuantityPerUnit");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'UnitsInStock' value.
        /// </summary>
        [DataMember()]
        public Nullable<short> UnitsInStock {
            get {
                return this._unitsInStock;
            }
            set {
                if ((this._unitsInStock != value)) {
                    this.RaiseDataMemberChanging("UnitsInStock");
                    this.ValidateProperty("UnitsInStock", value);
                    this._unitsInStock = value;
                    this.RaiseDataMemberChanged("UnitsInStock");
                }
            }
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity() {
            if (((this._categoryName == null) 
                        || (this._productName == null))) {
                return null;
            }
            return EntityKey.Create(this._categoryName, this._discontinued, this._productName);
        }
    }
}
