/*
 * Reads fixed-size samples from numbered SSD record files (S1.bin, S2.bin, and so on) in a Storage
 * subfolder, carrying on across file boundaries. ReadAsync must run first to set the folder; it
 * and Restart reset the shared cursor: file index, byte position and end flags. While the RA3100
 * status reports recording, ReadSSDRecordDataAtRecord follows files still being written and uses
 * the recorder's RecordFileSize to decide when to move on. Once recording stops it hands over to
 * ReadSSDRecordDataAtPlay, which moves on at each file's actual size. AddPositionAsync and
 * SubPosition move the same cursor forward or back across files.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI.Xaml;

namespace Omniace.Models
{
    public class RecordData : IDisposable
    {
        #region 変数
        IRandomAccessStream printerRecordDataFile = null;
        /// <summary>
        /// Stream of the SSD file currently being read. OpenSSDRecordDataFile replaces it and sets
        /// it to null when the file is missing.
        /// </summary>
        IRandomAccessStream ssdRecordDataFile = null;
        /// <summary>
        /// Number in the current file name S{index}.bin. ReadAsync and Restart set it to 0, so the
        /// first open in play mode increments it to 1.
        /// </summary>
        private int ssdRecordDataFileIndex = 1;
        IRandomAccessStream memoryRecordDataFile = null;
        #endregion
        #region Property

        public StorageFolder Folder { get; private set; } = null;
        public StorageFolder PrinterFolder { get; private set; } = null;
        public StorageFolder SSDFolder { get; private set; } = null;
        public StorageFolder MemoryFolder { get; private set; } = null;

        /// <summary>
        /// Its RecordStatus selects record or play reading, and its SSDRecordStatus.RecordFileSize
        /// marks when a file being recorded is complete.
        /// </summary>
        public RA3100Structure RA3100 { get; set; }
        /// <summary>
        /// Bytes per sample. Every read size and offset is a multiple of it, and
        /// ReadSSDRecordDataFile divides by it, so it must be nonzero.
        /// </summary>
        public uint SampleDataSize { get; set; }

        public bool PrinterReadEnd { get; set; } = true;
        /// <summary>
        /// Set to true by OpenSSDRecordDataFile when the next file is missing. All SSD reads then
        /// return 0 until it is cleared.
        /// </summary>
        public bool SSDReadEnd { get; set; } = true;
        public bool MemoryReadEnd { get; set; } = true;
        #endregion

        #region データロード
        public void Dispose()
        {
            printerRecordDataFile?.Dispose();
            ssdRecordDataFile?.Dispose();
            memoryRecordDataFile?.Dispose();
        }

        public async Task ReadAsync(StorageFolder folderPath)
        {
            this.Folder = folderPath;
            // GetFolderAsync fails if the Storage subfolder is absent, and then no state below is
            // reset.
            this.SSDFolder = await this.Folder.GetFolderAsync("Storage");
            // Disposes the old streams. The SSD field is then set to null so later reads reopen a
            // file instead of using the disposed stream.
            this.Dispose();
            ssdRecordDataFile = null;
            ssdFlag = true;
            SSDReadEnd = false;
            ssdFileReadEnd = true;
            ssdFirstReaded = false;
            ssdRecordDataFileIndex = 0;
            ssdRecordDataFilePosition = 0;
        }

        /// <summary>
        /// True when no file is open or the current one is used up, so the next read first opens a
        /// file.
        /// </summary>
        private bool ssdFileReadEnd = true;
        /// <summary>
        /// Lets the current file be reopened once, at the saved position, when reading passes from
        /// record to play mode.
        /// </summary>
        private bool ssdFlag = true;

        /// <summary>
        /// Sets the cursor back to before S1.bin with the same state ReadAsync leaves, and keeps
        /// the folder.
        /// </summary>
        public void Restart()
        {
            if (ssdRecordDataFile != null)
            {
                ssdRecordDataFile.Dispose();
                ssdRecordDataFile = null;
            }
            ssdFileReadEnd = true;
            ssdFirstReaded = false;
            ssdRecordDataFileIndex = 0;
            ssdRecordDataFilePosition = 0;
            SSDReadEnd = false;
            ssdFlag = true;
        }

        /// <summary>
        /// True once a record-mode read has started. Only then does a non-recording call carry on
        /// in play mode; before that it returns 0.
        /// </summary>
        private bool ssdFirstReaded = false;
        /// <summary>
        /// Byte offset in the current file. After each read it is rounded down to a sample
        /// boundary.
        /// </summary>
        private ulong ssdRecordDataFilePosition = 0;
        public async Task<ulong> ReadSSDRecordDataAtRecord(byte[] buffer, uint sampleCnt)
        {
            if (SSDReadEnd) return 0;

            if (RA3100.RA3100Status.RecordStatus != RA3100Status.Status.Record)
            {
                if (ssdFirstReaded)
                {
                    if (ssdFlag)
                    {
                        ssdFlag = false;
                        // If the reopen fails, SSDReadEnd stays true and this call and later ones
                        // return 0.
                        await OpenSSDRecordDataFile(ssdRecordDataFilePosition);
                        if (ssdRecordDataFile == null) return 0;
                    }
                    return await ReadSSDRecordDataAtPlay(buffer, sampleCnt);
                }
                else   return 0;
            }

            if(!ssdFirstReaded)
            {
                ssdRecordDataFileIndex = 1;
                ssdFirstReaded = true;
            }

            if (ssdFileReadEnd)
            {
                await OpenSSDRecordDataFile(ssdRecordDataFilePosition);
                // While recording, a file the recorder has not made yet is opened again by the
                // next read.
                if (ssdRecordDataFile == null) { SSDReadEnd = false; return 0; }
            }

            ulong _sampleCnt = await ReadSSDRecordDataFile(buffer, sampleCnt);
            // Short read. Example: 100 requested and 60 read; the other 40 are read into a
            // temporary buffer and copied in at byte offset 60 × SampleDataSize.
            if (_sampleCnt < sampleCnt)
            {
                // The recorder has finished this file, so the rest comes from the next file.
                if ((ulong)RA3100.RA3100Status.SSDRecordStatus.RecordFileSize <= ssdRecordDataFilePosition)
                {
                    byte[] _buffer = new byte[(sampleCnt - _sampleCnt) * SampleDataSize];
                    ulong _cnt = await ReadNextSSDRecordDataFile(_buffer, (uint)(sampleCnt - _sampleCnt));
                    _buffer.CopyTo(buffer, (int)(_sampleCnt * SampleDataSize));
                    _sampleCnt += _cnt;
                    _buffer = null;
                }
                else
                {
                    // ReadSSDRecordDataFile returns 0 when the stream became null during its
                    // await, so the file is reopened at the saved position.
                    if (ssdRecordDataFile == null)
                    {
                        await OpenSSDRecordDataFile(ssdRecordDataFilePosition);
                    }
                    if (ssdRecordDataFile == null) return _sampleCnt;
                    byte[] _buffer = new byte[(sampleCnt - _sampleCnt) * SampleDataSize];
                    // The file is still growing, so a second read of the same stream picks up
                    // bytes written since the first read.
                    ulong _cnt = await ReadSSDRecordDataFile(_buffer, (uint)(sampleCnt - _sampleCnt));
                    _buffer.CopyTo(buffer, (int)(_sampleCnt * SampleDataSize));
                    _sampleCnt += _cnt;
                    if ((ulong)RA3100.RA3100Status.SSDRecordStatus.RecordFileSize <= ssdRecordDataFilePosition) 
                    {
                        _buffer = new byte[(sampleCnt - _sampleCnt) * SampleDataSize];
                        _cnt = await ReadNextSSDRecordDataFile(_buffer, (uint)(sampleCnt - _sampleCnt));
                        _buffer.CopyTo(buffer, (int)(_sampleCnt * SampleDataSize));
                        _sampleCnt += _cnt;
                    }
                    _buffer = null;
                }
            }
            else
            {
                // Full read that ended exactly at the finished file size, so the next call opens
                // the next file at offset 0.
                if ((ulong)RA3100.RA3100Status.SSDRecordStatus.RecordFileSize <= ssdRecordDataFilePosition)
                {
                    ssdRecordDataFileIndex++;
                    ssdRecordDataFilePosition = 0;
                    ssdFileReadEnd = true;
                }
            }
            return _sampleCnt;
        }

        public async Task<ulong> ReadSSDRecordDataAtPlay(byte[] buffer, uint sampleCnt)
        {
            if (SSDReadEnd) return 0;

            // The previous file was used up, so the next numbered file is opened from its start.
            if(ssdFileReadEnd)
            {
                ssdRecordDataFileIndex++;
                ssdRecordDataFilePosition = 0;
                await OpenSSDRecordDataFile(ssdRecordDataFilePosition);
                if (ssdRecordDataFile == null) return 0;
            }

            // Nothing is left in this file. The flag makes the next call move to the next file.
            if (ssdRecordDataFile.Size <= ssdRecordDataFilePosition)
            {
                ssdFileReadEnd = true;
                return 0;
            }

            ulong _sampleCnt = await ReadSSDRecordDataFile(buffer, sampleCnt);

            if (_sampleCnt < sampleCnt && ssdRecordDataFile.Size <= ssdRecordDataFilePosition)
            {
                ssdFileReadEnd = true;
                byte[] _buffer = new byte[(sampleCnt - _sampleCnt) * SampleDataSize];
                // Recursion with ssdFileReadEnd set opens the next file and fills the rest. It
                // stops at the first missing file, where SSDReadEnd makes it return 0.
                ulong _cnt = await ReadSSDRecordDataAtPlay(_buffer, (uint)(sampleCnt - _sampleCnt));
                _buffer.CopyTo(buffer, (int)(_sampleCnt * SampleDataSize));
                _sampleCnt += _cnt;
                _buffer = null;
            }

            return _sampleCnt;
        }

        public async Task AddPositionAsync(ulong byteCount)
        {
            // Without an open stream, moving starts at the start of the next file.
            if (ssdRecordDataFile == null)
            {
                if (SSDReadEnd) return;
                ssdRecordDataFileIndex++;
                ssdRecordDataFilePosition = 0;
                await OpenSSDRecordDataFile(ssdRecordDataFilePosition);
                if (ssdRecordDataFile == null) return;
            }

            do
            {
                // Example: size 1000, position 900, byteCount 250. Only 100 bytes remain, so 150
                // carry into the next file and the position there becomes 150. An exact match
                // lands at offset 0 of the next file.
                ulong size = ssdRecordDataFile.Size - ssdRecordDataFilePosition;
                if (size > byteCount)
                {
                    ssdRecordDataFilePosition += byteCount;
                    ssdRecordDataFile.Seek(ssdRecordDataFilePosition);
                    return;
                }
                else
                {
                    byteCount -= size;
                    ssdRecordDataFileIndex++;
                    ssdRecordDataFilePosition = 0;
                    await OpenSSDRecordDataFile(ssdRecordDataFilePosition);
                }
            } while (!SSDReadEnd);
        }

        public async Task<bool> SubPosition(ulong byteCount)
        {
            if (ssdRecordDataFile == null)
            {
                if (SSDReadEnd) return false;
                ssdRecordDataFileIndex++;
                ssdRecordDataFilePosition = 0;
                await OpenSSDRecordDataFile(ssdRecordDataFilePosition);
                if (ssdRecordDataFile == null) return false;
            }

            while (true)
            {
                // Example: position 100, byteCount 300, index 3. 200 carry back, S2.bin is opened
                // at its end (say 1000), and the position becomes 800.
                if (ssdRecordDataFilePosition >= byteCount)
                {
                    ssdRecordDataFilePosition -= byteCount;
                    ssdRecordDataFile.Seek(ssdRecordDataFilePosition);
                    return true;
                }

                // No file comes before S1.bin. A false result can still leave the cursor at the
                // end of an earlier file reached by the loop.
                if (ssdRecordDataFileIndex - 1 < 1) return false;
                byteCount -= ssdRecordDataFilePosition;
                ssdRecordDataFileIndex--;
                await OpenSSDRecordDataFile(0);
                ssdRecordDataFilePosition = ssdRecordDataFile.Size;
                ssdRecordDataFile.Seek(ssdRecordDataFilePosition);
            }
        }
        #endregion

        #region GUIスロット作成
        /// <summary>
        /// スロットのGUIを作成
        /// </summary>
        public static async Task MakeSlotsGUIAsync(StorageFolder folderPath, Slot[] slots, int mode, List<string> unitCustomList)
        {
            // Hands slot GUI creation to RA3100Structure unchanged.
            await RA3100Structure.MakeSlotsGUIAsync(folderPath, slots, mode, unitCustomList);
        }
        #endregion

        #region プリンター出力ファイルオープン

        private async Task<IRandomAccessStream> OpenRecordedDataFile(StorageFolder folder, string fileName)
        {
            var item = await folder.TryGetItemAsync(fileName);
            if (item == null) return null;
            // AllowReadersAndWriters lets the recorder keep writing the file while it is read
            // here.
            return await (item as StorageFile).OpenAsync(FileAccessMode.Read, StorageOpenOptions.AllowReadersAndWriters);
        }
        private async Task OpenSSDRecordDataFile(ulong psition)
        {
            // The previous stream is released before the next one replaces it.
            ssdRecordDataFile?.Dispose();
            // Index 3 opens S3.bin.
            ssdRecordDataFile = await OpenRecordedDataFile(SSDFolder, @"S" + ssdRecordDataFileIndex + @".bin");
            if (ssdRecordDataFile == null)
            {
                // A missing file ends all SSD reading until ReadAsync or Restart clears
                // SSDReadEnd; while recording, the reader clears it again to wait for the file.
                SSDReadEnd = true;
                return;
            }
            ssdFileReadEnd = false;
            ssdRecordDataFile.Seek(psition);
        }
        #endregion

        #region 計測データ作成
        /// <summary>
        /// SSD入力記録ファイルのサンプルデータ作成
        /// </summary>
        private async Task<ulong> ReadSSDRecordDataFile(byte[] buffer, uint sampleCnt)
        {
            ulong position = ssdRecordDataFile.Position;
            // Reads up to sampleCnt × SampleDataSize bytes into the start of the buffer. At the
            // current end of the file fewer bytes can arrive.
            await ssdRecordDataFile.ReadAsync(buffer.AsBuffer(), sampleCnt * SampleDataSize, InputStreamOptions.None);
            if (ssdRecordDataFile == null) return 0;

            // Only whole samples count. Example: SampleDataSize 8, 20 bytes read from offset 0:
            // the count is 2 and the seek goes back to 16, so the partial sample is read again
            // next time.
            ulong cnt = (ssdRecordDataFile.Position - position) / (ulong)SampleDataSize;
            ssdRecordDataFile.Seek(ssdRecordDataFile.Position - ssdRecordDataFile.Position % (ulong)SampleDataSize);
            ssdRecordDataFilePosition = ssdRecordDataFile.Position;
            return cnt;
        }

        private async Task<ulong> ReadNextSSDRecordDataFile(byte[] buffer, uint sampleCnt)
        {
            // Moves to the start of the next numbered file before reading.
            ssdRecordDataFileIndex++;
            ssdRecordDataFilePosition = 0;
            await OpenSSDRecordDataFile(ssdRecordDataFilePosition);
            // Called only while recording: a next file not made yet is opened by the next read.
            if (ssdRecordDataFile == null) { SSDReadEnd = false; ssdFileReadEnd = true; return 0; }
            else return await ReadSSDRecordDataFile(buffer, sampleCnt);
        }
        #endregion
    }
}
