/*
 * Defines the permission catalogue as public integer constants, each tagged with a Permission
 * attribute whose Name is its display label, and builds a runtime list of those attributes by
 * reflection. The first use of the class's static members fills List through GetPermissions.
 * GetPermissions walks the public fields, takes each field's attribute and stamps it with the
 * constant's value as PermissionId. Get and GetPermissionOfCompany only read that shared List: one
 * filters it by session type, the other inner-joins it against the permission ids that
 * PackageServiceModule returns for a company. The integer value, not the field name or the Name
 * text, is what the company join matches on, and many Name texts repeat from group to group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core.Web;

namespace Core.Business.Entities
{
    /// <summary>
    /// Holds constants plus the static list built from them, with no instance state. Because the
    /// members are const, code that uses a constant such as P_2800 gets the number compiled in.
    /// Changing a value here therefore needs dependent code rebuilt, and it also changes the
    /// PermissionId that GetPermissionOfCompany matches against the company's items.
    /// </summary>
    public class Per
    {
        /// <summary>
        /// Every permission below has the same shape: a public const int whose value is the
        /// permission id, preceded by one Permission attribute carrying the label. GetPermissions
        /// finds a field only if it is public and has an attribute, so a const without the
        /// attribute never reaches List and a non-public one is never seen. In this group Xem is
        /// view, then Thêm (add) 2, Sửa (edit) 3, Xóa (delete) 4 and Khóa (lock) 5.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_1 = 1;
        [Permission(Name = "Thêm")]
        public const int P_2 = 2;
        [Permission(Name = "Sửa")]
        public const int P_3 = 3;
        [Permission(Name = "Xóa")]
        public const int P_4 = 4;
        [Permission(Name = "Khóa")]
        public const int P_5 = 5;
        /// <summary>
        /// Gán quyền (assign permissions) is declared with ids 1 to 5 but uses 18. Nothing in
        /// GetPermissions records which group a field sits in, so the grouping in the source has no
        /// effect at runtime.
        /// </summary>
        [Permission(Name = "Gán quyền")]
        public const int P_18 = 18;
        /// <summary>
        /// The rest of this group uses unrelated five-digit ids: 14500, 20901 to 20904 and 21200.
        /// Nothing here checks that an id is unused. A reused number would give two List entries
        /// with the same PermissionId, and GetPermissionOfCompany would then return both for one
        /// matching item.
        /// </summary>
        [Permission(Name = "Tự sửa mật khẩu")]
        public const int P_14500 = 14500;
        [Permission(Name = "Sao chép")]
        public const int P_20901 = 20901;
        [Permission(Name = "Thay thế")]
        public const int P_20902 = 20902;
        [Permission(Name = "Xem Công ty")]
        public const int P_20903 = 20903;
        [Permission(Name = "Reset đăng nhập")]
        public const int P_20904 = 20904;
        [Permission(Name = "Cập nhật")]
        public const int P_21200 = 21200;

        /// <summary>
        /// A second view/add/edit/delete/lock group at 6 to 10, with the same labels as the first.
        /// A label alone therefore cannot identify a List entry; only PermissionId can.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_6 = 6;
        [Permission(Name = "Thêm")]
        public const int P_7 = 7;
        [Permission(Name = "Sửa")]
        public const int P_8 = 8;
        [Permission(Name = "Xóa")]
        public const int P_9 = 9;
        [Permission(Name = "Khóa")]
        public const int P_10 = 10;

        /// <summary>
        /// Group 11 to 16 has the four usual actions plus Gán mã phiếu (assign voucher code) at 15
        /// and a second Gán quyền at 16. That entry differs from the one at 18 by id only, not by
        /// label.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_11 = 11;
        [Permission(Name = "Thêm")]
        public const int P_12 = 12;
        [Permission(Name = "Sửa")]
        public const int P_13 = 13;
        [Permission(Name = "Xóa")]
        public const int P_14 = 14;
        [Permission(Name = "Gán mã phiếu")]
        public const int P_15 = 15;
        [Permission(Name = "Gán quyền")]
        public const int P_16 = 16;

        /// <summary>
        /// Group at 17, 19, 20 and 21. The number 18 between them is taken by the Gán quyền member
        /// of the first group, so this group's edit and delete sit one higher than a plain
        /// base-plus-offset layout would put them.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_17 = 17;
        [Permission(Name = "Thêm")]
        public const int P_19 = 19;
        [Permission(Name = "Sửa")]
        public const int P_20 = 20;
        [Permission(Name = "Xóa")]
        public const int P_21 = 21;

        /// <summary>
        /// From here most groups use a base-plus-offset layout: Xem takes a round base and Thêm,
        /// Sửa and Xóa take base+1, +2 and +3. Base 2800, for example, gives 2800, 2801, 2802 and
        /// 2803. No code reads this pattern; it only keeps the ids readable.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_2800 = 2800;
        [Permission(Name = "Thêm")]
        public const int P_2801 = 2801;
        [Permission(Name = "Sửa")]
        public const int P_2802 = 2802;
        [Permission(Name = "Xóa")]
        public const int P_2803 = 2803;

        /// <summary>
        /// Three single permissions: two Sửa entries at 11400 and 11500, which have the same label
        /// and differ only by id, and Theo dõi nhân viên (track staff) at 21000.
        /// </summary>
        [Permission(Name = "Sửa")]
        public const int P_11400 = 11400;
        [Permission(Name = "Sửa")]
        public const int P_11500 = 11500;
        [Permission(Name = "Theo dõi nhân viên")]
        public const int P_21000 = 21000;

        /// <summary>
        /// Làm mới dữ liệu (refresh data) stands alone at 16600, with no view or edit partner.
        /// </summary>
        [Permission(Name = "Làm mới dữ liệu")]
        public const int P_16600 = 16600;

        /// <summary>
        /// Two Xem entries at 21800 and 21801. Here offset 1 is a second view rather than an add,
        /// so code must not infer an action from the last digit of an id.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_21800 = 21800;
        [Permission(Name = "Xem")]
        public const int P_21801 = 21801;

        /// <summary>
        /// Base 22600 with the standard offsets: view 22600, add 22601, edit 22602, delete 22603.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_22600 = 22600;
        [Permission(Name = "Thêm")]
        public const int P_22601 = 22601;
        [Permission(Name = "Sửa")]
        public const int P_22602 = 22602;
        [Permission(Name = "Xóa")]
        public const int P_22603 = 22603;

        /// <summary>
        /// Base 23000 with the standard offsets 0 to 3.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_23000 = 23000;
        [Permission(Name = "Thêm")]
        public const int P_23001 = 23001;
        [Permission(Name = "Sửa")]
        public const int P_23002 = 23002;
        [Permission(Name = "Xóa")]
        public const int P_23003 = 23003;

        /// <summary>
        /// Base 122000 is a six-digit id; the values here are far below int's limit, so
        /// Convert.ToInt32 in GetPermissions reads them without loss.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_122000 = 122000;
        [Permission(Name = "Thêm")]
        public const int P_122001 = 122001;
        [Permission(Name = "Sửa")]
        public const int P_122002 = 122002;
        [Permission(Name = "Xóa")]
        public const int P_122003 = 122003;

        /// <summary>
        /// Bases 34010 and 34020 are ten apart. That leaves offsets 4 to 9 after each four-action
        /// group free for extra actions, which later groups use.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_34010 = 34010;
        [Permission(Name = "Thêm")]
        public const int P_34011 = 34011;
        [Permission(Name = "Sửa")]
        public const int P_34012 = 34012;
        [Permission(Name = "Xóa")]
        public const int P_34013 = 34013;

        [Permission(Name = "Xem")]
        public const int P_34020 = 34020;
        [Permission(Name = "Thêm")]
        public const int P_34021 = 34021;
        [Permission(Name = "Sửa")]
        public const int P_34022 = 34022;
        [Permission(Name = "Xóa")]
        public const int P_34023 = 34023;

        /// <summary>
        /// Base 35000 with offsets 0 to 3.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_35000 = 35000;
        [Permission(Name = "Thêm")]
        public const int P_35001 = 35001;
        [Permission(Name = "Sửa")]
        public const int P_35002 = 35002;
        [Permission(Name = "Xóa")]
        public const int P_35003 = 35003;

        /// <summary>
        /// Base 301000 with offsets 0 to 3.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_301000 = 301000;
        [Permission(Name = "Thêm")]
        public const int P_301001 = 301001;
        [Permission(Name = "Sửa")]
        public const int P_301002 = 301002;
        [Permission(Name = "Xóa")]
        public const int P_301003 = 301003;

        /// <summary>
        /// Bases 924000, 925000 and 926000 are consecutive thousands, each with the four standard
        /// actions.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_924000 = 924000;
        [Permission(Name = "Thêm")]
        public const int P_924001 = 924001;
        [Permission(Name = "Sửa")]
        public const int P_924002 = 924002;
        [Permission(Name = "Xóa")]
        public const int P_924003 = 924003;

        [Permission(Name = "Xem")]
        public const int P_925000 = 925000;
        [Permission(Name = "Thêm")]
        public const int P_925001 = 925001;
        [Permission(Name = "Sửa")]
        public const int P_925002 = 925002;
        [Permission(Name = "Xóa")]
        public const int P_925003 = 925003;

        [Permission(Name = "Xem")]
        public const int P_926000 = 926000;
        [Permission(Name = "Thêm")]
        public const int P_926001 = 926001;
        [Permission(Name = "Sửa")]
        public const int P_926002 = 926002;
        [Permission(Name = "Xóa")]
        public const int P_926003 = 926003;

        /// <summary>
        /// Base 967000 with offsets 0 to 3.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_967000 = 967000;
        [Permission(Name = "Thêm")]
        public const int P_967001 = 967001;
        [Permission(Name = "Sửa")]
        public const int P_967002 = 967002;
        [Permission(Name = "Xóa")]
        public const int P_967003 = 967003;

        /// <summary>
        /// The 1000xx bases start here and step by 10, except 100015. That group starts just after
        /// 100013, leaving only 100014 between it and the 100010 group. An extra action for the
        /// 100010 group at offset 5 would collide with 100015.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100000 = 100000;
        [Permission(Name = "Thêm")]
        public const int P_100001 = 100001;
        [Permission(Name = "Sửa")]
        public const int P_100002 = 100002;
        [Permission(Name = "Xóa")]
        public const int P_100003 = 100003;

        [Permission(Name = "Xem")]
        public const int P_100010 = 100010;
        [Permission(Name = "Thêm")]
        public const int P_100011 = 100011;
        [Permission(Name = "Sửa")]
        public const int P_100012 = 100012;
        [Permission(Name = "Xóa")]
        public const int P_100013 = 100013;

        /// <summary>
        /// Base 100015 with offsets 0 to 3, ending at 100018. The next base, 100020, leaves 100019
        /// as its only free slot.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100015 = 100015;
        [Permission(Name = "Thêm")]
        public const int P_100016 = 100016;
        [Permission(Name = "Sửa")]
        public const int P_100017 = 100017;
        [Permission(Name = "Xóa")]
        public const int P_100018 = 100018;

        [Permission(Name = "Xem")]
        public const int P_100020 = 100020;
        [Permission(Name = "Thêm")]
        public const int P_100021 = 100021;
        [Permission(Name = "Sửa")]
        public const int P_100022 = 100022;
        [Permission(Name = "Xóa")]
        public const int P_100023 = 100023;

        /// <summary>
        /// Base 100030 is declared before 100130, which is declared before 100040. Source order is
        /// unrelated to id order. List takes its order from GetFields, which does not promise
        /// declaration order, so callers should not depend on where an entry sits in List.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100030 = 100030;
        [Permission(Name = "Thêm")]
        public const int P_100031 = 100031;
        [Permission(Name = "Sửa")]
        public const int P_100032 = 100032;
        [Permission(Name = "Xóa")]
        public const int P_100033 = 100033;

        /// <summary>
        /// Base 100130 sits outside the run of 1000x0 bases around it; its four actions are 100130
        /// to 100133.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100130 = 100130;
        [Permission(Name = "Thêm")]
        public const int P_100131 = 100131;
        [Permission(Name = "Sửa")]
        public const int P_100132 = 100132;
        [Permission(Name = "Xóa")]
        public const int P_100133 = 100133;

        /// <summary>
        /// Bases 100040 to 100100 each use offsets 0 to 3, with no entries at offsets 4 to 9.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100040 = 100040;
        [Permission(Name = "Thêm")]
        public const int P_100041 = 100041;
        [Permission(Name = "Sửa")]
        public const int P_100042 = 100042;
        [Permission(Name = "Xóa")]
        public const int P_100043 = 100043;

        [Permission(Name = "Xem")]
        public const int P_100050 = 100050;
        [Permission(Name = "Thêm")]
        public const int P_100051 = 100051;
        [Permission(Name = "Sửa")]
        public const int P_100052 = 100052;
        [Permission(Name = "Xóa")]
        public const int P_100053 = 100053;

        [Permission(Name = "Xem")]
        public const int P_100070 = 100070;
        [Permission(Name = "Thêm")]
        public const int P_100071 = 100071;
        [Permission(Name = "Sửa")]
        public const int P_100072 = 100072;
        [Permission(Name = "Xóa")]
        public const int P_100073 = 100073;

        [Permission(Name = "Xem")]
        public const int P_100080 = 100080;
        [Permission(Name = "Thêm")]
        public const int P_100081 = 100081;
        [Permission(Name = "Sửa")]
        public const int P_100082 = 100082;
        [Permission(Name = "Xóa")]
        public const int P_100083 = 100083;

        [Permission(Name = "Xem")]
        public const int P_100090 = 100090;
        [Permission(Name = "Thêm")]
        public const int P_100091 = 100091;
        [Permission(Name = "Sửa")]
        public const int P_100092 = 100092;
        [Permission(Name = "Xóa")]
        public const int P_100093 = 100093;

        [Permission(Name = "Xem")]
        public const int P_100100 = 100100;
        [Permission(Name = "Thêm")]
        public const int P_100101 = 100101;
        [Permission(Name = "Sửa")]
        public const int P_100102 = 100102;
        [Permission(Name = "Xóa")]
        public const int P_100103 = 100103;

        /// <summary>
        /// Bases 100200 to 100260 each use the four standard actions; there is no base 100210 in
        /// this run.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100200 = 100200;
        [Permission(Name = "Thêm")]
        public const int P_100201 = 100201;
        [Permission(Name = "Sửa")]
        public const int P_100202 = 100202;
        [Permission(Name = "Xóa")]
        public const int P_100203 = 100203;

        [Permission(Name = "Xem")]
        public const int P_100220 = 100220;
        [Permission(Name = "Thêm")]
        public const int P_100221 = 100221;
        [Permission(Name = "Sửa")]
        public const int P_100222 = 100222;
        [Permission(Name = "Xóa")]
        public const int P_100223 = 100223;

        [Permission(Name = "Xem")]
        public const int P_100230 = 100230;
        [Permission(Name = "Thêm")]
        public const int P_100231 = 100231;
        [Permission(Name = "Sửa")]
        public const int P_100232 = 100232;
        [Permission(Name = "Xóa")]
        public const int P_100233 = 100233;

        [Permission(Name = "Xem")]
        public const int P_100240 = 100240;
        [Permission(Name = "Thêm")]
        public const int P_100241 = 100241;
        [Permission(Name = "Sửa")]
        public const int P_100242 = 100242;
        [Permission(Name = "Xóa")]
        public const int P_100243 = 100243;

        [Permission(Name = "Xem")]
        public const int P_100250 = 100250;
        [Permission(Name = "Thêm")]
        public const int P_100251 = 100251;
        [Permission(Name = "Sửa")]
        public const int P_100252 = 100252;
        [Permission(Name = "Xóa")]
        public const int P_100253 = 100253;

        [Permission(Name = "Xem")]
        public const int P_100260 = 100260;
        [Permission(Name = "Thêm")]
        public const int P_100261 = 100261;
        [Permission(Name = "Sửa")]
        public const int P_100262 = 100262;
        [Permission(Name = "Xóa")]
        public const int P_100263 = 100263;

        /// <summary>
        /// Base 100270 adds Download Excel at offset 4 (100274), the first slot after the four
        /// standard actions.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100270 = 100270;
        [Permission(Name = "Thêm")]
        public const int P_100271 = 100271;
        [Permission(Name = "Sửa")]
        public const int P_100272 = 100272;
        [Permission(Name = "Xóa")]
        public const int P_100273 = 100273;
        [Permission(Name = "Download Excel")]
        public const int P_100274 = 100274;

        [Permission(Name = "Xem")]
        public const int P_100280 = 100280;
        [Permission(Name = "Thêm")]
        public const int P_100281 = 100281;
        [Permission(Name = "Sửa")]
        public const int P_100282 = 100282;
        [Permission(Name = "Xóa")]
        public const int P_100283 = 100283;

        [Permission(Name = "Xem")]
        public const int P_100290 = 100290;
        [Permission(Name = "Thêm")]
        public const int P_100291 = 100291;
        [Permission(Name = "Sửa")]
        public const int P_100292 = 100292;
        [Permission(Name = "Xóa")]
        public const int P_100293 = 100293;

        /// <summary>
        /// Base 100300 fills offsets 4 to 9 with extra actions, from Send Price To Finance at
        /// 100304 to Download Master Report at 100309, so every slot up to the next base 100310 is
        /// taken.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100300 = 100300;
        [Permission(Name = "Thêm")]
        public const int P_100301 = 100301;
        [Permission(Name = "Sửa")]
        public const int P_100302 = 100302;
        [Permission(Name = "Xóa")]
        public const int P_100303 = 100303;
        [Permission(Name = "Send Price To Finance")]
        public const int P_100304 = 100304;
        [Permission(Name = "Reset Request")]
        public const int P_100305 = 100305;
        [Permission(Name = "Download Excel")]
        public const int P_100306 = 100306;
        [Permission(Name = "Receive Notification")]
        public const int P_100307 = 100307;
        [Permission(Name = "View Master Report")]
        public const int P_100308 = 100308;
        [Permission(Name = "Download Master Report")]
        public const int P_100309 = 100309;
        /// <summary>
        /// Fabric Master Price uses 1003001, a seven-digit id whose digits begin with the group
        /// base 100300; slots 100304 to 100309 are already taken. It fits easily in int and is read
        /// like any other value.
        /// </summary>
        [Permission(Name = "Fabric Master Price")]
        public const int P_1003001 = 1003001;

        /// <summary>
        /// Bases 100310 to 100350 return to the plain four-action layout.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100310 = 100310;
        [Permission(Name = "Thêm")]
        public const int P_100311 = 100311;
        [Permission(Name = "Sửa")]
        public const int P_100312 = 100312;
        [Permission(Name = "Xóa")]
        public const int P_100313 = 100313;

        [Permission(Name = "Xem")]
        public const int P_100320 = 100320;
        [Permission(Name = "Thêm")]
        public const int P_100321 = 100321;
        [Permission(Name = "Sửa")]
        public const int P_100322 = 100322;
        [Permission(Name = "Xóa")]
        public const int P_100323 = 100323;

        [Permission(Name = "Xem")]
        public const int P_100330 = 100330;
        [Permission(Name = "Thêm")]
        public const int P_100331 = 100331;
        [Permission(Name = "Sửa")]
        public const int P_100332 = 100332;
        [Permission(Name = "Xóa")]
        public const int P_100333 = 100333;

        [Permission(Name = "Xem")]
        public const int P_100340 = 100340;
        [Permission(Name = "Thêm")]
        public const int P_100341 = 100341;
        [Permission(Name = "Sửa")]
        public const int P_100342 = 100342;
        [Permission(Name = "Xóa")]
        public const int P_100343 = 100343;

        [Permission(Name = "Xem")]
        public const int P_100350 = 100350;
        [Permission(Name = "Thêm")]
        public const int P_100351 = 100351;
        [Permission(Name = "Sửa")]
        public const int P_100352 = 100352;
        [Permission(Name = "Xóa")]
        public const int P_100353 = 100353;

        /// <summary>
        /// From 100360 the groups have only Xem at offset 0 and Sửa at offset 2. Offset 1 stays
        /// unused, so edit stays at base+2 as in the four-action groups; for example 100360 and
        /// 100362.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100360 = 100360;
        [Permission(Name = "Sửa")]
        public const int P_100362 = 100362;

        [Permission(Name = "Xem")]
        public const int P_100370 = 100370;
        [Permission(Name = "Sửa")]
        public const int P_100372 = 100372;

        [Permission(Name = "Xem")]
        public const int P_100380 = 100380;
        [Permission(Name = "Sửa")]
        public const int P_100382 = 100382;

        [Permission(Name = "Xem")]
        public const int P_100390 = 100390;
        [Permission(Name = "Sửa")]
        public const int P_100392 = 100392;

        [Permission(Name = "Xem")]
        public const int P_100400 = 100400;
        [Permission(Name = "Sửa")]
        public const int P_100402 = 100402;

        [Permission(Name = "Xem")]
        public const int P_100410 = 100410;
        [Permission(Name = "Sửa")]
        public const int P_100412 = 100412;

        /// <summary>
        /// Base 100510 is declared between 100410 and 100420 and uses the same view/edit pair,
        /// 100510 and 100512.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100510 = 100510;
        [Permission(Name = "Sửa")]
        public const int P_100512 = 100512;

        [Permission(Name = "Xem")]
        public const int P_100420 = 100420;
        [Permission(Name = "Sửa")]
        public const int P_100422 = 100422;

        [Permission(Name = "Xem")]
        public const int P_100430 = 100430;
        [Permission(Name = "Sửa")]
        public const int P_100432 = 100432;

        [Permission(Name = "Xem")]
        public const int P_100440 = 100440;
        [Permission(Name = "Sửa")]
        public const int P_100442 = 100442;

        /// <summary>
        /// QA at 100443 extends the 100440 view/edit pair at offset 3, the slot the four-action
        /// groups give to Xóa.
        /// </summary>
        [Permission(Name = "QA")]
        public const int P_100443 = 100443;

        /// <summary>
        /// The group around 100600 mixes role-like labels (Client, Manager) and actions with Xem
        /// 100607 and Sửa 100608. Ids 100602, 100603 and 100611 are unused. 100610 and 100612
        /// belong to a separate group declared later, so one group's ids need not be contiguous or
        /// stay in their own decade.
        /// </summary>
        [Permission(Name = "Client")]
        public const int P_100600 = 100600;
        [Permission(Name = "Tech-pack")]
        public const int P_100601 = 100601;
        [Permission(Name = "Cancel Mer Status")]
        public const int P_100604 = 100604;
        [Permission(Name = "Mer (Accept/Reject Order)")]
        public const int P_100605 = 100605;
        [Permission(Name = "Manager")]
        public const int P_100606 = 100606;
        [Permission(Name = "Xem")]
        public const int P_100607 = 100607;
        [Permission(Name = "Sửa")]
        public const int P_100608 = 100608;
        [Permission(Name = "Reuse Style#")]
        public const int P_100609 = 100609;
        /// <summary>
        /// View Original Qty at 100613 and Cancel Repeat Style at 100614 fall in the same decade as
        /// the separate 100610 group.
        /// </summary>
        [Permission(Name = "View Original Qty")]
        public const int P_100613 = 100613;
        [Permission(Name = "Cancel Repeat Style")]
        public const int P_100614 = 100614;

        /// <summary>
        /// This group starts at Thêm 100701 with no entry at 100700. It has two Xem entries, at
        /// 100704 and 100706, that only their numbers tell apart; 100703 is unused.
        /// </summary>
        [Permission(Name = "Thêm")]
        public const int P_100701 = 100701;
        [Permission(Name = "Sửa")]
        public const int P_100702 = 100702;
        [Permission(Name = "Xem")]
        public const int P_100704 = 100704;
        [Permission(Name = "Accept/Reject Change Request")]
        public const int P_100705 = 100705;
        [Permission(Name = "Xem")]
        public const int P_100706 = 100706;

        /// <summary>
        /// The 100610 view/edit pair is declared after the 100700 group. Its ids interleave with
        /// 100613 and 100614 from the 100600 group.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100610 = 100610;
        [Permission(Name = "Sửa")]
        public const int P_100612 = 100612;

        /// <summary>
        /// Bases 100810 to 100840 use the four standard actions.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100810 = 100810;
        [Permission(Name = "Thêm")]
        public const int P_100811 = 100811;
        [Permission(Name = "Sửa")]
        public const int P_100812 = 100812;
        [Permission(Name = "Xóa")]
        public const int P_100813 = 100813;

        [Permission(Name = "Xem")]
        public const int P_100820 = 100820;
        [Permission(Name = "Thêm")]
        public const int P_100821 = 100821;
        [Permission(Name = "Sửa")]
        public const int P_100822 = 100822;
        [Permission(Name = "Xóa")]
        public const int P_100823 = 100823;

        [Permission(Name = "Xem")]
        public const int P_100830 = 100830;
        [Permission(Name = "Thêm")]
        public const int P_100831 = 100831;
        [Permission(Name = "Sửa")]
        public const int P_100832 = 100832;
        [Permission(Name = "Xóa")]
        public const int P_100833 = 100833;

        [Permission(Name = "Xem")]
        public const int P_100840 = 100840;
        [Permission(Name = "Thêm")]
        public const int P_100841 = 100841;
        [Permission(Name = "Sửa")]
        public const int P_100842 = 100842;
        [Permission(Name = "Xóa")]
        public const int P_100843 = 100843;
        /// <summary>
        /// Download Excel at offset 4 (100844) extends the 100840 group in the same way as 100274
        /// does for 100270.
        /// </summary>
        [Permission(Name = "Download Excel")]
        public const int P_100844 = 100844;

        /// <summary>
        /// Base 100850 repeats the extra-action layout of base 100300, with the same labels at
        /// offsets 4 to 9. It ends in Trim Master Price at 1008501, whose digits begin with 100850.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100850 = 100850;
        [Permission(Name = "Thêm")]
        public const int P_100851 = 100851;
        [Permission(Name = "Sửa")]
        public const int P_100852 = 100852;
        [Permission(Name = "Xóa")]
        public const int P_100853 = 100853;
        [Permission(Name = "Send Price To Finance")]
        public const int P_100854 = 100854;
        [Permission(Name = "Reset Request")]
        public const int P_100855 = 100855;
        [Permission(Name = "Download Excel")]
        public const int P_100856 = 100856;
        [Permission(Name = "Receive Notification")]
        public const int P_100857 = 100857;
        [Permission(Name = "View Master Report")]
        public const int P_100858 = 100858;
        [Permission(Name = "Download Master Report")]
        public const int P_100859 = 100859;
        [Permission(Name = "Trim Master Price")]
        public const int P_1008501 = 1008501;

        /// <summary>
        /// Bases 100880 and 100890 are declared before 100860 and 100870; declaration order has no
        /// effect on ids or on joins.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100880 = 100880;
        [Permission(Name = "Thêm")]
        public const int P_100881 = 100881;
        [Permission(Name = "Sửa")]
        public const int P_100882 = 100882;
        [Permission(Name = "Xóa")]
        public const int P_100883 = 100883;

        [Permission(Name = "Xem")]
        public const int P_100890 = 100890;
        [Permission(Name = "Thêm")]
        public const int P_100891 = 100891;
        [Permission(Name = "Sửa")]
        public const int P_100892 = 100892;
        [Permission(Name = "Xóa")]
        public const int P_100893 = 100893;

        [Permission(Name = "Xem")]
        public const int P_100860 = 100860;
        [Permission(Name = "Thêm")]
        public const int P_100861 = 100861;
        [Permission(Name = "Sửa")]
        public const int P_100862 = 100862;
        [Permission(Name = "Xóa")]
        public const int P_100863 = 100863;

        /// <summary>
        /// Base 100870 is a view/edit pair at offsets 0 and 2, with 100871 unused.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100870 = 100870;
        [Permission(Name = "Sửa")]
        public const int P_100872 = 100872;

        /// <summary>
        /// Base 100900 has the four actions, then three role labels (Mer, Client, Finance) at
        /// offsets 5 to 7, then Change Customer Status at 100908; 100904 is unused.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100900 = 100900;
        [Permission(Name = "Thêm")]
        public const int P_100901 = 100901;
        [Permission(Name = "Sửa")]
        public const int P_100902 = 100902;
        [Permission(Name = "Xóa")]
        public const int P_100903 = 100903;
        [Permission(Name = "Mer")]
        public const int P_100905 = 100905;
        [Permission(Name = "Client")]
        public const int P_100906 = 100906;
        [Permission(Name = "Finance")]
        public const int P_100907 = 100907;
        [Permission(Name = "Change Customer Status")]
        public const int P_100908 = 100908;
        /// <summary>
        /// The three commission permissions use 1009001 to 1009003, seven-digit ids whose digits
        /// begin with 100900. They differ from the role labels above only by id and label text.
        /// </summary>
        [Permission(Name = "Mer View Commission")]
        public const int P_1009001 = 1009001;
        [Permission(Name = "Client View Commission")]
        public const int P_1009002 = 1009002;
        [Permission(Name = "Finance View Commission")]
        public const int P_1009003 = 1009003;

        /// <summary>
        /// Base 100910 with offsets 0 to 3.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100910 = 100910;
        [Permission(Name = "Thêm")]
        public const int P_100911 = 100911;
        [Permission(Name = "Sửa")]
        public const int P_100912 = 100912;
        [Permission(Name = "Xóa")]
        public const int P_100913 = 100913;

        /// <summary>
        /// A run of three-digit bases starts here: 100, 110, 120, 200, 130 and more. They are not
        /// declared in numeric order, and each again uses offsets 0 to 3 for view, add, edit and
        /// delete.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_100 = 100;
        [Permission(Name = "Thêm")]
        public const int P_101 = 101;
        [Permission(Name = "Sửa")]
        public const int P_102 = 102;
        [Permission(Name = "Xóa")]
        public const int P_103 = 103;

        [Permission(Name = "Xem")]
        public const int P_110 = 110;
        [Permission(Name = "Thêm")]
        public const int P_111 = 111;
        [Permission(Name = "Sửa")]
        public const int P_112 = 112;
        [Permission(Name = "Xóa")]
        public const int P_113 = 113;

        [Permission(Name = "Xem")]
        public const int P_120 = 120;
        [Permission(Name = "Thêm")]
        public const int P_121 = 121;
        [Permission(Name = "Sửa")]
        public const int P_122 = 122;
        [Permission(Name = "Xóa")]
        public const int P_123 = 123;

        [Permission(Name = "Xem")]
        public const int P_200 = 200;
        [Permission(Name = "Thêm")]
        public const int P_201 = 201;
        [Permission(Name = "Sửa")]
        public const int P_202 = 202;
        [Permission(Name = "Xóa")]
        public const int P_203 = 203;

        [Permission(Name = "Xem")]
        public const int P_130 = 130;
        [Permission(Name = "Thêm")]
        public const int P_131 = 131;
        [Permission(Name = "Sửa")]
        public const int P_132 = 132;
        [Permission(Name = "Xóa")]
        public const int P_133 = 133;
        /// <summary>
        /// Import at 134 and Manager Import at 135 extend base 130 at offsets 4 and 5.
        /// </summary>
        [Permission(Name = "Import")]
        public const int P_134 = 134;
        [Permission(Name = "Manager Import")]
        public const int P_135 = 135;

        [Permission(Name = "Xem")]
        public const int P_140 = 140;
        [Permission(Name = "Thêm")]
        public const int P_141 = 141;
        [Permission(Name = "Sửa")]
        public const int P_142 = 142;
        [Permission(Name = "Xóa")]
        public const int P_143 = 143;

        [Permission(Name = "Xem")]
        public const int P_150 = 150;
        [Permission(Name = "Thêm")]
        public const int P_151 = 151;
        [Permission(Name = "Sửa")]
        public const int P_152 = 152;
        [Permission(Name = "Xóa")]
        public const int P_153 = 153;

        [Permission(Name = "Xem")]
        public const int P_170 = 170;
        [Permission(Name = "Thêm")]
        public const int P_171 = 171;
        [Permission(Name = "Sửa")]
        public const int P_172 = 172;
        [Permission(Name = "Xóa")]
        public const int P_173 = 173;

        [Permission(Name = "Xem")]
        public const int P_180 = 180;
        [Permission(Name = "Thêm")]
        public const int P_181 = 181;
        [Permission(Name = "Sửa")]
        public const int P_182 = 182;
        [Permission(Name = "Xóa")]
        public const int P_183 = 183;

        /// <summary>
        /// Base 160 is declared after 170 and 180, but each id is independent of where it is
        /// declared.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_160 = 160;
        [Permission(Name = "Thêm")]
        public const int P_161 = 161;
        [Permission(Name = "Sửa")]
        public const int P_162 = 162;
        [Permission(Name = "Xóa")]
        public const int P_163 = 163;

        [Permission(Name = "Xem")]
        public const int P_190 = 190;
        [Permission(Name = "Thêm")]
        public const int P_191 = 191;
        [Permission(Name = "Sửa")]
        public const int P_192 = 192;
        [Permission(Name = "Xóa")]
        public const int P_193 = 193;

        /// <summary>
        /// Base 210 has no add or delete: Xem 210, Sửa 211 and Export 212. Edit here is offset 1,
        /// not 2, which is another reason not to infer an action from the last digit.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_210 = 210;
        [Permission(Name = "Sửa")]
        public const int P_211 = 211;
        [Permission(Name = "Export")]
        public const int P_212 = 212;

        [Permission(Name = "Xem")]
        public const int P_220 = 220;
        [Permission(Name = "Thêm")]
        public const int P_221 = 221;
        [Permission(Name = "Sửa")]
        public const int P_222 = 222;
        [Permission(Name = "Xóa")]
        public const int P_223 = 223;

        /// <summary>
        /// Bases 101010 and 101020 are six-digit ids declared among the three-digit groups, and
        /// their ids are used like any others.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_101010 = 101010;
        [Permission(Name = "Thêm")]
        public const int P_101011 = 101011;
        [Permission(Name = "Sửa")]
        public const int P_101012 = 101012;
        [Permission(Name = "Xóa")]
        public const int P_101013 = 101013;

        [Permission(Name = "Xem")]
        public const int P_101020 = 101020;
        [Permission(Name = "Thêm")]
        public const int P_101021 = 101021;
        [Permission(Name = "Sửa")]
        public const int P_101022 = 101022;
        [Permission(Name = "Xóa")]
        public const int P_101023 = 101023;

        [Permission(Name = "Xem")]
        public const int P_250 = 250;
        [Permission(Name = "Thêm")]
        public const int P_251 = 251;
        [Permission(Name = "Sửa")]
        public const int P_252 = 252;
        [Permission(Name = "Xóa")]
        public const int P_253 = 253;

        [Permission(Name = "Xem")]
        public const int P_260 = 260;
        [Permission(Name = "Thêm")]
        public const int P_261 = 261;
        [Permission(Name = "Sửa")]
        public const int P_262 = 262;
        [Permission(Name = "Xóa")]
        public const int P_263 = 263;

        [Permission(Name = "Xem")]
        public const int P_270 = 270;
        [Permission(Name = "Thêm")]
        public const int P_271 = 271;
        [Permission(Name = "Sửa")]
        public const int P_272 = 272;
        [Permission(Name = "Xóa")]
        public const int P_273 = 273;

        /// <summary>
        /// Base 290 has only Xem and Thêm.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_290 = 290;
        [Permission(Name = "Thêm")]
        public const int P_291 = 291;

        /// <summary>
        /// Base 300 has Xem and Thêm, then six report-style permissions at 302 to 307. These take
        /// offsets that other groups give to edit and delete.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_300 = 300;
        [Permission(Name = "Thêm")]
        public const int P_301 = 301;
        [Permission(Name = "Fabric Relation Report")]
        public const int P_302 = 302;
        [Permission(Name = "User Permission Report")]
        public const int P_303 = 303;
        [Permission(Name = "MCR Report")]
        public const int P_304 = 304;
        [Permission(Name = "Fabric List")]
        public const int P_305 = 305;
        [Permission(Name = "Proforma Invoice")]
        public const int P_306 = 306;
        [Permission(Name = "Trim List")]
        public const int P_307 = 307;

        [Permission(Name = "Xem")]
        public const int P_310 = 310;
        [Permission(Name = "Thêm")]
        public const int P_311 = 311;
        [Permission(Name = "Sửa")]
        public const int P_312 = 312;
        [Permission(Name = "Xóa")]
        public const int P_313 = 313;

        [Permission(Name = "Xem")]
        public const int P_320 = 320;
        [Permission(Name = "Thêm")]
        public const int P_321 = 321;
        [Permission(Name = "Sửa")]
        public const int P_322 = 322;
        [Permission(Name = "Xóa")]
        public const int P_323 = 323;

        [Permission(Name = "Xem")]
        public const int P_330 = 330;
        [Permission(Name = "Thêm")]
        public const int P_331 = 331;
        [Permission(Name = "Sửa")]
        public const int P_332 = 332;
        [Permission(Name = "Xóa")]
        public const int P_333 = 333;

        /// <summary>
        /// Bases 340, 350, 360 and 370 share one layout: Xem at 0, Sửa at 1 and Accept Sample at 2.
        /// The labels are the same in all four, so only the ids separate them.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_340 = 340;
        [Permission(Name = "Sửa")]
        public const int P_341 = 341;
        [Permission(Name = "Accept Sample")]
        public const int P_342 = 342;

        [Permission(Name = "Xem")]
        public const int P_350 = 350;
        [Permission(Name = "Sửa")]
        public const int P_351 = 351;
        [Permission(Name = "Accept Sample")]
        public const int P_352 = 352;

        [Permission(Name = "Xem")]
        public const int P_360 = 360;
        [Permission(Name = "Sửa")]
        public const int P_361 = 361;
        [Permission(Name = "Accept Sample")]
        public const int P_362 = 362;

        [Permission(Name = "Xem")]
        public const int P_370 = 370;
        [Permission(Name = "Sửa")]
        public const int P_371 = 371;
        [Permission(Name = "Accept Sample")]
        public const int P_372 = 372;

        /// <summary>
        /// Base 380 has a view entry only.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_380 = 380;

        [Permission(Name = "Xem")]
        public const int P_390 = 390;
        [Permission(Name = "Thêm")]
        public const int P_391 = 391;
        [Permission(Name = "Sửa")]
        public const int P_392 = 392;
        [Permission(Name = "Xóa")]
        public const int P_393 = 393;

        [Permission(Name = "Xem")]
        public const int P_400 = 400;
        [Permission(Name = "Thêm")]
        public const int P_401 = 401;
        [Permission(Name = "Sửa")]
        public const int P_402 = 402;
        [Permission(Name = "Xóa")]
        public const int P_403 = 403;

        /// <summary>
        /// Base 410 fills all ten offsets. After the four actions come Quick Adjust Price, Send
        /// Price To Finance, Reset Request, Download Excel, Receive Notification and Master Price.
        /// Bases 430 and 500 repeat exactly this label set.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_410 = 410;
        [Permission(Name = "Thêm")]
        public const int P_411 = 411;
        [Permission(Name = "Sửa")]
        public const int P_412 = 412;
        [Permission(Name = "Xóa")]
        public const int P_413 = 413;
        [Permission(Name = "Quick Adjust Price")]
        public const int P_414 = 414;
        [Permission(Name = "Send Price To Finance")]
        public const int P_415 = 415;
        [Permission(Name = "Reset Request")]
        public const int P_416 = 416;
        [Permission(Name = "Download Excel")]
        public const int P_417 = 417;
        [Permission(Name = "Receive Notification")]
        public const int P_418 = 418;
        [Permission(Name = "Master Price")]
        public const int P_419 = 419;

        [Permission(Name = "Xem")]
        public const int P_420 = 420;
        [Permission(Name = "Thêm")]
        public const int P_421 = 421;
        [Permission(Name = "Sửa")]
        public const int P_422 = 422;
        [Permission(Name = "Xóa")]
        public const int P_423 = 423;

        [Permission(Name = "Xem")]
        public const int P_430 = 430;
        [Permission(Name = "Thêm")]
        public const int P_431 = 431;
        [Permission(Name = "Sửa")]
        public const int P_432 = 432;
        [Permission(Name = "Xóa")]
        public const int P_433 = 433;
        [Permission(Name = "Quick Adjust Price")]
        public const int P_434 = 434;
        [Permission(Name = "Send Price To Finance")]
        public const int P_435 = 435;
        [Permission(Name = "Reset Request")]
        public const int P_436 = 436;
        [Permission(Name = "Download Excel")]
        public const int P_437 = 437;
        [Permission(Name = "Receive Notification")]
        public const int P_438 = 438;
        [Permission(Name = "Master Price")]
        public const int P_439 = 439;

        /// <summary>
        /// Input/Output pairs put input at the base and output at base+1: 440/441, 450/451,
        /// 460/461, 470/471, 480/481, 510/511 and 520/521. No pair uses 490 or 500, and 500 to 509
        /// belong to the ten-action group below.
        /// </summary>
        [Permission(Name = "Input Cutting")]
        public const int P_440 = 440;
        [Permission(Name = "Output Cutting")]
        public const int P_441 = 441;
        [Permission(Name = "Input Dyewash")]
        public const int P_450 = 450;
        [Permission(Name = "Output Dyewash")]
        public const int P_451 = 451;
        [Permission(Name = "Input EMB")]
        public const int P_460 = 460;
        [Permission(Name = "Output EMB")]
        public const int P_461 = 461;
        [Permission(Name = "Input Printing")]
        public const int P_470 = 470;
        [Permission(Name = "Output Printing")]
        public const int P_471 = 471;
        [Permission(Name = "Input Outsource")]
        public const int P_480 = 480;
        [Permission(Name = "Output Outsource")]
        public const int P_481 = 481;
        [Permission(Name = "Input CMP")]
        public const int P_510 = 510;
        [Permission(Name = "Output CMP")]
        public const int P_511 = 511;
        [Permission(Name = "Input QC")]
        public const int P_520 = 520;
        [Permission(Name = "Output QC")]
        public const int P_521 = 521;

        /// <summary>
        /// Base 500 repeats the ten-action layout of base 410. Its ids 500 to 509 sit between
        /// Output Outsource at 481 and Input CMP at 510.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_500 = 500;
        [Permission(Name = "Thêm")]
        public const int P_501 = 501;
        [Permission(Name = "Sửa")]
        public const int P_502 = 502;
        [Permission(Name = "Xóa")]
        public const int P_503 = 503;
        [Permission(Name = "Quick Adjust Price")]
        public const int P_504 = 504;
        [Permission(Name = "Send Price To Finance")]
        public const int P_505 = 505;
        [Permission(Name = "Reset Request")]
        public const int P_506 = 506;
        [Permission(Name = "Download Excel")]
        public const int P_507 = 507;
        [Permission(Name = "Receive Notification")]
        public const int P_508 = 508;
        [Permission(Name = "Master Price")]
        public const int P_509 = 509;

        /// <summary>
        /// Bases 530 to 550 use the four standard actions.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_530 = 530;
        [Permission(Name = "Thêm")]
        public const int P_531 = 531;
        [Permission(Name = "Sửa")]
        public const int P_532 = 532;
        [Permission(Name = "Xóa")]
        public const int P_533 = 533;

        [Permission(Name = "Xem")]
        public const int P_540 = 540;
        [Permission(Name = "Thêm")]
        public const int P_541 = 541;
        [Permission(Name = "Sửa")]
        public const int P_542 = 542;
        [Permission(Name = "Xóa")]
        public const int P_543 = 543;

        [Permission(Name = "Xem")]
        public const int P_550 = 550;
        [Permission(Name = "Thêm")]
        public const int P_551 = 551;
        [Permission(Name = "Sửa")]
        public const int P_552 = 552;
        [Permission(Name = "Xóa")]
        public const int P_553 = 553;

        /// <summary>
        /// Base 560 has a view entry only; base 570 below is a view/edit pair at offsets 0 and 2.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_560 = 560;

        [Permission(Name = "Xem")]
        public const int P_570 = 570;
        [Permission(Name = "Sửa")]
        public const int P_572 = 572;

        /// <summary>
        /// Bases 580 to 620 use the four standard actions.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_580 = 580;
        [Permission(Name = "Thêm")]
        public const int P_581 = 581;
        [Permission(Name = "Sửa")]
        public const int P_582 = 582;
        [Permission(Name = "Xóa")]
        public const int P_583 = 583;

        [Permission(Name = "Xem")]
        public const int P_600 = 600;
        [Permission(Name = "Thêm")]
        public const int P_601 = 601;
        [Permission(Name = "Sửa")]
        public const int P_602 = 602;
        [Permission(Name = "Xóa")]
        public const int P_603 = 603;

        [Permission(Name = "Xem")]
        public const int P_610 = 610;
        [Permission(Name = "Thêm")]
        public const int P_611 = 611;
        [Permission(Name = "Sửa")]
        public const int P_612 = 612;
        [Permission(Name = "Xóa")]
        public const int P_613 = 613;

        [Permission(Name = "Xem")]
        public const int P_620 = 620;
        [Permission(Name = "Thêm")]
        public const int P_621 = 621;
        [Permission(Name = "Sửa")]
        public const int P_622 = 622;
        [Permission(Name = "Xóa")]
        public const int P_623 = 623;

        /// <summary>
        /// Bases 630 to 670 share one layout: Xem at 0, Duyệt (approve) at 2, Download Excel at 3
        /// and Receive Notification at 7. Offsets 1, 4, 5, 6, 8 and 9 are unused. The labels
        /// repeat, so only the ids tell the five groups apart.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_630 = 630;
        [Permission(Name = "Duyệt")]
        public const int P_632 = 632;
        [Permission(Name = "Download Excel")]
        public const int P_633 = 633;
        [Permission(Name = "Receive Notification")]
        public const int P_637 = 637;

        [Permission(Name = "Xem")]
        public const int P_640 = 640;
        [Permission(Name = "Duyệt")]
        public const int P_642 = 642;
        [Permission(Name = "Download Excel")]
        public const int P_643 = 643;
        [Permission(Name = "Receive Notification")]
        public const int P_647 = 647;

        [Permission(Name = "Xem")]
        public const int P_650 = 650;
        [Permission(Name = "Duyệt")]
        public const int P_652 = 652;
        [Permission(Name = "Download Excel")]
        public const int P_653 = 653;
        [Permission(Name = "Receive Notification")]
        public const int P_657 = 657;

        [Permission(Name = "Xem")]
        public const int P_660 = 660;
        [Permission(Name = "Duyệt")]
        public const int P_662 = 662;
        [Permission(Name = "Download Excel")]
        public const int P_663 = 663;
        [Permission(Name = "Receive Notification")]
        public const int P_667 = 667;

        [Permission(Name = "Xem")]
        public const int P_670 = 670;
        [Permission(Name = "Duyệt")]
        public const int P_672 = 672;
        [Permission(Name = "Download Excel")]
        public const int P_673 = 673;
        [Permission(Name = "Receive Notification")]
        public const int P_677 = 677;

        /// <summary>
        /// Base 101000 is declared among the 600s. Its ids 101000 to 101003 are just below base
        /// 101010, which is declared earlier.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_101000 = 101000;
        [Permission(Name = "Thêm")]
        public const int P_101001 = 101001;
        [Permission(Name = "Sửa")]
        public const int P_101002 = 101002;
        [Permission(Name = "Xóa")]
        public const int P_101003 = 101003;

        /// <summary>
        /// Bases 680 to 880 continue the four-action layout, with a gap between 713 and 810.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_680 = 680;
        [Permission(Name = "Thêm")]
        public const int P_681 = 681;
        [Permission(Name = "Sửa")]
        public const int P_682 = 682;
        [Permission(Name = "Xóa")]
        public const int P_683 = 683;

        [Permission(Name = "Xem")]
        public const int P_690 = 690;
        [Permission(Name = "Thêm")]
        public const int P_691 = 691;
        [Permission(Name = "Sửa")]
        public const int P_692 = 692;
        [Permission(Name = "Xóa")]
        public const int P_693 = 693;

        [Permission(Name = "Xem")]
        public const int P_700 = 700;
        [Permission(Name = "Thêm")]
        public const int P_701 = 701;
        [Permission(Name = "Sửa")]
        public const int P_702 = 702;
        [Permission(Name = "Xóa")]
        public const int P_703 = 703;

        [Permission(Name = "Xem")]
        public const int P_710 = 710;
        [Permission(Name = "Thêm")]
        public const int P_711 = 711;
        [Permission(Name = "Sửa")]
        public const int P_712 = 712;
        [Permission(Name = "Xóa")]
        public const int P_713 = 713;

        [Permission(Name = "Xem")]
        public const int P_810 = 810;
        [Permission(Name = "Thêm")]
        public const int P_811 = 811;
        [Permission(Name = "Sửa")]
        public const int P_812 = 812;
        [Permission(Name = "Xóa")]
        public const int P_813 = 813;

        [Permission(Name = "Xem")]
        public const int P_820 = 820;
        [Permission(Name = "Thêm")]
        public const int P_821 = 821;
        [Permission(Name = "Sửa")]
        public const int P_822 = 822;
        [Permission(Name = "Xóa")]
        public const int P_823 = 823;

        [Permission(Name = "Xem")]
        public const int P_830 = 830;
        [Permission(Name = "Thêm")]
        public const int P_831 = 831;
        [Permission(Name = "Sửa")]
        public const int P_832 = 832;
        [Permission(Name = "Xóa")]
        public const int P_833 = 833;

        [Permission(Name = "Xem")]
        public const int P_840 = 840;
        [Permission(Name = "Thêm")]
        public const int P_841 = 841;
        [Permission(Name = "Sửa")]
        public const int P_842 = 842;
        [Permission(Name = "Xóa")]
        public const int P_843 = 843;

        [Permission(Name = "Xem")]
        public const int P_850 = 850;
        [Permission(Name = "Thêm")]
        public const int P_851 = 851;
        [Permission(Name = "Sửa")]
        public const int P_852 = 852;
        [Permission(Name = "Xóa")]
        public const int P_853 = 853;
        /// <summary>
        /// Download Excel at 854 extends the 850 group at offset 4.
        /// </summary>
        [Permission(Name = "Download Excel")]
        public const int P_854 = 854;

        [Permission(Name = "Xem")]
        public const int P_860 = 860;
        [Permission(Name = "Thêm")]
        public const int P_861 = 861;
        [Permission(Name = "Sửa")]
        public const int P_862 = 862;
        [Permission(Name = "Xóa")]
        public const int P_863 = 863;

        [Permission(Name = "Xem")]
        public const int P_870 = 870;
        [Permission(Name = "Thêm")]
        public const int P_871 = 871;
        [Permission(Name = "Sửa")]
        public const int P_872 = 872;
        [Permission(Name = "Xóa")]
        public const int P_873 = 873;

        [Permission(Name = "Xem")]
        public const int P_880 = 880;
        [Permission(Name = "Thêm")]
        public const int P_881 = 881;
        [Permission(Name = "Sửa")]
        public const int P_882 = 882;
        [Permission(Name = "Xóa")]
        public const int P_883 = 883;

        /// <summary>
        /// A group with no Xem entry: Sample PO 890, Bulk PO 891, approvals at 895, 896 and 898,
        /// and Send SS Request 899. Two four-digit ids, 8990 and 8991, begin with the digits 899.
        /// Ids 892 to 894 and 897 are unused.
        /// </summary>
        [Permission(Name = "Sample PO")]
        public const int P_890 = 890;
        [Permission(Name = "Bulk PO")]
        public const int P_891 = 891;
        [Permission(Name = "Approve Sample Master PO")]
        public const int P_895 = 895;
        [Permission(Name = "Approve Bulk Master PO")]
        public const int P_896 = 896;
        [Permission(Name = "Approve ETA Fabric Receive")]
        public const int P_898 = 898;
        [Permission(Name = "Send SS Request")]
        public const int P_899 = 899;
        [Permission(Name = "View Master PO")]
        public const int P_8990 = 8990;
        [Permission(Name = "Fabric Master Export File")]
        public const int P_8991 = 8991;

        /// <summary>
        /// Base 900 adds Sample PO and Bulk PO at 910 and 911, outside its own decade. The same two
        /// labels recur at 920/921, at 930/931 and in the trim groups further down.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_900 = 900;
        [Permission(Name = "Thêm")]
        public const int P_901 = 901;
        [Permission(Name = "Sửa")]
        public const int P_902 = 902;
        [Permission(Name = "Xóa")]
        public const int P_903 = 903;
        [Permission(Name = "Sample PO")]
        public const int P_910 = 910;
        [Permission(Name = "Bulk PO")]
        public const int P_911 = 911;

        [Permission(Name = "Sample PO")]
        public const int P_920 = 920;
        [Permission(Name = "Bulk PO")]
        public const int P_921 = 921;
        /// <summary>
        /// Greige PO at 922 follows the Sample PO/Bulk PO pair at 920 and 921.
        /// </summary>
        [Permission(Name = "Greige PO")]
        public const int P_922 = 922;

        [Permission(Name = "Sample PO")]
        public const int P_930 = 930;
        [Permission(Name = "Bulk PO")]
        public const int P_931 = 931;

        /// <summary>
        /// Bases 950 to 980 use the four standard actions.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_950 = 950;
        [Permission(Name = "Thêm")]
        public const int P_951 = 951;
        [Permission(Name = "Sửa")]
        public const int P_952 = 952;
        [Permission(Name = "Xóa")]
        public const int P_953 = 953;

        [Permission(Name = "Xem")]
        public const int P_960 = 960;
        [Permission(Name = "Thêm")]
        public const int P_961 = 961;
        [Permission(Name = "Sửa")]
        public const int P_962 = 962;
        [Permission(Name = "Xóa")]
        public const int P_963 = 963;

        [Permission(Name = "Xem")]
        public const int P_970 = 970;
        [Permission(Name = "Thêm")]
        public const int P_971 = 971;
        [Permission(Name = "Sửa")]
        public const int P_972 = 972;
        [Permission(Name = "Xóa")]
        public const int P_973 = 973;

        [Permission(Name = "Xem")]
        public const int P_980 = 980;
        [Permission(Name = "Thêm")]
        public const int P_981 = 981;
        [Permission(Name = "Sửa")]
        public const int P_982 = 982;
        [Permission(Name = "Xóa")]
        public const int P_983 = 983;
        /// <summary>
        /// Kiểm (check) at 1004 is declared with base 980, although its id is higher than any in
        /// the 990 group that follows.
        /// </summary>
        [Permission(Name = "Kiểm")]
        public const int P_1004 = 1004;

        [Permission(Name = "Xem")]
        public const int P_990 = 990;
        [Permission(Name = "Thêm")]
        public const int P_991 = 991;
        [Permission(Name = "Sửa")]
        public const int P_992 = 992;
        [Permission(Name = "Xóa")]
        public const int P_993 = 993;

        /// <summary>
        /// Base 1010 has a view entry only.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_1010 = 1010;

        [Permission(Name = "Xem")]
        public const int P_1020 = 1020;
        [Permission(Name = "Thêm")]
        public const int P_1021 = 1021;
        [Permission(Name = "Sửa")]
        public const int P_1022 = 1022;
        [Permission(Name = "Xóa")]
        public const int P_1023 = 1023;
        /// <summary>
        /// Fabric Receiving and Update Location appear twice, at 1030/1031 and at 1035/1036, with
        /// identical labels. Anything that shows or matches these by Name cannot tell the two pairs
        /// apart.
        /// </summary>
        [Permission(Name = "Fabric Receiving")]
        public const int P_1030 = 1030;
        [Permission(Name = "Update Location")]
        public const int P_1031 = 1031;
        [Permission(Name = "Fabric Receiving")]
        public const int P_1035 = 1035;
        [Permission(Name = "Update Location")]
        public const int P_1036 = 1036;

        /// <summary>
        /// Bases 1040 to 1100 use the four standard actions.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_1040 = 1040;
        [Permission(Name = "Thêm")]
        public const int P_1041 = 1041;
        [Permission(Name = "Sửa")]
        public const int P_1042 = 1042;
        [Permission(Name = "Xóa")]
        public const int P_1043 = 1043;

        [Permission(Name = "Xem")]
        public const int P_1050 = 1050;
        [Permission(Name = "Thêm")]
        public const int P_1051 = 1051;
        [Permission(Name = "Sửa")]
        public const int P_1052 = 1052;
        [Permission(Name = "Xóa")]
        public const int P_1053 = 1053;

        [Permission(Name = "Xem")]
        public const int P_1060 = 1060;
        [Permission(Name = "Thêm")]
        public const int P_1061 = 1061;
        [Permission(Name = "Sửa")]
        public const int P_1062 = 1062;
        [Permission(Name = "Xóa")]
        public const int P_1063 = 1063;

        [Permission(Name = "Xem")]
        public const int P_1070 = 1070;
        [Permission(Name = "Thêm")]
        public const int P_1071 = 1071;
        [Permission(Name = "Sửa")]
        public const int P_1072 = 1072;
        [Permission(Name = "Xóa")]
        public const int P_1073 = 1073;

        [Permission(Name = "Xem")]
        public const int P_1080 = 1080;
        [Permission(Name = "Thêm")]
        public const int P_1081 = 1081;
        [Permission(Name = "Sửa")]
        public const int P_1082 = 1082;
        [Permission(Name = "Xóa")]
        public const int P_1083 = 1083;

        [Permission(Name = "Xem")]
        public const int P_1090 = 1090;
        [Permission(Name = "Thêm")]
        public const int P_1091 = 1091;
        [Permission(Name = "Sửa")]
        public const int P_1092 = 1092;
        [Permission(Name = "Xóa")]
        public const int P_1093 = 1093;

        [Permission(Name = "Xem")]
        public const int P_1100 = 1100;
        [Permission(Name = "Thêm")]
        public const int P_1101 = 1101;
        [Permission(Name = "Sửa")]
        public const int P_1102 = 1102;
        [Permission(Name = "Xóa")]
        public const int P_1103 = 1103;

        [Permission(Name = "Xem")]
        public const int P_1110 = 1110;
        [Permission(Name = "Thêm")]
        public const int P_1111 = 1111;
        [Permission(Name = "Sửa")]
        public const int P_1112 = 1112;
        [Permission(Name = "Xóa")]
        public const int P_1113 = 1113;
        /// <summary>
        /// Kiểm at 1120 and Apply at 1121 follow base 1110's four actions. They take values in the
        /// next decade rather than offsets 4 and 5.
        /// </summary>
        [Permission(Name = "Kiểm")]
        public const int P_1120 = 1120;
        [Permission(Name = "Apply")]
        public const int P_1121 = 1121;

        [Permission(Name = "Xem")]
        public const int P_1130 = 1130;
        [Permission(Name = "Thêm")]
        public const int P_1131 = 1131;
        [Permission(Name = "Sửa")]
        public const int P_1132 = 1132;
        [Permission(Name = "Xóa")]
        public const int P_1133 = 1133;

        /// <summary>
        /// Base 1160 is declared before 1140.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_1160 = 1160;
        [Permission(Name = "Thêm")]
        public const int P_1161 = 1161;
        [Permission(Name = "Sửa")]
        public const int P_1162 = 1162;
        [Permission(Name = "Xóa")]
        public const int P_1163 = 1163;

        /// <summary>
        /// Base 1140 has Xem at 0 and Sửa at 2, plus Kiểm at 1150, the next decade.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_1140 = 1140;
        [Permission(Name = "Sửa")]
        public const int P_1142 = 1142;
        [Permission(Name = "Kiểm")]
        public const int P_1150 = 1150;

        [Permission(Name = "Xem")]
        public const int P_1180 = 1180;
        [Permission(Name = "Thêm")]
        public const int P_1181 = 1181;
        [Permission(Name = "Sửa")]
        public const int P_1182 = 1182;
        [Permission(Name = "Xóa")]
        public const int P_1183 = 1183;

        [Permission(Name = "Xem")]
        public const int P_1190 = 1190;
        [Permission(Name = "Thêm")]
        public const int P_1191 = 1191;
        [Permission(Name = "Sửa")]
        public const int P_1192 = 1192;
        [Permission(Name = "Xóa")]
        public const int P_1193 = 1193;
        /// <summary>
        /// Update Commercial Pass at 1195 is declared before Pur Review at 1194; declaration order
        /// does not affect ids.
        /// </summary>
        [Permission(Name = "Update Commercial Pass")]
        public const int P_1195 = 1195;
        [Permission(Name = "Pur Review")]
        public const int P_1194 = 1194;

        [Permission(Name = "Xem")]
        public const int P_1200 = 1200;
        [Permission(Name = "Thêm")]
        public const int P_1201 = 1201;
        [Permission(Name = "Sửa")]
        public const int P_1202 = 1202;
        [Permission(Name = "Xóa")]
        public const int P_1203 = 1203;

        /// <summary>
        /// Base 1210 has view 1210, edit 1212 and two more view permissions at 1213 and 1214; 1211
        /// is unused.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_1210 = 1210;
        [Permission(Name = "Sửa")]
        public const int P_1212 = 1212;
        [Permission(Name = "Xem Pallet Status")]
        public const int P_1213 = 1213;
        [Permission(Name = "Xem Location Status")]
        public const int P_1214 = 1214;

        [Permission(Name = "Xem")]
        public const int P_1220 = 1220;
        [Permission(Name = "Thêm")]
        public const int P_1221 = 1221;
        [Permission(Name = "Sửa")]
        public const int P_1222 = 1222;
        [Permission(Name = "Xóa")]
        public const int P_1223 = 1223;

        [Permission(Name = "Xem")]
        public const int P_1230 = 1230;
        [Permission(Name = "Thêm")]
        public const int P_1231 = 1231;
        [Permission(Name = "Sửa")]
        public const int P_1232 = 1232;
        [Permission(Name = "Xóa")]
        public const int P_1233 = 1233;

        [Permission(Name = "Xem")]
        public const int P_1240 = 1240;
        [Permission(Name = "Thêm")]
        public const int P_1241 = 1241;
        [Permission(Name = "Sửa")]
        public const int P_1242 = 1242;
        [Permission(Name = "Xóa")]
        public const int P_1243 = 1243;

        /// <summary>
        /// Base 1260 is declared before base 1250, and both use offsets 0 to 3.
        /// </summary>
        [Permission(Name = "Xem")]
        public const int P_1260 = 1260;
        [Permission(Name = "Thêm")]
        public const int P_1261 = 1261;
        [Permission(Name = "Sửa")]
        public const int P_1262 = 1262;
        [Permission(Name = "Xóa")]
        public const int P_1263 = 1263;

        [Permission(Name = "Xem")]
        public const int P_1250 = 1250;
        [Permission(Name = "Thêm")]
        public const int P_1251 = 1251;
        [Permission(Name = "Sửa")]
        public const int P_1252 = 1252;
        [Permission(Name = "Xóa")]
        public const int P_1253 = 1253;

        [Permission(Name = "Xem")]
        public const int P_1270 = 1270;
        [Permission(Name = "Thêm")]
        public const int P_1271 = 1271;
        [Permission(Name = "Sửa")]
        public const int P_1272 = 1272;
        [Permission(Name = "Xóa")]
        public const int P_1273 = 1273;

        [Permission(Name = "Xem")]
        public const int P_1280 = 1280;
        [Permission(Name = "Thêm")]
        public const int P_1281 = 1281;
        [Permission(Name = "Sửa")]
        public const int P_1282 = 1282;
        [Permission(Name = "Xóa")]
        public const int P_1283 = 1283;

        [Permission(Name = "Xem")]
        public const int P_1290 = 1290;
        [Permission(Name = "Thêm")]
        public const int P_1291 = 1291;
        [Permission(Name = "Sửa")]
        public const int P_1292 = 1292;
        [Permission(Name = "Xóa")]
        public const int P_1293 = 1293;

        /// <summary>
        /// Two group-PO permissions at 1301 and 1302; 1300 is unused.
        /// </summary>
        [Permission(Name = "Sample Master Group PO")]
        public const int P_1301 = 1301;
        [Permission(Name = "Bulk Master Group PO")]
        public const int P_1302 = 1302;

        /// <summary>
        /// The trim group mirrors the fabric group at 890: Sample PO, Bulk PO, two master-PO
        /// approvals, Send SS Request and Approve ETA Trim Receive at 1310 to 1315. It also has
        /// 13190 and 13191. Those two share leading digits with the separate Bulk PO id 1319, but
        /// no code relates them.
        /// </summary>
        [Permission(Name = "Sample PO")]
        public const int P_1310 = 1310;
        [Permission(Name = "Bulk PO")]
        public const int P_1311 = 1311;
        [Permission(Name = "Approve Sample Master PO")]
        public const int P_1312 = 1312;
        [Permission(Name = "Approve Bulk Master PO")]
        public const int P_1313 = 1313;
        [Permission(Name = "Send SS Request")]
        public const int P_1314 = 1314;
        [Permission(Name = "Approve ETA Trim Receive")]
        public const int P_1315 = 1315;
        [Permission(Name = "View Trim Master PO")]
        public const int P_13190 = 13190;
        [Permission(Name = "Trim Master Export File")]
        public const int P_13191 = 13191;
        /// <summary>
        /// Sample PO and Bulk PO appear again at 1316/1317 and 1318/1319. That makes three pairs
        /// with the same labels within 1310 to 1319, told apart only by id.
        /// </summary>
        [Permission(Name = "Sample PO")]
        public const int P_1316 = 1316;
        [Permission(Name = "Bulk PO")]
        public const int P_1317 = 1317;

        [Permission(Name = "Sample PO")]
        public const int P_1318 = 1318;
        [Permission(Name = "Bulk PO")]
        public const int P_1319 = 1319;

        /// <summary>
        /// Four inspection permissions at 1321 to 1324 with no Xem entry; 1320 is unused.
        /// </summary>
        [Permission(Name = "Physical Inspection")]
        public const int P_1321 = 1321;
        [Permission(Name = "Metal Detection Inspection")]
        public const int P_1322 = 1322;
        [Permission(Name = "Testing For Trim Stockin")]
        public const int P_1323 = 1323;
        [Permission(Name = "Trim Inspection Report")]
        public const int P_1324 = 1324;

        [Permission(Name = "Xem")]
        public const int P_1340 = 1340;
        [Permission(Name = "Thêm")]
        public const int P_1341 = 1341;
        [Permission(Name = "Sửa")]
        public const int P_1342 = 1342;
        [Permission(Name = "Xóa")]
        public const int P_1343 = 1343;

        /// <summary>
        /// Trim PO Combine at 1350 and Fabric PO Combine at 1351, two single actions.
        /// </summary>
        [Permission(Name = "Trim PO Combine")]
        public const int P_1350 = 1350;
        [Permission(Name = "Fabric PO Combine")]
        public const int P_1351 = 1351;

        [Permission(Name = "Xem")]
        public const int P_1360 = 1360;
        [Permission(Name = "Thêm")]
        public const int P_1361 = 1361;
        [Permission(Name = "Sửa")]
        public const int P_1362 = 1362;
        [Permission(Name = "Xóa")]
        public const int P_1363 = 1363;

        [Permission(Name = "Xem")]
        public const int P_1370 = 1370;
        [Permission(Name = "Thêm")]
        public const int P_1371 = 1371;
        [Permission(Name = "Sửa")]
        public const int P_1372 = 1372;
        [Permission(Name = "Xóa")]
        public const int P_1373 = 1373;

        /// <summary>
        /// Base 1380 uses specific labels: Xem Stockin at 0, Update Location at 1 and Cập nhật
        /// Stockin (update stock-in) at 2.
        /// </summary>
        [Permission(Name = "Xem Stockin")]
        public const int P_1380 = 1380;
        [Permission(Name = "Update Location")]
        public const int P_1381 = 1381;
        [Permission(Name = "Cập nhật Stockin")]
        public const int P_1382 = 1382;

        /// <summary>
        /// Base 1390 has Xem Label at 0 and Cập nhật Label at 2; 1391 is unused.
        /// </summary>
        [Permission(Name = "Xem Label")]
        public const int P_1390 = 1390;
        [Permission(Name = "Cập nhật Label")]
        public const int P_1392 = 1392;

		
        /// <summary>
        /// The static field initializer fills this once, when the runtime initializes Per on first
        /// access to List, Get or GetPermissionOfCompany. Reading a const member alone does not
        /// trigger it, because the value is compiled into the caller. If GetPermissions throws,
        /// type initialization fails and later uses of these static members throw
        /// TypeInitializationException. The list and its attribute objects are shared by all
        /// callers, so changing an entry changes what every other caller sees.
        /// </summary>
        public static List<PermissionAttribute> List = GetPermissions();
        
        /// <summary>
        /// Builds the catalogue from the class's own fields, so a permission exists at runtime
        /// exactly when a public field of Per carries an attribute. Each call returns a new list;
        /// List keeps the one built during type initialization.
        /// </summary>
        protected static List<PermissionAttribute> GetPermissions()
        {
            // GetFields() with no arguments returns all public fields, instance and static. That
            // covers every public const member here and also the public static List field itself;
            // private or protected fields are never seen.
            return typeof(Per).GetFields()
                .Select(f =>
                {
                    // GetCustomAttributes hands back the attribute objects for this field. The one
                    // picked below is returned from the lambda and becomes this field's entry in
                    // the resulting list.
                    var attrs = f.GetCustomAttributes(true);
                    // A public field with no attributes yields null, and the Where below drops it.
                    // This is what excludes the List field: it has no attribute, so its value,
                    // still unset while this method runs, is never read.
                    if (attrs.Length == 0)
                        return null;
                    // Only the first attribute is examined, so an attributed field must have
                    // PermissionAttribute as its only or first attribute. If the first one is of
                    // another type, the as-cast gives null and the next line throws
                    // NullReferenceException. During type initialization that makes Per unusable.
                    var attr = attrs[0] as PermissionAttribute;
                    // None of the attribute usages above sets PermissionId; it is filled here from
                    // the field's value. GetValue(null) works because const fields are static, and
                    // Convert.ToInt32 unboxes the int. For example, the P_2802 field gives an
                    // entry with Name "Sửa" and PermissionId 2802.
                    attr.PermissionId = Convert.ToInt32(f.GetValue(null));
                    return attr;
                })
                .Where(pa => pa != null)
                .ToList();
        }

        /// <summary>
        /// Returns the catalogue entries that match a company's items.
        /// PackageServiceModule.GetByCompanyId supplies items with a PermissionId, and each item
        /// whose id matches a List entry yields that entry. Items with no matching constant are
        /// dropped, and List entries named by no item are left out. Two items with the same id
        /// produce that entry twice. For example, items with ids 1, 2 and 999999 give the Xem and
        /// Thêm entries for 1 and 2 and nothing for 999999.
        /// </summary>
        public static List<PermissionAttribute> GetPermissionOfCompany(int companyId)
        {
            // Enumerable.Join builds a lookup over List keyed by PermissionId, then walks the
            // company's items in their own order, so output order follows GetByCompanyId. The
            // result selector discards the item and returns p, the same attribute object held in
            // List, not a copy.
            return PackageServiceModule.GetByCompanyId(companyId)
                .Join(List, psmi => psmi.PermissionId, p => p.PermissionId, (psmi, p) => p)
                .ToList();
        }

        /// <summary>
        /// Filters the shared List with an exact equality test on SessionType and returns a new
        /// list holding the same attribute objects. Within Per only Name and PermissionId are ever
        /// set, so each entry's SessionType is whatever PermissionAttribute gives it unless other
        /// code changes it. An argument that matches no entry gives an empty list, not null.
        /// </summary>
        public static List<PermissionAttribute> Get(SessionType sessionType)
        {
            return List.Where(pa => pa.SessionType == sessionType).ToList();
        }
    }
}
