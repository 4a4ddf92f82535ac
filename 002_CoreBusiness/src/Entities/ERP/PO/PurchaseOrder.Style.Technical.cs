/*
 * Defines entities that hang off a style's technical record. ForStyle lists technical rows for one
 * style through a DataSource that left-joins two users, the style's rating, the style fabric, and
 * the rating's fabric type and supplier; it then derives IsActive from the two rating ids. Marker
 * and Panel are child tables keyed to StyleTechnicalId. Each exposes its own id as Key and
 * StyleTechnicalId as KeyForeign, reports IsEmpty for blank rows, and loads the rows of one
 * technical record through GetDetails and the ForCompany variant of DataSourceAuto. Panel's
 * DataSource also joins ArtworkPosition for cut-panel codes and names.
 */
namespace Core.Business.Entities.ERP.PO
{
    using Core.Business.Entities.ERP.Configs;
    //using Core.Business.Entities.ERP.Configs.Colors;
    using static Core.Business.Entities.ERP.Configs.Fabric;
    using Core.Business.Entities.ERP.Treatments.Artworks;
    using Core.Business.Services;
    using Core.DataBase.ADOProvider;
    using Core.DataBase.ADOProvider.Attributes;
    using Core.DataBase.ADOProvider.SqlExpression;
    //using Core.DataBase.Source;
    using Core.Extensions;
    using static Core.Business.MainDb;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Reflection;

    partial class PurchaseOrder
    {
        partial class Style
        {
            public partial class Technical : EntityAuthor<Technical>, IModel<int>, IEntityForLogShowName, IVersion, IOriginalId, IStyleId, IPurchaseOrderId
            {
                public partial class ForStyle : Entity<ForStyle>, IModel<int>
                {
                    /// <summary>
                    /// Remark is a stored column, while Deactived below uses FieldDenyUpdate.
                    /// </summary>
                    [Field]
                    public string Remark { get; set; }

                    [FieldDenyUpdate]
                    public bool Deactived { get; set; }

                    /// <summary>
                    /// Filled by the rs join on RatingForStyle; StyleTechnicalRatingIdOfStyleFabric
                    /// comes from the sf join on Style.Fabric, and IsActive compares the two.
                    /// </summary>
                    public int StyleTechnicalRatingId { get; set; }

                    /// <summary>
                    /// FabricTypeName and FabricNameOfSupplier are filled by the FabricType and
                    /// FabricSupplier joins through RatingForStyle.
                    /// </summary>
                    public string FabricTypeName { get; set; }
                    public string FabricNameOfSupplier { get; set; }
                    /// <summary>
                    /// Read from the style fabric join.
                    /// </summary>
                    public bool HasSubstitute { get; set; }

                    public int StyleFabricId { get; set; }
                    public int StyleTechnicalRatingIdOfStyleFabric { get; set; }

                    /// <summary>
                    /// True only when the style fabric points to a rating and that rating is this
                    /// row's. Example: row rating 7 with fabric rating 7 gives true. A fabric
                    /// rating of 0 gives false even when the row's rating is also 0, which the &gt;
                    /// 0 check prevents from matching.
                    /// </summary>
                    public bool IsActive { get { return StyleTechnicalRatingIdOfStyleFabric > 0 && (StyleTechnicalRatingIdOfStyleFabric == StyleTechnicalRatingId); } }

                    /// <summary>
                    /// Key maps to StyleTechnicalId and is kept out of JSON.
                    /// </summary>
                    [JsonIgnore]
                    public int Key { get => StyleTechnicalId; set => StyleTechnicalId = value; }

                    /// <summary>
                    /// Loads technical rows for one style by StyleId equality.
                    /// </summary>
                    public class DataSource : DataSourceAuto<ForStyle>
                    {
                        [Where.Equal]
                        public int StyleId { get; set; }

