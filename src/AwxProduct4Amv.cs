/*
 * Reads a cloud-motion wind product. ReadFile fills both header parts and checks that the file
 * holds the record count the second header gives. It then decodes each fixed 40-byte record into
 * raw shorts (_data) and scaled floats (_value), and builds the description from the begin time
 * and satellite name. _data and _value are parallel arrays indexed by record.
 */
namespace AwxProductToolbox
{
    /// <summary>
    /// 气象卫星云导风产品
    /// </summary>
    public class AwxProduct4Amv
    {
        // 每一个数据
        public struct AWX_AMV_ELEMENT0
        {
            // 纬度 2
            public short nLatitude;
            // 经度 2
            public short nLogitude;
            // 气压层 2
            public short nLevel;
            // 风向 2
            public short nWindDirect;
            // 风速 2
            public short nWindSpeed;
            // 云顶高度 2
            public short nCloudTopHeight;
            // 云顶温度 2
            public short nCloudTopTemperature;
            public short nReserve13;
        }

        // 一个数据处理以后的
        public struct AWX_AMV_ELEMENT
        {
            // 纬度 2
            public float Latitude;
            // 经度 2
            public float Logitude;
            // 气压层 2
            public float Level;
            // 风向 2
            public float WindDirect;
            // 风速 2
            public float WindSpeed;
            // 云顶高度 2
            public float CloudTopHeight;
            // 云顶温度 2
            public float CloudTopTemperature;
            public float Qi;
        }

        // 第一部分产品头
        public AwxHead1 _head1;
        // 第二部分产品头
        public AwxHead2Product4 _head2;
        // 数据，导风原始数据
        public AWX_AMV_ELEMENT0[] _data;
        /// <summary>
        /// Same length and index as _data; entry i is record i converted to floats.
        /// </summary>
        public AWX_AMV_ELEMENT[] _value;

        // 描述结果数据
        private string strDescription;

        /// <summary>
        /// Reads both header parts on each call. Returns false when the count is negative or the
        /// file is too short for the records.
        /// </summary>
        public bool ReadFile(string fileName)
        {
            // A new pair of header objects is made on each call. AwxHead1.ReadHead has no catch,
            // so a missing file throws out of ReadFile.
            _head1 = new AwxHead1();
            _head1.ReadHead(fileName);

            _head2 = new AwxHead2Product4();
            // The result is not checked. If this read fails before the count is read,
            // _countElement stays 0 and ReadFile returns true with empty arrays.
            _head2.ReadHead(fileName);

            if (_head2._countElement < 0)
            {
                return false;
            }

            byte[] fileBytes = System.IO.File.ReadAllBytes(fileName);
            // Example: 1 header record of 1024 bytes puts the first wind record at byte 1024.
            long dataOffset = _head1._numHead * _head1._sizeRecord;
            // 每条记录 40 字节
            if (dataOffset < 0 || dataOffset > fileBytes.Length
                || (fileBytes.Length - dataOffset) / 40 < _head2._countElement)
            {
                // Integer division gives how many whole records fit after the offset. A 1424-byte
                // file with offset 1024 holds 400 / 40 = 10 records, so a count of 11 returns
                // false. This keeps every read in the loop inside the buffer.
                return false;
            }

            _data = new AWX_AMV_ELEMENT0[_head2._countElement];
            _value = new AWX_AMV_ELEMENT[_head2._countElement];

            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(fileBytes);
            System.IO.BinaryReader reader = new System.IO.BinaryReader(memoryStream);
            // 记录头提供数据记录的尺寸可随产品ID要求作相应的调整
            reader.BaseStream.Seek(dataOffset, System.IO.SeekOrigin.Begin);
            for (int i = 0; i < _head2._countElement;i++ )
            {
                _data[i].nLatitude=reader.ReadInt16();
                _data[i].nLogitude=reader.ReadInt16();
                _data[i].nLevel=reader.ReadInt16();
                _data[i].nWindDirect=reader.ReadInt16();
                _data[i].nWindSpeed=reader.ReadInt16();
                _data[i].nCloudTopHeight=reader.ReadInt16();
                _data[i].nCloudTopTemperature=reader.ReadInt16();
                // Skips 24 bytes between the cloud-top temperature and the last field: 14 bytes
                // read + 24 skipped + 2 read = 40, the record size the check above relies on.
                reader.BaseStream.Seek(24, System.IO.SeekOrigin.Current);
                _data[i].nReserve13 = reader.ReadInt16();

                // Coordinates are in hundredths of a degree, so 3150 becomes 31.5. The level, wind
                // and cloud-top fields are copied unscaled.
                _value[i].Latitude = _data[i].nLatitude / 100.0f;
                _value[i].Logitude = _data[i].nLogitude / 100.0f;
                _value[i].Level = _data[i].nLevel;
                _value[i].WindDirect = _data[i].nWindDirect;
                _value[i].WindSpeed = _data[i].nWindSpeed;
                _value[i].CloudTopHeight = _data[i].nCloudTopHeight;
                _value[i].CloudTopTemperature = _data[i].nCloudTopTemperature;
                // The last field is divided by 200, so 170 gives 0.85.
                _value[i].Qi = _data[i].nReserve13 / 200.0f;
            }
            strDescription = string.Format("{0:d}年{1:d}月{2:d}日{3:d}时{4:d}分{5}云导风",
                _head2._bYear, _head2._bMonth, _head2._bDay, _head2._bHour, _head2._bMinute, _head2._satName);

            return true;
        }
        /// <summary>
        /// Null until a ReadFile call succeeds.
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
