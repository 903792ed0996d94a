/*
 * Shows data in simple modal windows for manual testing: a list of strings joined into a message
 * box, or a DataTable in a read-only grid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;

namespace ElleRa.Test
{
    /// <summary>
    /// 窗体测试工具
    /// 2013-7-15
    /// </summary>
    public sealed class FormHelper
    {
        #region 演示启动入口

        /// <summary>
        /// 简单数值数据启动演示
        /// 2013-7-15
        /// </summary>
        /// <param name="input">数据集合</param>
        /// <param name="spilter">数据之间分隔符</param>
        /// <param name="title">窗体标题</param>
        public static void Display(IList<string> input, string spilter = "\n", string title = "数据查看测试")
        {
            StringBuilder sb = new StringBuilder();
            foreach(var v in input)
            {
                sb.Append(v);
                sb.Append(spilter);
            }
            if (sb.Length > 0)
            {
                // Only the separator after the last item is removed; ["a","b"] with "\n" shows a,
                // a line break, then b. An empty list shows an empty message.
                sb.Remove(sb.Length - spilter.Length, spilter.Length);
            }
            MessageBox.Show(sb.ToString(), title);
        }

        /// <summary>
        /// 数据集启动演示
        /// 2013-7-15
        /// </summary>
        /// <param name="input"></param>
        /// <param name="title"></param>
        public static void Display(DataTable input,string title="数据查看测试")
        {
            // The grid is bound through a DataView over the table, not to the table directly.
            DataView view=new DataView(input);
            using (Form form = new Form())
            {
                form.Text = title;
                DataGridView grid = new DataGridView();
                grid.Dock = DockStyle.Fill;
                grid.ReadOnly = true;
                grid.DataSource = view;
                form.Controls.Add(grid);
                // ShowDialog blocks until the window closes; the using block then disposes the
                // form along with the grid it contains.
                form.ShowDialog();
            }
        }
        #endregion
    }
}
