/*
 * A Label that draws a small fiber-core mark. On every paint it forces the control to 14x6 pixels
 * and fills the inner 12x4 rectangle with the core color.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElleRa.Controls
{
    /// <summary>
    /// 光缆为显示的控件
    /// </summary>
    public class fibercore : Label
    {
        private System.ComponentModel.IContainer components;
        Color cSurfaceColor = Color.Black;
        /// <summary>
        /// Both colors default to black and are set only through the constructor.
        /// </summary>
        Color cCoreColor = Color.Black;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="CSurfaceColor">控件的颜色</param>
        /// <param name="CCoreColor">控件中间的颜色</param>
        public fibercore(Color CSurfaceColor,Color CCoreColor)
        {
            // InitializeComponent runs first and wires the Paint handler; the colors assigned
            // afterwards are read only when painting happens.
            InitializeComponent();
            cSurfaceColor = CSurfaceColor;
            cCoreColor = CCoreColor;
        }
        /// <summary>
        /// 控件的绘画事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fibercore_Paint(object sender, PaintEventArgs e)
        {
            // Setting Size here keeps the control at 14x6 whatever layout assigned; drawing at
            // (1,1) with 12x4 leaves a one-pixel margin on every side (14-12=2, 6-4=2).
            this.Size = new Size(14,6);
            SolidBrush coreBrush = new SolidBrush(cCoreColor);
            e.Graphics.FillRectangle(coreBrush, 1,1, 12, 4);
            coreBrush.Dispose();
        }
        /// <summary>
        /// 释放控件所用到的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 构建控件的属性
        /// <summary>
        /// 构建控件的属性
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // fibercore
            // 
            this.Name = "fibercore";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.fibercore_Paint);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
