/*
 * Decodes a gridded satellite product by reading the first and second header parts, then turning
 * the grid cells that follow the header records into raw integers and scaled floats. The
 * constructor builds the time-range and element name tables once. The grid, range and Description
 * fields hold nothing until ReadFile runs. ReadFile first sets the valid range and the geographic
 * grid from the second header, then reads 1-, 2- or 4-byte cells and gives any cell equal to an
 * invalid marker the range minimum. It ends by building the description text from the begin time
 * and the two tables.
 */
using System;
using System.Linq;

namespace AwxProductToolbox
{
    /// <summary>
    /// 气象卫星与环境监测产品3格式
    /// </summary>
    public class AwxProduct3
    {
        // 第一部分产品头
        public AwxHead1 _head1;
        // 第二部分产品头
        public AwxHead2Product3 _head2;

        // 数据，原始数据
        public int[] _data;
        // 格点值
        public float[] _value;

        // 统计时段
        public string[] _nameTimeRange;

        // 要素名
        public string[] _nameElement;

        // 左经度
        public float m_lonLeft;
        // 上纬度
        public float m_latTop;
        // 列间隔
        public float m_lonInv;
        // 行间隔
        public float m_latInv;

        // 最大最小值，包含了异常值，所以是无效的
        public float m_valueMin;
        /// <summary>
        /// Both ends come from the quality bounds scaled like a cell, so the invalid cells that are
        /// given m_valueMin sit at the bottom of this range.
        /// </summary>
        public float m_valueMax;
        // 格点数
        public int m_width;
        /// <summary>
        /// Cells per row and number of rows, taken straight from the grid counts; _data and _value
        /// hold m_width * m_height cells in file order.
        /// </summary>
        public int m_height;

        // 解释以后的信息，包括有关时间
        private string strDescription;

        /// <summary>
        /// The header objects are created once, so each ReadFile call overwrites the same
        /// instances.
        /// </summary>
        public AwxProduct3()
        {
            _head1 = new AwxHead1();
            _head2 = new AwxHead2Product3();

            // Indexed by the second header's time-range code. ReadFile only appends entries 1 to
            // 10, so code 0 never appears in the description.
            _nameTimeRange = new string[11];
            _nameTimeRange[0]="实时";
            _nameTimeRange[1]="日平均";
            _nameTimeRange[2]="候平均";
            _nameTimeRange[3]="旬平均";
            _nameTimeRange[4]="月平均";
            _nameTimeRange[5]="年平均";
            _nameTimeRange[6]="日累积";
            _nameTimeRange[7]="候累积";
            _nameTimeRange[8]="旬累积";
            _nameTimeRange[9]="月累积";
            _nameTimeRange[10]="年累积";

            // Indexed directly by element code, so the array length is the bound for lookups.
            // Codes left unset, such as 25 or 27, stay null and give an empty element name.
            _nameElement = new string[1000];
            _nameElement[1]="洋面温度(K)";
            _nameElement[2]="海冰分布";
            _nameElement[3]="海冰密度";
            _nameElement[4]="射出长波辐射(W/m2)";
            _nameElement[5]="归一化植被指数";
            _nameElement[6]="比值植被指数";
            _nameElement[7]="积雪分布";
            _nameElement[8]="土壤湿度(kg/m3)";
            _nameElement[9]="日照(小时)";
            _nameElement[10]="云顶高度(hPa)";
            _nameElement[11]="云顶温度(K)";
            _nameElement[12]="低云云量";
            _nameElement[13]="高云云量";
            _nameElement[14]="降水指数(mm/1小时)";
            _nameElement[15]="降水指数(mm/6小时)";
            _nameElement[16]="降水指数(mm/12小时)";
            _nameElement[17]="降水指数(mm/24小时)";
            _nameElement[18]="对流层上部相对湿度";
            _nameElement[19]="相当黑体亮温";
            _nameElement[20]="云总量";
            _nameElement[21]="云分类";
            _nameElement[22]="降水估计(mm/6小时)";
            _nameElement[23]="降水估计(mm/24小时)";
            _nameElement[24]="晴空大气可降水(mm)";
            _nameElement[26]="地面入射太阳辐射(W/m2)";
            _nameElement[31]="云区湿度廓线1000hPa相对湿度场";
            _nameElement[32]="云区湿度廓线925hPa相对湿度场";
            _nameElement[33]="云区湿度廓线850hPa相对湿度场";
            _nameElement[34]="云区湿度廓线700hPa相对湿度场";
            _nameElement[35]="云区湿度廓线500hPa相对湿度场";
            _nameElement[36]="云区湿度廓线400hPa相对湿度场";
            _nameElement[37]="云区湿度廓线300hPa相对湿度场";
            _nameElement[101]="气象卫星环境监测晴空数据集一、二、四通道(32 Bit)合成";
            // Codes 201 to 215, 301 to 315 and 401 to 415 each share one name, so the description
            // does not tell their levels apart.
            _nameElement[201]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[202]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[203]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[204]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[205]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[206]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[207]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[208]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[209]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[210]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[211]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[212]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[213]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[214]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[215]="TOVS(1000～10 hPa)15个标准层的温度场(K)";
            _nameElement[301]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[302]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[303]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[304]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[305]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[306]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[307]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[308]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[309]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[310]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[311]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[312]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[313]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[314]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[315]="TOVS(1000～10 hPa)15个标准层的厚度场(m)";
            _nameElement[401]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[402]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[403]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[404]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[405]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[406]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[407]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[408]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[409]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[410]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[411]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[412]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[413]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[414]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[415]="TOVS(1000～10 hPa)15个标准层的露点温度场(K)";
            _nameElement[501]="TOVS大气稳定度指数";
            _nameElement[502]="TOVS晴空大气柱水汽总含量(mm)";
            _nameElement[503]="TOVS大气柱臭氧总含量(Db)";
            _nameElement[504]="TOVS射出长波辐射(W/m2)";
            _nameElement[505]="TOVS云顶高度(hPa)";
            _nameElement[506]="TOVS云顶温度(K)";
            _nameElement[507]="TOVS云量";
        }

