/*
 * Defines client-side entities for orders, their line items, an extended line-item view and
 * per-order subtotals, all deriving from the domain services Entity base class. Order and
 * Order_Detail are linked both ways. Order.Order_Details is a lazily built EntityCollection
 * filtered by OrderID. Order_Detail.Order is an EntityRef whose setter keeps the OrderID foreign
 * key and the parent's collection in step, and the Shipper and Product references follow the same
 * pattern through ShipVia and ProductID. Most setters skip unchanged values, then raise the
 * changing notice, validate, store and raise the changed notice, in that order. Each class
 * overrides GetIdentity so that its key fields, alone or combined, identify an instance.
 */
namespace ElbeTra.Web.ClientBin
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel.DomainServices.Client;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;


    /// <summary>
    /// The 'Order' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Order : Entity
    {
        private string _customerID;
        private int? _employeeID;
        private decimal? _freight;
        /// <summary>
        /// Stays null until Order_Details is first read, then holds the one collection reused for
        /// every later read.
        /// </summary>
        private EntityCollection<Order_Detail> _order_Details;
        private DateTime? _orderDate;
        private int _orderID;
        private DateTime? _requiredDate;
        private string _shipAddress;
        private string _shipCity;
        private string _shipCountry;
        private string _shipName;
        private DateTime? _shippedDate;
        /// <summary>
        /// Created on first use of Shipper; the setter also creates it, because it reads through
        /// the getter first.
        /// </summary>
        private EntityRef<Shipper> _shipper;
        private string _shipPostalCode;
        private string _shipRegion;
        private int? _shipVia;
        
        
        public Order()
        {
        }
        /// <summary>
        /// ValidateProperty checks the value against the StringLength(5) limit before the field is
        /// assigned, so a six-character ID fails that check.
        /// </summary>
        [DataMember()]
        [StringLength(5)]
        public string CustomerID
        {
            get
            {
                return this._customerID;
            }
            set
            {
                // String != compares contents, so assigning an equal string raises no
                // notifications at all.
                if ((this._customerID != value))
                {
                    // The changing notice precedes validation and the write, and the changed
                    // notice follows them, so the entity is told of the edit before any state
                    // moves.
                    this.RaiseDataMemberChanging("CustomerID");
                    this.ValidateProperty("CustomerID", value);
                    this._customerID = value;
                    this.RaiseDataMemberChanged("CustomerID");
                }
            }
        }
        
        [DataMember()]
        public int? EmployeeID
        {
            get
            {
                return this._employeeID;
            }
            set
            {
                // The int? comparison is lifted: null against null counts as equal, but null
                // against 0 counts as different, so switching between them raises both notices.
                if ((this._employeeID != value))
                {
                    this.RaiseDataMemberChanging("EmployeeID");
                    this.ValidateProperty("EmployeeID", value);
                    this._employeeID = value;
                    this.RaiseDataMemberChanged("EmployeeID");
                }
            }
        }
        
        [DataMember()]
        public decimal? Freight
        {
            get
            {
                return this._freight;
            }
            set
            {
                if ((this._freight != value))
                {
                    this.RaiseDataMemberChanging("Freight");
                    this.ValidateProperty("Freight", value);
                    this._freight = value;
                    this.RaiseDataMemberChanged("Freight");
                }
            }
        }
        
        /// <summary>
        /// Association keyed on this OrderID matching Order_Detail.OrderID; it is not serialized to
        /// XML.
        /// </summary>
        [Association("Order_Order_Detail", "OrderID", "OrderID")]
        [XmlIgnore()]
        public EntityCollection<Order_Detail> Order_Details
        {
            get
            {
                if ((this._order_Details == null))
                {
                    // The three callbacks let the collection select details by OrderID and set or
                    // clear each detail's Order as it is added or removed.
                    this._order_Details = new EntityCollection<Order_Detail>(this, "Order_Details", this.FilterOrder_Details, this.AttachOrder_Details, this.DetachOrder_Details);
                }
                return this._order_Details;
            }
        }
        
        [DataMember()]
        public DateTime? OrderDate
        {
            get
            {
                return this._orderDate;
            }
            set
            {
                if ((this._orderDate != value))
                {
                    this.RaiseDataMemberChanging("OrderDate");
                    this.ValidateProperty("OrderDate", value);
                    this._orderDate = value;
                    this.RaiseDataMemberChanged("OrderDate");
                }
            }
        }
        
        /// <summary>
        /// Editable(false, AllowInitialValue=true) allows the key to be given once but not edited
        /// afterwards, and RoundtripOriginal sends its original value back with updates.
        /// </summary>
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [DataMember()]
        public int OrderID
        {
            get
            {
                return this._orderID;
            }
            set
            {
                // Unlike the ordinary setters, this one skips the data-member changing and changed
                // notices and only validates, stores and raises PropertyChanged.
                if ((this._orderID != value))
                {
                    this.ValidateProperty("OrderID", value);
                    this._orderID = value;
                    this.RaisePropertyChanged("OrderID");
                }
            }
        }
        
        [DataMember()]
        public DateTime? RequiredDate
        {
            get
            {
                return this._requiredDate;
            }
            set
            {
                if ((this._requiredDate != value))
                {
                    this.RaiseDataMemberChanging("RequiredDate");
                    this.ValidateProperty("RequiredDate", value);
                    this._requiredDate = value;
                    this.RaiseDataMemberChanged("RequiredDate");
                }
            }
        }
        
        [DataMember()]
        [StringLength(60)]
        public string ShipAddress
        {
            get
            {
                return this._shipAddress;
            }
            set
            {
                if ((this._shipAddress != value))
                {
                    this.RaiseDataMemberChanging("ShipAddress");
                    this.ValidateProperty("ShipAddress", value);
                    this._shipAddress = value;
                    this.RaiseDataMemberChanged("ShipAddress");
                }
            }
        }
        
        [DataMember()]
        [StringLength(15)]
        public string ShipCity
        {
            get
            {
                return this._shipCity;
            }
            set
            {
                if ((this._shipCity != value))
                {
                    this.RaiseDataMemberChanging("ShipCity");
                    this.ValidateProperty("ShipCity", value);
                    this._shipCity = value;
                    this.RaiseDataMemberChanged("ShipCity");
                }
            }
        }
        
        [DataMember()]
        [StringLength(15)]
        public string ShipCountry
        {
            get
            {
                return this._shipCountry;
            }
            set
            {
                if ((this._shipCountry != value))
                {
                    this.RaiseDataMemberChanging("ShipCountry");
                    this.ValidateProperty("ShipCountry", value);
                    this._shipCountry = value;
                    this.RaiseDataMemberChanged("ShipCountry");
                }
            }
        }
        
        [DataMember()]
        [StringLength(40)]
        public string ShipName
        {
            get
            {
                return this._shipName;
            }
            set
            {
                if ((this._shipName != value))
                {
                    this.RaiseDataMemberChanging("ShipName");
                    this.ValidateProperty("ShipName", value);
                    this._shipName = value;
                    this.RaiseDataMemberChanged("ShipName");
                }
            }
        }
        
        [DataMember()]
        public DateTime? ShippedDate
        {
            get
            {
                return this._shippedDate;
            }
            set
            {
                if ((this._shippedDate != value))
                {
                    this.RaiseDataMemberChanging("ShippedDate");
                    this.ValidateProperty("ShippedDate", value);
                    this._shippedDate = value;
                    this.RaiseDataMemberChanged("ShippedDate");
                }
            }
        }
        
        /// <summary>
        /// Foreign-key association: this order's ShipVia refers to Shipper.ShipperID.
        /// </summary>
        [Association("Shipper_Order", "ShipVia", "ShipperID", IsForeignKey=true)]
        [XmlIgnore()]
        public Shipper Shipper
        {
            get
            {
                if ((this._shipper == null))
                {
                    this._shipper = new EntityRef<Shipper>(this, "Shipper", this.FilterShipper);
                }
                return this._shipper.Entity;
            }
            set
            {
                // Reading through the getter also creates _shipper, so the later writes to
                // _shipper.Entity cannot meet a null field.
                Shipper previousValue = this.Shipper;
                if ((previousValue != value))
                {
                    this.ValidateProperty("Shipper", value);
                    // The old link is cleared before this order is removed from the old shipper's
                    // Orders. If that removal calls back into this setter with null, the getter
                    // already returns null and the nested call stops at the equality check.
                    if ((previousValue != null))
                    {
                        this._shipper.Entity = null;
                        previousValue.Orders.Remove(this);
                    }
                    // ShipVia follows the new shipper's key, or becomes null when the shipper is
                    // cleared; e.g., assigning a shipper with ShipperID 3 sets ShipVia to 3, with
                    // its own change notices.
                    if ((value != null))
                    {
                        this.ShipVia = value.ShipperID;
                    }
                    else
                    {
                        this.ShipVia = default(Nullable<int>);
                    }
                    // The reference is stored before the add, so any callback that assigns this
                    // same shipper finds the value unchanged and returns.
                    this._shipper.Entity = value;
                    if ((value != null))
                    {
                        value.Orders.Add(this);
                    }
                    this.RaisePropertyChanged("Shipper");
                }
            }
        }
        
        [DataMember()]
        [StringLength(10)]
        public string ShipPostalCode
        {
            get
            {
                return this._shipPostalCode;
            }
            set
            {
                if ((this._shipPostalCode != value))
                {
                    this.RaiseDataMemberChanging("ShipPostalCode");
                    this.ValidateProperty("ShipPostalCode", value);
                    this._shipPostalCode = value;
                    this.RaiseDataMemberChanged("ShipPostalCode");
                }
            }
        }
        
        [DataMember()]
        [StringLength(15)]
        public string ShipRegion
        {
            get
            {
                return this._shipRegion;
            }
            set
            {
                if ((this._shipRegion != value))
                {
                    this.RaiseDataMemberChanging("ShipRegion");
                    this.ValidateProperty("ShipRegion", value);
                    this._shipRegion = value;
                    this.RaiseDataMemberChanged("ShipRegion");
                }
            }
        }
        
        /// <summary>
        /// Writing ShipVia directly changes only the key value and never touches _shipper here;
        /// FilterShipper is what compares it against candidate shippers.
        /// </summary>
        [DataMember()]
        [RoundtripOriginal()]
        public int? ShipVia
        {
            get
            {
                return this._shipVia;
            }
            set
            {
                if ((this._shipVia != value))
                {
                    this.RaiseDataMemberChanging("ShipVia");
                    this.ValidateProperty("ShipVia", value);
                    this._shipVia = value;
                    this.RaiseDataMemberChanged("ShipVia");
                }
            }
        }

		/// <summary>
		/// Attach callback for Order_Details: pointing the detail at this order also copies this
		/// OrderID into it through the Order setter.
		/// </summary>
		private void AttachOrder_Details(Order_Detail entity)
		{
			entity.Order = this;
		}

		/// <summary>
		/// Detach callback: clearing the detail's Order also sets its OrderID to 0 through the
		/// Order setter.
		/// </summary>
		private void DetachOrder_Details(Order_Detail entity)
		{
			entity.Order = null;
		}

		/// <summary>
		/// Membership test for Order_Details; e.g., an order with OrderID 7 accepts every detail
		/// whose OrderID is 7.
		/// </summary>
		private bool FilterOrder_Details(Order_Detail entity)
		{
			return (entity.OrderID == this.OrderID);
		}

		private bool FilterShipper(Shipper entity)
		{
			// HasValue is needed because a null ShipVia gives 0 from GetValueOrDefault, and a
			// shipper with ShipperID 0 would otherwise match.
			return ((this.ShipVia.GetValueOrDefault() == entity.ShipperID) && this.ShipVia.HasValue);
		}

		public override object GetIdentity()
		{
			// Identity is the OrderID alone, boxed as an object.
			return _orderID;
		}
    }

    /// <summary>
    /// The 'Order_Detail' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Order_Detail : Entity
    {
        private float _discount;
        private EntityRef<Order> _order;
        private int _orderID;
        private EntityRef<Product> _product;
        private int _productID;
        private short _quantity;
        private decimal _unitPrice;

        public Order_Detail()
        {
        }
        /// <summary>
        /// No range attribute is declared here, so ValidateProperty has no bounds from this class
        /// to check for the discount.
        /// </summary>
        [DataMember()]
        public float Discount
        {
            get
            {
                return this._discount;
            }
            set
            {
                if ((this._discount != value))
                {
                    this.RaiseDataMemberChanging("Discount");
                    this.ValidateProperty("Discount", value);
                    this._discount = value;
                    this.RaiseDataMemberChanged("Discount");
                }
            }
        }
        
        /// <summary>
        /// Foreign-key side of the Order_Order_Detail association: this OrderID must equal the
        /// parent's OrderID.
        /// </summary>
        [Association("Order_Order_Detail", "OrderID", "OrderID", IsForeignKey=true)]
        [XmlIgnore()]
        public Order Order
        {
            get
            {
                if ((this._order == null))
                {
                    this._order = new EntityRef<Order>(this, "Order", this.FilterOrder);
                }
                return this._order.Entity;
            }
            set
            {
                // Reading through the getter creates _order if needed, so the writes to
                // _order.Entity below never meet a null field.
                Order previousValue = this.Order;
                if ((previousValue != value))
                {
                    this.ValidateProperty("Order", value);
                    if ((previousValue != null))
                    {
                        // Clearing the reference first matters: removing this detail from the old
                        // collection can run DetachOrder_Details, which assigns Order = null. That
                        // nested call then finds null already stored and returns without repeating
                        // the work.
                        this._order.Entity = null;
                        previousValue.Order_Details.Remove(this);
                    }
                    if ((value != null))
                    {
                        // The foreign key copies the new order's key, or falls back to 0 when
                        // cleared; e.g., moving a detail from order 5 to order 9 changes OrderID
                        // from 5 to 9, and its identity from (5, ProductID) to (9, ProductID).
                        this.OrderID = value.OrderID;
                    }
                    else
                    {
                        this.OrderID = default(int);
                    }
                    // Stored before the add, so if the collection runs AttachOrder_Details, its
                    // assignment of Order = this finds the same value and stops.
                    this._order.Entity = value;
                    if ((value != null))
                    {
                        value.Order_Details.Add(this);
                    }
                    this.RaisePropertyChanged("Order");
                }
            }
        }
        
        /// <summary>
        /// First half of the two-part key. Unlike Order.OrderID, it uses the full changing and
        /// changed notices. Writing it directly does not change the reference held in _order.
        /// </summary>
        [Key()]
        [RoundtripOriginal()]
        [DataMember()]
        public int OrderID
        {
            get
            {
                return this._orderID;
            }
            set
            {
                if ((this._orderID != value))
                {
                    this.RaiseDataMemberChanging("OrderID");
                    this.ValidateProperty("OrderID", value);
                    this._orderID = value;
                    this.RaiseDataMemberChanged("OrderID");
                }
            }
        }
        
        /// <summary>
        /// Foreign-key association from ProductID to the product's ProductID, handled the same way
        /// as Order.
        /// </summary>
        [Association("Product_Order_Detail", "ProductID", "ProductID", IsForeignKey=true)]
        [XmlIgnore()]
        public Product Product
        {
            get
            {
                if ((this._product == null))
                {
                    this._product = new EntityRef<Product>(this, "Product", this.FilterProduct);
                }
                return this._product.Entity;
            }
            set
            {
                // Reading through the getter creates _product, so the writes to _product.Entity
                // below are never made on a null field.
                Product previousValue = this.Product;
                if ((previousValue != value))
                {
                    this.ValidateProperty("Product", value);
                    if ((previousValue != null))
                    {
                        // The old link is cleared before removal from the old product's
                        // collection, so any nested assignment of null finds the value unchanged.
                        this._product.Entity = null;
                        previousValue.Order_Details.Remove(this);
                    }
                    if ((value != null))
                    {
                        // ProductID tracks the new product, or becomes 0 when the product is
                        // cleared, which also changes this detail's composite identity.
                        this.ProductID = value.ProductID;
                    }
                    else
                    {
                        this.ProductID = default(int);
                    }
                    // Stored before the add so that a callback reassigning this same product stops
                    // at the equality check.
                    this._product.Entity = value;
                    if ((value != null))
                    {
                        value.Order_Details.Add(this);
                    }
                    this.RaisePropertyChanged("Product");
                }
            }
        }
        
        /// <summary>
        /// Second half of the two-part key; writing it directly does not change the product
        /// reference.
        /// </summary>
        [Key()]
        [RoundtripOriginal()]
        [DataMember()]
        public int ProductID
        {
            get
            {
                return this._productID;
            }
            set
            {
                if ((this._productID != value))
                {
                    this.RaiseDataMemberChanging("ProductID");
                    this.ValidateProperty("ProductID", value);
                    this._productID = value;
                    this.RaiseDataMemberChanged("ProductID");
                }
            }
        }
        
        [DataMember()]
        public short Quantity
        {
            get
            {
                return this._quantity;
            }
            set
            {
                if ((this._quantity != value))
                {
                    this.RaiseDataMemberChanging("Quantity");
                    this.ValidateProperty("Quantity", value);
                    this._quantity = value;
                    this.RaiseDataMemberChanged("Quantity");
                }
            }
        }
        
        [DataMember()]
        public decimal UnitPrice
        {
            get
            {
                return this._unitPrice;
            }
            set
            {
                if ((this._unitPrice != value))
                {
                    this.RaiseDataMemberChanging("UnitPrice");
                    this.ValidateProperty("UnitPrice", value);
                    this._unitPrice = value;
                    this.RaiseDataMemberChanged("UnitPrice");
                }
            }
        }

		/// <summary>
		/// Used by the Order reference to pick the parent whose OrderID equals this detail's.
		/// </summary>
		private bool FilterOrder(Order entity)
		{
			return (entity.OrderID == this.OrderID);
		}

		private bool FilterProduct(Product entity)
		{
			// Used by the Product reference to pick the product whose ProductID equals this
			// detail's.
			return (entity.ProductID == this.ProductID);
		}

		public override object GetIdentity()
		{
			// Composite identity of order and product; e.g., OrderID 5 with ProductID 11 gives the
			// key (5, 11), and two details with the same pair share one identity.
			return EntityKey.Create(_orderID, _productID);
		}
    }

    /// <summary>
    /// The 'Order_Details_Extended' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Order_Details_Extended : Entity
    {
        /// <summary>
        /// Every field except _extendedPrice is part of the key, so a row is identified by all of
        /// those values together.
        /// </summary>
        private float _discount;
        private decimal? _extendedPrice;
        private int _orderID;
        private int _productID;
        private string _productName;
        private short _quantity;
        private decimal _unitPrice;
        
        
        public Order_Details_Extended()
        {
        }
        /// <summary>
        /// Each key here is Editable(false, AllowInitialValue=true) and only validates, stores and
        /// raises PropertyChanged, without the data-member notices.
        /// </summary>
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [DataMember()]
        public float Discount
        {
            get
            {
                return this._discount;
            }
            set
            {
                if ((this._discount != value))
                {
                    this.ValidateProperty("Discount", value);
                    this._discount = value;
                    this.RaisePropertyChanged("Discount");
                }
            }
        }
        
        /// <summary>
        /// The only non-key member, and the only setter in this class that raises the full changing
        /// and changed notices.
        /// </summary>
        [DataMember()]
        public decimal? ExtendedPrice
        {
            get
            {
                return this._extendedPrice;
            }
            set
            {
                if ((this._extendedPrice != value))
                {
                    this.RaiseDataMemberChanging("ExtendedPrice");
                    this.ValidateProperty("ExtendedPrice", value);
                    this._extendedPrice = value;
                    this.RaiseDataMemberChanged("ExtendedPrice");
                }
            }
        }
        
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [DataMember()]
        public int OrderID
        {
            get
            {
                return this._orderID;
            }
            set
            {
                if ((this._orderID != value))
                {
                    this.ValidateProperty("OrderID", value);
                    this._orderID = value;
                    this.RaisePropertyChanged("OrderID");
                }
            }
        }
        
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [DataMember()]
        public int ProductID
        {
            get
            {
                return this._productID;
            }
            set
            {
                if ((this._productID != value))
                {
                    this.ValidateProperty("ProductID", value);
                    this._productID = value;
                    this.RaisePropertyChanged("ProductID");
                }
            }
        }
        
        /// <summary>
        /// Required and StringLength(40) are checked by ValidateProperty before the field is
        /// stored; GetIdentity depends on this value being set.
        /// </summary>
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [Required()]
        [RoundtripOriginal()]
        [DataMember()]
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
                    this.ValidateProperty("ProductName", value);
                    this._productName = value;
                    this.RaisePropertyChanged("ProductName");
                }
            }
        }
        
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [DataMember()]
        public short Quantity
        {
            get
            {
                return this._quantity;
            }
            set
            {
                if ((this._quantity != value))
                {
                    this.ValidateProperty("Quantity", value);
                    this._quantity = value;
                    this.RaisePropertyChanged("Quantity");
                }
            }
        }
        
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [DataMember()]
        public decimal UnitPrice
        {
            get
            {
                return this._unitPrice;
            }
            set
            {
                if ((this._unitPrice != value))
                {
                    this.ValidateProperty("UnitPrice", value);
                    this._unitPrice = value;
                    this.RaisePropertyChanged("UnitPrice");
                }
            }
        }

		public override object GetIdentity()
		{
			// Until ProductName is set, the entity reports no identity at all; the other key
			// fields are value types that always hold some value.
			if (this.ProductName == null)
			{
				return null;
			}
			// Keys are combined in a fixed order: Discount, OrderID, ProductID, ProductName,
			// Quantity, UnitPrice. Two rows share an identity only if all six match, so the same
			// line with a different Quantity gets a different one.
			return EntityKey.Create(new object[] {
					this._discount,
					this._orderID,
					this._productID,
					this._productName,
					this._quantity,
					this._unitPrice});
		}
    }

    /// <summary>
    /// The 'Order_Subtotal' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed class Order_Subtotal : Entity
    {
        private int _orderID;
        private decimal? _subtotal;
        
        
        public Order_Subtotal()
        {
        }
        /// <summary>
        /// Non-editable key: given once, then only validated and announced through PropertyChanged.
        /// </summary>
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [RoundtripOriginal()]
        [DataMember()]
        public int OrderID
        {
            get
            {
                return this._orderID;
            }
            set
            {
                if ((this._orderID != value))
                {
                    this.ValidateProperty("OrderID", value);
                    this._orderID = value;
                    this.RaisePropertyChanged("OrderID");
                }
            }
        }
        
        /// <summary>
        /// Nullable, so a missing subtotal stays null rather than 0; assigning null over 0 still
        /// raises both notices.
        /// </summary>
        [DataMember()]
        public decimal? Subtotal
        {
            get
            {
                return this._subtotal;
            }
            set
            {
                if ((this._subtotal != value))
                {
                    this.RaiseDataMemberChanging("Subtotal");
                    this.ValidateProperty("Subtotal", value);
                    this._subtotal = value;
                    this.RaiseDataMemberChanged("Subtotal");
                }
            }
        }

		public override object GetIdentity()
		{
			// Identity is OrderID alone, so two subtotals with the same OrderID share one
			// identity.
			return _orderID;
		}
    }
}
