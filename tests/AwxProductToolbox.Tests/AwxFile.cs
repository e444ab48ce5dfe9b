using System;
using System.IO;
using System.Text;

namespace AwxProductToolbox.Tests
{
    // Writes small AWX files for the tests: the 40-byte file header, the product header from
    // byte 40 and the data from numHead * sizeRecord on.
    internal static class AwxFile
    {
        private static readonly string folder = Directory.CreateTempSubdirectory("awx").FullName;

        public static string Write(short typeProduct, Action<BinaryWriter> head2, Action<BinaryWriter> data,
            short byteOrder = 0, short sizeRecord = 256, short numHead = 1, string fileName = "TEST.AWX", short quality = 0)
        {
            string path = Path.Combine(folder, Path.GetRandomFileName());
            using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
            {
                Text(bw, fileName, 12);
                Shorts(bw, byteOrder, 40, (short)(sizeRecord - 40), 0, sizeRecord, numHead, 1, typeProduct, 0);
                Text(bw, "SAT2004", 8);
                bw.Write(quality);
                head2(bw);
                bw.Seek(numHead * sizeRecord, SeekOrigin.Begin);
                data(bw);
            }
            return path;
        }

        // A text field padded with NUL to its fixed size
        public static void Text(BinaryWriter bw, string text, int size)
        {
            bw.Write(Encoding.ASCII.GetBytes(text.PadRight(size, '\0')));
        }

        public static void Shorts(BinaryWriter bw, params short[] values)
        {
            foreach (short value in values)
            {
                bw.Write(value);
            }
        }
    }
}
