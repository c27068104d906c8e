/*
 * Wraps one file under a root storage folder, opened for reading or for read/write, and gives
 * byte-level access to it at explicit offsets. OpenRecordedDataFile resolves the folder and file
 * and keeps the last directory, file name and open stream, so a repeat call with the same
 * arguments reuses them. ReadBinData and WriteBinData then seek and use that shared stream.
 * GetFileSize reads the file's properties and, if that fails, reopens the file read-only by its
 * remembered name. Dispose releases the stream and clears the remembered names so the next open
 * resolves everything again.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.FileProperties;
using Windows.Storage.Search;
using Windows.Storage.Streams;

namespace Omniace.ViewModels
{
    public class RecordedDataFile : IDisposable
    {
        /// <summary>
        /// Staging buffer shared by reads and writes. Reads copy through it in chunks of at most
        /// its length, and a write replaces it with an array of exactly the written length, so
        /// later reads use that length as their chunk size.
        /// </summary>
        private byte[] tmp = new byte[609000];
        public uint SampleSize { get; private set; }
        private IRandomAccessStream ReadStream { get; set; }
        private StorageFolder Folder { get; set; }
        private BasicProperties FileProperties;
        private StorageFile File { get; set; }
        private IRandomAccessStream fileStream;
        private StorageFolder RecordFolder { get; set; }
        public string ReadDirectry { get; set; }
        public string ReadFileName { get; set; }
        /// <summary>
        /// The root folder that directory arguments are resolved against.
        /// </summary>
        public RecordedDataFile(StorageFolder recordFolder)
        {
            this.RecordFolder = recordFolder;
        }

        public async Task<bool> OpenRecordedDataFile(string directry, string fileName)
        {
            return await OpenRecordedDataFile(directry, fileName, false);
        }

        /// <summary>
        /// Returns false on an empty file name or on any failure instead of throwing. The steps are
        /// chained through b: a changed directory forces a new file lookup, and a new file forces a
        /// new stream, even when the file name is unchanged.
        /// </summary>
        public async Task<bool> OpenRecordedDataFile(string directry, string fileName, bool canWrite)
        {
            if (fileName == string.Empty) return false;

            try
            {
                bool b = false;
                if (this.ReadDirectry != directry)
                {
                    // An empty directory means the root folder itself. Otherwise only the first
                    // backslash splits the path: "a\b" opens root/a/b, and "a\b\c" asks folder a
                    // for "b\c" as one name.
                    if (directry == string.Empty)
                        this.Folder = this.RecordFolder;
                    else if (directry.IndexOf("\\") >= 0)
                    {
                        string p = directry.Substring(0, directry.IndexOf("\\"));
                        string q = directry.Substring(directry.IndexOf("\\")+1, directry.Length- directry.IndexOf("\\")-1);
                        this.Folder = await (await this.RecordFolder.GetFolderAsync(p)).GetFolderAsync(q);
                    }
                    else
                        this.Folder = await this.RecordFolder.GetFolderAsync(directry);
                    b = true;
                }

                if (this.ReadFileName != fileName || b)
                {
                    try
                    {
                        this.File = await this.Folder.GetFileAsync(fileName);
                    }
                    catch (FileNotFoundException)
                    {
                        // A missing file is created only in write mode. Otherwise the new
                        // exception is caught by the outer catch, which returns false.
                        if (canWrite)
                            this.File = await this.Folder.CreateFileAsync(fileName);
                        else
                            throw new FileNotFoundException();
                    }
                    b = true;
                }

                // The stream is also reopened when the requested access mode differs, for example
                // when switching from reading to writing on the same file.
                if (this.fileStream == null || this.fileStream.CanWrite != canWrite || b)
                {
                    if(this.fileStream != null)
                        this.fileStream.Dispose();

                    if (canWrite)
                        this.fileStream = await this.File.OpenAsync(FileAccessMode.ReadWrite, StorageOpenOptions.AllowReadersAndWriters);
                    else
                        this.fileStream = await this.File.OpenAsync(FileAccessMode.Read, StorageOpenOptions.AllowReadersAndWriters);

                    this.FileProperties = await this.File.GetBasicPropertiesAsync();
                    if (this.FileProperties == null)
                        return false;
                }

                // The names are recorded only after every step succeeded, so a failed open keeps
                // the previous names and the next call retries.
                this.ReadDirectry = directry;
                this.ReadFileName = fileName;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void ReadData(byte[] buffer, uint sampleCnt)
        {
            this.ReadStream.ReadAsync(buffer.AsBuffer(), this.SampleSize * sampleCnt, InputStreamOptions.None);
        }

        public async Task<uint> ReadBinData(byte[] buffer, uint length)
        {
            return await ReadBinData(buffer, length, 0, 0);
        }

        public async Task<uint> ReadBinData(byte[] buffer, uint length, uint position)
        {
            return await ReadBinData(buffer, length, position, 0);
        }

        /// <summary>
        /// Reads up to length bytes from file offset position into buffer, starting at startIndex.
        /// It loops because one read may return fewer bytes than requested. It returns the number
        /// of bytes copied, and returns 0 on any exception or when no stream is open. For example,
        /// length 1,000,000 with the initial 609,000-byte buffer takes reads of 609,000 and
        /// 391,000.
        /// </summary>
        public async Task<uint> ReadBinData(byte[] buffer, uint length, uint position, uint startIndex)
        {
            uint n = 0;
            try
            {
                if (this.fileStream != null)
                {
                    IRandomAccessStream s = this.fileStream;
                    s.Seek(position);
                    Windows.Storage.Streams.IBuffer p;
                    while (n < length)
                    {
                        uint sz = (uint)Math.Min(length - n, this.tmp.Length);
                        p = await s.ReadAsync(this.tmp.AsBuffer(), sz, InputStreamOptions.None);
                        // A zero-length result means the end of the file, so a short file stops
                        // the loop early.
                        if (p.Length <= 0)
                            break;
                        Array.Copy(this.tmp, 0, buffer, startIndex + n, p.Length);
                        n += p.Length;
                    }
                    s = null;
                }
                else
                    n = 0;
            }
            catch (Exception)
            {
                n = 0;
            }
            return n;
        }

        /// <summary>
        /// The properties are fetched on every call, so the size matches the file as it is now. On
        /// failure the file is looked up again by name and reopened read-only, which also replaces
        /// any read/write stream. If that fails too, the size is 0.
        /// </summary>
        public async Task<ulong> GetFileSize()
        {
            try
            {
                this.FileProperties = await this.File.GetBasicPropertiesAsync();
            }catch(Exception)
            {
                try
                {
                    if (this.fileStream != null)
                        this.fileStream.Dispose();
                    this.File = null;
                    this.File = await this.Folder.GetFileAsync(this.ReadFileName);

                    this.fileStream = await this.File.OpenAsync(FileAccessMode.Read, StorageOpenOptions.AllowReadersAndWriters);

                    this.FileProperties = await this.File.GetBasicPropertiesAsync();
                    return this.FileProperties.Size;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            if (this.FileProperties == null)
                return 0;
            return this.FileProperties.Size;
        }

        /// <summary>
        /// Clearing the remembered names makes the next OpenRecordedDataFile resolve the folder and
        /// file again.
        /// </summary>
        public void Dispose()
        {
            if (this.fileStream != null)
                this.fileStream.Dispose();
            this.File = null;
            this.Folder = null;
            this.ReadDirectry = string.Empty;
            this.ReadFileName = string.Empty;
        }
        /// <summary>
        /// Writes up to length bytes of data, starting at startIndex, at file offset position. The
        /// length is clamped to what data holds past startIndex: 100 bytes from index 80 of a
        /// 150-byte array writes 70.
        /// </summary>
        public async Task<uint> WriteBinData(byte[] data, uint length, uint position, int startIndex)
        {
            try
            {
                if (this.fileStream != null)
                {
                    IRandomAccessStream s = this.fileStream;
                    s.Seek(position);
                    uint l = length;
                    if (startIndex + length > data.Length)
                        l = (uint)(data.Length - startIndex);

                    if (l == 0) return 0;
                    // WriteAsync writes the whole buffer, so the staging array is resized to
                    // exactly l bytes.
                    if (this.tmp.Length != l)
                    {
                        this.tmp = null;
                        this.tmp = new byte[l];
                    }
                    Array.Copy(data, startIndex, this.tmp, 0, l);
                    await s.WriteAsync(this.tmp.AsBuffer());
                }
                else return 0;
            }
            catch (Exception)
            {
                return 0;
            }
            return 0;
        }
    }
}
