namespace ElbeTra.Web.ClientBin {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.ServiceModel.DomainServices.Client;

    /// <summary>
    /// The 'Invoice' entity class.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed partial class Invoice : Entity {
        
        #region Extensibility Method Definitions

        /// <summary>
        /// This method is invoked from the constructor once initialization is complete and
        /// can be used for further object setup.
        /// </summary>
        partial void OnCreated();

        /// <summary>
        /// This method is invoked from the set accessor for the 'Address' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Address' property.</param>
        partial void OnAddressChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'City' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'City' property.</param>
        partial void OnCityChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'Country' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Country' property.</param>
        partial void OnCountryChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'CustomerID' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'CustomerID' property.</param>
        partial void OnCustomerIDChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'CustomerName' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'CustomerName' property.</param>
        partial void OnCustomerNameChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'Discount' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Discount' property.</param>
        partial void OnDiscountChanged(float value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'ExtendedPrice' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'ExtendedPrice' property.</param>
        partial void OnExtendedPriceChanged(decimal? value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'Freight' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Freight' property.</param>
        partial void OnFreightChanged(decimal? value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'OrderDate' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'OrderDate' property.</param>
        partial void OnOrderDateChanged(DateTime value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'OrderID' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'OrderID' property.</param>
        partial void OnOrderIDChanged(int value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'PostalCode' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'PostalCode' property.</param>
        partial void OnPostalCodeChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'ProductID' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'ProductID' property.</param>
        partial void OnProductIDChanged(int value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'ProductName' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'ProductName' property.</param>
        partial void OnProductNameChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'Quantity' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Quantity' property.</param>
        partial void OnQuantityChanged(short value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'Region' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Region' property.</param>
        partial void OnRegionChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'RequiredDate' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'RequiredDate' property.</param>
        partial void OnRequiredDateChanged(DateTime? value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'Salesperson' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Salesperson' property.</param>
        partial void OnSalespersonChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'ShipAddress' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'ShipAddress' property.</param>
        partial void OnShipAddressChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'ShipCity' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'ShipCity' property.</param>
        partial void OnShipCityChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'ShipCountry' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'ShipCountry' property.</param>
        partial void OnShipCountryChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'ShipName' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'ShipName' property.</param>
        partial void OnShipNameChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'ShippedDate' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'ShippedDate' property.</param>
        partial void OnShippedDateChanged(DateTime? value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'ShipperName' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'ShipperName' property.</param>
        partial void OnShipperNameChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'ShipPostalCode' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'ShipPostalCode' property.</param>
        partial void OnShipPostalCodeChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'ShipRegion' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'ShipRegion' property.</param>
        partial void OnShipRegionChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'UnitPrice' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'UnitPrice' property.</param>
        partial void OnUnitPriceChanged(decimal value);

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Invoice"/> class.
        /// </summary>
        public Invoice() {
            // The constructor only calls OnCreated. Without an implementation of that partial
            // method, the call is dropped.
            this.OnCreated();
        }

        #endregion

        #region Entity Properties

        /// <summary>
        /// Gets or sets the value of the 'Address' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(60)]
        public string Address {
            get {
                return this._address;
            }
            set {
                // Tracked setters here follow the same order as in Employee: equality guard,
                // Changing, validation of the new value, store, Changed, then the partial hook.
                if ((this._address != value)) {
                    this.RaiseDataMemberChanging("Address");
                    this.ValidateProperty("Address", value);
                    this._address = value;
                    this.RaiseDataMemberChanged("Address");
                    // The partial hook runs last, after Changed, so an implementation sees the
                    // value already stored.
                    this.OnAddressChanged(value);
                }
            }
        }
        private string _address;

        /// <summary>
        /// Gets or sets the value of the 'City' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.OnCityChanged(value);
                }
            }
        }
        private string _city;

        /// <summary>
        /// Gets or sets the value of the 'Country' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.OnCountryChanged(value);
                }
            }
        }
        private string _country;

        /// <summary>
        /// Gets or sets the value of the 'CustomerID' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(5)]
        public string CustomerID {
            get {
                return this._customerID;
            }
            set {
                // CustomerID is neither a key member nor required. Null passes validation, and
                // only the 5-character limit applies.
                if ((this._customerID != value)) {
                    this.RaiseDataMemberChanging("CustomerID");
                    this.ValidateProperty("CustomerID", value);
                    this._customerID = value;
                    this.RaiseDataMemberChanged("CustomerID");
                    this.OnCustomerIDChanged(value);
                }
            }
        }
        private string _customerID;

        /// <summary>
        /// Gets or sets the value of the 'CustomerName' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Required()]
        [StringLength(40)]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public string CustomerName {
            get {
                return this._customerName;
            }
            // Like every key member in this class, this setter skips the
            // RaiseDataMemberChanging/Changed pair and raises only PropertyChanged.
            // Editable(false, AllowInitialValue=true) allows an initial value only, and
            // RoundtripOriginal sends the original back with updates.
            set {
                if ((this._customerName != value)) {
                    // Required and StringLength(40) are checked on the incoming value. Null or
                    // empty fails, and so does a 41-character name. While this is null,
                    // GetIdentity returns null.
                    this.ValidateProperty("CustomerName", value);
                    this._customerName = value;
                    this.RaisePropertyChanged("CustomerName");
                    this.OnCustomerNameChanged(value);
                }
            }
        }
        private string _customerName;

        /// <summary>
        /// Gets or sets the value of the 'Discount' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public float Discount {
            get {
                return this._discount;
            }
            set {
                // This is an exact float comparison. NaN never equals itself, so assigning NaN
                // runs the body again on every assignment.
                if ((this._discount != value)) {
                    this.ValidateProperty("Discount", value);
                    this._discount = value;
                    this.RaisePropertyChanged("Discount");
                    this.OnDiscountChanged(value);
                }
            }
        }
        private float _discount;

        /// <summary>
        /// Gets or sets the value of the 'ExtendedPrice' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal? ExtendedPrice {
            get {
                return this._extendedPrice;
            }
            set {
                // This is a lifted comparison on decimal?. Null to 0 is a change; 0 to 0.00 is
                // not.
                if ((this._extendedPrice != value)) {
                    this.RaiseDataMemberChanging("ExtendedPrice");
                    this.ValidateProperty("ExtendedPrice", value);
                    this._extendedPrice = value;
                    this.RaiseDataMemberChanged("ExtendedPrice");
                    this.OnExtendedPriceChanged(value);
                }
            }
        }
        private decimal? _extendedPrice;

        /// <summary>
        /// Gets or sets the value of the 'Freight' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal? Freight {
            get {
                return this._freight;
            }
            set {
                // The same lifted rule applies as for ExtendedPrice: null and 0 differ, and 0 and
                // 0.00 do not.
                if ((this._freight != value)) {
                    this.RaiseDataMemberChanging("Freight");
                    this.ValidateProperty("Freight", value);
                    this._freight = value;
                    this.RaiseDataMemberChanged("Freight");
                    this.OnFreightChanged(value);
                }
            }
        }
        private decimal? _freight;

