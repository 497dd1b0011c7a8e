/*
 * Summary_of_Sales_by_Year is an Entity Framework entity keyed only by OrderID, with a nullable
 * shipped date and a nullable subtotal and no relationships. Every setter reports its change to
 * the change tracker. Only the OrderID setter skips the reports when the value is unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;

namespace ElbeTra.Web.ClientBin
{
    // The MetadataTypeAttribute identifies Summary_of_Sales_by_YearMetadata as the class
    // that carries additional metadata for the Summary_of_Sales_by_Year class.
    [MetadataTypeAttribute(typeof(Summary_of_Sales_by_Year.Summary_of_Sales_by_YearMetadata))]
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Summary_of_Sales_by_Year")]
    public class Summary_of_Sales_by_Year : EntityObject
    {
        #region Factory

        /// <summary>
        /// Create a new Summary_of_Sales_by_Year object.
        /// </summary>
        /// <param name="orderID">Initial value of the OrderID property.</param>
        public static Summary_of_Sales_by_Year CreateSummary_of_Sales_by_Year(int orderID)
        {
            // Only OrderID is required, so the factory sets only that. The two nullable properties
            // begin as null.
            Summary_of_Sales_by_Year summary_of_Sales_by_Year = new Summary_of_Sales_by_Year();
            summary_of_Sales_by_Year.OrderID = orderID;
            return summary_of_Sales_by_Year;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> ShippedDate
        {
            get
            {
                return _ShippedDate;
            }
            set
            {
                // No guard comes before the report, so every assignment, including null, raises
                // both change reports.
                this.ReportPropertyChanging("ShippedDate");
                _ShippedDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ShippedDate");
            }
        }
        private Nullable<global::System.DateTime> _ShippedDate;
    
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
                // OrderID is the key, and the guard keeps a same-value assignment from reporting a
                // key change.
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
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<decimal> Subtotal
        {
            get
            {
                return _Subtotal;
            }
            set
            {
                // Subtotal has no equality check and accepts null.
                this.ReportPropertyChanging("Subtotal");
                _Subtotal = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Subtotal");
            }
        }
        private Nullable<decimal> _Subtotal;

        #endregion

        # region Summary_of_Sales_by_YearMetadata

        // Metadata classes are not meant to be instantiated.
        internal sealed class Summary_of_Sales_by_YearMetadata
        {
            /// <summary>
            /// The private constructor means the metadata class is never instantiated.
            /// </summary>
            private Summary_of_Sales_by_YearMetadata()
            {
            }
            /// <summary>
            /// Annotations placed on these properties apply to the entity properties with the same
            /// names.
            /// </summary>
            public int OrderID { get; set; }
            public Nullable<global::System.DateTime> ShippedDate { get; set; }
            public Nullable<decimal> Subtotal { get; set; }
        }

        #endregion

    }

}
