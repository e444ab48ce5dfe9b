using System;
using System.IO;

namespace AwxProductToolbox
{
    // V1.0 和 V1.5 产品 第二部分产品头
    public class AwxHead2Product1
    {
        // 字符串 卫星名（8 字节）
        public string satName;
        // 整型 年月日时分 （12 字节）
        public short year;
        public short month;
        public short day;
        public short hour;
        public short minute;

        // 整型 产品通道数（2 字节）
        public short channel;
        // 整型 投影方式代码（2 字节）
        public short projection;

        // 整型 图像宽度（2 字节）（东西长度）
        public short width;
        // 整型 图像高度（2 字节）（南北长度）
        public short height;

        // 整型 图像左上角行号（2 字节）
        public short leftUpLine;
        // 整型 图像左上角列号（2 字节）
        public short leftUpPixel;
        // 整型 图像抽样系数（2 字节）
        public short sample;

        // 整型 图像边界内侧纬度极限代码（2 字节）
        public short boundN;
        // 整型 图像边界外侧纬度极限代码（2 字节）
        public short boundS;
        // 整型 图像边界内侧经度极限代码（西边界，2 字节）
        public short boundW;
        // 整型 图像边界内侧经度极限代码（东边界，2 字节）
        public short boundE;

        // 整型 图像中心纬度代码（2 字节）
        public short centerLat;
        // 整型 图像中心经度代码（2 字节）
        public short centerLon;

        // 整型 标准纬度1（2 字节）
        public short standard1;
        // 整型 标准纬度2（2 字节）
        public short standard2;

        // 整型 图像水平分解度（2 字节）
        public short resolutionH;
        // 整型 图像垂直分解度（2 字节）
        public short resolutionV;

        // 整型 网格化标志（2 字节）0 没有，1 规则，2 不规则
        public short gridflag;
        // 整型 网格年月日值（2 字节）,无为 0
        public short gridvalue;
        // 扩展信息
        public short sizePalette;
        // 定标表大小
        public short sizeCalibration;
        // 定位表大小
        public short sizeNavigation;
        // 保留，两字节
        public short reserved;

        // 定标表数组
        public UInt16[] calibration;

        /// <summary>
        /// Reads the image product header from byte 40, then the palette and calibration tables
        /// that follow it. Any exception returns false and may leave the fields partly filled.
        /// </summary>
        public bool ReadHead(string fileName)
        {
            bool bReturn = true;
            try
            {
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName)))
                {
                    // 读取标识符
                    br.BaseStream.Seek(40, SeekOrigin.Begin);
                    satName = new string(br.ReadChars(8));
                    // Keeps the text before the first NUL, dropping the padding in the 8-byte
                    // name.
                    satName = satName.Split(new char[] { '\0' })[0];
                    // 读取时间年月日
                    year = br.ReadInt16();
                    month = br.ReadInt16();
                    day = br.ReadInt16();
                    hour = br.ReadInt16();
                    minute = br.ReadInt16();

                    channel = br.ReadInt16();
                    projection = br.ReadInt16();

                    // 东西向
                    width = br.ReadInt16();
                    // 南北向
                    height = br.ReadInt16();

                    leftUpLine = br.ReadInt16();
                    leftUpPixel = br.ReadInt16();
                    sample = br.ReadInt16();
                    boundN = br.ReadInt16();
                    boundS = br.ReadInt16();
                    boundW = br.ReadInt16();
                    boundE = br.ReadInt16();
                    centerLat = br.ReadInt16();
                    centerLon = br.ReadInt16();
                    standard1 = br.ReadInt16();
                    standard2 = br.ReadInt16();
                    resolutionH = br.ReadInt16();
                    resolutionV = br.ReadInt16();
                    // 扩展信息
                    gridflag = br.ReadInt16();
                    gridvalue = br.ReadInt16();
                    sizePalette = br.ReadInt16();
                    sizeCalibration = br.ReadInt16();
                    sizeNavigation = br.ReadInt16();
                    reserved = br.ReadInt16();

                    // 读取调色板
                    if (sizePalette != 0)
                    {
                        br.ReadBytes(sizePalette);
                    }
                    // 读取定标表
                    if (sizeCalibration != 0)
                    {
                        // The size is in bytes, and each entry is two bytes, so an odd size drops
                        // the last byte. A negative size makes the allocation throw, which turns
                        // into false.
                        calibration = new UInt16[sizeCalibration / 2];
                        for (int i = 0; i < calibration.Length; i++)
                        {
                            calibration[i] = br.ReadUInt16();
                        }
                    }
                }
            }
            catch
            {
                bReturn = false;
            }
            return bReturn;
        }
    }
}
