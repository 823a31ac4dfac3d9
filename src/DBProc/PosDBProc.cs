/*
 * Looks up one row of POS_INTERFACE by numeric ID and copies its columns into an InterfaceParam. A
 * missing row or any error is reported as a false return with text in msg, and no exception is
 * thrown.
 */
using System;
using System.Data;
using System.Text;
using CommonService;
using CommonService.Utils.Db;
using LordaRo.Data;

namespace LordaRo.DBProc
{
    public class PosDBProc
    {
        public static bool GetInterfaceParam(string id, out InterfaceParam res, out string msg)
        {
            msg = string.Empty;
            res = null;
            StringBuilder str = new StringBuilder();
            try
            {
                // A non-numeric id makes int.Parse throw; the catch below turns that into a false
                // return with the exception text.
                int nid = int.Parse(id);
                str.Append("select ID,NAME,APPKEY,APPSECRET,URL,VAL1,VAL2,VAL3,VAL4 from POS_INTERFACE WHERE ID= :ID ");

                // The ID is passed as a bound value matched to :ID, not joined into the SQL text.
                object p = new { ID = nid };

                DataTable dt = DbHelper.SelectAll(str.ToString(), p);

                // Only the first row is read if several share the ID, and res.Id comes from the
                // parsed argument, not from the ID column.
                if (dt != null && dt.Rows.Count > 0)
                {
                    res = new InterfaceParam();
                    res.Id = nid;
                    res.Name = DbUtils.GetString(dt.Rows[0]["NAME"]);
                    res.Url = DbUtils.GetString(dt.Rows[0]["URL"]);
                    res.Appkey = DbUtils.GetString(dt.Rows[0]["APPKEY"]);
                    res.Appsecret = DbUtils.GetString(dt.Rows[0]["APPSECRET"]);
                    res.Val1 = DbUtils.GetString(dt.Rows[0]["VAL1"]);
                    res.Val2 = DbUtils.GetString(dt.Rows[0]["VAL2"]);
                    res.Val3 = DbUtils.GetString(dt.Rows[0]["VAL3"]);
                    res.Val4 = DbUtils.GetString(dt.Rows[0]["VAL4"]);
                }
                else
                {
                    msg = "此接口参数未定义";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                msg = "查询接口参数异常:" + ex.Message;
                return false;
            }
        }
    }
}
