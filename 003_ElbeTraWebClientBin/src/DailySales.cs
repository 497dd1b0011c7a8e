/*
 * Defines the DailySales entity, keyed by OrderDate with a non-nullable double TotalSales. It
 * follows the same setter pattern as the other entities, but both values are value types, so the
 * SetValidValue calls take no nullability flag.
 */
namespace ElbeTra.Web.ClientBin
{
    #region Metadata

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.ComponentModel.DataAnnotations.MetadataTypeAttribute(typeof(DailySales.DailySalesMetadata))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]

    #endregion

    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="DailySales")]
    [global::System.Serializable()]
    public class DailySales : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DailySales object.
        /// </summary>
        /// <param name="orderDate">Initial value of the OrderDate property.</param>
        /// <param name="totalSales">Initial value of the TotalSales property.</param>
        public static DailySales CreateDailySales(global::System.DateTime orderDate, double totalSales)
        {
            DailySales dailySales = new DailySales();
            // OrderDate goes through the guarded key setter and TotalSales through the unguarded
            // one. CreateDailySales(default(DateTime), 0) therefore reports no change for the
            // date, since the field already holds that default. TotalSales still reports.
            dailySales.OrderDate = orderDate;
            dailySales.TotalSales = totalSales;
            return dailySales;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime OrderDate
        {
            get
            {
                return _OrderDate;
            }
            set
            {
                // DateTime equality decides the guard, so an equal date leaves the key and its
                // notifications untouched.
                if (_OrderDate != value)
                {
                    this.ReportPropertyChanging("OrderDate");
                    _OrderDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("OrderDate");
                }
            }
        }
        private global::System.DateTime _OrderDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public double TotalSales
        {
            get
            {
                return _TotalSales;
            }
            set
            {
                this.ReportPropertyChanging("TotalSales");
                // There is no equality guard, so setting the same total still raises both
                // notifications.
                _TotalSales = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TotalSales");
            }
        }
        private double _TotalSales;

        #endregion

        #region Nested Types
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        internal sealed class DailySalesMetadata
        {
            // Metadata classes are not meant to be instantiated.
            private DailySalesMetadata()
            {
            }
    
            /// <summary>
            /// Names match the entity's two properties so attributes placed here attach to them.
            /// </summary>
            public global::System.DateTime OrderDate { get; set; }
    
            public double TotalSales { get; set; }
        }

        #endregion
    }
}
