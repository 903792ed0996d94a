/*
 * Builds HTML script blocks as strings that show a JavaScript alert and then, depending on the
 * overload, focus and select a form field, close the window, reload the opener, or move the
 * current window to a URL. Each method appends fixed markup and the caller's values to a
 * StringBuilder and returns the text, which the caller writes into the page. The class keeps no
 * state, so calls can be made in any order.
 */
using System.Data.OracleClient;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ElleRa.Base.Browser
{
    /// <summary>
    /// 生成浏览器端提示、关闭和刷新脚本。
    /// </summary>
    public sealed class StringHelper
    {
        #region 方法
        /// <summary>
        /// The alert runs first, then focus() and select() on document.formId.controlId, so formId
        /// must name a form reachable as a property of document and controlId a field inside it;
        /// otherwise the script stops after the alert.
        /// </summary>
        public static string CreateJs(string controlId, string formId, string message)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language=\"javascript\"> alert(\"");
            builder.Append(message);
            builder.Append("\"); document.");
            builder.Append(formId);
            builder.Append(".");
            builder.Append(controlId);
            builder.Append(".focus(); document.");
            builder.Append(formId);
            builder.Append(".");
            builder.Append(controlId);
            builder.Append(".select(); </script>");

            return builder.ToString();
        }

        public static string CreateJs(string message)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language=\"javascript\"> alert(\"");
            builder.Append(message);
            builder.Append("\"); </script>");

            return builder.ToString();
        }

        /// <summary>
        /// With isCloseWindow false the output matches CreateJs(message); with true the window
        /// closes and only then is the opener asked to reload.
        /// </summary>
        public static string CreateJs(string message, bool isCloseWindow)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language=\"javascript\"> alert(\"");
            builder.Append(message);
            builder.Append("\"); ");
            if (isCloseWindow)
            {
                builder.Append("window.close(); opener.window.document.location.reload(); ");
            }
            builder.Append("</script>");

            return builder.ToString();
        }

        /// <summary>
        /// Closes window.parent rather than window, so it acts on the enclosing frame's window when
        /// the script runs inside a frame.
        /// </summary>
        public static string CreateCloseJs(string message)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language=\"javascript\"> alert(\"");
            builder.Append(message);
            builder.Append("\"); window.parent.close();</script>");

            return builder.ToString();
        }

        /// <summary>
        /// Reverses the order used by CreateJs(message, true): the opener reloads before
        /// window.close(); with isReload false the window only closes.
        /// </summary>
        public static string CreateCloseJs(string message, bool isReload)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language=\"javascript\"> alert(\"");
            builder.Append(message);
            builder.Append("\"); ");
            if (isReload)
            {
                builder.Append("opener.window.document.location.reload(); ");
            }
            builder.Append("window.close();</script>");

            return builder.ToString();
        }

        /// <summary>
        /// location.replace swaps the current history entry, so Back does not return to the page
        /// that showed the alert.
        /// </summary>
        public static string CreateReloadJs(string message, string reloadUrl)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language=\"javascript\"> alert(\"");
            builder.Append(message);
            builder.Append("\"); this.window.document.location.replace(\"");
            builder.Append(reloadUrl);
            builder.Append("\"); </script>");

            return builder.ToString();
        }

        public static string CreateReloadJs(string reloadUrl)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language=\"javascript\">this.window.document.location.replace(\"");
            builder.Append(reloadUrl);
            builder.Append("\"); </script>");

            return builder.ToString();
        }
        #endregion
    }
}
