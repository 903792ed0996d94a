namespace ElleRa.Media
{
    /// <summary>
    /// 单色图计算类型
    /// </summary>
    public enum MonochromeType:byte
    {
        MaxValue,//最大值

        AverageValue,//平均值

        WeightingAverageValue//加权平均值
    }
}
