/*
 * Appends a timestamped message to one of two alternating logs, UiError1.txt and UiError2.txt,
 * which keeps the log to about two files of roughly 100000 bytes each. In standalone mode the logs
 * go to a fixed folder path; otherwise they go to the app's local data folder. Messages go to
 * whichever file was modified more recently. When that file is over the limit, the other file is
 * replaced with an empty one and written instead. Every exception is caught and discarded, so a
 * failed write never reaches the caller.
 */
using System;
using System.Collections.Generic;
using Windows.Storage;
using RA3100FileConverterWPF;

namespace Omniace.Models
{
    public static class UIErrorFile
    {
        public static async System.Threading.Tasks.Task OutputText(String message)
        {
            try
            {
                // Each entry is the local time, a line break, the message and a closing line
                // break.
                var now = DateTime.Now;
                string nowString = now.ToString() + Environment.NewLine;
                message = nowString + message + Environment.NewLine;

                StorageFolder storageFolder;

                if (App.UIFMode.Mode == UIFMode.mode.Standalone)
                {
                    storageFolder = await StorageFolder.GetFolderFromPathAsync(@"C:\AND\RA\Log");
                }
                else
                {
                    storageFolder = ApplicationData.Current.LocalFolder;
                }
                // OpenIfExists keeps an existing first log instead of truncating it.
                StorageFile errorFile1 = await Utility.CreateFileAsyncRetry(storageFolder, "UiError1.txt", CreationCollisionOption.OpenIfExists);

                StorageFile errorFile2 = null;
                try
                {
                    // GetFileAsync throws when the file is absent; the empty catch leaves
                    // errorFile2 null, so the first file is used alone.
                    errorFile2 = await storageFolder.GetFileAsync("UiError2.txt");
                }
                catch
                {
                }

                StorageFile outputFile;
                int writeFileControlSeq = 1;
                if (errorFile2 == null)
                {
                    outputFile = errorFile1;
                }
                else
                {
                    var properties = new List<string> { "System.DateModified" };
                    var propvalues1 = await errorFile1.Properties.RetrievePropertiesAsync(properties);
                    var propvalues2 = await errorFile2.Properties.RetrievePropertiesAsync(properties);
                    var f1date = propvalues1["System.DateModified"];
                    var f2date = propvalues2["System.DateModified"];
                    // Only a strictly newer first file wins; on equal modification times the
                    // second file is chosen.
                    if ((DateTimeOffset)f1date > (DateTimeOffset)f2date)
                    {
                        outputFile = errorFile1;
                        writeFileControlSeq = 1;
                    }
                    else
                    {
                        outputFile = errorFile2;
                        writeFileControlSeq = 2;
                    }
                }

                var filebasicproperties = await outputFile.GetBasicPropertiesAsync();
                // With file 1 at 100001 bytes, the sequence becomes 2 and UiError2.txt is
                // recreated empty, discarding its older entries while file 1 is kept; from file 2
                // the sequence wraps back to 1.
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
                    outputFile = await Utility.CreateFileAsyncRetry(storageFolder, "UiError" + writeFileControlSeq.ToString() + ".txt", CreationCollisionOption.ReplaceExisting);
                }
                await FileIO.AppendTextAsync(outputFile, message);
                storageFolder = null;
                outputFile = null;
                errorFile1 = null;
                errorFile2 = null;
            }
            catch (Exception ex)
            {
            }
        }

    }
}
