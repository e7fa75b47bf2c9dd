using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Agilent.B1500.Compression.Zip;
using Xunit;

namespace Agilent.B1500.Compression.Tests
{
    /// <summary>
    /// The jobs of CSharpZipper and ZipCompressor, checked against System.IO.Compression as an independent zip reader and writer.
    /// </summary>
    public class ZipperTests : IDisposable
    {
        // larger than the zipper's read block, so that its copy loops go round
        private static readonly byte[] data = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("B1500 measurement data ", 1000)));
        private static readonly byte[] first = Encoding.ASCII.GetBytes("first entry");

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so every test gets
        /// its own folder.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("zipper").FullName;
        private readonly IZipper zipper = new CSharpZipper();
        private readonly ZipCompressor compressor = new ZipCompressor();

        /// <summary>
        /// Removes the temporary folder.
        /// </summary>
        public void Dispose()
        {
            // Recursive, because the folder still holds the zip files the test wrote.
            Directory.Delete(this.folder, true);
        }

        #region Jobs

        /// <summary>
        /// ZipTo writes a zip file holding the image under the entry name.
        /// </summary>
        [Fact]
        public void ZipToFile()
        {
            string path = Path.Combine(this.folder, "a.zip");
            this.zipper.ZipTo(data, path, "data.bin");
            // Reading the result with System.IO.Compression shows the output is a standard zip,
            // not just one the zipper can read back itself.
            Assert.Equal(data, ReadEntry(File.ReadAllBytes(path), "data.bin"));
        }

        /// <summary>
        /// ZipTo writes zip data holding the image into the caller's stream.
        /// </summary>
        [Fact]
        public void ZipToStream()
        {
            // ToArray returns the whole buffer whatever the Position, even after the stream is
            // closed.
            MemoryStream stream = new MemoryStream();
            this.zipper.ZipTo(data, stream, "data.bin");
            Assert.Equal(data, ReadEntry(stream.ToArray(), "data.bin"));
        }

        /// <summary>
        /// UnzipFrom reads the named entry, not the first, of a zip file.
        /// </summary>
        [Fact]
        public void UnzipFromFile()
        {
            // The zip holds "first.txt" before "data.bin", so getting data back proves the lookup
            // is by name.
            string path = this.WriteZip();
            Assert.Equal(data, this.zipper.UnzipFrom(path, "data.bin"));
        }

        /// <summary>
        /// UnzipFrom reads the named entry, not the first, of a zip stream.
        /// </summary>
        [Fact]
        public void UnzipFromStream()
        {
            Assert.Equal(data, this.zipper.UnzipFrom(new MemoryStream(MakeZip(true)), "data.bin"));
        }

        /// <summary>
        /// GetFirstEntryName names the first entry of a zip file.
        /// </summary>
        [Fact]
        public void GetFirstEntryName()
        {
            Assert.Equal("first.txt", this.zipper.GetFirstEntryName(this.WriteZip()));
        }

        /// <summary>
        /// Compress, with its fixed modified time, and IZipper.Zip with one that is not fixed, zip one stream into another.
        /// </summary>
        [Fact]
        public void Compress()
        {
            MemoryStream compressed = new MemoryStream();
            this.compressor.Compress(new MemoryStream(data), compressed, "data.bin");
            Assert.Equal(data, ReadEntry(compressed.ToArray(), "data.bin"));

            // Compress asks for a fixed modified time, so the same data zips to the same bytes
            MemoryStream again = new MemoryStream();
            this.compressor.Compress(new MemoryStream(data), again, "data.bin");
            // Byte-equal output is only possible because the modified time does not follow the
            // clock.
            Assert.Equal(compressed.ToArray(), again.ToArray());
            // 1980-01-01 is the earliest date the zip DOS date field can hold.
            Assert.Equal(new DateTime(1980, 1, 1), new ZipArchive(new MemoryStream(again.ToArray())).Entries[0].LastWriteTime.DateTime);

            MemoryStream zipped = new MemoryStream();
            this.zipper.Zip(new MemoryStream(data), zipped, "data.bin", false);
            // Only the content is compared here, since this zip's time is not fixed.
            Assert.Equal(data, ReadEntry(zipped.ToArray(), "data.bin"));
        }

        /// <summary>
        /// Decompress writes the named entry, not the first, into the output stream.
        /// </summary>
        [Fact]
        public void Decompress()
        {
            MemoryStream output = new MemoryStream();
            this.compressor.Decompress(new MemoryStream(MakeZip(true)), "data.bin", output);
            Assert.Equal(data, output.ToArray());
        }

        /// <summary>
        /// DecompressFirstEntry writes the first entry into the output stream.
        /// </summary>
        [Fact]
        public void DecompressFirstEntry()
        {
            MemoryStream output = new MemoryStream();
            this.compressor.DecompressFirstEntry(new MemoryStream(MakeZip(true)), output);
            Assert.Equal(first, output.ToArray());
        }

        #endregion Jobs

        #region Failures

        /// <summary>
        /// A missing entry, or a zip with no entry at all, is reported as CompressionNotFoundException.
        /// </summary>
        [Fact]
        public void MissingEntryIsNotFound()
        {
            string path = this.WriteZip();
            // A valid archive with no entry, for the "no first entry" cases.
            byte[] empty = MakeZip(false);
            CompressionNotFoundException e = Assert.Throws<CompressionNotFoundException>(() => this.zipper.UnzipFrom(path, "none"));
            // This text comes from the Nls resources under the exception's full class name.
            Assert.Equal("The entry was not found in the zip data.", e.Message);
            Assert.Throws<CompressionNotFoundException>(() => this.zipper.UnzipFrom(new MemoryStream(MakeZip(true)), "none"));
            Assert.Throws<CompressionNotFoundException>(() => this.compressor.Decompress(new MemoryStream(MakeZip(true)), "none", new MemoryStream()));
            Assert.Throws<CompressionNotFoundException>(() => this.compressor.DecompressFirstEntry(new MemoryStream(empty), new MemoryStream()));
            // The file is overwritten with the empty zip so GetFirstEntryName is tried on a file
            // that exists.
            File.WriteAllBytes(path, empty);
            Assert.Throws<CompressionNotFoundException>(() => this.zipper.GetFirstEntryName(path));
        }

        /// <summary>
        /// A file that can't be read or written is reported as CompressionFileAccessException, keeping the I/O exception.
        /// </summary>
        [Fact]
        public void MissingFileIsFileAccess()
        {
            // The parent folder does not exist, so writing fails with DirectoryNotFoundException.
            // Reads are only checked to be some IOException.
            string missing = Path.Combine(this.folder, "none", "a.zip");
            CompressionFileAccessException e = Assert.Throws<CompressionFileAccessException>(() => this.zipper.ZipTo(data, missing, "data.bin"));
            Assert.IsType<DirectoryNotFoundException>(e.InnerException);
            Assert.Equal("The file could not be read or written.", e.Message);
            Assert.IsAssignableFrom<IOException>(Assert.Throws<CompressionFileAccessException>(() => this.zipper.UnzipFrom(missing, "data.bin")).InnerException);
            Assert.IsAssignableFrom<IOException>(Assert.Throws<CompressionFileAccessException>(() => this.zipper.GetFirstEntryName(missing)).InnerException);
        }

        /// <summary>
        /// Data that is not a valid zip is reported as CompressionZipException, which keeps DotNetZip's message and stack trace through serialization.
        /// </summary>
        [Fact]
        public void InvalidZipIsZipException()
        {
            // The first 200 bytes of data behind four fixed bytes; the test expects this to fail
            // as a zip.
            byte[] broken = new byte[] { 0x50, 0x4b, 0x03, 0x04 }.Concat(data.Take(200)).ToArray();
            CompressionZipException e = Assert.Throws<CompressionZipException>(() => this.zipper.UnzipFrom(new MemoryStream(broken), "data.bin"));
            Assert.NotEmpty(e.ZipMessage);
            Assert.NotEmpty(e.ZipStackTrace);
            Assert.StartsWith("The zip library failed: " + e.ZipMessage, e.Message);
            Assert.Throws<CompressionZipException>(() => this.compressor.DecompressFirstEntry(new MemoryStream(broken), new MemoryStream()));

            // This round trip runs GetObjectData and the serialization constructor directly, with
            // no formatter.
            SerializationInfo info = new SerializationInfo(typeof(CompressionZipException), new FormatterConverter());
            e.GetObjectData(info, new StreamingContext());
            CompressionZipException copy = new CompressionZipException(info, new StreamingContext());
            Assert.Equal(e.ZipMessage, copy.ZipMessage);
            Assert.Equal(e.ZipStackTrace, copy.ZipStackTrace);
            // Message is rebuilt from the restored values, so it must match too.
            Assert.Equal(e.Message, copy.Message);
        }

        /// <summary>
        /// Null and empty arguments are refused where the code checks them.
        /// </summary>
        [Fact]
        public void BadArgumentsAreRefused()
        {
            // Assert.Throws wants the exact type, so empty input must raise ArgumentException
            // itself, and null must raise ArgumentNullException.
            MemoryStream empty = new MemoryStream();
            Assert.Throws<ArgumentNullException>(() => this.compressor.Compress(null, new MemoryStream(), "data.bin"));
            Assert.Throws<ArgumentException>(() => this.compressor.Compress(empty, new MemoryStream(), "data.bin"));
            Assert.Throws<ArgumentNullException>(() => this.compressor.Decompress(new MemoryStream(MakeZip(true)), null, new MemoryStream()));
            Assert.Throws<ArgumentException>(() => this.compressor.Decompress(new MemoryStream(MakeZip(true)), "", new MemoryStream()));
            Assert.Throws<ArgumentNullException>(() => this.compressor.DecompressFirstEntry(new MemoryStream(MakeZip(true)), null));
            Assert.Throws<ArgumentException>(() => this.compressor.DecompressFirstEntry(empty, new MemoryStream()));
            Assert.Throws<ArgumentNullException>(() => this.zipper.ZipTo(null, new MemoryStream(), "data.bin"));
            Assert.Throws<ArgumentException>(() => this.zipper.GetFirstEntryName(""));
        }

        #endregion Failures

        #region Helpers

        // a zip made by System.IO.Compression: "first.txt" then "data.bin", or no entry at all
        private static byte[] MakeZip(bool withEntries)
        {
            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                if (withEntries)
                {
                    // In Create mode only one entry stream may be open at a time, so each is
                    // disposed before the next CreateEntry.
                    using (Stream entry = archive.CreateEntry("first.txt").Open())
                    {
                        entry.Write(first);
                    }
                    using (Stream entry = archive.CreateEntry("data.bin").Open())
                    {
                        entry.Write(data);
                    }
                }
            }
            // This runs after the archive is disposed, because ZipArchive writes the central
            // directory on dispose. leaveOpen keeps the stream usable.
            return zip.ToArray();
        }

        private string WriteZip()
        {
            // The name is fixed and the file is overwritten on each call; the per-test folder
            // keeps tests apart.
            string path = Path.Combine(this.folder, "made.zip");
            File.WriteAllBytes(path, MakeZip(true));
            return path;
        }

        // reads an entry with System.IO.Compression
        private static byte[] ReadEntry(byte[] zip, string entryName)
        {
            // GetEntry returns null for an unknown name, so a missing entry fails the test here
            // with NullReferenceException.
            using (ZipArchive archive = new ZipArchive(new MemoryStream(zip)))
            using (Stream entry = archive.GetEntry(entryName).Open())
            {
                MemoryStream result = new MemoryStream();
                entry.CopyTo(result);
                return result.ToArray();
            }
        }

        #endregion Helpers
    }
}
