/*
 * Converts between flat delimited strings and int arrays, int-keyed dictionaries and string
 * dictionaries, and also between strings and UTF-8 byte arrays. Each serializer writes every
 * element followed by the caller's separator, then removes the final separator. Dictionary entries
 * join key and value with '=' for numeric maps or '_' for string maps. The parsers split on the
 * caller's separator first and then on the pair separator, so the separator passed in must differ
 * from the pair separator. Malformed records are reported through EditorDebugError.AnyError and
 * skipped, or replaced by zero in int arrays; null or empty input gives empty results, except the
 * byte-array serializer, which returns null.
 */
using System;
using System.Collections.Generic;
using System.Text;


//конвертирует и комбинирует данные
public class CombineAndParserData
{
    //========================================================================
    //======================System Data=======================================

    public static bool UseLog = false;

    //первый более высокий уровень сепаратора
    public const char oS = ';';
    //второй более низкий уровень сепаратора
    public const char iS = '|';
    //первый основной сепаратор для словаря(Dictionary) в паре с int, int
    const char betweenSeparator_int_int_Dict = '=';
    //первый основной сепаратор для словаря(Dictionary) в паре с String, String (ключ и значение разделены этим сепаратором)
    const char betweenSeparator_str_str_Dict = '_';

    //====================Convert============

    //====массив int

    public static string Convert_IntA_ToString(int[] incomeMass, char separator)
    {
        // Null and empty arrays both yield string.Empty, so they serialize the same and both parse
        // back to an empty array.
        if (incomeMass != null && incomeMass.Length != 0)
        {
            StringBuilder sb = new StringBuilder();

            // Each element is followed by the separator; e.g. [1,2,3] with ';' builds "1;2;3;"
            // before the trim.
            for (int i = 0; i < incomeMass.Length; i++)
            {
                sb.Append(incomeMass[i]);
                sb.Append(separator);
            }
            //очень важный метод удаляет последний символ так, как нам не нужно
            //окончательное сепарирование после последнего значения
            sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }
        return string.Empty;
    }

    //==== Dict (int, int)
    public static string Convert_iiDict_ToString(Dictionary<int, int> innerDict, char separator)
    {
        if (innerDict != null && innerDict.Count != 0)
        {
            StringBuilder sb = new StringBuilder();

            // Pair order follows the dictionary's key enumeration; e.g. {5:7, 9:2} with '|' gives
            // "5=7|9=2" once the trailing '|' is trimmed.
            foreach (int i in innerDict.Keys)
            {
                sb.Append(i);
                sb.Append(betweenSeparator_int_int_Dict);
                sb.Append(innerDict[i]);
                sb.Append(separator);
            }

            // Count is nonzero here, so at least one separator was appended and this drops exactly
            // that last one.
            sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }
        return string.Empty;
    }
    /// <summary>
    /// Shorthand that forwards both arguments to Convert_iiDict_ToString.
    /// </summary>
    public static string CiiDTS(Dictionary<int, int> incomeDict, char separator) { return Convert_iiDict_ToString(incomeDict, separator); }

    //=========конвертируем из Строки в какую то определнную структуру
    public static int[] ConvertStringTo_IA(string inputString, char separator)
    {
        if (!string.IsNullOrEmpty(inputString))
        {
            // Split returns one entry per element, including empty ones from doubled or trailing
            // separators; those fail conversion and become 0.
            string[] str = inputString.Split(separator);
            int[] result = new int[str.Length];

            for (int i = 0; i < str.Length; i++)
            {
                // Only FormatException is caught; e.g. "4;x;6" gives [4,0,6], while a number
                // outside int range throws OverflowException to the caller.
                try { result[i] = Convert.ToInt32(str[i]); }
                catch (FormatException e) { EditorDebugError.AnyError(typeof(CombineAndParserData), e.ToString(), false); result[i] = 0; }
            }
            return result;
        }
        // Returns a new empty array rather than null, so callers can read Length directly.
        return new int[0];
    }
    public static Dictionary<int, int> ConvertStringTo_iiDict(string inputString, char separator)
    {
        // Created before the input check, so null or empty input returns an empty dictionary,
        // never null.
        Dictionary<int, int> result = new Dictionary<int, int>();
        if (!string.IsNullOrEmpty(inputString))
        {
            string[] str = inputString.Split(separator);

            foreach (string s in str)
            {
                string[] recordString = s.Split(betweenSeparator_int_int_Dict);

                // A record without exactly one '=' is reported and skipped; e.g. "1=2;3;4=5" gives
                // {1:2, 4:5}. A repeated key makes Add throw ArgumentException, and non-numeric
                // parts throw FormatException; neither is caught here.
                if (recordString.Length != 2) EditorDebugError.AnyError(typeof(CombineAndParserData), "record(key=value) is null", false);
                else result.Add(Convert.ToInt32(recordString[0]), Convert.ToInt32(recordString[1]));                
            }
        }
        return result;
    }
    //convert to Int
    public static int StrToInt(string arg0, int arg1) { return string.IsNullOrEmpty(arg0) ? arg1 : Convert.ToInt32(arg0); }
    //convert to Float
    public static float StrToFloat(string arg0, float arg1) { return string.IsNullOrEmpty(arg0) ? arg1 : Convert.ToSingle(arg0); }
    //convert to Long
    public static long StrToLong(string arg0, long arg1) { return string.IsNullOrEmpty(arg0) ? arg1 : Convert.ToInt64(arg0); }

