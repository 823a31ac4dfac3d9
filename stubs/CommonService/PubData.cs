// Stand-in for the host's CommonService library: the message type and the error codes the
// plug-in returns to the host.
namespace CommonService.PubData
{
    /// <summary>
    /// A message for the host: an error code and its text.
    /// </summary>
    public class MsgInfo
    {
        public string Code { get; set; }
        public string Message { get; set; }
    }

    public class ErrorMsg
    {
        // 参数或配置错误
        public static MsgInfo E2001(string text)
        {
            return new MsgInfo() { Code = "E2001", Message = text };
        }

        // 接口调用失败
        public static MsgInfo E2002(string text)
        {
            return new MsgInfo() { Code = "E2002", Message = text };
        }
    }
}
