using System;
using System.IO;

namespace Agilent.B1500.Compression.Zip
{
    /// <summary>
    /// Interface providing basic compression feature based on Zip.
    /// </summary>
	public interface IZipper
	{
        /// <summary>
        /// Do a Zip compression from the passed byte array, to the given fileName.
        /// </summary>
        /// <param name="image">Byte array containing data to be compressed.</param>
        /// <param name="fileName">Path of the zip file to be created with compression result.</param>
        void ZipTo(byte[] image, string fileName, string entryName);

        /// <summary>
        /// Do a Zip compression from the passed byte array, to the given stream.
        /// </summary>
        /// <param name="image">Byte array containing data to be compressed.</param>
        /// <param name="stream">A Stream to be saved zip-compressed data</param>
        /// <param name="entryName">Name of the entry saved in the zip file.</param>
        void ZipTo(byte[] image, Stream stream, string entryName);

        /// <summary>
        /// Do a Unzip decompression from the file, and returns its decompressed byte array.
        /// </summary>
        /// <param name="fileName">Path of the zip file to be decompressed.</param>
        /// <param name="entryName">Name of the entry saved in the zip file.</param>
        /// <returns>A byte array containing decompressed data.</returns>
        byte[] UnzipFrom(string fileName, string entryName);

        /// <summary>
        /// Do a Unzip decompression from a stream, and  returns its decompressed byte array.
        /// </summary>
        /// <param name="stream">A Stream from which zip-compressed data is read.</param>
        /// <param name="entryName">Name of the entry to be decompressed.</param>
        /// <returns>A byte array containing decompressed data.</returns>
        byte[] UnzipFrom(Stream stream, string entryName);

        /// <summary>
        /// Returns the name of the first entry to be archived in the specified file.
        /// </summary>
        /// <param name="fileName">Path of the zip file.</param>
        /// <returns>The name of the first entry to be archived in the file.</returns>
        string GetFirstEntryName(string fileName);

        /// <summary>
        /// Do a Zip compression from the passed stream, to another stream with specified entry name.
        /// </summary>
        /// <param name="iStream">A Stream from which raw data is read.</param>
        /// <param name="oStream">A stream to which zip-compressed data is written.</param>
        /// <param name="entryName">Name of the archived entry.</param>
        void Zip(Stream iStream, Stream oStream, string entryName, bool fixedModifiedTime);

        /// <summary>
        /// Do a Zip compression from the passed stream, to another stream with specified entry name.
        /// </summary>
        /// <param name="iStream">A Stream from which raw data is read.</param>
        /// <param name="oStream">A stream to which zip-compressed data is written.</param>
        /// <param name="entryName">Name of the archived entry.</param>
        void Zip(Stream iStream, Stream oStream, string entryName);

        /// <summary>
        /// Do a Unzip decompression from the passed stream, to another stream with the specified entry name.
        /// </summary>
        /// <param name="iStream">A Stream from which zip-compressed data is read.</param>
        /// <param name="oStream">A stream to which decompressed data is written.</param>
        void Unzip(Stream iStream, string entryName, Stream oStream);

        /// <summary>
        /// Do a Unzip decompression from the passed stream, to another stream with the first entry.
        /// </summary>
        /// <param name="iStream">A Stream from which zip-compressed data is read.</param>
        /// <param name="oStream">A stream to which decompressed data is written.</param>
        void UnzipFirstEntry(Stream iStream, Stream oStream);
	}
}
