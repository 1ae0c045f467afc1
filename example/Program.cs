/*
 * Acts as a game from the command line. The first two arguments are the game id and key given to
 * Init on the shared Client_API, and the third names one SDK call whose remaining arguments
 * follow. After printing Call_Str, Main builds that call's coroutine and steps it to the end with
 * MoveNext, and CallBack prints the code and message the SDK hands back. An unknown or missing
 * call name prints the list of calls and exits with 1.
 */
using System;
using System.Collections;
using GameSDK_QuabeVia;

namespace Example
{
    /// <summary>
    /// 扮演遊戲: Init SDK, 跑一個呼叫, 印出 callback
    /// dotnet run --project example -- GAMEID GAMEKEY Login player01 secret01
    /// </summary>
    public static class Program
    {
        static string[] ARGS;

        //呼叫的參數, 沒給的為空字串
        static string Arg(int index)
        {
            // A missing argument becomes an empty string rather than an error, so "Login player01"
            // sends an empty password and the SDK's own input checks decide the answer.
            return index < ARGS.Length ? ARGS[index] : string.Empty;
        }

        static void CallBack(int code, string returnmsg)
        {
            Console.WriteLine("code=" + code + " msg=" + returnmsg);
        }

        public static int Main(string[] args)
        {
            ARGS = args;
            Client_API api = Client_API.Instance;
            // The tests show that 3, 1, true gives PLATTYPE=3, DEBUG=True and the test site.
            api.Init(Arg(0), Arg(1), 3, 1, true);
            Console.WriteLine(api.Call_Str());

            IEnumerator coroutine;
            // With fewer than three arguments, Arg(2) is empty and falls to the default branch.
            switch (Arg(2))
            {
                case "Apply":
                    coroutine = api.Apply(Arg(3), Arg(4), Arg(5), CallBack);
                    break;
                case "Login":
                    coroutine = api.Login(Arg(3), Arg(4), CallBack);
                    break;
                case "Verify":
                    coroutine = api.Verify(Arg(3), CallBack);
                    break;
                case "Quick_Login":
                    coroutine = api.Quick_Login(CallBack);
                    break;
                case "Quick_Bind":
                    coroutine = api.Quick_Bind(Arg(3), Arg(4), Arg(5), Arg(6), Arg(7), CallBack);
                    break;
                case "Change_Pass":
                    coroutine = api.Change_Pass(Arg(3), Arg(4), CallBack);
                    break;
                case "Group_Login":
                    coroutine = api.Group_Login(Arg(3), Arg(4), Arg(5), CallBack);
                    break;
                case "Save_9Card":
                    coroutine = api.Save_9Card(Arg(3), Arg(4), Arg(5), Arg(6), Arg(7), CallBack);
                    break;
                default:
                    Console.WriteLine("calls: Apply Login Verify Quick_Login Quick_Bind Change_Pass Group_Login Save_9Card");
                    return 1;
            }

            //如 StartCoroutine 一般跑到結束
            while (coroutine.MoveNext())
            {
            }

            // This is reached only after the coroutine has finished; the exit code is 0 whatever
            // code the callback printed.
            return 0;
        }
    }
}
