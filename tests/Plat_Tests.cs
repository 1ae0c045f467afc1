/*
 * Hosts the platform stub in-process and sends every HttpClient through it as a proxy, so the
 * SDK's requests reach the stub, which matches them by path. Each test inits the shared Client_API
 * with the stub's game id and key, runs one call's coroutine to the end, and compares the (code,
 * message) pair the callback received. Accepted calls give (1, "1"), while card saving gives (1,
 * "-98") because the stub always answers unpaid. Bad input gives the SDK's negative codes, and an
 * unreachable proxy gives 0 with an error text.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using GameSDK_QuabeVia;
using Microsoft.AspNetCore.Builder;
using PlatServer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 在測試中啟動平台替身, SDK 經 HttpClient.DefaultProxy 連到它
    /// </summary>
    public class Plat_Fixture : IDisposable
    {
        public const string GAMEID = "game01";
        public const string GAMEKEY = "key01";
        readonly WebApplication app;

        public Plat_Fixture()
        {
            // Port 0 lets the OS choose a free port; after StartAsync, app.Urls holds the bound
            // address. The last two arguments are the id and key the stub checks every form
            // against.
            app = Plat_Server.Build(new[] { "--urls", "http://127.0.0.1:0", GAMEID, GAMEKEY });
            app.StartAsync().Wait();
            // The WWW stub makes a new HttpClient for each request, and that client takes
            // DefaultProxy, so this one assignment redirects every later SDK request in the
            // process.
            HttpClient.DefaultProxy = new WebProxy(app.Urls.First());
        }

        public void Dispose()
        {
            app.StopAsync().Wait();
        }
    }

    public class Plat_Tests : IClassFixture<Plat_Fixture>
    {
        //如 StartCoroutine 一般跑完 coroutine, 回傳 callback 收到的值
        static (int, string) Run(Func<Client_API, Client_API.CallBack_Result, IEnumerator> call)
        {
            Client_API api = Client_API.Instance;
            // Init runs before each call so that test order and the settings left by the other
            // test class don't matter.
            api.Init(Plat_Fixture.GAMEID, Plat_Fixture.GAMEKEY, 3, 1, false);

            (int, string) result = (99, null);
            IEnumerator coroutine = call(api, (code, msg) => result = (code, msg));
            while (coroutine.MoveNext())
            {
            }

            return result;
        }

        [Fact]
        public void Apply()
        {
            Assert.Equal((1, "1"), Run((api, cb) => api.Apply("player01", "secret01", "player01@example.com", cb)));
        }

        [Fact]
        public void Login()
        {
            Assert.Equal((1, "1"), Run((api, cb) => api.Login("player01", "secret01", cb)));
        }

        [Fact]
        public void Verify()
        {
            Assert.Equal((1, "1"), Run((api, cb) => api.Verify("token01", cb)));
        }

        [Fact]
        public void Quick_Login()
        {
            Assert.Equal((1, "1"), Run((api, cb) => api.Quick_Login(cb)));
        }

        [Fact]
        public void Quick_Bind()
        {
            Assert.Equal((1, "1"), Run((api, cb) => api.Quick_Bind("player01", "secret01", "player01@example.com", "quick01", "token01", cb)));
        }

        [Fact]
        public void Change_Pass()
        {
            Assert.Equal((1, "1"), Run((api, cb) => api.Change_Pass("player01", "player01@example.com", cb)));
        }

        [Fact]
        public void Group_Login()
        {
            Assert.Equal((1, "1"), Run((api, cb) => api.Group_Login("group01", "kind01", "token01", cb)));
        }

        [Fact]
        public void Save_9Card_Is_Unpaid()
        {
            // The code is 1 whenever the platform answers, and the message carries the reply text.
            // Here the stub's "-98" passes through unchanged.
            Assert.Equal((1, "-98"), Run((api, cb) => api.Save_9Card("player01", "1", "card01", "cardpass01", "extra", cb)));
        }

        [Fact]
        public void Client_Checks_Answer_Before_Any_Request()
        {
            // The rejected inputs are: an empty id, a 4-character id, a 13-character password, and
            // a 16-character id. Each one yields -6.
            Assert.Equal((-6, "id or pass rules error"), Run((api, cb) => api.Login("", "secret01", cb)));
            Assert.Equal((-6, "id or pass rules error"), Run((api, cb) => api.Apply("pl01", "secret01", "", cb)));
            Assert.Equal((-6, "id or pass rules error"), Run((api, cb) => api.Quick_Bind("player01", "secret0123456", "", "quick01", "token01", cb)));
            Assert.Equal((-6, "id or pass rules error"), Run((api, cb) => api.Change_Pass("player0123456789", "", cb)));
            // An empty token gives -11, an empty server number gives -15, and an empty card number
            // gives -2.
            Assert.Equal((-11, "token is empty"), Run((api, cb) => api.Verify("", cb)));
            Assert.Equal((-15, "serverno is empty"), Run((api, cb) => api.Save_9Card("player01", "", "card01", "cardpass01", "", cb)));
            Assert.Equal((-2, "param miss"), Run((api, cb) => api.Save_9Card("player01", "1", "", "cardpass01", "", cb)));
        }

        [Fact]
        public void Unreachable_Platform_Gives_0_And_The_Error()
        {
            // Binding to port 0 and then stopping the listener yields a port with nothing on it,
            // so a proxy at that address refuses connections. The WWW stub catches that failure
            // into error, and the SDK reports it with code 0.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();

            IWebProxy plat = HttpClient.DefaultProxy;
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
            try
            {
                (int code, string error) = Run((api, cb) => api.Login("player01", "secret01", cb));
                Assert.Equal(0, code);
                Assert.False(string.IsNullOrEmpty(error));
            }
            finally
            {
                // Restoring the proxy lets the other tests in this class keep reaching the stub.
                // This relies on tests not running in parallel.
                HttpClient.DefaultProxy = plat;
            }
        }
    }
}
