using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ElbeTra.Web.ClientBin
{
    // The product that Supplier navigates to (FK_Products_Suppliers): its key, name and the
    // foreign keys of its supplier and category.
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Product")]
    public class Product : EntityObject
    {
        #region Primitive Properties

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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string ProductName
        {
            get
            {
                return _ProductName;
            }
            set
            {
                this.ReportPropertyChanging("ProductName");
                _ProductName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("ProductName");
            }
        }
        private string _ProductName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> SupplierID
        {
            get
            {
                return _SupplierID;
            }
            set
            {
                this.ReportPropertyChanging("SupplierID");
                _SupplierID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SupplierID");
            }
        }
        private Nullable<int> _SupplierID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> CategoryID
        {
            get
            {
                return _CategoryID;
            }
            set
            {
                this.ReportPropertyChanging("CategoryID");
                _CategoryID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryID");
            }
        }
        private Nullable<int> _CategoryID;

        #endregion
    }
}
