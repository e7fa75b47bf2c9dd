using System;
using System.IO;
using System.Linq;
using Agilent.B1500.Compression.Zip;

namespace Agilent.B1500.Compression.Example
{
    /// <summary>
    /// Zips a file into a zip file, then reads it back: Example INPUT ZIP.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the example.
        /// </summary>
        /// <param name="args">The input file and the zip file to be created.</param>
        /// <returns>0 on success, 1 when the compression failed.</returns>
        public static int Main(string[] args)
        {
            // A wrong argument count exits with 2, apart from the 1 of a failed compression.
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Example INPUT ZIP");
                return 2;
            }

            // Only CompressionFunctionException is turned into exit code 1. Any other exception,
            // such as one from File.ReadAllBytes, is not caught here.
            try
            {
                byte[] input = File.ReadAllBytes(args[0]);
                IZipper zipper = new CSharpZipper();
                zipper.ZipTo(input, args[1], Path.GetFileName(args[0]));

                // The name is read back from the zip, so the round trip checks what was actually
                // written.
                string entryName = zipper.GetFirstEntryName(args[1]);
                Console.WriteLine("entry: " + entryName);

                byte[] output = zipper.UnzipFrom(args[1], entryName);
                Console.WriteLine("size: " + output.Length + " bytes, same as input: " + output.SequenceEqual(input));
                return 0;
            }
            catch (CompressionFunctionException e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
