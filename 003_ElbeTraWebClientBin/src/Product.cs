using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ElbeTra.Web.ClientBin
{
    // The product that Supplier navigates to (FK_Products_Suppliers): the entity type and its key;
    // nothing reads more.
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Product")]
    public class Product : EntityObject
    {
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int ProductID
        {
            get
            {
                return _ProductID;
            }
            set
            {
                if (_ProductID != value)
                {
                    this.ReportPropertyChanging("ProductID");
                    _ProductID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ProductID");
                }
            }
        }
        private int _ProductID;
    }
}
