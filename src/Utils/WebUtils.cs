/*
 * Provides HTTP helpers for JSON calls. PostTrans_Json posts a JSON string with WebRequest, and
 * PostTrans posts selected JSON fields with RestSharp. Each retries once after a WebException and
 * reports failure as false with an error text in response. Both log what they send and receive
 * through LogHelper, and PostTrans_Json first runs the URL and body through MaskSecrets.
 * CreateLinkString joins sorted key and value pairs into a query-style string.
 */
using CommonService;
using CommonService.Utils.Common;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

namespace LordaRo.Utils
{
    public class WebUtils
    {
        /// <summary>
        /// Accepts a server certificate only when the platform found no policy errors, so it allows
        /// nothing beyond the default check.
        /// </summary>
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private static string MaskSecrets(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            // Replaces the string values of "password" and "access_token" JSON fields with ***, so
            // {"password":"abc"} becomes {"password":"***"}; only values written as JSON strings
            // are matched.
            text = Regex.Replace(text, "(\"(?:password|access_token)\"\\s*:\\s*\")[^\"]*\"", "$1***\"");
            // Then masks the value of a token= parameter up to the next &, so a=1&token=xyz&b=2
            // becomes a=1&token=***&b=2.
            return Regex.Replace(text, "(token=)[^&]*", "$1***");
        }

        public static string CreateLinkString(SortedDictionary<string, string> dicArray)
        {
            StringBuilder prestr = new StringBuilder();
            foreach (KeyValuePair<string, string> temp in dicArray)
            {
                // Pairs come out in the dictionary's key order and are written as given, with no
                // encoding; for example {b:2, a:1} builds a=1&b=2& before the trim below.
                prestr.Append(temp.Key + "=" + temp.Value + "&");
            }

            //去掉最後一個&字符
            int nLen = prestr.Length;
            // Drops the trailing &; an empty dictionary leaves nothing to drop and returns an
            // empty string.
            if (nLen > 0)
            {
                prestr.Remove(nLen - 1, 1);
            }

            return prestr.ToString();
        }

