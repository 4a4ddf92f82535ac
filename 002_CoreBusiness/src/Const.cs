/*
 * Holds string constants for the business layer: status words, unit symbols, date-time patterns,
 * hex colour codes and message keys. Many keys carry a LabelAttribute whose text may hold
 * composite-format placeholders. During type initialization, GetLabelsHelper reads the public
 * fields of Const by reflection and keeps those that have an attribute. It writes each field's
 * name into the attribute's Code and stores the attribute in Data, keyed by the field's string
 * value. Const values need no setup because they are compiled into callers. Data is filled only
 * when Const's static state initializes, and that succeeds only if all labeled values are
 * distinct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core.Web.WebBase;

namespace Core.Business
{
    /// <summary>
    /// Two kinds of constants live here. Fields with a LabelAttribute end up in Data. Bare
    /// constants such as AT, Kg or the colour codes are skipped by GetLabelsHelper. The class is
    /// neither static nor sealed. GetFields on typeof(Const) sees only fields declared here, plus
    /// those inherited from object, which has none.
    /// </summary>
    public class Const
    {
        /// <summary>
        /// For APP_0 through APP_2 the value equals the field name. The Data key and the Code
        /// written by GetLabelsHelper are therefore the same string: key "APP_1" maps to a label
        /// whose Code is also "APP_1".
        /// </summary>
        [LabelAttribute("Chưa có token gửi đi kèm request")]
        public const string APP_0 = "APP_0";

        [LabelAttribute("Token không hợp lệ. Vui lòng đăng nhập lại.")]
        public const string APP_1 = "APP_1";

        [LabelAttribute("Thông tin đăng nhập chưa chính xác")]
        public const string APP_2 = "APP_2";

        /// <summary>
        /// AT, Admin and SuperAdmin have no attribute. GetLabelsHelper returns null for them, so
        /// they never appear in Data and can only be used directly as constants.
        /// </summary>
        public const string AT = "AccessToken";
        public const string Admin = "admin";
        public const string SuperAdmin = "superadmin";

        /// <summary>
        /// Unit symbols stored as lowercase text. Ordinal string equality is case-sensitive, so
        /// "KG" would not match Kg.
        /// </summary>
        public const string Kg = "kg";
        public const string Grams = "g";

        /// <summary>
        /// Status words are kept exactly as written: FINISHED is in mixed case, NEW is in capitals,
        /// and REMAKE and RETEST contain a hyphen. Any string equality test must match that
        /// spelling.
        /// </summary>
        public const string FINISHED = "Finished";
        public const string NEW = "NEW";
        public const string REMAKE = "RE-MAKE";
        public const string RETEST = "RE-TEST";

        /// <summary>
        /// A one-character string rather than a char, so it concatenates or compares as a string
        /// with no conversion.
        /// </summary>
        public const string PREFIX_TREATMENTSTRIKEOFF = "R";
        /// <summary>
        /// Custom .NET date-time pattern: four-digit year, month and day joined by hyphens, then
        /// HHmmss as 24-hour hours, minutes and seconds with no separators. The output holds no
        /// colons or slashes.
        /// </summary>
        public const string FD_yyyyMMddHHmmss = "yyyy-MM-dd-HHmmss";
        /// <summary>
        /// Same fields as FD_yyyyMMddHHmmss, but with a space between date and time and colons
        /// between the time parts. MM is month while mm is minutes, so the letter case in these
        /// patterns matters.
        /// </summary>
        public const string FD_yyyyMMddHHmmss_2 = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// Day-first pattern with slashes and no seconds. In .NET custom formats "/" is the
        /// culture's date separator, so the output depends on the culture passed to ToString or
        /// ParseExact unless the invariant culture is used.
        /// </summary>
        public const string FD_ddMMyyyyHHmm = "dd/MM/yyyy HH:mm";
        /// <summary>
        /// Date-only pattern with hyphens. A DateTime formatted with it drops the time of day
        /// entirely.
        /// </summary>
        public const string FD_yyyyMMdd = "yyyy-MM-dd";
        /// <summary>
        /// The pattern holds both date and time: day, month and four-digit year, a hyphen, then
        /// hours, minutes and seconds with no separators.
        /// </summary>
        public const string FD_ddMMyyyy = "ddMMyyyy-HHmmss";
        /// <summary>
        /// Date-only counterpart of FD_ddMMyyyyHHmm. The same culture rule for "/" applies.
        /// </summary>
        public const string FD_ddMMyyyy2 = "dd/MM/yyyy";

        /// <summary>
        /// Upper-case result words with no label, so they are not keys in Data.
        /// </summary>
        public const string Pass = "PASS";
        public const string Fail = "FAIL";
        /// <summary>
        /// Fixed text with no placeholder and no label.
        /// </summary>
        public const string RESET_PWD_TITLE = "UA ERP - RESET YOUR PASSWORD";
        /// <summary>
        /// Stock-flow status words in title case with spaces. They are unlabeled, so comparisons
        /// must use these exact strings.
        /// </summary>
        public const string WAITING_STOCK_IN = "Waiting Stock In";
        public const string RETURN_SUPPLIER = "Return to Supplier";
        public const string STOCK_IN = "Stock In";
        public const string SENT_TO_NEXT_STEP = "Sent to next step";
        public const string WAITING = "Waiting";

        #region Status BE
        /// <summary>
        /// From here on, labeled fields carry keys that may contain {0}-style placeholders. CORE_1
        /// and CORE_2 keep a plain key while their labels take {0}. This code does not tie a key's
        /// placeholders to its label's placeholders.
        /// </summary>
        [LabelAttribute("Không tìm thấy Table được khai báo trong Entity {0}")]
        public const string CORE_1 = "CORE_1";

        [LabelAttribute("Không tìm thấy Key được khai báo trong Entity {0}")]
        public const string CORE_2 = "CORE_2";

        /// <summary>
        /// Plain key with a fixed label: Data["CORE_3"] returns a label whose Code is "CORE_3".
        /// </summary>
        [LabelAttribute("Bạn không có quyền chỉnh sửa theo dõi này")]
        public const string CORE_3 = "CORE_3";

        [LabelAttribute("Bạn không thể cập nhật bản tin lịch sử")]
        public const string CORE_4 = "CORE_4";

        [LabelAttribute("Vui lòng chọn dịch vụ cần gán quyền")]
        public const string CORE_5 = "CORE_5";

        [LabelAttribute("Không tìm thấy người được phân quyền")]
        public const string CORE_6 = "CORE_6";

        [LabelAttribute("Không thể phân quyền cho quản trị")]
        public const string CORE_7 = "CORE_7";

        /// <summary>
        /// The label text states a fixed attempt count. MS143 further down carries a similar
        /// message with the count as {0}.
        /// </summary>
        [LabelAttribute("Tài khoản này đã bị khóa vì đã đăng nhập không đúng mật khẩu quá 5 lần")]
        public const string CORE_8 = "CORE_8";

        [LabelAttribute("Công ty di chuyển tới không phù hợp")]
        public const string CORE_9 = "CORE_9";

        [LabelAttribute("Bạn đang đăng nhập tài khoản này rồi")]
        public const string CORE_10 = "CORE_10";

        [LabelAttribute("Người dùng di chuyển tới không phù hợp")]
        public const string CORE_11 = "CORE_11";

        [LabelAttribute("Người dùng di chuyển tới không phù hợp với Công ty di chuyển tới")]
        public const string CORE_12 = "CORE_12";

        [LabelAttribute("Người dùng di chuyển đến đã đăng xuất")]
        public const string CORE_13 = "CORE_13";

        [LabelAttribute("Công ty không phù hợp với công ty của người dùng hiện tại")]
        public const string CORE_14 = "CORE_14";

        [LabelAttribute("Bạn không có quyền thao tác chức năng này")]
        public const string CORE_15 = "CORE_15";

        [LabelAttribute("Thông tin đã được thay đổi. Vui lòng tải lại dữ liệu trước khi cập nhật")]
        public const string CORE_16 = "CORE_16";

        /// <summary>
        /// The value contains a placeholder, so the Data key is the raw pattern "CORE_17_{0}", not
        /// formatted text. string.Format(CORE_17, "Report") gives "CORE_17_Report", which is not
        /// itself a key in Data.
        /// </summary>
        [LabelAttribute("Bạn không có quyền truy cập vào chức năng {0}")]
        public const string CORE_17 = "CORE_17_{0}";

        /// <summary>
        /// Three placeholders in both key and label, separated by underscores in the key.
        /// string.Format with "A", "B", "C" gives "CORE_18_A_B_C", and the label fills {0}, {1} and
        /// {2} in the same order.
        /// </summary>
        [LabelAttribute("Không thể cập nhật do {0} {1} đã được sử dụng tại {2}")]
        public const string CORE_18 = "CORE_18_{0}_{1}_{2}";

        /// <summary>
        /// Two-argument form of CORE_18 with the same underscore-separated key pattern. "A" and "B"
        /// give "CORE_19_A_B".
        /// </summary>
        [LabelAttribute("Không thể cập nhật do {0} đã được sử dụng tại {1}")]
        public const string CORE_19 = "CORE_19_{0}_{1}";


        /// <summary>
        /// CORE_25 and CORE_26 are declared between CORE_19 and CORE_20. Declaration order has no
        /// effect, because Data is a dictionary keyed by value.
        /// </summary>
        [LabelAttribute("Không thể cập nhật do {0} {1} đã có bản ghi tham chiếu")]
        public const string CORE_25 = "CORE_25_{0}_{1}";

        [LabelAttribute("Không thể cập nhật do {0} đã có bản ghi tham chiếu")]
        public const string CORE_26 = "CORE_26_{0}";


        /// <summary>
        /// CORE_20 to CORE_23 parallel CORE_18, CORE_19, CORE_25 and CORE_26 with the same
        /// placeholder counts: three, two, two and one. Only the leading verb of the label text
        /// differs.
        /// </summary>
        [LabelAttribute("Không thể xóa do {0} {1} đã được sử dụng tại {2}")]
        public const string CORE_20 = "CORE_20_{0}_{1}_{2}";

        [LabelAttribute("Không thể xóa do {0} đã được sử dụng tại {1}")]
        public const string CORE_21 = "CORE_21_{0}_{1}";

        [LabelAttribute("Không thể xóa do {0} {1} đã có bản ghi tham chiếu")]
        public const string CORE_22 = "CORE_22_{0}_{1}";

        [LabelAttribute("Không thể xóa do {0} đã có bản ghi tham chiếu")]
        public const string CORE_23 = "CORE_23_{0}";

        /// <summary>
        /// Plain key with a fixed label and no argument.
        /// </summary>
        [LabelAttribute("Bảng tin này đang có dữ liệu nên không thể xóa")]
        public const string CORE_24 = "CORE_24";

        /// <summary>
        /// R-series keys are short and carry a row number as an argument. string.Format(R1, 3)
        /// gives "R1_3", and the label's {0} receives the same row number.
        /// </summary>
        [LabelAttribute("Dòng thứ {0} không hợp lệ do From >= To")]
        public const string R1 = "R1_{0}";
        /// <summary>
        /// Two row numbers, in the same order in key and label: rows 2 and 5 give "R2_2_5".
        /// </summary>
        [LabelAttribute("Dòng {0} và dòng {1} đã bị xung đột lẫn nhau")]
        public const string R2 = "R2_{0}_{1}";
        [LabelAttribute("Dữ liệu bạn đang thao tác bị xung đột với dữ liệu cũ. Vui lòng kiểm tra lại.")]
        public const string R3 = "R3";
        [LabelAttribute("Dữ liệu bạn đang thao tác không hợp lệ. Vui lòng kiểm tra lại")]
        public const string R4 = "R4";
        /// <summary>
        /// R5 takes two row numbers. The first fills {0}, placed beside "To", and the second fills
        /// {1}, placed beside "From".
        /// </summary>
        [LabelAttribute("To Dòng {0} và From dòng {1} đã bị thiếu khoảng")]
        public const string R5 = "R5_{0}_{1}";

        #endregion

        #region Zaldazo Status
        /// <summary>
        /// Sort direction words in upper case. No constant in this region has a label, so none of
        /// them is in Data.
        /// </summary>
        public const string ASC = "ASC";
        public const string DESC = "DESC";
        /// <summary>
        /// Condition words compared as exact upper-case strings.
        /// </summary>
        public const string DRY = "DRY";
        public const string WET = "WET";
        /// <summary>
        /// Single upper-case tokens with no separator between the joined words.
        /// </summary>
        public const string COLORCHANGE = "COLORCHANGE";
        public const string COLORSTAINING = "COLORSTAINING";

        /// <summary>
        /// CSS-style hex colour strings with a leading #. GREEN and GREEN_HEX hold different
        /// values, so the two names are not interchangeable.
        /// </summary>
        public const string GREEN = "#92d050";
        public const string GREEN_HEX = "#00a65a";
        public const string YELLOW_HEX = "#f39c12";
        /// <summary>
        /// Upper-case hex digits here and lower-case digits elsewhere express the same kind of
        /// value. Colour parsers accept either case, but plain string comparison between these
        /// constants does not.
        /// </summary>
        public const string YELLOW_LIGHT = "#FFFF00";
        public const string BLUE_HEX = "#0073b7";
        public const string BLUE_LIGHT_HEX = "#39cccc";
        public const string BLACK = "#000000";
        public const string RED_HEX = "#dd4b39";
        public const string GRAY_HEX = "#6c757d";
        public const string AQUA_HEX = "#00c0ef";
        public const string PURPLE_HEX = "#605ca8";

        /// <summary>
        /// MELLOW_HEX and TCM below hold the same six hex digits in different letter case. They are
        /// the same colour but unequal under ordinal string equality.
        /// </summary>
        public const string MELLOW_HEX = "#F4B084";
        public const string MELLOW_HEX_LIGHT = "#F8CFB5";

        public const string SUB_TITLE_HEX = "#FFEB9C";


        /// <summary>
        /// Short-named colour codes, all lowercase hex strings except RATING, which uses upper-case
        /// digits.
        /// </summary>
        public const string BF = "#bfbfbf";
        public const string FC = "#c6e0b4";
        public const string TF = "#a9d08e";
        public const string TC = "#bdd7ee";
        public const string TT = "#9bc2e6";
        public const string TIC = "#afbd22";
        public const string TTI = "#6db33f";
        public const string TOC = "#00958f";
        public const string TTO = "#00b193";
        public const string CMC = "#f8cbad";
        public const string TCM = "#f4b084";
        public const string TEC = "#b4c6e7";
        public const string TTE = "#8ea9db";
        public const string GAC = "#acb9ca";
        public const string TGA = "#8497b0";
        public const string MRC = "#ffe699";
        public const string TMR = "#ffd966";
        public const string RATING = "#FCD5B4";
        public const string ETA = "#ffc000";

        /// <summary>
        /// Two more plain colour strings, outside Data.
        /// </summary>
        public const string GRAY = "#d0cece";
        public const string LP = "#d9e1f2";


        /// <summary>
        /// Unicode ballot-box characters stored as one-character strings: U+2610 empty and U+2611
        /// checked. Any output showing them needs a font with these glyphs.
        /// </summary>
        public const string UNCHECKBOX = "☐";
        public const string CHECKBOX = "☑";

        #endregion

        #region Status Message Js
        /// <summary>
        /// Plain English sentence used directly as a constant. It has no label, so it is not a Data
        /// key.
        /// </summary>
        public const string CONFIRM_SELECT = "Are you sure you want select this record?";

        /// <summary>
        /// The key equals the field name, so both the Data key and Code are
        /// "SomethingWentWrongError".
        /// </summary>
        [LabelAttribute("Something went wrong please try again later")]
        public const string SomethingWentWrongError = "SomethingWentWrongError";

        /// <summary>
        /// The MC series puts an underscore between the prefix and each argument:
        /// string.Format(MC1, "Saved") gives "MC1_Saved".
        /// </summary>
        [LabelAttribute("{0} successfully")]
        public const string MC1 = "MC1_{0}";

        /// <summary>
        /// Two-argument label. The key order {0}_{1} matches the label, where {0} comes before "has
        /// been" and {1} before "successfully".
        /// </summary>
        [LabelAttribute("{0} has been {1} successfully")]
        public const string MC2 = "MC2_{0}_{1}";

        [LabelAttribute("You don't have permission to {0}")]
        public const string MC3 = "MC3_{0}";

        [LabelAttribute("You are not allowed to access this {0}")]
        public const string MC4 = "MC4_{0}";

        [LabelAttribute("Find not found matching {0}")]
        public const string MC5 = "MC5_{0}";

        [LabelAttribute("Your changes have been successfully saved")]
        public const string MC6 = "MC6";

        /// <summary>
        /// Confirmation prompt as a label. The first argument fills the verb slot and the second
        /// the object slot, in that order in both key and label.
        /// </summary>
        [LabelAttribute("Are you sure you want to {0} this {1}?")]
        public const string MC7 = "MC7_{0}_{1}";

        [LabelAttribute("No data were found matching your request")]
        public const string MC8 = "MC8";

        /// <summary>
        /// The label contains inline &lt;b&gt; tags. It is an HTML fragment and shows literal tags
        /// wherever it is rendered as plain text.
        /// </summary>
        [LabelAttribute("No <b>Ship Mode</b> and <b>Delivery Date</b> information available yet")]
        public const string MC9 = "MC9";

        [LabelAttribute("Chọn <b>Warehouse</b> thành công")]
        public const string MC10 = "MC10";

        [LabelAttribute("Không thể {0} <b>Shipment Info</b> vì <b>List For Packing</b> đã được gửi đi")]
        public const string MC11 = "MC11_{0}";

        [LabelAttribute("Can't find data for report")]
        public const string MC12 = "MC12";

        /// <summary>
        /// One argument, placed after "due to" in the label. "MC13_{0}" with "timeout" gives
        /// "MC13_timeout".
        /// </summary>
        [LabelAttribute("Unable to process data due to {0}")]
        public const string MC13 = "MC13_{0}";

        [LabelAttribute("Vui lòng {0} {1}")]
        public const string MC14 = "MC14_{0}_{1}";
        #endregion
        #region Bussiness Logic
        /// <summary>
        /// MB1 to MB6 attach the first argument directly to the prefix with no underscore, unlike
        /// the MC series. string.Format(MB1, "Name") gives "MB1Name".
        /// </summary>
        [LabelAttribute("{0} is required")]
        public const string MB1 = "MB1{0}";

        [LabelAttribute("Vui lòng chọn {0}")]
        public const string MB2 = "MB2{0}";

        [LabelAttribute("{0} phải có giá trị")]
        public const string MB3 = "MB3{0}";

        /// <summary>
        /// MB4 attaches its first argument directly to the prefix but puts an underscore before the
        /// second: "A" and "B" give "MB4A_B".
        /// </summary>
        [LabelAttribute("{0} phải có giá trị nếu {1} có giá trị")]
        public const string MB4 = "MB4{0}_{1}";

        [LabelAttribute("{0} có giá trị không hợp lệ")]
        public const string MB5 = "MB5{0}";

        [LabelAttribute("{0} phải lớn hơn 0")]
        public const string MB6 = "MB6{0}";

        /// <summary>
        /// Several later MB keys put an underscore after the prefix, so MB7 with "Qty" and 10 gives
        /// "MB7_Qty_10". Both key styles sit side by side in this region.
        /// </summary>
        [LabelAttribute("{0} phải nhỏ hơn hoặc bằng {1}")]
        public const string MB7 = "MB7_{0}_{1}";

        [LabelAttribute("{0} phải lớn hơn hoặc bằng 0")]
        public const string MB8 = "MB8{0}";

        [LabelAttribute("{0} không đúng định dạng email")]
        public const string MB10 = "MB10{0}";

        [LabelAttribute("{0} phải lớn hơn {1}")]
        public const string MB11 = "MB11_{0}_{1}";

        [LabelAttribute("{0} phải lớn hơn hoặc bằng {1}")]
        public const string MB12 = "MB12_{0}_{1}";

        /// <summary>
        /// Three arguments in key order. The label places {1} and {2} as the two comparison values
        /// around the field named by {0}.
        /// </summary>
        [LabelAttribute("{0} phải lớn hơn {1} và nhỏ hơn {2}")]
        public const string MB13 = "MB13_{0}_{1}_{2}";

        [LabelAttribute("{0} không đúng định dạng")]
        public const string MB14 = "MB14{0}";

        [LabelAttribute("{0} không được chứa các khoảng trắng liên tiếp")]
        public const string MB15 = "MB15{0}";

        [LabelAttribute("{0} không được chứa ký tự đặc biệt/có dấu")]
        public const string MB16 = "MB16{0}";

        [LabelAttribute("{0} không được bằng {1}")]
        public const string MB17 = "MB17{0}_{1}";

        [LabelAttribute("{0} không được lớn hơn {1}")]
        public const string MB18 = "MB18_{0}_{1}";

        [LabelAttribute("{0} phải nhỏ hơn {1} ký tự")]
        public const string MB19 = "MB19_{0}_{1}";

        [LabelAttribute("{0} phải lớn hơn {1} ký tự")]
        public const string MB20 = "MB20_{0}_{1}";

        /// <summary>
        /// The label places {1} and {2} as the two character counts and {0} as the field.
        /// </summary>
        [LabelAttribute("{0} phải từ {1} đến {2} ký tự")]
        public const string MB21 = "MB21_{0}_{1}_{2}";

        [LabelAttribute("{0} không đúng định dạng giờ")]
        public const string MB22 = "MB22_{0}";

        [LabelAttribute("{0} không đúng định dạng ngày")]
        public const string MB23 = "MB23_{0}";

        [LabelAttribute("{0} phải là số nguyên và nhỏ hơn {1}")]
        public const string MB24 = "MB24_{0}_{1}";

        [LabelAttribute("{0} phải lớn hơn ngày hiện tại")]
        public const string MB25 = "MB25_{0}";

        [LabelAttribute("{0} không hợp lệ, phải gồm 6 ký tự trở lên")]
        public const string MB26 = "MB26_{0}";
        /// <summary>
        /// MB9 is declared after MB26. Declaration order does not matter to Data.
        /// </summary>
        [LabelAttribute("You must select at least one type: Customer or Supplier")]
        public const string MB9 = "MB9";
        #endregion
        #region Module Costing
        /// <summary>
        /// Costing-region keys are plain except M40, which takes two arguments, and M41, which
        /// takes one.
        /// </summary>
        [LabelAttribute("Mã tài khoản đã tồn tại")]
        public const string M36 = "M36";

        [LabelAttribute("Không tìm thấy giá trị Wastage tương ứng")]
        public const string M38 = "M38";

        [LabelAttribute("Không tìm thấy giá trị Wastage AOP tương ứng")]
        public const string M39 = "M39";

        /// <summary>
        /// Two placeholders. The label wraps {1} in &lt;b&gt; tags, so the second argument appears
        /// bold when shown as HTML.
        /// </summary>
        [LabelAttribute("No Wastage value corresponding to {0} code: <b>{1}</b> was found")]
        public const string M40 = "M40_{0}_{1}";

        [LabelAttribute("Costing của năm <b>{0}</b> đã tồn tại, vui lòng kiểm tra lại")]
        public const string M41 = "M41_{0}";

        [LabelAttribute("Vui lòng cấu hình All-Part của Cut Panel trước khi tạo Costing Configuration")]
        public const string M42 = "M42";
        #endregion

        #region Plan
        /// <summary>
        /// M92 and ERP_M92 further down have different values, "M92" and "ERP_M92_{0}_{1}", so both
        /// fit in Data as separate keys.
        /// </summary>
        [LabelAttribute("The total account is limit exceeded. Please contact with ERP Admin to support")]
        public const string M92 = "M92";
        #endregion

        #region Status Message
        /// <summary>
        /// The key equals the field name, as with CompanyExistedAdmin and CompanyInValid below, so
        /// Code and key coincide.
        /// </summary>
        [LabelAttribute("Vui lòng nhập mật khẩu")]
        public const string PasswordIsRequired = "PasswordIsRequired";

        [LabelAttribute("Công ty này đã có quản trị")]
        public const string CompanyExistedAdmin = "CompanyExistedAdmin";

        [LabelAttribute("Công ty không hợp lệ")]
        public const string CompanyInValid = "CompanyInValid";

        //Master Data
        [LabelAttribute("{0} đã tồn tại")]
        public const string MS33 = "MS33{0}";

        /// <summary>
        /// MS33 and MS34 attach the argument directly to the prefix: MS34 with "Code" gives
        /// "MS34Code".
        /// </summary>
        [LabelAttribute("{0} đã trùng nhau")]
        public const string MS34 = "MS34{0}";

        [LabelAttribute("Dữ liệu bị trùng lặp vui lòng kiểm tra lại")]
        public const string MS35 = "MS35";

        [LabelAttribute("{0} đã được Apply All")]
        public const string MS36 = "MS36{0}";

        [LabelAttribute("Không thể Apply All vì đã có {0} khác được tạo")]
        public const string MS37 = "MS37{0}";

        [LabelAttribute("Sample Size đã có sự thay đổi")]
        public const string MS38 = "MS38";

        [LabelAttribute("Cập nhật cấu hình {0} thành công")]
        public const string MS65 = "MS65{0}";

        [LabelAttribute("Bạn không có quyền cập nhật cấu hình {0}")]
        public const string MS66 = "MS66{0}";

        [LabelAttribute("Cập nhật không đúng người dùng hiện thời")]
        public const string MS67 = "MS67";

        [LabelAttribute("Mật khẩu nhập lại chưa trùng khớp")]
        public const string MS68 = "MS68";

        [LabelAttribute("Mật khẩu cũ không đúng")]
        public const string MS69 = "MS69";

        [LabelAttribute("Mật khẩu <b>{0}</b> quá yếu. Vui lòng chọn mật khẩu khác")]
        public const string MS70 = "MS70{0}";

        [LabelAttribute("Không thể chỉnh sửa tài khoản này")]
        public const string MS71 = "MS71";

        [LabelAttribute("Không thể xóa tài khoản này")]
        public const string MS72 = "MS72";


        /// <summary>
        /// Two arguments with no separator between them or after the prefix: "A" and "B" give
        /// "MS73AB". This differs from the underscore-separated keys elsewhere.
        /// </summary>
        [LabelAttribute("Không thể cập nhật do tài khoản cấp cha {0} đã có tài khoản {1}")]
        public const string MS73 = "MS73{0}{1}";

        [LabelAttribute("Không thể tạo tài khoản cấp dưới của {0}. Vui lòng khởi tạo theo đúng đối tượng.")]
        public const string MS74 = "MS74{0}";

        [LabelAttribute("Không thể sửa mã, tài khoản cha hoặc nghị định vì tài khoản đã được cấu hình là tài khoản quỹ")]
        public const string MS80 = "MS80";

        [LabelAttribute("Bạn không có quyền sửa nhãn {0}")]
        public const string MS87 = "MS87{0}";

        [LabelAttribute("Bạn không thể thay đổi Công ty")]
        public const string MS89 = "MS89";

        [LabelAttribute("Bạn không có quyền chỉnh sửa quyền cho tài khoản {0}")]
        public const string MS110 = "MS110{0}";

        [LabelAttribute("Bạn không thể cập nhật quyền cho chính mình")]
        public const string MS111 = "MS111";

        [LabelAttribute("Bạn không có quyền thao tác với đơn hàng này")]
        public const string MS113 = "MS113";

        [LabelAttribute("Không thể thực hiện vì bạn đã {0} đơn hàng này rồi")]
        public const string MS114 = "MS114{0}";

        [LabelAttribute("Không thể nhận đơn hàng vì đơn vị khác đã xác nhận")]
        public const string MS115 = "MS115";

        /// <summary>
        /// Field name and value differ here. Data holds this label under "MS115{0}" with Code
        /// "MS115_1", while MS115 holds the plain key "MS115".
        /// </summary>
        [LabelAttribute("Không thể nhận đơn hàng {0} vì đơn vị khác đã xác nhận")]
        public const string MS115_1 = "MS115{0}";

        [LabelAttribute("Mật khẩu không chính xác. Vui lòng thử lại!!!")]
        public const string MS142 = "MS142";

        /// <summary>
        /// The key has no placeholder while the label takes a count as {0}. MS144 below has the
        /// same shape.
        /// </summary>
        [LabelAttribute("Tài khoản này đã bị khóa vì đã đăng nhập không đúng mật khẩu quá {0} lần")]
        public const string MS143 = "MS143";

        [LabelAttribute("Tài khoản không hợp lệ. Bạn còn {0} lần đăng nhập")]
        public const string MS144 = "MS144";

        [LabelAttribute("Your password reset link has expired!")]
        public const string MS145 = "MS145";

        [LabelAttribute("Tài khoản không hợp lệ.")]
        public const string MS146 = "MS146";

        [LabelAttribute("Email của tài khoản không hợp lệ. Bạn vui lòng liên hệ với quản lý!")]
        public const string MS147 = "MS147";

        [LabelAttribute("Bạn đã gửi yêu cầu lấy lại mật khẩu. Vui lòng kiểm tra mail!")]
        public const string MS148 = "MS148";
        #endregion

        #region Document
        /// <summary>
        /// All keys in the Document region are plain and equal to their field names.
        /// </summary>
        [LabelAttribute("Không có bản ghi nào được thêm  mới")]
        public const string MD31 = "MD31";

        [LabelAttribute("Mã phiếu hoặc Số phiếu không trùng với cầu hình hiện tại.")]
        public const string MD48 = "MD48";

        [LabelAttribute("Loại phiếu này đang được cấu hình nhập tay. Vui lòng cấu hình sinh tự động trước khi thêm mới")]
        public const string MD59 = "MD59";
        #endregion

        #region Notification
        /// <summary>
        /// M11 and M12 are parallel plain keys whose labels differ only in the verb.
        /// </summary>
        [LabelAttribute("Không thể cập nhật thông báo này. Vì đây là thông báo được tạo tự động")]
        public const string M11 = "M11";

        [LabelAttribute("Không thể xóa thông báo này. Vì đây là thông báo được tạo tự động")]
        public const string M12 = "M12";
        #endregion

        #region ERP
        /// <summary>
        /// M9 is plain. M10, M13 and M14 attach their first argument directly to the prefix, and
        /// M13 puts an underscore before its second.
        /// </summary>
        [LabelAttribute("Vui lòng nhập đầy đủ dữ liệu trên lưới")]
        public const string M9 = "M9";

        [LabelAttribute("Vui lòng nhập {0} đầy đủ ở trên lưới")]
        public const string M10 = "M10{0}";

        [LabelAttribute("Vui lòng nhập <b>{0}</b> đầy đủ ở lưới <b>{1}</b>")]
        public const string M13 = "M13{0}_{1}";

        [LabelAttribute("AOP đang có giới hạn tối đa là <b>{0}</b>. Vui lòng bỏ giới hạn tối đa")]
        public const string M14 = "M14{0}";

        [LabelAttribute("Vui lòng nhập chi tiết sản phẩm trên lưới")]
        public const string ERP_1 = "ERP_1";

        [LabelAttribute("Nơi nhập và xuất hàng không được trùng nhau")]
        public const string ERP_2 = "ERP_2";

        /// <summary>
        /// ERP_M1 to ERP_M6 keep keys equal to their field names, although their labels take {0}.
        /// </summary>
        [LabelAttribute("Đơn hàng: {0} đang chờ duyệt.")]
        public const string ERP_M1 = "ERP_M1";

        [LabelAttribute("Đơn hàng: {0} đã được duyệt.")]
        public const string ERP_M2 = "ERP_M2";

        [LabelAttribute("Yêu cầu chỉnh sửa đơn hàng {0} đang chờ duyệt")]
        public const string ERP_M3 = "ERP_M3";

        [LabelAttribute("Yêu cầu chỉnh sửa đơn hàng {0} đã được duyệt")]
        public const string ERP_M4 = "ERP_M4";

        [LabelAttribute("Thông tin vải <b>{0}</b> của khách yêu cầu đã được cập nhật. Vui lòng tải lại form.")]
        public const string ERP_M5 = "ERP_M5";

        [LabelAttribute("Thông tin vải <b>{0}</b> của khách yêu cầu đã được Purchasing nhận. Vui lòng tải lại form.")]
        public const string ERP_M6 = "ERP_M6";

        /// <summary>
        /// ERP_M7 to ERP_M9 take one underscore-separated argument: ERP_M7 with "SW01" gives
        /// "ERP_M7_SW01".
        /// </summary>
        [LabelAttribute("Swatch Request <b>{0}</b> đã bị thay đổi thông tin. Vui lòng tải lại form trước khi chỉnh sửa")]
        public const string ERP_M7 = "ERP_M7_{0}";

        [LabelAttribute("Development Request <b>{0}</b> đã bị thay đổi thông tin. Vui lòng tải lại form trước khi chỉnh sửa")]
        public const string ERP_M8 = "ERP_M8_{0}";

        [LabelAttribute("LAB-DIP Request <b>{0}</b> đã bị thay đổi thông tin. Vui lòng tải lại form trước khi chỉnh sửa")]
        public const string ERP_M9 = "ERP_M9_{0}";

        [LabelAttribute("Vui lòng chọn Fabric Supplier trước khi chọn trạng thái khách hàng duyệt")]
        public const string ERP_M10 = "ERP_M10";

        [LabelAttribute("Không thể tạo mới CMP request khi mà Style này đã có CMP request trước đó rồi. Vui lòng theo dõi trạng thái CMP gần đây nhất.")]
        public const string ERP_M11 = "ERP_M11";

        [LabelAttribute("Không tìm thấy CMP request này. Vui lòng kiểm tra lại.")]
        public const string ERP_M12 = "ERP_M12";

        [LabelAttribute("Vui lòng nhập ít nhất một công đoạn trước khi gửi lại cho MER.")]
        public const string ERP_M13 = "ERP_M13";

        [LabelAttribute("Vui lòng nhập ít nhất một {0} Supplier trước khi gửi lại cho MER.")]
        public const string ERP_M14 = "ERP_M14_{0}";

        [LabelAttribute("Không thể tạo mới POM request khi mà Style này đã có POM request trước đó rồi. Vui lòng theo dõi trạng thái POM gần đây nhất.")]
        public const string ERP_M15 = "ERP_M15";

        [LabelAttribute("Không tìm thấy POM request này. Vui lòng kiểm tra lại.")]
        public const string ERP_M16 = "ERP_M16";

        [LabelAttribute("Không tìm thấy thông tin (Order, Customer, Season) để tạo Costing Sheet. Vui lòng kiểm tra lại.")]
        public const string ERP_M17 = "ERP_M17";

        [LabelAttribute("{0} find not found because it does not exist in database.")]
        public const string ERP_M18 = "ERP_M18_{0}";

        [LabelAttribute("Không thể cập nhật lại thông tin Artwork <b>{0}</b> vì đã được tái sử dụng")]
        public const string ERP_M19 = "ERP_M19_{0}";

        [LabelAttribute("Đã tồn tại Artwork {0}")]
        public const string ERP_M20 = "ERP_M20_{0}";

        [LabelAttribute("Chưa tồn tại Artwork")]
        public const string ERP_M21 = "ERP_M21";

        [LabelAttribute("Không thể cập nhật do nhập trùng Artwork {0} Length:{1} Width: {2} Height: {3} No Of Color: {4}")]
        public const string ERP_M22 = "ERP_M22_{0}_{1}_{2}_{3}";

        [LabelAttribute("Không tìm thấy nội dung cần thực hiện kiểm tra Artwork")]
        public const string ERP_M23 = "ERP_M23";

        [LabelAttribute("The artwork photo already exists in this Treatment Section")]
        public const string ERP_M24 = "ERP_M24";

        /// <summary>
        /// Separate key from ERP_M24: "ERP_M24_1_{0}" formatted with "T" gives "ERP_M24_1_T". Code
        /// here is "ERP_M24_1".
        /// </summary>
        [LabelAttribute("The artwork photo already exists in this Treatment Section: {0}")]
        public const string ERP_M24_1 = "ERP_M24_1_{0}";

        [LabelAttribute("Request was Finished or Rejected, you cannot add a comment")]
        public const string ERP_M26 = "ERP_M26";

        /// <summary>
        /// Three arguments, each bolded in the label. {1} and {2} are the two bounds placed around
        /// {0}.
        /// </summary>
        [LabelAttribute("<b>{0}</b> phải có giá trị lớn hơn hoặc bằng <b>{1}</b> và nhỏ hơn hoặc bằng <b>{2}</b>")]
        public const string ERP_M27 = "ERP_M27_{0}_{1}_{2}";

        [LabelAttribute("Please enter value Grading Extend of Garment Kind <b>{0}</b>")]
        public const string ERP_M28 = "ERP_M28_{0}";

        [LabelAttribute("Vui lòng chọn đúng mẫu tệp Excel đã quy định")]
        public const string ERP_M29 = "ERP_M29";

        /// <summary>
        /// The limit appears only as {0}: "ERP_M30_{0}" formatted with 500 gives "ERP_M30_500".
        /// </summary>
        [LabelAttribute("Số lượng bản ghi vượt quá {0}")]
        public const string ERP_M30 = "ERP_M30_{0}";

        [LabelAttribute("Vui lòng chọn 'Product Type' của Style trước khi duyệt đơn hàng")]
        public const string ERP_M32 = "ERP_M32";

        [LabelAttribute("Vui lòng chọn <b>'{0}'</b> trên lưới")]
        public const string ERP_M33 = "ERP_M33_{0}";

        /// <summary>
        /// ERP_M34 and ERP_M62 below share the same three argument slots: a kind, then a bolded
        /// code, then a bolded ship type.
        /// </summary>
        [LabelAttribute("{0} <b>{1}</b> with ship type <b>{2}</b> cannot find MOQ info")]
        public const string ERP_M34 = "ERP_M34_{0}_{1}_{2}";

        [LabelAttribute("Vui lòng nhập đầy đủ số lượng ở trên lưới")]
        public const string ERP_M35 = "ERP_M35";

        [LabelAttribute("Số lượng trên lưới không được nhập giá trị âm")]
        public const string ERP_M36 = "ERP_M36";

        [LabelAttribute("Vui lòng chọn Treatment")]
        public const string ERP_M37 = "ERP_M37";

        [LabelAttribute("Vui lòng nhập Size cho loại Same for All Size")]
        public const string ERP_M38 = "ERP_M38";

        [LabelAttribute("Kiểu dữ liệu của Size phải lớn hơn 0")]
        public const string ERP_M39 = "ERP_M39";

        [LabelAttribute("Vui lòng nhập Size cho loại Breakdown By Size")]
        public const string ERP_M40 = "ERP_M40";

        [LabelAttribute("Request liền trước đã nhập liệu nên không thể thực hiện lưu")]
        public const string ERP_M41 = "ERP_M41";

        [LabelAttribute("Số lượng tổng Pass và Defect không được lơn hơn Actual")]
        public const string ERP_M42 = "ERP_M42";

        [LabelAttribute("Không thể nhập được Actual khi request chưa có Input")]
        public const string ERP_M43 = "ERP_M43";

        [LabelAttribute("Không thể nhập được Output khi request chưa có Actual")]
        public const string ERP_M44 = "ERP_M44";

        [LabelAttribute("Số lượng đặt hàng đang dưới MOQ cho phép")]
        public const string ERP_M45 = "ERP_M45";

        [LabelAttribute("Tech-pack info is required. Please attach tech-pack file.")]
        public const string ERP_M46 = "ERP_M46";

        [LabelAttribute("Please choose at least one feature type option (POM or Cut Panel)")]
        public const string ERP_M47 = "ERP_M47";

        [LabelAttribute("Không thể xử lý request khi <b>Cut Panel</b> của rating Fabric chưa hoàn thành")]
        public const string ERP_M48 = "ERP_M48";

        [LabelAttribute("Không thể tạo Change Request khi mà đơn hàng <b>{0}</b> không phải do bạn tạo!")]
        public const string ERP_M49 = "ERP_M49_{0}";

        [LabelAttribute("Vui lòng kiểm tra lại Total trong lưới List For Packing")]
        public const string ERP_M50 = "ERP_M50";

        [LabelAttribute("Vui lòng thêm <b>Destination</b> trước khi gửi đi")]
        public const string ERP_M51 = "ERP_M51";

        [LabelAttribute("Vui lòng thêm đầy đủ thông tin của Shipment Code: <b>{0}</b> trước khi gửi đi")]
        public const string ERP_M52 = "ERP_M52_{0}";

        [LabelAttribute("Không thể Approved vì đơn hàng đã được sent to shipping")]
        public const string ERP_M54 = "ERP_M54";

        [LabelAttribute("You cannot update info of order, because was order sent to Shipping")]
        public const string ERP_M56 = "ERP_M56";

        [LabelAttribute("Không thể sửa Warehouse: <b>{0}</b> vì đã được sử dụng và sent to shipping trong đơn hàng")]
        public const string ERP_M58 = "ERP_M58_{0}";

        [LabelAttribute("The order quantity of {0} <b>{1}</b> with ship type <b>{2}</b> is below the MOQ allowed")]
        public const string ERP_M62 = "ERP_M62_{0}_{1}_{2}";

        [LabelAttribute("{0} đã {1} Tech-pack file của đơn hàng: <b>{2}<b/>.")]
        public const string ERP_M59 = "ERP_M59_{0}_{1}_{2}";

        [LabelAttribute("{0} đã hủy PO#: <b>{1}<b/>.")]
        public const string ERP_M96 = "ERP_M96_{0}_{1}";

        [LabelAttribute("Bạn chưa hoàn thành hết request (Vui lòng check pass/fail cho Hand Feel và Color Shade)")]
        public const string ERP_M97 = "ERP_M97";

        [LabelAttribute("Vui lòng chọn đầy đủ các group Hand Feel")]
        public const string ERP_M98 = "ERP_M98";

        /// <summary>
        /// Declared after ERP_M98 although its number is lower. Data is unaffected by declaration
        /// order.
        /// </summary>
        [LabelAttribute("Không thể xóa <b>{0}</b> vì đã được sử dụng trong <b>{1}</b>")]
        public const string ERP_M61 = "ERP_M61_{0}_{1}";

        [LabelAttribute("Vui lòng chọn Drop")]
        public const string ERP_M63 = "ERP_M63";

        [LabelAttribute("Trim được chọn để copy có Fabric Type không được chọn ở Fabric")]
        public const string ERP_M65 = "ERP_M65";

        [LabelAttribute("Không thể Reuse Treament {0} do chưa chọn Reuse Fabric")]
        public const string ERP_M64 = "ERP_M64_{0}";

        /// <summary>
        /// The label uses {1} before {0}. string.Format fills placeholders by index, not by
        /// position, so arguments are still passed in key order.
        /// </summary>
        [LabelAttribute("Không thể kết thúc Development# này do {1} <b>{0}</b> chưa được Finance duyệt")]
        public const string ERP_M66 = "ERP_M66_{0}_{1}";

        [LabelAttribute("Không thể Cancel vì Request đã được Accepted")]
        public const string ERP_M67 = "ERP_M67";

        [LabelAttribute("Supplier Code: <b>{0}</b> chưa được Finance duyệt giá")]
        public const string ERP_M68 = "ERP_M68_{0}";

        [LabelAttribute("Chưa được Finance duyệt giá")]
        public const string ERP_M69 = "ERP_M69";

        [LabelAttribute("Vui lòng chọn dữ liệu: Fabric, Trim, CMP, POM, Treatment để thực hiện Reuse/Copy")]
        public const string ERP_M71 = "ERP_M71";

        [LabelAttribute("Đã có dữ liệu {0} bị xóa khi mà đã được Pur nhận xử lý")]
        public const string ERP_M73 = "ERP_M73_{0}";

        [LabelAttribute("Không thể Approve vì có giá chưa được tick Approved")]
        public const string ERP_M74 = "ERP_M74";

        [LabelAttribute("Không thể Reject vì các giá đều được tick Approved")]
        public const string ERP_M75 = "ERP_M75";

        [LabelAttribute("Không thể Send To Finance vì có giá bị reject chưa được thay đổi")]
        public const string ERP_M76 = "ERP_M76";

        /// <summary>
        /// Two arguments in key order, both unbolded in the label.
        /// </summary>
        [LabelAttribute("Không thể bỏ {0} vì đã có {1} được xử lý")]
        public const string ERP_M88 = "ERP_M88_{0}_{1}";

        [LabelAttribute("Fabric {0} đã được gửi đi để xử lý nên không thể bỏ Sent To BOM")]
        public const string ERP_M90 = "ERP_M90_{0}";
        /// <summary>
        /// ERP_M901 is its own key, "ERP_M901_{0}". ERP_M90 formatted with "1X" would give
        /// "ERP_M90_1X", which differs because of the underscore.
        /// </summary>
        [LabelAttribute("Trim {0} đã được gửi đi để xử lý nên không thể bỏ Sent To BOM")]
        public const string ERP_M901 = "ERP_M901_{0}";

        [LabelAttribute("Please select at least one {0} to send to Purch")]
        public const string ERP_M91 = "ERP_M91_{0}";


        [LabelAttribute("Unable to send to Purch because {0} {1} missing Labdip information")]
        public const string ERP_M92 = "ERP_M92_{0}_{1}";


        [LabelAttribute("Không thể kích hoạt rating do chưa hoàn thành")]
        public const string ERP_M94 = "ERP_M94";


        [LabelAttribute("The rating cannot be changed because existing treatments have been sent to the BOM")]
        public const string ERP_M95 = "ERP_M95";


        /// <summary>
        /// Two bolded arguments, in the same order in key and label. ERP_T2 below has the same
        /// shape.
        /// </summary>
        [LabelAttribute("<b>{0}</b> không phù hợp do <b>{1}</b> không có giá trị")]
        public const string ERP_T1 = "ERP_T1_{0}_{1}";


        [LabelAttribute("<b>{0}</b> và <b>{1}</b> bị trùng lặp")]
        public const string ERP_T2 = "ERP_T2_{0}_{1}";


        /// <summary>
        /// PO_1 to PO_3 are confirmation prompts with one argument each. PO_4, PO_5 and PO_7 to
        /// PO_10 also take arguments, while PO_6 does not.
        /// </summary>
        [LabelAttribute("Are you sure you want <b>Send</b> Order: {0} to Mer?")]
        public const string PO_1 = "PO_1_{0}";


        [LabelAttribute("Are you sure you want <b>Reject</b> Order: {0}?")]
        public const string PO_2 = "PO_2_{0}";


        [LabelAttribute("Are you sure you want <b>Approve</b> Order: {0}?")]
        public const string PO_3 = "PO_3_{0}";


        [LabelAttribute("Phiếu <b>{0}</b> không tồn tại hoặc trạng thái không hợp lệ để approve")]
        public const string PO_4 = "PO_4_{0}";


        [LabelAttribute("Rejected <b>{0}</b> successfully")]
        public const string PO_5 = "PO_5_{0}";


        /// <summary>
        /// Plain key "PO_6". It differs from FA_6's value "PO_6_{0}_{1}", so the two are separate
        /// entries in Data.
        /// </summary>
        [LabelAttribute("Không tìm thấy phiếu yêu cầu chỉnh sửa để duyệt")]
        public const string PO_6 = "PO_6";


        [LabelAttribute("Đơn hàng <b>{0}</b> sẽ quay lại trạng thái lưu tạm để bạn tiếp tục chỉnh sửa.")]
        public const string PO_7 = "PO_7_{0}";


        [LabelAttribute("Fabric Type <b>{0}</b> is already exists. Please select another type.")]
        public const string PO_8 = "PO_8_{0}";


        [LabelAttribute("Fabric Type <b>{0}</b> - <b>{1}</b> is already exists. Please select another type.")]
        public const string PO_9 = "PO_9_{0}_{1}";


        [LabelAttribute("Trim <b>{0}</b> find not found Lab-dip code in system. Please check and process Lab-dip of Fabric before do this.")]
        public const string PO_10 = "PO_10_{0}";


        //Fabric và Trim Supplier Activite
        [LabelAttribute("Are you sure you want <b>Send</b> {0} {1} to {2}?")]
        public const string FA_1 = "FA_1_{0}_{1}_{2}";


        /// <summary>
        /// Three arguments in key order. The label bolds {0}.
        /// </summary>
        [LabelAttribute("Are you sure you want <b>{0}</b> {1}: {2}?")]
        public const string FA_2 = "FA_2_{0}_{1}_{2}";


        [LabelAttribute("{0} <b>{1}</b> successfully")]
        public const string FA_4 = "FA_4_{0}_{1}";


        [LabelAttribute("Không tìm thấy phiếu yêu cầu chỉnh sửa để duyệt")]
        public const string FA_5 = "FA_5";


        /// <summary>
        /// The field is named FA_6 but its value starts with PO_6. Data stores this label under
        /// "PO_6_{0}_{1}" with Code "FA_6", so a lookup built from the FA_ prefix would not find
        /// it.
        /// </summary>
        [LabelAttribute("{0} <b>{1}</b> sẽ quay lại trạng thái lưu tạm để bạn tiếp tục chỉnh sửa.")]
        public const string FA_6 = "PO_6_{0}_{1}";


        /// <summary>
        /// Five placeholders in both key and label, numbered {0} to {4} in the same order.
        /// </summary>
        [LabelAttribute("{0} <b>{1}</b> find not found {2} in system. Please check and process {3} of {4} before do this.")]
        public const string FA_8 = "FA_8_{0}_{1}_{2}_{3}_{4}";


        /// <summary>
        /// UA_1 takes one bolded argument, while UA_2 to UA_5 are plain keys.
        /// </summary>
        [LabelAttribute("Không thể cập nhật phiếu yêu cầu chỉnh sửa khi đơn hàng <b>{0}</b> đang ở trạng thái 'Draft'")]
        public const string UA_1 = "UA_1_{0}";


        [LabelAttribute("Style này không được tìm thấy")]
        public const string UA_2 = "UA_2";


        [LabelAttribute("Style thuộc đơn hàng chưa được duyệt nên không thể chỉnh sửa tiếp")]
        public const string UA_3 = "UA_3";


        [LabelAttribute("Bạn chắc chắn muốn gửi đơn cho Merchandiser")]
        public const string UA_4 = "UA_4";


        [LabelAttribute("Bạn chắc chắn muốn hoàn thành đơn hàng")]
        public const string UA_5 = "UA_5";


        //Swatch Request
        [LabelAttribute("Are you sure you want <b>Accept</b> Request: {0}")]
        public const string SW_1 = "SW_1_{0}";


        /// <summary>
        /// SW_1 to SW_5 are prompts with one argument each, which fills the request slot in every
        /// label.
        /// </summary>
        [LabelAttribute("Are you sure you want <b>Reject</b> Request: {0}")]
        public const string SW_2 = "SW_2_{0}";


        [LabelAttribute("Are you sure you want <b>Finish</b> Request: {0}")]
        public const string SW_3 = "SW_3_{0}";


        [LabelAttribute("Are you sure you want <b>Sent</b> Request: {0} To QA")]
        public const string SW_4 = "SW_4_{0}";


        [LabelAttribute("Are you sure you want <b>Sent</b> Request: {0} To Sample")]
        public const string SW_5 = "SW_5_{0}";


        /// <summary>
        /// Plain key. The label names the two compared fields in bold and takes no argument.
        /// </summary>
        [LabelAttribute("<b>From</b> is not allowed to be greater than <b>To</b>")]
        public const string SL_1 = "SL_1";


        [LabelAttribute("Rating of <b>{0}</b> is required.")]
        public const string TW_1 = "TW_1_{0}";


        [LabelAttribute("Consumption of <b>{0}</b> is required.")]
        public const string TW_2 = "TW_2_{0}";


        [LabelAttribute("Efficiency of <b>{0}</b> is required.")]
        public const string TW_3 = "TW_3_{0}";

        [LabelAttribute("Shade band of <b>{0}</b> is required.</b>")]
        public const string LD_1 = "LD_1_{0}";


        /// <summary>
        /// Two arguments, both bolded in the label, in key order.
        /// </summary>
        [LabelAttribute("Shade band <b>{0}</b> existed on pantone: <b>{1}</b>. Please check again.")]
        public const string LD_2 = "LD_2_{0}_{1}";


        [LabelAttribute("Vui lòng chọn Shade band trước khi chọn trạng thái khách hàng.")]
        public const string LD_3 = "LD_3";


        //Costing
        [LabelAttribute("You have not set the exchange rate")]
        public const string T_1 = "T_1";


        /// <summary>
        /// The T series uses plain keys, except T_18, which takes one argument.
        /// </summary>
        [LabelAttribute("You have not set the costing sheet configuration")]
        public const string T_2 = "T_2";


        [LabelAttribute("Are you sure you want to send costing to <b>Client</b>?")]
        public const string T_3 = "T_3";


        [LabelAttribute("Are you sure you want to send costing to <b>Finance</b>?")]
        public const string T_6 = "T_6";


        [LabelAttribute("Are you sure you want to reject this costing?")]
        public const string T_7 = "T_7";


        [LabelAttribute("Are you sure you want to approve this costing?")]
        public const string T_8 = "T_8";


        [LabelAttribute("Are you sure you want to update customer status is Canceled?")]
        public const string T_11 = "T_11";


        [LabelAttribute("Are you sure you want to update customer status is Approved?")]
        public const string T_12 = "T_12";


        [LabelAttribute("Are you sure you want to update customer status is Reject?")]
        public const string T_13 = "T_13";


        /// <summary>
        /// Plain key. The 100 appears only in the label text and is not a value this class checks.
        /// </summary>
        [LabelAttribute("Margin (%) must have a value less than 100")]
        public const string T_14 = "T_14";


        [LabelAttribute("CMP item already exists in BOM Summary")]
        public const string T_15 = "T_15";


        [LabelAttribute("POM item already exists in BOM Summary")]
        public const string T_16 = "T_16";


        [LabelAttribute("Please check Surcharge & Surcharge Currency")]
        public const string T_17 = "T_17";


        [LabelAttribute("{0} already exists")]
        public const string T_18 = "T_18_{0}";
        #endregion

        /// <summary>
        /// Declared after the region end. Regions only fold the editor view, so ERP_M89 is
        /// collected into Data like the rest.
        /// </summary>
        [LabelAttribute("UnitId đã bị trùng, vui lòng kiểm tra lại")]
        public const string ERP_M89 = "ERP_M89";

        [LabelAttribute("Không thể sửa vì dữ liệu đã được sử dụng")]
        public const string ACC_M4 = "ACC_M4";

        [LabelAttribute("You must Save Style & {0} before create rating request")]
        public const string ERP_M70 = "ERP_M70_{0}";

        [LabelAttribute("Bạn không có quyền gửi sang Finance")]
        public const string ERP_M72 = "ERP_M72";

        [LabelAttribute("The maximum number of Code has been reached. Please contact your IT administrator for help!")]
        public const string ERP_M77 = "ERP_M77";

        [LabelAttribute("Can not send to production, sections are not finished yet!")]
        public const string ERP_M78 = "ERP_M78";

        [LabelAttribute("Bạn không thể <b>SWITCH TO DEVELOP</b> vì đã tạo LAB-DIP trước đó")]
        public const string ERP_M79 = "ERP_M79";

        [LabelAttribute("Không thể Send To Finance vì tất cả giá đã được Approve và chưa hết hạn")]
        public const string ERP_M80 = "ERP_M80";

        [LabelAttribute("Request# <b>{0}</b> cần duyệt giá.")]
        public const string ERP_M81 = "ERP_M81_{0}";

        [LabelAttribute("Bạn không thể chỉnh sửa, giá vẫn còn hiệu lực (chưa hết hạn)")]
        public const string ERP_M82 = "ERP_M82";

        [LabelAttribute("Chỉ được thao tác chức năng này khi trạng thái là: <b>{0}</b>")]
        public const string ERP_M83 = "ERP_M83_{0}";

        [LabelAttribute("Không thể chỉnh sửa Unit: {0} vì đã được sử dụng trong Item Transactions")]
        public const string ERP_M84 = "ERP_M84_{0}";

        [LabelAttribute("Request# <b>{0}</b> đã được Finance {1}.")]
        public const string ERP_M85 = "ERP_M85_{0}_{1}";

        [LabelAttribute("Không thể chọn {0} vì đã hết hạn")]
        public const string ERP_M86 = "ERP_M86_{0}";

        [LabelAttribute("Vui lòng chọn tài khoản {0} con cuối cùng khi tạo Phiếu thu/Phiếu chi")]
        public const string ERP_M87 = "ERP_M87_{0}";

        [LabelAttribute("Vui lòng chọn ít nhất một Station trên lưới")]
        public const string ERP_M93 = "ERP_M93";

        [LabelAttribute("Vui lòng chọn tài khoản cấp thấp nhất")]
        public const string ACC_M1 = "ACC_M1";

        [LabelAttribute("Fabric Supplier# <b>{0}</b> ở lưới chưa tồn tại ở kho")]
        public const string ACC_M2 = "ACC_M2_{0}";

        [LabelAttribute("Fabric Supplier# <b>{0}</b> ở lưới chưa có item")]
        public const string ACC_M3 = "ACC_M3_{0}";

        //Purchasing
        [LabelAttribute("Are you sure you want to send master fabric <b>{0}</b> to Finance?")]
        public const string PO_M1 = "PO_M1_{0}";

        [LabelAttribute("Are you sure you want to clone master fabric <b>{0}</b>")]
        public const string PO_M11 = "PO_M11_{0}";

        [LabelAttribute("Are you sure you want to accept master fabric <b>{0}</b>?")]
        public const string PO_M2 = "PO_M2_{0}";

        [LabelAttribute("Are you sure you want to reject master fabric <b>{0}</b>?")]
        public const string PO_M3 = "PO_M3_{0}";

        [LabelAttribute("Are you sure you want to approve master fabric <b>{0}</b>?")]
        public const string PO_M4 = "PO_M4_{0}";

        [LabelAttribute("Are you sure you want to remove combine master fabric <b>{0}</b>?")]
        public const string PO_M5 = "PO_M5_{0}";

        [LabelAttribute("Bạn không thể combine PO có trạng thái: <b>{0}</b>")]
        public const string PO_M6 = "PO_M6_{0}";

        [LabelAttribute("Bạn không thể cập nhật, do PO đã được gửi đi")]
        public const string PO_M7 = "PO_M7";

        [LabelAttribute("Không thể thực hiện khi Shipping Sample {0} đã được gửi đi")]
        public const string PO_M8 = "PO_M8_{0}";

        [LabelAttribute("Không thể thực hiện khi Shipping Sample {0} đã được nhận xử lý")]
        public const string PO_M9 = "PO_M9_{0}";

        [LabelAttribute("LOT {0} đã được xử lý gửi lại. Không thể thực hiện tiếp tục")]
        public const string PO_M10 = "PO_M10_{0}";

        [LabelAttribute("Vui lòng chọn Remake hoặc Send Skip Shipping Sample Request")]
        public const string PO_M12 = "PO_M12";

        [LabelAttribute("Vui lòng chọn 'Keep Current LOT Name' hoặc 'Change LOT Name'")]
        public const string PO_M13 = "PO_M13";

        [LabelAttribute("Không thể xóa LOT mà được sao chép đi cùng LOT Sent Again!")]
        public const string PO_M14 = "PO_M14";

        [LabelAttribute("Không thể thực hiện gửi Fabric Shipping Sample Request khi mà không có dữ liệu về LOT")]
        public const string PO_M15 = "PO_M15";

        [LabelAttribute("Không tìm thấy Fabric Shipping Sample Request cần được gửi đi sang QA Fabric")]
        public const string PO_M16 = "PO_M16";

        [LabelAttribute("Không tìm thấy Fabric Shipping Sample Request cần được gửi đi Receiving")]
        public const string PO_M17 = "PO_M17";

        [LabelAttribute("Không thể tạo thêm request khi mà vẫn còn request ở trạng thái Draft")]
        public const string PO_M18 = "PO_M18";

        /// <summary>
        /// The label places {1} before {0}. string.Format maps by index, so the key order stays {0}
        /// then {1}. PO_M22 below does the same.
        /// </summary>
        [LabelAttribute("Không thể {1} LOT {0} khi mà đã gửi cho QA")]
        public const string PO_M19 = "PO_M19_{0}_{1}";

        [LabelAttribute("Không thể {1} LOT {0} khi mà được Purch gửi sang")]
        public const string PO_M20 = "PO_M20_{0}_{1}";

        /// <summary>
        /// The field name PO_WH_1 differs from its value's prefix "PO_WH1_". Data keys the label as
        /// "PO_WH1_{0}_{1}", while Code is "PO_WH_1".
        /// </summary>
        [LabelAttribute("Vui lòng nhập {0} là Alphabet {1} chữ cái")]
        public const string PO_WH_1 = "PO_WH1_{0}_{1}";

        [LabelAttribute("Không thể {0} của LOT {1} khi mà chưa được WH nhận.")]
        public const string PO_M21 = "PO_M21_{0}_{1}";

        [LabelAttribute("Không thể {1} Roll {0} khi mà đã gửi cho QA")]
        public const string PO_M22 = "PO_M22_{0}_{1}";

        [LabelAttribute("Không thể thực hiện Inspection khi chưa có Roll nào được chọn gửi QA hoặc LOT chưa Received")]
        public const string PO_M23 = "PO_M23";

        [LabelAttribute("Bạn đang skip test cho Physical và Blanket")]
        public const string PO_M24 = "PO_M24";

        [LabelAttribute("Không thể chỉnh sửa Activated của {0} vì {1} đã bị Deactivated")]
        public const string PO_M25 = "PO_M25_{0}_{1}";

        [LabelAttribute("Không thể thực hiện tạo mẫu lỗi khi không phải đang ở trạng thái kiểm lại")]
        public const string PO_M26 = "PO_M26";

        [LabelAttribute("Không thể Send To QA khi mà chưa kiểm các LOT {0}")]
        public const string PO_M27 = "PO_M27_{0}";

        [LabelAttribute("Không thể Send To QA khi mà LOT {0} còn {1} Roll chưa kiểm")]
        public const string PO_M28 = "PO_M28_{0}_{1}";

        [LabelAttribute("Không thể thực hiện kiểm khi Request này đã được gửi đi cho QA")]
        public const string PO_M29 = "PO_M29";

        [LabelAttribute("Khoảng MOQ không đồng nhất giữa các shipmode, vui lòng nhập lại")]
        public const string PO_M30 = "PO_M30";

        /// <summary>
        /// Both arguments attach to the prefix with no separator: "3" and "L1" give "PO_M313L1".
        /// </summary>
        [LabelAttribute("Roll {0} của LOT {1} đã tồn tại ở một request khác nên không thể cập nhật")]
        public const string PO_M31 = "PO_M31{0}{1}";

        [LabelAttribute("Please enter Unit Price and Surcharge Fee For Type {0}")]
        public const string PO_M32 = "PO_M32{0}";

        [LabelAttribute("Please enter Pantone of Fabric Name {0}")]
        public const string PO_M33 = "PO_M33{0}";

        [LabelAttribute("Please enter Pantone of Trim Name {0}")]
        public const string PO_M331 = "PO_M331{0}";

        [LabelAttribute("Không tìm thấy thông tin LOT")]
        public const string PO_M34 = "PO_M34";

        [LabelAttribute("Không thể thực hiện kiểm do Lot {0} đã được gửi đi")]
        public const string PO_M35 = "PO_M35{0}";

        /// <summary>
        /// Two arguments in key order: {0} fills the LOT slot and {1} the roll-count slot.
        /// </summary>
        [LabelAttribute("Không thể Send To QA khi mà LOT {0} đã kiểm vượt quá {1} Roll")]
        public const string PO_M36 = "PO_M36_{0}_{1}";

        [LabelAttribute("Không thể thực hiện kiểm thêm do LOT {0} đã được kiểm đủ")]
        public const string PO_M38 = "PO_M38{0}";

        [LabelAttribute("Không thể thực hiện gửi QA do LOT {0} chưa được kiểm")]
        public const string PO_M39 = "PO_M39{0}";

        [LabelAttribute("Vui lòng xóa hết Data Detail trước khi thực hiện Copy")]
        public const string PO_M40 = "PO_M40";

        [LabelAttribute("Standard được chọn không có Details để Copy")]
        public const string PO_M41 = "PO_M41";

        /// <summary>
        /// Same no-separator style with two arguments. PO_M43 below follows it as well.
        /// </summary>
        [LabelAttribute("Không thể {0} vì {1}")]
        public const string PO_M42 = "PO_M42{0}{1}";

        [LabelAttribute("Không thể gửi {0} vì {1} cần phải nhập")]
        public const string PO_M43 = "PO_M43{0}{1}";

        [LabelAttribute("Are you sure you want to send master trim <b>{0}</b> to Finance?")]
        public const string PO_MT1 = "PO_MT1_{0}";

        [LabelAttribute("Are you sure you want to clone master trim <b>{0}</b>")]
        public const string PO_MT11 = "PO_MT11_{0}";

        [LabelAttribute("Are you sure you want to accept master trim <b>{0}</b>?")]
        public const string PO_MT2 = "PO_MT2_{0}";

        [LabelAttribute("Are you sure you want to reject master trim <b>{0}</b>?")]
        public const string PO_MT3 = "PO_MT3_{0}";

        [LabelAttribute("Are you sure you want to approve master trim <b>{0}</b>?")]
        public const string PO_MT4 = "PO_MT4_{0}";

        [LabelAttribute("Are you sure you want to remove combine master trim <b>{0}</b>?")]
        public const string PO_MT5 = "PO_MT5_{0}";

        [LabelAttribute("Không thể thực hiện Receiving Trim {0} Do đã được nhận trước đó rồi.")]
        public const string PO_MT6 = "PO_MT6_{0}";

        [LabelAttribute("Không thể thực hiện Reuse do Style {0} đang được thực hiện.")]
        public const string PO_MT7 = "PO_MT7_{0}";

        [LabelAttribute("Không thể thực hiện Reuse do Style {0} đã được thực hiện.")]
        public const string PO_MT8 = "PO_MT8_{0}";

        [LabelAttribute("Không thể thực hiện Inspection do không có Roll nào được chọn để gửi đi")]
        public const string PO_MT9 = "PO_MT9";

        [LabelAttribute("Vui lòng thực hiện cấu hình loại tiền cho master group trước khi thực hiện thao tác này")]
        public const string PO_MT10 = "PO_MT10";

        [LabelAttribute("Không thể Cancel PO Trong Group này vì Master <b>{0}</b> đã không còn ở trạng thái Draft")]
        public const string PO_MT12 = "PO_MT12_{0}";

        [LabelAttribute("Không thể Merge Group vì Master <b>{0}</b> đã không còn ở trạng thái Draft")]
        public const string PO_MT13 = "PO_MT13_{0}";

        [LabelAttribute("Không thể Merge Group vì Master <b>{0}</b> không có Group trùng L/D Code_Option Actual")]
        public const string PO_MT14 = "PO_MT14_{0}";

        /// <summary>
        /// Three arguments in key order. The label places {0} and {1} together before "because" and
        /// {2} after it.
        /// </summary>
        [LabelAttribute("Unable to perform Reuse Treatment {0} {1} because {2} may have been Deactivated")]
        public const string PO_MT15 = "PO_MT15_{0}_{1}_{2}";

        [LabelAttribute("{0} {1} due to being in {2} state")]
        public const string PO_MT16 = "PO_MT16_{0}_{1}_{2}";

        [LabelAttribute("Unable to perform {0} because style {1} is locked")]
        public const string PO_MT17 = "PO_MT17_{0}_{1}";

        /// <summary>
        /// PO_MT_16 and PO_MT16 differ by an underscore and by argument count ("PO_MT_16_{0}_{1}"
        /// against "PO_MT16_{0}_{1}_{2}"), so they are distinct keys.
        /// </summary>
        [LabelAttribute("Bạn có muốn chuyển hết roll trong pallet {0} qua pallet {1}?")]
        public const string PO_MT_16 = "PO_MT_16_{0}_{1}";

        [LabelAttribute("Bạn muốn gán pallet {0} vào location {1}?")]
        public const string PO_MT_17 = "PO_MT_17_{0}_{1}";

        /// <summary>
        /// Three arguments in key order, filling the two pallet slots and the location slot as the
        /// label orders them.
        /// </summary>
        [LabelAttribute("Bạn muốn gỡ pallet {0} ra khỏi location {1} và gán pallet {2} vào?")]
        public const string PO_MT18 = "PO_MT18_{0}_{1}_{2}";

        /// <summary>
        /// Filled once during Const's type initialization by GetLabelsHelper, and always complete
        /// by the time Data is read. Reading a const field does not depend on it, since those
        /// values are compiled into callers. If GetLabelsHelper throws, the runtime raises
        /// TypeInitializationException, and Const's static state stays unusable for the process.
        /// </summary>
        public static Dictionary<string, LabelAttribute> Data = GetLabelsHelper();

        /// <summary>
        /// Maps each labeled field's value to its LabelAttribute after stamping the field name into
        /// Code. Traced for CORE_17: the field has one LabelAttribute, Code becomes "CORE_17", and
        /// the entry is stored under "CORE_17_{0}". Two labeled fields with equal values would make
        /// ToDictionary throw.
        /// </summary>
        protected static Dictionary<string, LabelAttribute> GetLabelsHelper()
        {
            // GetFields with no binding flags returns public instance and static fields. Here that
            // means the const fields and Data itself. Data has no attribute, so it is filtered out
            // before GetValue is called on it while it is still unassigned.
            return typeof(Const).GetFields()
                .Select(f =>
                {
                    // Reflection builds new attribute objects on each GetCustomAttributes call.
                    // The Code set below is therefore kept only on the instance that goes into
                    // Data, not in the field's metadata.
                    var attributes = f.GetCustomAttributes(true);
                    // Unlabeled constants such as AT or the colour codes return null here, and the
                    // Where that follows removes them.
                    if (attributes.Length == 0) { return null; }
                    // Takes the first attribute. Each attributed field in Const carries exactly
                    // one, a LabelAttribute, which this cast relies on. A different first
                    // attribute would leave la null, and the next line would throw.
                    var la = attributes[0] as LabelAttribute;
                    // Code records the field name, which can differ from the value, as FA_6 and
                    // PO_WH_1 show. The dictionary key keeps the value.
                    la.Code = f.Name;
                    // The anonymous pair keeps the FieldInfo, so the const value can still be read
                    // for the key after filtering.
                    return new { f, la };
                })
                .Where(fla => fla != null)
                .ToDictionary(fla => fla.f.GetValue(null).ToString(), fla => fla.la);
        }

        /// <summary>
        /// Holds a label text and, once GetLabelsHelper has run, the name of the field it was found
        /// on. No AttributeUsage is declared, so the defaults apply: it can target any element and
        /// allows one instance per element.
        /// </summary>
        public class LabelAttribute : System.Attribute, ILabel
        {
            /// <summary>
            /// The text given in the attribute usage is stored unchanged, placeholders included.
            /// Formatting it is left to whoever reads Value.
            /// </summary>
            public LabelAttribute(string value)
            {
                this.Value = value;
            }
            /// <summary>
            /// The setter is private, so after construction only code inside this class can change
            /// Value.
            /// </summary>
            public string Value { get; private set; }

            /// <summary>
            /// The setter is public so that GetLabelsHelper can fill Code after the attribute
            /// object exists. An attribute's constructor receives no reference to the member it
            /// decorates.
            /// </summary>
            public string Code { get; set; }
        }
    }
}
