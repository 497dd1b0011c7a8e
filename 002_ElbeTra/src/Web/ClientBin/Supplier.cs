/*
 * Supplier client entity holding an int key, a required company name and optional contact, address
 * and phone details. It also exposes Products, a collection of the Product entities it supplies,
 * built on first use and filtered by matching SupplierID. The collection's attach and detach
 * callbacks set or clear each product's Supplier reference. Every non-key setter follows one
 * pattern: skip if unchanged, raise the changing event, validate, store, then raise the changed
 * event. The key raises only PropertyChanged.
 */
using System;
using System.ServiceModel.DomainServices.Client;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace ElbeTra.Web.ClientBin
{
    #region Entities
    /// <summary>
    /// 'Supplier' DomainService Entity.
    ///</summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed partial class Supplier : Entity
    {
        #region Constructor
        public Supplier()
        {
            
        }
        #endregion
        #region Association Attributes
	#region Association for Supplier_Product	///<summary>
		/// Defines Association between this Supplier and Product instances.
		///</summary>
		[Association("Supplier_Product", "SupplierID", "SupplierID")]
		[XmlIgnore()]
		public EntityCollection<Product> Products {
			// The collection is created on the first read and cached, so every later read returns
			// the same instance with the same delegates.
			get {
				if ((this._products == null)) {
					this._products = new EntityCollection<Product>(this, "Products", this.FilterProducts, this.AttachProducts, this.DetachProducts);
				}
				return this._products;
			}
		}
		private EntityCollection<Product> _products;

		private void AttachProducts(Product entity) 
		{
			// Adding a product to Products points its Supplier reference back at this supplier.
			entity.Supplier = this;
		}

		private void DetachProducts(Product entity) 
		{
			// Removing a product from Products clears its Supplier reference.
			entity.Supplier = null;
		}

		private bool FilterProducts(Product entity)
		{
			// A product belongs here when its SupplierID equals this one. A product with
			// SupplierID 7 is listed under supplier 7, whether or not its Supplier reference was
			// set.
			return (entity.SupplierID == this.SupplierID);
		}

		#endregion


        #endregion
        #region Entity Properties
        [DataMember()]
        [Editable(false, AllowInitialValue = true)]
        [Key()]
        [RoundtripOriginal()]
        public int SupplierID
        {
            get
            {
                return this._supplierID;
            }
            set
            {
                if ((this._supplierID != value))
                {
                    // The key may only be given an initial value, so it skips the changing event
                    // and is validated before it is stored.
                    ValidateProperty("SupplierID", value);
                    this._supplierID = value;
                    this.RaisePropertyChanged("SupplierID");
                }
            }
        }
        private int _supplierID;
        [DataMember()]
        [Required()]
        [StringLength(40)]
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
                    // Required rejects null or empty, and StringLength allows at most 40
                    // characters. Both are checked before the stored name changes.
                    this.RaiseDataMemberChanging("CompanyName");
                    ValidateProperty("CompanyName", value);
                    this._companyName = value;
                    this.RaiseDataMemberChanged("CompanyName");
                }
            }
        }
        private string _companyName;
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
                    // There is no Required attribute, so null is accepted. Only the 30-character
                    // limit is checked.
                    this.RaiseDataMemberChanging("ContactName");
                    ValidateProperty("ContactName", value);
                    this._contactName = value;
                    this.RaiseDataMemberChanged("ContactName");
                }
            }
        }
        private string _contactName;
        [DataMember()]
        [StringLength(30)]
        public string ContactTitle
        {
            get
            {
                return this._contactTitle;
            }
            set
            {
                if ((this._contactTitle != value))
                {
                    // This is optional, like ContactName, with the same 30-character limit.
                    this.RaiseDataMemberChanging("ContactTitle");
                    ValidateProperty("ContactTitle", value);
                    this._contactTitle = value;
                    this.RaiseDataMemberChanged("ContactTitle");
                }
            }
        }
        private string _contactTitle;
        [DataMember()]
        [StringLength(60)]
        public string Address
        {
            get
            {
                return this._address;
            }
            set
            {
                if ((this._address != value))
                {
                    // Address allows up to 60 characters, the longest limit on this entity, and
                    // may be null.
                    this.RaiseDataMemberChanging("Address");
                    ValidateProperty("Address", value);
                    this._address = value;
                    this.RaiseDataMemberChanged("Address");
                }
            }
        }
        private string _address;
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
                    // City is capped at 15 characters and may be left null.
                    this.RaiseDataMemberChanging("City");
                    ValidateProperty("City", value);
                    this._city = value;
                    this.RaiseDataMemberChanged("City");
                }
            }
        }
        private string _city;
        [DataMember()]
        [StringLength(15)]
        public string Region
        {
            get
            {
                return this._region;
            }
            set
            {
                if ((this._region != value))
                {
                    // This Region is a plain string of at most 15 characters, not a link to a
                    // Region entity.
                    this.RaiseDataMemberChanging("Region");
                    ValidateProperty("Region", value);
                    this._region = value;
                    this.RaiseDataMemberChanged("Region");
                }
            }
        }
        private string _region;
        [DataMember()]
        [StringLength(10)]
        public string PostalCode
        {
            get
            {
                return this._postalCode;
            }
            set
            {
                if ((this._postalCode != value))
                {
                    // PostalCode is stored as text up to 10 characters, so codes with letters or
                    // leading zeros keep their form.
                    this.RaiseDataMemberChanging("PostalCode");
                    ValidateProperty("PostalCode", value);
                    this._postalCode = value;
                    this.RaiseDataMemberChanged("PostalCode");
                }
            }
        }
        private string _postalCode;
        [DataMember()]
        [StringLength(15)]
        public string Country
        {
            get
            {
                return this._country;
            }
            set
            {
                if ((this._country != value))
                {
                    // Country is limited to 15 characters and is optional.
                    this.RaiseDataMemberChanging("Country");
                    ValidateProperty("Country", value);
                    this._country = value;
                    this.RaiseDataMemberChanged("Country");
                }
            }
        }
        private string _country;
        [DataMember()]
        [StringLength(24)]
        public string Phone
        {
            get
            {
                return this._phone;
            }
            set
            {
                if ((this._phone != value))
                {
                    // Phone allows up to 24 characters of free text and may be null.
                    this.RaiseDataMemberChanging("Phone");
                    ValidateProperty("Phone", value);
                    this._phone = value;
                    this.RaiseDataMemberChanged("Phone");
                }
            }
        }
        private string _phone;
        [DataMember()]
        [StringLength(24)]
        public string Fax
        {
            get
            {
                return this._fax;
            }
            set
            {
                if ((this._fax != value))
                {
                    // Fax shares Phone's 24-character limit and is optional.
                    this.RaiseDataMemberChanging("Fax");
                    ValidateProperty("Fax", value);
                    this._fax = value;
                    this.RaiseDataMemberChanged("Fax");
                }
            }
        }
        private string _fax;
        [DataMember()]
        public string HomePage
        {
            get
            {
                return this._homePage;
            }
            set
            {
                if ((this._homePage != value))
                {
                    // HomePage has no StringLength attribute, so it has no length limit here, and
                    // null is allowed.
                    this.RaiseDataMemberChanging("HomePage");
                    ValidateProperty("HomePage", value);
                    this._homePage = value;
                    this.RaiseDataMemberChanged("HomePage");
                }
            }
        }
        private string _homePage;
        #endregion
        #region Methods
        public override Object GetIdentity()
        {
            // The identity is the int key alone, so unsaved suppliers still at 0 share one
            // identity.
            return this._supplierID;
        }
        #endregion
    }
    #endregion
}
