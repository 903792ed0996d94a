using System;

namespace ElleRa.Base
{
    /// <summary>
    /// 常用数学算法
    /// </summary>
    public sealed class CommonMath
    {
        /// <summary>
        /// 阶乘
        /// </summary>
        /// <param name="n">阶乘的多少次方</param>
        /// <returns>结果</returns>
        public static decimal Factorial(int n)
        {
            if (n < 0)
            {
                return 0;
            }
            if (n == 0)
            {
                return 1;
            }

            decimal num = n;
            if (n == 1)
            {
                return num;
            }

            return num * Factorial(n - 1);
        }

        /// <summary>
        /// 组合数
        /// </summary>
        /// <param name="n">多少个数</param>
        /// <param name="k">选择个数</param>
        /// <returns>组合</returns>
        public static decimal Combination(int n, int k)
        {
            if (n < k)
            {
                return 0;
            }
            if (n == k)
            {
                return 1;
            }

            //C(n,k)=C(n,n-k)，取较小的k，按排列数计算，避免大数阶乘溢出
            if (n - k < k)
            {
                k = n - k;
            }

            return Arrangement(n, k) / Factorial(k);
        }

        /// <summary>
        /// 排列
        /// </summary>
        /// <param name="n">多少个数</param>
        /// <param name="k">挑选个数</param>
        /// <returns>排列</returns>
        public static decimal Arrangement(int n, int k)
        {
            if (k > n)
            {
                return 0;
            }

            if (n == k)
            {
                return Factorial(n);
            }

            //只乘n-k+1到n，避免大数阶乘溢出
            decimal result = 1;
            for (int i = n - k + 1; i <= n; i++)
            {
                result *= i;
            }

            return result;
        }

        /// <summary>
        /// 磅转为像素
        /// </summary>
        /// <param name="poundValue">磅值</param>
        /// <param name="dpiValue">分辨率为多少dpi</param>
        /// <returns>像素值</returns>
        public static double PoundToPixel(double poundValue, int dpiValue)
        {
            return PoundToInch(poundValue) * dpiValue;
        }

        /// <summary>
        /// 磅转为像素（96dpi）
        /// </summary>
        /// <param name="poundValue">磅值</param>
        /// <returns>像素值</returns>
        public static double PoundToPixel(double poundValue)
        {
            return PoundToPixel(poundValue, 96);
        }

        /// <summary>
        /// 磅转为英寸
        /// </summary>
        /// <param name="poundValue">磅值</param>
        /// <returns>英寸</returns>
        public static double PoundToInch(double poundValue)
        {
            return poundValue / 72d;
        }

        /// <summary>
        /// 磅转为毫米
        /// </summary>
        /// <param name="poundValue">磅值</param>
        /// <returns>毫米</returns>
        public static double PoundToMillimetre(double poundValue)
        {
            return poundValue / 2.834645;
        }

        /// <summary>
        /// 英寸转为磅
        /// </summary>
        /// <param name="inchValue">英寸值</param>
        /// <returns>磅值</returns>
        public static double InchToPound(double inchValue)
        {
            return inchValue * 72d;
        }

        /// <summary>
        /// 毫米转为磅
        /// </summary>
        /// <param name="mmValue">毫米值</param>
        /// <returns>磅值</returns>
        public static double MillimetreToPound(double mmValue)
        {
            return mmValue * 2.834645;
        }

        /// <summary>
        /// 像素转为磅
        /// </summary>
        /// <param name="piexlValue">像素值</param>
        /// <returns>磅值</returns>
        public static double PiexlToPound(double piexlValue)
        {
            return PiexlToPound(piexlValue,96);
        }


        /// <summary>
        /// 像素转为磅
        /// </summary>
        /// <param name="piexlValue">像素值</param>
        /// <param name="dpiValue">分辨率</param>
        /// <returns>磅值</returns>
        public static double PiexlToPound(double piexlValue,int dpiValue)
        {
            return InchToPound(PiexlToInch(piexlValue,dpiValue));
        }

        /// <summary>
        /// 像素转为英寸
        /// </summary>
        /// <param name="piexlValue">像素值</param>
        /// <param name="dpiValue">分辨率</param>
        /// <returns>英寸值</returns>
        public static  double PiexlToInch(double piexlValue, int dpiValue)
        {
            try
            {
                return piexlValue / dpiValue;
            }
            catch (Exception ext)
            {
                ErrorLog.Instance.Write(ext);
                return 0;
            }
        }

        /// <summary>
        /// 毫米转为英寸
        /// </summary>
        /// <param name="mmValue">毫米值</param>
        /// <returns>英寸值</returns>
        public static double MillimetreToInch(double mmValue)
        {
            return mmValue * 0.03937;
        }
    }
}
