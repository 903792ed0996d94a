/*
 * Produces random verification codes from a chosen character set and can draw one onto an image
 * file. The image overload takes a code from GenerateCode(count, type), which picks a character
 * set from StringResource and passes it to GenerateCode(count, chars). It then sizes a bitmap to
 * the code, draws random noise lines, the code text and noise dots, and saves the image. The code
 * is returned only when the image was written.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using System.Drawing;
using ElleRa.Base;
using ElleRa.Base.Resource;

namespace ElleRa.Validate
{
    /// <summary>
    /// 验证码器
    /// 生成特定数目的验证码
    /// 生成一张作为验证码图片
    /// </summary>
    /// 2013-7-9
    public sealed class VerificationCoder
    {
        #region 创建验证码图片流
        /// <summary>
        /// 生成指定的验证码与图片
        /// 将一个随机的验证码放到一幅图片上，并最终将这张导出为图片
        /// </summary>
        /// <param name="outImagePath">图片导出路径</param>
        /// <param name="count">验证码数目</param>
        /// <param name="type">验证码类型</param>
        /// <param name="height">图片像素高度</param>
        /// <returns>最终产生的验证码，图片导出失败时为null</returns>
        public static string GenerateCode(string outImagePath, int count, VerificationCodeType type, int height = 25)
        {
            string code = GenerateCode(count, type);
            // An empty code comes from a non-positive count or an unknown type; no image is made
            // and null is returned.
            if (code==string.Empty)
            {
                return null;
            }
            //宽度设定
            int width = 0;
            // Digits and Latin letters get half the height in width per character, Chinese
            // characters a full height; with height 25, four digits give 25*4/2 = 50 pixels and
            // four Chinese characters 100.
            switch (type)
            {
                case VerificationCodeType.Numeri:
                    width = height * code.Length / 2;
                    break;
                case VerificationCodeType.ChineseChar:
                    width = height  * code.Length;
                    break;
                case VerificationCodeType.NumericAndEnglishChar:
                    width = height * code.Length / 2;
                    break;
            }
            //容器
            Bitmap image = new Bitmap(width, height);
            //画板
            Graphics g = Graphics.FromImage(image);
            //抗锯齿
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            try
            {
                //背景色
                g.Clear(Color.White);
                //噪点线条数目
                int lineCount = CommonRandom.Next(5, 20);
                //噪点线条
                for (int i = 0; i < lineCount; i++)
                {
                    // GDIHelper.RandomColor gives a fresh random opaque colour for each line, and
                    // the pen is disposed after each draw.
                    using (Pen pen = new Pen(Test.GDIHelper.RandomColor))
                    {
                        // Both endpoints are random positions bounded by the image width and
                        // height.
                        g.DrawLine(pen, CommonRandom.Next(width), CommonRandom.Next(height), CommonRandom.Next(width), CommonRandom.Next(height));
                    }
                }
                //绘制验证码
                using (Font font = new System.Drawing.Font("隶书", (int)CommonMath.PiexlToPound(height * 3 / 4), System.Drawing.FontStyle.Italic))
                using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, width, height), System.Drawing.Color.Green, System.Drawing.Color.Blue, 8f, true))
                {
                    // The text starts one eighth of the way in on each side, which is (6, 3) for a
                    // 50×25 image with integer division; the font size comes from
                    // CommonMath.PiexlToPound(height * 3 / 4), with 18 as the argument for height
                    // 25.
                    g.DrawString(code, font, brush, width / 8, height / 8);
                }

                //噪点点数目
                int pointCount = CommonRandom.Next(5, 20);
                //绘制噪点点
                for (int i = 0; i < pointCount; i++)
                {
                    using (Pen pen = new Pen(Test.GDIHelper.RandomColor))
                    {
                        // 1-by-1 ellipses act as single noise dots at random positions.
                        g.DrawEllipse(pen, CommonRandom.Next(width), CommonRandom.Next(height), 1, 1);
                    }
                }
                //导出Bitmap
                image.Save(outImagePath);
            }
            catch (Exception ex)
            {
               // A failure while drawing or saving returns null, even though a code was generated.
               ErrorLog.Instance.Write(ex);
               //图片没有生成
               return null;
            }
            finally
            {
                // The Graphics is disposed before the Bitmap it draws on.
                g.Dispose();
                image.Dispose();
            }
            return code;
        }  
        #endregion

        #region 生成验证码
        /// <summary>
        /// 生成指定数量的验证码
        /// </summary>
        /// <param name="count">验证码数量</param>
        /// <param name="type">验证码类型</param>
        /// <returns>验证码</returns>
        public static string GenerateCode(int count, VerificationCodeType type)
        {
            // A zero or negative count gives an empty code for any type.
            if (count <= 0)
            {
                return string.Empty;
            }
            switch(type)
            {
                case VerificationCodeType.Numeri:
                     return GenerateCode(count, StringResource.Numbers.ToCharArray());
                case VerificationCodeType.ChineseChar:
                     return GenerateCode(count, StringResource.MostChineseChars.ToCharArray());
                case VerificationCodeType.NumericAndEnglishChar:
                     return GenerateCode(count, StringResource.NumbersAndChars.ToCharArray());
                // Values outside the three handled types, such as cast integers, give an empty
                // code.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 根据给定的字符集
        /// 生成指定的验证码
        /// </summary>
        /// <param name="count">验证码数量</param>
        /// <param name="input">字符集</param>
        /// <returns>验证码</returns>
        public static string GenerateCode(int count,char[] input)
        {
            if (count <= 0)
            {
                return string.Empty;
            }
            StringBuilder code = new StringBuilder();
            //基数
            int radix = input.Length;
            for (int i = 0; i < count; i++)
            {
                // Each character is drawn independently, so repeats are allowed; with the set
                // 0123456789 and count 4, a result such as 7707 is possible.
                code.Append(input[CommonRandom.Next(radix)]);
            }
            return code.ToString();
        }
        #endregion
    }
}
