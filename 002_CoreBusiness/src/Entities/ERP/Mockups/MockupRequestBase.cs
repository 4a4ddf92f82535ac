/*
 * Declares the stored columns of a mockup request, mapped to the [ERP.Mockups.Requests] table. It
 * sets validation rules on the code and the remark, and holds the company, version and sequence
 * fields that MockupRequest<T> and its filters rely on.
 */
using System;
using Core.Attributes;
//using Core.Business.Entities.ERP.Mockups.Enum;
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;
//using Table = Core.Business.Entities.Acc.Table;

namespace Core.Business.Entities.ERP.Mockups;

[TableInfo(TableName = "[ERP.Mockups.Requests]", Name = "Mockup Request", NeedValidateDelete = true)]
public class MockupRequestBase<TMockupRequest>: EntityAuthor<TMockupRequest>, IMockupRequestOutput, IMockupRequestQuantity, IMockupRequestInput, IMockupRequest, IVersion, ICompanyValidate
    where TMockupRequest :ModelBase, new()
{
    [FieldIdentity]
    public int MockupRequestId {get; set;}
    [Field(Name = "Date")]
    public DateTime? Date {get; set;}
    /// <summary>
    /// Request Code is searchable, must be present and may be at most 400 characters long;
    /// MockupRequest&lt;T&gt;.Name returns it.
    /// </summary>
    [FieldSearch(Name = "Request Code")]
    [Attributes.Validators.ValidatorRequire]
    [Attributes.Validators.ValidatorLength(Max = 400)]
    public string RequestCode {get; set;}
    [Field(Name = "Mockup", TypeRef = typeof(Mockup))]
    public int MockupId {get; set;}
    [Field(Name = "Mockup Section")]
    public MockupSection MockupSection {get; set;}
    [Field(Name = "Mockup Detail", TypeRef = typeof(Entities.ERP.Mockups.MockupDetail))]
    public int MockupDetailId {get; set;}
    [Field(Name = "Mockup Kind", TypeRef = typeof(Treatments.Mockup.MockupKind))]
    public int MockupKindId {get; set;}
    [Field(Name = "Mockup For", TypeRef = typeof(Treatments.Mockups.MockupType))]
    public int MockupTypeId {get; set;}
    /// <summary>
    /// StyleId and StyleNoInternal share the label Style#: the number is a plain field and the
    /// string is a searchable one, as is StyleName.
    /// </summary>
    [Field(Name = "Style#")]
    public int StyleId {get; set;}
    [FieldSearch(Name = "Style Name")]
    public string StyleName {get; set;}
    [FieldSearch(Name = "Style#")]
    public string StyleNoInternal {get; set;}
    [Field(Name = "Season", TypeRef = typeof(Configs.Season))]
    public int SeasonId {get; set;}
    [Field(Name = "Size", TypeRef = typeof(Configs.Size))]
    public int SizeId {get; set;}
    [Field(Name = "Color", TypeRef=typeof(Configs.Color))]
    public int ColorId {get; set;}
    /// <summary>
    /// Unlike the other ids, ObjectId carries no TypeRef; it is read together with ObjectType from
    /// the Acc enums.
    /// </summary>
    [Field]
    public int ObjectId {get; set;}
    [Field]
    public Acc.Enum.ObjectType ObjectType {get; set;}
    /// <summary>
    /// Quantities and their dates are nullable, so an unset quantity stays distinct from zero.
    /// </summary>
    [Field(Name = "Order Qty")]
    public decimal? OrderQuantity {get; set;}
    [Field(Name = "Input Qty")]
    public decimal? InputQuantity {get; set;}
    [Field(Name = "Actual Qty")]
    public decimal ? ActualQuantity {get; set;}
    [Field(Name = "Defect Qty")]
    public decimal? Defect {get; set;}
    [Field(Name = "Missing Qty")]
    public decimal? Missing {get; set;}
    [Field(Name = "Date Input")]
    public DateTime? InputDate {get; set;}
    [Field(Name = "Pass")]
    public decimal? PassQuantity {get; set;}
    [Field(Name = "Date Output")]
    public DateTime? OutputDate {get; set;}
    [Field(Name = "Product Type", TypeRef=typeof(Configs.StyleCategory))]
    public int StyleCategoryId {get; set;}
    [Field(Name="Customer", TypeRef = typeof(CRM.Partner))]
    public int PartnerId {get; set;}
    /// <summary>
    /// Stored under the label Send Request, while MockupRequest&lt;T&gt;.StateName shows the same
    /// value under State.
    /// </summary>
    [Field(Name = "Send Request")]
    public Business.Enums.ERP.ReportStatus State{get;set;}
    [Field(Name = "Remark")]
    [Attributes.Validators.ValidatorLength(Max = 500)]
    public string Remark {get; set;}
    /// <summary>
    /// CompanyId and Version back ICompanyValidate and IVersion. Stt is the sequence value that the
    /// Previous and Next data sources compare against.
    /// </summary>
    [Field]
    public int CompanyId {get; set;}
    [Field]
    public int Version {get; set;}
    [Field]
    public int Stt {get; set;}
}
