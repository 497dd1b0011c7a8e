using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ElbeTra.Web.ClientBin
{
    // The order that Customer, Employee and Shipper navigate to (FK_Orders_Customers,
    // FK_Orders_Employees, FK_Orders_Shippers): the entity type and its key; nothing reads more.
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Order")]
    public class Order : EntityObject
    {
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
                if (_OrderID != value)
                {
                    this.ReportPropertyChanging("OrderID");
                    _OrderID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("OrderID");
                }
            }
        }
        private int _OrderID;
    }
}
