/*
 * Client-side WCF RIA Services entity for one category row, holding its key, name and description
 * and giving access to the products that point at it. Setters compare first, run ValidateProperty
 * against the data annotations, store the value and then raise notifications, so unchanged
 * assignments do nothing. The Products collection is created on first read with three callbacks. A
 * filter matches products by CategoryID, and attach and detach hooks set or clear each product's
 * Category.
 */
#pragma warning disable 1591

namespace ElbeTra.Web.ClientBin {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel.DomainServices.Client;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// The 'Category' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Category : Entity {
        
        /// <summary>
        /// Also the entity identity that GetIdentity returns.
        /// </summary>
        private int _categoryID;
        
        private string _categoryName;
        
        private string _description;
        
        private EntityCollection<Product> _products;
        /// <summary>
        /// Initializes a new instance of the <see cref="Category"/> class.
        /// </summary>
        public Category() {
        }
        
        /// <summary>
        /// Gets or sets the 'CategoryID' value.
        /// </summary>
        [DataMember()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        public int CategoryID {
            get {
                return this._categoryID;
            }
            set {
                // An equal value skips validation and every event.
                if ((this._categoryID != value)) {
                    // Validation runs before the store, so if it throws, the old value is kept.
                    this.ValidateProperty("CategoryID", value);
                    this._categoryID = value;
                    // The key setter raises only PropertyChanged, without the
                    // RaiseDataMemberChanging/Changed pair that the other setters use.
                    this.RaisePropertyChanged("CategoryID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'CategoryName' value.
        /// </summary>
        [DataMember()]
        [Required()]
        [StringLength(15)]
        public string CategoryName {
            get {
                return this._categoryName;
            }
            set {
                // String != compares contents ordinally, so reassigning an equal string is
                // ignored.
                if ((this._categoryName != value)) {
                    this.RaiseDataMemberChanging("CategoryName");
                    // Under Required and StringLength(15), a null name, an empty name or one
                    // longer than 15 characters fails here.
                    this.ValidateProperty("CategoryName", value);
                    this._categoryName = value;
                    this.RaiseDataMemberChanged("CategoryName");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Description' value.
        /// </summary>
        [DataMember()]
        public string Description {
            get {
                return this._description;
            }
            set {
                if ((this._description != value)) {
                    this.RaiseDataMemberChanging("Description");
                    this.ValidateProperty("Description", value);
                    this._description = value;
                    this.RaiseDataMemberChanged("Description");
                }
            }
        }
        
        /// <summary>
        /// Gets the 'Products' value.
        /// </summary>
        [Association("Category_Product", "CategoryID", "CategoryID")]
        [System.Xml.Serialization.XmlIgnore()]
        public EntityCollection<Product> Products {
            get {
                // Created lazily, so a category that never reads Products allocates no collection.
                if ((this._products == null)) {
                    this._products = new EntityCollection<Product>(this, "Products", this.FilterProducts, this.AttachProducts, this.DetachProducts);
                }
                return this._products;
            }
        }
        
        private void AttachProducts(Product entity) {
            entity.Category = this;
        }
        
        private void DetachProducts(Product entity) {
            entity.Category = null;
        }
        
        private bool FilterProducts(Product entity) {
            // A product belongs when its CategoryID equals this one: a product with CategoryID 3
            // shows under the category whose key is 3.
            return (entity.CategoryID == this.CategoryID);
        }
        
        /// <summary>
        /// Computes the primary key value.
        /// </summary>
        /// <returns>The primary key value.</returns>
        public override object GetIdentity() {
            return this._categoryID;
        }
    }
}
