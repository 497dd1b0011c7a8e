/*
 * Shipper is an Entity Framework entity with an integer key, a required company name, an optional
 * phone and a collection of Order entities reached through FK_Orders_Shippers. Each scalar setter
 * reports its change to the change tracker. Only the key setter skips the reports when the value
 * is unchanged. The Orders collection lives in the relationship manager, and XML and SOAP
 * serialization skip it, while the reference-preserving data contract includes it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;
using System.Xml.Serialization;

namespace ElbeTra.Web.ClientBin
{
    // The MetadataTypeAttribute identifies ShipperMetadata as the class
    // that carries additional metadata for the Shipper class.
    [MetadataTypeAttribute(typeof(Shipper.ShipperMetadata))]
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Shipper")]
    public class Shipper : EntityObject
    {
        #region Factory

        /// <summary>
        /// Create a new Shipper object.
        /// </summary>
        /// <param name="shipperID">Initial value of the ShipperID property.</param>
        /// <param name="companyName">Initial value of the CompanyName property.</param>
        public static Shipper CreateShipper(int shipperID, string companyName)
        {
            // Sets ShipperID and then CompanyName through their setters. If companyName is null,
            // the second assignment throws and no shipper is returned. Phone stays null.
            Shipper shipper = new Shipper();
            shipper.ShipperID = shipperID;
            shipper.CompanyName = companyName;
            return shipper;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int ShipperID
        {
            get
            {
                return _ShipperID;
            }
            set
            {
                // ShipperID is the key, so the guard keeps a same-value assignment from ever
                // reporting a key change.
                if (_ShipperID != value)
                {
                    this.ReportPropertyChanging("ShipperID");
                    _ShipperID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ShipperID");
                }
            }
        }
        private int _ShipperID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string CompanyName
        {
            get
            {
                return _CompanyName;
            }
            set
            {
                // CompanyName is not a key, so there is no guard and every assignment raises both
                // reports.
                this.ReportPropertyChanging("CompanyName");
                // False rejects null, so a null name throws after the changing report.
                _CompanyName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CompanyName");
            }
        }
        private string _CompanyName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Phone
        {
            get
            {
                return _Phone;
            }
            set
            {
                this.ReportPropertyChanging("Phone");
                // True lets Phone hold null, which matches IsNullable=true on its attribute.
                _Phone = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Phone");
            }
        }
        private string _Phone;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("NorthwindModel", "FK_Orders_Shippers", "Order")]
        public EntityCollection<Order> Orders
        {
            get
            {
                // The collection is looked up on each call by relationship name and the Order end.
                // It may stay empty until related orders are loaded or attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Order>("NorthwindModel.FK_Orders_Shippers", "Order");
            }
            set
            {
                // Null is ignored, so this setter can attach a collection but cannot detach all
                // orders.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Order>("NorthwindModel.FK_Orders_Shippers", "Order", value);
                }
            }
        }

        #endregion
    
        # region ShipperMetadata

        // Metadata classes are not meant to be instantiated.
        internal sealed class ShipperMetadata
        {
            /// <summary>
            /// The private constructor means this class is only a target for metadata lookup.
            /// </summary>
            private ShipperMetadata()
            {
            }

            /// <summary>
            /// Attributes placed on these properties apply to the Shipper members with the same
            /// names, including Orders.
            /// </summary>
            public string CompanyName { get; set; }
            public EntityCollection<Order> Orders { get; set; }
            public string Phone { get; set; }
            public int ShipperID { get; set; }
        }

        #endregion

    }
}
