namespace ElleRa.Validate
{
    /// <summary>
    /// 验证码类型
    /// </summary>
    public enum VerificationCodeType:byte
    {
        Numeri,//数字型

        NumericAndEnglishChar,//数字英文组合型

        ChineseChar//汉字
    }
}
