/*
 * Checks that Init logs which site it chose and that Call_Str reports the current settings, and
 * pins down Txt_Utility's timestamp, MD5 and email rules. Logged swaps Console.Out to capture what
 * one Init prints. Because every test shares Client_API.Instance and the process-wide console, the
 * assembly turns off parallel test runs.
 */
using System;
using System.IO;
using GameSDK_QuabeVia;
using Xunit;

//所有測試共用同一個 Client_API.Instance
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class Client_API_Tests
    {
        static string Logged(Func<bool> init)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Assert.True(init());
            }
            finally
            {
                // The console is restored even when init throws or the assert fails; otherwise
                // later output would keep going into the StringWriter.
                Console.SetOut(console);
            }

            return log.ToString();
        }

        [Fact]
        public void Init_Picks_The_Site_And_Call_Str_Reports_It()
        {
            Client_API api = Client_API.Instance;

            string normal = Logged(() => api.Init("game01", "key01", 1, 0, false));
            Assert.Contains("[NORMAL VERSION] ==>https://plat.example/", normal);
            Assert.DoesNotContain("TEST VERSION", normal);

            // A second Init on the same instance replaces the first settings, and Call_Str reports
            // only the latest ones.
            string test = Logged(() => api.Init("game02", "key02", 3, 1, true));
            Assert.Contains("[TEST VERSION] ==>http://test-plat.example/", test);
            Assert.Equal("[QuabeVia] GAMEID=game02 GAMEKEY=key02 DEBUG=True INIT=True PLATTYPE=3", api.Call_Str());
        }

        [Fact]
        public void Txt_Utility_Rules()
        {
            Assert.Equal("1577836800", Txt_Utility.GetTimeStamp(new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc)));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Txt_Utility.SetHash_Md5("abc"));
            Assert.True(Txt_Utility.Is_Email("player01@example.com"));
            Assert.False(Txt_Utility.Is_Email("player01.example.com"));
        }
    }
}
