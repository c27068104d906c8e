
/*
 * Compares the recorder settings of the selected record folder with the Saisei copies kept under
 * LocalFolder\Saisei. CopySaiseiRecInfoFiles writes those copies: it saves the current settings
 * into the chosen record folder, then copies the RA3 or RA2 recorder-info files with a number
 * suffix taken from SaiseiList[Current - 1]. CheckSaiseiDataChanged reloads the folder's settings
 * with Folder blanked, writes them to CheckTemp.xml, and deserializes the matching copy. It
 * returns true only when CheckSaiseiDataChanged_RA3100Structure reports a difference. Both methods
 * act only while RARecordFrame shows SaiseiSettingPanelView. Copying clears
 * RecDataSelectedFolderNameSaiseiTemp, the name the check tries first.
 */
namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        public async Task<Boolean> CheckSaiseiDataChanged()
        {
            // When any other panel is shown, nothing is read and the method falls through to
            // return false.
            if (MainPageModel.MainPage.RARecordFrame.Content is SaiseiSettingPanelView)
            {
                // 設定データ記録時の補正データを読み込む(補正データを残さないようにフラグを立て、一連の処理終了時にFlg参照して消してします)
                readSaiseiOriginRAFileFlg = true;

                StorageFolder rASystemFolder = await KnownFolders.VideosLibrary.GetFolderAsync(MainPageModel.RASystemFolderName);

                StorageFolder folderPath;

                try
                {
                    // GetFolderAsync throws when the folder is missing, so a temp name that does
                    // not resolve falls back to RecDataSelectedFolderName.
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

                // The presence of RA3RecInfo.xml selects the RA3 reader; otherwise the folder is
                // read as RA2 data through Consolidate2.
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
                this._RA3100.Folder = "";

                // Serializes _RA3100 while Folder is blank, so the saved XML carries no record
                // folder name.
                string xmlRA3100saisei = string2xml.Serialization<RA3100Structure>(this._RA3100);

                if (true)
                {
                    Save.SaveFile(rASystemFolder.Path + @"\CheckTemp.xml", xmlRA3100saisei);
                }


                // 補正時に保存した補正ファイルを読込む
                StorageFolder localSaiseiFolder = await ApplicationData.Current.LocalFolder.GetFolderAsync("Saisei");


                // The RA3 copy is looked for first, then the RA2 copy. If neither unnumbered file
                // exists, there is nothing to compare and the method returns false.
                string saiseiName = "SAISEI_RA3RecInfo";

                // 補正ファイルがRA3のレコーダ情報の場合
                if (File.Exists(localSaiseiFolder.Path + @"\" + saiseiName + ".XML"))
                {
                }
                else
                {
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

                // The suffix defaults to "1". With Current = 3, SaiseiList[2] is used: if its
                // SaiseiNumber is "5" and its SetName is non-empty, the file read is
                // SAISEI_RA3RecInfo5.XML. Unlike CopySaiseiRecInfoFiles, this test also requires
                // SetName.
                string saiseiNum = "1";

                if (Current - 1 >= 0)
                {
                    if (SaiseiList[Current - 1].SaiseiNumber != "" && SaiseiList[Current - 1].SetName != "")
                    {
                        saiseiNum = SaiseiList[Current - 1].SaiseiNumber;
                    }
                }
                string inTargetPath;
                // Outside replay the numbered copy is read; during replay the unnumbered file is
                // read.
                if (!NowReplayFlg)
                {
                    inTargetPath = localSaiseiFolder.Path + @"\" + saiseiName + saiseiNum + ".XML";
                }
                else
                {
                    inTargetPath = localSaiseiFolder.Path + @"\" + saiseiName + ".XML";
                }

                RA3100Structure saiseiData = null;

                StorageFile sourceFile = await StorageFile.GetFileFromPathAsync(inTargetPath);
                if (sourceFile != null)
                {
                    // Reads the whole file into one buffer and decodes it with DataReader's
                    // default UTF-8 encoding.
                    var stream = await sourceFile.OpenAsync(Windows.Storage.FileAccessMode.Read);
                    var size = stream.Size;
                    var tmpBuffer = new Windows.Storage.Streams.Buffer((uint)size);
                    var resultBuffer = await stream.ReadAsync(tmpBuffer, (uint)size, Windows.Storage.Streams.InputStreamOptions.None);
                    var reader = Windows.Storage.Streams.DataReader.FromBuffer(resultBuffer);
                    var result = reader.ReadString(resultBuffer.Length);

                    // Deserialization errors are swallowed here, leaving saiseiData null so the
                    // branch below runs.
                    try
                    {
                        saiseiData = string2xml.Deserialize<RA3100Structure>(result);
                    }
                    catch (Exception e)
                    {

                    }
                    // Copies the numbered file over the unnumbered one, then rereads sourceFile
                    // and deserializes again. This second attempt is not wrapped in try, so a
                    // failure there propagates to the caller.
                    if (saiseiData == null)
                    {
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
                // Blanks Folder just as was done on _RA3100, so the folder name never counts as a
                // setting change.
                saiseiData.Folder = "";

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

        /// <summary>
        /// Another product's step of SetRecDataSelectedFolderName's replay branch: copies the
        /// RA2/RA3 recorder-info files for its correction panel (SaiseiSettingPanelView); moved
        /// here since this program has none of them.
        /// </summary>
        private async Task CopySaiseiRecInfoFiles(string recDataSelectedFolderName)
        {
            // 一時保存場所を空白にしておく
            this.RecDataSelectedFolderNameSaiseiTemp = "";

            // 元ファイルを上書きコピー
            if (MainPageModel.MainPage.RARecordFrame.Content is SaiseiSettingPanelView)
            {
                // The record folder named by the argument is resolved inside the RA system folder
                // under the Videos library.
                StorageFolder rASystemFolder = await KnownFolders.VideosLibrary.GetFolderAsync(MainPageModel.RASystemFolderName);

                StorageFile sourceFile;

                StorageFolder folderPath;

                folderPath = await rASystemFolder.GetFolderAsync(recDataSelectedFolderName);

                string recName;

                // The RA3 case saves the current RA3100 settings before choosing RA3RecInfo.xml as
                // the file to copy.
                if (File.Exists(folderPath.Path + @"\RA3RecInfo.xml"))
                {
                    RA3100.SaveGeneral(this.RA3100);
                    sourceFile = await StorageFile.GetFileFromPathAsync(folderPath.Path + @"\RA3RecInfo.xml");
                    recName = "SAISEI_RA3RecInfo";
                }
                else
                {
                    // Consolidate2 is pointed at this record folder before ConsolidatedSetting2 is
                    // saved, then RA2RecInfo.xml from the same folder is copied.
                    Consolidate2.FolderPath = folderPath.Path;
                    Consolidate2.Save(this.ConsolidatedSetting2);

                    sourceFile = await StorageFile.GetFileFromPathAsync(folderPath.Path + @"\RA2RecInfo.xml");
                    recName = "SAISEI_RA2RecInfo";
                }

                // OpenIfExists creates the Saisei folder on first use and reuses it afterwards.
                StorageFolder saiseiFolder = await ApplicationData.Current.LocalFolder.CreateFolderAsync("Saisei", CreationCollisionOption.OpenIfExists);

                // The suffix is "1" unless SaiseiList[Current - 1] has a non-empty SaiseiNumber.
                // With Current = 2 and SaiseiNumber "3", the copy is named SAISEI_RA3RecInfo3.XML,
                // replacing any earlier copy.
                string _saiseiNum = "1";
                if (Current - 1 >= 0)
                {
                    var saiseiNum = SaiseiList[Current - 1].SaiseiNumber;
                    if (saiseiNum != "")
                    {
                        _saiseiNum = saiseiNum;
                    }
                }

                await sourceFile.CopyAsync(saiseiFolder, String.Format(recName + "{0}.XML", _saiseiNum), NameCollisionOption.ReplaceExisting);

                // RA2 folders also have their RA2adxel.xml and RA2TRG.xml copied with the same
                // suffix, so all three files of one set share a number.
                if (File.Exists(folderPath.Path + @"\RA3RecInfo.xml"))
                {
                }
                else
                {
                    sourceFile = await StorageFile.GetFileFromPathAsync(folderPath.Path + @"\RA2adxel.xml");

                    await sourceFile.CopyAsync(saiseiFolder, String.Format("SAISEI_RA2adxel{0}.XML", _saiseiNum), NameCollisionOption.ReplaceExisting);

                    sourceFile = await StorageFile.GetFileFromPathAsync(folderPath.Path + @"\RA2TRG.xml");

                    await sourceFile.CopyAsync(saiseiFolder, String.Format("SAISEI_RA2TRG{0}.XML", _saiseiNum), NameCollisionOption.ReplaceExisting);
                }
            }
        }
    }
}