    /// <summary>
    /// Same record format as ConvertStringTo_iiDict, but values are parsed as long, matching
    /// Convert_ilDict_ToString; e.g. "1=5000000000" gives {1:5000000000}.
    /// </summary>
    public static Dictionary<int, long> ConvertStringTo_int_long_Dictionary(string inputString, char separator)
    {
        Dictionary<int, long> result = new Dictionary<int, long>();
        if (!string.IsNullOrEmpty(inputString))
        {
            string[] str = inputString.Split(separator);

            foreach (string s in str)
            {
                string[] recordString = s.Split(betweenSeparator_int_int_Dict);

                // Keys still go through Convert.ToInt32, so only the value side accepts the wider
                // range.
                if (recordString.Length != 2) EditorDebugError.AnyError(typeof(CombineAndParserData), "record(key=value) is null", false);
                else result.Add(Convert.ToInt32(recordString[0]), Convert.ToInt64(recordString[1]));
            }
        }
        return result;
    }

    //==== Dict (int, long)
    public static string Convert_ilDict_ToString(Dictionary<int, long> innerDict, char separator)
    {
        if (innerDict != null && innerDict.Count != 0)
        {
            StringBuilder sb = new StringBuilder();

            // Writes the same "key=value" layout as the int,int version, so
            // ConvertStringTo_int_long_Dictionary can read it back.
            foreach (int i in innerDict.Keys)
            {
                sb.Append(i);
                sb.Append(betweenSeparator_int_int_Dict);
                sb.Append(innerDict[i]);
                sb.Append(separator);
            }

            sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }
        return string.Empty;
    }



    //============== конвертация на ходу, из string в какую то другую структуру
    public static Dictionary<int, int> CSTiiD(string inputString, char separator) { return ConvertStringTo_iiDict(inputString, separator); }



    //=============Dictionary <string, string>

    public static string Convert_ssDict_ToString(Dictionary<string, string> innerDict, char separator)
    {
        if (innerDict != null && innerDict.Count != 0)
        {
            StringBuilder sb = new StringBuilder();

            // Key and value are joined with '_', so a key or value containing '_' splits into more
            // than two parts when parsed, and that record is skipped.
            foreach (string i in innerDict.Keys)
            {
                sb.Append(i);
                sb.Append(betweenSeparator_str_str_Dict);
                sb.Append(innerDict[i]);
                sb.Append(separator);
            }

            sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds the same text as Convert_ssDict_ToString, then encodes it as UTF-8.
    /// </summary>
    public static byte[] Convert_ssDict_To_bA(Dictionary<string, string> innerDict, char separator)
    {
        if (innerDict != null && innerDict.Count != 0)
        {
            StringBuilder sb = new StringBuilder();

            foreach (string i in innerDict.Keys)
            {
                sb.Append(i);
                sb.Append(betweenSeparator_str_str_Dict);
                sb.Append(innerDict[i]);
                sb.Append(separator);
            }

            sb.Remove(sb.Length - 1, 1);

            return Encoding.UTF8.GetBytes(sb.ToString());
        }
        // Unlike the string version, null or empty input returns null here instead of an empty
        // value.
        return null;
    }

    public static Dictionary<string, string> ConvertStringTo_ssDict(string inputString, char separator)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(inputString))
        {
            string[] str = inputString.Split(separator);

            foreach (string s in str)
            {
                // e.g. "hp_10;name_A" with ';' gives {hp:"10", name:"A"}.
                string[] recordString = s.Split(betweenSeparator_str_str_Dict);

                // A repeated key makes Add throw ArgumentException, which is not caught.
                if (recordString.Length != 2) EditorDebugError.AnyError(typeof(CombineAndParserData), "record(key=value) is null", false);
                else result.Add(recordString[0], recordString[1]);
            }
        }
        return result;
    }

    /// <summary>
    /// Decodes UTF-8, then parses exactly like ConvertStringTo_ssDict, so it reverses
    /// Convert_ssDict_To_bA and turns that method's null result into an empty dictionary.
    /// </summary>
    public static Dictionary<string, string> Convert_bATo_ssDict(byte[] inMassByte, char separator)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        string inputString;

        if (inMassByte != null && inMassByte.Length != 0)
        {
            inputString = Encoding.UTF8.GetString(inMassByte);
        }
        else
        {
            inputString = string.Empty;
        }

        if (!string.IsNullOrEmpty(inputString))
        {
            string[] str = inputString.Split(separator);

            foreach (string s in str)
            {
                string[] recordString = s.Split(betweenSeparator_str_str_Dict);

                if (recordString.Length != 2) EditorDebugError.AnyError(typeof(CombineAndParserData), "record(key=value) is null", false);
                else result.Add(recordString[0], recordString[1]);
            }
        }
        return result;
    }
    



    //==========Работа с двоичным файлом===========
    public static byte[] StringToMassByte(string inStr) { return Encoding.UTF8.GetBytes(inStr.ToString()); }
    /// <summary>
    /// UTF-8 counterpart of StringToMassByte; a null array makes Encoding.GetString throw
    /// ArgumentNullException.
    /// </summary>
    public static string MassByteToString(byte[] inMassByte) { return Encoding.UTF8.GetString(inMassByte); }
}
