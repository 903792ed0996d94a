/*
 * Supplies fixed character sets, Chinese uppercase digits and money units, text dictionaries read
 * through Binary from the ElleRa.dll file, and a table from integer codes to pinyin syllables, all
 * as static read-only properties. The character sets are literals, so every read returns the same
 * interned string at no cost. The dictionary properties and PinyinHash do real work on every read
 * and cache nothing, so callers that use them repeatedly should keep the result. ChineseNumber and
 * ChineseUnit are meant to be indexed together when writing amounts in uppercase Chinese.
 */
using System;
using System.Collections;
using System.Data.OracleClient;
using System.IO.Compression;
using System.Text;
using System.Web;
using System.Web.UI;
using ElleRa.Base.IO;

namespace ElleRa.Base.Resource
{
    /// <summary>
    /// 提供处理常用字符串的公共方法。
    /// </summary>
    public sealed class StringResource
    {
        #region 常量
        /// <summary>
        /// 数字。
        /// </summary>
        public static string Numbers
        {
            // Index equals digit value, so Numbers[c - '0'] maps a digit character back to itself;
            // for '7', 55 - 48 = 7 gives '7'.
            get
            {
                return "0123456789";
            }
        }
        
        /// <summary>
        /// 小写字母。
        /// </summary>
        public static string LowerChars
        {
            get
            {
                // The 26 letters in alphabetical order, so LowerChars[c - 'a'] recovers a
                // lowercase letter; 'c' - 'a' = 2 gives 'c'.
                return "abcdefghijklmnopqrstuvwxyz";
            }
        }

        /// <summary>
        /// 直线。
        /// </summary>
        public static string Line
        {
            get
            {
                // A fixed run of dashes used as a separator line in text output.
                return "-----------------------------------------------------------------------------------------------------------------------------------------";
            }
        }

