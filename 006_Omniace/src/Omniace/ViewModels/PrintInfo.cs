/*
 * Represents one stored print text entry (header, annotation or footer) and moves its content
 * between storage and the matching print view model on the main view model. Export writes that
 * view model's current text lines as a UTF-8 file into the print export folder under a destination
 * path. Import hands the entry's own StorageFile to the main view model's loader for the same
 * print kind. Each call reports a CmdResult: ACK on success, or NAK with BSY when an exception is
 * thrown.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.UserControls;
using System;
using System.Threading.Tasks;
using Windows.Storage;

namespace Omniace.ViewModels
{
    /// <summary>
    /// プリント情報（ヘッダ/アノテーション/フッター）クラス
    /// </summary>
    public class PrintInfo : Omniace.Models.IFileControlDialogsFileInfo
    {
        /// <summary>
        /// フォルダのパス
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// フォルダ名
        /// </summary>
        public string FolderName { get; set; }
        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// プリントの種類（ヘッダー、アノテーション、フッター)
        /// </summary>
        public UctlSettingPrintDet.enPrintSelect PrintSelect { get; set; }
        /// <summary>
        /// プリント情報名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// チェックON/OFF
        /// </summary>
        public bool Checked { get; set; }
        /// <summary>
        /// エクスポート時のファイル名
        /// </summary>
        public string ExportFileName { get; set; }
        /// <summary>
        /// ファイル
        /// </summary>
        public Windows.Storage.StorageFile File { get; set; }

        #region ====ファイルを削除する====
        /// <summary>
        /// ファイルを削除する
        /// </summary>
        public async Task<CmdResult> Remove(MainPageViewModel mainViewModel)
        {
            return new CmdResult(CmdResult.Result.ACK, CommandCode.BSY);
        }
        #endregion

        #region ====ファイルをエクスポートする====
        /// <summary>
        /// ファイルをエクスポートする
        /// </summary>
        public async Task<CmdResult> Export(MainPageViewModel mainViewModel, string destinationFolderPath)
        {
            // Any exception from the folder lookup, the folder creation or the write is caught
            // below and becomes a NAK result rather than propagating to the caller.
            try
            {
                Profile profile = new Profile();

                // コピー先のフォルダをチェックする
                StorageFolder destinationUSBFolder = await StorageFolder.GetFolderFromPathAsync(destinationFolderPath);

                // Printsフォルダが無い場合は作成する
                await destinationUSBFolder.CreateFolderAsyncRetry(Constant.PrintExportFolder, CreationCollisionOption.OpenIfExists);

                // The export folder is created with OpenIfExists before the switch, so the lookup
                // in each case can find it. That lookup joins destinationFolderPath and
                // Constant.PrintExportFolder by plain string concatenation, so the destination
                // path must already end with a separator.
                switch (this.PrintSelect)
                {
                    // The lines are joined with CRLF and one more CRLF is appended. For example,
                    // the list ["A","B"] is written as "A\r\nB\r\n", and an empty list writes just
                    // "\r\n".
                    case UctlSettingPrintDet.enPrintSelect.Header:
                        StorageFolder printHeaderFolder = await StorageFolder.GetFolderFromPathAsync(destinationFolderPath + Constant.PrintExportFolder);

                        // プリントエリアのコピーを作成
                        await profile.WriteString(printHeaderFolder, this.ExportFileName, string.Join("\r\n", mainViewModel.PrintHeaderViewModel.PrintTextList) +"\r\n", System.Text.Encoding.UTF8);
                        break;

                    // Same steps as the header case, but the text comes from the annotation view
                    // model's list.
                    case UctlSettingPrintDet.enPrintSelect.Annotation:
                        StorageFolder printAnnotationFolder = await StorageFolder.GetFolderFromPathAsync(destinationFolderPath + Constant.PrintExportFolder);

                        // プリントエリアのコピーを作成
                        await profile.WriteString(printAnnotationFolder, this.ExportFileName, string.Join("\r\n", mainViewModel.PrintAnnotationViewModel.PrintTextList) +"\r\n", System.Text.Encoding.UTF8);
                        break;

                    // Same steps again, with the text taken from the footer view model's list.
                    case UctlSettingPrintDet.enPrintSelect.Footer:
                        StorageFolder printFooterFolder = await StorageFolder.GetFolderFromPathAsync(destinationFolderPath + Constant.PrintExportFolder);

                        // プリントエリアのコピーを作成
                        await profile.WriteString(printFooterFolder, this.ExportFileName, string.Join("\r\n", mainViewModel.PrintFooterViewModel.PrintTextList) +"\r\n", System.Text.Encoding.UTF8);
                        break;

                    // For any other PrintSelect value nothing is written, but the export folder
                    // has already been created and the method still returns ACK.
                    default:
                        break;
                }

                return new CmdResult(CmdResult.Result.ACK, CommandCode.BSY);
            }
            catch
            {
                return new CmdResult(CmdResult.Result.NAK, CommandCode.BSY);
            }
        }

        #endregion

        #region ====ファイルをインポートする====
        /// <summary>
        /// ファイルをインポートする
        /// </summary>
        public async Task<CmdResult> Import(MainPageViewModel mainViewModel, string destinationFolderPath)
        {
            try
            {
                // result stays 0 when no case runs, so an unrecognized PrintSelect loads nothing
                // and still reports ACK.
                int result = 0;
                Profile profile = new Profile();

                bool replayDisplay = false;

                // replayDisplay becomes true whenever the GUI is in any state other than Replay.
                // It reaches each loader as 1 in that case and as 0 while in Replay.
                if (mainViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)
                {
                    replayDisplay = true;
                }

                switch (this.PrintSelect)
                {
                    case UctlSettingPrintDet.enPrintSelect.Header:
                        // The loader takes a folder and a file name separately, so the parent
                        // folder of File is fetched first. If File is null, the exception thrown
                        // here is caught and reported as NAK with BSY.
                        var headerFile = await this.File.GetParentAsync();
                        result = await mainViewModel.LoadGUISettingPrintHeaderFile(headerFile, this.File.Name, (UInt16)(replayDisplay == true ? 1 : 0), null);
                        break;

                    case UctlSettingPrintDet.enPrintSelect.Annotation:
                        var annotationFile = await this.File.GetParentAsync();
                        result = await mainViewModel.LoadGUISettingPrintAnnotationFile(annotationFile, this.File.Name, (UInt16)(replayDisplay == true ? 1 : 0), null);
                        break;

                    case UctlSettingPrintDet.enPrintSelect.Footer:
                        var footerFile = await this.File.GetParentAsync();
                        result = await mainViewModel.LoadGUISettingPrintFooterFile(footerFile, this.File.Name, (UInt16)(replayDisplay == true ? 1 : 0), null);
                        break;

                    default:
                        break;
                }

                // A nonzero loader result is reported as NAK with FMT. This keeps a load failure
                // distinct from the NAK with BSY that is used for thrown exceptions.
                if (result != 0)
                {
                    return new CmdResult(CmdResult.Result.NAK, CommandCode.FMT);
                }

                return new CmdResult(CmdResult.Result.ACK, CommandCode.BSY);
            }
            catch
            {
                return new CmdResult(CmdResult.Result.NAK, CommandCode.BSY);
            }
        }

        #endregion
    }
}
