/*
 * A 15x15 Label that paints a circle whose fill shows the state code given to its constructor. The
 * paint handler fills the circle by code, outlines it in black, and writes the control's Text over
 * it. It creates its brushes, font and pen on each paint and disposes them at the end.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElleRa.Controls
{
    public class terminal : Label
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
            // terminal
            // 
            this.Name = "terminal";
            this.Size = new System.Drawing.Size(15, 15);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.terminal_Paint);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Stays -1 until the constructor sets it. -1 means outline only, 0 means a green fill, and
        /// any other value means a red fill.
        /// </summary>
        private int iType = -1;

        public terminal(int iTermType)
        {
            this.InitializeComponent();
            iType = iTermType;
        }

        private void terminal_Paint(object sender, PaintEventArgs e)
        {
            SolidBrush IdleBrush = new SolidBrush(Color.Green);         //设备空闲
            SolidBrush FaultBrush = new SolidBrush(Color.Red);          //设备故障
            SolidBrush NameBrush = new SolidBrush(Color.Black);         //设置名称
            Font NameFont = new Font("宋体", 8f);
            Pen pen = new Pen(Color.Black);
            // Tag is refreshed with the code on every paint, so it only reflects iType after the
            // control has been drawn.
            this.Tag = iType;
            // For example, 0 gives green, while 3 or -2 both reach the default case and give red.
            switch (iType)
            {
                case -1:
                    e.Graphics.DrawEllipse(pen, 0, 0, 14, 14);
                    break;
                case 0:
                    e.Graphics.FillEllipse(IdleBrush, 0, 0, 14, 14);
                    break;
                default:
                    e.Graphics.FillEllipse(FaultBrush, 0, 0, 14, 14);
                    break;
            }
            // The outline is drawn again after every case, so filled circles get a black border
            // too. The 14-pixel ellipse with its 1-pixel pen fits inside the 15-pixel control.
            e.Graphics.DrawEllipse(pen, 0, 0, 14, 14);
            // The text starts at (1,1) inside the circle and is not clipped to it, so longer text
            // overlaps the border.
            e.Graphics.DrawString(this.Text, NameFont, NameBrush, new PointF(1, 1));
            IdleBrush.Dispose();
            FaultBrush.Dispose();
            NameBrush.Dispose();
            NameFont.Dispose();
            pen.Dispose();
        }
    }
}
