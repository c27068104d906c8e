/*
 * Keeps a CSV output dialog's bindable state in step with two sources: the Sequence of the main
 * view model's CsvOutput object and a ProgressBarValView. The constructor subscribes to both. Each
 * Sequence value sets a group of visibility, button and localized label properties. Progress
 * changes are copied into Maximum and Value, and each value is also written out as a UIF
 * parameter. The folder name handler checks the trimmed name against the CSV folder for the
 * current UIF mode and enables OK only when the name is valid. Dispose detaches the CsvOutput
 * handler.
 */
using Omniace.Models;
using static Omniace.Models.Constant;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.IO;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.ViewModels
{
    public class UctlCsvOutputDialogViewModel : BindableBase, IDisposable
    {
        /// <summary>
        /// Shared main view model. Its CsvOutput drives the dialog states, MainControl receives
        /// progress values, and DataFolder supplies the non-standalone folder path.
        /// </summary>
        public MainPageViewModel MainViewModel;
        public CoreDispatcher Dispatcher;
        /// <summary>
        /// Progress source. Its maximum and value are mirrored into this dialog, and its Suspnded
        /// and Result flags choose the final label.
        /// </summary>
        public RA3100FileConverterWPF.ProgressBarValView ValView;

        private TimeSpan oneSecond = new TimeSpan(0, 0, 0, 1, 0);



        /// <summary>
        /// When true, the Result state leaves LabelName and the OK button untouched, so no outcome
        /// text is shown and OK is not enabled.
        /// </summary>
        public bool AutoClose { get; set; }

        private string _FolderNameString = string.Empty;
        private string _ManualNamingLabel;
        public string ManualNamingLabel
        {
            get { return _ManualNamingLabel; }
            set { SetProperty(ref _ManualNamingLabel, value); }
        }

        /// <summary>
        /// Bound to the folder name entry. It is trimmed before validation, and the untrimmed text
        /// is quoted in the overwrite prompt.
        /// </summary>
        public string FolderNameString { get { return _FolderNameString; } set { SetProperty(ref _FolderNameString, value); } }

        private string _FolderNameErrorString;
        public string FolderNameErrorString { get { return _FolderNameErrorString; } set { SetProperty(ref _FolderNameErrorString, value); } }

        private Visibility _ManulaNamingVisibility = Visibility.Collapsed;
        public Visibility ManulaNamingVisibility { get { return _ManulaNamingVisibility; } set { SetProperty(ref _ManulaNamingVisibility, value); } }

        private double _Value;
        public double Value { get { return _Value; } set { SetProperty(ref _Value, value); } }


        private double _Maximum = 100.0;
        /// <summary>
        /// Stays at 100 until ValView raises a change of ProBarNameMaximum.
        /// </summary>
        public double Maximum { get { return _Maximum; } set { SetProperty(ref _Maximum, value); } }

        private string _LabelName;
        public string LabelName { get { return _LabelName; } set { SetProperty(ref _LabelName, value); } }

        private string _ProgressText;
        public string ProgressText { get { return _ProgressText; } set { SetProperty(ref _ProgressText, value); } }

        private string _RusultTxt = string.Empty;
        public string ResultText { get { return _RusultTxt; } set { SetProperty(ref _RusultTxt, value); } }

        private Visibility _ProgressRingVisibility = Visibility.Collapsed;
        public Visibility ProgressRingVisibility { get { return _ProgressRingVisibility; } set { SetProperty(ref _ProgressRingVisibility, value); } }

        private bool _OKBtnIsEnabled;
        public bool OKBtnIsEnabled { get { return _OKBtnIsEnabled; } set { SetProperty(ref _OKBtnIsEnabled, value); } }

        private bool _CancelBtnIsEnabled = true;
        public bool CancelBtnIsEnabled { get { return _CancelBtnIsEnabled; } set { SetProperty(ref _CancelBtnIsEnabled, value); } }

        /// <summary>
        /// Both subscriptions start here, so changes raised earlier are not seen. The dialog starts
        /// from the field defaults: OK disabled, Cancel enabled, and the naming panel and ring
        /// collapsed.
        /// </summary>
        public UctlCsvOutputDialogViewModel(MainPageViewModel mainViewiModel, CoreDispatcher dispatcher,
            RA3100FileConverterWPF.ProgressBarValView valView)
        {
            MainViewModel = mainViewiModel;
            Dispatcher = dispatcher;
            ValView = valView;
            ValView.PropertyChanged += ValView_PropertyChanged;

            mainViewiModel.CsvOutput.PropertyChanged += CsvOutput_PropertyChanged;
        }

        public void Dispose()
        {
            MainViewModel.CsvOutput.PropertyChanged -= CsvOutput_PropertyChanged;
        }

        /// <summary>
        /// Only Sequence changes are handled, and Sequence values not listed leave the state as it
        /// was. Each case assigns only some properties, so earlier settings carry over. For
        /// example, Cancel stays disabled after LackOfSpace or Result, because no case enables it
        /// again.
        /// </summary>
        private void CsvOutput_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainViewModel.CsvOutput.Sequence):
                    switch (MainViewModel.CsvOutput.Sequence)
                    {
                        // Disables Cancel and enables OK, leaving OK as the only active button
                        // while the free-space message is shown.
                        case CsvOutput.SequenceEnum.LackOfSpace:
                            this.CancelBtnIsEnabled = false;
                            this.OKBtnIsEnabled = true;
                            LabelName = ResourceLoader.GetForViewIndependentUse().GetString("InsufficientSSDFreeSpace");
                            break;
                        // Automatic naming and pre-setting show the busy ring and hide the name
                        // entry.
                        case CsvOutput.SequenceEnum.AutoNaming:
                        case CsvOutput.SequenceEnum.PreSetting:
                            ManulaNamingVisibility = Visibility.Collapsed;
                            ProgressRingVisibility = Visibility.Visible;
                            break;
                        // Shows the name entry. OK keeps whatever state it had until the
                        // text-changed validation sets it.
                        case CsvOutput.SequenceEnum.ManualNaming:
                            ManualNamingLabel = ResourceLoader.GetForViewIndependentUse().GetString("FolderName_");
                            ManulaNamingVisibility = Visibility.Visible;
                            ProgressRingVisibility = Visibility.Collapsed;
                            break;
                        // Builds a three-line prompt from localized strings, with the current name
                        // appended to the last line, for example "…\n…\nName : Data1". OK is
                        // enabled here even if validation had disabled it earlier.
                        case CsvOutput.SequenceEnum.ManualNaming_Overwrite:
                            ManualNamingLabel = ResourceLoader.GetForViewIndependentUse().GetString("FolderSameNameExist") + Environment.NewLine +
                                ResourceLoader.GetForViewIndependentUse().GetString("DoYouOverwriteConfigFile") + Environment.NewLine +
                                ResourceLoader.GetForViewIndependentUse().GetString("Name__") + " : " + FolderNameString;
                            OKBtnIsEnabled = true;
                            ManulaNamingVisibility = Visibility.Visible;
                            ProgressRingVisibility = Visibility.Collapsed;
                            break;
                        // During waiting and plain output, OK is disabled and both the name entry
                        // and the ring are hidden.
                        case CsvOutput.SequenceEnum.Wait:
                        case CsvOutput.SequenceEnum.Proc_CsvOutput:
                            OKBtnIsEnabled = false;
                            ManulaNamingVisibility = Visibility.Collapsed;
                            ProgressRingVisibility = Visibility.Collapsed;
                            break;
                        // Same as plain output, but the busy ring is shown.
                        case CsvOutput.SequenceEnum.Proc_CsvOutput_Ring:
                            OKBtnIsEnabled = false;
                            ManulaNamingVisibility = Visibility.Collapsed;
                            ProgressRingVisibility = Visibility.Visible;
                            break;
                        // The checks run in order, so Suspnded wins over Result. With Suspnded
                        // true and Result true, the label still reads "Interrupted". Result is
                        // consulted only when the run was not suspended.
                        case CsvOutput.SequenceEnum.Result:
                            this.CancelBtnIsEnabled = false;
                            ManulaNamingVisibility = Visibility.Collapsed;
                            ProgressRingVisibility = Visibility.Collapsed;
                            if (!AutoClose)
                            {
                                if (ValView.Suspnded)
                                {
                                    LabelName = ResourceLoader.GetForViewIndependentUse().GetString("Interrupted");
                                }
                                else if (ValView.Result)
                                {
                                    LabelName = ResourceLoader.GetForViewIndependentUse().GetString("Completed");
                                }
                                else
                                {
                                    LabelName = ResourceLoader.GetForViewIndependentUse().GetString("Failed");
                                }
                                OKBtnIsEnabled = true;
                            }
                            break;
                    }
                    break;

            }
        }

        /// <summary>
        /// Every ProBarNameValue change is both shown and sent as the CSVProgressStatus UIF
        /// parameter, so the external status follows each step.
        /// </summary>
        private void ValView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ValView.ProBarNameMaximum):
                    this.Maximum = ValView.ProBarNameMaximum;
                    break;
                case nameof(ValView.ProBarNameValue):
                    this.Value = ValView.ProBarNameValue;
                    MainViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.CSVProgressStatus, ValView.ProBarNameValue);
                    break;
            }

        }

        /// <summary>
        /// In standalone mode the folder is Constant.CsvFolder. Otherwise it is DataFolder.Path +
        /// "\" + CsvFolderName + "\". The name is checked with an empty extension, unlike the PDF
        /// dialog, which passes ".pdf".
        /// </summary>
        public async void FolderNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string folderPath = App.UIFMode.Mode == UIFMode.mode.Standalone ?
                Constant.CsvFolder :
                MainViewModel.DataFolder.Path + "\\" + Constant.CsvFolderName + "\\";

            (bool IsValid, string Msg) = await Utility.IsValidFileName(FolderNameString.Trim(), folderPath, "");
            // The error message and the OK state come from the same validation result, so a shown
            // error always goes with a disabled OK.
            FolderNameErrorString = Msg;
            OKBtnIsEnabled = IsValid;
        }
    }
}
