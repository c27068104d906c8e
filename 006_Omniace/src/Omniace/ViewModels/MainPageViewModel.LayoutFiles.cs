/*
 * Saves and restores per-window layout settings as INI-style text files. The save methods build
 * "[Section]\nKey=Value" text from view-model properties and overwrite a fixed file in the given
 * folder. The load methods read the same keys back through Models.Utility.OpenSettingFile and
 * assign them to the properties. An integer target picks the property set: 1 for the Monitor
 * fields, 0 for the Saisei fields and any other number for the Comp fields. Save and load of
 * GUISettingOther.ini must agree on that mapping. Every method catches all exceptions, so a failed
 * read or write leaves the file or properties as far as it got.
 */
namespace Omniace.ViewModels
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading.Tasks;
    using Windows.Storage;
    using Prism.Windows.Mvvm;

    public partial class MainPageViewModel : ViewModelBase
    {

        /// <summary>
        /// 再生ウインドウ　レイアウト保存ファイルを保存する
        /// </summary>
        public async Task SaveGUISettingOtherFile(StorageFolder folderPath, int tartget)
        {
            // Any exception while building, creating or writing is caught below and discarded, so
            // the returned task completes even when nothing was saved.
            try
            {
                // Only the three key lines of one target are appended, so the file holds a single
                // [Other] section.
                StringBuilder str = new StringBuilder(256);
                // Enum values are written as their integer value, which is the form
                // LoadGUISettingOtherFile casts back.
                if (tartget == 1)
                {
                    //追加情報有無　in RA3100
                    //YT表示軸　監視
                    str
                        .Append("[Other]\n")
                        .Append($"IsOutputRecordingInfoXML={IsOutputBinaryDataHeaderFile}\n")
                        .Append($"YTXAxisNotation={((int)YTXAxisNotationMonitor)}\n")
                        .Append($"SamplingDisplayMode={((int)SamplingDisplayModeMonitor)}\n")
                    ;
                }
                else if (tartget == 0)
                {
                    //追加情報有無　in RA3100
                    //YT表示軸　再生
                    str
                        .Append("[Other]\n")
                        .Append($"IsOutputRecordingInfoXML={IsOutputBinaryDataHeaderFileSaisei}\n")
                        .Append($"YTXAxisNotation={((int)YTXAxisNotationSaisei)}\n")
                        .Append($"SamplingDisplayMode={((int)SamplingDisplayModeSaisei)}\n")
                    ;
                }
                else
                {
                    //追加情報有無　in RA3100
                    //YT表示軸　比較
                    str
                        .Append("[Other]\n")
                        .Append($"IsOutputRecordingInfoXML={IsOutputBinaryDataHeaderFileComp}\n")
                        .Append($"YTXAxisNotation={((int)YTXAxisNotationComp)}\n")
                        .Append($"SamplingDisplayMode={((int)SamplingDisplayModeComp)}\n")
                    ;
                }
                //保存するファイルを作成する
                StorageFile file = await Models.Utility.CreateFileAsyncRetry(folderPath, "GUISettingOther.ini", CreationCollisionOption.ReplaceExisting);
                //指定したファイル名で保存する
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                // The file was just created with ReplaceExisting, so this stream starts on an
                // empty file and no older content remains.
                using (Stream stream = await file.OpenStreamForWriteAsync())
                using (StreamWriter sw = new StreamWriter(stream, Encoding.UTF8))
                {
                    // WriteLineAsync adds a line terminator after text that already ends in "\n",
                    // so the saved file ends with an empty line.
                    await sw.WriteLineAsync(str.ToString());
                }
            }
            catch
            {
                //何もしない
            }
        }

        /// <summary>
        /// 共通情報　レイアウト保存ファイルを保存する
        /// </summary>
        public async Task SaveGUISettingCommunicationFile(StorageFolder folderPath)
        {
            try
            {
                StringBuilder str = new StringBuilder();
                // Enum properties are interpolated as their member names and the IP address as its
                // text form. The loader reads them back with Enum.Parse and IPAddress.Parse, so
                // the written text must stay parseable by those calls.
                str
                    .Append("[DataTransfer]\n")
                    .Append($"Active={DataTransferActive}\n")
                    .Append($"Mode={DataTransferMode}\n")
                    .Append($"DataType={DataTransferTarget}\n")
                    .Append($"Protocol={DataTransferProtocol}\n")
                    .Append($"UDPDestinationIPAddress={DataTransferUdpDestinationIPAddress}\n")
                    .Append($"UDPDestinationPort={DataTransferUdpDestinationPort}\n")
                    .Append($"TransferData={DataTransferTransferData}\n")
                    .Append($"ThinningOut={DataTransferThinningOut}\n")
                    .Append($"TimeStamp={DataTransferTimeStamp}\n")
                ;
                //保存するファイルを作成する
                StorageFile file = await Models.Utility.CreateFileAsyncRetry(folderPath, "GUISettingCommunication.ini", CreationCollisionOption.ReplaceExisting);
                //指定したファイル名で保存する
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                using (Stream stream = await file.OpenStreamForWriteAsync())
                using (StreamWriter sw = new StreamWriter(stream, Encoding.UTF8))
                {
                    await sw.WriteLineAsync(str.ToString());
                }
            }
            catch
            {
                //何もしない
            }
        }

        //Load********************************************

        /// <summary>
        /// 解析ウインドウ　レイアウト保存ファイルを読み込む
        /// </summary>
        public async Task LoadGUISettingMonitorFile(StorageFolder folderPath, StorageFolder secondFolderPath, int target)
        {
            try
            {
                //指定したファイルを読み込む
                var (setting, version) = await Models.Utility.OpenSettingFile("GUISettingDisplay.ini", folderPath, secondFolderPath);
                // A null setting means no file was opened, and every property keeps its current
                // value.
                if (setting != null)
                {
                    // Example: version 1 with target 2 calls the 1.0 reader with target 2. Version
                    // 2 with target 2 does nothing, because the 2.0 reader takes no target and
                    // runs only for targets other than 0 and 2.
                    if (version <= 1)
                    {
                        // Target 0 is never loaded from this file, whatever the version.
                        if (target != 0)
                        {
                            LoadGUISettingDisplayFile1_0(setting, target);
                        }
                    }
                    else if (target != 0 && target != 2)
                    {
                        LoadGUISettingDisplayFile2_0(setting);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 条件設定ウインドウ　レイアウト保存ファイルを読み込む
        /// </summary>
        public async Task LoadGUISettingOtherFile(StorageFolder folderPath, StorageFolder secondFolderPath, int target)
        {
            try
            {
                //ファイルバージョンに応じてフォルダパスを変更する
                int ver = await Models.Utility.LoadFileVersion(folderPath);
                // For version 1 the second folder is dropped, so OpenSettingFile is called with
                // only the first folder.
                if (ver == 1)
                {
                    secondFolderPath = null;
                }
                // The version returned here is discarded. The one read by LoadFileVersion is what
                // decided the folders.
                var (setting, _) = await Models.Utility.OpenSettingFile("GUISettingOther.ini", folderPath, secondFolderPath);
                if (setting != null)
                {
                    // Uses the same target mapping as SaveGUISettingOtherFile, so a file saved for
                    // one target loads into the same set of properties.
                    if (target == 1)
                    {
                        IsOutputBinaryDataHeaderFile = setting.GetProfileBoolValue("Other", "IsOutputRecordingInfoXML", false);
                        // The stored integer is cast directly to the enum type, matching the
                        // integer form the save writes.
                        YTXAxisNotationMonitor = (XAxisNotationEnum)setting.GetProfileIntValue("Other", "YTXAxisNotation", 0);
                        SamplingDisplayModeMonitor = (SamplingDisplayModeEnum)setting.GetProfileIntValue("Other", "SamplingDisplayMode", 0);
                    }
                    else if (target == 0)
                    {
                        // Saisei fields, loaded for target 0. The fallback values are false and 0,
                        // as for the other targets.
                        IsOutputBinaryDataHeaderFileSaisei = setting.GetProfileBoolValue("Other", "IsOutputRecordingInfoXML", false);
                        YTXAxisNotationSaisei = (XAxisNotationEnum)setting.GetProfileIntValue("Other", "YTXAxisNotation", 0);
                        SamplingDisplayModeSaisei = (SamplingDisplayModeEnum)setting.GetProfileIntValue("Other", "SamplingDisplayMode", 0);
                    }
                    else
                    {
                        // Comp fields, loaded for any target other than 0 and 1.
                        IsOutputBinaryDataHeaderFileComp = setting.GetProfileBoolValue("Other", "IsOutputRecordingInfoXML", false);
                        YTXAxisNotationComp = (XAxisNotationEnum)setting.GetProfileIntValue("Other", "YTXAxisNotation", 0);
                        SamplingDisplayModeComp = (SamplingDisplayModeEnum)setting.GetProfileIntValue("Other", "SamplingDisplayMode", 0);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 共通情報データ　レイアウト保存ファイルを読み込む
        /// </summary>
        public async Task LoadGUISettingCommunicationFile(StorageFolder folderPath, StorageFolder secondFolderPath)
        {
            try
            {
                //指定したファイルを読み込む
                var (setting, _) = await Models.Utility.OpenSettingFile("GUISettingCommunication.ini", folderPath, secondFolderPath);
                // When no file is found, the data transfer properties keep their current values.
                if (setting != null)
                {
                    // Fields are assigned one after another. If a later parse throws, the fields
                    // before it already hold the file values and the rest keep their old ones.
                    DataTransferActive = setting.GetProfileBoolValue("DataTransfer", "Active", false);
                    // Enum.Parse with this overload is case-sensitive and throws on a name that
                    // matches no member, which ends the load at this field.
                    DataTransferMode = (DataTransferModeEnum)Enum.Parse(typeof(DataTransferModeEnum), setting.GetProfileStringValue("DataTransfer", "Mode", DataTransferModeEnum.Always.ToString()));
                    DataTransferTarget = (DataTransferTargetEnum)Enum.Parse(typeof(DataTransferTargetEnum), setting.GetProfileStringValue("DataTransfer", "DataType", DataTransferTargetEnum.PRINTER.ToString()));
                    DataTransferProtocol = (DataTransferProtocolEnum)Enum.Parse(typeof(DataTransferProtocolEnum), setting.GetProfileStringValue("DataTransfer", "Protocol", DataTransferProtocolEnum.TCP.ToString()));
                    // IPAddress.Parse throws on text that is not a valid address, which stops the
                    // remaining fields from loading.
                    DataTransferUdpDestinationIPAddress = IPAddress.Parse(setting.GetProfileStringValue("DataTransfer", "UDPDestinationIPAddress", "203.0.113.2"));
                    // Read as a plain integer, with 3100 passed as the fallback value.
                    DataTransferUdpDestinationPort = setting.GetProfileIntValue("DataTransfer", "UDPDestinationPort", 3100);
                    DataTransferTransferData = (DataTransferTransferDataEnum)Enum.Parse(typeof(DataTransferTransferDataEnum), setting.GetProfileStringValue("DataTransfer", "TransferData", DataTransferTransferDataEnum.Intermittent.ToString()));
                    // Read as a plain integer, with 1 passed as the fallback value.
                    DataTransferThinningOut = setting.GetProfileIntValue("DataTransfer", "ThinningOut", 1);
                    // Written by the save as the interpolated bool text and read back through
                    // GetProfileBoolValue with false as the fallback.
                    DataTransferTimeStamp = setting.GetProfileBoolValue("DataTransfer", "TimeStamp", false);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
