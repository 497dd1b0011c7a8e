/*
 * Defines the CustomerDemographic entity: a string key CustomerTypeID, a nullable description, and
 * the Customers side of a many-to-many link with Customer. It uses the same pattern as Customer:
 * guarded key setter, change reporting around each assignment, SetValidValue with a nullability
 * flag, and collections resolved through the RelationshipManager.
 */
namespace ElbeTra.Web.ClientBin
{
    #region Metadata

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.ComponentModel.DataAnnotations.MetadataTypeAttribute(typeof(CustomerDemographic.CustomerDemographicMetadata))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]

    #endregion

    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="CustomerDemographic")]
    [global::System.Serializable()]
    public class CustomerDemographic : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method

        /// <summary>
        /// Create a new CustomerDemographic object.
        /// </summary>
        /// <param name="customerTypeID">Initial value of the CustomerTypeID property.</param>
        public static CustomerDemographic CreateCustomerDemographic(string customerTypeID)
        {
            CustomerDemographic customerDemographic = new CustomerDemographic();
            // Only the key is required, so the factory sets just CustomerTypeID. Since the field
            // starts null, passing null makes the setter's guard false and the key simply stays
            // null.
            customerDemographic.CustomerTypeID = customerTypeID;
            return customerDemographic;
        }
        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerTypeID
        {
            get
            {
                return _CustomerTypeID;
            }
            set
            {
                // The equality guard stops reassignment of the same key from raising change
                // notifications.
                if (_CustomerTypeID != value)
                {
                    this.ReportPropertyChanging("CustomerTypeID");
                    _CustomerTypeID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("CustomerTypeID");
                }
            }
        }
        private string _CustomerTypeID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerDesc
        {
            get
            {
                return _CustomerDesc;
            }
            set
            {
                this.ReportPropertyChanging("CustomerDesc");
                // The true flag accepts null, in line with IsNullable=true on this column.
                _CustomerDesc = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CustomerDesc");
            }
        }
        private string _CustomerDesc;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("NorthwindModel", "CustomerCustomerDemo", "Customer")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<Customer> Customers
        {
            get
            {
                // This is the other end of the CustomerCustomerDemo relationship that
                // Customer.CustomerDemographics reads with role "CustomerDemographic". Here the
                // role is "Customer", so both properties see the same link from opposite sides.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Customer>("NorthwindModel.CustomerCustomerDemo", "Customer");
            }
            set
            {
                // Null is ignored; a non-null collection is registered as this entity's Customers
                // end.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Customer>("NorthwindModel.CustomerCustomerDemo", "Customer", value);
                }
            }
        }

        #endregion

        #region Nested Types
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        internal sealed class CustomerDemographicMetadata
        {
            // Metadata classes are not meant to be instantiated.
            private CustomerDemographicMetadata()
            {
            }
    
            /// <summary>
            /// The names mirror the entity's properties so attributes placed here attach to those
            /// properties.
            /// </summary>
            public string CustomerDesc { get; set; }
    
            public global::System.Data.Objects.DataClasses.EntityCollection<Customer> Customers { get; set; }
    
            public string CustomerTypeID { get; set; }
        }

        #endregion
    }
}