                        protected override void OnBuilding()
                        {
                            // Users is joined twice, so each join gets its own alias, ut here and
                            // um below, to keep the two user names apart. Being left joins, they
                            // keep rows that have no sender.
                            JoinLeft<User>("ut", ut => ut.SentToTechnicalByUserId).Get(ut => ut.UserName, e => e.SentToTechnicalByUserName);

                            JoinLeft<User>("um", um => um.SentToMerByUserId).Get(um => um.UserName, e => e.SentToMerByUserName);

                            // Joins RatingForStyle where its StyleTechnicalId matches the row's,
                            // bringing in the rating id that IsActive compares.
                            JoinLeft<RatingForStyle>("rs", e => e.StyleTechnicalId).KeyE(rs => rs.StyleTechnicalId)
                                .Get(rs => rs.StyleTechnicalRatingId, e => e.StyleTechnicalRatingId);

                            // Joins the style fabric as sf. From it come HasSubstitute and the
                            // fabric's rating id used by IsActive.
                            JoinLeft<Style.Fabric>("sf").Get(sf => sf.HasSubstitute, e => e.HasSubstitute).Get(sf => sf.StyleTechnicalRatingId, e => e.StyleTechnicalRatingIdOfStyleFabric);

                            // This join and the next one start from RatingForStyle rather than the
                            // main row, using its FabricTypeId and FabricSupplierId, so they read
                            // through the rs join.
                            JoinLeft<FabricType, RatingForStyle>(rs => rs.FabricTypeId).Get(rs => rs.Name, e => e.FabricTypeName);

                            JoinLeft<FabricSupplier, RatingForStyle>(rs => rs.FabricSupplierId).Get(rs => rs.Name, e => e.FabricNameOfSupplier);
                        }
                    }
                }
            }

            public partial class Technical
            {
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.Markers]", Name = "Marker")]
                public partial class Marker : Entity<Marker>, IModel<int>, IEntityForLogShowNameByRef, IEmpty, IVersion, ICompanyNeedDefault, ICompanyValidate, IModelForeign<int, Style.Technical.Marker>
                {
                    /// <summary>
                    /// Identity key of the marker, also marked as the data value field for the HTML
                    /// builders.
                    /// </summary>
                    [FieldIdentityAttribute]
                    [Web.WebBase.HtmlBuilders.DataValueField0Attribute()]
                    public int TechnicalMarkerId { get; set; }

                    [Field(TypeRef = typeof(Style.Technical))]
                    public int StyleTechnicalId { get; set; }

                    /// <summary>
                    /// File path, file name and description are stored with length caps of 200, 200
                    /// and 250.
                    /// </summary>
                    [Field]
                    [Core.Attributes.Validators.ValidatorLength(Max = 200)]
                    public string FilePath { get; set; }

                    [Field]
                    [Core.Attributes.Validators.ValidatorLength(Max = 200)]
                    public string FileName { get; set; }

                    [Field]
                    [Core.Attributes.Validators.ValidatorLength(Max = 250)]
                    public string Description { get; set; }

                    /// <summary>
                    /// Nullable display order, labelled Display.
                    /// </summary>
                    [Field(Name = "Display")]
                    public int? DisplayOrder { get; set; }

                    /// <summary>
                    /// Version uses FieldDenyUpdate here, unlike POM, whose Version is a plain
                    /// Field.
                    /// </summary>
                    [FieldDenyUpdate]
                    public int Version { get; set; }

                    [Field]
                    public int CompanyId { get; set; }

                    /// <summary>
                    /// STT
                    /// </summary>
                    [Core.Attributes.PropertyInfo(Name = "Stt")]
                    public int Row { get; set; }

                    /// <summary>
                    /// Key, NameKey and TypeNameKey are all ignored by JSON; NameKey repeats the
                    /// marker id and TypeNameKey returns the Marker type for
                    /// IEntityForLogShowNameByRef.
                    /// </summary>
                    [JsonIgnore]
                    public int Key { get => TechnicalMarkerId; set => TechnicalMarkerId = value; }

                    [JsonIgnore]
                    public int NameKey => TechnicalMarkerId;

                    [JsonIgnore]
                    public Type TypeNameKey => typeof(Style.Technical.Marker);

                    #region IModelForeign<Style>

                    /// <summary>
                    /// KeyForeign maps to StyleTechnicalId, which ties each marker to one technical
                    /// record.
                    /// </summary>
                    public int KeyForeign { get { return StyleTechnicalId; } set { StyleTechnicalId = value; } }

                    #endregion
                    #region IModel<ModelPOM.Style>            
                    /// <summary>
                    /// Stt and Editted carry no attributes.
                    /// </summary>
                    public int Stt { get; set; }
                    public bool Editted { get; set; }


                    /// <summary>
                    /// Whether a marker counts as empty depends only on FilePath, checked through
                    /// the IsNull extension.
                    /// </summary>
                    public bool IsEmpty { get { return FilePath.IsNull(); } }
                    #endregion

                    /// <summary>
                    /// key is a StyleTechnicalId; the method returns the markers of that technical
                    /// record.
                    /// </summary>
                    public List<Marker> GetDetails(int key)
                    {
                        return new DataSource { StyleTechnicalId = key }.PrepairAndGet();
                    }

