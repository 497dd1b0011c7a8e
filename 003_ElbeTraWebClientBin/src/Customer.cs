/*
 * Defines the Customer entity of an Entity Framework model, with change tracking, serialization
 * and a RIA Services metadata link. Every scalar setter wraps the assignment in
 * ReportPropertyChanging and ReportPropertyChanged, so the object context sees old and new values.
 * Each value passes through StructuralObject.SetValidValue, which is told whether the column may
 * be null. The Orders and CustomerDemographics collections are not stored in fields; they are
 * fetched from the entity's RelationshipManager by relationship name and role. CreateCustomer
 * fills the two non-nullable columns through those same setters.
 */
namespace ElbeTra.Web.ClientBin
{
    #region Metadata

    // MetadataType points RIA Services at the nested CustomerMetadata class as the place to look
    // for extra attributes. IsReference=true makes the DataContract serializer keep object
    // identity, so a customer reached again through its orders is written once as a reference
    // instead of looping.
    [System.ComponentModel.DataAnnotations.MetadataTypeAttribute(typeof(Customer.CustomerMetadata))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]

    #endregion

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Customer")]
    [global::System.Serializable()]
    public class Customer : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerID
        {
            // CustomerID is the entity key (EntityKeyProperty=true) and may not be null.
            get
            {
                return _CustomerID;
            }
            set
            {
                // The inequality guard means assigning the current value reports nothing and skips
                // SetValidValue. A new Customer starts with _CustomerID null, so assigning null
                // leaves it null without ever reaching the non-nullable check.
                if (_CustomerID != value)
                {
                    // Changing must be reported before the field is overwritten and Changed after,
                    // so the state manager can record the original value between the two calls.
                    // Every setter in this class keeps that order.
                    this.ReportPropertyChanging("CustomerID");
                    // The false flag makes SetValidValue reject a null string for this
                    // non-nullable column.
                    _CustomerID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("CustomerID");
                }
            }
        }
        private string _CustomerID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyName
        {
            get
            {
                return _CompanyName;
            }
            set
            {
                // Unlike the key setter, this one has no equality guard, so reassigning the same
                // name still raises both change notifications. The false flag makes SetValidValue
                // reject null here.
                this.ReportPropertyChanging("CompanyName");
                _CompanyName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CompanyName");
            }
        }
        private string _CompanyName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactName
        {
            get
            {
                return _ContactName;
            }
            set
            {
                this.ReportPropertyChanging("ContactName");
                // The true flag lets null through, matching IsNullable=true. Address, City,
                // Region, PostalCode, Country, Phone, Fax and ContactTitle follow this same
                // nullable pattern.
                _ContactName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ContactName");
            }
        }
        private string _ContactName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactTitle
        {
            get
            {
                return _ContactTitle;
            }
            set
            {
                this.ReportPropertyChanging("ContactTitle");
                _ContactTitle = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ContactTitle");
            }
        }
        private string _ContactTitle;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Address
        {
            get
            {
                return _Address;
            }
            set
            {
                this.ReportPropertyChanging("Address");
                _Address = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Address");
            }
        }
        private string _Address;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string City
        {
            get
            {
                return _City;
            }
            set
            {
                this.ReportPropertyChanging("City");
                _City = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("City");
            }
        }
        private string _City;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Region
        {
            get
            {
                return _Region;
            }
            set
            {
                this.ReportPropertyChanging("Region");
                _Region = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Region");
            }
        }
        private string _Region;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PostalCode
        {
            get
            {
                return _PostalCode;
            }
            set
            {
                this.ReportPropertyChanging("PostalCode");
                _PostalCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("PostalCode");
            }
        }
        private string _PostalCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Country
        {
            get
            {
                return _Country;
            }
            set
            {
                this.ReportPropertyChanging("Country");
                _Country = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Country");
            }
        }
        private string _Country;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Phone
        {
            get
            {
                return _Phone;
            }
            set
            {
                this.ReportPropertyChanging("Phone");
                _Phone = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Phone");
            }
        }
        private string _Phone;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Fax
        {
            get
            {
                return _Fax;
            }
            set
            {
                this.ReportPropertyChanging("Fax");
                _Fax = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Fax");
            }
        }
        private string _Fax;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("NorthwindModel", "FK_Orders_Customers", "Order")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ServiceModel.DomainServices.Server.IncludeAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<Order> Orders
        {
            get
            {
                // The first argument is the fully qualified relationship name and the second the
                // target role. Both must match the EdmRelationshipNavigationProperty attribute
                // above, or the relationship manager cannot resolve the end. Include marks these
                // orders for RIA Services to send to the client along with the customer when the
                // query has loaded them.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Order>("NorthwindModel.FK_Orders_Customers", "Order");
            }
            set
            {
                // A null assignment is ignored and leaves the existing related collection in
                // place. A non-null collection, as produced by deserialization, is handed to the
                // relationship manager to become the tracked Orders end.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Order>("NorthwindModel.FK_Orders_Customers", "Order", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("NorthwindModel", "CustomerCustomerDemo", "CustomerDemographic")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<CustomerDemographic> CustomerDemographics
        {
            get
            {
                // Same lookup as Orders, against the CustomerCustomerDemo relationship. There is
                // no Include attribute on this property, so RIA Services does not send these
                // demographics with the customer.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CustomerDemographic>("NorthwindModel.CustomerCustomerDemo", "CustomerDemographic");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CustomerDemographic>("NorthwindModel.CustomerCustomerDemo", "CustomerDemographic", value);
                }
            }
        }

        #endregion


        #region Factory Method

        /// <summary>
        /// Create a new Customer object.
        /// </summary>
        /// <param name="customerID">Initial value of the CustomerID property.</param>
        /// <param name="companyName">Initial value of the CompanyName property.</param>
        public static Customer CreateCustomer(string customerID, string companyName)
        {
            // The key is set before the company name, and both go through their setters so change
            // reporting and SetValidValue apply. Tracing CreateCustomer(null, "X"): the CustomerID
            // guard sees null equal to null and does nothing. CreateCustomer("A", null):
            // CompanyName reaches SetValidValue with the non-nullable flag and is rejected.
            Customer customer = new Customer();
            customer.CustomerID = customerID;
            customer.CompanyName = companyName;
            return customer;
        }
        #endregion
    
        #region Nested Types
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        internal sealed class CustomerMetadata
        {
            // Metadata classes are not meant to be instantiated.
            private CustomerMetadata()
            {
            }
    
            /// <summary>
            /// These properties exist only for their names. Attributes placed on them apply to the
            /// entity property of the same name, so a renamed entity property needs the matching
            /// name here too.
            /// </summary>
            public string Address { get; set; }
    
            public string City { get; set; }
    
            public string CompanyName { get; set; }
    
            public string ContactName { get; set; }
    
            public string ContactTitle { get; set; }
    
            public string Country { get; set; }
    
            public global::System.Data.Objects.DataClasses.EntityCollection<CustomerDemographic> CustomerDemographics { get; set; }
    
            public string CustomerID { get; set; }
    
            public string Fax { get; set; }
    
            public global::System.Data.Objects.DataClasses.EntityCollection<Order> Orders { get; set; }
    
            public string Phone { get; set; }
    
            public string PostalCode { get; set; }
    
            public string Region { get; set; }
        }

        #endregion

    }
}
