// Stand-in for the web platform (sign-in and card service), not a rebuild of it.
// It knows one game and its key, checks each call's gameId and hash, and keeps nothing.
// Reached as an HTTP proxy: it serves "POST http://test-plat.example/Login.aspx" by its path.
// dotnet run --project stubs/PlatServer -- --urls http://127.0.0.1:5080 GAMEID GAMEKEY
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PlatServer
{
    public static class Plat_Server
    {
        //每個 function 的 hash 欄位, 依 Client_API 的順序
        static readonly string[][] FUNCS =
        {
            new[] { "Apply.aspx", "loginId", "loginPass", "email" },
            new[] { "Login.aspx", "loginId", "loginPass" },
            new[] { "Verify_Token.aspx", "token" },
            new[] { "Quick_Login.aspx" },
            new[] { "Quick_Bind.aspx", "q_loginid", "token", "loginId", "loginPass", "email" },
            new[] { "Change_Pass.aspx", "loginId", "email" },
            new[] { "Group_Login.aspx", "groupid", "groupkind", "grouptoken" },
            new[] { "Save_9Card.aspx", "loginId", "serverNo", "cardNo", "cardPass", "extraInfo" },
        };

        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// args: [--urls URL] GAMEID GAMEKEY
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            string gameid = args[args.Length - 2];
            string gamekey = args[args.Length - 1];

            WebApplication app = WebApplication.CreateBuilder(args).Build();
            foreach (string[] func in FUNCS)
            {
                string[] hash_fields = func.Skip(1).ToArray();
                bool payment = func[0] == "Save_9Card.aspx";
                app.MapPost("/" + func[0], async (HttpContext ctx) =>
                {
                    IFormCollection form = await ctx.Request.ReadFormAsync();
                    if (form["gameId"] != gameid)
                        return "-5";

                    string toHash = gamekey + gameid + string.Concat(hash_fields.Select(f => form[f].ToString())) + form["timeStamp"];
                    string hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(toHash))).ToLowerInvariant();
                    if (form["hash"] != hash)
                        return "-1";

                    //付款的替身一律回答未付款
                    return payment ? "-98" : "1";
                });
            }

            return app;
        }
    }
}
