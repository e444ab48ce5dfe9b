/*
 * Reads the second header part shared by wind-vector products: an 8-character satellite name, then
 * sixteen 16-bit little-endian fields (element code, value size, record count, begin time, end
 * time and three trailing fields), in that order.
 */
using System;

namespace AwxProductToolbox
{
    /// <summary>
    /// 包含产品第二部分数据中都包含的信息
    /// </summary>
    public class AwxHead2Product4
    {
        // 字符串 卫星名（8 字节）
        public string _satName;

        // 元素或数据集（2 字节）（要素代码）
        public short _element;

        // 要素值大小（byte数据大小）
        public short _sizeElement;

        // 正文数据格点数（应该等于数据集数）
        public short _countElement;

        // 起始时间
        public short _bYear;
        public short _bMonth;
        public short _bDay;
        public short _bHour;
        public short _bMinute;

        // 结束时间
        public short _eYear;
        public short _eMonth;
        public short _eDay;
        public short _eHour;
        public short _eMinute;

        // 保留扩充
        public short _algorithm;
        public short _initType;
        public short _reserved;


        /// <summary>
        /// Returns false instead of throwing when opening or reading fails. Fields read before the
        /// failure keep their new values, and later ones keep their old values.
        /// </summary>
        public bool ReadHead(string fileName)
        {
            try
            {
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName)))
                {
                    // Byte 40 is where AwxHead1's fields end, for single-byte characters: 12 name
                    // characters, nine shorts, 8 flag characters and one short (12+18+8+2).
                    br.BaseStream.Seek(40, System.IO.SeekOrigin.Begin);
                    // 读取标识符
                    string strTemp = new string(br.ReadChars(8));
                    // Only trailing NULs are removed, so text after an embedded NUL stays in the
                    // name; the other header readers split at the first NUL instead.
                    _satName = strTemp.TrimEnd(new char[] { '\0' });

                    _element = br.ReadInt16();
                    _sizeElement = br.ReadInt16();
                    // AwxProduct4Amv reads this many 40-byte records and rejects a negative value.
                    _countElement = br.ReadInt16();

                    _bYear = br.ReadInt16();
                    _bMonth = br.ReadInt16();
                    _bDay = br.ReadInt16();
                    _bHour = br.ReadInt16();
                    _bMinute = br.ReadInt16();

                    _eYear = br.ReadInt16();
                    _eMonth = br.ReadInt16();
                    _eDay = br.ReadInt16();
                    _eHour = br.ReadInt16();
                    _eMinute = br.ReadInt16();

                    _algorithm = br.ReadInt16();
                    _initType = br.ReadInt16();
                    _reserved = br.ReadInt16();

                    br.Close();
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
