/*
 * Defines Customer_and_Suppliers_by_City as an Entity Framework entity whose key is made of two
 * columns, CompanyName and Relationship. City and ContactName are optional. Like the other
 * entities, each setter brackets the assignment with change reports and passes the value through
 * SetValidValue. There are no navigation properties, so rows of this type stand alone with no
 * links to other entities.
 */
namespace ElbeTra.Web.ClientBin
{
    #region Metadata

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.ComponentModel.DataAnnotations.MetadataTypeAttribute(typeof(Customer_and_Suppliers_by_City.Customer_and_Suppliers_by_CityMetadata))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]

    #endregion

    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Customer_and_Suppliers_by_City")]
    [global::System.Serializable()]
    public class Customer_and_Suppliers_by_City : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Customer_and_Suppliers_by_City object.
        /// </summary>
        /// <param name="companyName">Initial value of the CompanyName property.</param>
        /// <param name="relationship">Initial value of the Relationship property.</param>
        public static Customer_and_Suppliers_by_City CreateCustomer_and_Suppliers_by_City(string companyName, string relationship)
        {
            Customer_and_Suppliers_by_City customer_and_Suppliers_by_City = new Customer_and_Suppliers_by_City();
            // Both arguments are key parts, so together they identify a row. For example,
            // companyName "X" with relationship "Customers" and "X" with "Suppliers" would be two
            // distinct keys. Each goes through a guarded setter, so a null argument on a fresh
            // object leaves that field null without SetValidValue being called.
            customer_and_Suppliers_by_City.CompanyName = companyName;
            customer_and_Suppliers_by_City.Relationship = relationship;
            return customer_and_Suppliers_by_City;
        }

        #endregion

    
        #region Primitive Properties
    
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
                // City is nullable and not part of the key, so there is no equality guard. Every
                // assignment is reported even when the value does not change.
                _City = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("City");
            }
        }
        private string _City;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyName
        {
            get
            {
                return _CompanyName;
            }
            set
            {
                // CompanyName is one half of the composite key; the guard skips notifications when
                // the same value is reassigned.
                if (_CompanyName != value)
                {
                    this.ReportPropertyChanging("CompanyName");
                    _CompanyName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("CompanyName");
                }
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
                // Optional column; the true flag lets SetValidValue accept null.
                _ContactName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ContactName");
            }
        }
        private string _ContactName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Relationship
        {
            get
            {
                return _Relationship;
            }
            set
            {
                // Relationship is the second key column, guarded and non-nullable like
                // CompanyName.
                if (_Relationship != value)
                {
                    this.ReportPropertyChanging("Relationship");
                    _Relationship = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Relationship");
                }
            }
        }
        private string _Relationship;

        #endregion

        #region Nested Types
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        internal sealed class Customer_and_Suppliers_by_CityMetadata
        {
            // Metadata classes are not meant to be instantiated.
            private Customer_and_Suppliers_by_CityMetadata()
            {
            }
    
            /// <summary>
            /// Each property name matches an entity property so metadata attributes can be attached
            /// to it.
            /// </summary>
            public string City { get; set; }
    
            public string CompanyName { get; set; }
    
            public string ContactName { get; set; }
    
            public string Relationship { get; set; }
        }

        #endregion
    }
}
