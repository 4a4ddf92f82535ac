/*
 * Defines an AQL standard for trim purchase orders with two child tables. One holds quantity-range
 * rows giving a sample size and a failure threshold; the other holds sample and bulk sizes per
 * kind of trim. Each entity has a nested data source whose attribute-marked properties act as
 * query filters. Loading AQLs through DataSource runs a post-load pass that flags any AQL lacking
 * a sample-size row for an active kind of trim of the same company. The detail data source can
 * narrow rows to the ranges that contain a given order quantity.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.Entities.ERP.Configs.Trim;
using Core.Business.Services;
using static Core.Business.Services.Where;
using Core.Web.WebBase.HtmlBuilders;
using Core.Attributes;
using Newtonsoft.Json;
using OfficeOpenXml.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Attributes.Validators;
using Core.Utility;

namespace Core.Business.Entities.ERP.TrimPO.AQLs
{
    [TableInfo(TableName = "[ERP.Trim.PO.AQL]", Name = "AQL")]
    public class AQL : MainDb.EntityAuthor<AQL>, IModel<int>, ICompanyValidate, IVersion, IEntityForLogShowName
    {
        [FieldIdentity]
        [DataValueField0]
        public int AqlId { get; set; }
        [FieldSearch(Name = "Name")]
        [ValidatorRequire]
        [DataTextField("Accessories Sample Size Standard")]
        public string Name { get; set; }
        [Field]
        public int CompanyId { get; set; }
        [Field]
        public int Version { get; set; }
        [Field(Name = "Apply Date")]
        public DateTime? ApplyDate { get; set; } = DateTime.Now;
        [PropertyInfo]
        public bool? IsShowAlert { get; set; }
        [Field(Name = "Activated")]
        public bool Activated { get; set; } = true;

        [JsonIgnore]
        public int Key
        {
            get => AqlId;
            set => AqlId = value;
        }
        public class DataSource : DataSourceAuto<AQL>.ForCompany
        {
            [Equal]
            public int AqlId { get; set; }
            [Equal]
            public bool? Activated { get; set; }
            /// <summary>
            /// Filters to AQLs whose ApplyDate is on or before the given value.
            /// </summary>
            [LesserOrEqual]
            public DateTime? ApplyDate { get; set; }
            protected override void OnBuilding()
            {
                base.OnBuilding();
            }
            /// <summary>
            /// The handler is attached in the constructor, so each load on this instance that
            /// raises AfterGetEntities runs the alert pass over the loaded list.
            /// </summary>
            public DataSource() => AfterGetEntities += DataSource_AfterGetEntities;

            private void DataSource_AfterGetEntities(List<AQL> datas)
            {
                // Both lookups are fetched once per load and reused for every AQL. The sample-size
                // query sets no filter properties here, while kinds of trim are limited to
                // activated ones of this source's company.
                var sampleSizeAqls = new AQLSampleSize.DataSourceSampleSize().PrepairAndGet();
                var kindOfTrims = new KindOfTrim.DataSource { IsActivate = true, CompanyId = CompanyId }.PrepairAndGet();
                datas.ForEach(item =>
                {
                    foreach (var k in kindOfTrims)
                    {
                        // For example, with active kinds 1, 2 and 3 and sample-size rows for this
                        // AQL covering only 1 and 3, kind 2 finds no match, so IsShowAlert becomes
                        // true and the loop stops. When every kind matches, IsShowAlert keeps its
                        // prior value. Each check scans the whole sample-size list.
                        if (sampleSizeAqls.FirstOrDefault(s => s.KindOfTrimId == k.KindOfTrimId && s.AqlId == item.AqlId) == null)
                        {
                            item.IsShowAlert = true;
                            break;
                        }
                    }
                });
            }
        }
        [TableInfo(TableName = "[ERP.Trim.PO.AQL.Details]", Name = "AQLDetail")]
        public class AQLDetail : MainDb.Entity<AQLDetail>, IModel<int>, IEmpty, IModelForeign<int, AQLDetail>, IRange<int>
        {
            [FieldIdentity]
            public int AqlDetailId { get; set; }
            [Field]
            public int AqlId { get; set; }
            [Field]
            public int? FromQty { get; set; }
            /// <summary>
            /// From and To mirror the stored bounds for the IRange contract without being
            /// serialized.
            /// </summary>
            [JsonIgnore]
            public int? From => FromQty;
            [Field]
            public int? ToQty { get; set; }
            [JsonIgnore]
            public int? To => ToQty;
            [Field]
            public decimal? SampleSize { get; set; }
            [Field]
            public int? FailGreaterThanOrEqual { get; set; }
            [JsonIgnore]
            public int Key { get => AqlDetailId; set => AqlDetailId = value; }
            [Field]
            [EpplusIgnore]
            public int Stt { get; set; }
            public bool Editted { get; set; }
            /// <summary>
            /// A row counts as empty only when all four numeric values are null; Stt and Editted do
            /// not affect it.
            /// </summary>
            public bool IsEmpty => !(SampleSize.HasValue || FailGreaterThanOrEqual.HasValue || FromQty.HasValue || ToQty.HasValue);
            [JsonIgnore]
            public int KeyForeign { get => AqlId; set => AqlId = value; }
            /// <summary>
            /// Loads every detail row whose AqlId equals the given key.
            /// </summary>
            public List<AQLDetail> GetDetails(int key) => new DataSourceAqlDetail { AqlId = key }.PrepairAndGet();
            public class DataSourceAqlDetail : DataSourceAuto<AQLDetail>
            {
                [Equal]
                public int AqlId { get; set; }
                public decimal? TotalOrderQty { get; set; }
                [Equal]
                public int AqlDetailId { get; set; }
                protected override void OnBuilding()
                {
                    if (TotalOrderQty.HasValue)
                    {
                        // Bounds are inclusive and a null bound is open-ended. With TotalOrderQty
                        // 250, rows 151–280 and null–null match while 281–500 does not. Invariant
                        // formatting keeps the decimal point culture-independent in the SQL text.
                        this.Where(FormattableString.Invariant($"(e.FromQty <= {TotalOrderQty} OR  e.FromQty is null) AND (e.ToQty >= {TotalOrderQty} OR e.ToQty is null)"));
                    }
                }
            }
        }
        [TableInfo(TableName = "[ERP.Trim.PO.SampleSize]", Name = "AQLSampleSize")]
        public class AQLSampleSize : MainDb.Entity<AQLSampleSize>, IModel<int>, IEmpty, IModelForeign<int, AQLSampleSize>
        {
            [FieldIdentity]
            public int SampleSizeId { get; set; }
            [Field]
            public int AqlId { get; set; }
            [Field]
            public int KindOfTrimId { get; set; }
            [Field]
            public bool IsAqlSample { get; set; }
            [Field]
            public decimal? SampleSize { get; set; }
            [Field]
            public bool IsAqlBulk { get; set; }
            [Field]
            public decimal? BulkSize { get; set; }
            [JsonIgnore]
            public int Key { get => SampleSizeId; set => SampleSizeId = value; }
            /// <summary>
            /// Sample-size rows are never reported as empty, whatever their values.
            /// </summary>
            public bool IsEmpty => false;
            [JsonIgnore]
            public int KeyForeign { get => AqlId; set => AqlId = value; }
            [JsonIgnore]
            public int Stt { get; set; }
            public bool Editted { get; set; }
            [PropertyInfo]
            public string KindOfTrimName { get; set; }
            public List<AQLSampleSize> GetDetails(int key) => new DataSourceSampleSize { AqlId = key }.PrepairAndGet();
            public class DataSourceSampleSize : DataSourceAuto<AQLSampleSize>
            {
                [Equal]
                public int AqlId { get; set; }
                [Equal]
                public int KindOfTrimId { get; set; }
                protected override void OnBuilding()
                {
                    // Left-joins KindOfTrim as k and copies its Name into KindOfTrimName, so rows
                    // whose kind of trim has no match still load, without a name.
                    this.JoinLeft<KindOfTrim>("k").Get(k => k.Name, e => e.KindOfTrimName);
                }
            }
        }
    }
}
