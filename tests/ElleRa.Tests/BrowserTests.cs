/*
 * Runs CookieHelper through a real ASP.NET pipeline hosted in-process, and checks the script
 * strings built by StringHelper. On its first call, Get builds an application folder and creates a
 * CookieHost inside the ASP.NET application domain. Each query is then wrapped in a CookieRequest,
 * which HttpRuntime dispatches to CookieHandler. The captured response headers come back with the
 * body appended as the last array element. The host is created once and reused by every later
 * call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.Hosting;
using ElleRa.Base.Browser;
using Xunit;

namespace ElleRa.Tests
{
    /// <summary>
    /// 宿主的页面：按查询串调用 CookieHelper
    /// </summary>
    public class CookieHandler : IHttpHandler
    {
        /// <summary>
        /// False, so the runtime does not reuse a handler instance between requests.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            // The "do" query value selects one CookieHelper call. A missing or unknown value
            // matches no case and writes nothing.
            switch (context.Request.QueryString["do"])
            {
                case "session":
                    CookieHelper.SaveCookie("user", "elle", 0);
                    break;
                case "days":
                    CookieHelper.SaveCookie("user", "ra", 2);
                    break;
                case "clear":
                    // The test uses Array.Find, which takes the first user header, and it expects
                    // an empty value. So the clear must replace the cookie just saved rather than
                    // follow it as a second header.
                    CookieHelper.SaveCookie("user", "gone", 1);
                    CookieHelper.ClearCookie("user");
                    break;
                case "read":
                    // The test expects an empty body when the request carries no user cookie.
                    context.Response.Write(CookieHelper.GetCookieValue("user"));
                    break;
            }
        }
    }

    /// <summary>
    /// Mono 的 ASP.NET 运行时中的请求：Cookie 由请求头带入，响应头收集在 Headers 中
    /// </summary>
    public class CookieRequest : SimpleWorkerRequest
    {
        /// <summary>
        /// Raw Cookie request header. It is null when the test sends none.
        /// </summary>
        readonly string cookie;
        /// <summary>
        /// Response headers in the order sent, each as "Name: value". CookieHost appends the body
        /// as a final entry.
        /// </summary>
        public readonly List<string> Headers = new List<string>();

        /// <summary>
        /// The path cookie.axd matches the handler that web.config registers in BrowserTests.Get.
        /// </summary>
        public CookieRequest(string query, string cookie, TextWriter output)
            : base("cookie.axd", query, output)
        {
            this.cookie = cookie;
        }

        public override string GetKnownRequestHeader(int index)
        {
            // Only the Cookie header is supplied here. Every other known request header falls back
            // to the base class.
            return index == HeaderCookie ? cookie : base.GetKnownRequestHeader(index);
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            Headers.Add(GetKnownResponseHeaderName(index) + ": " + value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            Headers.Add(name + ": " + value);
        }
    }

    /// <summary>
    /// 在 ASP.NET 应用程序域中处理一个请求
    /// </summary>
    public class CookieHost : MarshalByRefObject
    {
        /// <summary>
        /// Runs inside the ASP.NET application domain and is reached through a proxy. For that
        /// reason it takes and returns only strings and string arrays.
        /// </summary>
        public string[] Get(string query, string cookie)
        {
            StringWriter body = new StringWriter();
            CookieRequest request = new CookieRequest(query, cookie, body);
            HttpRuntime.ProcessRequest(request);
            // The body is added after the headers, so callers read the page output at index Length
            // - 1.
            request.Headers.Add(body.ToString());
            return request.Headers.ToArray();
        }
    }

    public class BrowserTests
    {
        /// <summary>
        /// Shared by all facts in this class. It is set on the first Get and never replaced.
        /// </summary>
        static CookieHost host;

        static string[] Get(string query, string cookie = null)
        {
            if (host == null)
            {
                // Builds the application folder under the temp directory. Every DLL beside the
                // test run is copied into bin, overwriting copies from earlier runs, so the
                // runtime can load CookieHandler and the helpers it calls.
                string dir = Path.Combine(Path.GetTempPath(), "ellera-web");
                Directory.CreateDirectory(Path.Combine(dir, "bin"));
                foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                {
                    File.Copy(dll, Path.Combine(dir, "bin", Path.GetFileName(dll)), true);
                }
                // Maps cookie.axd, for any verb, to CookieHandler in the ElleRa.Tests assembly.
                File.WriteAllText(Path.Combine(dir, "web.config"),
                    "<configuration><system.web><httpHandlers><add verb=\"*\" path=\"cookie.axd\" type=\"ElleRa.Tests.CookieHandler, ElleRa.Tests\"/></httpHandlers></system.web></configuration>");
                // Creates an ASP.NET application domain rooted at dir and returns a proxy to a
                // CookieHost living inside it.
                host = (CookieHost)ApplicationHost.CreateApplicationHost(typeof(CookieHost), "/", dir);
            }
            return host.Get(query, cookie);
        }

        [Fact]
        public void CookiesAreSavedReadAndCleared()
        {
            string[] session = Get("do=session");
            string cookie = Array.Find(session, h => h.StartsWith("Set-Cookie: user="));
            // A session cookie (0 days) carries only path=/ and no expires attribute.
            Assert.Equal("Set-Cookie: user=elle; path=/", cookie);

            string[] days = Get("do=days");
            cookie = Array.Find(days, h => h.StartsWith("Set-Cookie: user="));
            // With 2 days, the expiry is written in RFC1123 form. The test parses it with the "r"
            // format and allows five minutes either side of now plus two days.
            Assert.StartsWith("Set-Cookie: user=ra; path=/; expires=", cookie);
            DateTime expires = DateTime.ParseExact(cookie.Split(new[] { "expires=" }, StringSplitOptions.None)[1],
                "r", CultureInfo.InvariantCulture);
            Assert.InRange(expires, DateTime.UtcNow.AddDays(2).AddMinutes(-5), DateTime.UtcNow.AddDays(2).AddMinutes(5));

            // 清除时发出一个已过期的同名 Cookie
            cookie = Array.Find(Get("do=clear"), h => h.StartsWith("Set-Cookie: user="));
            Assert.StartsWith("Set-Cookie: user=; path=/; expires=", cookie);
            expires = DateTime.ParseExact(cookie.Split(new[] { "expires=" }, StringSplitOptions.None)[1],
                "r", CultureInfo.InvariantCulture);
            // The cleared cookie's expiry lies in the past, so a browser would drop it.
            Assert.True(expires < DateTime.UtcNow);

            string[] read = Get("do=read", "user=elle");
            // The request sends user=elle, and the handler echoes that value as the body.
            Assert.Equal("elle", read[read.Length - 1]);
            // 请求没带该 Cookie：值为 null，页面正常返回
            read = Get("do=read");
            Assert.Equal("", read[read.Length - 1]);
        }

        [Fact]
        public void ScriptsAlertCloseAndReload()
        {
            // CreateJs wraps an alert in a script tag. The three-argument form also focuses and
            // selects document.f.c, built from its first two arguments.
            Assert.Equal("<script language=\"javascript\"> alert(\"hi\"); </script>", StringHelper.CreateJs("hi"));
            Assert.Equal("<script language=\"javascript\"> alert(\"hi\"); document.f.c.focus(); document.f.c.select(); </script>",
                StringHelper.CreateJs("c", "f", "hi"));
            // With true, it closes the window and then reloads the opener.
            Assert.Equal("<script language=\"javascript\"> alert(\"hi\"); window.close(); opener.window.document.location.reload(); </script>",
                StringHelper.CreateJs("hi", true));
            // With false, only the alert remains.
            Assert.Equal("<script language=\"javascript\"> alert(\"hi\"); </script>", StringHelper.CreateJs("hi", false));
            // CreateCloseJs closes window.parent by default. With true it reloads the opener
            // before window.close, the reverse of CreateJs(msg, true). With false it only calls
            // window.close.
            Assert.Equal("<script language=\"javascript\"> alert(\"hi\"); window.parent.close();</script>", StringHelper.CreateCloseJs("hi"));
            Assert.Equal("<script language=\"javascript\"> alert(\"hi\"); opener.window.document.location.reload(); window.close();</script>",
                StringHelper.CreateCloseJs("hi", true));
            Assert.Equal("<script language=\"javascript\"> alert(\"hi\"); window.close();</script>", StringHelper.CreateCloseJs("hi", false));
            // 转到给定地址（reload 不理会参数）
            Assert.Equal("<script language=\"javascript\"> alert(\"hi\"); this.window.document.location.replace(\"/a\"); </script>",
                StringHelper.CreateReloadJs("hi", "/a"));
            Assert.Equal("<script language=\"javascript\">this.window.document.location.replace(\"/a\"); </script>", StringHelper.CreateReloadJs("/a"));
        }
    }
}
