/*
 * Declares the JSON shapes exchanged with the remote invoice service: the token request and reply,
 * the Base64 envelope and reversal request built by PosBussiness.ProcCH, a code and message
 * response, and InterfaceParam, which carries one POS_INTERFACE settings row.
 */
using LordaRo.InnerData;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LordaRo.Data
{
    /// <summary>
    /// Has both data and Data as separate fields; WebUtils.PostTrans reads the keys data, entid and
    /// Data from its JSON input, matching these names.
    /// </summary>
    public class BaseRequest
    {
        public string entid;
        public string sign;
        public string data;
        public string Data;

    }

    /// <summary>
    /// ProcCH fills this either from the reply's data object on success or by hand with the
    /// returncode and a fixed failure message.
    /// </summary>
    public class BaseResponse
    {
        public string code;
        public string message;
    }


    /// <summary>
    /// Sent as the token request body; userCode, password and tag come from Appkey, Appsecret and
    /// Val2 of the settings row.
    /// </summary>
    public class ROC_Token_Req
    {
        public string userCode;
        public string password;
        public string tag;
    }
    /// <summary>
    /// Mirrors the top level of the token reply, though GetToken_Future reads that reply as a
    /// JObject.
    /// </summary>
    public class ROC_Token_Res
    {
        public string returncode;
        public object data;
    }

    /// <summary>
    /// Envelope whose data field holds the Base64 text of the serialized P_Reverse.
    /// </summary>
    public class FPCHReq2
    {
        public string data;
    }
    /// <summary>
    /// The JsonProperty names fix the lowercase keys written when ProcCH serializes this. ProcCH
    /// overwrites Entid from the settings row, so any value the caller set there is replaced.
    /// </summary>
    public class P_Reverse
    {
        private string entid;
        private string shopid;

        private string refsheetid;
        private string sheetid;

        [JsonProperty(PropertyName = "entid")]
        public string Entid
        {
            get
            {
                return entid;
            }
            set
            {
                entid = value;
            }
        }
        [JsonProperty(PropertyName = "shopid")]
        public string Shopid
        {
            get
            {
                return shopid;
            }
            set
            {
                shopid = value;
            }
        }
        [JsonProperty(PropertyName = "refsheetid")]
        public string Refsheetid
        {
            get
            {
                return refsheetid;
            }
            set
            {
                refsheetid = value;
            }
        }

        [JsonProperty(PropertyName = "sheetid")]
        public string Sheetid
        {
            get
            {
                return sheetid;
            }
            set
            {
                sheetid = value;
            }
        }

    }

    public class R_Reverse
    {
        private string message;
        private string code;
    }

    public class FPCHRes
    {
       public  string code;
        public  string message;
        public  string message_test;

    }
    // 接口参数
    public class InterfaceParam
    {
        /// <summary>
        /// Set from the ID passed to PosDBProc.GetInterfaceParam; the other fields hold the row's
        /// columns of the same names, as strings.
        /// </summary>
        private int id;
        /// <summary>
        /// 接口名
        /// </summary>
        private string name;
        /// <summary>
        /// 请求地址
        /// </summary>
        private string url;
        /// <summary>
        /// 交易码
        /// </summary>
        private string appkey;
        /// <summary>
        /// 私钥
        /// </summary>
        private string appsecret;
        /// <summary>
        /// 备注1
        /// </summary>
        private string val1;
        /// <summary>
        /// 备注2
        /// </summary>
        private string val2;

        /// <summary>
        /// 备注3
        /// </summary>
        private string val3;
        /// <summary>
        /// 备注4
        /// </summary>
        private string val4;

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// PosBussiness.ProcCH posts the reversal to this address and returns false if it is empty.
        /// </summary>
        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }
        /// <summary>
        /// Sent as userCode in the token request, while Appsecret is sent as password.
        /// </summary>
        public string Appkey
        {
            get
            {
                return appkey;
            }
            set
            {
                appkey = value;
            }
        }
        public string Appsecret
        {
            get
            {
                return appsecret;
            }
            set
            {
                appsecret = value;
            }
        }
        /// <summary>
        /// PosBussiness uses Val1 as the token URL, Val2 as the token tag and Val3 as the entid.
        /// </summary>
        public string Val1
        {
            get
            {
                return val1;
            }
            set
            {
                val1 = value;
            }
        }
        public string Val2
        {
            get
            {
                return val2;
            }
            set
            {
                val2 = value;
            }
        }
        public string Val3
        {
            get
            {
                return val3;
            }
            set
            {
                val3 = value;
            }
        }
        public string Val4
        {
            get
            {
                return val4;
            }
            set
            {
                val4 = value;
            }
        }
    }
}
