/*
 * Writes every playback-side GUI setting into the record subfolder named by
 * RecDataSelectedFolderName under RecordFolder, one file group per step in a fixed order, then
 * adds a plain-text system version file. Each step hands a resolved StorageFolder to the save
 * method of a model object taken from this view model (RA3100 parameters, XY, FFT, graph, scale,
 * digital view) or to a sibling save method. After the version file is written, the recorded
 * data's version is compared with the application's and the shared folderchanged flag may be
 * raised. An optional binary data header is written last, addressed by path string rather than by
 * StorageFolder.
 */
using Microsoft.Graphics.Canvas;
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.System.Threading;
using static Omniace.Models.Utility;

namespace Omniace.ViewModels {
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase {
        #region <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<常用函式>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>
        /// <summary>
        /// A.保存GUI設計檔
        /// </summary>
        /// <returns></returns>
        public async Task SaveGUISettingFiles(int kind) {
            /// A-1: 保存實際數值 GUI Parameter
            Models.RA3100Structure ra3100 = MainControl.RA3100ForSaisei;
            // Every step awaits its own GetFolderAsync lookup before saving, so the steps run
            // strictly one after another; if the subfolder cannot be found, the lookup throws and
            // no later file in the sequence is written.
            await ra3100.SaveGUIModuleParameterFile(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName));
            ra3100 = null;
            /// A-2: 保存XY設定
            Models.XY xyBase = XyBase;
            await xyBase.SaveSettingFile(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName), 0);
            xyBase = null;
            /// A-3: 保存FFT設定
            Models.FFT fft = FFT;
            await fft.SaveSettingFile(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName), 0);
            fft = null;
            /// A-4: 保存記錄檔設定
            TaskStorageFolderDelegate taskDelegate = SaveGUISettingKiroku;
            // The delegate wraps SaveGUISettingKiroku, so invoking it with the folder and 0
            // behaves like calling that method directly.
            await taskDelegate.Invoke(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName), 0);
            taskDelegate = null;
            /// A-5: 保存圖形列印設定
            await SaveGUISettingPrintFile(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName), 0);
            /// A-6: 保存曲線顯示資訊設定
            Models.GraphSetting graphSetting = GraphSetting_Saisei;
            await graphSetting.SaveSettingFile(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName));
            graphSetting = null;
            /// A-7: 保存刻度資訊設定
            Models.ScaleSetting scaleSetting = ScaleSetting_Saisei;
            await scaleSetting.SaveSettingFile(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName));
            scaleSetting = null;
            // Saved between the scale settings and the digital view settings, using the same 0
            // argument as the XY, FFT, record and print steps.
            await SaveGUISettingOtherFile(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName), 0);
            /// A-8: 保存位置檢視設定
            Models.DigitalView digitalView = DigitalView_Saisei;
            await digitalView.SaveSettingFile(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName));
            digitalView = null;
            /// A-9: 保存設定檔
            Models.Profile profile = new Models.Profile();
            // Each list is joined with CRLF and also ends with one, so ["a","b"] becomes
            // "a\r\nb\r\n" and an empty list becomes a single "\r\n"; a fresh Profile is created
            // for each of the three print text files.
            await profile.WriteString(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName), "GUISettingPrintHeader.txt", string.Join("\r\n", PrintHeaderViewModel.PrintTextSaiseiList) + "\r\n", System.Text.Encoding.UTF8);
            profile = null;
            profile = new Models.Profile();
            await profile.WriteString(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName), "GUISettingPrintAnnotation.txt", string.Join("\r\n", PrintAnnotationViewModel.PrintTextSaiseiList) + "\r\n", System.Text.Encoding.UTF8);
            profile = null;
            profile = new Models.Profile();
            await profile.WriteString(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName), "GUISettingPrintFooter.txt", string.Join("\r\n", PrintFooterViewModel.PrintTextSaiseiList) + "\r\n", System.Text.Encoding.UTF8);
            profile = null;
            /// A-10: 設備設定檔和FW設定檔
            await MakeRASystemFile(await RecordFolder.GetFolderAsync(RecDataSelectedFolderName));
            // The check runs only after all setting files are saved, and this method only ever
            // sets folderchanged to true and never clears it.
            if (MainControl.RA3100ForSaisei.RecordDataInfo.Version != App.UIFSystemVer) {
                folderchanged = true;
            }
            /// A-11 : !!!測試!!! Ra3100二進制數據檔
            if (IsOutputBinaryDataHeaderFileSaisei) {
                Models.BinaryDataHeaderFile binaryDataHeaderFile = new Models.BinaryDataHeaderFile();
                // The folder is given as a path string built from RecordFolder.Path, a backslash
                // and the subfolder name, instead of the StorageFolder object the other steps use.
                await binaryDataHeaderFile.DataConstraction(RecordFolder.Path + @"\" + RecDataSelectedFolderName, MainControl.RA3100ForSaisei);
                await binaryDataHeaderFile.OutputFile(RecordFolder.Path + @"\" + RecDataSelectedFolderName);
                binaryDataHeaderFile = null;
            }

        }

        /// <summary>
        /// 生成RA System.txt
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        private async Task MakeRASystemFile(StorageFolder folderPath) {
            // The builder collects the whole file in memory first, so nothing is created on disk
            // unless the text has been fully built.
            StringBuilder builder = new StringBuilder(1024);
            try {
                // The first line of the file is this fixed path text followed by a blank line,
                // then a [Version] section with Major, Minor, Revision and Beta keys, each ending
                // in "\n".
                builder.Append("C:\\AND\\RAParameter\\RASystem.txt" + "\n");
                builder.Append("" + "\n");
                builder.Append("[Version]" + "\n");//[Version]
                builder.Append("Major=" + App.UIFSystemVerMajor + "\n");
                builder.Append("Minor=" + App.UIFSystemVerMinor + "\n");
                builder.Append("Revision=" + App.UIFSystemVerRevision + "\n");
                builder.Append("Beta=" + App.UIFSystemVerBeta + "\n");
            } catch (Exception) {
                throw;
            }
            try {
                // ReplaceExisting makes each save overwrite any earlier RASystem.txt in the
                // folder.
                StorageFile SaveFile = await Models.Utility.CreateFileAsyncRetry(folderPath, "RASystem.txt", CreationCollisionOption.ReplaceExisting);

                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                using (Stream writeStream = await SaveFile.OpenStreamForWriteAsync()) {
                    using (var txtWriter = new StreamWriter(writeStream, Encoding.ASCII)) {
                        // WriteLineAsync appends a line terminator after text that already ends in
                        // "\n", so the file ends with one extra line break; disposing the writer
                        // flushes it to the stream.
                        await txtWriter.WriteLineAsync(builder.ToString());
                    }
                }
            } catch (Exception) {
                throw;
            }
        }


        #endregion
    }
}
