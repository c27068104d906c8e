/*
 * Applies CSV export choices picked in the UI to the shared CsvOutput model and, for choices that
 * change the file size, sends a new size to the device. One command parameter string names both
 * the setting and its new value. Header and max-data-per-file changes call SetCsvSizeInGBM, which
 * writes the size from GetCsvFileSizeForAfterRecord into a UIF parameter and then sends command
 * I07. Separator, decimal symbol and X axis changes only update the model. Initialize must set
 * MainViewModel before the command runs.
 */
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Threading.Tasks;
using Windows.UI.Core;
using static Omniace.Models.ComRACentral;

namespace Omniace.ViewModels
{
    public class UctlSettingCsvFormatViewModel : BindableBase
    {
        public MainPageViewModel MainViewModel;

        public void Initialize(MainPageViewModel viewModel)
        {
            MainViewModel = viewModel;
        }

        /// <summary>
        /// Order matters: the parameter is written before I07 is sent. The size is computed after
        /// the caller has updated CsvOutput, so it reflects the new setting. The values 60000, 9
        /// and 100 are passed to SendCmdRetRetry unchanged.
        /// </summary>
        private async Task SetCsvSizeInGBM()
        {
            MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Models.Constant.GBMStructure.GBMUIFParameter.CSVSize, (long)MainViewModel.CsvOutput.GetCsvFileSizeForAfterRecord());
            await MainViewModel.MainControl.ComRACentral.SendCmdRetRetry(CommandCode.I07, string.Empty, 60000, 9, 100);
        }

        private DelegateCommand<string> _ChangeCsvFormatSetting;
        public DelegateCommand<string> ChangeCsvFormatSetting
        {
            get
            {
                // Created on first read and reused afterwards, so every binding shares one command
                // instance.
                return _ChangeCsvFormatSetting ??
                    (_ChangeCsvFormatSetting = new DelegateCommand<string>(ExecuteChangeCsvFormatSetting));
            }
        }

        /// <summary>
        /// Declared async void so the command delegate can await the device send. The caller gets
        /// no Task back, so it cannot wait for the send to finish or receive its exceptions.
        /// </summary>
        private async void ExecuteChangeCsvFormatSetting(string SettingType)
        {
            // Parameter strings must match a case exactly; an unmatched or null string falls
            // through every case and changes nothing.
            switch (SettingType)
            {
                //Header info
                case "HeaderInfoOFF":
                    // The model is changed before the size is sent, so
                    // GetCsvFileSizeForAfterRecord sees the new header setting.
                    MainViewModel.CsvOutput.HeaderInfo = false;
                    await this.SetCsvSizeInGBM();
                    break;

                case "HeaderInfoON":
                    MainViewModel.CsvOutput.HeaderInfo = true;
                    await this.SetCsvSizeInGBM();
                    break;


                //Max.data per file
                case "MaxDataParFile_Sixty_Thousand":
                    MainViewModel.CsvOutput.MaxDataParFile = Models.CsvOutput.MaxDataParFileEnum.Sixty_Thousand;
                    await this.SetCsvSizeInGBM();
                    break;

                case "MaxDataParFile_Million":
                    MainViewModel.CsvOutput.MaxDataParFile = Models.CsvOutput.MaxDataParFileEnum.Million;
                    await this.SetCsvSizeInGBM();
                    break;

                //List Separator
                case "ListSeparator_Comma":
                    // The separator, decimal symbol and X axis choices do not send the CSV size
                    // again.
                    MainViewModel.CsvOutput.ListSeparator = Models.CsvOutput.ListSeparatorEnum.Comma;
                    break;

                case "ListSeparator_Semicolon":
                    MainViewModel.CsvOutput.ListSeparator = Models.CsvOutput.ListSeparatorEnum.Semicolon;
                    break;

                case "ListSeparator_Space":
                    MainViewModel.CsvOutput.ListSeparator = Models.CsvOutput.ListSeparatorEnum.Space;
                    break;

                case "ListSeparator_Tab":
                    MainViewModel.CsvOutput.ListSeparator = Models.CsvOutput.ListSeparatorEnum.Tab;
                    break;

                //Decimal Symbol
                case "DecimalSymbol_Period":
                    MainViewModel.CsvOutput.DecimalSymbol = Models.CsvOutput.DecimalSymbolEnum.Period;
                    break;

                case "DecimalSymbol_Comma":
                    MainViewModel.CsvOutput.DecimalSymbol = Models.CsvOutput.DecimalSymbolEnum.Comma;
                    break;

                //X Axis Type
                case "XAxisType_OFF":
                    MainViewModel.CsvOutput.XAxisType = Models.CsvOutput.XAxisTypeEnum.OFF;
                    break;

                case "XAxisType_ON":
                    MainViewModel.CsvOutput.XAxisType = Models.CsvOutput.XAxisTypeEnum.ON;
                    break;
            }
        }
    }
}
