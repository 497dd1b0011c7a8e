/*
 * Region client entity holding a key and a description, plus a Territories collection of the
 * Territory entities whose RegionID matches its own. The collection is built on first use. Its
 * filter picks members by RegionID, and its attach and detach callbacks set or clear each
 * territory's Region reference, which keeps both ends of the link in step. Each setter compares
 * before writing, validates the incoming value and then raises change notifications.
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
    /// 'Region' DomainService Entity.
    ///Each RegionID must be unique.
    ///</summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed partial class Region : Entity
    {
        #region Constructor
        public Region()
        {
            
        }
        #endregion
        #region Association Attributes
	#region Association for Region_Territory	///<summary>
		/// Defines Association between this Region and Territory instances.
		///</summary>
		[Association("Region_Territory", "RegionID", "RegionID")]
		[XmlIgnore()]
		public EntityCollection<Territory> Territories {
			// The collection is created on the first read and cached in the field, so every later
			// read returns the same instance.
			get {
				if ((this._territories == null)) {
					this._territories = new EntityCollection<Territory>(this, "Territories", this.FilterTerritories, this.AttachTerritories, this.DetachTerritories);
				}
				return this._territories;
			}
		}
		private EntityCollection<Territory> _territories;

		private void AttachTerritories(Territory entity) 
		{
			// Assigning through Territory.Region copies this RegionID onto the territory, which is
			// what lets FilterTerritories match it afterwards.
			entity.Region = this;
		}

		private void DetachTerritories(Territory entity) 
		{
			entity.Region = null;
		}

		private bool FilterTerritories(Territory entity)
		{
			// Membership follows the keys alone: a territory with RegionID 3 belongs to the region
			// whose RegionID is 3, even if its Region reference was never set.
			return (entity.RegionID == this.RegionID);
		}

		#endregion


        #endregion
        #region Entity Properties
        [DataMember()]
        [StringLength(50)]
        [Required()]
        public string RegionDescription
        {
            get
            {
                return this._regionDescription;
            }
            set
            {
                if ((this._regionDescription != value))
                {
                    // The changing and changed pair lets the Entity base record this as an edit.
                    // RegionID below is the key and raises only PropertyChanged.
                    this.RaiseDataMemberChanging("RegionDescription");
                    ValidateProperty("RegionDescription", value);
                    this._regionDescription = value;
                    this.RaiseDataMemberChanged("RegionDescription");
                }
            }
        }
        private string _regionDescription;
        [DataMember()]
        [Key()]
        [Editable(false, AllowInitialValue = true)]
        [RoundtripOriginal()]
        public int RegionID
        {
            get
            {
                return this._regionID;
            }
            set
            {
                if ((this._regionID != value))
                {
                    ValidateProperty("RegionID", value);
                    this._regionID = value;
                    this.RaisePropertyChanged("RegionID");
                }
            }
        }
        private int _regionID;
        #endregion
        #region Methods
        public override Object GetIdentity()
        {
            // The plain int key is the identity, so two new regions both still at 0 report the
            // same identity.
            return this._regionID;
        }
        #endregion
    }
    #endregion
}
