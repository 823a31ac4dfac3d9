/*
 * Runs the reversal path against a live Platform HTTP server: PosProc.General and Func_CH, and
 * PosBussiness.GetToken_Future and ProcCH. Row 812's APPKEY, APPSECRET, VAL2 and VAL3 serve as the
 * platform's user code, password, tag and entid. Most tests then break one setting, token or input
 * and check the ReturnCode, the MsgInfo code and the message that come back.
 */
using CommonService.PubData;
using CommonService.Utils.Db;
using InvoicePlatform;
using LordaRo.Bussiness;
using LordaRo.Data;
using LordaRo.DBProc;
using LordaRo.InnerData;
using LordaRo.Proc;
using System;
using Xunit;

namespace LordaRo.Tests
{
    /// <summary>
    /// Each test starts the invoice platform stand-in on a free port of 127.0.0.1 with the account
    /// of row 812, points row 812 at it, and puts the row back afterwards.
    /// </summary>
    public class PosProcTests : IDisposable
    {
        /// <summary>
        /// This is the row as read before any change. Dispose writes it back with an upsert, which
        /// also restores the row when a test has deleted it.
        /// </summary>
        private readonly InterfaceParam row;
        private readonly Platform platform;

        public PosProcTests()
        {
            string msg;
            Assert.True(PosDBProc.GetInterfaceParam("812", out row, out msg), msg);
            int port = TestServer.FreePort();
            // The platform accepts only this row's values, so a test that changes APPKEY,
            // APPSECRET, VAL2 or VAL3 makes the platform refuse.
            platform = new Platform(port, row.Appkey, row.Appsecret, row.Val2, row.Val3);
            // URL ends in "/api?" because Platform serves reversals only at path /api, with the
            // method and token in the query string.
            Set812("URL", "http://127.0.0.1:" + port + "/api?");
            Set812("VAL1", "http://127.0.0.1:" + port + "/token");
        }

        public void Dispose()
        {
            platform.Dispose();
            Rows.WriteRow(row);
        }

        private static void Set812(string column, string value)
        {
            // The column name is spliced into the SQL text, while the value goes in as the
            // parameter :V. SelectAll is used for the update as well, since it just runs the SQL.
            DbHelper.SelectAll("update POS_INTERFACE set " + column + " = :V where ID = 812", new { V = value });
        }

        private static P_Reverse Reverse(string sheetid)
        {
            // Entid is "OTHER" on purpose. Platform refuses any entid but its own with 1005, and
            // ProcCH_SendsConfiguredEntid expects it to be replaced by row 812's VAL3.
            return new P_Reverse() { Entid = "OTHER", Shopid = "S001", Refsheetid = "FP" + sheetid, Sheetid = sheetid };
        }

        [Fact]
        public void General_CancelsInvoice()
        {
            object resObj;
            MsgInfo msgInfo;
            // The request is an anonymous object with lowercase names. On success the test expects
            // ReturnCode "00" and no message.
            Assert.True(PosProc.General(new { entid = "OTHER", shopid = "S001", refsheetid = "FP1", sheetid = "CH1" }, out resObj, out msgInfo));
            Assert.Equal("00", ((R_Innner_Resp)resObj).ReturnCode);
            Assert.Null(msgInfo);
        }

        [Fact]
        public void GetToken_Future_GetsToken()
        {
            string token;
            MsgInfo msg;
            Assert.True(PosBussiness.GetToken_Future(out token, out msg));
            Assert.NotEmpty(token);
        }

        [Fact]
        public void ProcCH_SendsConfiguredEntid()
        {
            string token;
            BaseResponse res;
            MsgInfo msg;
            P_Reverse req = Reverse("CH2");
            Assert.True(PosBussiness.GetToken_Future(out token, out msg));
            Assert.True(PosBussiness.ProcCH(req, token, out res, out msg));
            Assert.Equal("0", res.code);
            // The assertion reads req itself, so ProcCH is expected to write the configured entid
            // into the object it was given.
            Assert.Equal(row.Val3, req.Entid);
        }

