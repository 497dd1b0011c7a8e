/*
 * Sales_by_Category is an Entity Framework entity keyed by three parts together: CategoryID,
 * CategoryName and ProductName. It also carries a nullable ProductSales value. Two rows that share
 * a category ID and a category name are distinct entities as long as their product names differ.
 * There are no relationships to other entities. Each setter reports its change to the change
 * tracker, and the three key setters skip the reports when the value is unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;

namespace ElbeTra.Web.ClientBin
{
    // The MetadataTypeAttribute identifies Sales_by_CategoryMetadata as the class
    // that carries additional metadata for the Sales_by_Category class.
    [MetadataTypeAttribute(typeof(Sales_by_Category.Sales_by_CategoryMetadata))]
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Sales_by_Category")]
    public class Sales_by_Category : EntityObject
    {
        #region Factory

        /// <summary>
        /// Create a new Sales_by_Category object.
        /// </summary>
        /// <param name="categoryID">Initial value of the CategoryID property.</param>
        /// <param name="categoryName">Initial value of the CategoryName property.</param>
        /// <param name="productName">Initial value of the ProductName property.</param>
        public static Sales_by_Category CreateSales_by_Category(int categoryID, string categoryName, string productName)
        {
            // All three key parts are required, so the factory assigns each one through its
            // setter, and ProductSales stays null. A null categoryName throws before productName
            // is assigned.
            Sales_by_Category sales_by_Category = new Sales_by_Category();
            sales_by_Category.CategoryID = categoryID;
            sales_by_Category.CategoryName = categoryName;
            sales_by_Category.ProductName = productName;
            return sales_by_Category;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int CategoryID
        {
            get
            {
                return _CategoryID;
            }
            set
            {
                // Because of the guard, assigning the current ID does nothing. That matters
                // because changing a key on an entity the context already tracks raises an error
                // from the change report.
                if (_CategoryID != value)
                {
                    this.ReportPropertyChanging("CategoryID");
                    _CategoryID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("CategoryID");
                }
            }
        }
        private int _CategoryID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public string CategoryName
        {
            get
            {
                return _CategoryName;
            }
            set
            {
                // The comparison is ordinal, so "Beverages" and "beverages" count as different key
                // values.
                if (_CategoryName != value)
                {
                    this.ReportPropertyChanging("CategoryName");
                    // False makes null invalid here, and a null value throws after the changing
                    // report has been raised.
                    _CategoryName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("CategoryName");
                }
            }
        }
        private string _CategoryName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public string ProductName
        {
            get
            {
                return _ProductName;
            }
            set
            {
                // ProductName is the third key part and follows the same guard-then-report
                // sequence as the other two.
                if (_ProductName != value)
                {
                    this.ReportPropertyChanging("ProductName");
                    // A null product name throws here, so every key part must be set before the
                    // entity is usable.
                    _ProductName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("ProductName");
                }
            }
        }
        private string _ProductName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> ProductSales
        {
            get
            {
                return _ProductSales;
            }
            set
            {
                // ProductSales is not part of the key and has no guard, so each assignment, even
                // of the same amount, raises both reports.
                this.ReportPropertyChanging("ProductSales");
                _ProductSales = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ProductSales");
            }
        }
        private Nullable<decimal> _ProductSales;

        #endregion

        # region Sales_by_CategoryMetadata

        // Metadata classes are not meant to be instantiated.
        internal sealed class Sales_by_CategoryMetadata
        {
            /// <summary>
            /// The private constructor means this class is only ever read for its attributes.
            /// </summary>
            private Sales_by_CategoryMetadata()
            {
            }
            /// <summary>
            /// Annotations placed on these properties apply to the entity properties with the same
            /// names.
            /// </summary>
            public int CategoryID { get; set; }
            public string CategoryName { get; set; }
            public string ProductName { get; set; }
            public Nullable<decimal> ProductSales { get; set; }
        }

        #endregion

    }

}
