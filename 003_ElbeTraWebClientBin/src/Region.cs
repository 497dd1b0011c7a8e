/*
 * Region is an Entity Framework entity with an integer key, a required description and a set of
 * Territory entities reached through the FK_Territories_Region relationship. Each scalar setter
 * reports the change to the change tracker before and after it stores the value. The Territory
 * collection is not kept in a field; the relationship manager holds it. The data contract keeps
 * object references, so a Region and Territories that point back to it serialize without looping,
 * while XML and SOAP serialization leave the collection out.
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
    // The MetadataTypeAttribute identifies RegionMetadata as the class
    // that carries additional metadata for the Region class.
    [MetadataTypeAttribute(typeof(Region.RegionMetadata))]
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Region")]
    public class Region : EntityObject
    {
        #region Factory

        /// <summary>
        /// Create a new Region object.
        /// </summary>
        /// <param name="regionID">Initial value of the RegionID property.</param>
        /// <param name="regionDescription">Initial value of the RegionDescription property.</param>
        public static Region CreateRegion(int regionID, string regionDescription)
        {
            // Sets only the two non-nullable properties, and it sets them through their setters,
            // so CreateRegion(3, null) throws in the RegionDescription setter instead of returning
            // a half-filled entity.
            Region region = new Region();
            region.RegionID = regionID;
            region.RegionDescription = regionDescription;
            return region;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int RegionID
        {
            get
            {
                return _RegionID;
            }
            set
            {
                // RegionID is the entity key, so assigning the value it already holds skips both
                // change reports. For an entity the context already tracks, reporting a change to
                // a key property raises an error, so only a real change reaches that path.
                if (_RegionID != value)
                {
                    this.ReportPropertyChanging("RegionID");
                    _RegionID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("RegionID");
                }
            }
        }
        private int _RegionID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string RegionDescription
        {
            get
            {
                return _RegionDescription;
            }
            set
            {
                this.ReportPropertyChanging("RegionDescription");
                // Passing false marks the description as required, so a null value throws here
                // after the changing report has already gone out. No equality check comes first,
                // so assigning the same text still raises both reports.
                _RegionDescription = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("RegionDescription");
            }
        }
        private string _RegionDescription;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("NorthwindModel", "FK_Territories_Region", "Territory")]
        public EntityCollection<Territory> Territories
        {
            get
            {
                // The relationship manager owns this collection and looks it up on every call by
                // relationship name and the Territory end. The collection can be empty until
                // related rows are loaded or attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Territory>("NorthwindModel.FK_Territories_Region", "Territory");
            }
            set
            {
                // A null assignment is ignored, so this setter can attach a collection but can
                // never clear the relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Territory>("NorthwindModel.FK_Territories_Region", "Territory", value);
                }
            }
        }

        #endregion
    
        # region RegionMetadata

        // Metadata classes are not meant to be instantiated.
        internal sealed class RegionMetadata
        {
            /// <summary>
            /// The private constructor means this class is never instantiated. Its properties
            /// mirror Region's by name and hold no data.
            /// </summary>
            private RegionMetadata()
            {
            }

            /// <summary>
            /// Data-annotation attributes placed on these properties apply to the Region property
            /// with the same name, so validation and display rules go here rather than on Region.
            /// </summary>
            public string RegionDescription { get; set; }
            public int RegionID { get; set; }
            public EntityCollection<Territory> Territories { get; set; }
        }

        #endregion

    }
}
