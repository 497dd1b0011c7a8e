/*
 * Shipper client entity with an int key, a required company name and an optional phone number. It
 * also exposes Orders, a collection of the Order entities it ships, built on first use. Membership
 * is decided by comparing each order's ShipVia with this ShipperID. The attach and detach
 * callbacks set or clear the order's Shipper reference. Non-key setters raise the changing and
 * changed pair, while the key raises only PropertyChanged.
 */
using System;
using System.ServiceModel.DomainServices.Client;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace ElbeTra.Web.ClientBin
{
    #region Entities
    /// <summary>
    /// 'Shipper' DomainService Entity.
    ///</summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed partial class Shipper : Entity
    {
        #region Constructor
        public Shipper()
        {
            
        }
        #endregion
        #region Association Attributes
	#region Association for Shipper_Order	///<summary>
		/// Defines Association between this Shipper and Order instances.
		///</summary>
		[Association("Shipper_Order", "ShipperID", "ShipVia")]
		[XmlIgnore()]
		public EntityCollection<Order> Orders {
			// The collection is built on the first read and reused. The three delegates passed in
			// decide which orders belong and how each one is updated when added or removed.
			get {
				if ((this._orders == null)) {
					this._orders = new EntityCollection<Order>(this, "Orders", this.FilterOrders, this.AttachOrders, this.DetachOrders);
				}
				return this._orders;
			}
		}
		private EntityCollection<Order> _orders;

		private void AttachOrders(Order entity) 
		{
			// When an order is added to Orders, its Shipper reference is pointed back at this
			// shipper.
			entity.Shipper = this;
		}

		private void DetachOrders(Order entity) 
		{
			// Removing an order from Orders clears its Shipper reference, so the order no longer
			// points at this shipper.
			entity.Shipper = null;
		}

		private bool FilterOrders(Order entity)
		{
			// The link runs from ShipperID to ShipVia. An order with ShipVia 2 is listed under the
			// shipper whose ShipperID is 2.
			return (entity.ShipVia == this.ShipperID);
		}

		#endregion


        #endregion
        #region Entity Properties
        [DataMember()]
        [Editable(false, AllowInitialValue = true)]
        [Key()]
        [RoundtripOriginal()]
        public int ShipperID
        {
            get
            {
                return this._shipperID;
            }
            set
            {
                if ((this._shipperID != value))
                {
                    // The key may only receive an initial value, so it skips the changing event
                    // and is validated before the field is written.
                    ValidateProperty("ShipperID", value);
                    this._shipperID = value;
                    this.RaisePropertyChanged("ShipperID");
                }
            }
        }
        private int _shipperID;
        [DataMember()]
        [Required()]
        [StringLength(40)]
        public string CompanyName
        {
            get
            {
                return this._companyName;
            }
            set
            {
                if ((this._companyName != value))
                {
                    // Validation runs on the new value first, enforcing Required and the
                    // 40-character limit before the stored name changes.
                    this.RaiseDataMemberChanging("CompanyName");
                    ValidateProperty("CompanyName", value);
                    this._companyName = value;
                    this.RaiseDataMemberChanged("CompanyName");
                }
            }
        }
        private string _companyName;
        [DataMember()]
        [StringLength(24)]
        public string Phone
        {
            get
            {
                return this._phone;
            }
            set
            {
                if ((this._phone != value))
                {
                    this.RaiseDataMemberChanging("Phone");
                    // Phone has no Required attribute, so null passes and only its length, at most
                    // 24 characters, is checked.
                    ValidateProperty("Phone", value);
                    this._phone = value;
                    this.RaiseDataMemberChanged("Phone");
                }
            }
        }
        private string _phone;
        #endregion
        #region Methods
        public override Object GetIdentity()
        {
            // The int key alone is the identity. A new shipper still at 0 shares that identity
            // with any other shipper at 0.
            return this._shipperID;
        }
        #endregion
    }
    #endregion
}