        /// <summary>
        /// 解释Awx文件
        /// </summary>
        /// <param name="fileName">产品文件名</param>
        /// <returns>成功则返回true，否则返回false</returns>
        public bool ReadFile(string fileName)
        {
            // 读取头
            if (!_head1.ReadHead(fileName) || !_head2.ReadHead(fileName))
            {
                // Both header reads sit outside the try block, so a missing or unreadable file
                // throws out of ReadFile instead of returning false.
                return false;
            }

            // 读取数据
            try
            {
                // 数据集的有效最小值
                m_valueMin = System.Math.Min(_head2._qualityDown, _head2._qualityUp);
                // Min and Max keep the range ordered whichever of the two quality bounds is
                // larger.
                m_valueMax = System.Math.Max(_head2._qualityDown, _head2._qualityUp);
                // Scaled with the cell formula, value = (raw + base) / rate, in float: bounds 0
                // and 250 with base 0 and rate 10 give 0 to 25. A rate of 0 gives infinity or NaN,
                // not an exception.
                m_valueMin = (m_valueMin + _head2._valueBase) / _head2._valueRate;
                m_valueMax = (m_valueMax + _head2._valueBase) / _head2._valueRate;

                // Corner coordinates and grid spacing are stored in hundredths of a degree: 11000
                // becomes 110.00, and a spacing of 25 becomes 0.25.
                m_lonLeft = _head2._lonLeftUp / 100.0f;
                m_latTop = _head2._latLeftUp / 100.0f;
                m_lonInv = 0.01f * _head2._gridSpaceH;
                // The latitude step is negated so that adding it moves south from m_latTop.
                m_latInv = -0.01f * _head2._gridSpaceV;

                m_width = _head2._gridCountH;
                m_height = _head2._gridCountV;

                // Both arrays are sized from the grid counts. A negative product makes the
                // allocation throw, and the catch turns that into false.
                _data = new int[m_width * m_height];
                _value = new float[m_width * m_height];

                // The whole file is loaded into memory and read from there. The seek below skips
                // the header records, so 1 record of 512 bytes starts the cells at byte 512.
                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(fileName)))
                {
                    using (System.IO.BinaryReader reader = new System.IO.BinaryReader(memoryStream))
                    {
                        // 记录头提供数据记录的尺寸可随产品ID要求作相应的调整
                        reader.BaseStream.Seek(_head1._numHead * _head1._sizeRecord, System.IO.SeekOrigin.Begin);
                        // _sizeElement selects the cell width in bytes. Each branch applies the
                        // same marker test and scaling; only the decoding differs.
                        if (_head2._sizeElement == 1)
                        {
                            for (int i = 0; i < _head2._gridCountH * _head2._gridCountV; i++)
                            {
                                // One unsigned byte per cell, 0 to 255. ReadByte throws at the end
                                // of the stream, which lands in the catch.
                                _data[i] = reader.ReadByte();
                                // 无效数据填值
                                if (_data[i] == _head2._cloudValue || _data[i] == _head2._iceValue
                                    || _data[i] == _head2._landValue || _data[i] == _head2._waterValue)
                                {
                                    // A cell equal to the cloud, ice, land or water marker is not
                                    // scaled and gets m_valueMin instead.
                                    _value[i] = m_valueMin;
                                }
                                else
                                {
                                    // Float division: raw 200 with base 0 and rate 2 gives 100.0.
                                    _value[i] = ((float)_data[i] + _head2._valueBase)
                                        / _head2._valueRate;
                                }
                            }
                        }
                        else if (_head2._sizeElement == 2)
                        {
                            for (int i = 0; i < _head2._gridCountH * _head2._gridCountV; i++)
                            {
                                // ReadBytes returns a shorter array at the end of the stream
                                // instead of throwing, so the length check raises the exception
                                // that sends control to the catch.
                                byte[] bAry = reader.ReadBytes(2);
                                if (null == bAry || (bAry.Length != 2))
                                    throw new System.IO.EndOfStreamException();
                                if (_head1._byteOrder == 0)
                                {
                                    // Byte order 0 reads the pair as little-endian, so bytes 0x34,
                                    // 0x12 give 0x1234 = 4660; any other value swaps them. The
                                    // result is unsigned, 0 to 65535.
                                    _data[i] = bAry[0] + bAry[1] * 256;
                                }
                                else
                                {
                                    _data[i] = bAry[1] + bAry[0] * 256;
                                }
                                // 无效数据填值
                                if (_data[i] == _head2._cloudValue || _data[i] == _head2._iceValue
                                    || _data[i] == _head2._landValue || _data[i] == _head2._waterValue)
                                {
                                    _value[i] = m_valueMin;
                                }
                                else
                                {
                                    _value[i] = ((float)_data[i] + _head2._valueBase)
                                        / _head2._valueRate;
                                }
                            }
                        }else if (_head2._sizeElement == 4)
                        {
                            // ReadInt32 reads little-endian and throws at the end of the stream;
                            // the value is signed.
                            for (int i = 0; i < _head2._gridCountH * _head2._gridCountV; i++)
                            {
                                // Byte order 0 means the cells are little-endian; any other value
                                // is read as big-endian, as for two-byte cells.
                                _data[i] = reader.ReadInt32();
                                if (_head1._byteOrder != 0)
                                {
                                    _data[i] = System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(_data[i]);
                                }
                                // 无效数据填值
                                if (_data[i] == _head2._cloudValue || _data[i] == _head2._iceValue
                                    || _data[i] == _head2._landValue || _data[i] == _head2._waterValue)
                                {
                                    _value[i] = m_valueMin;
                                }
                                else
                                {
                                    _value[i] = ((float)_data[i] + _head2._valueBase)
                                        / _head2._valueRate;
                                }
                            }
                        }else
                        {
                            // An unsupported cell width returns false after both arrays were
                            // allocated. They stay zero-filled and the description is unchanged.
                            return false;
                        }
                    }
                }
            }
            catch
            {
                // Any exception while reading returns false. The grid and range fields already
                // written keep their new values, and the description keeps the previous call's
                // text.
                return false;
            }

