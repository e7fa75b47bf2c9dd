using System;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using Ionic.Zip;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Compression.Zip
{
    #region Exceptions
    /// <summary>
    /// The root class of exceptions thrown by Compression functions.
    /// </summary>
    [Serializable]
    public class CompressionFunctionException : NlsException
    {

        /// <summary>
        /// Constructs this instance.
        /// </summary>
        public CompressionFunctionException()
            : base()
        {
        }

        /// <summary>
        /// Constructs this instance from a SystemException.
        /// </summary>
        /// <param name="e">SystemException to create this</param>
        public CompressionFunctionException(SystemException e)
            : base(e)
        {
        }

        /// <summary>
        /// Constructs this instance from the other exception.
        /// </summary>
        /// <param name="e">A NlsException to create this</param>
        public CompressionFunctionException(CompressionFunctionException e)
            : base(e)
        {
        }

        /// <summary>
        /// Constructs this instance from SerializationInfo and StreamingContext
        /// </summary>
        /// <param name="info">A SerializationInfo</param>
        /// <param name="context">A StreamingContext</param>
        public CompressionFunctionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception class related to file access failure.
    /// </summary>
    [Serializable]
    public class CompressionFileAccessException : CompressionFunctionException
    {
        /// <summary>
        /// Constructs this instance.
        /// </summary>
        public CompressionFileAccessException()
            : base()
        {
        }

        /// <summary>
        /// Constructs this instance from a SystemException.
        /// </summary>
        /// <param name="e">SystemException to create this</param>
        public CompressionFileAccessException(SystemException e)
            : base(e)
        {
        }

        /// <summary>
        /// Constructs this instance from the other exception.
        /// </summary>
        /// <param name="e">A NlsException to create this</param>
        public CompressionFileAccessException(CompressionFunctionException e)
            : base(e)
        {
        }

        /// <summary>
        /// Constructs this instance from SerializationInfo and StreamingContext
        /// </summary>
        /// <param name="info">A SerializationInfo</param>
        /// <param name="context">A StreamingContext</param>
        public CompressionFileAccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// The exception class related to the not-found exception.
    /// </summary>
    [Serializable]
    public class CompressionNotFoundException : CompressionFunctionException
    {

        /// <summary>
        /// Constructs this instance.
        /// </summary>
        public CompressionNotFoundException()
            : base()
        {
        }

        /// <summary>
        /// Constructs this instance from a SystemException.
        /// </summary>
        /// <param name="e">SystemException to create this</param>
        public CompressionNotFoundException(SystemException e)
            : base(e)
        {
        }

        /// <summary>
        /// Constructs this instance from the other exception.
        /// </summary>
        /// <param name="e">A NlsException to create this</param>
        public CompressionNotFoundException(CompressionFunctionException e)
            : base(e)
        {
        }

        /// <summary>
        /// Constructs this instance from SerializationInfo and StreamingContext
        /// </summary>
        /// <param name="info">A SerializationInfo</param>
        /// <param name="context">A StreamingContext</param>
        public CompressionNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }

    /// <summary>
    /// The exception class related to Zip library exceptions.
    /// </summary>
    [Serializable]
    public class CompressionZipException : CompressionFunctionException
    {
        /// <summary>
        /// The library error is kept as plain strings, so it survives serialization through
        /// GetObjectData and the serialization constructor.
        /// </summary>
        private string message;
        private string stacktrace;

        /// <summary>
        /// Constructs this instance from message and stacktrace.
        /// </summary>
        /// <param name="message">Message of the exception.</param>
        /// <param name="stacktrace">StackTrace of the exception.</param>
        public CompressionZipException(string message, string stacktrace)
            : base()
        {
            // Null is stored as empty, so the message parameters and the serialized values are
            // never null.
            this.message = (message == null) ? String.Empty : message;
            this.stacktrace = (stacktrace == null) ? String.Empty : stacktrace;
        }

        /// <summary>
        /// Constructs this instance from SerializationInfo and StreamingContext
        /// </summary>
        /// <param name="info">A SerializationInfo</param>
        /// <param name="context">A StreamingContext</param>
        public CompressionZipException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These keys must match the ones written in GetObjectData, with Qualify applied in the
            // same way on both sides.
            this.message = info.GetString(this.Qualify("message"));
            this.stacktrace = info.GetString(this.Qualify("stacktrace"));
        }

        /// <summary>
        /// message property.
        /// </summary>
        public string ZipMessage
        {
            get
            {
                return this.message;
            }
        }

        /// <summary>
        /// stacktrace property.
        /// </summary>
        public string ZipStackTrace
        {
            get
            {
                return this.stacktrace;
            }
        }

        /// <summary>
        /// Sets up an GetObjectData method to add message and stacktrace.
        /// </summary>
        /// <param name="info">A SerializationInfo.</param>
        /// <param name="context">A StreamingContext.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The base data is added first, then the two extra values, under the same keys the
            // serialization constructor reads.
            info.AddValue(this.Qualify("message"), this.message);
            info.AddValue(this.Qualify("stacktrace"), this.stacktrace);
        }

        /// <summary>
        /// Returns Nls message needed to show this Exception.
        /// </summary>
        /// <param name="key">The key associated with Nls resource id.</param>
        /// <returns>An instance of NlsMessage.</returns>
        protected override NlsMessage CreateNlsMessage(string key)
        {
            // The parameters are passed by position: message first, then stack trace.
            object[] p = {
                this.message,
                this.stacktrace
            };
            return new NlsMessage(key, p);
        }
    }
    #endregion Exceptions

    /// <summary>
    /// A class, implementing the IZipper interface in C#.
    /// </summary>
    public class CSharpZipper : IZipper
    {
        // read block size
        private const int readBlock = 8192;

        #region Constructors
        /// <summary>
        /// Registers the code page encodings, IBM437 among them, that DotNetZip needs.
        /// </summary>
        static CSharpZipper()
        {
            // The static constructor runs once, before the first instance or static member is
            // used. So every zip call sees the registered code pages.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }
        #endregion Constructors

        #region Implementation of IZipper interface

        /// <summary>
        /// Do a Zip compression from the passed byte array, to the given fileName.
        /// </summary>
        /// <param name="image">Byte array containing data to be compressed.</param>
        /// <param name="fileName">Path of the zip file to be created with compression result.</param>
        /// <param name="entryName">Name of the entry saved in the zip file.</param>
        /// <exception cref="CompressionZipException">Thrown when failed in Zip library.</exception>
        /// <exception cref="CompressionFileAccessException">Thrown when file access failed.</exception>
        public void ZipTo(byte[] image, string fileName, string entryName)
        {
            if (image == null)
            {
                // The null check comes before File.Create, so a null image never leaves an empty
                // or partial file behind. fileName and entryName are not checked here.
                throw new System.ArgumentNullException();
            }

            try
            {
                // File.Create replaces any existing file at fileName. Leaving the using block
                // finishes the archive and closes the file.
                using (ZipOutputStream ostream = new ZipOutputStream(System.IO.File.Create(fileName)))
                {
                    ZipEntry entry = ostream.PutNextEntry(entryName);
                    // The current local time is stamped, so two calls with the same image give
                    // different archives.
                    entry.CreationTime = DateTime.Now;
                    ostream.Write(image, 0, image.Length);
                }
            }
            catch (ZipException e)
            {
                // Only the text of the library error is kept. The ZipException itself is not
                // attached, so its type is lost to callers.
                throw new CompressionZipException(e.Message, e.StackTrace);
            }
            catch (IOException e)
            {
                // The I/O, access-rights and security failures all become
                // CompressionFileAccessException. Other exceptions, such as a bad path argument,
                // pass through unchanged.
                throw new CompressionFileAccessException(e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (System.Security.SecurityException e)
            {
                throw new CompressionFileAccessException(e);
            }
        }

        /// <summary>
        /// Do a Zip compression from the passed byte array, to the given stream.
        /// </summary>
        /// <param name="image">Byte array containing data to be compressed.</param>
        /// <param name="stream">A Stream to be saved zip-compressed data</param>
        /// <param name="entryName">Name of the entry saved in the zip file</param>
        /// <exception cref="CompressionZipException">Thrown when failed in Zip library.</exception>
        /// <exception cref="CompressionFileAccessException">Thrown when file access failed.</exception>
        public void ZipTo(byte[] image, Stream stream, string entryName)
        {
            if (image == null || stream == null)
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                // The ZipOutputStream owns the stream here, so disposing it finishes the archive
                // and closes the caller's stream too.
                using (ZipOutputStream ostream = new ZipOutputStream(stream))
                {
                    ZipEntry entry = ostream.PutNextEntry(entryName);
                    entry.CreationTime = DateTime.Now;
                    ostream.Write(image, 0, image.Length);
                }
            }
            catch (ZipException e)
            {
                throw new CompressionZipException(e.Message, e.StackTrace);
            }
            catch (IOException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (System.Security.SecurityException e)
            {
                throw new CompressionFileAccessException(e);
            }
        }

        /// <summary>
        /// Do a Unzip decompression from the file, and returns its decompressed byte array.
        /// </summary>
        /// <param name="fileName">Path of the zip file to be decompressed.</param>
        /// <param name="entryName">Name of the entry saved in the zip file.</param>
        /// <returns>A byte array containing decompressed data.</returns>
        /// <exception cref="CompressionZipException">Thrown when failed in Zip library.</exception>
        /// <exception cref="CompressionNotFoundException">Thrown when the file does not contain the specified entry.</exception>
        /// <exception cref="CompressionFileAccessException">Thrown when file access failed.</exception>
        public byte[] UnzipFrom(string fileName, string entryName)
        {
            try
            {
                using (ZipInputStream istream = new ZipInputStream(System.IO.File.OpenRead(fileName)))
                {
                    ZipEntry entry;
                    // Names are compared with ordinal, case-sensitive equality. The first matching
                    // entry wins, and later duplicates are never read.
                    while ((entry = istream.GetNextEntry()) != null)
                    {
                        if (entry.FileName == entryName)
                        {
                            // The array is sized from the size stored in the entry. If the data
                            // ends early, the unfilled tail stays zero and the array is still
                            // returned at full length.
                            byte[] buffer = new byte[entry.UncompressedSize];
                            int count = 0;
                            int offset = 0;
                            while (offset < buffer.Length)
                            {
                                // Read may return fewer bytes than asked for, so offset builds up
                                // over calls. For example, a 20000-byte entry may come back as
                                // 8192 and then 11808.
                                count = istream.Read(buffer, offset, buffer.Length - offset);
                                // Zero means the entry data has ended. Stopping here keeps the
                                // loop from spinning on short data.
                                if (count <= 0)
                                {
                                    break;
                                }
                                offset += count;
                            }
                            return buffer;
                        }
                    }
                    // This is reached only when no entry matched. CompressionNotFoundException is
                    // not one of the catch types below, so it leaves unchanged.
                    throw new CompressionNotFoundException();
                }
            }
            catch (ZipException e)
            {
                throw new CompressionZipException(e.Message, e.StackTrace);
            }
            catch (IOException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (System.Security.SecurityException e)
            {
                throw new CompressionFileAccessException(e);
            }
        }

        /// <summary>
        /// Do a Unzip decompression from a stream, and  returns its decompressed byte array.
        /// </summary>
        /// <param name="stream">A Stream from which zip-compressed data is read.</param>
        /// <param name="entryName">Name of the entry to be decompressed.</param>
        /// <returns>A byte array containing decompressed data.</returns>
        /// <exception cref="CompressionZipException">Thrown when failed in Zip library.</exception>
        /// <exception cref="CompressionNotFoundException">Thrown when the stream does not contain the specified entry.</exception>
        /// <exception cref="CompressionFileAccessException">Thrown when file access failed.</exception>
        public byte[] UnzipFrom(Stream stream, string entryName)
        {
            if (stream == null || entryName == null)
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                using (ZipInputStream istream = new ZipInputStream(stream))
                {
                    ZipEntry entry;
                    while ((entry = istream.GetNextEntry()) != null)
                    {
                        // The comparison is exact and case-sensitive, and only the first entry
                        // with this name is returned.
                        if (entry.FileName == entryName)
                        {
                            // Same sizing rule as the file overload: the array is sized from the
                            // entry, and a short read leaves zero bytes at the end.
                            byte[] buffer = new byte[entry.UncompressedSize];
                            int count = 0;
                            int offset = 0;
                            while (offset < buffer.Length)
                            {
                                count = istream.Read(buffer, offset, buffer.Length - offset);
                                if (count <= 0)
                                {
                                    break;
                                }
                                offset += count;
                            }
                            return buffer;
                        }
                    }
                    throw new CompressionNotFoundException();
                }
            }
            catch (ZipException e)
            {
                throw new CompressionZipException(e.Message, e.StackTrace);
            }
            catch (IOException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (System.Security.SecurityException e)
            {
                throw new CompressionFileAccessException(e);
            }
        }

        /// <summary>
        /// Do a Zip compression from the passed stream, to another stream with specified entry name.
        /// </summary>
        /// <param name="iStream">A Stream from which raw data is read.</param>
        /// <param name="oStream">A stream to which zip-compressed data is written.</param>
        /// <param name="entryName">Name of the archived entry.</param>
        void IZipper.Zip(Stream iStream, Stream oStream, string entryName, bool fixedModifiedTime)
        {
            // This is reachable only through an IZipper reference. Null arguments are refused
            // before any zip data is written.
            if (iStream == null || oStream == null || entryName == null)
            {
                throw new System.ArgumentNullException();
            }
            // Explicit interface members cannot be called by simple name, so this resolves to the
            // private Zip method below and does not recurse.
            Zip(iStream, oStream, entryName, fixedModifiedTime);
        }

        /// <summary>
        /// Do a Zip compression from the passed stream, to another stream with specified entry name.
        /// </summary>
        /// <param name="iStream">A Stream from which raw data is read.</param>
        /// <param name="oStream">A stream to which zip-compressed data is written.</param>
        /// <param name="entryName">Name of the archived entry.</param>
        void IZipper.Zip(Stream iStream, Stream oStream, string entryName)
        {
            if (iStream == null || oStream == null || entryName == null)
            {
                throw new System.ArgumentNullException();
            }
            // The three-argument form always uses the fixed 1980 time.
            Zip(iStream, oStream, entryName, true);
        }

        /// <summary>
        /// Do a Unzip decompression from the passed stream, to another stream with the specified entry name.
        /// </summary>
        /// <param name="iStream">A Stream from which zip-compressed data is read.</param>
        /// <param name="oStream">A stream to which decompressed data is written.</param>
        public void Unzip(Stream iStream, string entryName, Stream oStream)
        {
            // All three arguments are checked before the archive is opened, so a null oStream
            // fails before any input is consumed.
            if (iStream == null || entryName == null || oStream == null)
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                using (ZipInputStream isrm = new ZipInputStream(iStream))
                {
                    ZipEntry entry;
                    while ((entry = isrm.GetNextEntry()) != null)
                    {
                        if (entry.FileName == entryName)
                        {
                            // Copying in fixed 8192-byte blocks keeps memory flat whatever the
                            // entry size.
                            byte[] buffer = new byte[readBlock];
                            while (true)
                            {
                                int r = isrm.Read(buffer, 0, buffer.Length);
                                if (r <= 0)
                                {
                                    break;
                                }
                                oStream.Write(buffer, 0, r);
                            }
                            // Only the first matching entry is copied. Any later entry with the
                            // same name is ignored.
                            return;
                        }
                    }
                    throw new CompressionNotFoundException();
                }
            }
            catch (ZipException e)
            {
                throw new CompressionZipException(e.Message, e.StackTrace);
            }
            catch (IOException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (System.Security.SecurityException e)
            {
                throw new CompressionFileAccessException(e);
            }
        }

        /// <summary>
        /// Do a Unzip decompression from the passed stream, to another stream with the first entry.
        /// </summary>
        /// <param name="iStream">A Stream from which zip-compressed data is read.</param>
        /// <param name="oStream">A stream to which decompressed data is written.</param>
        public void UnzipFirstEntry(Stream iStream, Stream oStream)
        {
            if (iStream == null || oStream == null)
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                using (ZipInputStream isrm = new ZipInputStream(iStream))
                {
                    // Only the first entry is read, whatever its name. An archive with no entries
                    // gives CompressionNotFoundException.
                    ZipEntry entry = isrm.GetNextEntry();
                    if (entry == null)
                    {
                        throw new CompressionNotFoundException();
                    }
                    byte[] buffer = new byte[readBlock];
                    while (true)
                    {
                        int r = isrm.Read(buffer, 0, buffer.Length);
                        if (r <= 0)
                        {
                            break;
                        }
                        oStream.Write(buffer, 0, r);
                    }
                    return;
                }
            }
            catch (ZipException e)
            {
                throw new CompressionZipException(e.Message, e.StackTrace);
            }
            catch (IOException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (System.Security.SecurityException e)
            {
                throw new CompressionFileAccessException(e);
            }
        }

        /// <summary>
        /// Returns the name of the first entry to be archived in the specified file.
        /// </summary>
        /// <param name="fileName">Path of the zip file.</param>
        /// <returns>The name of the first entry to be archived in the file.</returns>
        public string GetFirstEntryName(string fileName)
        {
            if (fileName == null)
            {
                throw new System.ArgumentNullException();
            }

            // the input string must have at least one character.
            if (fileName.Length <= 0)
            {
                throw new System.ArgumentException();
            }

            try
            {
                // Only the first entry header is read, and the file is opened read-only.
                using (ZipInputStream istream = new ZipInputStream(System.IO.File.OpenRead(fileName)))
                {
                    ZipEntry entry;
                    if ((entry = istream.GetNextEntry()) != null)
                    {
                        return entry.FileName;
                    }
                    throw new CompressionNotFoundException();
                }
            }
            catch (ZipException e)
            {
                throw new CompressionZipException(e.Message, e.StackTrace);
            }
            catch (IOException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (System.Security.SecurityException e)
            {
                throw new CompressionFileAccessException(e);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Do a Zip compression from the passed stream, to another stream with specified entry name.
        /// </summary>
        /// <param name="iStream">A Stream from which raw data is read.</param>
        /// <param name="oStream">A stream to which zip-compressed data is written.</param>
        private void Zip(Stream iStream, Stream oStream, string entryName, bool fixedModifiedTime)
        {
            try
            {
                using (ZipOutputStream osrm = new ZipOutputStream(oStream))
                {
                    ZipEntry entry = osrm.PutNextEntry(entryName);
                    // A fixed time of 1980-01-01 is the earliest date the zip DOS timestamp can
                    // hold. Using it makes the entry times the same on every run, so the same
                    // input does not get a different timestamp each time it is zipped.
                    DateTime time = fixedModifiedTime ? new DateTime(1980, 1, 1) : DateTime.Now;
                    // The modified, accessed and created times all get the same value.
                    entry.SetEntryTimes(time, time, time);
                    byte[] buffer = new byte[readBlock];
                    // The loop uses Length and Position, so iStream must be seekable. Copying
                    // starts at the current Position, not at the start of the stream, and ends
                    // when Position reaches Length.
                    while (iStream.Length - iStream.Position > 0)
                    {
                        // This is the number of bytes still unread. It is capped to the buffer
                        // size on the next line. For example, 20000 remaining bytes are read as
                        // 8192, then 8192, then 3616.
                        int readCount = (int)(iStream.Length - iStream.Position);
                        int maxQuery = (readCount < buffer.Length) ? readCount : buffer.Length;
                        int readed = iStream.Read(buffer, 0, maxQuery);
                        // Only the bytes actually returned by Read are written, because Read may
                        // return fewer bytes than were asked for.
                        osrm.Write(buffer, 0, readed);
                    }
                }
            }
            catch (ZipException e)
            {
                throw new CompressionZipException(e.Message, e.StackTrace);
            }
            catch (IOException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new CompressionFileAccessException(e);
            }
            catch (System.Security.SecurityException e)
            {
                throw new CompressionFileAccessException(e);
            }
        }

        #endregion
    }

    /// <summary>
    /// Provides functions related to the Compression.Zip part.
    /// </summary>
    public class ZipCompressor
    {
        // private fields
        private IZipper zipper;

        #region Constructors
        /// <summary>
        /// Constructs this instance.
        /// </summary>
        public ZipCompressor()
        {
            // Every instance always uses CSharpZipper, so the static encoding registration has run
            // before any call.
            zipper = new CSharpZipper();
        }
        #endregion Constructors

        #region public methods

        /// <summary>
        /// Zip Compresses a given stream.
        /// </summary>
        /// <param name="iStream">Compress target stream.</param>
        /// <param name="oStream">Result data.</param>
        /// <exception cref="System.ArgumentNullException">if its stream is null</exception>
        public void Compress(System.IO.Stream iStream, System.IO.Stream oStream, string entryName)
        {
            if ((iStream == null) || (oStream == null) || (entryName == null))
            {
                throw new System.ArgumentNullException();
            }
            // Reading Length needs a seekable stream. An empty input or an empty entry name is
            // rejected before any zip data is written to oStream.
            if ((iStream.Length == 0) || (entryName.Length == 0))
            {
                throw new System.ArgumentException();
            }
            // This goes through IZipper's three-argument Zip, so archives made by Compress always
            // carry the fixed 1980 entry time.
            this.zipper.Zip(iStream, oStream, entryName);
        }

        /// <summary>
        /// Zip Decompresses a given stream.
        /// </summary>
        /// <param name="iStream">Compress target stream.</param>
        /// <param name="oStream">Result data.</param>
        /// <param name="entryName">Expanded data name.</param>
        /// <exception cref="System.ArgumentNullException">if its stream is null</exception>
        /// <exception cref="System.ArgumentException">if its entryName is empty</exception>
        public void Decompress(System.IO.Stream iStream, string entryName, System.IO.Stream oStream)
        {
            if ((iStream == null) || (entryName == null) || (oStream == null))
            {
                throw new System.ArgumentNullException();
            }
            // As in Compress, Length needs a seekable stream, and an empty archive stream is
            // refused before the zipper reads it.
            if ((iStream.Length == 0) || (entryName.Length <= 0))
            {
                throw new System.ArgumentException();
            }
            this.zipper.Unzip(iStream, entryName, oStream);
        }

        /// <summary>
        /// Zip decompressed first data.
        /// </summary>
        /// <param name="iStream">Compress target stream.</param>
        /// <param name="oStream">Decompress result data.</param>
        /// <exception cref="System.ArgumentNullException">if its stream is null</exception>
        /// <exception cref="System.ArgumentException">if its input stream is empty</exception>
        public void DecompressFirstEntry(System.IO.Stream iStream, System.IO.Stream oStream)
        {
            if ((iStream == null) || (oStream == null))
            {
                throw new System.ArgumentNullException();
            }
            // An empty input is refused here. An archive that has bytes but no entries is reported
            // by UnzipFirstEntry as CompressionNotFoundException.
            if (iStream.Length == 0)
            {
                throw new System.ArgumentException();
            }
            this.zipper.UnzipFirstEntry(iStream, oStream);
        }
        #endregion
    }

}