        /// <summary>
        /// 大写字母。
        /// </summary>
        public static string UpperChars
        {
            get
            {
                // Same order as LowerChars, so UpperChars[i] and LowerChars[i] are the two cases
                // of one letter.
                return "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            }
        }
        
        /// <summary>
        /// 大写字母加小写字母。
        /// </summary>
        public static string Chars
        {
            get
            {
                // UpperChars followed by LowerChars, 52 characters; index 0 is 'A', 25 is 'Z', 26
                // is 'a'.
                return "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
            }
        }

        /// <summary>
        /// 数字大写字母小写字母。
        /// </summary>
        public static string NumbersAndChars
        {
            get
            {
                // Numbers, UpperChars and LowerChars joined in that order, 62 characters; index 9
                // is '9', 10 is 'A', 36 is 'a', 61 is 'z'.
                return "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
            }
        }

        /// <summary>
        /// 大写数字。
        /// </summary>
        public static string ChineseNumber
        {
            get
            {
                // Ten characters in digit order, so ChineseNumber[d] is the uppercase form of
                // digit d; for the character '5', '5' - '0' = 5 gives 伍, and index 0 gives 零.
                return "零壹贰叁肆伍陆柒捌玖";
            }
        }

        /// <summary>
        /// 大写数字单位。
        /// </summary>
        public static string ChineseUnit
        {
            get
            {
                // Fifteen place units from highest to lowest, ending in 圆角分 for the units, tenths
                // and hundredths places, so digits line up from the right end. Example: 1234.56
                // written as the six digits 123456 takes the last six units, 仟佰拾圆角分, giving
                // 壹仟贰佰叁拾肆圆伍角陆分; the unit for digit i of n is ChineseUnit[15 - n + i]. Thirteen
                // integer digits plus two decimals fill all fifteen places; a longer digit string
                // has no unit for its leading digits and would give a negative index.
                return "万仟佰拾亿仟佰拾万仟佰拾圆角分";
            }
        }
        #endregion

        #region 变量
        /// <summary>
        /// Plain concatenation with no separator added, so the path is right only because
        /// AppDomain.BaseDirectory normally ends with one. The path points into the application's
        /// base directory, not necessarily where the running assembly was loaded from.
        /// </summary>
        public static string AssemblyPath
        {
            get
            {
                return AppDomain.CurrentDomain.BaseDirectory + "ElleRa.dll";
            }
        }

        /// <summary>
        /// 常用汉字字库。
        /// </summary>
        public static string CommonChineseChars
        {
            get
            {
                // Every read calls Binary.ReadAllStringFromBinaryFile again with the assembly
                // path, a resource name and Encoding.Unicode (UTF-16 little-endian); nothing is
                // cached, and the encoding must match the one the stored text was written in, or
                // the characters come back garbled.
                return Binary.ReadAllStringFromBinaryFile(AssemblyPath, "ElleRa.Base.Resource.Persistent.String.CommonChineseChars", Encoding.Unicode);
            }
        }

        /// <summary>
        /// 全部汉字字库。
        /// </summary>
        public static string MostChineseChars
        {
            get
            {
                // Same read as CommonChineseChars with a different resource name; the result is
                // the larger dictionary, so repeated reads cost more and the returned string is
                // worth keeping.
                return Binary.ReadAllStringFromBinaryFile(AssemblyPath, "ElleRa.Base.Resource.Persistent.String.MostChineseChars", Encoding.Unicode);
            }
        }

        /// <summary>
        /// 最常用姓氏字库。
        /// </summary>
        public static string MostFamilyNames
        {
            get
            {
                // Same uncached read with its own resource name; only the name passed to Binary
                // differs from the properties around it.
                return Binary.ReadAllStringFromBinaryFile(AssemblyPath, "ElleRa.Base.Resource.Persistent.String.MostFamilyNames", Encoding.Unicode);
            }
        }

        /// <summary>
        /// 复姓字库。
        /// </summary>
        public static string CompoundSurname
        {
            get
            {
                // Same uncached read with its own resource name; the surnames come back as one
                // string in the form Binary returns it.
                return Binary.ReadAllStringFromBinaryFile(AssemblyPath, "ElleRa.Base.Resource.Persistent.String.CompoundSurname", Encoding.Unicode);
            }
        }

        /// <summary>
        /// 汉字编码对应拼音的哈希表。
        /// </summary>
        public static Hashtable PinyinHash
        {
            // Each read builds a new Hashtable of 397 entries, so callers in a loop should keep
            // one instance, and a caller may change the table it gets without affecting other
            // readers. Keys are boxed Int32 values: lookups must pass an int, because a boxed
            // short or long with the same numeric value does not compare equal and finds nothing.
            get
            {
                // Built with no initial capacity, so the table grows several times while being
                // filled; this repeats on every read.
                Hashtable hash = new Hashtable();
                // Keys are added in strictly ascending order from -20319 to -10247, but Hashtable
                // does not keep insertion order, so a caller that needs the keys in order must
                // sort them. The keys are sparse: an exact lookup finds only these values, and any
                // integer between two keys has no entry. Add throws ArgumentException on a
                // repeated key, so an edit that duplicates a key makes every read of this property
                // throw.
                hash.Add(-20319, "a");
                hash.Add(-20317, "ai");
                hash.Add(-20304, "an");
                hash.Add(-20295, "ang");
                hash.Add(-20292, "ao");
                // From here most values start with a capital letter, while the syllables that
                // begin with a vowel (a, ai, an, ang, ao, e, en, er, o, ou) are all lowercase, so
                // text joined from these values has mixed case unless the caller normalizes it.
                hash.Add(-20283, "Ba");
                hash.Add(-20265, "Bai");
                hash.Add(-20257, "Ban");
                hash.Add(-20242, "Bang");
                hash.Add(-20230, "Bao");
                hash.Add(-20051, "Bei");
                hash.Add(-20036, "Ben");
                hash.Add(-20032, "Beng");
                hash.Add(-20026, "Bi");
                hash.Add(-20002, "Bian");
                hash.Add(-19990, "Biao");
                hash.Add(-19986, "Bie");
                hash.Add(-19982, "Bin");
                hash.Add(-19976, "Bing");
                hash.Add(-19805, "Bo");
                hash.Add(-19784, "Bu");
                hash.Add(-19775, "Ca");
                hash.Add(-19774, "Cai");
                hash.Add(-19763, "Can");
                hash.Add(-19756, "Cang");
                hash.Add(-19751, "Cao");
                hash.Add(-19746, "Ce");
                hash.Add(-19741, "Ceng");
                hash.Add(-19739, "Cha");
                hash.Add(-19728, "Chai");
                hash.Add(-19725, "Chan");
                hash.Add(-19715, "Chang");
                hash.Add(-19540, "Chao");
                hash.Add(-19531, "Che");
                hash.Add(-19525, "Chen");
                hash.Add(-19515, "Cheng");
                hash.Add(-19500, "Chi");
                hash.Add(-19484, "Chong");
                hash.Add(-19479, "Chou");
                hash.Add(-19467, "Chu");
                hash.Add(-19289, "Chuai");
                hash.Add(-19288, "Chuan");
                hash.Add(-19281, "Chuang");
                hash.Add(-19275, "Chui");
                hash.Add(-19270, "Chun");
                hash.Add(-19263, "Chuo");
                hash.Add(-19261, "Ci");
                hash.Add(-19249, "Cong");
                hash.Add(-19243, "Cou");
                hash.Add(-19242, "Cu");
                hash.Add(-19238, "Cuan");
                hash.Add(-19235, "Cui");
                hash.Add(-19227, "Cun");
                hash.Add(-19224, "Cuo");
                hash.Add(-19218, "Da");
                hash.Add(-19212, "Dai");
                hash.Add(-19038, "Dan");
                hash.Add(-19023, "Dang");
                hash.Add(-19018, "Dao");
                hash.Add(-19006, "De");
                hash.Add(-19003, "Deng");
                hash.Add(-18996, "Di");
                hash.Add(-18977, "Dian");
                hash.Add(-18961, "Diao");
                hash.Add(-18952, "Die");
                hash.Add(-18783, "Ding");
                hash.Add(-18774, "Diu");
                hash.Add(-18773, "Dong");
                hash.Add(-18763, "Dou");
                hash.Add(-18756, "Du");
                hash.Add(-18741, "Duan");
                hash.Add(-18735, "Dui");
                hash.Add(-18731, "Dun");
                hash.Add(-18722, "Duo");
                // Lowercase like the other vowel-initial syllables; e, en and er sit on three
                // consecutive keys close together.
                hash.Add(-18710, "e");
                hash.Add(-18697, "en");
                hash.Add(-18696, "er");
                hash.Add(-18526, "Fa");
                hash.Add(-18518, "Fan");
                hash.Add(-18501, "Fang");
                hash.Add(-18490, "Fei");
                hash.Add(-18478, "Fen");
                hash.Add(-18463, "Feng");
                hash.Add(-18448, "Fo");
                hash.Add(-18447, "Fou");
                hash.Add(-18446, "Fu");
                hash.Add(-18239, "Ga");
                hash.Add(-18237, "Gai");
                hash.Add(-18231, "Gan");
                hash.Add(-18220, "Gang");
                hash.Add(-18211, "Gao");
                hash.Add(-18201, "Ge");
                hash.Add(-18184, "Gei");
                hash.Add(-18183, "Gen");
                hash.Add(-18181, "Geng");
                hash.Add(-18012, "Gong");
                hash.Add(-17997, "Gou");
                hash.Add(-17988, "Gu");
                hash.Add(-17970, "Gua");
                hash.Add(-17964, "Guai");
                hash.Add(-17961, "Guan");
                hash.Add(-17950, "Guang");
                hash.Add(-17947, "Gui");
                hash.Add(-17931, "Gun");
                hash.Add(-17928, "Guo");
                hash.Add(-17922, "Ha");
                hash.Add(-17759, "Hai");
                hash.Add(-17752, "Han");
                hash.Add(-17733, "Hang");
                hash.Add(-17730, "Hao");
                hash.Add(-17721, "He");
                hash.Add(-17703, "Hei");
                hash.Add(-17701, "Hen");
                hash.Add(-17697, "Heng");
                hash.Add(-17692, "Hong");
                hash.Add(-17683, "Hou");
                hash.Add(-17676, "Hu");
                hash.Add(-17496, "Hua");
                hash.Add(-17487, "Huai");
                hash.Add(-17482, "Huan");
                hash.Add(-17468, "Huang");
                hash.Add(-17454, "Hui");
                hash.Add(-17433, "Hun");
                hash.Add(-17427, "Huo");
                hash.Add(-17417, "Ji");
                hash.Add(-17202, "Jia");
                hash.Add(-17185, "Jian");
                hash.Add(-16983, "Jiang");
                hash.Add(-16970, "Jiao");
                hash.Add(-16942, "Jie");
                hash.Add(-16915, "Jin");
                hash.Add(-16733, "Jing");
                hash.Add(-16708, "Jiong");
                hash.Add(-16706, "Jiu");
                hash.Add(-16689, "Ju");
                hash.Add(-16664, "Juan");
                hash.Add(-16657, "Jue");
                hash.Add(-16647, "Jun");
                hash.Add(-16474, "Ka");
                hash.Add(-16470, "Kai");
                hash.Add(-16465, "Kan");
                hash.Add(-16459, "Kang");
                hash.Add(-16452, "Kao");
                hash.Add(-16448, "Ke");
                hash.Add(-16433, "Ken");
                hash.Add(-16429, "Keng");
                hash.Add(-16427, "Kong");
                hash.Add(-16423, "Kou");
                hash.Add(-16419, "Ku");
                hash.Add(-16412, "Kua");
                hash.Add(-16407, "Kuai");
                hash.Add(-16403, "Kuan");
                hash.Add(-16401, "Kuang");
                hash.Add(-16393, "Kui");
                hash.Add(-16220, "Kun");
                hash.Add(-16216, "Kuo");
                hash.Add(-16212, "La");
                hash.Add(-16205, "Lai");
                hash.Add(-16202, "Lan");
                hash.Add(-16187, "Lang");
                hash.Add(-16180, "Lao");
                hash.Add(-16171, "Le");
                hash.Add(-16169, "Lei");
                hash.Add(-16158, "Leng");
                hash.Add(-16155, "Li");
                hash.Add(-15959, "Lia");
                hash.Add(-15958, "Lian");
                hash.Add(-15944, "Liang");
                hash.Add(-15933, "Liao");
                hash.Add(-15920, "Lie");
                hash.Add(-15915, "Lin");
                hash.Add(-15903, "Ling");
                hash.Add(-15889, "Liu");
                hash.Add(-15878, "Long");
                hash.Add(-15707, "Lou");
                hash.Add(-15701, "Lu");
                // The vowel ü is written as v in Lv and Nv, but as u in Lue and Nue, so matching
                // against other spellings must allow both forms.
                hash.Add(-15681, "Lv");
                hash.Add(-15667, "Luan");
                hash.Add(-15661, "Lue");
                hash.Add(-15659, "Lun");
                hash.Add(-15652, "Luo");
                hash.Add(-15640, "Ma");
                hash.Add(-15631, "Mai");
                hash.Add(-15625, "Man");
                hash.Add(-15454, "Mang");
                hash.Add(-15448, "Mao");
                hash.Add(-15436, "Me");
                hash.Add(-15435, "Mei");
                hash.Add(-15419, "Men");
                hash.Add(-15416, "Meng");
                hash.Add(-15408, "Mi");
                hash.Add(-15394, "Mian");
                hash.Add(-15385, "Miao");
                hash.Add(-15377, "Mie");
                hash.Add(-15375, "Min");
                hash.Add(-15369, "Ming");
                hash.Add(-15363, "Miu");
                hash.Add(-15362, "Mo");
                hash.Add(-15183, "Mou");
                hash.Add(-15180, "Mu");
                hash.Add(-15165, "Na");
                hash.Add(-15158, "Nai");
                hash.Add(-15153, "Nan");
                hash.Add(-15150, "Nang");
                hash.Add(-15149, "Nao");
                hash.Add(-15144, "Ne");
                hash.Add(-15143, "Nei");
                hash.Add(-15141, "Nen");
                hash.Add(-15140, "Neng");
                hash.Add(-15139, "Ni");
                hash.Add(-15128, "Nian");
                hash.Add(-15121, "Niang");
                hash.Add(-15119, "Niao");
                hash.Add(-15117, "Nie");
                hash.Add(-15110, "Nin");
                hash.Add(-15109, "Ning");
                hash.Add(-14941, "Niu");
                hash.Add(-14937, "Nong");
                hash.Add(-14933, "Nu");
                hash.Add(-14930, "Nv");
                hash.Add(-14929, "Nuan");
                hash.Add(-14928, "Nue");
                hash.Add(-14926, "Nuo");
                // o and ou are the last lowercase values; every later value is capitalized.
                hash.Add(-14922, "o");
                hash.Add(-14921, "ou");
                hash.Add(-14914, "Pa");
                hash.Add(-14908, "Pai");
                hash.Add(-14902, "Pan");
                hash.Add(-14894, "Pang");
                hash.Add(-14889, "Pao");
                hash.Add(-14882, "Pei");
                hash.Add(-14873, "Pen");
                hash.Add(-14871, "Peng");
                hash.Add(-14857, "Pi");
                hash.Add(-14678, "Pian");
                hash.Add(-14674, "Piao");
                hash.Add(-14670, "Pie");
                hash.Add(-14668, "Pin");
                hash.Add(-14663, "Ping");
                hash.Add(-14654, "Po");
                hash.Add(-14645, "Pu");
                hash.Add(-14630, "Qi");
                hash.Add(-14594, "Qia");
                hash.Add(-14429, "Qian");
                hash.Add(-14407, "Qiang");
                hash.Add(-14399, "Qiao");
                hash.Add(-14384, "Qie");
                hash.Add(-14379, "Qin");
                hash.Add(-14368, "Qing");
                hash.Add(-14355, "Qiong");
                hash.Add(-14353, "Qiu");
                hash.Add(-14345, "Qu");
                hash.Add(-14170, "Quan");
                hash.Add(-14159, "Que");
                hash.Add(-14151, "Qun");
                hash.Add(-14149, "Ran");
                hash.Add(-14145, "Rang");
                hash.Add(-14140, "Rao");
                hash.Add(-14137, "Re");
                hash.Add(-14135, "Ren");
                hash.Add(-14125, "Reng");
                hash.Add(-14123, "Ri");
                hash.Add(-14122, "Rong");
                hash.Add(-14112, "Rou");
                hash.Add(-14109, "Ru");
                hash.Add(-14099, "Ruan");
                hash.Add(-14097, "Rui");
                hash.Add(-14094, "Run");
                hash.Add(-14092, "Ruo");
                hash.Add(-14090, "Sa");
                hash.Add(-14087, "Sai");
                hash.Add(-14083, "San");
                hash.Add(-13917, "Sang");
                hash.Add(-13914, "Sao");
                hash.Add(-13910, "Se");
                hash.Add(-13907, "Sen");
                hash.Add(-13906, "Seng");
                hash.Add(-13905, "Sha");
                hash.Add(-13896, "Shai");
                hash.Add(-13894, "Shan");
                hash.Add(-13878, "Shang");
                hash.Add(-13870, "Shao");
                hash.Add(-13859, "She");
                hash.Add(-13847, "Shen");
                hash.Add(-13831, "Sheng");
                hash.Add(-13658, "Shi");
                hash.Add(-13611, "Shou");
                hash.Add(-13601, "Shu");
                hash.Add(-13406, "Shua");
                hash.Add(-13404, "Shuai");
                hash.Add(-13400, "Shuan");
                hash.Add(-13398, "Shuang");
                hash.Add(-13395, "Shui");
                hash.Add(-13391, "Shun");
                hash.Add(-13387, "Shuo");
                hash.Add(-13383, "Si");
                hash.Add(-13367, "Song");
                hash.Add(-13359, "Sou");
                hash.Add(-13356, "Su");
                hash.Add(-13343, "Suan");
                hash.Add(-13340, "Sui");
                hash.Add(-13329, "Sun");
                hash.Add(-13326, "Suo");
                hash.Add(-13318, "Ta");
                hash.Add(-13147, "Tai");
                hash.Add(-13138, "Tan");
                hash.Add(-13120, "Tang");
                hash.Add(-13107, "Tao");
                hash.Add(-13096, "Te");
                hash.Add(-13095, "Teng");
                hash.Add(-13091, "Ti");
                hash.Add(-13076, "Tian");
                hash.Add(-13068, "Tiao");
                hash.Add(-13063, "Tie");
                hash.Add(-13060, "Ting");
                hash.Add(-12888, "Tong");
                hash.Add(-12875, "Tou");
                hash.Add(-12871, "Tu");
                hash.Add(-12860, "Tuan");
                hash.Add(-12858, "Tui");
                hash.Add(-12852, "Tun");
                hash.Add(-12849, "Tuo");
                hash.Add(-12838, "Wa");
                hash.Add(-12831, "Wai");
                hash.Add(-12829, "Wan");
                hash.Add(-12812, "Wang");
                hash.Add(-12802, "Wei");
                hash.Add(-12607, "Wen");
                hash.Add(-12597, "Weng");
                hash.Add(-12594, "Wo");
                hash.Add(-12585, "Wu");
                hash.Add(-12556, "Xi");
                hash.Add(-12359, "Xia");
                hash.Add(-12346, "Xian");
                hash.Add(-12320, "Xiang");
                hash.Add(-12300, "Xiao");
                hash.Add(-12120, "Xie");
                hash.Add(-12099, "Xin");
                hash.Add(-12089, "Xing");
                hash.Add(-12074, "Xiong");
                hash.Add(-12067, "Xiu");
                hash.Add(-12058, "Xu");
                hash.Add(-12039, "Xuan");
                hash.Add(-11867, "Xue");
                hash.Add(-11861, "Xun");
                hash.Add(-11847, "Ya");
                hash.Add(-11831, "Yan");
                hash.Add(-11798, "Yang");
                hash.Add(-11781, "Yao");
                hash.Add(-11604, "Ye");
                hash.Add(-11589, "Yi");
                hash.Add(-11536, "Yin");
                hash.Add(-11358, "Ying");
                hash.Add(-11340, "Yo");
                hash.Add(-11339, "Yong");
                hash.Add(-11324, "You");
                hash.Add(-11303, "Yu");
                hash.Add(-11097, "Yuan");
                hash.Add(-11077, "Yue");
                hash.Add(-11067, "Yun");
                hash.Add(-11055, "Za");
                hash.Add(-11052, "Zai");
                hash.Add(-11045, "Zan");
                hash.Add(-11041, "Zang");
                hash.Add(-11038, "Zao");
                hash.Add(-11024, "Ze");
                hash.Add(-11020, "Zei");
                hash.Add(-11019, "Zen");
                hash.Add(-11018, "Zeng");
                hash.Add(-11014, "Zha");
                hash.Add(-10838, "Zhai");
                hash.Add(-10832, "Zhan");
                hash.Add(-10815, "Zhang");
                hash.Add(-10800, "Zhao");
                hash.Add(-10790, "Zhe");
                hash.Add(-10780, "Zhen");
                hash.Add(-10764, "Zheng");
                hash.Add(-10587, "Zhi");
                hash.Add(-10544, "Zhong");
                hash.Add(-10533, "Zhou");
                hash.Add(-10519, "Zhu");
                hash.Add(-10331, "Zhua");
                hash.Add(-10329, "Zhuai");
                hash.Add(-10328, "Zhuan");
                hash.Add(-10322, "Zhuang");
                hash.Add(-10315, "Zhui");
                hash.Add(-10309, "Zhun");
                hash.Add(-10307, "Zhuo");
                hash.Add(-10296, "Zi");
                hash.Add(-10281, "Zong");
                hash.Add(-10274, "Zou");
                hash.Add(-10270, "Zu");
                hash.Add(-10262, "Zuan");
                hash.Add(-10260, "Zui");
                hash.Add(-10256, "Zun");
                hash.Add(-10254, "Zuo");
                // The final entry has the largest key, -10247, and the two-letter value Zz;
                // integers above it have no entry.
                hash.Add(-10247, "Zz");
                // The caller receives a fresh table; no copy is kept here, so the next read starts
                // over.
                return hash;
            }
        }
        #endregion
    }
}
