using System.IO;
using Xunit;

namespace AwxProductToolbox.Tests
{
    public class AwxProduct4AmvTests
    {
        private static string WriteWinds(short count)
        {
            return AwxFile.Write(4, bw =>
            {
                AwxFile.Text(bw, "FY2G", 8);
                AwxFile.Shorts(bw, 1, 40, count, 2026, 7, 15, 8, 5, 2026, 7, 15, 9, 0, 0, 0, 0);
            }, bw =>
            {
                // 两条 40 字节记录
                AwxFile.Shorts(bw, 3512, 11050, 250, 270, 30, 9500, 220);
                bw.Write(new byte[24]);
                AwxFile.Shorts(bw, 170);
                AwxFile.Shorts(bw, -1025, -4500, 850, 90, 12, 1500, 280);
                bw.Write(new byte[24]);
                AwxFile.Shorts(bw, 200);
            });
        }

        [Fact]
        public void ReadFile_ReadsWinds()
        {
            AwxProduct4Amv product = new AwxProduct4Amv();
            // 读取失败后再读文件时重新读取文件头
            Assert.Throws<FileNotFoundException>(() => product.ReadFile(Path.Combine(Path.GetTempPath(), "missing.awx")));
            Assert.True(product.ReadFile(WriteWinds(2)));

            Assert.Equal(2, product._value.Length);
            AwxProduct4Amv.AWX_AMV_ELEMENT first = product._value[0];
            Assert.Equal(35.12f, first.Latitude);
            Assert.Equal(110.5f, first.Logitude);
            Assert.Equal(250f, first.Level);
            Assert.Equal(270f, first.WindDirect);
            Assert.Equal(30f, first.WindSpeed);
            Assert.Equal(9500f, first.CloudTopHeight);
            Assert.Equal(220f, first.CloudTopTemperature);
            Assert.Equal(0.85f, first.Qi);
            AwxProduct4Amv.AWX_AMV_ELEMENT second = product._value[1];
            Assert.Equal(-10.25f, second.Latitude);
            Assert.Equal(-45f, second.Logitude);
            Assert.Equal(850f, second.Level);
            Assert.Equal(1f, second.Qi);
            Assert.Equal("2026年7月15日8时5分FY2G云导风", product.Description);
        }

        [Fact]
        public void ReadFile_CountBeyondFileReturnsFalse()
        {
            Assert.False(new AwxProduct4Amv().ReadFile(WriteWinds(3)));
        }
    }
}
