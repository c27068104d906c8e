/*
 * Keeps a PDF output dialog's bindable state in step with the Sequence of the main view model's
 * PdfOutput object. Each sequence value switches the name entry, the busy ring, the buttons and a
 * localized label. In the final state, the outcome text comes from PdfOutputResult. The file name
 * handler checks the trimmed name, with a ".pdf" extension, against the PDF folder for the current
 * UIF mode and enables OK only when it is valid. The subscription is made in the constructor and
 * removed in Dispose.
 */
using Omniace.Models;
using static Omniace.Models.Constant;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using Windows.ApplicationModel.Resources;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.ViewModels
{
    public class UctlPdfOutputDialogViewModel : BindableBase, IDisposable
    {
        /// <summary>
        /// Shared main view model. Its PdfOutput drives the dialog states and its DataFolder
        /// supplies the non-standalone folder path.
        /// </summary>
        public MainPageViewModel MainViewModel;
        public CoreDispatcher Dispatcher;

        private TimeSpan oneSecond = new TimeSpan(0, 0, 0, 1, 0);

        /// <summary>
        /// When true, the Result state does not set an outcome label or enable OK.
        /// </summary>
        public bool AutoClose { get; set; }

        private string _FileNameString = string.Empty;
        private string _ManualNamingLabel;

        public string ManualNamingLabel
        {
            get { return _ManualNamingLabel; }
            set { SetProperty(ref _ManualNamingLabel, value); }
        }

        /// <summary>
        /// Bound to the file name entry. It is trimmed for validation and quoted as typed in the
        /// overwrite prompt.
        /// </summary>
        public string FileNameString { get { return _FileNameString; } set { SetProperty(ref _FileNameString, value); } }

        private string _FileNameErrorString;
        public string FileNameErrorString { get { return _FileNameErrorString; } set { SetProperty(ref _FileNameErrorString, value); } }

        private Visibility _ManulaNamingVisibility = Visibility.Collapsed;
        public Visibility ManulaNamingVisibility { get { return _ManulaNamingVisibility; } set { SetProperty(ref _ManulaNamingVisibility, value); } }

        private double _Value;
        public double Value { get { return _Value; } set { SetProperty(ref _Value, value); } }


        private double _Maximum = 100.0;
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
        /// Initial state comes from the field defaults: OK disabled, Cancel enabled, and the naming
        /// panel and ring collapsed. Sequence changes raised before this subscription are not seen.
        /// </summary>
        public UctlPdfOutputDialogViewModel(MainPageViewModel mainViewiModel, CoreDispatcher dispatcher)
        {
            MainViewModel = mainViewiModel;
            Dispatcher = dispatcher;

            mainViewiModel.PdfOutput.PropertyChanged += PdfOutput_PropertyChanged;
        }

        public void Dispose()
        {
            MainViewModel.PdfOutput.PropertyChanged -= PdfOutput_PropertyChanged;
        }

        /// <summary>
        /// Only Sequence changes are handled. Each case sets only some properties, so the rest keep
        /// earlier values. For example, Cancel is never enabled again here once LackOfSpace or
        /// Result has disabled it.
        /// </summary>
        private void PdfOutput_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(MainViewModel.PdfOutput.Sequence):
                    switch (MainViewModel.PdfOutput.Sequence)
                    {
                        // Disables Cancel and enables OK alongside the free-space message.
                        case PDFOutput.SequenceEnum.LackOfSpace:
                            this.CancelBtnIsEnabled = false;
                            this.OKBtnIsEnabled = true;
                            LabelName = ResourceLoader.GetForViewIndependentUse().GetString("InsufficientSSDFreeSpace");
                            break;
                        // Automatic naming and pre-setting show the ring and hide the name entry.
                        case PDFOutput.SequenceEnum.AutoNaming:
                        case PDFOutput.SequenceEnum.PreSetting:
                            ManulaNamingVisibility = Visibility.Collapsed;
                            ProgressRingVisibility = Visibility.Visible;
                            break;
                        // Shows the name entry with the file-name label. OK is left to the
                        // text-changed validation.
                        case PDFOutput.SequenceEnum.ManualNaming:
                            ManualNamingLabel = ResourceLoader.GetForViewIndependentUse().GetString("FileName_");
                            ManulaNamingVisibility = Visibility.Visible;
                            ProgressRingVisibility = Visibility.Collapsed;
                            break;
                        // Shows a three-line prompt from localized strings ending with the current
                        // file name, for example "…\n…\nName : Report1". OK is enabled regardless
                        // of the last validation.
                        case PDFOutput.SequenceEnum.ManualNaming_Overwrite:
                            ManualNamingLabel = ResourceLoader.GetForViewIndependentUse().GetString("FileSameNameExist") + Environment.NewLine +
                                ResourceLoader.GetForViewIndependentUse().GetString("DoYouOverwriteConfigFile") + Environment.NewLine +
                                ResourceLoader.GetForViewIndependentUse().GetString("Name__") + " : " + FileNameString;
                            OKBtnIsEnabled = true;
                            ManulaNamingVisibility = Visibility.Visible;
                            ProgressRingVisibility = Visibility.Collapsed;
                            break;
                        // Waiting and plain output disable OK and hide both the entry and the
                        // ring.
                        case PDFOutput.SequenceEnum.Wait:
                        case PDFOutput.SequenceEnum.Proc_PdfOutput:
                            OKBtnIsEnabled = false;
                            ManulaNamingVisibility = Visibility.Collapsed;
                            ProgressRingVisibility = Visibility.Collapsed;
                            break;
                        // Like plain output, but with the busy ring visible.
                        case PDFOutput.SequenceEnum.Proc_PdfOutput_Ring:
                            OKBtnIsEnabled = false;
                            ManulaNamingVisibility = Visibility.Collapsed;
                            ProgressRingVisibility = Visibility.Visible;
                            break;
                        // Cancel is disabled in every case. The label depends on the result:
                        // Canceled gives "Interrupted", Successed gives "Completed", and any other
                        // value gives "Failed".
                        case PDFOutput.SequenceEnum.Result:
                            this.CancelBtnIsEnabled = false;
                            ManulaNamingVisibility = Visibility.Collapsed;
                            ProgressRingVisibility = Visibility.Collapsed;
                            if (!AutoClose)
                            {
                                if (MainViewModel.PdfOutput.PdfOutputResult == PDFOutput.ResultTypeEnum.Canceled)
                                {
                                    LabelName = ResourceLoader.GetForViewIndependentUse().GetString("Interrupted");
                                }
                                else if (MainViewModel.PdfOutput.PdfOutputResult == PDFOutput.ResultTypeEnum.Successed)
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
                        default:
                            break;
                    }
                    break;

            }
        }

        /// <summary>
        /// In standalone mode the folder is Constant.PdfFolder. Otherwise it is DataFolder.Path +
        /// "\" + PdfFolderName + "\". Passing ".pdf" lets the check consider the name with that
        /// extension in that folder.
        /// </summary>
        public async void FolderNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string folderPath = App.UIFMode.Mode == UIFMode.mode.Standalone ?
                Constant.PdfFolder :
                MainViewModel.DataFolder.Path + "\\" + Constant.PdfFolderName + "\\";

            (bool IsValid, string Msg) = await Utility.IsValidFileName(FileNameString.Trim(), folderPath, ".pdf");
            // The message and the OK state come from one validation result.
            FileNameErrorString = Msg;
            OKBtnIsEnabled = IsValid;
        }
    }
}
