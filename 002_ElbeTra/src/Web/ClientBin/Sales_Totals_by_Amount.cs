/*
 * Client entity for one sale. The company name and the order ID together form its key, and it also
 * carries an optional amount and shipped date. The two key members accept only an initial value
 * and raise just PropertyChanged. Amount and date go through the changing and changed pair that
 * marks them as edits. GetIdentity joins both key parts into one composite key.
 */
using System;
using System.ServiceModel.DomainServices.Client;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ElbeTra.Web.ClientBin
{
    #region Entities
    /// <summary>
    /// 'Sales_Totals_by_Amount' DomainService Entity.
    ///</summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed partial class Sales_Totals_by_Amount : Entity
    {
        #region Constructor
        public Sales_Totals_by_Amount()
        {
            
        }
        #endregion
        #region Entity Properties
        [DataMember()]
        [Editable(false, AllowInitialValue = true)]
        [Key()]
        [Required()]
        [RoundtripOriginal()]
        [StringLength(40)]
        public string CompanyName
        {
            get
            {
                return this._companyName;
            }
            set
            {
                // String inequality compares contents, so assigning an equal but separate string
                // instance raises no notification.
                if ((this._companyName != value))
                {
                    // Validation runs on the incoming value before the field is overwritten, so
                    // the Required and 40-character rules judge what is being set.
                    ValidateProperty("CompanyName", value);
                    this._companyName = value;
                    this.RaisePropertyChanged("CompanyName");
                }
            }
        }
        private string _companyName;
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
                    ValidateProperty("OrderID", value);
                    this._orderID = value;
                    this.RaisePropertyChanged("OrderID");
                }
            }
        }
        private int _orderID;
        [DataMember()]
        public System.Nullable<decimal> SaleAmount
        {
            get
            {
                return this._saleAmount;
            }
            set
            {
                // The lifted comparison treats null and null as equal, and null as different from
                // any amount, 0 included.
                if ((this._saleAmount != value))
                {
                    this.RaiseDataMemberChanging("SaleAmount");
                    ValidateProperty("SaleAmount", value);
                    this._saleAmount = value;
                    this.RaiseDataMemberChanged("SaleAmount");
                }
            }
        }
        private System.Nullable<decimal> _saleAmount;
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
            // Without a company name no key can be built, so the entity reports no identity. The
            // int part always holds a value, so a name with OrderID 0 still yields a key.
            if ((this._companyName == null))
            {
                return null;
            }
            // The key carries both the name and the order ID, so two rows with the same OrderID
            // but different company names keep separate identities.
            return EntityKey.Create(this._companyName, this._orderID);
        }
        #endregion
    }
    #endregion
}
