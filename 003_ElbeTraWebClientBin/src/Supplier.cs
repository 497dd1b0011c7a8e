/*
 * Supplier is an Entity Framework entity with an integer key, a required company name, ten
 * optional text fields for contact and address details, and a collection of Product entities
 * reached through FK_Products_Suppliers. Each setter reports its change to the change tracker
 * before and after it stores the value. Only the SupplierID setter skips the reports when the
 * value is unchanged, so every assignment to the other properties raises both reports. The
 * Products collection is held by the relationship manager. XML and SOAP serialization skip it, but
 * the reference-preserving data contract includes it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;
using System.Xml.Serialization;

namespace ElbeTra.Web.ClientBin
{
    // The MetadataTypeAttribute identifies SupplierMetadata as the class
    // that carries additional metadata for the Supplier class.
    [MetadataTypeAttribute(typeof(Supplier.SupplierMetadata))]
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Supplier")]
    public class Supplier : EntityObject
    {
        #region Factory

        /// <summary>
        /// Create a new Supplier object.
        /// </summary>
        /// <param name="supplierID">Initial value of the SupplierID property.</param>
        /// <param name="companyName">Initial value of the CompanyName property.</param>
        public static Supplier CreateSupplier(int supplierID, string companyName)
        {
            // Assigns the key and the one required string through their setters. A null
            // companyName throws in the CompanyName setter, and the ten optional strings stay
            // null.
            Supplier supplier = new Supplier();
            supplier.SupplierID = supplierID;
            supplier.CompanyName = companyName;
            return supplier;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int SupplierID
        {
            get
            {
                return _SupplierID;
            }
            set
            {
                // SupplierID is the key. Because of the guard, assigning the current value never
                // reports a key change, and such a change is an error for an entity the context
                // tracks.
                if (_SupplierID != value)
                {
                    this.ReportPropertyChanging("SupplierID");
                    _SupplierID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("SupplierID");
                }
            }
        }
        private int _SupplierID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string CompanyName
        {
            get
            {
                return _CompanyName;
            }
            set
            {
                // CompanyName is not a key, so it has no guard, and even assigning the same name
                // raises both reports.
                this.ReportPropertyChanging("CompanyName");
                // False rejects null, which matches IsNullable=false, and a null value throws
                // after the changing report.
                _CompanyName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CompanyName");
            }
        }
        private string _CompanyName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string ContactName
        {
            get
            {
                return _ContactName;
            }
            set
            {
                this.ReportPropertyChanging("ContactName");
                // True allows null, so ContactName can be cleared by assigning null.
                _ContactName = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ContactName");
            }
        }
        private string _ContactName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string ContactTitle
        {
            get
            {
                return _ContactTitle;
            }
            set
            {
                this.ReportPropertyChanging("ContactTitle");
                // ContactTitle is optional, and null is stored as it is.
                _ContactTitle = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ContactTitle");
            }
        }
        private string _ContactTitle;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Address
        {
            get
            {
                return _Address;
            }
            set
            {
                this.ReportPropertyChanging("Address");
                // Address accepts null, and there is no guard, so every assignment raises both
                // reports.
                _Address = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Address");
            }
        }
        private string _Address;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string City
        {
            get
            {
                return _City;
            }
            set
            {
                this.ReportPropertyChanging("City");
                // City is optional, and null is accepted here.
                _City = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("City");
            }
        }
        private string _City;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Region
        {
            get
            {
                return _Region;
            }
            // This Region property is a plain optional string, distinct from the Region entity
            // type in the same namespace.
            set
            {
                this.ReportPropertyChanging("Region");
                // True allows null, so a supplier can have no region text.
                _Region = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Region");
            }
        }
        private string _Region;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string PostalCode
        {
            get
            {
                return _PostalCode;
            }
            set
            {
                this.ReportPropertyChanging("PostalCode");
                // PostalCode is optional text, and null passes through.
                _PostalCode = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("PostalCode");
            }
        }
        private string _PostalCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Country
        {
            get
            {
                return _Country;
            }
            set
            {
                this.ReportPropertyChanging("Country");
                // Country is optional text, and null passes through.
                _Country = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Country");
            }
        }
        private string _Country;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Phone
        {
            get
            {
                return _Phone;
            }
            set
            {
                this.ReportPropertyChanging("Phone");
                // Phone accepts null, in line with IsNullable=true on its attribute.
                _Phone = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Phone");
            }
        }
        private string _Phone;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Fax
        {
            get
            {
                return _Fax;
            }
            set
            {
                this.ReportPropertyChanging("Fax");
                // Fax accepts null.
                _Fax = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Fax");
            }
        }
        private string _Fax;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string HomePage
        {
            get
            {
                return _HomePage;
            }
            set
            {
                this.ReportPropertyChanging("HomePage");
                // HomePage is stored as a plain optional string with no format check here.
                _HomePage = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("HomePage");
            }
        }
        private string _HomePage;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("NorthwindModel", "FK_Products_Suppliers", "Product")]
        public EntityCollection<Product> Products
        {
            get
            {
                // The product collection is looked up on each call by relationship name and the
                // Product end. It may be empty until related products are loaded or attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Product>("NorthwindModel.FK_Products_Suppliers", "Product");
            }
            set
            {
                // A null assignment is ignored, so this setter can attach a collection but cannot
                // remove every product.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Product>("NorthwindModel.FK_Products_Suppliers", "Product", value);
                }
            }
        }

        #endregion
    
        # region SupplierMetadata

        // Metadata classes are not meant to be instantiated.
        internal sealed class SupplierMetadata
        {
            /// <summary>
            /// The private constructor means this class only carries attributes and is never
            /// created.
            /// </summary>
            private SupplierMetadata()
            {
            }
            /// <summary>
            /// Each property here mirrors a Supplier property by name, so annotations placed on it
            /// apply to that Supplier member.
            /// </summary>
            public string Address { get; set; }
            public string City { get; set; }
            public string CompanyName { get; set; }
            public string ContactName { get; set; }
            public string ContactTitle { get; set; }
            public string Country { get; set; }
            public string Fax { get; set; }
            public string HomePage { get; set; }
            public string Phone { get; set; }
            public string PostalCode { get; set; }
            public EntityCollection<Product> Products { get; set; }
            /// <summary>
            /// This Region entry matches the string property Region on Supplier, not the Region
            /// entity.
            /// </summary>
            public string Region { get; set; }
            public int SupplierID { get; set; }
        }

        #endregion

    }

}
