/*
 * Produces random names and filler text for test data, drawing every choice from CommonRandom and
 * the character tables in StringResource. Each single-item method builds one string in a
 * StringBuilder. Each plural method fills a new array of the requested count by calling its
 * single-item partner. Nothing is stored between calls.
 */
using ElleRa.Base;
using ElleRa.Base.Resource;
using System.Text;

namespace ElleRa.Test
{
    /// <summary>
    /// 字符串生成类，用于测试数据
    /// </summary>
    public sealed class StringCreator
    {
        public static string EnglishName(int length)
        {
            StringBuilder name = new StringBuilder();

            // The bounds 65 to 91 and 97 to 123 bracket the ASCII codes of A to Z and a to z. The
            // first letter is appended before the loop, so a length of 0 or less still yields one
            // letter.
            name.Append((char)CommonRandom.Next(65, 91));

            for (int i = 1; i < length; i++)
                name.Append((char)CommonRandom.Next(97, 123));

            return name.ToString();
        }

        public static string[] EnglishNames(int nameLength, int length)
        {
            // A negative count throws when the array is created, and 0 gives an empty array.
            string[] names = new string[length];
            int i = 0;

            while (i < length)
                names[i++] = EnglishName(nameLength);

            return names;
        }

        public static string ChineseName(int length)
        {
            // Lengths of 0 or less give an empty string, and lengths above 3 are cut to 3, so
            // names have one to three characters.
            if (length <= 0) return string.Empty;

            //暂时不支持过长名字，因收录名字数据不足
            if (length > 3) length = 3;

            StringBuilder name = new StringBuilder();

            // The family name is one character picked at index CommonRandom.Next(300) from
            // MostFamilyNames with its | separators removed. Later characters come from
            // MostChineseChars.
            name.Append(StringResource.MostFamilyNames.Replace("|", "").ToCharArray()[CommonRandom.Next(300)]);

            for (int i = 1; i < length; i++)
                name.Append(StringResource.MostChineseChars[CommonRandom.Next(3755)]);

            return name.ToString();
        }

        public static string[] ChineseNames(int length)
        {
            string[] names = new string[length];
            int i = 0;

            // CommonRandom.Next(2, 4) sets each name's length, which is passed to ChineseName.
            while (i < length)
                names[i++] = ChineseName(CommonRandom.Next(2, 4));

            return names;
        }

        public static string EnglishInsignificanceSentence()
        {
            StringBuilder str = new StringBuilder();
            // This overload fixes the length range at Next(20, 30). The min, max overload passes
            // its bounds straight to CommonRandom.Next.
            int length = CommonRandom.Next(20, 30);

            for (int i = 0; i < length; i++)
                str.Append((char)CommonRandom.Next(97, 123));

            return str.ToString();
        }

        public static string EnglishInsignificanceSentence(int min, int max)
        {
            StringBuilder str = new StringBuilder();
            int length = CommonRandom.Next(min, max);

            for (int i = 0; i < length; i++)
                str.Append((char)CommonRandom.Next(97, 123));

            return str.ToString();
        }

        public static string[] EnglishInsignificanceSentences(int length)
        {
            string[] sentences = new string[length];
            int i = 0;

            while (i < length)
                sentences[i++] = EnglishInsignificanceSentence();

            return sentences;
        }

        public static string[] EnglishInsignificanceSentences(int length, int min, int max)
        {
            string[] sentences = new string[length];
            int i = 0;

            while (i < length)
                sentences[i++] = EnglishInsignificanceSentence(min, max);

            return sentences;
        }

        public static string ChineseInsignificanceSentence()
        {
            // Each character comes from CommonChineseChars at index CommonRandom.Next(498). Only
            // the character count varies with min and max in the overload below.
            int length = CommonRandom.Next(15, 30);
            StringBuilder chinese = new StringBuilder();

            for (int i = 0; i < length; i++)
                chinese.Append(StringResource.CommonChineseChars[CommonRandom.Next(498)]);

            return chinese.ToString();
        }

        public static string ChineseInsignificanceSentence(int min, int max)
        {
            int length = CommonRandom.Next(min, max);
            StringBuilder chinese = new StringBuilder();

            for (int i = 0; i < length; i++)
                chinese.Append(StringResource.CommonChineseChars[CommonRandom.Next(498)]);

            return chinese.ToString();
        }

        public static string[] ChineseInsignificanceSentences(int length)
        {
            string[] sentences = new string[length];
            int i = 0;

            while (i < length)
                sentences[i++] = ChineseInsignificanceSentence();

            return sentences;
        }

        public static string[] ChineseInsignificanceSentences(int length, int min, int max)
        {
            string[] sentences = new string[length];
            int i = 0;

            while (i < length)
                sentences[i++] = ChineseInsignificanceSentence(min, max);

            return sentences;
        }
    }
}
