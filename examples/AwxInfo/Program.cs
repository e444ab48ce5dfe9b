using System;
using AwxProductToolbox;

namespace AwxInfo
{
    // 示例：读取一个 AWX 文件，打印其格式标识、产品类型、描述和数据摘要
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: dotnet run --project examples/AwxInfo -- FILE.AWX");
                return 1;
            }
            string fileName = args[0];
            AwxHead1 head = new AwxHead1();
            head.ReadHead(fileName);
            Console.WriteLine("{0} product type {1}", head._fmtFlag, head._typeProduct);

            if (head._typeProduct == 1)
            {
                AwxProduct1 image = new AwxProduct1();
                if (!image.ReadFile(fileName))
                {
                    return CannotRead(fileName);
                }
                Console.WriteLine(image.StrDescription);
                Console.WriteLine("image {0} x {1}, first grey value {2}",
                    image.awxHead2.width, image.awxHead2.height, image.awxData[0]);
            }
            else if (head._typeProduct == 3)
            {
                AwxProduct3 grid = new AwxProduct3();
                if (!grid.ReadFile(fileName))
                {
                    return CannotRead(fileName);
                }
                Console.WriteLine(grid.Description);
                Console.WriteLine("grid {0} columns x {1} rows, top left longitude {2} latitude {3}, spacing {4} / {5}",
                    grid.m_width, grid.m_height, grid.m_lonLeft, grid.m_latTop, grid.m_lonInv, grid.m_latInv);
                Console.WriteLine("valid range {0} to {1}, first cell {2}",
                    grid.m_valueMin, grid.m_valueMax, grid._value[0]);
            }
            else if (head._typeProduct == 4)
            {
                AwxProduct4Amv winds = new AwxProduct4Amv();
                if (!winds.ReadFile(fileName))
                {
                    return CannotRead(fileName);
                }
                Console.WriteLine(winds.Description);
                Console.WriteLine("{0} winds", winds._value.Length);
                if (winds._value.Length > 0)
                {
                    AwxProduct4Amv.AWX_AMV_ELEMENT first = winds._value[0];
                    Console.WriteLine("first wind at latitude {0} longitude {1}, level {2}, direction {3}, speed {4}",
                        first.Latitude, first.Logitude, first.Level, first.WindDirect, first.WindSpeed);
                }
            }
            else
            {
                Console.WriteLine("product type {0} is not read", head._typeProduct);
                return 1;
            }
            return 0;
        }

        static int CannotRead(string fileName)
        {
            Console.WriteLine("{0} cannot be read", fileName);
            return 1;
        }
    }
}
