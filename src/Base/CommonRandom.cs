using System;

namespace ElleRa.Base
{
    /// <summary>
    /// 伪随机
    /// </summary>
    public sealed class CommonRandom
    {
        public static int Next()
        {
            return rand.Next();
        }
        public static int Next(int maxValue)
        {
            return rand.Next(maxValue);
        }
        public static int Next(int minValue, int maxValue)
        {
            return rand.Next(minValue, maxValue);
        }
        public static void NextBytes(byte[] buffer)
        {
            rand.NextBytes(buffer);
        }
        public static double NextDouble()
        {
            return rand.NextDouble();
        }

        private static Random rand = new Random();
    }
}
