/*
 * Static GDI+ effects that read the source Bitmap with GetPixel and write a new Bitmap with
 * SetPixel, leaving the input unchanged. Each effect returns null for a null input and, on any
 * exception, logs it through ErrorLog and returns null. GetRelief and GetAtomization never write
 * the last row and column, and GetSoften and GetSharpen skip every edge pixel, so those result
 * pixels keep the new Bitmap's initial contents. GetIllumination instead starts from a copy of the
 * input. Logo and defaultNotifyIcon call Base.IO.Binary again on every read.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace ElleRa.Media
{
    public sealed class ImageHelper
    {
        public static Bitmap Logo { get { return Base.IO.Binary.GetImageFromBinaryFile(Base.Resource.StringResource.AssemblyPath, "ElleRa.Base.Resource.Persistent.Image.logo.PNG"); } }
        public static Icon defaultNotifyIcon { get { return Base.IO.Binary.GetIconFromBinaryFile(Base.Resource.StringResource.AssemblyPath, "ElleRa.Base.Resource.Persistent.Image.defaultIcon.ico"); } }

        /// <summary>
        /// 获取反色图的方法
        /// </summary>
        /// <param name="input">原图像</param>
        /// <returns></returns>
        public static Bitmap GetNegative(Bitmap input)
        {
            if (input == null) return null;
            int width = input.Width, height = input.Height;
            Bitmap resultPic = new Bitmap(width, height);
            try
            {
                int r, g, b;
                Color pixel;
                for (int w = 0; w < width; w++)
                {
                    for (int h = 0; h < height; h++)
                    {
                        pixel = input.GetPixel(w, h);
                        r = 255 - pixel.R;
                        g = 255 - pixel.G;
                        b = 255 - pixel.B;
                        // Color.FromArgb(r, g, b) sets alpha to 255, so transparency in the source
                        // is lost. A red value of 200 becomes 55.
                        resultPic.SetPixel(w, h, Color.FromArgb(r, g, b));
                    }
                }
                return resultPic;
            }
            catch (Exception e)
            {
                Base.ErrorLog.Instance.Write(e);
                return null;
            }
        }

        /// <summary>
        /// 获取浮雕图的方法
        /// </summary>
        /// <param name="input">原图像</param>
        /// <returns></returns>
        public static Bitmap GetRelief(Bitmap input)
        {
            if (input == null) return null;
            // width and height are one less than the image so that the i + 1, j + 1 neighbour
            // stays inside. As a result, the last column and row of the result are never written.
            int width = input.Width - 1, height = input.Height - 1;
            Bitmap resultPic = new Bitmap(width + 1, height + 1);
            try
            {
                int r, g, b;
                Color pixel1, pixel2;
                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j++)
                    {
                        pixel1 = input.GetPixel(i, j);
                        pixel2 = input.GetPixel(i + 1, j + 1);
                        // Adding 128 makes flat areas mid-grey: equal pixels give 128, 200 against
                        // 100 gives 228, and 10 against 250 gives |-112| = 112. Abs keeps the
                        // value non-negative, so only the upper clamp can act, as in 255 - 0 + 128
                        // = 383.
                        r = Math.Abs(pixel1.R - pixel2.R + 128);
                        g = Math.Abs(pixel1.G - pixel2.G + 128);
                        b = Math.Abs(pixel1.B - pixel2.B + 128);
                        r = r > 255 ? 255 : r;
                        g = g > 255 ? 255 : g;
                        b = b > 255 ? 255 : b;
                        resultPic.SetPixel(i, j, Color.FromArgb(r, g, b));
                    }
                }
                return resultPic;
            }
            catch (Exception e)
            {
                Base.ErrorLog.Instance.Write(e);
                return null;
            }
        }

        /// <summary>
        /// 获取黑白图片的方法
        /// </summary>
        /// <param name="input">原图像</param>
        /// <param name="type">获取方式：最大值法[MaxValue]、平均值法[AverageValue]、加权平均值法[WeightingAverageValue]</param>
        /// <returns></returns>
        public static Bitmap GetMonochrome(Bitmap input, MonochromeType type = MonochromeType.WeightingAverageValue)
        {
            if (input == null) return null;
            int width = input.Width, height = input.Height;
            Bitmap resultPic = new Bitmap(width, height);
            // gray starts at 0, so a type value outside the three cases gives black pixels.
            int r, g, b, gray = 0;
            Color pixel;
            try
            {
                for (int w = 0; w < width; w++)
                {
                    for (int h = 0; h < height; h++)
                    {
                        pixel = input.GetPixel(w, h);
                        r = pixel.R;
                        g = pixel.G;
                        b = pixel.B;

                        switch (type)
                        {
                            case MonochromeType.MaxValue:
                                // MaxValue keeps the largest channel, so (200, 50, 30) gives 200.
                                // AverageValue gives (200 + 50 + 30) / 3 = 93 for the same pixel.
                                gray = r > g ? r : g;
                                gray = gray > b ? gray : b;
                                break;
                            case MonochromeType.AverageValue:
                                gray = (r + g + b) / 3;
                                break;
                            case MonochromeType.WeightingAverageValue:
                                // Each product is truncated before the sum, so white gives 178 +
                                // 51 + 25 = 254 rather than 255.
                                gray = (int)(0.7 * r) + (int)(0.2 * g) + (int)(0.1 * b);
                                break;
                        }
                        resultPic.SetPixel(w, h, Color.FromArgb(gray, gray, gray));
                    }
                }
                return resultPic;
            }
            catch (Exception e)
            {
                Base.ErrorLog.Instance.Write(e);
                return null;
            }
        }

        /// <summary>
        /// 获取柔化图片的方法(高斯变换)
        /// </summary>
        /// <param name="input">原图像</param>
        /// <param name="gauss">[高斯矩阵]：如果为空则是默认矩阵1 2 1  2 4 2  1 2 1</param>
        /// <returns></returns>
        public static Bitmap GetSoften(Bitmap input, int[] gauss = null)
        {
            if (input == null) return null;
            int width = input.Width - 1, height = input.Height - 1;
            Bitmap resultPic = new Bitmap(width + 1, height + 1);
            // The kernel is read row by row as nine weights. A shorter array throws
            // IndexOutOfRange inside the try and gives null.
            int[] WeightArray = gauss == null ? new int[9] { 1, 2, 1, 2, 4, 2, 1, 2, 1 } : gauss;
            //按矩阵权值之和归一化，默认矩阵为16
            int weightSum = 0;
            foreach (int weight in WeightArray)
            {
                weightSum += weight;
            }
            // A kernel that sums to zero is divided by 1 instead, which avoids division by zero.
            if (weightSum == 0)
            {
                weightSum = 1;
            }
            try
            {
                int index, r, g, b;
                Color pixel;
                // Starting at 1 and stopping before width (the image width - 1) keeps the 3x3
                // window inside the image. The outer one-pixel frame is never written.
                for (int i = 1; i < width; i++)
                {
                    for (int j = 1; j < height; j++)
                    {
                        r = g = b = index = 0;

                        for (int x = -1; x <= 1; x++)
                        {
                            for (int y = -1; y <= 1; y++)
                            {
                                // x is the vertical offset and y the horizontal one, so index (x +
                                // 1) * 3 + (y + 1) walks the kernel in row order.
                                pixel = input.GetPixel(i + y, j + x);
                                r += pixel.R * WeightArray[index];
                                g += pixel.G * WeightArray[index];
                                b += pixel.B * WeightArray[index];
                                index++;
                            }
                        }
                        // With the default kernel the sum is 16, so a flat area of 100 stays 100 *
                        // 16 / 16 = 100.
                        r /= weightSum;
                        g /= weightSum;
                        b /= weightSum;
                        r = r > 255 ? 255 : r;  //RGB不超出2^8
                        r = r < 0 ? 0 : r;
                        g = g > 255 ? 255 : g;
                        g = g < 0 ? 0 : g;
                        b = b > 255 ? 255 : b;
                        b = b < 0 ? 0 : b;
                        resultPic.SetPixel(i, j, Color.FromArgb(r, g, b));
                    }
                }
                return resultPic;
            }
            catch (Exception e) 
            {
                Base.ErrorLog.Instance.Write(e);
                return null;
            }
        }

        /// <summary>
        /// 获取锐化图片的方法(拉普拉斯变换)
        /// </summary>
        /// <param name="input">原图像</param>
        /// <param name="laplacian">[拉普拉斯矩阵]：如果为空则是默认矩阵-1 -1 -1  -1 9 -1  -1 -1 -1</param>
        /// <returns></returns>
        public static Bitmap GetSharpen(Bitmap input, int[] laplacian = null)
        {
            if (input == null) return null;
            int width = input.Width - 1, height = input.Height - 1;
            Bitmap resultPic = new Bitmap(width + 1, height + 1);
            // The default weights sum to 1 and are not normalised. A flat area of 100 stays 100,
            // while a centre of 200 among neighbours of 100 gives 1800 - 800 = 1000, which is
            // clamped to 255.
            int[] WeightArray = laplacian == null ? new int[9] { -1, -1, -1, -1, 9, -1, -1, -1, -1 } : laplacian;
            try
            {
                int index, r, g, b;
                Color pixel;
                for (int i = 1; i < width; i++)
                {
                    for (int j = 1; j < height; j++)
                    {
                        r = g = b = index = 0;

                        for (int x = -1; x <= 1; x++)
                        {
                            for (int y = -1; y <= 1; y++)
                            {
                                pixel = input.GetPixel(i + y, j + x);
                                r += pixel.R * WeightArray[index];
                                g += pixel.G * WeightArray[index];
                                b += pixel.B * WeightArray[index];
                                index++;
                            }
                        }

                        r = r > 255 ? 255 : r;  //RGB不超出2^8
                        r = r < 0 ? 0 : r;
                        g = g > 255 ? 255 : g;
                        g = g < 0 ? 0 : g;
                        b = b > 255 ? 255 : b;
                        b = b < 0 ? 0 : b;
                        resultPic.SetPixel(i, j, Color.FromArgb(r, g, b));
                    }
                }
                return resultPic;
            }
            catch (Exception e) 
            {
                Base.ErrorLog.Instance.Write(e);
                return null;
            }
        }

        /// <summary>
        /// 获取雾化图片的方法(平均化变换:此法不宜边缘图|边缘异常处不变)
        /// </summary>
        /// <param name="input">原图像</param>
        /// <param name="size">[雾化噪点直径]：值越大区域越平均</param>
        /// <returns></returns>
        public static Bitmap GetAtomization(Bitmap input, int size = 8)
        {
            if (input == null) return null;
            int width = input.Width - 1, height = input.Height - 1;
            Bitmap resultPic = new Bitmap(width + 1, height + 1);
            try
            {
                int random, a, b;
                Color pixel;
                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j++)
                    {
                        // The same offset, random % size, moves both coordinates, so each pixel
                        // copies one along the diagonal: size 8 and random 13 give offset 5, so
                        // (10, 20) takes (15, 25). A size of 0 throws DivideByZero and gives null.
                        random = Base.CommonRandom.Next(123456);
                        a = i + random % size;
                        b = j + random % size;
                        // Offsets running past the loop bounds are pulled back to width - 1, the
                        // second-to-last column, and likewise for rows.
                        a = a >= width ? width - 1 : a;
                        b = b >= height ? height - 1 : b;
                        pixel = input.GetPixel(a, b);
                        resultPic.SetPixel(i, j, pixel);
                    }
                }
                return resultPic;
            }
            catch (Exception e)
            {
                Base.ErrorLog.Instance.Write(e);
                return null;
            }
        }

        /// <summary>
        /// 获取光照图片的方法(中心白光)
        /// </summary>
        /// <param name="input">原图像</param>
        /// <param name="lightPoint">[光源坐标]：如果为空则是图像中心</param>
        /// <param name="lightSize">[光源直径]：如果为0则是允许的最大区域，也就是图像宽高的最小值</param>
        /// <returns></returns>
        public static Bitmap GetIllumination(Bitmap input, Point? lightPoint = null, int lightSize = 0)
        {
            if (input == null) return null;
            int Width = input.Width, Height = input.Height;
            // Starts from a copy of the input, so pixels outside the light radius keep their
            // original colour.
            Bitmap resultPic = new Bitmap(input, Width, Height);
            Point point = lightPoint == null ? new Point(Width / 2, Height / 2) : (Point)lightPoint;
            // A lightSize of 0, or one larger than the longer side, falls back to the shorter
            // side. A size between the two sides is kept.
            int Size = (lightSize == 0 || lightSize > Math.Max(Width, Height)) ? Math.Min(Width, Height) : lightSize;
            try
            {
                int r, g, b;
                float d, extra;
                Color pixel;

                for (int i = Width-1; i >= 0; i--)
                {
                    for (int j = Height-1; j >= 0; j--)
                    {
                        d = (float)Math.Sqrt(Math.Pow(i - point.X, 2) + Math.Pow(j - point.Y, 2));
                        // Only pixels closer to the light point than Size are changed. The point
                        // may lie outside the image, and then the lit pixels are those within Size
                        // of it.
                        if (d < Size)
                        {
                            pixel = resultPic.GetPixel(i, j);
                            // Brightening falls off linearly from 220 at the light point to 0 at
                            // distance Size: at d = Size / 2, each channel gains 110 before
                            // clamping.
                            extra = (255f - 35) * (1f - d / Size);
                            r = pixel.R + (int)extra;
                            r = Math.Max(0, Math.Min(r, 255));
                            g = pixel.G + (int)extra;
                            g = Math.Max(0, Math.Min(g, 255));
                            b = pixel.B + (int)extra;
                            b = Math.Max(0, Math.Min(b, 255));
                            // Alpha is forced to 255 in the lit area.
                            resultPic.SetPixel(i, j, Color.FromArgb(255, r, g, b));
                        }
                    }
                }
                return resultPic;
            }
            catch (Exception e)
            {
                Base.ErrorLog.Instance.Write(e);
                return null;
            }
        }
    }
}