            // 填充描述信息
            string elementName = (_head2._element >= 0 && _head2._element < _nameElement.Length)
                ? _nameElement[_head2._element] : null;
            // Only codes 1 to 10 add the time-range name in parentheses; 0 and out-of-range codes
            // take the shorter format, which also keeps the table index valid. An element code
            // outside 0 to 999 gives a null name, which formats as empty text.
            if (_head2._timeRange > 0 && _head2._timeRange < _nameTimeRange.Length)
            {
                // The d02 format pads hour and minute to two digits, so hour 5 and minute 0 print
                // as 05:00.
                strDescription = string.Format("{0:d}年{1:d}月{2:d}日{3:d02}:{4:d02}分{5}{6}({7})",
                    _head2._bYear, _head2._bMonth, _head2._bDay, _head2._bHour, _head2._bMinute,
                    _head2._satName, elementName, _nameTimeRange[_head2._timeRange]);
            }
            else
            {
                strDescription = string.Format("{0:d}年{1:d}月{2:d}日{3:d02}:{4:d02}分{5}{6}",
                    _head2._bYear, _head2._bMonth, _head2._bDay, _head2._bHour, _head2._bMinute,
                    _head2._satName, elementName);
            }

            return true;
        }

        /// <summary>
        /// Null until a ReadFile call gets past the data read. A later failed call leaves the
        /// earlier text in place.
        /// </summary>
        public string Description
        {
            get
            {
                return strDescription;
            }
        }
    }
}
