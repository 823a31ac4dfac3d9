using CommonService.Utils.Db;
using LordaRo.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// Tests write rows of POS_INTERFACE and swap Console.Error, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LordaRo.Tests
{
    /// <summary>
    /// An HTTP server of the test's own on 127.0.0.1. It answers with the given replies in turn
    /// (the last one repeats) and keeps each request body it receives.
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        public readonly string Url;
        public readonly List<string> Bodies = new List<string>();
        private readonly HttpListener listener = new HttpListener();

        public TestServer(params (int status, string body)[] replies)
        {
            Url = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(() =>
            {
                for (int i = 0; ; i++)
                {
                    HttpListenerContext ctx;
                    try
                    {
                        ctx = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    lock (Bodies)
                    {
                        Bodies.Add(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
                    }
                    (int status, string body) reply = replies[Math.Min(i, replies.Length - 1)];
                    byte[] bytes = Encoding.UTF8.GetBytes(reply.body);
                    ctx.Response.StatusCode = reply.status;
                    try
                    {
                        // A client that has read an error status may close before the body.
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        ctx.Response.Close();
                    }
                    catch (HttpListenerException)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }

    /// <summary>
    /// Rows of POS_INTERFACE that the tests write.
    /// </summary>
    public static class Rows
    {
        /// <summary>
        /// Writes the row of p.Id in POS_INTERFACE, adding it when it is missing.
        /// </summary>
        public static void WriteRow(InterfaceParam p)
        {
            DbHelper.SelectAll("insert into POS_INTERFACE (ID,NAME,APPKEY,APPSECRET,URL,VAL1,VAL2,VAL3,VAL4) "
                + "values (:Id,:Name,:Appkey,:Appsecret,:Url,:Val1,:Val2,:Val3,:Val4) on conflict (ID) do update set "
                + "NAME=:Name,APPKEY=:Appkey,APPSECRET=:Appsecret,URL=:Url,VAL1=:Val1,VAL2=:Val2,VAL3=:Val3,VAL4=:Val4", p);
        }

        public static void DeleteRow(int id)
        {
            DbHelper.SelectAll("delete from POS_INTERFACE where ID = :ID", new { ID = id });
        }
    }
}
