/*
 * Client entity for one product's sales total within a category. It is keyed by three members: the
 * category ID, the category name and the product name. The key members take only an initial value
 * and notify with PropertyChanged alone, while ProductSales uses the changing and changed pair.
 * GetIdentity builds a three-part key and returns none until both string parts are present.
 */
using System;
using System.ServiceModel.DomainServices.Client;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ElbeTra.Web.ClientBin
{
    #region Entities
    /// <summary>
    /// 'Sales_by_Category' DomainService Entity.
    ///</summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed partial class Sales_by_Category : Entity
    {
        #region Constructor
        public Sales_by_Category()
        {
            
        }
        #endregion
        #region Entity Properties
        [DataMember()]
        [Editable(false, AllowInitialValue = true)]
        [Key()]
        [RoundtripOriginal()]
        [Required()]
        [StringLength(15)]
        public string CategoryName
        {
            get
            {
                return this._categoryName;
            }
            set
            {
                if ((this._categoryName != value))
                {
                    // Validation sees the new value before it is stored. Required rejects an empty
                    // or null name, and StringLength caps it at 15 characters.
                    ValidateProperty("CategoryName", value);
                    this._categoryName = value;
                    this.RaisePropertyChanged("CategoryName");
                }
            }
        }
        private string _categoryName;
        [DataMember()]
        [Editable(false, AllowInitialValue = true)]
        [Key()]
        [Required()]
        [RoundtripOriginal()]
        [StringLength(40)]
        public string ProductName
        {
            get
            {
                return this._productName;
            }
            set
            {
                if ((this._productName != value))
                {
                    // The same check applies here with a 40-character limit, and it runs before
                    // the field changes.
                    ValidateProperty("ProductName", value);
                    this._productName = value;
                    this.RaisePropertyChanged("ProductName");
                }
            }
        }
        private string _productName;
        [DataMember()]
        [Editable(false, AllowInitialValue = true)]
        [RoundtripOriginal()]
        [Key()]
        public int CategoryID
        {
            get
            {
                return this._categoryID;
            }
            set
            {
                if ((this._categoryID != value))
                {
                    // CategoryID carries no Required attribute. An int cannot be null, so 0 still
                    // counts as a present key part.
                    ValidateProperty("CategoryID", value);
                    this._categoryID = value;
                    this.RaisePropertyChanged("CategoryID");
                }
            }
        }
        private int _categoryID;
        [DataMember()]
        public System.Nullable<decimal> ProductSales
        {
            get
            {
                return this._productSales;
            }
            set
            {
                // The lifted comparison means setting null over null, or the same amount again,
                // skips validation and notification.
                if ((this._productSales != value))
                {
                    this.RaiseDataMemberChanging("ProductSales");
                    ValidateProperty("ProductSales", value);
                    this._productSales = value;
                    this.RaiseDataMemberChanged("ProductSales");
                }
            }
        }
        private System.Nullable<decimal> _productSales;
        #endregion
        #region Methods
        public override Object GetIdentity()
        {
            // If either name is missing there is no identity. The int part is never tested, so ID
            // 0 with both names set still produces a key.
            if (((this._categoryName == null) 
                        || (this._productName == null)))
            {
                return null;
            }
            // The key holds the ID, category name and product name in that order, so two products
            // of one category differ only in the last part.
            return EntityKey.Create(this._categoryID, this._categoryName, this._productName);
        }
        #endregion
    }
    #endregion
}
