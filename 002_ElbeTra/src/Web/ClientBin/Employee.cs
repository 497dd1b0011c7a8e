namespace ElbeTra.Web.ClientBin {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.ServiceModel.DomainServices.Client;
    using System.Xml.Serialization;

    /// <summary>
    /// The 'Employee' entity class.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed partial class Employee : Entity {
        
        #region Extensibility Method Definitions

        /// <summary>
        /// This method is invoked from the constructor once initialization is complete and
        /// can be used for further object setup.
        /// </summary>
        partial void OnCreated();

        /// <summary>
        /// This method is invoked when the 'Employees1' collection is first created and can be used if additional initialization
        /// on the 'Employees1' relationship is required.
        /// It is invoked after initialization has been performed on the 'Employees1' relationship.
        /// </summary>
        partial void Employees1Initialized();

        /// <summary>
        /// This method is invoked when the 'Orders' collection is first created and can be used if additional initialization
        /// on the 'Orders' relationship is required.
        /// It is invoked after initialization has been performed on the 'Orders' relationship.
        /// </summary>
        partial void OrdersInitialized();

        /// <summary>
        /// This method is invoked from the set accessor for the 'Address' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Address' property.</param>
        partial void OnAddressChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'BirthDate' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'BirthDate' property.</param>
        partial void OnBirthDateChanged(DateTime? value);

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
        /// This method is invoked from the set accessor for the 'Employee1' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Employee1' property.</param>
        partial void OnEmployee1Changed(Employee value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'EmployeeID' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'EmployeeID' property.</param>
        partial void OnEmployeeIDChanged(int value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'Extension' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Extension' property.</param>
        partial void OnExtensionChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'FirstName' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'FirstName' property.</param>
        partial void OnFirstNameChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'HireDate' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'HireDate' property.</param>
        partial void OnHireDateChanged(DateTime? value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'HomePhone' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'HomePhone' property.</param>
        partial void OnHomePhoneChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'LastName' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'LastName' property.</param>
        partial void OnLastNameChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'Notes' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Notes' property.</param>
        partial void OnNotesChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'Photo' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Photo' property.</param>
        partial void OnPhotoChanged(byte[] value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'PhotoPath' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'PhotoPath' property.</param>
        partial void OnPhotoPathChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'PostalCode' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'PostalCode' property.</param>
        partial void OnPostalCodeChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'Region' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Region' property.</param>
        partial void OnRegionChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'ReportsTo' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'ReportsTo' property.</param>
        partial void OnReportsToChanged(int? value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'Title' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'Title' property.</param>
        partial void OnTitleChanged(string value);

        /// <summary>
        /// This method is invoked from the set accessor for the 'TitleOfCourtesy' property and can be
        /// used to execute additional logic when the value of the property changes.
        /// </summary>
        /// <param name="value">The new value being assigned to the 'TitleOfCourtesy' property.</param>
        partial void OnTitleOfCourtesyChanged(string value);

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Employee"/> class.
        /// </summary>
        public Employee() {
            // OnCreated runs once the constructor body is reached. If no part of the class
            // implements the partial method, the compiler drops the call.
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
                // The guard skips every notification when nothing changes. String != compares
                // contents, so assigning an equal string raises nothing.
                if ((this._address != value)) {
                    // Changing is raised while the field still holds the old value, and Changed
                    // once the new one is stored. Every tracked setter in this class keeps that
                    // order.
                    this.RaiseDataMemberChanging("Address");
                    // StringLength(60) is checked against the incoming value before it is stored.
                    this.ValidateProperty("Address", value);
                    this._address = value;
                    this.RaiseDataMemberChanged("Address");
                    this.OnAddressChanged(value);
                }
            }
        }
        private string _address;

        /// <summary>
        /// Gets or sets the value of the 'BirthDate' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime? BirthDate {
            get {
                return this._birthDate;
            }
            set {
                // This is a lifted comparison on DateTime?, so null to a date, or a date to null,
                // counts as a change.
                if ((this._birthDate != value)) {
                    this.RaiseDataMemberChanging("BirthDate");
                    this.ValidateProperty("BirthDate", value);
                    this._birthDate = value;
                    this.RaiseDataMemberChanged("BirthDate");
                    this.OnBirthDateChanged(value);
                }
            }
        }
        private DateTime? _birthDate;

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
        /// Gets or sets the 'Employee1' value.
        /// </summary>
        [Association("Employee_Employee", "ReportsTo", "EmployeeID", IsForeignKey = true)]
        [XmlIgnore()]
        public Employee Employee1 {
            // The reference is resolved by FilterEmployee1 and is not a data member. XmlIgnore
            // also keeps it out of XML serialization, so the link is carried by ReportsTo.
            get {
                if ((this._employee1 == null)) {
                    this._employee1 = new EntityRef<Employee>(this, "Employee1", this.FilterEmployee1);
                }
                return this._employee1.Entity;
            }
            set {
                // Reading through the getter rather than the field creates _employee1 on first
                // use. The later writes to _employee1.Entity rely on it being non-null.
                Employee previousValue = this.Employee1;
                if ((previousValue != value)) {
                    // Validation sees the new manager before either side of the link is touched.
                    this.ValidateProperty("Employee1", value);
                    if ((previousValue != null)) {
                        // The reference is cleared before Remove because Remove runs
                        // DetachEmployees1, which sets Employee1 to null on this entity again.
                        // With the reference already null, that nested call finds no change and
                        // returns without recursing.
                        this._employee1.Entity = null;
                        previousValue.Employees1.Remove(this);
                    }
                    if ((value != null)) {
                        // The foreign key is synced before the reference is stored, so
                        // FilterEmployee1 agrees with the new manager. For example, a manager with
                        // EmployeeID 2 sets ReportsTo to 2.
                        this.ReportsTo = value.EmployeeID;
                    }
                    else {
                        // Clearing the manager also clears the foreign key, so ReportsTo becomes
                        // null rather than 0.
                        this.ReportsTo = default(Nullable<int>);
                    }
                    // The new reference is stored before Add for the same reason. Add runs
                    // AttachEmployees1, which assigns Employee1 = value on this entity, and that
                    // nested call finds the value already in place and does nothing.
                    this._employee1.Entity = value;
                    if ((value != null)) {
                        value.Employees1.Add(this);
                    }
                    // Only PropertyChanged is raised for the reference. The tracked edit is the
                    // ReportsTo assignment above, which goes through the data-member
                    // notifications.
                    this.RaisePropertyChanged("Employee1");
                    this.OnEmployee1Changed(value);
                }
            }
        }
        private EntityRef<Employee> _employee1;

        /// <summary>
        /// Gets or sets the value of the 'EmployeeID' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public int EmployeeID {
            get {
                return this._employeeID;
            }
            // The key setter skips the RaiseDataMemberChanging/Changed pair that the other setters
            // use and raises only PropertyChanged. Editable(false, AllowInitialValue=true) allows
            // an initial value only, and RoundtripOriginal sends the original key back with
            // updates.
            set {
                if ((this._employeeID != value)) {
                    this.ValidateProperty("EmployeeID", value);
                    this._employeeID = value;
                    this.RaisePropertyChanged("EmployeeID");
                    this.OnEmployeeIDChanged(value);
                }
            }
        }
        private int _employeeID;

        /// <summary>
        /// Gets the 'Employees1' value.
        /// </summary>
        [Association("Employee_Employee", "EmployeeID", "ReportsTo")]
        [XmlIgnore()]
        public EntityCollection<Employee> Employees1 {
            // The collection is created on first read. The attach and detach callbacks keep both
            // ends in step. Adding an employee here sets its Employee1 to this, which sets its
            // ReportsTo to this EmployeeID. Removing it sets both back to null.
            get {
                if ((this._employees1 == null)) {
                    // Employees1Initialized runs once, right after the collection is built and
                    // before it is first returned.
                    this._employees1 = new EntityCollection<Employee>(this, "Employees1", this.FilterEmployees1, this.AttachEmployees1, this.DetachEmployees1);
                    this.Employees1Initialized();
                }
                return this._employees1;
            }
        }
        private EntityCollection<Employee> _employees1;

        /// <summary>
        /// Gets or sets the value of the 'Extension' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(4)]
        public string Extension {
            get {
                return this._extension;
            }
            set {
                if ((this._extension != value)) {
                    this.RaiseDataMemberChanging("Extension");
                    this.ValidateProperty("Extension", value);
                    this._extension = value;
                    this.RaiseDataMemberChanged("Extension");
                    this.OnExtensionChanged(value);
                }
            }
        }
        private string _extension;

        /// <summary>
        /// Gets or sets the value of the 'FirstName' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Required()]
        [StringLength(10)]
        public string FirstName {
            get {
                return this._firstName;
            }
            set {
                if ((this._firstName != value)) {
                    this.RaiseDataMemberChanging("FirstName");
                    // Required and StringLength(10) both apply to the new value. Null or an empty
                    // string fails Required, and an 11-character name fails the length check.
                    this.ValidateProperty("FirstName", value);
                    this._firstName = value;
                    this.RaiseDataMemberChanged("FirstName");
                    this.OnFirstNameChanged(value);
                }
            }
        }
        private string _firstName;

        /// <summary>
        /// Gets or sets the value of the 'HireDate' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime? HireDate {
            get {
                return this._hireDate;
            }
            set {
                if ((this._hireDate != value)) {
                    this.RaiseDataMemberChanging("HireDate");
                    this.ValidateProperty("HireDate", value);
                    this._hireDate = value;
                    this.RaiseDataMemberChanged("HireDate");
                    this.OnHireDateChanged(value);
                }
            }
        }
        private DateTime? _hireDate;

        /// <summary>
        /// Gets or sets the value of the 'HomePhone' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(24)]
        public string HomePhone {
            get {
                return this._homePhone;
            }
            set {
                if ((this._homePhone != value)) {
                    this.RaiseDataMemberChanging("HomePhone");
                    this.ValidateProperty("HomePhone", value);
                    this._homePhone = value;
                    this.RaiseDataMemberChanged("HomePhone");
                    this.OnHomePhoneChanged(value);
                }
            }
        }
        private string _homePhone;

        /// <summary>
        /// Gets or sets the value of the 'LastName' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Required()]
        [StringLength(20)]
        public string LastName {
            get {
                return this._lastName;
            }
            set {
                if ((this._lastName != value)) {
                    this.RaiseDataMemberChanging("LastName");
                    // The same rules as FirstName apply, with a 20-character limit.
                    this.ValidateProperty("LastName", value);
                    this._lastName = value;
                    this.RaiseDataMemberChanged("LastName");
                    this.OnLastNameChanged(value);
                }
            }
        }
        private string _lastName;

        /// <summary>
        /// Gets or sets the value of the 'Notes' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Notes {
            get {
                return this._notes;
            }
            set {
                if ((this._notes != value)) {
                    this.RaiseDataMemberChanging("Notes");
                    this.ValidateProperty("Notes", value);
                    this._notes = value;
                    this.RaiseDataMemberChanged("Notes");
                    this.OnNotesChanged(value);
                }
            }
        }
        private string _notes;

        /// <summary>
        /// Gets the 'Orders' value.
        /// </summary>
        [Association("Employee_Order", "EmployeeID", "EmployeeID")]
        [XmlIgnore()]
        public EntityCollection<Order> Orders {
            get {
                if ((this._orders == null)) {
                    // The collection is created on first read and filled by FilterOrders. No
                    // attach or detach callbacks are passed, so adding or removing an order here
                    // runs no code of this class on that order.
                    this._orders = new EntityCollection<Order>(this, "Orders", this.FilterOrders);
                    this.OrdersInitialized();
                }
                return this._orders;
            }
        }
        private EntityCollection<Order> _orders;

        /// <summary>
        /// Gets or sets the value of the 'Photo' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Photo {
            get {
                return this._photo;
            }
            set {
                // Arrays compare by reference here. A new array with the same bytes counts as a
                // change, while editing the bytes of the current array in place raises nothing.
                if ((this._photo != value)) {
                    this.RaiseDataMemberChanging("Photo");
                    this.ValidateProperty("Photo", value);
                    this._photo = value;
                    this.RaiseDataMemberChanged("Photo");
                    this.OnPhotoChanged(value);
                }
            }
        }
        private byte[] _photo;

        /// <summary>
        /// Gets or sets the value of the 'PhotoPath' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(255)]
        public string PhotoPath {
            get {
                return this._photoPath;
            }
            set {
                if ((this._photoPath != value)) {
                    this.RaiseDataMemberChanging("PhotoPath");
                    this.ValidateProperty("PhotoPath", value);
                    this._photoPath = value;
                    this.RaiseDataMemberChanged("PhotoPath");
                    this.OnPhotoPathChanged(value);
                }
            }
        }
        private string _photoPath;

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
        /// Gets or sets the value of the 'ReportsTo' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [RoundtripOriginal()]
        public int? ReportsTo {
            get {
                return this._reportsTo;
            }
            // ReportsTo is also written by the Employee1 setter. RoundtripOriginal sends its value
            // from before any edit back with updates.
            set {
                if ((this._reportsTo != value)) {
                    this.RaiseDataMemberChanging("ReportsTo");
                    this.ValidateProperty("ReportsTo", value);
                    this._reportsTo = value;
                    this.RaiseDataMemberChanged("ReportsTo");
                    this.OnReportsToChanged(value);
                }
            }
        }
        private int? _reportsTo;

        /// <summary>
        /// Gets or sets the value of the 'Title' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(30)]
        public string Title {
            get {
                return this._title;
            }
            set {
                if ((this._title != value)) {
                    this.RaiseDataMemberChanging("Title");
                    this.ValidateProperty("Title", value);
                    this._title = value;
                    this.RaiseDataMemberChanged("Title");
                    this.OnTitleChanged(value);
                }
            }
        }
        private string _title;

        /// <summary>
        /// Gets or sets the value of the 'TitleOfCourtesy' property.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(25)]
        public string TitleOfCourtesy {
            get {
                return this._titleOfCourtesy;
            }
            set {
                if ((this._titleOfCourtesy != value)) {
                    this.RaiseDataMemberChanging("TitleOfCourtesy");
                    this.ValidateProperty("TitleOfCourtesy", value);
                    this._titleOfCourtesy = value;
                    this.RaiseDataMemberChanged("TitleOfCourtesy");
                    this.OnTitleOfCourtesyChanged(value);
                }
            }
        }
        private string _titleOfCourtesy;

        #endregion

        #region Attached Event Handlers

        /// <summary>
        /// ReportsTo is int?, so when it is null the comparison is false and the employee resolves
        /// to no manager.
        /// </summary>
        private bool FilterEmployee1(Employee entity) {
            return (entity.EmployeeID == this.ReportsTo);
        }

        /// <summary>
        /// This runs when an employee is added to Employees1. Assigning Employee1 here also sets
        /// that employee's ReportsTo to this EmployeeID.
        /// </summary>
        private void AttachEmployees1(Employee entity) {
            entity.Employee1 = this;
        }

        /// <summary>
        /// This runs on removal from Employees1. Through the Employee1 setter, the removed
        /// employee's ReportsTo becomes null.
        /// </summary>
        private void DetachEmployees1(Employee entity) {
            entity.Employee1 = null;
        }

        /// <summary>
        /// Employees whose ReportsTo is null never match, so they appear in no Employees1
        /// collection.
        /// </summary>
        private bool FilterEmployees1(Employee entity) {
            return (entity.ReportsTo == this.EmployeeID);
        }

        /// <summary>
        /// An order belongs here when its EmployeeID equals this one; nothing else is compared.
        /// </summary>
        private bool FilterOrders(Order entity) {
            return (entity.EmployeeID == this.EmployeeID);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the identity of the entity.
        /// </summary>
        public override object GetIdentity() {
            // The identity is the EmployeeID key, boxed. It is never null, so an employee whose ID
            // was never assigned reports identity 0, the default for int.
            return this._employeeID;
        }

        #endregion
    }
}
