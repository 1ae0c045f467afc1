/*
 * Wraps a web platform's account and record services for a Unity game: registering and logging in
 * accounts, checking tokens, quick login and binding, password change, group login, and saving
 * card records. Init stores the game id, key, platform type and debug flag, and picks the base URL
 * that every later request uses. Each request coroutine checks its inputs locally and reports a
 * negative code through the callback on the first failure. Otherwise it concatenates the key, game
 * id, request fields and a timestamp, hashes the result, posts the fields plus that hash with
 * Unity's WWW, and reports the outcome. Init has to run first, because the coroutines read GAMEID,
 * GAMEKEY and PLAT_URL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameSDK_QuabeVia
{
    /// <summary>
    /// Holds the settings that Init fills in and every request coroutine reads. The request methods
    /// return IEnumerator and yield on a WWW, so they only do work when they are iterated as Unity
    /// coroutines, for example through StartCoroutine.
    /// </summary>
    public class Client_API : DesignPattern.SignleTon<Client_API>
    {
        /// <summary>
        /// Init uses this base URL only when _test_version is exactly 0.
        /// </summary>
        const string NORMAL_URL = "https://plat.example/";
        /// <summary>
        /// Init uses this base URL for any _test_version other than 0, so 1 and 2 both select it.
        /// </summary>
        const string TEST_URL = "http://test-plat.example/";
        //function 名稱
        const string FUNC_APPLY = "Apply.aspx";
        /// <summary>
        /// Each page name is appended to PLAT_URL, followed by an "?rr=" query that carries the
        /// timestamp.
        /// </summary>
        const string FUNC_LOGIN = "Login.aspx";
        const string FUNC_VERIFY = "Verify_Token.aspx";
        const string FUNC_QUICK = "Quick_Login.aspx";
        const string FUNC_BIND = "Quick_Bind.aspx";
        const string FUNC_CHANGE = "Change_Pass.aspx";
        const string FUNC_GROUPLOGIN = "Group_Login.aspx";
        const string FUNC_SAVE9CARD = "Save_9Card.aspx";
        //ID字串長度
        const int len_min_id = 6;
        /// <summary>
        /// The bounds are inclusive. A 6-character id passes and a 5-character id fails. A
        /// 15-character id passes and a 16-character id fails; either failure gives code -6.
        /// </summary>
        const int len_max_id = 15;
        /// <summary>
        /// Passwords must be 6 to 12 characters inclusive, checked the same way as ids.
        /// </summary>
        const int len_min_pass = 6;
        const int len_max_pass = 12;
        /// <summary>
        /// This limit is checked only while ISEMAIL is true.
        /// </summary>
        const int len_max_email = 50;

        /// <summary>
        /// Code 1 means the HTTP exchange completed, and returnmsg is the raw response body, so any
        /// result the server reports sits in that text for the caller to parse. Code 0 means WWW
        /// reported an error, and returnmsg holds that error. A negative code means a local check
        /// failed, and returnmsg is the Get_Message text for it.
        /// </summary>
        public delegate void CallBack_Result(int code, string returnmsg);

        /// <summary>
        /// GAMEID and GAMEKEY are both fed into every request hash, so they must match what the
        /// server holds for the game.
        /// </summary>
        private string GAMEID = string.Empty;
        private string GAMEKEY = string.Empty;
        private bool DEBUG = false;
        private bool ISINIT = false;
        /// <summary>
        /// Starts at 1 until Init replaces it with the caller's value.
        /// </summary>
        private byte TEST_VERSION = 1;
        /// <summary>
        /// When true, Apply, Quick_Bind and Change_Pass validate the email argument before sending.
        /// </summary>
        private bool ISEMAIL = false;
        /// <summary>
        /// Stays empty until Init runs, so a request made before Init would build its URL from only
        /// the page name and query.
        /// </summary>
        private string PLAT_URL = "";
        private byte PLAT_TYPE = 0;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="_plattype">
        /// 1.Android Andriod會設定Package
        /// 2.IOS    IOS不用填寫
        /// 3.Web    Web要填寫gameID 網站地址
        /// </param>
        /// <param name="_test_version">
        /// 0,為正式版
        /// 1,為測試站
        /// </param>
        /// <returns>成功或失敗</returns>
        public bool Init(string _gameid, string _gamekey, byte _plattype, byte _test_version, bool _debug)
        {
            // Any exception raised in this block is logged and turned into a false return instead
            // of escaping to the caller.
            try
            {
                // The values are stored as given, with no check for empty id or key.
                GAMEID = _gameid;
                GAMEKEY = _gamekey;
                this.DEBUG = _debug;
                TEST_VERSION = _test_version;
                PLAT_TYPE = _plattype;
                // ISINIT only records that Init ran; none of the request coroutines here read it.
                ISINIT = true;

                // Only the value 0 picks production, and every other byte picks the test site.
                if (TEST_VERSION == 0)
                {
                    //正式服務器
                    PLAT_URL = NORMAL_URL;

                    Debug.Log("[NORMAL VERSION] ==>" + PLAT_URL);
                }
                else
                {
                    PLAT_URL = TEST_URL;

                    Debug.Log("[TEST VERSION] ==>" + PLAT_URL);
                }

                if (DEBUG)
                {
                    // The key is replaced by "***" so that it does not appear in this log line.
                    Debug.Log("[QuabeVia]Init Success " + string.Format("GAMEID:{0} GAMEKEY:{1} PLATTYPE:{2}", GAMEID, "***", PLAT_TYPE));
                }

                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("@@[QuabeVia]intial error:" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// 呼叫內部參數確認
        /// </summary>
        public string Call_Str()
        {
            // Returns a one-line dump of the current settings for inspection; INIT shows whether
            // Init has run.
            return string.Format("[QuabeVia] GAMEID={0} GAMEKEY={1} DEBUG={2} INIT={3} PLATTYPE={4}", GAMEID, GAMEKEY, DEBUG, ISINIT, PLAT_TYPE);
        }
        #region -----Apply 申請帳號-----
        /// <summary>
        /// Registers an account. Inputs pass through the id and password rules, then the optional
        /// email rules, and are then signed and posted to the Apply page.
        /// </summary>
        public IEnumerator Apply(string loginid, string loginpass, string email, CallBack_Result CallBack)
        {
            string toHash_Str = string.Empty;
            string toHash_Store = string.Empty;
            string _timeStamp = string.Empty;

            if (DEBUG)
                Debug.Log(string.Format("[QuabeVia] Apply INIT  {0} {1} {2}", loginid, "***", email));

            // The checks run in order: empty id, empty password, id length, password length. Every
            // failure reports -6, so the caller cannot tell which rule failed.
            if (loginid == "")
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (loginpass == "")
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (loginid.Length < len_min_id || loginid.Length > len_max_id)
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (loginpass.Length < len_min_pass || loginpass.Length > len_max_pass)
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }

            // An empty email skips validation, so email is optional here even while ISEMAIL is
            // true.
            if (ISEMAIL && !string.IsNullOrEmpty(email))
            {
                if (!Txt_Utility.Is_Email(email))
                {
                    CallBack(-10, Get_Message(-10));
                    yield break;
                }

                // The length check follows the format check. A well-formed address of 51
                // characters still fails with -10.
                if (email.Length > len_max_email)
                {
                    CallBack(-10, Get_Message(-10));
                    yield break;
                }
            }
            // The same timestamp string goes into the hash, the form and the URL query, so all
            // three agree for one request.
            _timeStamp = Txt_Utility.GetTimeStamp(System.DateTime.Now);


            // The server has to rebuild this exact concatenation to compare hashes, so the order
            // is key, game id, id, password, email, timestamp, with no separators. Reordering
            // fields or adding a form field without adding it here would break the match.
            toHash_Str = Txt_Utility.SetHash_Md5(GAMEKEY + GAMEID + loginid + loginpass + email + _timeStamp);

            if (DEBUG)
                Debug.Log("[QuabeVia] Apply hash:" + toHash_Str);

            WWWForm form = new WWWForm();
            form.AddField("gameId", GAMEID);
            form.AddField("loginId", loginid);
            form.AddField("loginPass", loginpass);
            form.AddField("email", email);
            form.AddField("timeStamp", _timeStamp);
            form.AddField("hash", toHash_Str);

            // Because the query carries the timestamp, requests made at different times use
            // different URLs.
            string url = PLAT_URL + FUNC_APPLY + "?rr=" + _timeStamp;
            // Built only for the debug log below, with the password and key masked; it is not
            // sent.
            toHash_Store = string.Format("?gameid={0}&loginid={1}&loginpass={2}&email={3}&timestamp={4}&hash={5}&GAMEKEY={6}", GAMEID, loginid, "***", email, _timeStamp, toHash_Str, "***");

            if (DEBUG)
                Debug.Log("[QuabeVia] Apply url " + url + " temp:" + toHash_Store);

            // Supplying a form makes WWW send a POST with these fields.
            WWW _www = new WWW(url, form);
            yield return _www;

            // Only transport failures reach the else branch. Anything the server reports in its
            // body arrives here as code 1.
            if (string.IsNullOrEmpty(_www.error))
            {
                if (DEBUG)
                    Debug.Log("[QuabeVia] Apply Return " + _www.text);

                CallBack(1, _www.text);
            }
            else
            {
                if (DEBUG)
                    Debug.Log("@@[QuabeVia] ERROR Apply Return " + _www.error);

                CallBack(0, _www.error);
            }

            // Disposing happens after the callback, so the callback has already received copies of
            // the text or error strings it needs.
            _www.Dispose();
            _www = null;
        }
        #endregion
		
        #region -----Login 登入-----
        /// <summary>
        /// Same flow as Apply without email. The hash is key, game id, id, password, timestamp.
        /// </summary>
        public IEnumerator Login(string loginid, string loginpass, CallBack_Result CallBack)
        {
            string toHash_Str = string.Empty;
            string apiurl = string.Empty;
            string _timeStamp = string.Empty;

            if (DEBUG)
                Debug.Log(string.Format("[QuabeVia] Login INIT  {0} {1}", loginid, "***"));

            // These are the same four checks as Apply, and all of them report -6.
            if (loginid == "")
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (loginpass == "")
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (loginid.Length < len_min_id || loginid.Length > len_max_id)
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (loginpass.Length < len_min_pass || loginpass.Length > len_max_pass)
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }

            _timeStamp = Txt_Utility.GetTimeStamp(System.DateTime.Now);
            // The field order must match what the Login page verifies: key, game id, id, password,
            // timestamp.
            toHash_Str = Txt_Utility.SetHash_Md5(GAMEKEY + GAMEID + loginid + loginpass + _timeStamp);

            WWWForm form = new WWWForm();
            form.AddField("gameId", GAMEID);
            form.AddField("loginId", loginid);
            form.AddField("loginPass", loginpass);
            form.AddField("timeStamp", _timeStamp);
            form.AddField("hash", toHash_Str);

            apiurl = PLAT_URL + FUNC_LOGIN + "?rr=" + _timeStamp;

            if (DEBUG)
                Debug.Log("[QuabeVia] Login url " + apiurl);

            WWW _www = new WWW(apiurl, form);
            yield return _www;

            if (string.IsNullOrEmpty(_www.error))
            {
                if (DEBUG)
                    Debug.Log("[QuabeVia] Login Return " + _www.text);

                CallBack(1, _www.text);
            }
            else
            {
                if (DEBUG)
                    Debug.Log("@@[QuabeVia] ERROR Login Return " + _www.error);

                CallBack(0, _www.error);
            }

            _www.Dispose();
            _www = null;
        }
        #endregion
		
        #region -----Verify 驗證短時間有效token值-----
        /// <summary>
        /// Checks a token string with the server. Only emptiness is checked locally.
        /// </summary>
        public IEnumerator Verify(string token, CallBack_Result CallBack)
        {
            string toHash_Str = string.Empty;
            string apiurl = string.Empty;
            string _timeStamp = string.Empty;

            if (DEBUG)
                Debug.Log(string.Format("[QuabeVia] Verify INIT  {0}", token));

            // An empty token reports -11 ("token is empty") without any request being sent.
            if (token == "")
            {
                CallBack(-11, Get_Message(-11));
                yield break;
            }

            _timeStamp = Txt_Utility.GetTimeStamp(System.DateTime.Now);
            // Hash order: key, game id, token, timestamp.
            toHash_Str = Txt_Utility.SetHash_Md5(GAMEKEY + GAMEID + token + _timeStamp);

            WWWForm form = new WWWForm();
            form.AddField("gameId", GAMEID);
            form.AddField("token", token);
            form.AddField("timeStamp", _timeStamp);
            form.AddField("hash", toHash_Str);

            apiurl = PLAT_URL + FUNC_VERIFY + "?rr=" + _timeStamp;

            if (DEBUG)
                Debug.Log("[QuabeVia] Verify url " + apiurl);

            WWW _www = new WWW(apiurl, form);
            yield return _www;

            if (string.IsNullOrEmpty(_www.error))
            {
                if (DEBUG)
                    Debug.Log("[QuabeVia] Verify Return " + _www.text);

                CallBack(1, _www.text);
            }
            else
            {
                if (DEBUG)
                    Debug.Log("@@[QuabeVia] ERROR Verify Return " + _www.error);

                CallBack(0, _www.error);
            }

            _www.Dispose();
            _www = null;
        }
        #endregion
		
        #region -----Quick_Login 快速登入-----
        /// <summary>
        /// Takes no user input. The request carries only the game id, timestamp and hash, and the
        /// server's response body is passed back unchanged.
        /// </summary>
        public IEnumerator Quick_Login(CallBack_Result CallBack)
        {
            string toHash_Str = string.Empty;
            string apiurl = string.Empty;
            string _timeStamp = string.Empty;

            if (DEBUG)
                Debug.Log("[QuabeVia] Quick_Login INIT  {0}");

            _timeStamp = Txt_Utility.GetTimeStamp(System.DateTime.Now);
            // With no user fields, the hash covers just key, game id and timestamp.
            toHash_Str = Txt_Utility.SetHash_Md5(GAMEKEY + GAMEID + _timeStamp);

            WWWForm form = new WWWForm();
            form.AddField("gameId", GAMEID);
            form.AddField("timeStamp", _timeStamp);
            form.AddField("hash", toHash_Str);

            apiurl = PLAT_URL + FUNC_QUICK + "?rr=" + _timeStamp;

            if (DEBUG)
                Debug.Log("[QuabeVia] Quick_Login PARAM:" + GAMEID + " timeStamp:" + _timeStamp + " hash:" + toHash_Str);

            if (DEBUG)
                Debug.Log("[QuabeVia] Quick_Login URL:" + apiurl);

            WWW _www = new WWW(apiurl, form);
            yield return _www;

            if (string.IsNullOrEmpty(_www.error))
            {
                if (DEBUG)
                    Debug.Log("[QuabeVia] Quick_Login Return " + _www.text);

                CallBack(1, _www.text);
            }
            else
            {
                if (DEBUG)
                    Debug.Log("@@[QuabeVia] ERROR Quick_Login Return " + _www.error);

                CallBack(0, _www.error);
            }

            _www.Dispose();
            _www = null;
        }
        #endregion
		
        #region -----Quick_Bind把帳號加入快速登入中-----
        /// <summary>
        /// Attaches a regular id and password, plus email, to a quick-login identity given by
        /// q_loginid and token. Only the id, password and email are checked locally; q_loginid and
        /// token are sent as given.
        /// </summary>
        public IEnumerator Quick_Bind(string loginid, string loginpass, string email, string q_loginid, string token, CallBack_Result CallBack)
        {
            string toHash_Str = string.Empty;
            string apiurl = string.Empty;
            string _timeStamp = string.Empty;

            if (DEBUG)
                Debug.Log(string.Format("[QuabeVia] Quick_Bind INIT  {0} {1} {2} {3} {4}", loginid, "***", email, q_loginid, token));

            if (loginid == "")
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (loginpass == "")
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (loginid.Length < len_min_id || loginid.Length > len_max_id)
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (loginpass.Length < len_min_pass || loginpass.Length > len_max_pass)
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }

            // Unlike Apply, the length check here is not inside the non-empty test. An empty email
            // passes both checks, because its length 0 is within 50.
            if (ISEMAIL)
            {
                if (!string.IsNullOrEmpty(email) && !Txt_Utility.Is_Email(email))
                {
                    CallBack(-10, Get_Message(-10));
                    yield break;
                }

                if (email.Length > len_max_email)
                {
                    CallBack(-10, Get_Message(-10));
                    yield break;
                }
            }

            _timeStamp = Txt_Utility.GetTimeStamp(System.DateTime.Now);
            // q_loginid and token come before the account fields in the hash, which is not the
            // same order as the form fields. The server's rebuild has to follow this hash order.
            toHash_Str = Txt_Utility.SetHash_Md5(GAMEKEY + GAMEID + q_loginid + token + loginid + loginpass + email + _timeStamp);

            WWWForm form = new WWWForm();
            form.AddField("gameId", GAMEID);
            form.AddField("q_loginid", q_loginid);
            form.AddField("token", token);
            form.AddField("loginId", loginid);
            form.AddField("loginPass", loginpass);
            form.AddField("email", email);
            form.AddField("timeStamp", _timeStamp);
            form.AddField("hash", toHash_Str);

            apiurl = PLAT_URL + FUNC_BIND + "?rr=" + _timeStamp;

            if (DEBUG)
                Debug.Log("[QuabeVia] Quick_Bind url " + apiurl);

            WWW _www = new WWW(apiurl, form);
            yield return _www;

            if (string.IsNullOrEmpty(_www.error))
            {
                if (DEBUG)
                    Debug.Log("[QuabeVia] Quick_Bind Return " + _www.text);

                CallBack(1, _www.text);
            }
            else
            {
                if (DEBUG)
                    Debug.Log("@@[QuabeVia] ERROR Quick_Bind Return " + _www.error);

                CallBack(0, _www.error);
            }

            _www.Dispose();
            _www = null;
        }
        #endregion
		
        #region -----Change_Pass 修改密碼-----
        /// <summary>
        /// Sends only the id and email. No password is passed in or checked here, so the request
        /// identifies the account that the Change_Pass page acts on.
        /// </summary>
        public IEnumerator Change_Pass(string loginid, string email, CallBack_Result CallBack)
        {
            string toHash_Str = string.Empty;
            string apiurl = string.Empty;
            string _timeStamp = string.Empty;

            if (DEBUG)
                Debug.Log(string.Format("[QuabeVia] Change_Pass INIT  {0} {1}", loginid, email));


            // Only the id is validated, as empty then length, and both failures report -6.
            if (loginid == "")
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (loginid.Length < len_min_id || loginid.Length > len_max_id)
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }

            // The same optional-email rules as Quick_Bind apply, and an empty email is accepted.
            if (ISEMAIL)
            {
                if (!string.IsNullOrEmpty(email) && !Txt_Utility.Is_Email(email))
                {
                    CallBack(-10, Get_Message(-10));
                    yield break;
                }

                if (email.Length > len_max_email)
                {
                    CallBack(-10, Get_Message(-10));
                    yield break;
                }
            }

            _timeStamp = Txt_Utility.GetTimeStamp(System.DateTime.Now);
            // Hash order: key, game id, id, email, timestamp.
            toHash_Str = Txt_Utility.SetHash_Md5(GAMEKEY + GAMEID + loginid + email + _timeStamp);

            WWWForm form = new WWWForm();
            form.AddField("gameId", GAMEID);
            form.AddField("loginId", loginid);
            form.AddField("email", email);
            form.AddField("timeStamp", _timeStamp);
            form.AddField("hash", toHash_Str);

            apiurl = PLAT_URL + FUNC_CHANGE + "?rr=" + _timeStamp;

            if (DEBUG)
                Debug.Log("[QuabeVia] Change_Pass url " + apiurl);

            WWW _www = new WWW(apiurl, form);
            yield return _www;

            if (string.IsNullOrEmpty(_www.error))
            {

                if (DEBUG)
                    Debug.Log("[QuabeVia] Change_Pass Return " + _www.text);

                CallBack(1, _www.text);
            }
            else
            {
                if (DEBUG)
                    Debug.Log("@@[QuabeVia] ERROR Change_Pass Return " + _www.error);

                CallBack(0, _www.error);
            }

            _www.Dispose();
            _www = null;
        }
        #endregion
        #region -----Group_Login 團員登入-----
        /// <summary>
        /// Logs in with group credentials. An empty groupid or groupkind reports -6, and an empty
        /// grouptoken reports -11, checked in that order.
        /// </summary>
        public IEnumerator Group_Login(string groupid, string groupkind, string grouptoken, CallBack_Result CallBack)
        {
            string toHash_Str = string.Empty;
            string apiurl = string.Empty;
            string _timeStamp = string.Empty;

            if (DEBUG)
                Debug.Log(string.Format("[QuabeVia] Group_Login INIT  {0} {1} {2}", groupid, groupkind, grouptoken));

            if (groupid == "")
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (groupkind == "")
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (grouptoken == "")
            {
                CallBack(-11, Get_Message(-11));
                yield break;
            }

            _timeStamp = Txt_Utility.GetTimeStamp(System.DateTime.Now);
            // Hash order: key, game id, groupid, groupkind, grouptoken, timestamp.
            toHash_Str = Txt_Utility.SetHash_Md5(GAMEKEY + GAMEID + groupid + groupkind + grouptoken + _timeStamp);

            WWWForm form = new WWWForm();
            form.AddField("gameId", GAMEID);
            form.AddField("groupid", groupid);
            form.AddField("groupkind", groupkind);
            form.AddField("grouptoken", grouptoken);
            form.AddField("timeStamp", _timeStamp);
            form.AddField("hash", toHash_Str);

            // This request has no debug log of its URL, unlike the others; only its return is
            // logged.
            apiurl = PLAT_URL + FUNC_GROUPLOGIN + "?rr=" + _timeStamp;

            WWW _www = new WWW(apiurl, form);
            yield return _www;

            if (string.IsNullOrEmpty(_www.error))
            {
                if (DEBUG)
                    Debug.Log("[QuabeVia] Group_Login Return " + _www.text);

                CallBack(1, _www.text);
            }
            else
            {
                if (DEBUG)
                    Debug.Log("@@[QuabeVia] ERROR Group_Login Return " + _www.error);

                CallBack(0, _www.error);
            }

            _www.Dispose();
            _www = null;
        }
        #endregion
        #region -----Save_9Card 存入記錄-----
        /// <summary>
        /// Posts a card record for an id on a given server. Local checks are id (-6), serverno
        /// (-15), cardno (-2) and cardpass (-2), and the first failure wins.
        /// </summary>
        public IEnumerator Save_9Card(string loginid, string serverno, string cardno, string cardpass, string extraInfo, CallBack_Result CallBack)
        {
            string toHash_Str = string.Empty;
            string apiurl = string.Empty;
            string _timeStamp = string.Empty;
            string senddata = string.Empty;

            if (DEBUG)
                Debug.Log(string.Format("[QuabeVia] Save_9Card INIT  {0} {1} {2} {3} {4}", loginid, serverno, cardno, "***", extraInfo));

            if (loginid == "")
            {
                CallBack(-6, Get_Message(-6));
                yield break;
            }
            if (serverno == "")
            {
                CallBack(-15, Get_Message(-15));
                yield break;
            }
            // The card number and the card password share code -2 ("param miss").
            if (cardno == "")
            {
                CallBack(-2, Get_Message(-2));
                yield break;
            }
            if (cardpass == "")
            {
                CallBack(-2, Get_Message(-2));
                yield break;
            }
            _timeStamp = Txt_Utility.GetTimeStamp(System.DateTime.Now);
            // extraInfo is not checked but is part of the hash, so an empty extraInfo still has to
            // be hashed the same way on the server.
            toHash_Str = Txt_Utility.SetHash_Md5(GAMEKEY + GAMEID + loginid + serverno + cardno + cardpass + extraInfo + _timeStamp);

            if (DEBUG)
                Debug.Log(string.Format("[QuabeVia] Save_9Card hssh{0}", toHash_Str));

            WWWForm form = new WWWForm();
            form.AddField("gameId", GAMEID);
            form.AddField("loginId", loginid);
            form.AddField("serverNo", serverno);
            form.AddField("cardNo", cardno);
            form.AddField("cardPass", cardpass);
            form.AddField("extraInfo", extraInfo);
            form.AddField("timeStamp", _timeStamp);
            form.AddField("hash", toHash_Str);

            apiurl = PLAT_URL + FUNC_SAVE9CARD + "?rr=" + _timeStamp;

            // This query-style string is used only for the debug log, with the card password
            // masked. The real data goes in the form above.
            senddata = "gameId=" + GAMEID + "&loginId=" + loginid + "&serverNo=" + serverno + "&cardNo=" + cardno + "&cardPass=" + "***" + "&extraInfo=" + extraInfo + "&timeStamp=" + _timeStamp + "&hash=" + toHash_Str;

            if (DEBUG)
                Debug.Log(string.Format("[QuabeVia] Save_9Card URL={0}", apiurl));

            if (DEBUG)
                Debug.Log(string.Format("[QuabeVia] Save_9Card param={0}", senddata));

            WWW _www = new WWW(apiurl, form);
            yield return _www;

            if (string.IsNullOrEmpty(_www.error))
            {
                if (DEBUG)
                    Debug.Log("[QuabeVia] Save_9Card Return " + _www.text);

                CallBack(1, _www.text);
            }
            else
            {
                if (DEBUG)
                    Debug.Log("@@[QuabeVia] ERROR Save_9Card Return " + _www.error);

                CallBack(0, _www.error);
            }

            _www.Dispose();
            _www = null;
        }
        #endregion

        /// <summary>
        /// 取得代碼說明
        /// </summary>
        string Get_Message(int code)
        {
            // Maps a result code to its short English text. Local checks in this class use -2, -6,
            // -10, -11 and -15.
            string returnstr = string.Empty;
            switch (code)
            {
                //-------------------------   成功  ----------------------------------
                case 1:
                    returnstr = "success";
                    break;
                //------------------------- Error -----------------------------------
                case -1:
                    returnstr = "hash error";
                    break;
                case -2:
                    returnstr = "param miss";
                    break;
                case -3:
                    returnstr = "token is not value";
                    break;
                case -4:
                    returnstr = "id is exist";
                    break;
                case -5:
                    returnstr = "gameid not exist";
                    break;
                case -6:
                    returnstr = "id or pass rules error";
                    break;
                case -7:
                    returnstr = "Id Or Pass error";
                    break;
                case -8:
                    returnstr = "Id Or Email is no exist";
                    break;
                case -9:
                    returnstr = "over time";
                    break;
                case -10:
                    returnstr = "email have error";
                    break;
                case -11:
                    returnstr = "token is empty";
                    break;
                case -12:
                    returnstr = "Group Token is Error";
                    break;
                case -15:
                    returnstr = "serverno is empty";
                    break;
                case -98:
                    returnstr = "Func is not Ready";
                    break;
                case -99:
                    returnstr = "exception error";
                    break;
            }

            // A code with no case, such as 0 or -13, falls through and returns an empty string.
            return returnstr;
        }
    }
}
