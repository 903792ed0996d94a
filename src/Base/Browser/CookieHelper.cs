/*
 * Reads, writes and expires named cookies through HttpContext.Current: SaveCookie and ClearCookie
 * queue cookies on the response, while GetCookieValue reads only the request, so a value saved now
 * is seen only after the browser sends it back.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace ElleRa.Base.Browser
{
    public sealed class CookieHelper
    {
        /// <summary>
        /// time is in days from the server clock, so 0.5 keeps the cookie for twelve hours.
        /// </summary>
        public static void SaveCookie(string name, string value, double time)
        {
            HttpCookie cookie = new HttpCookie(name);
            cookie.Value = value;
            //当time为0的时候，创建的是会话Cookie,否则是永久Cookie
            if (time != 0) cookie.Expires = DateTime.Now.AddDays(time);

            // Removing a cookie already queued under this name keeps only one cookie of that name
            // in the response.
            if (HttpContext.Current.Response.Cookies[name] != null) HttpContext.Current.Response.Cookies.Remove(name);

            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        public static string GetCookieValue(string name)
        {
            //请求中没有该Cookie时返回null
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            return cookie == null ? null : cookie.Value;
        }

        public static void ClearCookie(string name)
        {
            HttpContext.Current.Response.Cookies.Remove(name);
            //发送一个已过期的同名Cookie，浏览器才会删除它
            HttpCookie cookie = new HttpCookie(name);
            cookie.Expires = DateTime.Now.AddDays(-1);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
    }
}
