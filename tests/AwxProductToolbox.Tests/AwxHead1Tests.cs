using Xunit;

namespace AwxProductToolbox.Tests
{
    public class AwxHead1Tests
    {
        [Fact]
        public void ReadHead_ReadsFileHeader()
        {
            // 产品头以卫星名 "FY2G" 和要素代码 7 开头，二者不得读入文件头
            string path = AwxFile.Write(4, bw =>
            {
                AwxFile.Text(bw, "FY2G", 8);
                AwxFile.Shorts(bw, 7);
            }, bw => { }, byteOrder: 1, sizeRecord: 512, numHead: 2, fileName: "WIND.AWX", quality: 3);

            AwxHead1 head = new AwxHead1();
            Assert.True(head.ReadHead(path));

            Assert.Equal("WIND.AWX\0\0\0\0", head._fileName);
            Assert.Equal(1, head._byteOrder);
            Assert.Equal(512, head._sizeRecord);
            Assert.Equal(2, head._numHead);
            Assert.Equal(4, head._typeProduct);
            Assert.Equal("SAT2004", head._fmtFlag);
            Assert.Equal(3, head._qualityFlag);
        }
    }
}
