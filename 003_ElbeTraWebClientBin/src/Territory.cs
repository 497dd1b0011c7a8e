/*
 * Territory is an Entity Framework entity with a string key, a required description and an integer
 * RegionID. It links to a single Region through FK_Territories_Region and to many Employee
 * entities through EmployeeTerritories. Region is reached in two forms: the Region property reads
 * and writes the related entity itself, and RegionReference exposes the reference object that
 * holds it. Each scalar setter reports its change to the change tracker, and only the TerritoryID
 * setter skips the reports when the value is unchanged. XML and SOAP serialization skip the
 * navigation properties, while the reference-preserving data contract includes them.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;
using System.Xml.Serialization;

namespace ElbeTra.Web.ClientBin
{
    // The MetadataTypeAttribute identifies TerritoryMetadata as the class
    // that carries additional metadata for the Territory class.
    [MetadataTypeAttribute(typeof(Territory.TerritoryMetadata))]
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="NorthwindModel", Name="Territory")]
    public class Territory : EntityObject
    {
        #region Factory

        /// <summary>
        /// Create a new Territory object.
        /// </summary>
        /// <param name="territoryID">Initial value of the TerritoryID property.</param>
        /// <param name="territoryDescription">Initial value of the TerritoryDescription property.</param>
        /// <param name="regionID">Initial value of the RegionID property.</param>
        public static Territory CreateTerritory(string territoryID, string territoryDescription, int regionID)
        {
            // Assigns all three required properties through their setters. A null territoryID or
            // territoryDescription throws before the entity is returned, and the Region reference
            // itself stays unset.
            Territory territory = new Territory();
            territory.TerritoryID = territoryID;
            territory.TerritoryDescription = territoryDescription;
            territory.RegionID = regionID;
            return territory;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public string TerritoryID
        {
            get
            {
                return _TerritoryID;
            }
            set
            {
                // Ordinal string comparison means "01581" and "1581" are different keys. The guard
                // skips reporting when the text is identical.
                if (_TerritoryID != value)
                {
                    this.ReportPropertyChanging("TerritoryID");
                    // The key is a string, so false here forbids a null key and throws after the
                    // changing report.
                    _TerritoryID = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("TerritoryID");
                }
            }
        }
        private string _TerritoryID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string TerritoryDescription
        {
            get
            {
                return _TerritoryDescription;
            }
            set
            {
                this.ReportPropertyChanging("TerritoryDescription");
                // False rejects a null description.
                _TerritoryDescription = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("TerritoryDescription");
            }
        }
        private string _TerritoryDescription;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int RegionID
        {
            get
            {
                return _RegionID;
            }
            set
            {
                // RegionID is not a key, so it has no guard, and assigning the same number still
                // raises both reports.
                this.ReportPropertyChanging("RegionID");
                _RegionID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("RegionID");
            }
        }
        private int _RegionID;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("NorthwindModel", "FK_Territories_Region", "Region")]
        public Region Region
        {
            get
            {
                // Reads the related Region through the reference's Value. The result is null when
                // no Region is attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Region>("NorthwindModel.FK_Territories_Region", "Region").Value;
            }
            // Assigning Value links this territory to the given Region, and assigning null removes
            // the link. Unlike the collection setters, this setter does not ignore null.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Region>("NorthwindModel.FK_Territories_Region", "Region").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Region> RegionReference
        {
            get
            {
                // Returns the reference object itself, which holds the related Region and is owned
                // by the relationship manager. Browsable(false) keeps it out of designer property
                // lists.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Region>("NorthwindModel.FK_Territories_Region", "Region");
            }
            set
            {
                // A null assignment is ignored, so the reference can only be replaced with an
                // existing one and never removed.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Region>("NorthwindModel.FK_Territories_Region", "Region", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("NorthwindModel", "EmployeeTerritories", "Employee")]
        public EntityCollection<Employee> Employees
        {
            get
            {
                // Employees is a many-to-many link through EmployeeTerritories. It is looked up by
                // relationship name and the Employee end on each call.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Employee>("NorthwindModel.EmployeeTerritories", "Employee");
            }
            set
            {
                // Null is ignored here, as in the other collection setters, so this setter cannot
                // clear the employee links.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Employee>("NorthwindModel.EmployeeTerritories", "Employee", value);
                }
            }
        }

        #endregion
    
        # region TerritoryMetadata

        // Metadata classes are not meant to be instantiated.
        internal sealed class TerritoryMetadata
        {
            /// <summary>
            /// The private constructor means this metadata class is never instantiated.
            /// </summary>
            private TerritoryMetadata()
            {
            }
            public EntityCollection<Employee> Employees { get; set; }
            /// <summary>
            /// Attributes placed on this property apply to the Region navigation property, not to
            /// RegionID.
            /// </summary>
            public Region Region { get; set; }
            public int RegionID { get; set; }
            public string TerritoryDescription { get; set; }
            public string TerritoryID { get; set; }
        }

        #endregion

    }

}
