/*
 * Gives a WinForms window minimize-to-tray behaviour. The constructor builds a NotifyIcon with a
 * given or default icon, context menu, tooltip and balloon text, then hooks the form's closing
 * events and the icon's mouse clicks. When the user closes the form it is hidden instead and the
 * icon appears with a balloon; a left click on the icon brings the form back and hides the icon
 * again. The icon is disposed when the form really closes or when the default menu's exit item is
 * clicked.
 */
using System;
using System.Windows.Forms;
using ElleRa.Media;

namespace ElleRa.Base.Client
{
    /// <summary>
    /// 托盘小图标所需要的材料
    /// </summary>
    /// 2013-5-16 已经完善
    /// 2013-7-5  略微完善
    public sealed class ZmNotifyIcon
    {
        /// <summary>
        /// 托盘小图标
        /// </summary>
        NotifyIcon icon;

        /// <summary>
        /// 窗体容器
        /// </summary>
        Form fatherFrm;

        /// <summary>
        /// 超时时间
        /// </summary>
        int timeout;

        /// <summary>
        /// 托盘图标对象
        /// </summary>
        /// <param name="fatherFrm">窗体容器</param>
        /// <param name="menu">菜单</param>
        /// <param name="icnImage">系统小图标</param>
        /// <param name="message">托盘消息显示内容</param>
        /// <param name="title">托盘消息显示标题</param>
        /// <param name="timeout">托盘消息超时时间</param>
        public ZmNotifyIcon(Form fatherFrm, ContextMenuStrip menu = null, System.Drawing.Icon icnImage=null, int timeout = 30, string message = null, string title = null)
        {
            #region 参数检查
            // With no form the constructor leaves every field unset and attaches no handlers, so
            // the object has no effect.
            if (fatherFrm == null) { return; }
            #endregion

            #region 属性
            this.fatherFrm = fatherFrm;//托盘图标所在窗体
            //初始化托盘小图标
            icon = new NotifyIcon();
            // Used only for the balloon shown in fatherFrm_FormClosing, where ShowBalloonTip takes
            // it as milliseconds.
            this.timeout = timeout;
            //系统的Windows小图标
            if(icnImage==null)
            {
                icon.Icon = ImageHelper.defaultNotifyIcon;
            }
            else
            {
                icon.Icon = icnImage;
            }
            //右键菜单
            if (menu != null)
            {
                icon.ContextMenuStrip = menu;
            }
            else
            {
                //未初始化菜单
                ContextMenuStrip defaultMenu = new ContextMenuStrip();
                ToolStripMenuItem exit = new ToolStripMenuItem();
                exit.Text = "退出"; exit.Size = new System.Drawing.Size(100, 48);
                // The default menu's only entry is this exit item, wired to exit_Click.
                exit.Click+=new EventHandler(exit_Click);
                defaultMenu.Items.Add(exit);
                icon.ContextMenuStrip = defaultMenu;
            }
            //托盘消息内容
            if (message != null)
            {
                //托盘提示文字最多63个字符，气泡消息显示全文
                icon.Text = message.Length > 63 ? message.Substring(0, 63) : message;
                // The balloon gets the full text; a 70-character message gives a 63-character
                // tooltip and a 70-character balloon.
                icon.BalloonTipText = message;
            }
            else
            {
                icon.Text = "请注意此处！";
                icon.BalloonTipText = "请注意此处！";
            }
            //托盘小图标消息标题
            if (title != null)
            {
                icon.BalloonTipTitle = title;
            }
            else
            {
                icon.BalloonTipTitle = "标题";
            }
            #endregion

            #region 托盘管理
            //托盘小图标和相应窗体
            fatherFrm.FormClosing += new FormClosingEventHandler(fatherFrm_FormClosing);
            // FormClosed is where the icon is released and both form handlers are unhooked.
            fatherFrm.FormClosed += new FormClosedEventHandler(fatherFrm_FormClosed);
            //托盘事件
            icon.MouseClick += new MouseEventHandler(icon_MouseClick);
            #endregion
        }


        #region 事件管理区
        /// <summary>
        /// 托盘菜单点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exit_Click(object sender, EventArgs e)
        {
            // Disposing the form and the icon directly ends the tray session without passing
            // through the hide-on-close path in fatherFrm_FormClosing.
            this.fatherFrm.Dispose();
            this.icon.Dispose();
            (sender as ToolStripMenuItem).Dispose();
        }

        /// <summary>
        /// 托盘图标点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void icon_MouseClick(object sender, MouseEventArgs e)
        {
            // Left click reverses what fatherFrm_FormClosing did: the form comes back into view
            // and the taskbar, and the tray icon hides.
            if (e.Button == MouseButtons.Left)
            {
                fatherFrm.Show();
                fatherFrm.ShowInTaskbar = true;
                fatherFrm.WindowState = FormWindowState.Normal;
                icon.Visible = false;
            }
            if (e.Button == MouseButtons.Right)
            {
                // Right click opens the icon's context menu, either the caller's menu or the
                // default one.
                icon.ContextMenuStrip.Show();
            }
        }

        /// <summary>
        /// 托盘的窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fatherFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only CloseReason.UserClosing is intercepted; other reasons, such as Windows shutting
            // down or Application.Exit, let the form close and reach fatherFrm_FormClosed.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                fatherFrm.ShowInTaskbar = false;
                fatherFrm.Hide();
                // This is where the icon first becomes visible; a new NotifyIcon starts hidden, so
                // no tray icon shows before the first user close.
                icon.Visible = true;
                this.icon.ShowBalloonTip(timeout);
            }
        }

        /// <summary>
        /// 窗体真正关闭（关机、程序退出等）时释放托盘图标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fatherFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unhooking both handlers removes the form's references to this object.
            fatherFrm.FormClosing -= new FormClosingEventHandler(fatherFrm_FormClosing);
            fatherFrm.FormClosed -= new FormClosedEventHandler(fatherFrm_FormClosed);
            icon.Dispose();
        }
        #endregion
    }
}
