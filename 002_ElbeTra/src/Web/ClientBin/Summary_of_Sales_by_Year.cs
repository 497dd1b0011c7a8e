/*
 * Client entity for one order's subtotal and shipped date, keyed by the order ID alone. The key
 * takes only an initial value and raises just PropertyChanged. The two nullable members raise the
 * changing and changed pair around validation. Every setter compares first and does nothing when
 * the value is the same.
 */
using System;
using System.ServiceModel.DomainServices.Client;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ElbeTra.Web.ClientBin
{
    #region Entities
    /// <summary>
    /// 'Summary_of_Sales_by_Year' DomainService Entity.
    ///</summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed partial class Summary_of_Sales_by_Year : Entity
    {
        #region Constructor
        public Summary_of_Sales_by_Year()
        {
            
        }
        #endregion
        #region Entity Properties
        [DataMember()]
        [Editable(false, AllowInitialValue = true)]
        [Key()]
        [RoundtripOriginal()]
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
                    // The new key is validated before it replaces the stored one, and no changing
                    // event is raised for it.
                    ValidateProperty("OrderID", value);
                    this._orderID = value;
                    this.RaisePropertyChanged("OrderID");
                }
            }
        }
        private int _orderID;
        [DataMember()]
        public System.Nullable<decimal> Subtotal
        {
            get
            {
                return this._subtotal;
            }
            set
            {
                // Null equals null here and differs from every amount, so replacing 0 with null
                // counts as a change.
                if ((this._subtotal != value))
                {
                    this.RaiseDataMemberChanging("Subtotal");
                    ValidateProperty("Subtotal", value);
                    this._subtotal = value;
                    this.RaiseDataMemberChanged("Subtotal");
                }
            }
        }
        private System.Nullable<decimal> _subtotal;
        [DataMember()]
        public System.Nullable<DateTime> ShippedDate
        {
            get
            {
                return this._shippedDate;
            }
            set
            {
                if ((this._shippedDate != value))
                {
                    // The changing event fires before validation, and the changed event fires only
                    // after the field holds the new date.
                    this.RaiseDataMemberChanging("ShippedDate");
                    ValidateProperty("ShippedDate", value);
                    this._shippedDate = value;
                    this.RaiseDataMemberChanged("ShippedDate");
                }
            }
        }
        private System.Nullable<DateTime> _shippedDate;
        #endregion
        #region Methods
        public override Object GetIdentity()
        {
            // GetIdentity returns the OrderID itself, so 0 is a valid identity for an entity whose
            // key was never set.
            return this._orderID;
        }
        #endregion
    }
    #endregion
}
