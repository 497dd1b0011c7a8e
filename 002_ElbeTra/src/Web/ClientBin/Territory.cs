/*
 * Territory client entity with a string key, a required description and a RegionID, plus a Region
 * reference built from that RegionID. The reference is held in an EntityRef whose filter matches
 * regions by RegionID. Its setter keeps three things in step: the territory's RegionID, the old
 * region's Territories collection and the new region's Territories collection. Steps in that
 * setter are ordered so callbacks from the collections find the work already done and return at
 * once.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.DomainServices.Client;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace ElbeTra.Web.ClientBin
{
    #region Entities
    /// <summary>
    /// 'Territory' DomainService Entity.
    ///Each TerritoryID must be unique.
    ///</summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/ElbeTra.Web.ClientBin")]
    public sealed partial class Territory : Entity
    {
        #region Constructor
        public Territory()
        {
            
        }
        #endregion
        #region Association Attributes
	#region Association for Region_Territory	///<summary>
		/// Defines Association between this Territory and Region instances.
		///</summary>
		[Association("Region_Territory", "RegionID", "RegionID", IsForeignKey=true)]
		[XmlIgnore()]
		public Region Region {
			get {
				// The EntityRef is created on the first read and kept, which also guarantees the
				// field exists before the setter uses it.
				if ((this._region == null)) {
					this._region = new EntityRef<Region>(this,  "Region", this.FilterRegion);
				}
				// The Entity value may be null when no region matches or none was assigned.
				return this._region.Entity;
			}
			set {
				// Reading through the getter, rather than the field, ensures the EntityRef has
				// been created before the steps below touch it.
				Region previousValue = this.Region;
				if ((previousValue != value)) {
					this.ValidateProperty("Region", value);
					if ((previousValue != null)) {
						// The reference is cleared before removing from the old collection. If
						// Remove calls back through DetachTerritories, the nested setter then
						// finds Region already null and does nothing.
						this._region.Entity = null;
						previousValue.Territories.Remove(this);
					}
					if ((value != null)) {
						// The foreign key is copied so FilterRegion and the region's
						// FilterTerritories both match this territory afterwards.
						this.RegionID = value.RegionID;
					}
					else {
						// Setting the reference to null resets RegionID to 0.
						this.RegionID = default(int);
					}
					// The reference is stored before the Add call. If Add calls AttachTerritories,
					// the nested setter then sees the same region and exits without repeating
					// work.
					this._region.Entity = value;
					if ((value != null)) {
						value.Territories.Add(this);
					}
					this.RaisePropertyChanged("Region");
				}
			}
		}
		private EntityRef<Region> _region;

		private bool FilterRegion(Region entity)
		{
			// The reference resolves to whichever region has the same RegionID. A territory with
			// RegionID 4 gets region 4.
			return (entity.RegionID == this.RegionID);
		}

		#endregion


        #endregion
        #region Entity Properties
        [DataMember()]
        [Editable(false, AllowInitialValue = true)]
        [Key()]
        [Required()]
        [RoundtripOriginal()]
        [StringLength(20)]
        public string TerritoryID
        {
            get
            {
                return this._territoryID;
            }
            set
            {
                if ((this._territoryID != value))
                {
                    ValidateProperty("TerritoryID", value);
                    this._territoryID = value;
                    this.RaisePropertyChanged("TerritoryID");
                }
            }
        }
        private string _territoryID;
        [DataMember()]
        [Required()]
        [StringLength(50)]
        public string TerritoryDescription
        {
            get
            {
                return this._territoryDescription;
            }
            set
            {
                if ((this._territoryDescription != value))
                {
                    this.RaiseDataMemberChanging("TerritoryDescription");
                    ValidateProperty("TerritoryDescription", value);
                    this._territoryDescription = value;
                    this.RaiseDataMemberChanged("TerritoryDescription");
                }
            }
        }
        private string _territoryDescription;
        [DataMember()]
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
                    // Unlike the key, RegionID raises the changing event, so a change to it is
                    // tracked as an edit.
                    this.RaiseDataMemberChanging("RegionID");
                    ValidateProperty("RegionID", value);
                    this._regionID = value;
                    this.RaiseDataMemberChanged("RegionID");
                }
            }
        }
        private int _regionID;
        #endregion
        #region Methods
        public override Object GetIdentity()
        {
            // The string key is the identity, so it is null until TerritoryID is set.
            return this._territoryID;
        }
        #endregion
    }
    #endregion
}
