/*
 * Loads the settings stored in one record-data folder into the view model's components, applies
 * them, and then writes the resulting settings back into that same folder before loading the
 * record's base info. Every load finishes before the first save, so the saved files reflect the
 * state after the settings were applied. The outcome is reported as an ACK or NAK command result
 * instead of an exception. A separate handler watches RA3100Comp's property changes and acts only
 * on the record-folder name, through the UI dispatcher.
 */
#region NameSpace
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;
using Omniace.Models;
using Windows.Storage;
using Windows.UI.Core;
#endregion
#region usng
using ViewModelBase = Prism.Windows.Mvvm.ViewModelBase;
#endregion

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        // パラメータファイル取得、反映処理
        private async Task<Omniace.Models.ComRACentral.CmdResult> GetSettingParameterAndReflect(SimpleRecordDataInfoForList info)
        {
            // Any exception from any step is caught and turned into NAK. Steps that already ran,
            // including files already rewritten, are not rolled back.
            try
            {
                IsOutputBinaryDataHeaderFileComp = false;
                FeedLengthComp = 30;
                // The folder name is assigned before RA3100Comp.Load runs, so it is already in
                // place when loading from RecordFolder.
                RA3100Comp.RecordDataFolderName = info.FolderName;
                await Task.Delay(100);
                await RA3100Comp.Load(RecordFolder);
                // GetFolderAsync throws if the subfolder does not exist, which ends here with NAK.
                var _recordfolder = await RecordFolder.GetFolderAsync(info.FolderName);
                StorageFolder folder = null;
                folder = _recordfolder;
                await XyBase.LoadSettingFile(folder, 2, ParameterFolder);
                await FFT.InitializeFFTSetting(folder, ParameterFolder, 2);

                // 記録フォルダのparamatarファイルを読み込む
                await LoadGUISettingKiroku.Invoke(folder, ParameterFolder, 2);
                await LoadGUISettingDisplayFile(folder, 2, ParameterFolder);
                await LoadGUISettingPrintFile(folder, 2, ParameterFolder);
                await LoadGUISettingPrintHeaderFile(folder, "GUISettingPrintHeader.txt", 2, ParameterFolder);
                await LoadGUISettingPrintAnnotationFile(folder, "GUISettingPrintAnnotation.txt", 2, ParameterFolder);
                await LoadGUISettingPrintFooterFile(folder, "GUISettingPrintFooter.txt", 2, ParameterFolder);
                await GraphSetting_Comp.LoadSettingFile(folder, ParameterFolder);
                await ScaleSetting_Comp.LoadSettingFile(folder, ParameterFolder);

                // 記録フォルダのparamatarを反映する

                RA3100Comp.MakeChannelGraphSetting(GraphSetting_Comp);
                await LoadGUISettingOther(folder, 2, ParameterFolder);
                await RA3100Comp.SaveGUIModuleParameterFile(folder);

                await XyBase.SaveSettingFile(folder, 2);
                await FFT.SaveSettingFile(folder, 2);
                await SaveGUISettingKiroku.Invoke(folder, 2);
                await SaveGUISettingPrintFile(folder, 2);
                await GraphSetting_Comp.SaveSettingFile(folder);
                await ScaleSetting_Comp.SaveSettingFile(folder);
                await SaveGUISettingOtherFile(folder, 2);
                await DigitalView_Comp.SaveSettingFile(folder);
                // Joins the lines with CRLF and adds a trailing CRLF, written as UTF-8. For
                // example, ["A","B"] becomes "A\r\nB\r\n", and an empty list becomes "\r\n".
                await new Profile().WriteString(folder, "GUISettingPrintHeader.txt", string.Join("\r\n", (IEnumerable<string>)PrintHeaderTextListComp) + "\r\n", Encoding.UTF8);
                await new Profile().WriteString(folder, "GUISettingPrintAnnotation.txt", string.Join("\r\n", (IEnumerable<string>)PrintAnnotationTextListComp) + "\r\n", Encoding.UTF8);
                await new Profile().WriteString(folder, "GUISettingPrintFooter.txt", string.Join("\r\n", (IEnumerable<string>)PrintFooterTextListComp) + "\r\n", Encoding.UTF8);
            
                await MakeRASystemFile(folder);
                // 記録データのベース情報をロードする
                await info.LoadBaseInfo();

                return new Omniace.Models.ComRACentral.CmdResult(Omniace.Models.ComRACentral.CmdResult.Result.ACK, Omniace.Models.ComRACentral.CommandCode.NON);
            }
            catch
            {
                return  new Omniace.Models.ComRACentral.CmdResult(Omniace.Models.ComRACentral.CmdResult.Result.NAK, Omniace.Models.ComRACentral.CommandCode.NON);
            }
        }


        private async void RA3100Comp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Other property names match no case and are ignored.
                case "RecordDataFolderName":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                    });
                    break;
            }
        }
    }
}
