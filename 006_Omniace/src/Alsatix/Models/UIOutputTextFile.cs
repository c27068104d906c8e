/*
 * Appends a message, unchanged, to one of two alternating CSV logs, UiDataLog1.csv and
 * UiDataLog2.csv, in a fixed log folder. Messages go to whichever file was modified more recently.
 * Once that file exceeds 100000 bytes, the other file is replaced with an empty one and written
 * instead. No timestamp or line break is added, so the caller supplies any row ending. All
 * exceptions are swallowed silently.
 */
using System;
using System.Collections.Generic;
using Windows.Storage;
using RA3100FileConverterWPF;

namespace Omniace.Models
{
    internal class UIOutputTextFile
    {
        public static async System.Threading.Tasks.Task OutputText(String message)
        {
            try
            {
                StorageFolder storageFolder = await StorageFolder.GetFolderFromPathAsync(@"C:\AND\RA\Log");
                StorageFile UiDataLogFile1 = await Utility.CreateFileAsyncRetry(storageFolder, "UiDataLog1.csv", CreationCollisionOption.OpenIfExists);

                StorageFile UiDataLogFile2 = null;
                // A missing second file throws here; the empty catch keeps it null so only the
                // first file is written.
                try{UiDataLogFile2 = await storageFolder.GetFileAsync("UiDataLog2.csv");
                }catch{}

                StorageFile outputFile;
                int writeFileControlSeq = 1;
                if (UiDataLogFile2 == null)
                {
                    outputFile = UiDataLogFile1;
                }
                else
                {
                    var properties = new List<string> { "System.DateModified" };
                    var propvalues1 = await UiDataLogFile1.Properties.RetrievePropertiesAsync(properties);
                    var propvalues2 = await UiDataLogFile2.Properties.RetrievePropertiesAsync(properties);
                    var f1date = propvalues1["System.DateModified"];
                    var f2date = propvalues2["System.DateModified"];
                    // On equal modification times the second file is chosen.
                    if ((DateTimeOffset)f1date > (DateTimeOffset)f2date)
                    {
                        outputFile = UiDataLogFile1;
                        writeFileControlSeq = 1;
                    }
                    else
                    {
                        outputFile = UiDataLogFile2;
                        writeFileControlSeq = 2;
                    }
                }

                var filebasicproperties = await outputFile.GetBasicPropertiesAsync();
                // Writing to file 2 wraps the sequence to 1, and writing to file 1 moves it to 2.
                // The full file is kept and the older one is overwritten with ReplaceExisting.
                if (filebasicproperties.Size > 100000)
                {
                    if (writeFileControlSeq == 2)
                    {
                        writeFileControlSeq = 1;
                    }
                    else
                    {
                        writeFileControlSeq++;
                    }
                    outputFile = await Utility.CreateFileAsyncRetry(storageFolder, "UiDataLog" + writeFileControlSeq.ToString() + ".csv", CreationCollisionOption.ReplaceExisting);
                }
                await FileIO.AppendTextAsync(outputFile, message);
                storageFolder = null;
                outputFile = null;
                UiDataLogFile1 = null;
                UiDataLogFile2 = null;
            }
            catch (Exception ex)
            {
            }
        }

    }
}
