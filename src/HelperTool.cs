/*
 * Static helpers shared across the game: Transform subtree search, loading and instantiating from
 * Resources, conversion between world positions and grid cells, duration formatting, sound gating
 * on GameData settings, MD5 hex hashing, form-style URL encoding and decoding, and a flat
 * string-only JSON writer and reader. The encoder works on bytes, escaping each unsafe byte as %xx
 * and each space as '+'. The decoder reverses this through the private UrlDecoder buffer, so runs
 * of %xx bytes are decoded together by the chosen encoding. Apart from three separator characters,
 * the class holds no state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;

public static class HelperTool {

    /// <summary>
    /// Separator characters used only by GetJsonString.
    /// </summary>
    private static char Quote = '"';
    private static char Colon = ':';
    private static char Comma = ',';
    /// <summary>
    /// Transform获取所有子类
    /// </summary>
    /// <param name="parent">父类</param>
    /// <param name="contain_self">是否包含自己</param>
    /// <returns></returns>
    public static List<Transform> GetChildrenTransform(this Transform parent, bool contain_self)
    {
        // Collects the whole subtree, not just the direct children. With contain_self the parent
        // comes first, followed by the descendants in the order the private overload adds them.
        List<Transform> list = new List<Transform>();

        if (contain_self)
        {
            list.Add(parent);
        }
        GetChildrenTransform(list, parent);

        return list;

    }

    /// <summary>
    /// Recurses depth-first and adds each child after its own descendants. For P with child A,
    /// whose child is B, the list gains B and then A.
    /// </summary>
    private static void GetChildrenTransform(List<Transform> list, Transform parent)
    {

        int count = parent.GetChildCount();

        for (int i = 0; i < count; i++)
        {
            Transform child = parent.GetChild(i);
            GetChildrenTransform(list, child);
            list.Add(child);
        }

    }

    /// <summary>
    /// Returns the first Transform in list order whose name matches exactly, or null. On a list
    /// from GetChildrenTransform, a descendant is found before a same-named ancestor.
    /// </summary>
    public static Transform FindChildTransform(this List<Transform> children, string name)
    {
        foreach (Transform child in children)
        {
            if (child.name == name)
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Array form of the same first-match search; returns null when nothing matches.
    /// </summary>
    public static Transform FindChildTransform(Transform[] children, string name)
    {
        foreach (Transform child in children)
        {
            if (child.name == name)
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Loads a TextAsset by Resources path (without extension) and returns its text. Resources.Load
    /// yields null for a missing path, so the .text access then throws.
    /// </summary>
    public static string LoadTextAsset(string resfile)
    {
        return ((TextAsset)Resources.Load(resfile)).text;
    }

    /// <summary>
    /// The clone is cast to GameObject, so the resource must be a GameObject prefab.
    /// </summary>
    public static GameObject NewGameObject(string resfile)
    {
        return (GameObject)GameObject.Instantiate(Resources.Load(resfile));
    }

    /// <summary>
    /// Same as above, placed at position with identity rotation.
    /// </summary>
    public static GameObject NewGameObject(string resfile, Vector3 position)
    {
        return (GameObject)GameObject.Instantiate(Resources.Load(resfile), position, Quaternion.identity);
    }

    /// <summary>
    /// Clones an already loaded object; the cast requires obj to be a GameObject.
    /// </summary>
    public static GameObject InstanceObject(UnityEngine.Object obj)
    {
        return (GameObject)GameObject.Instantiate(obj);
    }

    public static GameObject InstanceObject(UnityEngine.Object obj, Vector3 position)
    {
        return (GameObject)GameObject.Instantiate(obj, position, Quaternion.identity);
    }

    #region 位置相关

    /// <summary>
    /// 世界坐标转地图50坐标
    /// </summary>
    /// <param name="targetPosi"></param>
    /// <returns></returns>
    public static MAP_CORRD WorldPosiToMap50Corrd(Vector3 targetPosi)
    {
        // Adds 25 so world x from -25 up to 25 maps to cells 0 through 49, with world z read as
        // map y. The cast truncates, so x = 3.7 gives 28.
        MAP_CORRD _corrd = new MAP_CORRD();
        _corrd.x = (int)(targetPosi.x + 25f);
        _corrd.y = (int)(targetPosi.z + 25f);
        return _corrd;
    }
    /// <summary>
    /// 世界坐标转地图200坐标
    /// </summary>
    /// <param name="targetPosi"></param>
    /// <returns></returns>
    public static MAP_CORRD WorldPosiToMap200Corrd(Vector3 targetPosi)
    {
        // Same as the 50 grid with a 100 offset: world x = -99.2 gives cell 0 and x = 0 gives 100.
        MAP_CORRD _corrd = new MAP_CORRD();
        _corrd.x = (int)(targetPosi.x + 100f);
        _corrd.y = (int)(targetPosi.z + 100f);
        return _corrd;
    }
    /// <summary>
    /// 地图50坐标转世界坐标
    /// </summary>
    /// <param name="corrd"></param>
    public static Vector3 Map50CorrdToWorldPosi(MAP_CORRD corrd)
    {
        // Returns the cell centre: cell 0 maps to -24.5 and cell 49 to 24.5. World y stays 0.
        Vector3 posi = Vector3.zero;
        posi.x = corrd.x - 24.5f;
        posi.z = corrd.y - 24.5f;
        return posi;
    }
    /// <summary>
    /// 地图200坐标转世界坐标
    /// </summary>
    /// <param name="corrd"></param>
    public static Vector3 Map200CorrdToWorldPosi(MAP_CORRD corrd)
    {
        // Cell centre on the 200 grid: cell 100 maps to world 0.5.
        Vector3 posi = Vector3.zero;
        posi.x = corrd.x - 99.5f;
        posi.z = corrd.y - 99.5f;
        return posi;
    }
    /// <summary>
    /// 地图400坐标转世界坐标
    /// </summary>
    /// <param name="corrd"></param>
    public static Vector3 Map400CorrdToWorldPosi(MAP_CORRD corrd)
    {
        // Each cell is half a world unit and there is no half-cell offset: cell 200 maps to 0, 201
        // to 0.5, and 0 to -100.
        Vector3 posi = Vector3.zero;
        posi.x = (corrd.x - 200f) / 2f;
        posi.z = (corrd.y - 200f) / 2f;
        return posi;
    }

    #endregion

    #region 数据转换

    /// <summary>
    /// Int类型秒数转换成字符串
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public static string IntSecondsToString(int seconds)
    {
        // Only minutes and seconds are written, and minutes are never split into hours: 125 gives
        // "2m5s", 3700 gives "61m40s" and 45 gives "45s".
        StringBuilder stb = new StringBuilder();

        int i = seconds/60;
        if (i > 0)
        {
            stb.Append(i);
            stb.Append('m');
            seconds = seconds % 60;
        }

        stb.Append(seconds);
        stb.Append('s');

        return stb.ToString();
    }

    /// <summary>
    /// Int类型秒数转换成字符串 DHMS
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public static string IntSecondsToDHString(int seconds)
    {
        StringBuilder stb = new StringBuilder();
        // mode counts the unit positions used. Only the largest non-zero unit and the unit below
        // it are written, and the lower one is omitted when it is zero.
        byte mode = 0;

        int t = seconds / 86400;
        if (t > 0)
        {
            mode++;
            stb.Append(t);
            stb.Append('d');
            seconds = seconds % 86400;
        }

        t = seconds / 3600;
        if (mode == 0)
        {
            if (t > 0)
            {
                mode++;
                stb.Append(t);
                stb.Append('h');
                seconds = seconds % 3600;
            }
        }
        else if (mode == 1)
        {
            // mode advances to 2 even when the hours are zero, so nothing follows days except
            // hours. 90061 gives "1d1h" and 86460 gives "1d".
            mode++;
            if (t > 0)
            {
                stb.Append(t);
                stb.Append('h');
                seconds = seconds % 3600;
            }
        }

        t = seconds / 60;
        if (mode == 0)
        {
            if (t > 0)
            {
                mode++;
                stb.Append(t);
                stb.Append('m');
                seconds = seconds % 60;
            }
        }
        else if (mode == 1)
        {
            // Same rule for minutes after hours: 3661 gives "1h1m" and 3600 gives "1h".
            mode++;
            if (t > 0)
            {
                stb.Append(t);
                stb.Append('m');
                seconds = seconds % 60;
            }
        }

        // Seconds are written alone when nothing larger was written (45 gives "45s", 0 gives
        // "0s"). After minutes they are written only when non-zero: 61 gives "1m1s" and 60 gives
        // "1m".
        if (mode == 0)
        {
            stb.Append(seconds);
            stb.Append('s');
        }
        else if (mode == 1 && seconds > 0)
        {
            stb.Append(seconds);
            stb.Append('s');
        }

        return stb.ToString();
    }

    /// <summary>
    /// Writes every unit from the largest non-zero one down to seconds, zeros included. 90061 gives
    /// "1d1h1m1s", 86400 gives "1d0h0m0s", 3600 gives "1h0m0s" and 45 gives "45s". mode never
    /// exceeds 3, so seconds are always written.
    /// </summary>
    public static string IntSecondsToDHString2(int seconds)
    {
        StringBuilder stb = new StringBuilder();
        byte mode = 0;

        int t = seconds / 86400;
        if (t > 0)
        {
            mode++;
            stb.Append(t);
            stb.Append('d');
            seconds = seconds % 86400;
        }

        t = seconds / 3600;
        if (mode < 2)
        {
            if (mode > 0 || t > 0)
            {
                mode ++;
                stb.Append(t);
                stb.Append('h');
                seconds = seconds % 3600;
            }
        }

        t = seconds / 60;
        if (mode < 3)
        {
            if (mode > 0 || t > 0)
            {
                mode++;
                stb.Append(t);
                stb.Append('m');
                seconds = seconds % 60;
            }
        }

        if (mode < 4)
        {
            stb.Append(seconds);
            stb.Append('s');
        }

        return stb.ToString();
    }

    /// <summary>
    /// 向上取整 float
    /// </summary>
    /// <param name="f"></param>
    /// <returns></returns>
    public static int Ceil(float f)
    {
        return Mathf.CeilToInt(f);
    }

    /// <summary>
    /// 向上取整 double
    /// </summary>
    /// <param name="d"></param>
    /// <returns></returns>
    public static int Ceil(double d)
    {
        // The double is narrowed to float before the ceiling is taken, so it rounds at float
        // precision.
        return Mathf.CeilToInt((float)d);
    }

    #endregion

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="source"></param>
    public static void PlaySound(AudioSource source)
    {
        // Plays only while GameData.IsSoundON is set; otherwise the call does nothing.
        if (GameData.IsSoundON)
        {
            source.Play();
        }
    }

    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="source"></param>
    public static void PlayMusic(AudioSource source)
    {
        // Same gate for music, using GameData.IsMusicON.
        if (GameData.IsMusicON)
        {
            source.Play();
        }
    }

    /// <summary>
    /// 计算字符串的MD5Hex值
    /// </summary>
    /// <param name="sourceStr"></param>
    /// <returns></returns>
    public static string HashToMD5Hex(string sourceStr)
    {
        // Hashes the UTF-8 bytes of the string. Each of the 16 digest bytes becomes two lowercase
        // hex digits, giving 32 characters.
        byte[] bytes = Encoding.UTF8.GetBytes(sourceStr);

        using (MD5CryptoServiceProvider Md5Hash = new MD5CryptoServiceProvider())
        {

            byte[] retVal = Md5Hash.ComputeHash(bytes);

            StringBuilder stb = new StringBuilder();

            for (int i = 0; i < retVal.Length; i++)
            {
                stb.Append(retVal[i].ToString("x2"));
            }
            return stb.ToString();
        }
    }

    /// <summary>
    /// UC UrlEncode
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string UrlEncode(string str)
    {
        // UTF-8 shortcut; a null string returns null.
        if (str == null)
            return (null);

        return UrlEncode(str, Encoding.UTF8);
    }

    /// <summary>
    /// 91 UrlEncode
    /// </summary>
    /// <param name="str"></param>
    /// <param name="e"></param>
    /// <returns></returns>
    public static string UrlEncode(string str, Encoding e)
    {
        if (str == null)
            return (null);

        // The encoded bytes are pure ASCII, so reading them back as ASCII gives the encoded text.
        return System.Text.Encoding.ASCII.GetString(UrlEncodeToBytes(str, e));
    }

    /// <summary>
    /// 91 UrlEncodeToBytes
    /// </summary>
    /// <param name="s"></param>
    /// <param name="e"></param>
    /// <returns></returns>
    public static byte[] UrlEncodeToBytes(string s, Encoding e)
    {
        if (s == null)
            return (null);

        byte[] bytes = e.GetBytes(s);
        // No copy is requested, so the result may be the very array e.GetBytes produced, when
        // nothing needed escaping.
        return UrlEncode(bytes, 0, bytes.Length, false /* alwaysCreateNewReturnValue */);
    }

    public static byte[] UrlEncode(byte[] bytes, int offset, int count, bool alwaysCreateNewReturnValue)
    {
        byte[] encoded = UrlEncode(bytes, offset, count);

        // Clones only when a fresh array was requested and the encoder handed back the input array
        // itself.
        return (alwaysCreateNewReturnValue && (encoded != null) && (encoded == bytes)) ? (byte[])encoded.Clone() : encoded;
    }

    public static byte[] UrlEncode(byte[] bytes, int offset, int count)
    {
        // Bad ranges throw. A null array with count 0 yields null instead.
        if (!ValidateUrlEncodingParameters(bytes, offset, count))
        {
            return null;
        }

        // The first pass counts what must change so the output is allocated once: a space stays
        // one byte as '+', and every other unsafe byte grows to three as %xx. When there is
        // nothing to change, the input array itself is returned.
        int cSpaces = 0;
        int cUnsafe = 0;

        // count them first
        for (int i = 0; i < count; i++)
        {
            // Each byte is judged as a char below 256, so bytes of 128 and up, such as the parts
            // of UTF-8 multibyte sequences, count as unsafe.
            char ch = (char)bytes[offset + i];

            if (ch == ' ')
                cSpaces++;
            else if (!IsUrlSafeChar(ch))
                cUnsafe++;
        }

        // nothing to expand?
        if (cSpaces == 0 && cUnsafe == 0)
            return bytes;

        // expand not 'safe' characters into %XX, spaces to +s
        byte[] expandedBytes = new byte[count + cUnsafe * 2];
        // Example: "a b/" has one space and one unsafe byte, so 4 + 2 = 6 bytes are allocated and
        // filled with "a+b%2f".
        int pos = 0;

        for (int i = 0; i < count; i++)
        {
            byte b = bytes[offset + i];
            char ch = (char)b;

            // The safe set is checked first; a space is not in it, so it reaches the '+' branch.
            if (IsUrlSafeChar(ch))
            {
                expandedBytes[pos++] = b;
            }
            else if (ch == ' ')
            {
                expandedBytes[pos++] = (byte)'+';
            }
            else
            {
                // IntToHex emits lowercase digits, so byte 0xAF becomes %af.
                expandedBytes[pos++] = (byte)'%';
                expandedBytes[pos++] = (byte)IntToHex((b >> 4) & 0xf); //获取高4位
                expandedBytes[pos++] = (byte)IntToHex(b & 0x0f); //获取低4位
            }
        }

        return expandedBytes;
    }

    private static bool ValidateUrlEncodingParameters(byte[] bytes, int offset, int count)
    {
        // A null array with count 0 counts as nothing to encode and returns false instead of
        // throwing.
        if (bytes == null && count == 0)
            return false;

        if (bytes == null)
        {
            throw new ArgumentNullException("bytes");
        }

        // offset may equal bytes.Length, which with count 0 describes an empty range.
        if ((offset < 0) || (offset > bytes.Length))
        {
            throw new ArgumentOutOfRangeException("offset");
        }

        if ((count < 0) || ((offset + count) > bytes.Length))
        {
            throw new ArgumentOutOfRangeException("count");
        }

        return true;
    }

    // Set of safe chars, from RFC 1738.4 minus '+', plus from RFC 2396 plus
    public static bool IsUrlSafeChar(char ch)
    {
        // Letters, digits and the seven marks below pass through; the encoder escapes everything
        // else, including space.
        if (ch >= 'a' && ch <= 'z' || ch >= 'A' && ch <= 'Z' || ch >= '0' && ch <= '9')
            return true;

        switch (ch)
        {
            case '(':
            case ')':
            case '*':
            case '-':
            case '.':
            case '!':
            case '_':
                return true;
        }

        return false;
    }

    /// <summary>
    /// Expects 0 to 15; 10 to 15 map to 'a' to 'f'.
    /// </summary>
    public static char IntToHex(int n)
    {
        if (n <= 9)
            return (char)(n + '0');
        else
            return (char)(n - 10 + 'a');
    }

    public static string UrlDecode(string str)
    {
        if (str == null)
            return (null);

        // UTF-8 shortcut; a null string returns null.
        return UrlDecode(str, Encoding.UTF8);
    }

    public static string UrlDecode(string value, Encoding encoding)
    {
        if (value == null)
            return null;

        // Each input character yields at most one char or byte, so the helper's buffers are sized
        // to the input length.
        int length = value.Length;
        UrlDecoder helper = new UrlDecoder(length, encoding);

        // go through the string's chars collapsing %XX and %uXXXX and
        // appending each char as char, with exception of %XX constructs
        // that are appended as bytes

        for (int pos = 0; pos < length; pos++)//字符小于128为ASCII字符
        {
            char ch = value[pos];

            // '+' becomes a space, mirroring the encoder.
            if (ch == '+')
            {
                ch = ' ';
            }
            else if (ch == '%' && pos < length - 2)
            {
                // %u needs four more hex digits. When they are missing or not hex, or a %XX has a
                // non-hex digit, the '%' falls through and is kept as a literal byte.
                if (value[pos + 1] == 'u' && pos < length - 5)
                {
                    int h1 = HexToInt(value[pos + 2]);
                    int h2 = HexToInt(value[pos + 3]);
                    int h3 = HexToInt(value[pos + 4]);
                    int h4 = HexToInt(value[pos + 5]);

                    if (h1 >= 0 && h2 >= 0 && h3 >= 0 && h4 >= 0)
                    {   // valid 4 hex chars
                        // The four digits form one UTF-16 code unit; for example %u0041 gives 'A'.
                        ch = (char)((h1 << 12) | (h2 << 8) | (h3 << 4) | h4);
                        pos += 5;

                        // only add as char
                        helper.AddChar(ch);
                        continue;
                    }
                }
                else
                {
                    int h1 = HexToInt(value[pos + 1]);
                    int h2 = HexToInt(value[pos + 2]);

                    if (h1 >= 0 && h2 >= 0)
                    {     // valid 2 hex chars
                        // The two digits form one raw byte that is decoded later together with its
                        // neighbours, so "a+b%2f" decodes to "a b/".
                        byte b = (byte)((h1 << 4) | h2);
                        pos += 2;

                        // don't add as char
                        helper.AddByte(b);
                        continue;
                    }
                }
            }

            // Chars below 128 join the byte buffer, so they are decoded in one run with adjacent
            // %XX bytes. Any other char flushes pending bytes first.
            if ((ch & 0xFF80) == 0)
                helper.AddByte((byte)ch); // 7 bit have to go as bytes because of Unicode
            else
                helper.AddChar(ch);
        }

        return helper.GetString();
    }

    /// <summary>
    /// 获取字符的16进制值，返回int 0...15
    /// 如果是A...F 则是10...15，否则是 = -1
    /// </summary>
    /// <param name="h"></param>
    /// <returns></returns>
    public static int HexToInt(char h)
    {
        if ((h >= '0') && (h <= '9'))
            return h - '0';

        if ((h >= 'a') && (h <= 'f'))
            return h - 'a' + 10;

        if ((h >= 'A') && (h <= 'F'))
            return h - 'A' + 10;

        return -1;
    }

    /// <summary>
    /// 从字符串解析data数据
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static Dictionary<string, string> Get91DictInfoByString(string str)
    {
        // "a=1&b=2" gives a=1 and b=2. A pair without '=' makes key_value[1] throw, a repeated key
        // makes Add throw, and text after a second '=' in a pair is dropped.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        string[] pairs = str.Split('&');
        foreach (string s in pairs)
        {
            string[] key_value = s.Split('=');
            dict.Add(key_value[0], key_value[1]);
        }
        return dict;
    }

    /// <summary>
    /// Raw bytes wait in _byteBuffer until a char arrives or GetString runs. FlushBytes then
    /// decodes them with _encoding and appends the resulting chars, keeping the input order.
    /// </summary>
    private sealed class UrlDecoder
    {
        private int _bufferSize;
        private byte[] _byteBuffer;
        private char[] _charBuffer;
        private Encoding _encoding;

        private int _numBytes;
        private int _numChars;

        public UrlDecoder(int bufferSize, Encoding encoding)
        {
            _bufferSize = bufferSize;
            _encoding = encoding;

            _charBuffer = new char[bufferSize];
        }

        public void AddChar(char ch)
        {
            if (_numBytes > 0)
                FlushBytes();

            _charBuffer[_numChars++] = ch;
        }

        public void AddByte(byte b)
        {
            // The byte buffer is created only when the first byte arrives.
            if (_byteBuffer == null)
                _byteBuffer = new byte[_bufferSize];

            _byteBuffer[_numBytes++] = b;
        }

        public string GetString()
        {
            if (_numBytes > 0)
                FlushBytes();

            if (_numChars > 0)
                return new String(_charBuffer, 0, _numChars);
            else
                return string.Empty;
        }

        private void FlushBytes()
        {
            if (_numBytes > 0)
            {
                // Decoded chars are written into _charBuffer right after the chars already there.
                _numChars += _encoding.GetChars(_byteBuffer, 0, _numBytes,
                                                _charBuffer, _numChars);
                _numBytes = 0;
            }
        }
    }

    #region 91JsonData

    public static string GetJsonString(List<JSONDATA> list)
    {
        // An empty list gives null rather than "{}".
        if (list.Count <= 0) return null;

        // Builds {"k1":"v1","k2":"v2"}, quoting every value and copying keys and values verbatim
        // between the quotes.
        StringBuilder stb = new StringBuilder("{");

        JSONDATA data = list[0];
        stb.Append(Quote);
        stb.Append(data.key);
        stb.Append(Quote);
        stb.Append(Colon);
        stb.Append(Quote);
        stb.Append(data.data);
        stb.Append(Quote);

        for (int i = 1; i < list.Count; i++)
        {
            data = list[i];
            stb.Append(Comma);
            stb.Append(Quote);
            stb.Append(data.key);
            stb.Append(Quote);
            stb.Append(Colon);
            stb.Append(Quote);
            stb.Append(data.data);
            stb.Append(Quote);
        }
        stb.Append('}');

        return stb.ToString();
    }

    public static Dictionary<string, string> GetJsonData(string str)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        if (str.Length <= 0) return dict;

        // Expects one outer pair of braces and drops the first and last characters. It then
        // removes all spaces and lowercases both keys and values.
        str = str.Substring(1, str.Length - 2);
        str = str.Replace(" ", string.Empty);
        str = str.ToLower();
        // The input must be a flat object whose keys and values contain no ',' or ':'.
        string[] pairs = str.Split(',');

        foreach (string s in pairs)
        {
            string[] key_value = s.Split(':');
            string s_key = string.Empty;
            string s_value = string.Empty;
            // Each side loses its first and last character, normally the quotes, and a side of two
            // or fewer characters becomes empty. So {"Code":"0"} gives code mapped to 0, and
            // {"a":1} gives a mapped to an empty string.
            if (key_value[0].Length > 2)
            {
                s_key = key_value[0].Substring(1, key_value[0].Length - 2);
            }
            if (key_value[1].Length > 2)
            {
                s_value = key_value[1].Substring(1, key_value[1].Length - 2);
            }
            // A repeated key throws from Add.
            dict.Add(s_key, s_value);
        }
        return dict;
    }

    #endregion
}
