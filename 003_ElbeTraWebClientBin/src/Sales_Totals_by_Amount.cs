/*
 * Sales_Totals_by_Amount is an Entity Framework entity with a composite key made of OrderID and
 * CompanyName, plus a nullable sale amount and a nullable shipped date. It has no navigation
 * properties, so each instance is a self-contained row of values. Every setter reports its change
 * to the change tracker, and only the two key setters skip those reports when the value is
 * unchanged. The nested metadata class is the place to attach data-annotation attributes to these
 * properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;

namespace ElbeTra.Web.ClientBin
{
    // The MetadataTypeAttribute identifies Sales_Totals_by_AmountMetadata as the class
    // that carries additional metadata for the Sales_Totals_by_Amount class.
    [MetadataTypeAttribute(typeof(Sales_Totals_by_Amount.Sales_Totals_by_AmountMetadata))]
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Sales_Totals_by_Amount")]
    public class Sales_Totals_by_Amount : EntityObject
    {
        #region Factory

        /// <summary>
        /// Create a new Sales_Totals_by_Amount object.
        /// </summary>
        /// <param name="orderID">Initial value of the OrderID property.</param>
        /// <param name="companyName">Initial value of the CompanyName property.</param>
        public static Sales_Totals_by_Amount CreateSales_Totals_by_Amount(int orderID, string companyName)
        {
            // The factory takes only the two key parts, because those are the only required
            // properties; SaleAmount and ShippedDate start as null. A null companyName throws in
            // the CompanyName setter.
            Sales_Totals_by_Amount sales_Totals_by_Amount = new Sales_Totals_by_Amount();
            sales_Totals_by_Amount.OrderID = orderID;
            sales_Totals_by_Amount.CompanyName = companyName;
            return sales_Totals_by_Amount;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> SaleAmount
        {
            get
            {
                return _SaleAmount;
            }
            set
            {
                this.ReportPropertyChanging("SaleAmount");
                // This setter has no equality check, so even assigning null over null raises both
                // change reports.
                _SaleAmount = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SaleAmount");
            }
        }
        private Nullable<decimal> _SaleAmount;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int OrderID
        {
            get
            {
                return _OrderID;
            }
            set
            {
                // OrderID is one half of the key. The guard stops a repeated assignment of the
                // same number from being reported as a key change.
                if (_OrderID != value)
                {
                    this.ReportPropertyChanging("OrderID");
                    _OrderID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("OrderID");
                }
            }
        }
        private int _OrderID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public string CompanyName
        {
            get
            {
                return _CompanyName;
            }
            set
            {
                // String != compares contents exactly, so a change in letter case alone, such as
                // "abc" to "ABC", counts as a key change and is reported.
                if (_CompanyName != value)
                {
                    this.ReportPropertyChanging("CompanyName");
                    // False forbids null, in line with IsNullable=false on the attribute above,
                    // and a null value throws after the changing report has been sent.
                    _CompanyName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("CompanyName");
                }
            }
        }
        private string _CompanyName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<System.DateTime> ShippedDate
        {
            get
            {
                return _ShippedDate;
            }
            set
            {
                this.ReportPropertyChanging("ShippedDate");
                // ShippedDate is optional, so null is stored as it is. Like SaleAmount, it raises
                // both reports on every assignment.
                _ShippedDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ShippedDate");
            }
        }
        private Nullable<System.DateTime> _ShippedDate;

        #endregion

        # region Sales_Totals_by_AmountMetadata

        // Metadata classes are not meant to be instantiated.
        internal sealed class Sales_Totals_by_AmountMetadata
        {
            /// <summary>
            /// The private constructor means the metadata holder is never instantiated.
            /// </summary>
            private Sales_Totals_by_AmountMetadata()
            {
            }
            /// <summary>
            /// These properties mirror the entity's by name so that annotations placed here apply
            /// to the matching entity property. None are present yet.
            /// </summary>
            public string CompanyName { get; set; }
            public int OrderID { get; set; }
            public Nullable<decimal> SaleAmount { get; set; }
            public Nullable<System.DateTime> ShippedDate { get; set; }
        }

        #endregion

    }

}
