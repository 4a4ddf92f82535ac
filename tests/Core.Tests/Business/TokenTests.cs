/*
 * Round-trips UserCookie, LoginByUrlAuto and UserLoginInfo tokens. A changed character, or for
 * UserCookie a request from another IP address, must give an empty result rather than an
 * exception. Work touching HttpContext or HttpUtility runs in OwnDomain and hands back plain
 * arrays.
 */
using System;
using System.Linq;
using System.Web;
using Core.Business;
using Core.Business.Entities;
using Xunit;

namespace Core.Tests.Business
{
    /// <summary>
    /// The login tokens: each decrypts to what was put in it, and a tampered token gives nothing; the hub key
    /// of a user's device.
    /// </summary>
    public class TokenTests
    {
        /// <summary>
        /// Swaps the middle character for A, or for B when it already is A, so the token differs in
        /// exactly one place; a 10-character token changes at index 5.
        /// </summary>
        private static string Tamper(string token)
        {
            var middle = token.Length / 2;
            return token.Substring(0, middle) + (token[middle] == 'A' ? 'B' : 'A') + token.Substring(middle + 1);
        }

        [Fact]
        public void UserCookie_GivesTheUserIdsBackOnlyToTheSameClient()
        {
            var results = OwnDomain.Run(() =>
            {
                HttpContext.Current = new HttpContext(new WebRequestFrom("10.0.0.5"));
                var token = UserCookie.Encryt("12,15");
                var sameClient = UserCookie.Decrypt(token);
                var tampered = UserCookie.Decrypt(Tamper(token));

                HttpContext.Current = new HttpContext(new WebRequestFrom("10.0.0.6"));
                var otherIp = UserCookie.Decrypt(token);
                // checkRequest false skips that match and gives the ids back for any address.
                var otherIpUnchecked = UserCookie.Decrypt(token, checkRequest: false);

                // Without a request there is no client to match, so only the unchecked read gives the ids.
                HttpContext.Current = null;
                return new[] { sameClient, tampered, otherIp, otherIpUnchecked, UserCookie.Decrypt(token), UserCookie.Decrypt(token, checkRequest: false) };
            });

            Assert.Equal(new[] { "12,15", "", "", "12,15", "", "12,15" }, results);
        }

        [Fact]
        public void LoginByUrlAutoAndUserLoginInfo_RoundTrip_AndATamperedTokenGivesAnEmptyOne()
        {
            var device = (DeviceType)2;
            var logins = OwnDomain.Run(() =>
            {
                var token = LoginByUrlAuto.GetToken(42, (DeviceType)2);
                // Each login goes back as an object array of UserId, Device and Date so that it
                // can cross the domain boundary.
                return new[] { LoginByUrlAuto.Decrypt(token), LoginByUrlAuto.Decrypt(HttpUtility.UrlDecode(token)), LoginByUrlAuto.Decrypt(Tamper(token)) }
                    .Select(l => new object[] { l.UserId, l.Device, l.Date }).ToArray();
            });
            Assert.Equal(new object[] { 42, device }, logins[0].Take(2));
            Assert.InRange((DateTime.Now - (DateTime)logins[0][2]).TotalMinutes, 0, 1);
            // URL-decoding the token first gives the same login, and a tampered token gives UserId
            // 0.
            Assert.Equal(logins[0], logins[1]);
            Assert.Equal(0, logins[2][0]);

            // Text with @ and an apostrophe must survive the round trip.
            var info = UserLoginInfo.Decrypt(new UserLoginInfo { UserName = "an@acong", Password = "p@ss'1" }.Encryt());
            Assert.Equal("an@acong", info.UserName);
            Assert.Equal("p@ss'1", info.Password);
            var tampered = UserLoginInfo.Decrypt(Tamper(new UserLoginInfo { UserName = "an@acong", Password = "x" }.Encryt()));
            Assert.Null(tampered.UserName);
            Assert.Null(tampered.Password);
        }

        [Fact]
        public void UserDevice_IsKeyedByUserAndDevice_AndReadBackFromTheKey()
        {
            Assert.Equal("12-3", new UserDevice { UserId = 12, Device = (DeviceType)3 }.ToString());

            // UserDevice converts from text of the form user-device; with no device part, Device
            // is 0.
            UserDevice both = "12-3";
            UserDevice userOnly = "12";
            Assert.Equal(new object[] { 12, (DeviceType)3, 12, (DeviceType)0 }, new object[] { both.UserId, both.Device, userOnly.UserId, userOnly.Device });
        }
    }
}
