using System;
using System.IO;

namespace Example
{
    /// <summary>
    /// Plays the part of Visual Studio, the host of the custom tool: runs EntityGenerator on one
    /// .sql file and writes the generated file beside it.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            string inputFilePath = Path.GetFullPath(args[0]);
            Generator.EntityGenerator generator = new Generator.EntityGenerator();
            byte[] bytes;
            try
            {
                bytes = generator.Generate(inputFilePath, File.ReadAllText(inputFilePath), args[1]);
            }
            catch (Exception e)
            {
                // The host reports a failed custom tool and leaves no output file.
                Console.Error.WriteLine(e.Message);
                return 1;
            }

            string outputFilePath = Path.Combine(
                Path.GetDirectoryName(inputFilePath),
                Path.GetFileNameWithoutExtension(inputFilePath) + generator.GetDefaultExtension());
            File.WriteAllBytes(outputFilePath, bytes);
            Console.WriteLine(outputFilePath);
            return 0;
        }
    }
}
