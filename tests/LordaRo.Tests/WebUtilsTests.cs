/*
 * Checks the HTTP helpers of WebUtils against TestServer, which records each request body.
 * PostTrans_Json sends the text as given, trims the reply and retries once after an HTTP error. It
 * also masks token, password and access_token in the log. PostTrans posts only three fields as a
 * form, and CreateLinkString joins sorted pairs.
 */
using LordaRo.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace LordaRo.Tests
{
    public class WebUtilsTests
    {
        [Fact]
        public void PostTrans_Json_SendsBodyAndTrimsReply()
        {
            // The reply has leading spaces and a trailing newline, which must be gone from res.
            using (TestServer server = new TestServer((200, "  {\"returncode\":\"0\"}\n")))
            {
                string res = string.Empty;
                Assert.True(WebUtils.PostTrans_Json(server.Url, "{\"name\":\"发票冲红\"}", ref res));
                Assert.Equal("{\"returncode\":\"0\"}", res);
                Assert.Equal(new[] { "{\"name\":\"发票冲红\"}" }, server.Bodies);
            }
        }

        [Fact]
        public void PostTrans_Json_RetriesOnceAfterHttpError()
        {
            // The first reply is 500 and every later one is 200. Success with two identical bodies
            // therefore shows exactly one retry.
            using (TestServer server = new TestServer((500, "busy"), (200, "ok")))
            {
                string res = string.Empty;
                Assert.True(WebUtils.PostTrans_Json(server.Url, "{}", ref res));
                Assert.Equal("ok", res);
                Assert.Equal(new[] { "{}", "{}" }, server.Bodies);
            }
        }

        [Fact]
        public void PostTrans_Json_TwoFailuresGiveFalse()
        {
            // The single reply repeats, so both attempts get 500, and res then holds an error text
            // instead of a reply.
            using (TestServer server = new TestServer((500, "busy")))
            {
                string res = string.Empty;
                Assert.False(WebUtils.PostTrans_Json(server.Url, "{}", ref res));
                Assert.StartsWith("接口网络再次访问异常：", res);
                Assert.Equal(2, server.Bodies.Count);
            }
        }

        [Fact]
        public void PostTrans_Json_MasksSecretsInLog()
        {
            // The log is written to Console.Error, so it is swapped for a StringWriter here, and
            // finally restores it even when the call throws.
            StringWriter log = new StringWriter();
            TextWriter stderr = Console.Error;
            using (TestServer server = new TestServer((200, "{\"access_token\":\"tok2\"}")))
            {
                Console.SetError(log);
                try
                {
                    string res = string.Empty;
                    Assert.True(WebUtils.PostTrans_Json(server.Url + "api?token=tok1&x=1", "{\"password\":\"pw\",\"tag\":\"T\"}", ref res));
                }
                finally
                {
                    Console.SetError(stderr);
                }
            }
            string text = log.ToString();
            // The values of token in the query, password in the body and access_token in the reply
            // become ***, while x and tag keep their values.
            Assert.Contains("api?token=***&x=1", text);
            Assert.Contains("{\"password\":\"***\",\"tag\":\"T\"}", text);
            Assert.Contains("{\"access_token\":\"***\"}", text);
            Assert.DoesNotContain("tok1", text);
            Assert.DoesNotContain("tok2", text);
            Assert.DoesNotContain("pw", text);
        }

        [Fact]
        public void PostTrans_SendsTheThreeFields()
        {
            using (TestServer server = new TestServer((200, "ok")))
            {
                string res = string.Empty;
                // Only data, entid and Data are expected in the form body, in that order. Data is
                // sent apart from data, so the match on names is case-sensitive.
                Assert.True(WebUtils.PostTrans(server.Url, "{\"data\":\"d1\",\"entid\":\"E1\",\"Data\":\"D2\",\"other\":\"x\"}", ref res));
                Assert.Equal("ok", res);
                Assert.Equal("data=d1&entid=E1&Data=D2", server.Bodies[0]);
            }
        }

        [Fact]
        public void PostTrans_EmptyReplyGivesFalse()
        {
            using (TestServer server = new TestServer((200, "")))
            {
                string res = string.Empty;
                // An empty reply counts as failure even with status 200.
                Assert.False(WebUtils.PostTrans(server.Url, "{\"data\":\"d1\"}", ref res));
            }
        }

        [Fact]
        public void CreateLinkString_JoinsInSortedOrder()
        {
            // The ordinal comparer orders the keys a, b, c. Values are joined as they are, so "x
            // y" keeps its space, and an empty dictionary gives "".
            SortedDictionary<string, string> pairs = new SortedDictionary<string, string>(StringComparer.Ordinal) { ["b"] = "2", ["a"] = "1", ["c"] = "x y" };
            Assert.Equal("a=1&b=2&c=x y", WebUtils.CreateLinkString(pairs));
            Assert.Equal("", WebUtils.CreateLinkString(new SortedDictionary<string, string>()));
        }
    }
}
