namespace ElleRa.Media
{
    /// <summary>
    /// 水印出现位置
    /// </summary>
    public enum WatermarkPosition:byte
    {
        LeftTop, //左上
        LeftBottom, //左下
        RightTop, //右上
        RightBottom, //右下
        TopMiddle, //上中
        BottomMiddle, //下中
        Center //正中
    }
}
