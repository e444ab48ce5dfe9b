using System;

namespace AwxProductToolbox
{
    // V3.0 和 V3.5 产品 第二部分产品头
    public class AwxHead2Product3
    {
        // 字符 卫星名（8 字节）
        public string _satName;
        // 整型 要素代码（2 字节）
        public short _element;
        // 整型 要素值大小（byte数据大小）
        public short _sizeElement;
        // 整型 基准值（2 字节）
        public short _valueBase;
        // 整型 比例系数（2 字节）
        public short _valueRate;
        // 整型 统计时段（2 字节）
        public short _timeRange;

        // 整型 起始时间（8 字节）
        public short _bYear;
        public short _bMonth;
        public short _bDay;
        public short _bHour;
        public short _bMinute;
        // 整型 结束时间（8 字节）
        public short _eYear;
        public short _eMonth;
        public short _eDay;
        public short _eHour;
        public short _eMinute;

        // 整型 左上角纬度代码（2 字节）
        public short _latLeftUp;
        // 整型 左上角经度代码（2字节）
        public short _lonLeftUp;

        // 整型 右下角纬度代码（2 字节）
        public short _latRightDown;
        // 整型 右下角经度代码（2字节）
        public short _lonRightDown;

        // 整型 网格划分精度（2 字节）
        public short _gridUnit;
        // 整型 网格水平间隔（2 字节）
        public short _gridSpaceH;
        // 整型 网格垂直间隔（2 字节）
        public short _gridSpaceV;
        // 整型 水平格点数（2 字节）
        public short _gridCountH;
        // 整型 垂直格点数（2 字节）
        public short _gridCountV;

        // 无效标志
        public short _landFlag;
        // 无效数值
        public short _landValue;
        public short _cloudFlag;
        public short _cloudValue;
        public short _waterFlag;
        public short _waterValue;
        public short _iceFlag;
        public short _iceValue;
        public short _flagQuality;
        // 数据质量控制
        public short _qualityUp;
        public short _qualityDown;

        // 保留 （2 字节）
        public short _reserved;

        /// <summary>
        /// Reads the gridded-product header at byte 40. Unlike the other header readers, an
        /// exception here propagates to the caller instead of returning false.
        /// </summary>
        public bool ReadHead(string fileName)
        {
            using System.IO.BinaryReader br = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
            br.BaseStream.Seek(40, System.IO.SeekOrigin.Begin);
            // 读取标识符
            string strTemp = new string(br.ReadChars(8));
            // Keeps the text before the first NUL, so a name shorter than 8 bytes drops its
            // padding and anything after it.
            string[] strArray = strTemp.Split(new char[] { '\0' });
            _satName = strArray[0];
            _element = br.ReadInt16();
            _sizeElement = br.ReadInt16();
            // The base value and rate feed the conversion value = (raw + base) / rate in
            // AwxProduct3, so a zero rate there gives Infinity or NaN rather than an exception.
            _valueBase = br.ReadInt16();
            _valueRate = br.ReadInt16();
            _timeRange = br.ReadInt16();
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
            // The corner and grid-spacing codes are in hundredths of a degree; AwxProduct3 divides
            // them by 100.
            _latLeftUp = br.ReadInt16();
            _lonLeftUp = br.ReadInt16();
            _latRightDown = br.ReadInt16();
            _lonRightDown = br.ReadInt16();
            _gridUnit = br.ReadInt16();
            _gridSpaceH = br.ReadInt16();
            _gridSpaceV = br.ReadInt16();
            _gridCountH = br.ReadInt16();
            _gridCountV = br.ReadInt16();
            // Each flag is paired with the raw value that marks that kind of cell; AwxProduct3
            // compares cells against the value fields only.
            _landFlag = br.ReadInt16();
            _landValue = br.ReadInt16();
            _cloudFlag = br.ReadInt16();
            _cloudValue = br.ReadInt16();
            _waterFlag = br.ReadInt16();
            _waterValue = br.ReadInt16();
            _iceFlag = br.ReadInt16();
            _iceValue = br.ReadInt16();
            _flagQuality = br.ReadInt16();
            // The two quality bounds may come in either order; AwxProduct3 takes the min and max
            // of them.
            _qualityUp = br.ReadInt16();
            _qualityDown = br.ReadInt16();
            _reserved = br.ReadInt16();
            br.Close();
            return true;
        }
    }
}
