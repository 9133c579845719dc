/*
 * Exercises Interface_CPE's login, logout, validation, service-info, API-key and rank-SMS calls,
 * checking return codes and the values filled through ref parameters. Most tests first call LogIn,
 * which asserts a successful login and returns the auth key left in the shared User. xUnit creates
 * a new instance for each test, so cpe, User and strMsg start fresh, but Base.strCalderen_Url is
 * static and shared.
 */
using System.Collections.Generic;
using Xunit;

namespace Comm.Interface.Tests
{
    public class Interface_CPETests
    {
        Interface_CPE cpe = new Interface_CPE();
        UserData User = new UserData();
        string strMsg = "";

        string LogIn()
        {
            Assert.Equal(0, cpe.Login("kim", "pa+ss&1", 1, ref User, ref strMsg));
            return User.strAuthKey;
        }

        [Fact]
        public void Login()
        {
            string strKey = LogIn();
            // The password differs from the good one only by a space in place of '+'. The call
            // must return 1, which shows the '+' survived escaping. The earlier key must also
            // remain, because a failed login leaves strAuthKey untouched.
            Assert.Equal(1, cpe.Login("kim", "pa ss&1", 1, ref User, ref strMsg));
            Assert.Equal("wrong user or password", strMsg);
            Assert.Equal(strKey, User.strAuthKey);
        }

        [Fact]
        public void Logout()
        {
            string strKey = LogIn();
            Assert.Equal(0, cpe.Logout(strKey, "kim", 1));
            // Logging out a second time with the same key must return 2, not 0.
            Assert.Equal(2, cpe.Logout(strKey, "kim", 1));
        }

        [Fact]
        public void GetValidation()
        {
            Assert.Equal(3, cpe.GetValidation(LogIn(), "kim", 7, 1, ref strMsg));
            Assert.EndsWith(" 7", strMsg);
        }

        [Fact]
        public void GetServiceInfo()
        {
            // Presetting 5 shows that a code-0 reply overwrites productLevel with 0.
            User.productLevel = 5;
            Assert.Equal(0, cpe.GetServiceInfo(LogIn(), "kim", 7, 1, ref User, ref strMsg));
            Assert.Equal("", User.strServiceEnddate);
            Assert.Equal(0, User.productLevel);
            Assert.True(User.isFree);
        }

        [Fact]
        public void GetOpenAPIInfo()
        {
            string strKey = LogIn(), strAPIKey = "", strAPIAuthKey = "", strCustomerID = "", strNormalApiKey = "", strNormalApiSecret = "";
            Assert.Equal(0, cpe.GetOpenAPIInfo(strKey, 3, ref strMsg, ref strAPIKey, ref strAPIAuthKey, ref strCustomerID));
            Assert.Equal(new[] { "key-3-kim", "auth-3-kim", "kim" }, new[] { strAPIKey, strAPIAuthKey, strCustomerID });
            // The all-info call takes no API type, and it must still refill the key fields and add
            // the normal key and secret.
            Assert.Equal(0, cpe.GetOpenAPIAllInfo(strKey, ref strMsg, ref strAPIKey, ref strAPIAuthKey, ref strCustomerID, ref strNormalApiKey, ref strNormalApiSecret));
            Assert.Equal(new[] { "key-0-kim", "key-kim", "secret-kim" }, new[] { strAPIKey, strNormalApiKey, strNormalApiSecret });
        }

        [Fact]
        public void SenRankSMS()
        {
            string strKey = LogIn();
            List<Item.RankData> RankList = new List<Item.RankData> { new Item.RankData { nRank = 1, strName = "Lee", nScore = 900 },
                new Item.RankData { nRank = 2, strName = "Park", nScore = 800 } };
            Assert.Equal(0, cpe.SenRankSMS(strKey, "kim", 7, 1, "0101234", ref RankList, ref strMsg));
            // Each rank appears as "rank. name score", one per line.
            Assert.Equal("1. Lee 900\n2. Park 800", strMsg);
            // An empty phone number must return code 5.
            Assert.Equal(5, cpe.SenRankSMS(strKey, "kim", 7, 1, "", ref RankList, ref strMsg));
        }

        [Fact]
        public void FailedPost()
        {
            Base.strCalderen_Url = "http://127.0.0.1:1/";
            int nRet = cpe.Login("kim", "pa+ss&1", 1, ref User, ref strMsg);
            // The URL is restored before asserting, so a failing assert cannot leave the shared
            // static pointing at the unreachable port.
            Base.strCalderen_Url = "http://127.0.0.1:8400/";
            Assert.Equal(-1, nRet);
            Assert.NotEmpty(strMsg);
        }
    }
}