        public static bool PostTrans_Json(string url, string data, ref string response)
        {
            try
            {
                // ServicePointManager.SecurityProtocol applies to the whole process, so once set
                // to TLS 1.2 it stays in force for every later request, including the retry below.
                if (ConfigUtils.GetConfigValue("WEB_TLS12").Equals("Y"))
                {
                    //使用TLS1.2的请求
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }
                LogHelper.InfoInterface("接口发送 ", "[" + MaskSecrets(url) + "]数据:" + MaskSecrets(data));
                byte[] byteArray = Encoding.UTF8.GetBytes(data);
                // The certificate callback is also a process-wide setting and is installed again
                // before each https call.
                if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                {
                    ServicePointManager.ServerCertificateValidationCallback =
                         new RemoteCertificateValidationCallback(CheckValidationResult);
                }
                WebRequest webRequest = WebRequest.Create(new Uri(url));
                webRequest.Method = "POST";
                webRequest.ContentType = "application/json";
                // ContentLength is the UTF-8 byte count, not the character count; each Chinese
                // character in the body counts as 3 bytes.
                webRequest.ContentLength = byteArray.Length;
                // Timeout is in milliseconds, so each attempt waits up to 60 seconds.
                webRequest.Timeout = 60 * 1000;
                using (Stream newStream = webRequest.GetRequestStream())
                {
                    newStream.Write(byteArray, 0, byteArray.Length);
                }
                // GetResponse throws WebException for an error HTTP status as well as for network
                // failures, so both lead to the single retry below.
                using (WebResponse webResponse = webRequest.GetResponse())
                using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
                {
                    // The reply is trimmed before it is logged and returned.
                    response = sr.ReadToEnd().Trim();
                }
                LogHelper.InfoInterface("接口接收 ", "[" + MaskSecrets(url) + "]数据:" + MaskSecrets(response));
                return true;
            }
            catch (WebException )
            {

                // Only a WebException leads to this one retry, and any other exception on the
                // first attempt goes straight to the last catch. The retry repeats the same
                // request, and its failure texts carry different prefixes, so logs can tell the
                // two attempts apart.
                try
                {
                    LogHelper.InfoInterface("接口异常再次发送 ", "[" + MaskSecrets(url) + "]数据:" + MaskSecrets(data));
                    byte[] byteArray = Encoding.UTF8.GetBytes(data);
                    if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                    {
                        ServicePointManager.ServerCertificateValidationCallback =
                             new RemoteCertificateValidationCallback(CheckValidationResult);
                    }
                    WebRequest webRequest = WebRequest.Create(new Uri(url));
                    webRequest.Method = "POST";
                    webRequest.ContentType = "application/json";
                    webRequest.ContentLength = byteArray.Length;
                    webRequest.Timeout = 60 * 1000;
                    using (Stream newStream = webRequest.GetRequestStream())
                    {
                        newStream.Write(byteArray, 0, byteArray.Length);
                    }
                    using (WebResponse webResponse = webRequest.GetResponse())
                    using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
                    {
                        response = sr.ReadToEnd().Trim();
                    }
                    LogHelper.InfoInterface("接口异常再次接收 ", "数据:" + MaskSecrets(response));
                    return true;
                }
                catch (WebException ex)
                {

                    response = "接口网络再次访问异常：" + ex.Message;
                    LogHelper.InfoInterface(response, "接口网络访问失败");
                    return false;
                }
                catch (Exception ex)
                {
                    response = "接口再次访问异常：" + ex.Message;
                    LogHelper.InfoInterface(response, "接口失败");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Other exceptions, such as new Uri rejecting a malformed URL, end here without a
                // retry and with the message in response.
                response = "接口访问异常：" + ex.Message;
                LogHelper.InfoInterface(response, "接口失败");
                return false;
            }
        }

        public static bool PostTrans(string url, string data, ref string response)
        {
            try
            {
                // If parsing data as a JSON object throws anything but a WebException, the call
                // ends in the last catch without a retry.
                JObject j = JsonHelper.FromJson<JObject>(data);

                LogHelper.InfoInterface("接口发送 ", "[" + url + "]数据:" + JsonHelper.ToJson(data));

                var client = new RestClient(url);
                client.Timeout = -1;
                var request = new RestRequest(Method.POST);
                request.AddHeader("Content-Type", "application/json");
                // Only the data, entid and Data values of the input object are sent, as request
                // parameters, and all other keys are dropped.
                request.AddParameter("data", JsonHelper.GetJObjectValue(j, "data"));
                request.AddParameter("entid", JsonHelper.GetJObjectValue(j, "entid"));
                request.AddParameter("Data", JsonHelper.GetJObjectValue(j, "Data"));


                // Success here means only that the reply body is non-empty; the HTTP status is not
                // checked.
                IRestResponse resp = client.Execute(request);//一般的POST请求

                response = resp.Content;
                LogHelper.InfoInterface("接口接收 ", "[" + url + "]数据:" + response);
                if (string.IsNullOrEmpty(response))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (WebException)
            {
                // The retry builds the request again with the same three parameters and the same
                // non-empty-body rule.
                try
                {
                    JObject j = JsonHelper.FromJson<JObject>(JsonHelper.ToJson(data));

                    LogHelper.InfoInterface("接口异常再次发送 ", "[" + url + "]数据:" + JsonHelper.ToJson(data));

                    var client = new RestClient(url);
                    client.Timeout = -1;
                    var request = new RestRequest(Method.POST);
                    request.AddHeader("Content-Type", "application/json");
                    request.AddParameter("data", JsonHelper.GetJObjectValue(j, "data"));
                    request.AddParameter("entid", JsonHelper.GetJObjectValue(j, "entid"));
                    request.AddParameter("Data", JsonHelper.GetJObjectValue(j, "Data"));


                    IRestResponse resp = client.Execute(request);//一般的POST请求

                    response = resp.Content;
                    LogHelper.InfoInterface("接口异常再次接收 ", "数据:" + response);
                    if (string.IsNullOrEmpty(response))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (WebException ex)
                {
                    response = "接口网络再次访问异常：" + ex.Message;
                    LogHelper.InfoInterface(response, "接口网络访问失败");
                    return false;
                }
                catch (Exception ex)
                {
                    response = "接口再次访问异常：" + ex.Message;
                    LogHelper.InfoInterface(response, "接口失败");
                    return false;
                }
            }
            catch (Exception ex)
            {
                response = "接口访问异常：" + ex.Message;
                LogHelper.InfoInterface(response, "接口失败");
                return false;
            }

        }

    }
}