                    /// <summary>
                    /// Builds on the ForCompany variant of DataSourceAuto and adds a
                    /// StyleTechnicalId equality condition.
                    /// </summary>
                    public class DataSource : DataSourceAuto<Marker>.ForCompany
                    {
                        [Where.Equal]
                        public int StyleTechnicalId { get; set; }
                    }
                }
            }

            public partial class Technical
            {
                [TableInfo(TableName = "[ERP.PurchaseOrders.Styles.Technicals.Panels]", Name = "Panel")]
                public partial class Panel : Entity<Panel>, IModel<int>, IEntityForLogShowNameByRef, IEmpty, IVersion, ICompanyNeedDefault, ICompanyValidate, IModelForeign<int, Style.Technical.Panel>
                {
                    /// <summary>
                    /// Identity key of the panel, also marked as the data value field for the HTML
                    /// builders.
                    /// </summary>
                    [FieldIdentityAttribute]
                    [Web.WebBase.HtmlBuilders.DataValueField0Attribute()]
                    public int TechnicalPanelId { get; set; }

                    [Field(TypeRef = typeof(Style.Technical))]
                    public int StyleTechnicalId { get; set; }

                    /// <summary>
                    /// Nullable decimal quantity, labelled Panel Quantity.
                    /// </summary>
                    [Field(Name = "Panel Quantity")]
                    public decimal? PanelQty { get; set; }

                    /// <summary>
                    /// Stored column named PanelRemark but labelled Remark.
                    /// </summary>
                    [Field(Name = "Remark")]
                    public string PanelRemark { get; set; }

                    /// <summary>
                    /// Phiên bản dữ liệu
                    /// </summary>
                    [FieldDenyUpdate]
                    public int Version { get; set; }

                    /// <summary>
                    /// Stored link to an ArtworkPosition, used by both the DataSource join and
                    /// IsEmpty.
                    /// </summary>
                    [Field]
                    public int ArtworkPositionId { get; set; }

                    [Field]
                    public int CompanyId { get; set; }

                    /// <summary>
                    /// STT
                    /// </summary>
                    [Core.Attributes.PropertyInfo(Name = "Stt")]
                    public int Row { get; set; }

                    [JsonIgnore]
                    public int Key { get => TechnicalPanelId; set => TechnicalPanelId = value; }

                    [JsonIgnore]
                    public int NameKey => TechnicalPanelId;

                    [JsonIgnore]
                    public Type TypeNameKey => typeof(Style.Technical.Panel);

                    /// <summary>
                    /// Labelled text values without Field attributes; CutPanelCode, Name and
                    /// NameEng are filled by the ArtworkPosition join in DataSource.
                    /// </summary>
                    [Core.Attributes.PropertyInfo(Name = "Feature")]
                    public string PomFeatureName { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Cut Panel Code")]
                    public string CutPanelCode { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Cut Panel Name (VN)")]
                    public string Name { get; set; }

                    [Core.Attributes.PropertyInfo(Name = "Cut Panel Name (Eng)")]
                    public string NameEng { get; set; }

                    #region IModelForeign<Style>

                    /// <summary>
                    /// KeyForeign maps to StyleTechnicalId, which ties each panel to one technical
                    /// record.
                    /// </summary>
                    public int KeyForeign { get { return StyleTechnicalId; } set { StyleTechnicalId = value; } }

                    #endregion
                    #region IModel<ModelPOM.Style>            
                    public int Stt { get; set; }
                    public bool Editted { get; set; }

                    /// <summary>
                    /// A panel whose ArtworkPositionId is 0 counts as empty, so a row without a
                    /// position is treated as blank.
                    /// </summary>
                    public bool IsEmpty { get { return ArtworkPositionId == 0; } }
                    #endregion

                    /// <summary>
                    /// key is a StyleTechnicalId; the method returns the panels of that technical
                    /// record.
                    /// </summary>
                    public List<Panel> GetDetails(int key)
                    {
                        return new DataSource { StyleTechnicalId = key }.PrepairAndGet();
                    }

                    public class DataSource : DataSourceAuto<Panel>.ForCompany
                    {
                        [Where.Equal]
                        public int StyleTechnicalId { get; set; }

                        protected override void OnBuilding()
                        {
                            // Joins ArtworkPosition as ap. Name and NameEng arrive under their own
                            // names, while the position's Code goes into CutPanelCode. This uses
                            // Join, not the JoinLeft that ForStyle uses.
                            Join<ArtworkPosition>("ap").Gets(f => f.PomFeatureId, f => f.Name, f => f.NameEng)
                                .Get(f => f.Code, e => e.CutPanelCode);
                        }
                    }
                }
            }
        }
    }
}
