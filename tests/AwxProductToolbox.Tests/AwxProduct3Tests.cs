using System.IO;
using Xunit;

namespace AwxProductToolbox.Tests
{
    public class AwxProduct3Tests
    {
        // 基准值 50，比例系数 10；陆地、云、水、冰的标记值 255、250、254、253；质量范围 0 至 300
        private static string WriteGrid(short sizeElement, short width, short height, byte[] cells, short byteOrder = 0)
        {
            return AwxFile.Write(3, bw =>
            {
                AwxFile.Text(bw, "FY3D", 8);
                AwxFile.Shorts(bw, 1, sizeElement, 50, 10, 4, 2026, 7, 15, 8, 5, 2026, 7, 31, 8, 5);
                AwxFile.Shorts(bw, 5000, 7000, 4950, 7025, 0, 25, 50, width, height);
                AwxFile.Shorts(bw, 1, 255, 1, 250, 1, 254, 1, 253, 1, 300, 0, 0);
            }, bw => bw.Write(cells), byteOrder);
        }

        [Fact]
        public void ReadFile_ReadsGriddedField()
        {
            AwxProduct3 product = new AwxProduct3();
            Assert.True(product.ReadFile(WriteGrid(1, 2, 2, new byte[] { 200, 250, 10, 100 })));

            Assert.Equal(2, product.m_width);
            Assert.Equal(2, product.m_height);
            Assert.Equal(70f, product.m_lonLeft);
            Assert.Equal(50f, product.m_latTop);
            Assert.Equal(0.25f, product.m_lonInv, 5);
            Assert.Equal(-0.5f, product.m_latInv, 5);
            Assert.Equal(5f, product.m_valueMin);
            Assert.Equal(35f, product.m_valueMax);
            // 云标记值 250 取有效最小值
            Assert.Equal(new float[] { 25f, 5f, 6f, 15f }, product._value);
            Assert.Equal("2026年7月15日08:05分FY3D洋面温度(K)(月平均)", product.Description);
        }

        [Theory]
        [InlineData(2, 0, new byte[] { 0x2C, 0x01 }, 300, 35f)]
        [InlineData(2, 1, new byte[] { 0x01, 0x2C }, 300, 35f)]
        [InlineData(4, 0, new byte[] { 0x70, 0x11, 0x01, 0x00 }, 70000, 7005f)]
        [InlineData(4, 1, new byte[] { 0x00, 0x01, 0x11, 0x70 }, 70000, 7005f)]
        public void ReadFile_ReadsWiderCells(short sizeElement, short byteOrder, byte[] cell, int raw, float value)
        {
            AwxProduct3 product = new AwxProduct3();
            Assert.True(product.ReadFile(WriteGrid(sizeElement, 1, 1, cell, byteOrder)));

            Assert.Equal(raw, product._data[0]);
            Assert.Equal(value, product._value[0]);
        }

        [Fact]
        public void ReadFile_ReadsFileOpenElsewhere()
        {
            // 只读打开：文件已被另一读者打开时仍可读取
            string path = WriteGrid(1, 1, 1, new byte[] { 200 });
            using (FileStream other = File.OpenRead(path))
            {
                Assert.True(new AwxProduct3().ReadFile(path));
            }
        }

        [Fact]
        public void ReadFile_ElementSizeThreeReturnsFalse()
        {
            Assert.False(new AwxProduct3().ReadFile(WriteGrid(3, 1, 1, new byte[] { 1, 2, 3 })));
        }
    }
}
