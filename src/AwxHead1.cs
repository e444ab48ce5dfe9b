using System;
using System.Text;

namespace AwxProductToolbox
{
    // AWX格式文件头
    public class AwxHead1
    {
        // 字符串 文件名，第一部分产品头
        public string _fileName;
        // 8000 短整数 字节序
        public short _byteOrder;
        // 64 短整数 第一部分数据大小（PH1）
        public short _sizeHead1;
        // 256 短整数 第二部分数据大小（PH2）
        public short _sizeHead2;
        // 32 短整数 数据区第一记录头填充物大小（FS）
        public short _sizeFilled;
        // 512 或 1024 短整数 数据记录头大小（DH）
        public short _sizeRecord;
        // 产品文件记录头数（NH）（1）
        public short _numHead;
        // 产品文件记录数 短整数  记录数（NR）
        public short _numData;
        // 128 产品类型 短整数 产品类型 1、2、3、4、5（M）
        public short _typeProduct;
        // 64 产品数据压缩 短整数 压缩方式 0 （1个字节，实际7字节）
        public short _compressMode;
        // 字符串 AWX 格式标识
        public string _fmtFlag;
        // 32 数据记录质量控制标志 短整数 质量控制方式
        public short _qualityFlag;
    
        /// <summary>
        /// Reads the 40-byte file header from the start of the file. It always returns true; open
        /// or read failures throw.
        /// </summary>
        public bool ReadHead(string fileName)
        {
            using System.IO.BinaryReader br = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
            // The 12-character file-name field is kept as is, including any NUL padding.
            _fileName = new string(br.ReadChars(12));
            _byteOrder = br.ReadInt16();
            _sizeHead1 = br.ReadInt16();
            _sizeHead2 = br.ReadInt16();
            _sizeFilled = br.ReadInt16();
            // numHead * sizeRecord gives the offset of the data area that every product reader
            // seeks to.
            _sizeRecord = br.ReadInt16();
            _numHead = br.ReadInt16();
            _numData = br.ReadInt16();
            _typeProduct = br.ReadInt16();
            _compressMode = br.ReadInt16();
            string str = new string(br.ReadChars(8));
            string[] strAry = str.Split(new char[] { '\0' });
            _fmtFlag = strAry[0];
            _qualityFlag = br.ReadInt16();
            br.Close();
            return true;
        }
    }
}
