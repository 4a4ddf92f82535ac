/*
 * Defines attribute-mapped entities for ERP configuration tables: fabric hand feels, fabric
 * ratings and their detail rows, group fabric types, kinds of fabric, materials, print types and
 * seasons. Properties marked Field or FieldIdentity map to columns and carry validators, while
 * PropertyInfo properties hold display values filled by joins or computed from other members. A
 * FabricRating owns many FabricRatingDetail rows linked through FabricRatingId, and each detail
 * points at a GroupFabricType. The nested DataSourceAuto subclasses build queries: callers set
 * their EqualAttribute properties, and OnBuilding adds the joins that copy names from related
 * tables into the PropertyInfo members.
 */
using Core.Attributes;
using Core.Attributes.Validators;
using static Core.Business.Entities.ERP.ShippingSample.QALabs.ShippingSample.QALabs;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Core.Utility;
using Core.Web.WebBase.HtmlBuilders;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Core.Business.Entities.ERP.Configs
{

    [TableInfo("[ERP.Configs.Fabrics.HandFeels]", Name = "FabricHandFeel", NeedValidateDelete = true)]
    public class FabricHandFeel : MainDb.EntityAuthor<FabricHandFeel>, IModel<int>, ICompanyValidate, IEntityForLogShowName
    {

        [FieldIdentity]
        [DataValueField0]
        public int HandFeelId { get; set; }

        [FieldSearch("Code")]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch("Name")]
        [ValidatorRequire]
        [DataTextField("Hand Feel")]
        public string Name { get; set; }

        [Field("Activated")]
        public bool IsActivate { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// Key exposes the identity column through IModel&lt;int&gt;; JsonIgnore keeps it out of
        /// serialized output so the id is not written twice.
        /// </summary>
        [JsonIgnore]
        public int Key { get => HandFeelId; set => HandFeelId = value; }
    }



    [TableInfo("[ERP.Configs.FabricRating]", Name = "FabricRating")]
    public class FabricRating : MainDb.EntityAuthor<FabricRating>, IModel<int>, ICompanyValidate, IEntityForLogShowName
    {
        [FieldIdentity]
        [DataValueField0]
        public int FabricRatingId { get; set; }

        /// <summary>
        /// The zero check rejects a record whose product type was never chosen, because an unset
        /// int defaults to 0.
        /// </summary>
        [Field("Product Type")]
        [ValidatorDenyValue0]
        public int StyleCategoryId { get; set; }

        [FieldSearch("Code")]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [Field("Name")]
        [DataTextField("GroupFabricType")]
        [ValidatorLength(Max = 50)]
        public string Name { get; set; }

        /// <summary>
        /// Nullable with both validators, so null fails the required check and any set value must
        /// pass the Greater range against 0, which rejects 0 itself.
        /// </summary>
        [Field("Standard Cutting Width (cm)")]
        [ValidatorRequire]
        [ValidatorRange(Core.Attributes.Validators.RangeType.Greater, Min = 0d)]
        public decimal? StandardCuttingWidth { get; set; }

        [Field("Standard Qty")]
        [ValidatorRequire]
        [ValidatorRange(Core.Attributes.Validators.RangeType.Greater, Min = 0d)]
        public int? StandardQty { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// The PropertyInfo members below are not mapped as columns of this table; the
        /// rating-detail values among them mirror FabricRatingDetail columns, the same ones
        /// ForPoFabricItem.Query copies in through its join.
        /// </summary>
        [PropertyInfo("Product Type")]
        public string StyleCategoryName { get; set; }

        [PropertyInfo("Group Fabric Type")]
        public int GroupFabricTypeId { get; set; }

        [PropertyInfo("Group Fabric Type")]
        public string GroupFabricTypeName { get; set; }

        /// <summary>
        /// Named FabricRatingValue because C# does not allow a member to share its enclosing class
        /// name; the join maps FabricRatingDetail.FabricRating into it.
        /// </summary>
        [PropertyInfo("Fabric Rating")]
        public decimal? FabricRatingValue { get; set; }

        [PropertyInfo("Cutting Width (>= Standard)")]
        public bool MarkCutWidthBiggerStandard { get; set; }

        [PropertyInfo("Cutting Width (< Standard)")]
        public bool MarkCutWidthSmallerStandard { get; set; }

        [PropertyInfo]
        public FabricColorOption FabricColorOption { get; set; }

        [PropertyInfo("Fabric Color Option")]
        public string FabricColorOptionName
        {
            get
            {
                // An unset option (0) shows as blank instead of being looked up; for other values
                // the label comes from the member's FieldInfo attribute, and ?. yields null when
                // that member has none.
                if (FabricColorOption == 0) return string.Empty;
                return Singleton<EnumHelper<FabricColorOption, FieldInfoAttribute>>.Inst.GetAttribute(FabricColorOption)?.Name;
            }
        }

        [PropertyInfo]
        public int FabricRatingDetailId { get; set; }//อันนี้ใส่ใน Datasource ด้วย
        [JsonIgnore]
        public int Key { get => FabricRatingId; set => FabricRatingId = value; }




        /// <summary>
        /// A narrower read model over the same table: it derives from Entity rather than
        /// EntityAuthor and maps only the id, StandardQty and StandardCuttingWidth, leaving the
        /// rest to be filled by Query's join.
        /// </summary>
        [TableInfo("[ERP.Configs.FabricRating]", Name = "FabricRating")]
        public class ForPoFabricItem : MainDb.Entity<ForPoFabricItem>
        {
            [FieldIdentity]
            public int FabricRatingId { get; set; }
            [Field]
            public int? StandardQty { get; set; }
            [Field]
            public decimal? StandardCuttingWidth { get; set; }
            /// <summary>
            /// These members carry no column attribute; their values arrive through the Get and
            /// Gets calls in Query.OnBuilding.
            /// </summary>
            public int FabricRatingDetailId { get; set; }
            public int GroupFabricTypeId { get; set; }
            public FabricColorOption FabricColorOption { get; set; }
            public decimal? FabricRatingValue { get; set; }
            public bool MarkCutWidthBiggerStandard { get; set; }
            public bool MarkCutWidthSmallerStandard { get; set; }



            public class Query : DataSourceAuto<ForPoFabricItem>.ForCompany
            {
                /// <summary>
                /// Set by the caller to pick the product type whose ratings are read.
                /// </summary>
                [EqualAttribute]
                public int StyleCategoryId { get; set; }

                protected override void OnBuilding()
                {
                    // Joins each rating to its detail rows on FabricRatingId, so a rating with
                    // three detail rows comes back as three items; FabricRatingDetailId is carried
                    // along to tell those rows apart, and Get renames the detail's FabricRating
                    // column into FabricRatingValue.
                    Join<FabricRatingDetail>("fr", fr => fr.FabricRatingId).KeyE(frd => frd.FabricRatingId)
                        .Get(f => f.FabricRating, e => e.FabricRatingValue)
                        .Gets(f => f.GroupFabricTypeId, f => f.FabricColorOption, f => f.MarkCutWidthBiggerStandard, f => f.MarkCutWidthSmallerStandard, f => f.FabricRatingDetailId);
                }
            }
        }
    }




    /// <summary>
    /// Child row of FabricRating: KeyForeign holds the parent id and Key the row's own identity,
    /// and GroupFabricTypeId references the group type whose name is joined in.
    /// </summary>
    [TableInfo("[ERP.Configs.FabricRatingDetail]", Name = "FabricRatingDetail", NeedValidateDelete = true)]
    public class FabricRatingDetail : MainDb.Entity<FabricRatingDetail>, IModel<int>, IModelForeign<int, FabricRatingDetail>, IEntityForLogShowNameByRef
    {
        [FieldIdentity]
        [DataValueField0]
        public int FabricRatingDetailId { get; set; }
        [Field(TypeRef = typeof(FabricRating))]
        public int FabricRatingId { get; set; }
        [Field(TypeRef = typeof(GroupFabricType))]
        public int GroupFabricTypeId { get; set; }

        [Field]
        public FabricColorOption FabricColorOption { get; set; }
        [Field]
        public decimal? FabricRating { get; set; }
        [Field]
        public bool MarkCutWidthBiggerStandard { get; set; }
        [Field]
        public bool MarkCutWidthSmallerStandard { get; set; }

        [PropertyInfo]
        public string GroupFabricTypeName { get; set; }
        [PropertyInfo(Name = "Color Option")]
        public string FabricColorOptionName
        {
            get
            {
                if (FabricColorOption == 0) return string.Empty;
                return Singleton<EnumHelper<FabricColorOption, FieldInfoAttribute>>.Inst.GetAttribute(FabricColorOption)?.Name;
            }
        }

        [JsonIgnore]
        public int Key { get => FabricRatingDetailId; set => FabricRatingDetailId = value; }
        [JsonIgnore]
        public int KeyForeign { get => FabricRatingId; set => FabricRatingId = value; }

        public int Stt { get; set; }

        public bool Editted { get; set; }

        /// <summary>
        /// True only when every editable value is still at its default: a row with group type 0,
        /// colour option 0, null rating and both marks false is empty, while setting FabricRating
        /// to 0 gives it a value and makes the row non-empty.
        /// </summary>
        [JsonIgnore]
        public bool IsEmpty => GroupFabricTypeId == 0
            && FabricColorOption == 0
            && !FabricRating.HasValue
            && !MarkCutWidthSmallerStandard
            && !MarkCutWidthBiggerStandard;

        /// <summary>
        /// NameKey and TypeNameKey together name the GroupFabricType row this detail refers to, for
        /// the IEntityForLogShowNameByRef contract.
        /// </summary>
        [JsonIgnore]
        public int NameKey => GroupFabricTypeId;

        [JsonIgnore]
        public System.Type TypeNameKey => typeof(GroupFabricType);

        /// <summary>
        /// Ignores the instance's own values: builds a DataSource filtered by the given rating id
        /// and returns that rating's detail rows with GroupFabricTypeName filled.
        /// </summary>
        public List<FabricRatingDetail> GetDetails(int key)
        {
            return new DataSource { FabricRatingId = key }.PrepairAndGet();
        }

        public class DataSource : DataSourceAuto<FabricRatingDetail>
        {
            /// <summary>
            /// Set before the query runs, as GetDetails does, to restrict results to one parent
            /// rating.
            /// </summary>
            [EqualAttribute]
            public int FabricRatingId { get; set; }

            protected override void OnBuilding()
            {
                // A left join keeps detail rows whose GroupFabricTypeId matches no group type,
                // such as 0, and leaves their GroupFabricTypeName null.
                JoinLeft<GroupFabricType>()
                   .Get(fr => fr.Name, e => e.GroupFabricTypeName);
            }
        }
    }
}




namespace Core.Business.Entities.ERP.Configs
{
    [TableInfo("[ERP.Configs.GroupFabricType]", Name = "Group Fabric Type")]
    public class GroupFabricType : MainDb.EntityAuthor<GroupFabricType>, IModel<int>, ICompanyValidate, IEntityForLogShowName
    {
        [FieldIdentity]
        [DataValueField0]
        public int GroupFabricTypeId { get; set; }

        [Field("Code")]
        [ValidatorLength(Max = 20)]
        public string Code { get; set; }

        [FieldSearch("Name")]
        [DataTextField("GroupFabricType")]
        [ValidatorRequire]
        [ValidatorLength(Max = 20)]
        public string Name { get; set; }

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// TypeRef ties this column to ColorShadeStandard; 0 means no standard is linked.
        /// </summary>
        [Field("Color Shade Standard", TypeRef = typeof(ColorShadeStandard))]
        public int ColorShadeStandardId { get; set; }

        [PropertyInfo("Color Shade Standard")]
        public string ColorShadeStandardName { get; set; }


        [JsonIgnore]
        public int Key { get => GroupFabricTypeId; set => GroupFabricTypeId = value; }


        /// <summary>
        /// Derived from the link, never stored: ColorShadeStandardId 0 gives false, any positive id
        /// such as 5 gives true.
        /// </summary>
        [PropertyInfo]
        public bool Checked { get => ColorShadeStandardId > 0; }

        public class Query : DataSourceAuto<GroupFabricType>.ForCompany
        {
            /// <summary>
            /// Set by the caller to select the group types linked to one colour shade standard.
            /// </summary>
            [EqualAttribute]
            public int ColorShadeStandardId { get; set; }

            protected override void OnBuilding()
            {
                // Left join on ColorShadeStandardId, so group types without a standard still
                // appear; the standard's StandardCode is copied into ColorShadeStandardName.
                JoinLeft<ColorShadeStandard>(f => f.ColorShadeStandardId)
                   .Get(f => f.StandardCode,e => e.ColorShadeStandardName);
            }
        }
    }
}




namespace Core.Business.Entities.ERP.Configs
{
    /// <summary>
    /// Company-scoped lookup of fabric kinds; Name is required, up to 150 characters, and is the
    /// text shown when the kind is listed for selection.
    /// </summary>
    [TableInfo("[ERP.Configs.Fabrics.Kinds]", Name = "KindOfFabric", NeedValidateDelete = true)]
    public class KindOfFabric : MainDb.EntityAuthor<KindOfFabric>, IModel<int>, ICompanyValidate, IEntityForLogShowName
    {

        [FieldIdentity]
        [DataValueField0]
        public int KindOfFabricId { get; set; }

        [FieldSearch("Code")]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch("Name")]
        [ValidatorRequire]
        [ValidatorLength(Max = 150)]
        [DataTextField("Kind Of Fabric")]
        public string Name { get; set; }

        [Field("Activated")]
        public bool IsActivate { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [JsonIgnore]
        public int Key { get => KindOfFabricId; set => KindOfFabricId = value; }
    }

}



namespace Core.Business.Entities.ERP.Configs
{

    [TableInfo("[ERP.Configs.Materials]", Name = "Material", NeedValidateDelete = true)]
    public class Material : MainDb.EntityAuthor<Material>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {
        /// <summary>
        /// Stored as a byte; each member's FieldInfo name is the label TypeProductName returns.
        /// </summary>
        public enum MaterialType : byte
        {

            /// <summary>
            /// Zero is the default of an unset TypeProduct, so a new material shows the "-- Type
            /// --" label until a type is picked.
            /// </summary>
            [FieldInfo(Name = "-- Type --")]
            Unknown = 0,

            [FieldInfo(Name = "Material")]
            Material = 1,

            [FieldInfo(Name = "Yarn")]
            Yarn = 2,


        }
        [FieldIdentity]
        [DataValueField0]
        public int MaterialId { get; set; }

        [FieldSearch("Code")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }

        [FieldSearch("Name")]
        [ValidatorRequire]
        public string Name { get; set; }
        /// <summary>
        /// Computed from two required fields: Code "Y01" and Name "Cotton" give "Y01 - Cotton", and
        /// this combined text is the one shown when the record is listed for selection.
        /// </summary>
        [DataTextField("Yarn")]
        public string NameCode => Code + " - " + Name;

        [FieldSearch("Description")]
        [ValidatorLength(Max = 500)]
        public string Description { get; set; }

        [Field("Color")]
        public int ColorId { get; set; }
        /// <summary>
        /// UnitRateId and the three unit ids with their Rate1 to Rate3 columns are stored as given;
        /// nothing in this class relates a rate to its unit.
        /// </summary>
        [Field("Unit Group")]
        public int UnitRateId { get; set; }
        [PropertyInfo("Color")]
        public string ColorName { get; set; }

        [Field("Unit 1")]
        public int UnitId1 { get; set; }
        [Field("Unit 2")]
        public int UnitId2 { get; set; }
        [Field("Unit 3")]
        public int UnitId3 { get; set; }
        [PropertyInfo("Unit")]
        public string UnitName1 { get; set; }
        [PropertyInfo("Unit 2")]
        public string UnitName2 { get; set; }
        [PropertyInfo("Unit 3")]
        public string UnitName3 { get; set; }

        [Field("Rate")]
        public decimal? Rate1 { get; set; }
        [Field("Rate")]
        public decimal? Rate2 { get; set; }
        [Field("Rate")]
        public decimal? Rate3 { get; set; }

        [Field("Size")]
        public int SizeId { get; set; }
        [PropertyInfo("Size")]
        public string SizeName { get; set; }

        [Field("Type")]
        public MaterialType TypeProduct { get; set; }
        /// <summary>
        /// Unlike FabricColorOptionName there is no zero check here; Unknown carries its own
        /// attribute, so an unset type reads as "-- Type --".
        /// </summary>
        [PropertyInfo("Type")]
        public string TypeProductName => Singleton<EnumHelper<MaterialType, FieldInfoAttribute>>.Inst.GetAttribute(TypeProduct).Name;

        [Field]
        public int CompanyId { get; set; }

        /// <summary>
        /// Part of the IVersion contract, which Material, PrintType and Season implement.
        /// </summary>
        [Field]
        public int Version { get; set; }

        [JsonIgnore]
        public int Key { get => MaterialId; set => MaterialId = value; }
    }

}

namespace Core.Business.Entities.ERP.Configs
{

    [TableInfo("[ERP.Configs.PrintTypes]", Name = "PrintType", NeedValidateDelete = true)]
    public class PrintType : MainDb.EntityAuthor<PrintType>, IModel<int>, ICompanyValidate, IEntityForLogShowName, IVersion
    {

        [FieldIdentity]
        [DataValueField0]
        public int PrintTypeId { get; set; }

        /// <summary>
        /// The search captions read "Print Code" and "Print Name" while the underlying properties
        /// stay Code and Name.
        /// </summary>
        [FieldSearch("Print Code")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        public string Code { get; set; }
        [FieldSearch("Print Name")]
        [ValidatorRequire]
        [DataTextField("Print Type")]
        public string Name { get; set; }

        /// <summary>
        /// Same "Code - Name" pattern as Material.NameCode, but exposed as PropertyInfo, while Name
        /// stays the text shown in selection lists.
        /// </summary>
        [PropertyInfo("PrintType")]
        public string NameCode => Code + " - " + Name;

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        [JsonIgnore]
        public int Key { get => PrintTypeId; set => PrintTypeId = value; }
    }

}

namespace Core.Business.Entities.ERP.Configs
{

    /// <summary>
    /// Seasons form a tree through ITreeItem: SeasonId is the node id and ParentId, the season
    /// group column, is the parent link.
    /// </summary>
    [TableInfo("[ERP.Configs.Seasons]", Name = "Season", NeedValidateDelete = true)]
    public class Season : MainDb.EntityAuthor<Season>, IModel<int>, ICompanyValidate, IEntityForLogShowName, Core.Utility.Trees.ITreeItem, IVersion
    {

        [FieldIdentity]
        [DataValueField0]
        public int SeasonId { get; set; }
        [Field("Season Group")]
        public int ParentId { get; set; }

        /// <summary>
        /// Here Code, not Name, is the text shown when a season is listed for selection.
        /// </summary>
        [FieldSearch("Season Code")]
        [ValidatorRequire]
        [ValidatorLength(Max = 50)]
        [DataTextField("Season")]
        public string Code { get; set; }

        [FieldSearch("Season Project")]
        [ValidatorRequire]
        public string Name { get; set; }

        [Field]
        public int CompanyId { get; set; }

        [Field]
        public int Version { get; set; }

        [JsonIgnore]
        public int Key { get => SeasonId; set => SeasonId = value; }


        /// <summary>
        /// The int id is returned as object to match ITreeItem; the boxed value compares by value,
        /// not by reference.
        /// </summary>
        [JsonIgnore]
        public object TreeItemId => SeasonId;

        /// <summary>
        /// Writes through to Name, so renaming a tree item changes the stored season name.
        /// </summary>
        [JsonIgnore]
        public string TreeItemName { get => Name; set => Name = value; }

        /// <summary>
        /// Typed object like TreeItemId, and shown under the "Season Group" caption.
        /// </summary>
        [JsonIgnore]
        [PropertyInfo("Season Group")]
        public object TreeItemParent => ParentId;

        /// <summary>
        /// Not a mapped column, so it is not loaded from the table with the other fields and holds
        /// whatever level the code handling the tree assigns.
        /// </summary>
        [JsonIgnore]
        public int TreeLevel { get; set; }
    }

}
