/*
 * Defines the mockup request entity family. MockupRequest<T> adds display names, an integer Key
 * and a Name on top of the stored fields of MockupRequestBase. Its nested DataSource turns the
 * filter properties that are set into query conditions, and joins the lookup tables that fill
 * those display names. Previous and Next reuse every filter and add a bound on Stt. The
 * non-generic MockupRequest nests one closed subtype per section, and each subtype gets its own
 * DataSource.
 */
using System;
using Core.Attributes;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using Newtonsoft.Json;

namespace Core.Business.Entities.ERP.Mockups;

/// <summary>
/// The constraint makes T the deriving class itself, so the inherited DataSource and the base
/// members are typed to that concrete request class.
/// </summary>
public class MockupRequest<TMockupRequest> : MockupRequestBase<TMockupRequest>, IModel<int>, IEntityForLogShowName
    where TMockupRequest : MockupRequest<TMockupRequest>, new()
{
    [PropertyInfo(Name = "Mockup")]
    public string MockupName {get; set;}
    [PropertyInfo(Name = "Mockup Kind")]
    public string MockupKindName {get; set;}
    [PropertyInfo(Name = "Mockup For")]
    public string MockupTypeName {get; set;}
    [PropertyInfo(Name = "Size")]
    public string SizeCode {get; set;}
    [PropertyInfo(Name = "Color")]
    public string ColorName {get; set;}
    [PropertyInfo(Name = "Product Type")]
    public string StyleCategoryName {get; set;}
    [PropertyInfo(Name = "Customer")]
    public string PartnerName {get; set;}
    [PropertyInfo(Name = "Season")]
    public string SeasonName {get; set;}
    /// <summary>
    /// Looks up the ReportStatusAttribute for the current State through a shared EnumHelper, and
    /// yields null when no attribute is found.
    /// </summary>
    [PropertyInfo(Name = "State")]
    public string StateName => Core.Utility.Singleton<Utility.EnumHelper<Business.Enums.ERP.ReportStatus, Business.Enums.ERP.ReportStatusAttribute>>.Inst.GetAttribute(State)?.Name;

    [JsonIgnore]
    public int Key
    {
        get => MockupRequestId;
        set => MockupRequestId = value;
    }

    [JsonIgnore]
    public string Name => RequestCode;
    
    public class DataSource : Business.Services.DataSourceAuto<TMockupRequest>.ForCompany
    {
        [Business.Services.Where.Equal]
        public MockupSection MockupSection{ get; set; }
        [Business.Services.Where.Equal]
        public int MockupId{get;set;}
        [Business.Services.Where.Equal]
        public int MockupKindId{get;set;}
        [Business.Services.Where.Equal]
        public int MockupTypeId{get;set;}
        [Business.Services.Where.Equal]
        public int PartnerId{get;set;}
        [Business.Services.Where.Equal]
        public int StyleCategoryId{get;set;}
        [Business.Services.Where.Equal]
        public int SeasonId{get;set;}
        [Business.Services.Where.Equal]
        public int SizeId{get;set;}
        [Business.Services.Where.Equal]
        public int ColorId{get;set;}
        [Business.Services.Where.Equal]
        public int StyleId{get;set;}
        [Business.Services.Where.Equal]
        public Business.Enums.ERP.ReportStatus State {get; set;}
        /// <summary>
        /// FromDate and ToDate both target the Date column and give a lower and an upper bound,
        /// each of which includes the boundary value.
        /// </summary>
        [Business.Services.Where.GreaterOrEqual(Field = "Date")]
        public DateTime? FromDate{get;set;}
        [Business.Services.Where.LesserOrEqual(Field = "Date")]
        public DateTime? ToDate{get;set;}
    
        /// <summary>
        /// Each Get copies a column of the joined table into a display property of the request,
        /// such as MockupKind.Name into MockupKindName. Kind, type, size and partner use Join,
        /// while color, product type, mockup and season use JoinLeft.
        /// </summary>
        protected override void OnBuilding()
        {
            Join<Business.Entities.ERP.Treatments.Mockup.MockupKind>().Get(f => f.Name, e=> e.MockupKindName);
            Join<Business.Entities.ERP.Treatments.Mockups.MockupType>().Get(f => f.Name, e=> e.MockupTypeName);
            Join<Business.Entities.ERP.Configs.Size>().Get(f => f.Code, e=> e.SizeCode);
            Join<Business.Entities.CRM.Partner>().Get(f => f.Name, e=> e.PartnerName);
            JoinLeft<Business.Entities.ERP.Configs.Color>().Get(f => f.Name, e=> e.ColorName);
            JoinLeft<Business.Entities.ERP.Configs.StyleCategory>().Get(f => f.Name, e=> e.StyleCategoryName);
            JoinLeft<Mockup>().Get(f => f.MockupName);
            JoinLeft<Business.Entities.ERP.Configs.Season>().Get(f => f.Name, e=> e.SeasonName);
        }

        /// <summary>
        /// Keeps every inherited filter and requires Stt to be strictly below the given value; Next
        /// mirrors this with strictly above.
        /// </summary>
        public class Previous : MockupRequest<TMockupRequest>.DataSource
        {
            [Business.Services.Where.Lesser]
            public int Stt{ get; set; }
        }
        
        public class Next : MockupRequest<TMockupRequest>.DataSource
        {
            [Business.Services.Where.Greater]
            public int Stt{ get; set; }
        }
    }
}

/// <summary>
/// Each nested class closes the generic over itself, which gives it its own DataSource with the
/// same fields and filters.
/// </summary>
public class MockupRequest : MockupRequest<MockupRequest>
{
    public class Cutting : MockupRequest<Cutting>{}
    public class Printing : MockupRequest<Printing>{}
    public class Outsource : MockupRequest<Outsource>{}
    public class EMB : MockupRequest<EMB>{}
    public class Dyewash : MockupRequest<Dyewash>{}
    public class CMP : MockupRequest<CMP>{}
    public class POM : MockupRequest<POM>{}
    public class QC : MockupRequest<QC>{}
        
}
