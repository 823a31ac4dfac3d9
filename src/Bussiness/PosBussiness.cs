/*
 * Calls a remote invoice service in two steps: GetToken_Future trades the configured user code,
 * password and tag for an access token, and ProcCH sends a reversal request that carries that
 * token in its query string. Both read their settings from POS_INTERFACE row 812 through
 * PosDBProc.GetInterfaceParam on every call and post JSON through WebUtils.PostTrans_Json. Both
 * treat a reply as successful only when its "returncode" parses to 0. The token must be fetched
 * first and handed to ProcCH, which is what PosProc.Func_CH does; failures come back as false with
 * a MsgInfo from ErrorMsg.E2001 for settings problems or E2002 for call problems.
 */
using CommonService;
using CommonService.PubData;
using CommonService.Utils.Common;
using LordaRo.Data;
using LordaRo.DBProc;
using LordaRo.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Text;

namespace LordaRo.Bussiness
{
    public class PosBussiness
    {
        // 获取token
        public static bool GetToken_Future(out string accesstoken, out MsgInfo msg)
        {
            // Both out values get a default before any check, so an early return still leaves an
            // empty token and a null or filled msg, never an unassigned one.
            msg = null;
            accesstoken = "";

            InterfaceParam param = null;
            string retMsg = string.Empty;
            // When the settings lookup fails, the database message is handed on as E2001.
            if (!PosDBProc.GetInterfaceParam("812", out param, out retMsg))
            {
                msg = ErrorMsg.E2001(retMsg);
                return false;
            }
            // Val1 holds the token endpoint URL, Appkey the user code, Appsecret the password and
            // Val2 the tag. They are checked in this order, so only the first empty one is
            // reported.
            if (string.IsNullOrEmpty(param.Val1))
            {
                msg = ErrorMsg.E2001("请配置正确的获取token地址");
                return false;
            }
            if (string.IsNullOrEmpty(param.Appkey))
            {
                msg = ErrorMsg.E2001("请配置正确的USERCODE");
                return false;
            }

            if (string.IsNullOrEmpty(param.Appsecret))
            {
                msg = ErrorMsg.E2001("请配置正确的密钥");
                return false;
            }
            if (string.IsNullOrEmpty(param.Val2))
            {
                msg = ErrorMsg.E2001("请配置正确的TAG值");
                return false;
            }

            ROC_Token_Req req = new ROC_Token_Req() { userCode = param.Appkey, password = param.Appsecret, tag = param.Val2  };

            string sendData = JsonHelper.ToJson(req);
            string res = string.Empty;
            // Success needs the transport call to succeed, the reply to have a "returncode" that
            // parses to 0, and the reply to have data.access_token. A non-numeric returncode fails.
            if (WebUtils.PostTrans_Json(param.Val1, sendData, ref res))
            {
                // JObject.Parse throws on a reply body that is not JSON; this method has no catch,
                // so that exception reaches the caller instead of a false return.
                JObject o = JObject.Parse(res);
                if (o["returncode"] != null)
                {
                    int retcode;
                    if (int.TryParse(o["returncode"].ToString(), out retcode) && retcode == 0)
                    {
                        accesstoken = o["data"]["access_token"].ToString();
                        return true;
                    }
                }
            }
            // Here res holds either the raw reply, when returncode is missing or not 0, or the
            // error text that PostTrans_Json wrote into it when the transport failed, so the
            // message shows the cause either way.
            msg = ErrorMsg.E2002("接口调用失败:" + res);
            return false;
        }

        public static bool ProcCH(P_Reverse req, string token, out BaseResponse res, out MsgInfo msg)
        {
            msg = null;
            string retMsg = string.Empty;
            res = null;
            InterfaceParam param = null;
            // Reads the same row 812 as GetToken_Future, but this call needs Url for the reversal
            // endpoint and Val3 for the entid instead.
            if (!PosDBProc.GetInterfaceParam("812", out param, out retMsg))
            {
                msg = ErrorMsg.E2001(retMsg);
                return false;
            }
            if (string.IsNullOrEmpty(param.Url))
            {
                msg = ErrorMsg.E2001("请配置正确的URL地址");
                return false;
            }
            if (string.IsNullOrEmpty(param.Val3))
            {
                msg = ErrorMsg.E2001("请配置正确的Entid");
                return false;
            }
            // The entid is written into the caller's request object, so it stays set on req after
            // this method returns.
            req.Entid = param.Val3;
             // JsonConvert uses the JsonProperty names of P_Reverse, giving keys entid, shopid,
             // refsheetid and sheetid; that JSON is then UTF-8 encoded and Base64-wrapped into the
             // single data field of FPCHReq2.
             string sData1 = JsonConvert.SerializeObject(req);
             FPCHReq2 ReqData = new FPCHReq2() {  data= EncodeBase64("UTF-8", sData1) };

            string sendData = JsonHelper.ToJson(ReqData);

            string resString = string.Empty;
            // The query is appended straight onto Url, so the configured Url must already end
            // where a parameter can begin, for example with "?"; the token is added as given.
            if (WebUtils.PostTrans_Json(param.Url + "method=roc-inv-cus.invoiceapi.reverse&token=" + token, sendData, ref resString))
            {
                JObject o = JObject.Parse(resString);
                if (o["returncode"] != null)
                {
                    int retcode;
                    // As with the token call, only a returncode that parses to 0 is success; on
                    // failure res.code carries the returncode as it came.
                    if (int.TryParse(o["returncode"].ToString(), out retcode) && retcode == 0)
                    {
                        // On success only the reply's data object is kept, read as a BaseResponse
                        // with code and message.
                        res = JsonConvert.DeserializeObject<BaseResponse>(o["data"].ToString());
                        return true;
                    }
                    else
                    {
                        res = new BaseResponse();
                        res.code = o["returncode"].ToString();
                        res.message = "调用失败";
                        msg = ErrorMsg.E2002("发票[" + req.Sheetid + "]冲红失败，请联系管理员");
                        return false;
                    }
                }
                else
                {
                    // A reply without returncode still returns false, with res.code set to an
                    // empty string rather than a returned code.
                    res = new BaseResponse();
                    res.code = "";
                    res.message = "调用失败";
                    msg = ErrorMsg.E2002("发票[" + req.Sheetid + "]调用失败，请联系管理员");
                    return false;
                }
            }
            // Reached only when the transport call failed; resString then holds the error text
            // from PostTrans_Json, and res stays null.
            msg = ErrorMsg.E2002("接口调用失败:" + resString);
            return false;
        }

        /// <summary>
        /// Encodes the text in the named code page and returns it as Base64. An unknown code_type
        /// gives the text as it came.
        /// </summary>
        public static string EncodeBase64(string code_type, string code)
        {
            string encode = "";
            try
            {
                // Example: code_type "UTF-8" and code "ab" give the bytes 0x61 0x62 and the result
                // "YWI=".
                byte[] bytes = Encoding.GetEncoding(code_type).GetBytes(code);
                encode = Convert.ToBase64String(bytes);
            }
            catch
            {
                // Any exception in the try lands here, not only an unknown code page; a null code
                // makes GetBytes throw, so null is returned as well.
                encode = code;
            }
            return encode;
        }





    }
}
