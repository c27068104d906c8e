
namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// Returns true only when the correction panel is shown, a correction file exists in the
        /// local "Saisei" folder, and some compared channel or unit setting differs from the
        /// freshly read original. Every other path returns false.
        /// </summary>
        public async Task<Boolean> CheckSaiseiDataChanged()
        {
            if (MainPageModel.MainPage.RARecordFrame.Content is SaiseiSettingPanelView)
            {
                // 設定データ記録時の補正データを読み込む(補正データを残さないようにフラグを立て、一連の処理終了時にFlg参照して消してします)
                readSaiseiOriginRAFileFlg = true;

                StorageFolder rASystemFolder = await KnownFolders.VideosLibrary.GetFolderAsync(MainPageModel.RASystemFolderName);

                StorageFolder folderPath;

                try
                {
                    // The temporary folder name is tried first. If that folder is missing, the
                    // method falls back to the selected folder name. Other exception types are not
                    // caught here.
                    folderPath = await rASystemFolder.GetFolderAsync(RecDataSelectedFolderNameSaiseiTemp);
                }
                catch (System.IO.FileNotFoundException)
                {
                    folderPath = await rASystemFolder.GetFolderAsync(RecDataSelectedFolderName);
                }
                catch (System.IO.DirectoryNotFoundException)
                {
                    folderPath = await rASystemFolder.GetFolderAsync(RecDataSelectedFolderName);
                }

                // Same format test as above: RA3 files are read into RA3100, otherwise the
                // consolidated RA2 reader is used.
                if (File.Exists(folderPath.Path + @"\RA3RecInfo.xml"))
                {
                    await this.RA3100.ReadDataAsync(folderPath);
                }
                else
                {
                    await Consolidate2.ReadDataAsync(folderPath.Path);
                }

                readSaiseiOriginRAFileFlg = false;

                // 記録フォルダ名は保存時には入っていないので、補正時のデータと違って表示されてしまうのを防ぐ
                string orgRecFolderName = this._RA3100.Folder;
                // The folder name is cleared before serializing because saved correction files do
                // not contain it, and leaving it in would show a difference. The value kept in
                // orgRecFolderName is not written back anywhere in this method.
                this._RA3100.Folder = "";

                // The serialized settings are written to CheckTemp.xml in the system folder on
                // every call, since the condition is constant.
                string xmlRA3100saisei = string2xml.Serialization<RA3100Structure>(this._RA3100);

                if (true)
                {
                    Save.SaveFile(rASystemFolder.Path + @"\CheckTemp.xml", xmlRA3100saisei);
                }


                // 補正時に保存した補正ファイルを読込む
                StorageFolder localSaiseiFolder = await ApplicationData.Current.LocalFolder.GetFolderAsync("Saisei");


                // An RA3 correction file without a number suffix is looked for first, then the RA2
                // name. The check uses the unsuffixed name, while the file read later may carry a
                // number suffix.
                string saiseiName = "SAISEI_RA3RecInfo";

                // 補正ファイルがRA3のレコーダ情報の場合
                if (File.Exists(localSaiseiFolder.Path + @"\" + saiseiName + ".XML"))
                {
                }
                else
                {
                    // Reached only when no unsuffixed RA3 correction file exists. If the RA2 one
                    // is also missing, there is nothing to compare against.
                    saiseiName = "SAISEI_RA2RecInfo";
                    // 補正ファイルがRA2のレコーダ情報の場合
                    if (File.Exists(localSaiseiFolder.Path + @"\" + saiseiName + ".XML"))
                    {
                    }
                    else
                    {
                        // 補正ファイルが存在しない場合は比較の必要性なし
                        return false;
                    }
                }

                // Unlike the copy step, the suffix here also requires a non-empty SetName. An
                // entry with a number but no set name falls back to "1".
                string saiseiNum = "1";

                if (Current - 1 >= 0)
                {
                    if (SaiseiList[Current - 1].SaiseiNumber != "" && SaiseiList[Current - 1].SetName != "")
                    {
                        saiseiNum = SaiseiList[Current - 1].SaiseiNumber;
                    }
                }
                string inTargetPath;
                // The numbered file is read when not replaying. During replay the unsuffixed file
                // is read instead.
                if (!NowReplayFlg)
                {
                    inTargetPath = localSaiseiFolder.Path + @"\" + saiseiName + saiseiNum + ".XML";
                }
                else
                {
                    inTargetPath = localSaiseiFolder.Path + @"\" + saiseiName + ".XML";
                }

                RA3100Structure saiseiData = null;

                // GetFileFromPathAsync throws if the file does not exist rather than returning
                // null, so a missing numbered file ends this method with an exception.
                StorageFile sourceFile = await StorageFile.GetFileFromPathAsync(inTargetPath);
                if (sourceFile != null)
                {
                    var stream = await sourceFile.OpenAsync(Windows.Storage.FileAccessMode.Read);
                    var size = stream.Size;
                    // The whole file is read in one buffer. The size is cast to uint, so this
                    // assumes files under 4 GB.
                    var tmpBuffer = new Windows.Storage.Streams.Buffer((uint)size);
                    var resultBuffer = await stream.ReadAsync(tmpBuffer, (uint)size, Windows.Storage.Streams.InputStreamOptions.None);
                    var reader = Windows.Storage.Streams.DataReader.FromBuffer(resultBuffer);
                    var result = reader.ReadString(resultBuffer.Length);

                    try
                    {
                        // A parse failure is swallowed here and leaves saiseiData null, which
                        // triggers the retry below.
                        saiseiData = string2xml.Deserialize<RA3100Structure>(result);
                    }
                    catch (Exception e)
                    {

                    }
                    if (saiseiData == null)
                    {
                        // On a failed parse, the numbered file is copied over the unsuffixed one
                        // and the same file is read again. A second parse failure is not caught.
                        File.Copy(localSaiseiFolder.Path + @"\" + saiseiName + saiseiNum + ".XML", localSaiseiFolder.Path + @"\" + saiseiName + ".XML", true);
                        stream = await sourceFile.OpenAsync(Windows.Storage.FileAccessMode.Read);
                        size = stream.Size;
                        tmpBuffer = new Windows.Storage.Streams.Buffer((uint)size);
                        resultBuffer = await stream.ReadAsync(tmpBuffer, (uint)size, Windows.Storage.Streams.InputStreamOptions.None);
                        reader = Windows.Storage.Streams.DataReader.FromBuffer(resultBuffer);
                        result = reader.ReadString(resultBuffer.Length);
                        saiseiData = string2xml.Deserialize<RA3100Structure>(result);
                    }
                }
                // Folder is cleared for the same reason as on the original data, so it cannot
                // count as a difference.
                saiseiData.Folder = "";

                // Any single differing field in the per-channel check counts as a change.
                if (!CheckSaiseiDataChanged_RA3100Structure(saiseiData, RA3100))
                {
                    // チャンネル設定に変更が無い場合は、比較する必要なし
                    return false;
                }
                else
                {
                    // 補正変更あり
                    return true;
                }
            }

            return false;
        }
    }
}
