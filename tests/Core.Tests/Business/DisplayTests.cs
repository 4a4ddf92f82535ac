/*
 * Checks that Const.Data holds each labelled message constant under its value, and that EnumCenter
 * lists the client's enums once each. It also checks what input each config attribute builds, with
 * its permission ids, and the date ranges DateViewReport gives per month and quarter.
 * TagSelectAttribute names TagInput by its full type name, and the built TagInput records the
 * calls made on it.
 */
using System;
using System.Linq;
using Core.Business;
using Core.Business.Entities;
using Core.Business.Enums;
using Core.Business.Entities.ERP.PO;
using Core.Web.WebBase.HtmlBuilders;
using Xunit;

namespace Core.Tests.Business
{
    /// <summary>
    /// Message texts by code, the enums given to the client, report periods and the inputs of
    /// the company-config editor.
    /// </summary>
    public class DisplayTests
    {
        /// <summary>A select input as a config property names it.</summary>
        public class TagInput : IHtml, IMultiple, ISelectCan
        {
            /// <summary>
            /// Collects, in call order, the text that Multiple and Can add; ToHtml puts it inside
            /// the select tag.
            /// </summary>
            private string state = string.Empty;

            public void Multiple(bool multiple) => state += multiple ? " multiple" : string.Empty;

            public void Can(bool add, bool edit) => state += $" add={add} edit={edit}";

            public string ToHtml() => $"<select{state}></select>";
        }

        public class TagSelectAttribute : ConfigSelectAttribute
        {
            /// <summary>
            /// GetInput is expected to build its input from this full type name; the Multiple and
            /// Can text in the expected HTML shows which calls it made.
            /// </summary>
            protected override string InputType => typeof(TagInput).FullName;
        }

        [Fact]
        public void ConstData_IsKeyedByTheCodeValue_NamesTheField_AndLeavesOutConstantsWithoutALabel()
        {
            Assert.Equal("Mật khẩu không chính xác. Vui lòng thử lại!!!", Const.Data[Const.MS142].Value);
            // The key is the constant's value and Code the field's name; for MS142 the two agree,
            // while PO_WH1_{0}_{1} below is the value of a field named PO_WH_1.
            Assert.Equal("MS142", Const.Data["MS142"].Code);

            Assert.Equal("Bạn không có quyền truy cập vào chức năng {0}", Const.Data["CORE_17_{0}"].Value);
            // Placeholders stay part of the key, so the prefix alone finds nothing.
            Assert.False(Const.Data.ContainsKey("CORE_17"));

            Assert.Equal("PO_WH_1", Const.Data["PO_WH1_{0}_{1}"].Code);
            Assert.NotSame(Const.Data[Const.MS115], Const.Data[Const.MS115_1]);

            // Constants with no label, such as CONFIRM_SELECT and Admin, get no entry.
            Assert.False(Const.Data.ContainsKey(Const.CONFIRM_SELECT));
            Assert.False(Const.Data.ContainsKey(Const.Admin));
        }

        [Fact]
        public void EnumCenter_GivesEachEnumOfTheClientOnce()
        {
            var types = EnumCenter.Inst.Types;

            Assert.All(types, t => Assert.True(t.IsEnum, t.FullName));
            // Comparing the count with the distinct count catches a type listed twice; the nested
            // TypeUpdateLocation shows that nested enums are included.
            Assert.Equal(types.Count, types.Distinct().Count());
            Assert.Contains(typeof(POStatus), types);
            Assert.Contains(typeof(Core.Business.Entities.ERP.IPO.ForUpdateFabricStockin.TypeUpdateLocation), types);
        }

        [Fact]
        public void ConfigAttributes_GiveTheInputOfTheirKind_AndThePermissionsGivenOrNone()
        {
            var inputs = OwnDomain.Run(() => new[]
            {
                new ConfigInputNumericAttribute().GetInput().ToHtml(),
                new ConfigInputTextAreaAttribute().GetInput().ToHtml(),
                new ConfigInputHtmlAttribute { Cols = 40, Rows = 3 }.GetInput().ToHtml(),
                new TagSelectAttribute { Multiple = true }.GetInput().ToHtml(),
                new TagSelectAttribute().GetInput().ToHtml(),
            });

            // The text area defaults to 5 columns by 20 rows, the HTML editor takes Cols and Rows
            // as set and adds the editor class, and both selects are built with add and edit on.
            Assert.Equal(new[]
            {
                "<input type=\"number\" class=\"form-control numeric\" />",
                "<textarea class=\"form-control\" cols=\"5\" rows=\"20\"></textarea>",
                "<textarea class=\"form-control editor\" cols=\"40\" rows=\"3\"></textarea>",
                "<select multiple add=True edit=True></select>",
                "<select add=True edit=True></select>",
            }, inputs);
            Assert.Null(new ConfigAttribute().GetInput());
            // With no ids given the attribute holds the single id 0; constructor arguments become
            // the ids as given.
            Assert.Equal(new[] { 0 }, new ConfigInputNumericAttribute().PermissionIds);
            Assert.Equal(new[] { 7, 8 }, new ConfigInputHtmlAttribute(7, 8).PermissionIds);
        }

        [Fact]
        public void GetRangeDate_GivesTheFirstAndLastDayOfTheMonthOrQuarter()
        {
            // By month the first argument picks the month, so 2 gives February 2024, ending on the
            // 29th of a leap year; by quarter the second picks the quarter, 4 giving October 1 to
            // December 31, and here the other argument does not change the result.
            var february = DateViewReport.ViewByMonth.GetRangeDate(2, 4, 2024);
            Assert.Equal(new DateTime(2024, 2, 1), february.From);
            Assert.Equal(new DateTime(2024, 2, 29), february.To);

            var fourth = DateViewReport.ViewByQuarter.GetRangeDate(2, 4, 2023);
            Assert.Equal(new DateTime(2023, 10, 1), fourth.From);
            Assert.Equal(new DateTime(2023, 12, 31), fourth.To);

            var first = DateViewReport.ViewByQuarter.GetRangeDate(12, 1, 2024);
            Assert.Equal(new DateTime(2024, 1, 1), first.From);
            Assert.Equal(new DateTime(2024, 3, 31), first.To);
        }
    }
}
