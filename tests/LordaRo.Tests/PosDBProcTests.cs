/*
 * Checks PosDBProc.GetInterfaceParam against the POS_INTERFACE table. A row written through Rows
 * comes back field for field. A missing ID gives false, a null result and a fixed message. A
 * non-numeric ID gives false and an error message.
 */
using LordaRo.Data;
using LordaRo.DBProc;
using Xunit;

namespace LordaRo.Tests
{
    public class PosDBProcTests
    {
        [Fact]
        public void GetInterfaceParam_ReadsTheRow()
        {
            // Each field gets its own value, so a column read into the wrong property shows up in
            // the comparison below.
            InterfaceParam row = new InterfaceParam() { Id = 9001, Name = "名称", Appkey = "K", Appsecret = "S", Url = "U", Val1 = "V1", Val2 = "V2", Val3 = "V3", Val4 = "V4" };
            Rows.WriteRow(row);
            InterfaceParam res;
            string msg;
            try
            {
                Assert.True(PosDBProc.GetInterfaceParam("9001", out res, out msg), msg);
            }
            finally
            {
                // Deleting in finally removes row 9001 even when the call throws or the assertion
                // fails.
                Rows.DeleteRow(9001);
            }
            Assert.Equal(new[] { "9001", "名称", "K", "S", "U", "V1", "V2", "V3", "V4" },
                new[] { res.Id.ToString(), res.Name, res.Appkey, res.Appsecret, res.Url, res.Val1, res.Val2, res.Val3, res.Val4 });
        }

        [Fact]
        public void GetInterfaceParam_MissingRowGivesFalseAndMessage()
        {
            // Deleting first keeps the test from depending on a row that an earlier run may have
            // left behind.
            Rows.DeleteRow(9002);
            InterfaceParam res;
            string msg;
            Assert.False(PosDBProc.GetInterfaceParam("9002", out res, out msg));
            Assert.Null(res);
            Assert.Equal("此接口参数未定义", msg);
        }

        [Fact]
        public void GetInterfaceParam_NonNumericIdGivesFalseAndMessage()
        {
            InterfaceParam res;
            string msg;
            Assert.False(PosDBProc.GetInterfaceParam("8l2", out res, out msg));
            // Only the prefix of the message is asserted; the text after the colon is not fixed by
            // this test.
            Assert.StartsWith("查询接口参数异常:", msg);
        }
    }
}
