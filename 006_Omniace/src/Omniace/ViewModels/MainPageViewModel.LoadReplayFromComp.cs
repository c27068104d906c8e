/*
 * Loads the settings saved with the selected recording folder into the comparison objects and
 * reports whether any of them differ from the Saisei settings in use. The method points RA3100Comp
 * at the chosen folder name and loads it, then reads each settings file from that subfolder,
 * passing ParameterFolder to every loader. It finally runs one check per settings area and folds
 * the results into a single flag.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Pickers;
using Omniace.Models;
using Prism.Windows.Mvvm;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns true when at least one area check reports a difference, and false when none do.
        /// </summary>
        public async Task<bool> LoadSaiseiRA3100FromCompAsync()
        {
            bool ChangedFlag = false;

            // Load is given only the parent RecordFolder, so the subfolder name has to be set on
            // RA3100Comp before Load runs.
            this.RA3100Comp.RecordDataFolderName = this.RecDataSelectedFolderName;

            await Task.Delay(100);

            await this.RA3100Comp.Load(RecordFolder);

            // If the subfolder is not found, GetFolderAsync throws and the exception leaves this
            // method before any settings file is read.
            var TargetFolder = await RecordFolder.GetFolderAsync(this.RecDataSelectedFolderName);

            // These loaders read from TargetFolder with ParameterFolder as the second source, and
            // most are also passed the same value 2.
            await XyBase.LoadSettingFile(TargetFolder, 2, ParameterFolder);
            await FFT.InitializeFFTSetting(TargetFolder, ParameterFolder, 2);

            await LoadGUISettingKiroku(TargetFolder, ParameterFolder, 2);
            await LoadGUISettingPrintFile(TargetFolder, 2, ParameterFolder);
            await LoadGUISettingPrintHeaderFile(TargetFolder, "GUISettingPrintHeader.txt", 2, ParameterFolder);
            await LoadGUISettingPrintAnnotationFile(TargetFolder, "GUISettingPrintAnnotation.txt", 2, ParameterFolder);
            await LoadGUISettingPrintFooterFile(TargetFolder, "GUISettingPrintFooter.txt", 2, ParameterFolder);

            await GraphSetting_Comp.LoadSettingFile(TargetFolder, ParameterFolder);
            await ScaleSetting_Comp.LoadSettingFile(TargetFolder, ParameterFolder);

            // Builds the channel graph settings from GraphSetting_Comp, so it must come after that
            // object is loaded.
            RA3100Comp.MakeChannelGraphSetting(GraphSetting_Comp);

            await LoadGUISettingOther(TargetFolder, 2, ParameterFolder);

            await DigitalView_Comp.LoadSettingFile(TargetFolder, ParameterFolder);

            ThumbnailSelectScaleIndexForSaisei = FooterThumbnailforComp_Scale;

            // Each check is a separate if rather than an early return, so every area is compared
            // even after a change has been found.
            if (CheckSaiseiDataChanged_RA3100Structure(MainControl.RA3100ForSaisei, RA3100Comp) == true)
            {
                ChangedFlag = true;
            }
            if (CheckSaiseiDataChanged_XyBase(XyBase) == true)
            {
                ChangedFlag = true;
            }
            if (CheckSaiseiDataChanged_FFT(FFT) == true)
            {
                ChangedFlag = true;
            }
            if (CheckSaiseiDataChanged_Kiroku(MainControl.RA3100ForSaisei, RA3100Comp) == true)
            {
                ChangedFlag = true;
            }
            if (CheckSaiseiDataChanged_Print(
                ) == true)
            {
                ChangedFlag = true;
            }
            if (CheckSaiseiDataChanged_PrintText(PrintHeaderViewModel.PrintTextSaiseiList, PrintHeaderTextListComp) == true)
            {
                ChangedFlag = true;
            }
            if (CheckSaiseiDataChanged_PrintText(PrintAnnotationViewModel.PrintTextSaiseiList, PrintAnnotationTextListComp) == true)
            {
                ChangedFlag = true;
            }
            if (CheckSaiseiDataChanged_PrintText(PrintFooterViewModel.PrintTextSaiseiList, PrintFooterTextListComp) == true)
            {
                ChangedFlag = true;
            }
            if (CheckSaiseiDataChanged_GraphSetting(GraphSetting_Saisei, GraphSetting_Comp) == true)
            {
                ChangedFlag = true;
            }
            if (CheckSaiseiDataChanged_ScaleSetting(ScaleSetting_Saisei, ScaleSetting_Comp) == true)
            {
                ChangedFlag = true;
            }
            if (CheckSaiseiDataChanged_Other() == true)
            {
                ChangedFlag = true;
            }
            if (CheckSaiseiDataChanged_DigitalView(DigitalView_Saisei, DigitalView_Comp) == true)
            {
                ChangedFlag = true;
            }

            return ChangedFlag;
        }

    }
}
