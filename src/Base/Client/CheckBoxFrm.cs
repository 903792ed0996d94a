using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ElleRa.Base;

namespace ElleRa.Base.Client
{
    /// <summary>
    /// 显示表单
    /// </summary>
    public sealed class CheckBoxFrm
    {
        public void ShowDialog(out List<string> ids)
        {
            form.ShowDialog();
            ids = idSelected;
        }

        /// <summary>
        /// 初始化窗体
        /// </summary>
        /// <param name="data">显示数据</param>
        public CheckBoxFrm(Hashtable data,string title,string groupTitle,int colCount=6,Form fatherFrm=null,string[] idSelected=null,Color? backColor=null)
        {
            if (data == null)
            {
                return;
            }

           int maxLength = 0;
            int count = data.Count;
            form = new Form();
            form.Text = title==null?"选择窗体":title;

            if (fatherFrm != null)
            {
                form.Owner = fatherFrm;
            }

            if (backColor != null)
            {
                form.BackColor = (Color)backColor;
            }

            cbs = new CheckBox[count];

            int i = 0;
            foreach (DictionaryEntry de in data)
            {
                cbs[i] = new CheckBox();
                cbs[i].AutoSize = true;
                cbs[i].Name = de.Key.ToString().Trim();

                if (idSelected != null)
                {

                    foreach (string ids in idSelected)
                    {
                        if (cbs[i].Name == ids)
                        {
                            cbs[i].Checked = true;
                        }
                    }
                }

                cbs[i].Text = de.Value.ToString().Trim();
                cbs[i].UseVisualStyleBackColor = true;

                if (cbs[i].Text.Length > maxLength)
                {
                    maxLength = cbs[i].Text.Length;
                }

                i++;
            }

            form.FormBorderStyle = FormBorderStyle.FixedToolWindow;

            GroupBox gb = new GroupBox();
            gb.Visible = true;
            gb.Text = groupTitle==null?"选择":groupTitle;

            #region 计算尺寸
            SizeF unitSize;

            StringBuilder sample = new StringBuilder();
            for (int j = 0; j < maxLength; j++)
            {
                sample.Append("汉");
            }

            using (Graphics g = form.CreateGraphics())
            {
                unitSize = g.MeasureString(sample.ToString(), form.Font);
            }

            if (colCount < 4)
            {
                colCount = 4;
            }

            int width = (int)unitSize.Width + 25;
            int height = (int)unitSize.Height + 2;

            gb.Location = new Point(10,10);
            gb.Size = new Size(width * colCount + 30, 30 + height * (count / colCount + 1));
            gb.AutoSize = true;

            for (i = 0; i < count; i++)
            {
                cbs[i].Location = new Point(15 + width * (i % colCount), 20 + (i / colCount) * height);
                gb.Controls.Add(cbs[i]);
                cbs[i].Visible = true;
            }

            form.AutoSize = true;

            int formWidth = gb.Size.Width + 20;
            Button cancel = new Button();
            cancel.Location = new Point(formWidth - 10 - cancel.Width, 50 + gb.Bottom);
            cancel.Text = "取消";

            Button submit = new Button();
            submit.Location = new Point(cancel.Location.X - 10 - submit.Width, 50 + gb.Bottom);
            submit.Text = "确定";
            submit.DialogResult = DialogResult.OK;
            submit.Click += submit_Click;

            Button select = new Button();
            select.Location = new Point(submit.Location.X - 10 - submit.Width, 50 + gb.Bottom);
            select.Text = "全选";
            select.Click += selectAll_Click;

            form.Size = new Size(formWidth+10, select.Bottom + 30);
            form.CancelButton = cancel;
            form.AcceptButton = submit;

            form.Controls.Add(cancel);
            form.Controls.Add(submit);
            form.Controls.Add(select);
            form.Controls.Add(gb);

            form.FormClosing += form_FormClosing;

            #endregion
        }

        void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            idSelected.Clear();
            foreach (CheckBox item in cbs)
            {
                //取消、Esc或关闭窗口时不返回这次的勾选
                if (item.Checked && form.DialogResult == DialogResult.OK)
                {
                    idSelected.Add(item.Name);
                }
            }

            form.Dispose();
        }

        void selectAll_Click(object sender, System.EventArgs e)
        {
            Button b = sender as Button;
            if (b.Text == "全选")
            {
                foreach (CheckBox item in cbs)
                {
                    item.Checked = true;
                }

                b.Text = "反选";
            }
            else if (b.Text == "反选")
            {
                foreach (CheckBox item in cbs)
                {
                    item.Checked = false;
                }

                b.Text = "全选";
            }
        }

        void submit_Click(object sender, System.EventArgs e)
        {
            idSelected.Clear();
            foreach (CheckBox item in cbs)
            {
                if (item.Checked)
                {
                    idSelected.Add(item.Name);
                }
            }
            form.Dispose();
        }

        private List<string> idSelected = new List<string>();
        private Form form;
        private CheckBox[] cbs;
    }
}
