/*
 * A thin Label that draws one horizontal line in a chosen color across its whole width. The
 * constructor sets the color and derives the control's size from two points, and OnPaint draws the
 * line at y = 1 in that color.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElleRa.Controls
{
    public class fiber : System.Windows.Forms.Label
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // fibercore
            // 
            this.Name = "fibercore";
            this.ResumeLayout(false);

        }

        #endregion
        private Color cFiberColor = Color.Black;                                    //纤芯颜色
        /// <summary>
        /// These defaults hold only until the constructor overwrites them; in this class only their
        /// X coordinates are ever used.
        /// </summary>
        private Point pStartPoint = new Point(0, 0), pEndPoint = new Point(0, 1);   //起点、终点

        public fiber(Color CFiberColor, Point PStartPoint, Point PEndPoint)
        {
            this.InitializeComponent();
            cFiberColor = CFiberColor;
            pStartPoint = PStartPoint;
            pEndPoint = PEndPoint;
            // Width is the horizontal distance plus 2, and height is fixed at 3. For example,
            // start (10,5) and end (40,5) give a width of 32; Y values and direction do not
            // matter.
            this.Size = new System.Drawing.Size(Math.Abs(pEndPoint.X - pStartPoint.X) + 2, 3);
            this.Font = new Font("宋体", 8f);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Pen pen = new Pen(cFiberColor);
            // The line always runs from x 0 to the full control width at y 1, the middle row of
            // the 3-pixel height, whatever points were given.
            e.Graphics.DrawLine(pen, new Point(0, 1), new Point(this.Width, 1));
            pen.Dispose();
        }
    }
}