        /// <summary>
        /// Gets or sets the value of the 'OrderDate' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime OrderDate {
            // OrderDate is not nullable, unlike RequiredDate and ShippedDate. A line whose date
            // was never set holds default(DateTime).
            get {
                return this._orderDate;
            }
            set {
                // DateTime equality compares ticks and ignores Kind, so the same ticks marked
                // Local instead of Unspecified are not a change.
                if ((this._orderDate != value)) {
                    this.RaiseDataMemberChanging("OrderDate");
                    this.ValidateProperty("OrderDate", value);
                    this._orderDate = value;
                    this.RaiseDataMemberChanged("OrderDate");
                    this.OnOrderDateChanged(value);
                }
            }
        }
        private DateTime _orderDate;

        /// <summary>
        /// Gets or sets the value of the 'OrderID' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public int OrderID {
            get {
                return this._orderID;
            }
            set {
                // OrderID alone does not identify an invoice line. It is one of nine key members,
                // so several lines may share one OrderID.
                if ((this._orderID != value)) {
                    this.ValidateProperty("OrderID", value);
                    this._orderID = value;
                    this.RaisePropertyChanged("OrderID");
                    this.OnOrderIDChanged(value);
                }
            }
        }
        private int _orderID;

        /// <summary>
        /// Gets or sets the value of the 'PostalCode' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.OnPostalCodeChanged(value);
                }
            }
        }
        private string _postalCode;

        /// <summary>
        /// Gets or sets the value of the 'ProductID' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public int ProductID {
            get {
                return this._productID;
            }
            set {
                // ProductID takes part in the key even at its default, so a line never given one
                // is keyed on 0.
                if ((this._productID != value)) {
                    this.ValidateProperty("ProductID", value);
                    this._productID = value;
                    this.RaisePropertyChanged("ProductID");
                    this.OnProductIDChanged(value);
                }
            }
        }
        private int _productID;

        /// <summary>
        /// Gets or sets the value of the 'ProductName' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Required()]
        [StringLength(40)]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public string ProductName {
            get {
                return this._productName;
            }
            set {
                if ((this._productName != value)) {
                    // ProductName is required with at most 40 characters. A null blocks the
                    // identity, as with the other string key members.
                    this.ValidateProperty("ProductName", value);
                    this._productName = value;
                    this.RaisePropertyChanged("ProductName");
                    this.OnProductNameChanged(value);
                }
            }
        }
        private string _productName;

        /// <summary>
        /// Gets or sets the value of the 'Quantity' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public short Quantity {
            get {
                return this._quantity;
            }
            set {
                // Quantity is a short key member, so it can hold only -32768 to 32767.
                if ((this._quantity != value)) {
                    this.ValidateProperty("Quantity", value);
                    this._quantity = value;
                    this.RaisePropertyChanged("Quantity");
                    this.OnQuantityChanged(value);
                }
            }
        }
        private short _quantity;

        /// <summary>
        /// Gets or sets the value of the 'Region' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.OnRegionChanged(value);
                }
            }
        }
        private string _region;

        /// <summary>
        /// Gets or sets the value of the 'RequiredDate' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime? RequiredDate {
            get {
                return this._requiredDate;
            }
            set {
                // This is a lifted comparison on DateTime?, so clearing a set date to null counts
                // as a change.
                if ((this._requiredDate != value)) {
                    this.RaiseDataMemberChanging("RequiredDate");
                    this.ValidateProperty("RequiredDate", value);
                    this._requiredDate = value;
                    this.RaiseDataMemberChanged("RequiredDate");
                    this.OnRequiredDateChanged(value);
                }
            }
        }
        private DateTime? _requiredDate;

        /// <summary>
        /// Gets or sets the value of the 'Salesperson' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Required()]
        [StringLength(31)]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public string Salesperson {
            get {
                return this._salesperson;
            }
            set {
                // Salesperson is required with a 31-character limit, shorter than the 40 allowed
                // for the other required string keys.
                if ((this._salesperson != value)) {
                    this.ValidateProperty("Salesperson", value);
                    this._salesperson = value;
                    this.RaisePropertyChanged("Salesperson");
                    this.OnSalespersonChanged(value);
                }
            }
        }
        private string _salesperson;

        /// <summary>
        /// Gets or sets the value of the 'ShipAddress' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.OnShipAddressChanged(value);
                }
            }
        }
        private string _shipAddress;

        /// <summary>
        /// Gets or sets the value of the 'ShipCity' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.OnShipCityChanged(value);
                }
            }
        }
        private string _shipCity;

        /// <summary>
        /// Gets or sets the value of the 'ShipCountry' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.OnShipCountryChanged(value);
                }
            }
        }
        private string _shipCountry;

        /// <summary>
        /// Gets or sets the value of the 'ShipName' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.OnShipNameChanged(value);
                }
            }
        }
        private string _shipName;

        /// <summary>
        /// Gets or sets the value of the 'ShippedDate' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime? ShippedDate {
            get {
                return this._shippedDate;
            }
            set {
                if ((this._shippedDate != value)) {
                    this.RaiseDataMemberChanging("ShippedDate");
                    this.ValidateProperty("ShippedDate", value);
                    this._shippedDate = value;
                    this.RaiseDataMemberChanged("ShippedDate");
                    this.OnShippedDateChanged(value);
                }
            }
        }
        private DateTime? _shippedDate;

        /// <summary>
        /// Gets or sets the value of the 'ShipperName' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Required()]
        [StringLength(40)]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public string ShipperName {
            get {
                return this._shipperName;
            }
            set {
                // Until ShipperName is set, GetIdentity returns null even when every other key
                // member is filled.
                if ((this._shipperName != value)) {
                    this.ValidateProperty("ShipperName", value);
                    this._shipperName = value;
                    this.RaisePropertyChanged("ShipperName");
                    this.OnShipperNameChanged(value);
                }
            }
        }
        private string _shipperName;

        /// <summary>
        /// Gets or sets the value of the 'ShipPostalCode' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.OnShipPostalCodeChanged(value);
                }
            }
        }
        private string _shipPostalCode;

        /// <summary>
        /// Gets or sets the value of the 'ShipRegion' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    this.OnShipRegionChanged(value);
                }
            }
        }
        private string _shipRegion;

        /// <summary>
        /// Gets or sets the value of the 'UnitPrice' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public decimal UnitPrice {
            get {
                return this._unitPrice;
            }
            set {
                // Decimal equality ignores scale, so replacing 1.5m with 1.50m is no change and
                // raises nothing.
                if ((this._unitPrice != value)) {
                    this.ValidateProperty("UnitPrice", value);
                    this._unitPrice = value;
                    this.RaisePropertyChanged("UnitPrice");
                    this.OnUnitPriceChanged(value);
                }
            }
        }
        private decimal _unitPrice;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the identity of the entity.
        /// </summary>
        public override object GetIdentity() {
            // The identity combines all nine key members. It is null while any of the four string
            // key members is null; the numeric ones default to 0 and never hold it back. A line
            // with CustomerName, ProductName and Salesperson set but ShipperName still null
            // therefore has no identity yet.
            if (((this._customerName == null) 
                        || ((this._productName == null) 
                        || ((this._salesperson == null) 
                        || (this._shipperName == null))))) {
                return null;
            }
            // Every key member counts. Two lines equal in all but Quantity, say 12 against 10, are
            // different entities. Discount takes part as an exact float value.
            return EntityKey.Create(new object[] {
                        this._customerName,
                        this._discount,
                        this._orderID,
                        this._productID,
                        this._productName,
                        this._quantity,
                        this._salesperson,
                        this._shipperName,
                        this._unitPrice});
        }

        #endregion
    }
}
