namespace AwxProductToolbox
{
    /// <summary>
    /// 气象卫星云图产品1和1.5，可以自动识别，但一些读取用户关键信息的除外。
    /// </summary>
    public class AwxProduct1
    {
        // 第一部分产品头
        public AwxHead1 awxHead1;
        // 第二部分产品头
        public AwxHead2Product1 awxHead2;
        // 数据，灰度值
        public byte[] awxData;
        // 对产品数据的一些描述信息，包括拍摄年月，通道等
        private string strDescription;
        /// <summary>
        /// Set each time the product header is read.
        /// </summary>
        public string StrDescription
        {
            get
            {
                return strDescription;
            }
        }

        /// <summary>
        /// 解释Awx文件
        /// </summary>
        /// <param name="fileName">产品文件名</param>
        /// <returns>成功则返回true，否则返回false</returns>
        public bool ReadFile(string fileName)
        {
            bool bReturn = true;
            try
            {
                // 读取产品的第1部分数据：文件头
                awxHead1 = new AwxHead1();
                awxHead1.ReadHead(fileName);
                // 读取产品的第2部分数据——产品头，包含右产品类型
                awxHead2 = new AwxHead2Product1();
                if (!awxHead2.ReadHead(fileName))
                {
                    return false;
                }
                strDescription = string.Format("{0:d}年{1:d}月{2:d}日{3:d}时{4:d}分{5}",
                    awxHead2.year, awxHead2.month, awxHead2.day, awxHead2.hour, awxHead2.minute, awxHead2.satName);
                // 解释AWX第3部分数据——CC数据
                // 打开文件
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName)))
                {
                    // 分配数据内存
                    awxData = new byte[awxHead2.width * awxHead2.height];
                    // 读取数据之前跳过文件头 
                    br.BaseStream.Seek(awxHead1._numHead * awxHead1._sizeRecord, System.IO.SeekOrigin.Begin);
                    // ReadExactly throws at end of file, so a short file returns false.
                    br.BaseStream.ReadExactly(awxData);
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
