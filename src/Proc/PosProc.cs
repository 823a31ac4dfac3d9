/*
 * Runs an invoice reversal: General converts a loose request object into a P_Reverse, then Func_CH
 * fetches a token, sends the reversal and wraps the outcome in an R_Innner_Resp.
 */
using CommonService;
using CommonService.PubData;
using CommonService.Utils.Common;
using LordaRo.Bussiness;
using LordaRo.Data;
using LordaRo.InnerData;
using System;

namespace LordaRo.Proc
{
    public class PosProc
    {
        public static bool General(object reqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            P_Reverse innerRequest = null;
            try
            {
                // Round-tripping through JSON lets any object with matching keys become a
                // P_Reverse; only an exception thrown during this conversion is reported, as
                // E2001.
                innerRequest = JsonHelper.FromJson<P_Reverse>(JsonHelper.ToJson(reqObj));
            }
            catch (Exception)
            {
                msgInfo = ErrorMsg.E2001("入参转化失败");
                return false;
            }

            return Func_CH(innerRequest, out resObj, out msgInfo);

        }

        public static bool Func_CH(P_Reverse innerReqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            P_Reverse req = innerReqObj;
            bool ret = false;
            BaseResponse res;
            string strToken = string.Empty;

            // If the token step fails, ProcCH is not called, ret stays false and msgInfo keeps the
            // token error.
            if (PosBussiness.GetToken_Future(out strToken, out msgInfo))
            {
                // The BaseResponse from ProcCH goes no further; only the bool and msgInfo reach
                // the result.
                ret = PosBussiness.ProcCH(req, strToken, out res, out msgInfo);
            }

            // resObj is set on both outcomes, so callers get a response object even when false is
            // returned.
            R_Innner_Resp innerResp = new R_Innner_Resp();
            if (ret)
            {
                innerResp.ReturnCode = "00";
                innerResp.ReturnMsg = "发票：[" + req.Sheetid + "]冲红成功";

            }
            else
            {
                innerResp.ReturnCode = "01";
                innerResp.ReturnMsg = "发票：[" + req.Sheetid + "]冲红失败";
            }
            resObj = innerResp;
            return ret;
        }

    }
}
