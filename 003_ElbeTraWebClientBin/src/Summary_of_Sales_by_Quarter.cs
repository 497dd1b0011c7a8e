/*
 * Summary_of_Sales_by_Quarter is an Entity Framework entity keyed only by OrderID, with a nullable
 * shipped date and a nullable subtotal. It has no relationships to other entities. Every setter
 * reports its change to the change tracker, and only the key setter skips the reports when the
 * value is unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;

namespace ElbeTra.Web.ClientBin
{
    // The MetadataTypeAttribute identifies Summary_of_Sales_by_QuarterMetadata as the class
    // that carries additional metadata for the Summary_of_Sales_by_Quarter class.
    [MetadataTypeAttribute(typeof(Summary_of_Sales_by_Quarter.Summary_of_Sales_by_QuarterMetadata))]
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Summary_of_Sales_by_Quarter")]
    public class Summary_of_Sales_by_Quarter : EntityObject
    {
        #region Factory

        /// <summary>
        /// Create a new Summary_of_Sales_by_Quarter object.
        /// </summary>
        /// <param name="orderID">Initial value of the OrderID property.</param>
        public static Summary_of_Sales_by_Quarter CreateSummary_of_Sales_by_Quarter(int orderID)
        {
            // OrderID is the only required property, so the factory sets just that. ShippedDate
            // and Subtotal start as null.
            Summary_of_Sales_by_Quarter summary_of_Sales_by_Quarter = new Summary_of_Sales_by_Quarter();
            summary_of_Sales_by_Quarter.OrderID = orderID;
            return summary_of_Sales_by_Quarter;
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
                // This setter has no equality check, so assigning the same date, or null over
                // null, still raises both reports.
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
                // OrderID is the whole key. The guard means assigning the current value never
                // reports a key change, which is an error for an entity the context tracks.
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
                // Subtotal accepts null, and because it is not part of the key, it reports every
                // assignment.
                this.ReportPropertyChanging("Subtotal");
                _Subtotal = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Subtotal");
            }
        }
        private Nullable<decimal> _Subtotal;

        #endregion

        # region Summary_of_Sales_by_QuarterMetadata

        // Metadata classes are not meant to be instantiated.
        internal sealed class Summary_of_Sales_by_QuarterMetadata
        {
            /// <summary>
            /// The private constructor means the class is never created. It exists only to be named
            /// by MetadataTypeAttribute.
            /// </summary>
            private Summary_of_Sales_by_QuarterMetadata()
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
