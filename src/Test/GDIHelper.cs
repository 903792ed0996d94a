using System.Drawing;
using ElleRa.Base;

namespace ElleRa.Test
{
    /// <summary>
    /// GDI测试组件
    /// 2013-7-2
    /// 2013-7-11 对随机数组件进行了变更
    /// </summary>
    /// <remarks>system.drawing.dll</remarks>
    public sealed class GDIHelper
    {
        #region 预定义显示画笔随机属性
        /// <summary>
        /// 预定义颜色
        /// </summary>
        public static Color RandomColor
        {
            get
            {
                // Color.FromArgb throws ArgumentException for any channel outside 0-255, and alpha
                // is fixed at 255.
                return Color.FromArgb(CommonRandom.Next(256), CommonRandom.Next(256), CommonRandom.Next(256));
            }
        }

        /// <summary>
        /// 预定义随机画笔
        /// </summary>
        public static Pen RandomPen
        {
            get
            {
                // Each get creates a new GDI+ object that the caller must dispose.
                return new Pen(RandomColor);
            }
        }

        /// <summary>
        /// 预定义随机刷子
        /// </summary>
        public static Brush RandomBrush
        {
            get
            {
                return new SolidBrush(RandomColor);
            }
        }

        /// <summary>
        /// 请求指定的随机位置
        /// </summary>
        public static Point RandomPoint
        {
            get
            {
                // This passes 513, where GetRandomPoint defaults to 512, so the two ranges can
                // differ.
                return new Point(CommonRandom.Next(513), CommonRandom.Next(513));
            }
        }
        #endregion

        #region 显示GDI随机属性
        /// <summary>
        /// 得到指定彩色随机数
        /// </summary>
        /// <param name="r">红色影响水平</param>
        /// <param name="g">绿色影响水平</param>
        /// <param name="b">蓝色影响水平</param>
        /// <returns>得到一个指定的随机颜色</returns>
        public static Color GetRandomColor(int r=256,int g=256,int b=256)
        {
            // Any r, g or b bound must keep the result of CommonRandom.Next within 0-255, or
            // FromArgb throws.
            return Color.FromArgb(CommonRandom.Next(r), CommonRandom.Next(g), CommonRandom.Next(b));
        }

        /// <summary>
        /// 得到指定RGB材质的随机彩色画笔
        /// </summary>
        /// <param name="r">红色影响水平</param>
        /// <param name="g">绿色影响水平</param>
        /// <param name="b">蓝色影响水平</param>
        /// <returns>得到彩色画笔</returns>
        public static Pen GetRandomPen(int r = 256, int g = 256, int b = 256)
        {
            return new Pen(GetRandomColor(r,g,b));
        }

        /// <summary>
        /// 得到指定RGB材质的随机彩色刷子
        /// </summary>
        /// <param name="r">红色影响水平</param>
        /// <param name="g">绿色影响水平</param>
        /// <param name="b">蓝色影响水平</param>
        /// <returns>得到彩色刷子</returns>
        public static Brush GetRandomBrush(int r = 256, int g = 256, int b = 256)
        {
            return new SolidBrush(GetRandomColor(r,g,b ));
        }

        /// <summary>
        /// 得到指定区域随机点
        /// </summary>
        /// <param name="x">横坐标</param>
        /// <param name="y">纵坐标</param>
        /// <returns>产生随机点</returns>
        public static Point GetRandomPoint(int x = 512, int y = 512)
        {
            return new Point(CommonRandom.Next(x), CommonRandom.Next(y));
        }
        #endregion   
    }
}
