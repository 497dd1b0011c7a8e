/*
 * Client-side WCF RIA Services entity for one customer row: eleven string fields, one of them the
 * CustomerID key, plus the orders that carry that key. Each setter ignores equal values, validates
 * the new value against its annotations through ValidateProperty, stores it and raises change
 * notifications. Non-key fields use the RaiseDataMemberChanging/Changed pair, while CustomerID
 * raises only PropertyChanged. Orders is built on first read with a filter alone, so unlike
 * Category.Products it has no attach or detach hooks that set a back reference on the order.
 */
#pragma warning disable 1591

namespace ElbeTra.Web.ClientBin {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel.DomainServices.Client;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// The 'Customer' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Customer : Entity {
        
        /// <summary>
        /// Only CompanyName and CustomerID are Required. The other string fields may stay null and
        /// still pass validation, since StringLength accepts null.
        /// </summary>
        private string _address;
        
        private string _city;
        
        private string _companyName;
        
        private string _contactName;
        
        private string _contactTitle;
        
        private string _country;
        
        /// <summary>
        /// The entity key, at most five characters, and the value that GetIdentity returns.
        /// </summary>
        private string _customerID;
        
        private string _fax;
        
        /// <summary>
        /// Null until Orders is first read.
        /// </summary>
        private EntityCollection<Order> _orders;
        
        private string _phone;
        
        private string _postalCode;
        
        private string _region;
        /// <summary>
        /// Initializes a new instance of the <see cref="Customer"/> class.
        /// </summary>
        public Customer() {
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
                // A null-to-null assignment counts as equal and is skipped, while null to an empty
                // string is a change and goes through validation.
                if ((this._address != value)) {
                    this.RaiseDataMemberChanging("Address");
                    // Under StringLength(60), a 61-character address fails here; if validation
                    // throws, the field keeps its old value.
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
        [Required()]
        [StringLength(40)]
        public string CompanyName {
            get {
                return this._companyName;
            }
            set {
                if ((this._companyName != value)) {
                    this.RaiseDataMemberChanging("CompanyName");
                    // Required makes a null or empty name fail, along with any name over 40
                    // characters.
                    this.ValidateProperty("CompanyName", value);
                    this._companyName = value;
                    this.RaiseDataMemberChanged("CompanyName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ContactName' value.
        /// </summary>
        [DataMember()]
        [StringLength(30)]
        public string ContactName {
            get {
                return this._contactName;
            }
            set {
                if ((this._contactName != value)) {
                    this.RaiseDataMemberChanging("ContactName");
                    this.ValidateProperty("ContactName", value);
                    this._contactName = value;
                    this.RaiseDataMemberChanged("ContactName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ContactTitle' value.
        /// </summary>
        [DataMember()]
        [StringLength(30)]
        public string ContactTitle {
            get {
                return this._contactTitle;
            }
            set {
                if ((this._contactTitle != value)) {
                    this.RaiseDataMemberChanging("ContactTitle");
                    this.ValidateProperty("ContactTitle", value);
                    this._contactTitle = value;
                    this.RaiseDataMemberChanged("ContactTitle");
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
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [Required()]
        [StringLength(5)]
        public string CustomerID {
            get {
                return this._customerID;
            }
            set {
                // The comparison is ordinal and case-sensitive, so changing "abcde" to "ABCDE"
                // counts as a change.
                if ((this._customerID != value)) {
                    // Required and StringLength(5) apply, so a null ID or a six-character ID fails
                    // before it is stored.
                    this.ValidateProperty("CustomerID", value);
                    this._customerID = value;
                    // Raises PropertyChanged directly, instead of the
                    // RaiseDataMemberChanging/Changed pair that the other setters use.
                    this.RaisePropertyChanged("CustomerID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Fax' value.
        /// </summary>
        [DataMember()]
        [StringLength(24)]
        public string Fax {
            get {
                return this._fax;
            }
            set {
                // Fax and Phone share the 24-character limit.
                if ((this._fax != value)) {
                    this.RaiseDataMemberChanging("Fax");
                    this.ValidateProperty("Fax", value);
                    this._fax = value;
                    this.RaiseDataMemberChanged("Fax");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Phone' value.
        /// </summary>
        [DataMember()]
        [StringLength(24)]
        public string Phone {
            get {
                return this._phone;
            }
            set {
                if ((this._phone != value)) {
                    this.RaiseDataMemberChanging("Phone");
                    this.ValidateProperty("Phone", value);
                    this._phone = value;
                    this.RaiseDataMemberChanged("Phone");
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
                // Kept as a string, so codes with letters or leading zeros keep their exact text.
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
        /// Gets the 'Orders' value.
        /// </summary>
        [Association("Customer_Order", "CustomerID", "CustomerID")]
        [System.Xml.Serialization.XmlIgnore()]
        public EntityCollection<Order> Orders {
            get {
                if ((this._orders == null)) {
                    // No attach or detach callbacks are passed here, so nothing in this class sets
                    // or clears a back reference on the order.
                    this._orders = new EntityCollection<Order>(this, "Orders", this.FilterOrders);
                }
                return this._orders;
            }
        }
        
        private bool FilterOrders(Order entity) {
            // String == is ordinal and case-sensitive, so an order with "abcde" does not belong to
            // customer "ABCDE". When both IDs are null they compare equal.
            return (entity.CustomerID == this.CustomerID);
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity() {
            // Returns the string key, which is null until CustomerID is set.
            return this._customerID;
        }
    }
}