        [Fact]
        public void General_UnconvertibleRequestStopsBeforePlatform()
        {
            object resObj;
            MsgInfo msgInfo;
            // A plain string cannot be converted to a request, so the test expects E2001 with no
            // result object at all.
            Assert.False(PosProc.General("not a request", out resObj, out msgInfo));
            Assert.Null(resObj);
            Assert.Equal("E2001", msgInfo.Code);
            Assert.Equal("入参转化失败", msgInfo.Message);
        }

        [Fact]
        public void Func_CH_WrongAccountGives01()
        {
            // A wrong password makes Platform answer /token with 1002. Func_CH is expected to
            // report this as E2002 with ReturnCode "01".
            Set812("APPSECRET", "wrong");
            object resObj;
            MsgInfo msgInfo;
            Assert.False(PosProc.Func_CH(Reverse("CH3"), out resObj, out msgInfo));
            Assert.Equal("01", ((R_Innner_Resp)resObj).ReturnCode);
            Assert.Equal("E2002", msgInfo.Code);
        }

        [Theory]
        [InlineData("VAL1", "请配置正确的获取token地址")]
        [InlineData("APPKEY", "请配置正确的USERCODE")]
        [InlineData("APPSECRET", "请配置正确的密钥")]
        [InlineData("VAL2", "请配置正确的TAG值")]
        [InlineData("URL", "请配置正确的URL地址")]
        [InlineData("VAL3", "请配置正确的Entid")]
        public void Func_CH_EmptySettingGivesItsMessage(string column, string message)
        {
            // Emptying any one of these six columns must stop Func_CH with E2001 and the message
            // that names that setting.
            Set812(column, "");
            object resObj;
            MsgInfo msgInfo;
            Assert.False(PosProc.Func_CH(Reverse("CH4"), out resObj, out msgInfo));
            Assert.Equal("01", ((R_Innner_Resp)resObj).ReturnCode);
            Assert.Equal("E2001", msgInfo.Code);
            Assert.Equal(message, msgInfo.Message);
        }

        [Fact]
        public void ProcCH_PlatformRefusalGivesItsReturncode()
        {
            BaseResponse res;
            MsgInfo msg;
            // Platform never issued this token, so it answers 1003. ProcCH passes that code on in
            // res.code, while msg carries E2002.
            Assert.False(PosBussiness.ProcCH(Reverse("CH5"), "no-such-token", out res, out msg));
            Assert.Equal("E2002", msg.Code);
            Assert.Equal("1003", res.code);
        }

        [Fact]
        public void Func_CH_MissingRowGivesDatabaseMessage()
        {
            // Dispose puts the row back, so deleting it here leaves later tests unaffected.
            Rows.DeleteRow(812);
            object resObj;
            MsgInfo msgInfo;
            Assert.False(PosProc.Func_CH(Reverse("CH6"), out resObj, out msgInfo));
            Assert.Equal("01", ((R_Innner_Resp)resObj).ReturnCode);
            Assert.Equal("E2001", msgInfo.Code);
            Assert.Equal("此接口参数未定义", msgInfo.Message);
        }

        [Fact]
        public void NonNumericReturncodeIsFailure()
        {
            // TestServer gives this one reply to every request, on both the token URL and the
            // reversal URL. Its data would pass, but returncode "E9" is not numeric, so both calls
            // must fail with E2002.
            using (TestServer server = new TestServer((200, "{\"returncode\":\"E9\",\"data\":{\"access_token\":\"t\",\"code\":\"0\"}}")))
            {
                Set812("VAL1", server.Url);
                Set812("URL", server.Url + "?");
                string token;
                BaseResponse res;
                MsgInfo msg;
                Assert.False(PosBussiness.GetToken_Future(out token, out msg));
                Assert.Equal("E2002", msg.Code);
                Assert.False(PosBussiness.ProcCH(Reverse("CH7"), "t", out res, out msg));
                Assert.Equal("E2002", msg.Code);
                Assert.Equal("E9", res.code);
            }
        }
    }
}
