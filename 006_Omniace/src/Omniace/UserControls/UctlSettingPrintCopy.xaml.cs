/*
 * Lets the user copy the header, annotation and footer print text settings between the app's
 * setting folder and an export folder on the selected storage device. When the main view model
 * switches MediaCopyMode to PrintText, UpdateDisp makes the three print view models share one file
 * control dialog, lists the three fixed local files, then scans the device for .txt files; leaving
 * that mode clears both lists. The export and import buttons each require exactly one checked
 * entry and an OK on a confirmation before handing the whole list to the file control dialog,
 * together with an event aggregator the dialog can publish on. The updating flag, mirrored
 * inversely into CopyEnabled, disables the copy buttons while the lists are being rebuilt.
 */
using Omniace.Models;
using Omniace.ViewModels;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Prism.Windows.Validation;

namespace Omniace.UserControls
{
    public sealed partial class UctlSettingPrintCopy : UserControl
    {
        #region 変数
        /// <summary>テキストファイルエクスポート時のメッセージボックス</summary>
        private UctlMessageDialogBox MessageDialog = new UctlMessageDialogBox();

        /// <summary>データ処理ロジック</summary>
        public MainPageViewModel MainViewModel;

        /// <summary>ファイル操作処理ロジック</summary>
        private UctlSettingFileControlDialog FileControlDialog = new UctlSettingFileControlDialog();

        /// <summary>
        /// 接続定版のリスト再取得用イベント
        /// </summary>
        public EventAggregator UpdateMediaPrintList { get; } = new EventAggregator();

        /// <summary>
        /// リスト再取得用イベント
        /// </summary>
        public EventAggregator UpdatePrintList { get; } = new EventAggregator();

        /// <summary>表示で使用するデータ</summary>
        public UctlSettingPrintCopyViewModel ViewModel;

        /// <summary>
        /// Set to true at the start of either list rebuild and back to false only at the end of
        /// UpdateMediaList, so the buttons stay disabled from UpdateList through the end of the
        /// device scan.
        /// </summary>
        private bool updating;
        #endregion

        #region UI処理
        /// <summary>
        /// Only builds the XAML tree; MainViewModel and ViewModel stay null until Initialize runs,
        /// so Initialize must be called before any button handler or property change reaches this
        /// control.
        /// </summary>
        public UctlSettingPrintCopy()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="mainPageViewModel">利用しているデータのインスタンス</param>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            /// UI表示で使用するデータの取得
            MainViewModel = mainPageViewModel;

            /// メッセージボックスの位置調整
            MessageDialog.Initialize(MainViewModel);

            /// ファイル操作コントロールの位置調整
            FileControlDialog.Initialize(MainViewModel);

            /// UI表示データの初期化
            ViewModel = new UctlSettingPrintCopyViewModel(mainPageViewModel);

            /// 各プロパティの変化に応じた処理を行う
            MainViewModel.PropertyChanged += MainViewModel_PropertyChanged;

            /// リストデータの再取得
            UpdateMediaPrintList.GetEvent<PubSubEvent>().Subscribe(UpdateMediaPrintDataList, true);
        }

        /// <summary>
        /// リスト再取得
        /// </summary>
        private async void UpdateMediaPrintDataList()
        {
            // Runs through the UpdateMediaPrintList subscription made in Initialize and rescans
            // whatever device MainViewModel.CopyDestination holds at that moment, not one supplied
            // by the publisher.
            await UpdateMediaList(MainViewModel.CopyDestination);
        }

        /// <summary>
        /// ボタンの有効無効を更新
        /// </summary>
        private void UpdateEnabled()
        {
            // CopyEnabled is the inverse of updating, so it is false while a list rebuild is in
            // progress.
            ViewModel.CopyEnabled = !updating;
        }

        /// <summary>
        /// 処理対象のファイルが変更された際のビューの更新
        /// </summary>
        private async void UpdateDisp()
        {
            /// エクスポート・インポートボタンの際に読み込まれるファイルの設定
            switch (MainViewModel.MediaCopyPrintSelect)
            {
                // The selected print part's dialog becomes the one this control uses and is
                // assigned to the other two, so all three print view models and both buttons share
                // one instance; for example, with Annotation selected, the header and footer view
                // models receive the annotation one. Any other value leaves every dialog reference
                // as it was.
                case UctlSettingPrintDet.enPrintSelect.Header:
                    FileControlDialog = MainViewModel.PrintHeaderViewModel.FileControlDialog;
                    MainViewModel.PrintAnnotationViewModel.FileControlDialog = FileControlDialog;
                    MainViewModel.PrintFooterViewModel.FileControlDialog = FileControlDialog;
                    break;
                case UctlSettingPrintDet.enPrintSelect.Annotation:
                    FileControlDialog = MainViewModel.PrintAnnotationViewModel.FileControlDialog;
                    MainViewModel.PrintHeaderViewModel.FileControlDialog = FileControlDialog;
                    MainViewModel.PrintFooterViewModel.FileControlDialog = FileControlDialog;
                    break;
                case UctlSettingPrintDet.enPrintSelect.Footer:
                    FileControlDialog = MainViewModel.PrintFooterViewModel.FileControlDialog;
                    MainViewModel.PrintHeaderViewModel.FileControlDialog = FileControlDialog;
                    MainViewModel.PrintAnnotationViewModel.FileControlDialog = FileControlDialog;
                    break;
            }

            /// ユーザーが現在作業対象としている、保持元・保持先の名前を表示する
            ViewModel.MediaSelect = MainViewModel.CopyDestination.DisplayName;

            /// リストを更新する
            await UpdateList();
            // Runs after UpdateList, which leaves updating true; this scan is what sets it back to
            // false and re-enables the buttons.
            await UpdateMediaList(MainViewModel.CopyDestination);
        }

        /// <summary>
        /// リスト更新を行う（エクスポート可能なファイルを探す）
        /// </summary>
        private async Task UpdateList()
        {
            // Disables the buttons; this method never clears the flag, and the UpdateMediaList
            // call that UpdateDisp makes next does.
            updating = true;
            UpdateEnabled();

            try
            {
                /// UI上に表示する対象のファイルを格納しておく
                var prints = new ObservableCollection<PrintInfo>();

                // The local list is always these three unchecked entries in header, annotation,
                // footer order, each with Path in the setting folder and a FileName that differs
                // from the file part of Path.
                prints.Add(new PrintInfo
                {
                    Checked = false,
                    Path = Constant.SettingFolder + "\\GUISettingPrintHeader.txt",
                    Name = ResourceLoader.GetForViewIndependentUse().GetString("HeaderFile"),
                    FileName = "PrintHeader.txt",
                    PrintSelect = UctlSettingPrintDet.enPrintSelect.Header,
                });

                prints.Add(new PrintInfo
                {
                    Checked = false,
                    Path = Constant.SettingFolder + "\\GUISettingPrintAnnotation.txt",
                    Name = ResourceLoader.GetForViewIndependentUse().GetString("AnnotationFile"),
                    FileName = "PrintAnnotation.txt",
                    PrintSelect = UctlSettingPrintDet.enPrintSelect.Annotation,
                });

                prints.Add(new PrintInfo
                {
                    Checked = false,
                    Path = Constant.SettingFolder + "\\GUISettingPrintFooter.txt",
                    Name = ResourceLoader.GetForViewIndependentUse().GetString("FooterFile"),
                    FileName = "PrintFooter.txt",
                    PrintSelect = UctlSettingPrintDet.enPrintSelect.Footer,
                });

                // Replaces the whole collection instead of editing it, so SetProperty raises a
                // change notification and earlier check marks are dropped.
                ViewModel.PrintInfos = prints;

            }
            catch
            {
            }
        }

        /// <summary>
        /// リスト更新を行う（コピー可能なファイルを探す）
        /// </summary>
        private async Task UpdateMediaList(StorageDevice SaveDestination)
        {
            updating = true;
            UpdateEnabled();

            // A mask and a progress-ring dialog stay shown for the whole scan; a new local dialog
            // instance is used here, hiding the MessageDialog field.
            ViewModel.MaskVisibility = Visibility.Visible;
            var MessageDialog = new UctlMessageDialogBox();
            MessageDialog.Initialize(MainViewModel);
            MessageDialog.OpenDialogCustom(Mask, ResourceLoader.GetForViewIndependentUse().GetString("TextDataList"), ResourceLoader.GetForViewIndependentUse().GetString("Updating"), false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);

            // Any failure, such as a device path that cannot be opened, is swallowed and leaves
            // MediaPrintInfos unchanged; the cleanup after the catch still runs.
            try
            {
                /// ビュー表示データ
                ObservableCollection<PrintInfo> prints = new ObservableCollection<PrintInfo>();

                /// SaveDestination内にあるエクスポート用フォルダを探して、テキストファイルをリストに追加する
                StorageFolder folder = await StorageFolder.GetFolderFromPathAsync(SaveDestination.Folder.Path);
                // TryGetItemAsync returns null when the export folder does not exist on the
                // device, and the media list then becomes empty.
                IStorageItem item = await folder.TryGetItemAsync(Constant.PrintExportFolder);

                if (item != null)
                {
                    foreach (StorageFile f in await (item as StorageFolder).GetFilesAsync())
                    {
                        // Only files whose FileType equals ".txt" are listed, and Name drops the
                        // last four characters: "Header01.txt" becomes "Header01".
                        if (f.FileType == ".txt")
                        {
                            /// 印刷物ごとにインスタンスを生成し、リストに格納。
                            prints.Add(new PrintInfo
                            {
                                Path = f.Path,
                                FolderName = Constant.PrintExportFolder,
                                FileName = f.Name,
                                Name = f.Name.Substring(0, f.Name.Length - 4),
                                File = f,
                            });
                        }
                    }
                }

                // Assigning through the property setter also writes the number of files found to
                // MainViewModel.MediaPrintCount.
                ViewModel.MediaPrintInfos = prints;
            }
            catch
            {
            }
            // Placed after the try/catch so the progress dialog and mask close and the buttons
            // re-enable whether the scan succeeded or failed.
            MessageDialog.CloseDialogCustom(Mask);
            ViewModel.MaskVisibility = Visibility.Collapsed;
            updating = false;
            UpdateEnabled();
        }

        /// <summary>
        /// プロパティ変更時の処理
        /// </summary>
        /// <param name="sender">変更されたデータのインスタンス</param>
        /// <param name="e">引数</param>
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only MediaCopyMode is handled; any other property name has no effect.
            switch (e.PropertyName)
            {
                case "MediaCopyMode":
                    if (MainViewModel.MediaCopyMode == MainPageViewModel.MediaCopyModeEnum.PrintText)
                    {
                        // UpdateDisp is async void, so this returns before the lists are rebuilt.
                        UpdateDisp();
                    }
                    else
                    {
                        // Leaving PrintText mode empties the existing collections in place; the
                        // MediaPrintInfos setter is not called, so MediaPrintCount keeps its last
                        // value.
                        ViewModel.MediaSelect = "";
                        ViewModel.PrintInfos.Clear();
                        ViewModel.MediaPrintInfos.Clear();
                    }
                    break;
            }
        }

        /// <summary>
        /// メディアからデータを読み込むときのボタンイベント
        /// </summary>
        public async void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            /// エクスポートのメッセージボックスを表示できるようにする
            using (var dialog = new UctlDialogBox(MainViewModel))
            {
                /// エクスポートの対象であるチェックがついていて、エクスポートできるファイルが全部でいくつあるのか、数える
                int checkedCount = 0;
                // Exactly one checked local entry is required; zero or more than one only shows a
                // message and leaves everything unchanged.
                foreach (var item in ViewModel.PrintInfos.Select((v, i) => new { Value = v, Index = i }))
                {
                    if (item.Value.Checked)
                    {
                        checkedCount++;
                    }
                }

                /// 例外：何も選択されていない場合には、例外メッセージを吐き出す
                if (checkedCount == 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Export_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK, false);
                }
                /// 例外：２個以上印刷物が選択されている場合には、例外メッセージを吐き出す（エクスポート時には、対象を一つに絞る必要がある）
                else if (checkedCount > 1)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Export_"), ResourceLoader.GetForViewIndependentUse().GetString("OnlyOneCanBeSelected"), UctlDialogBox.Buttons.OK, false);
                }
                else
                {
                    // Only OK on the confirmation continues; any other result does nothing.
                    if (await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Export_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouExportData_"), UctlDialogBox.Buttons.OKCancel, true) == UctlDialogBox.DialogResult.OK)
                    {
                        // Every local entry is passed to the export dialog, not only the checked
                        // one, and each has its ExportFileName reset to "New_Text.txt";
                        // checkedCount is always 1 at this point.
                        ObservableCollection<IFileControlDialogsFileInfo> dest = new ObservableCollection<IFileControlDialogsFileInfo>();
                        foreach (PrintInfo info in ViewModel.PrintInfos)
                        {
                            /// 初期値のファイル名をセットしておく
                            info.ExportFileName = "New_Text.txt";
                            /// リストに対象のファイルを追加
                            dest.Add(info);
                        }
                        /// エクスポートダイアログを表示
                        FileControlDialog.OpenExportDialog(UpdateMediaPrintList, dest, checkedCount, MainViewModel.CopyDestination);
                    }
                }
            }
        }

        /// <summary>
        /// メディアにデータを保存するときのボタンイベント
        /// </summary>
        public async void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            /// インポートのメッセージボックスを表示したいため、当該のメッセージボックスを生成する
            using (var dialog = new UctlDialogBox(MainViewModel))
            {
                /// どの印刷物にチェックが入っているか数える（メディア上のデータでカウントする）
                int checkedCount = 0;
                // Counts checks in the device list, MediaPrintInfos, not the local list used by
                // the export button.
                foreach (var item in ViewModel.MediaPrintInfos.Select((v, i) => new { Value = v, Index = i }))
                {
                    if (item.Value.Checked)
                    {
                        checkedCount++;
                    }
                }

                /// 例外：　何も選択されていない場合には、例外メッセージを吐き出す
                if (checkedCount == 0)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Import_"), ResourceLoader.GetForViewIndependentUse().GetString("PleaseSelectData"), UctlDialogBox.Buttons.OK, false);
                }
                /// 例外：　複数のファイルが選択されている場合には、例外メッセージを吐き出す（インポート時には、対象を一つに絞る必要がある）
                else if (checkedCount > 1)
                {
                    await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Import_"), ResourceLoader.GetForViewIndependentUse().GetString("OnlyOneCanBeSelected"), UctlDialogBox.Buttons.OK, false);
                }
                else
                {
                    // As with export, only OK on the confirmation goes on to the import dialog.
                    if (await dialog.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Import_"), ResourceLoader.GetForViewIndependentUse().GetString("DoYouImportData_"), UctlDialogBox.Buttons.OKCancel, true) == UctlDialogBox.DialogResult.OK)
                    {
                        ObservableCollection<IFileControlDialogsFileInfo> dest = new ObservableCollection<IFileControlDialogsFileInfo>();
                        foreach (PrintInfo info in ViewModel.MediaPrintInfos)
                        {
                            dest.Add(info);
                        }

                        // Passes the whole device list, the UpdatePrintList aggregator and the
                        // local entry count (three after UpdateList) to the import dialog; no
                        // handler in this control subscribes to UpdatePrintList.
                        FileControlDialog.OpenImportDialog(UpdatePrintList, dest, checkedCount, MainViewModel.CopyDestination, ViewModel.PrintInfos.Count);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// UctlSettingPrintCopyで処理する各種データの初期化
        /// </summary>
        public class UctlSettingPrintCopyViewModel : ValidatableBindableBase
        {
            /// <summary>
            /// Main page view model, used by the MediaPrintInfos setter to publish the file count.
            /// </summary>
            public MainPageViewModel ViewModel;

            private ObservableCollection<PrintInfo> _PrintInfos = new ObservableCollection<PrintInfo>();
            public ObservableCollection<PrintInfo> PrintInfos
            {
                set { SetProperty(ref _PrintInfos, value); }
                get { return _PrintInfos; ; }
            }

            /// 外部メディア上のデータの一覧
            private ObservableCollection<PrintInfo> _MediaPrintInfos = new ObservableCollection<PrintInfo>();
            /// <summary>
            /// The assigned value must not be null because Count is read before SetProperty, and
            /// the count is written even when the same collection is assigned again.
            /// </summary>
            public ObservableCollection<PrintInfo> MediaPrintInfos
            {
                set
                {
                    /// コピー可能なファイル数を数える
                    ViewModel.MediaPrintCount = value.Count;
                    SetProperty(ref _MediaPrintInfos, value);
                }
                get { return _MediaPrintInfos; ; }
            }

            /// メディア上で、ユーザーが現在作業対象としている、保持元・保持先の名前
            private string _MediaSelect;
            public string MediaSelect
            {
                set { SetProperty(ref _MediaSelect, value); }
                get { return _MediaSelect; }
            }
            /// ボタン押下可能かどうか
            private bool _CopyEnabled = true;
            /// <summary>
            /// Bound enable state for the copy buttons; this control changes it only through
            /// UpdateEnabled.
            /// </summary>
            public bool CopyEnabled
            {
                set { SetProperty(ref _CopyEnabled, value); }
                get { return _CopyEnabled; }
            }
            /// <summary>
            /// Made visible when UpdateMediaList starts and collapsed again when it finishes.
            /// </summary>
            private Visibility _MaskVisibility = Visibility.Collapsed;
            public Visibility MaskVisibility
            {
                set { SetProperty(ref _MaskVisibility, value); }
                get { return _MaskVisibility; }
            }

            /// <summary>
            /// Keeps the main view model for the MediaPrintInfos setter, which throws if this
            /// reference is null.
            /// </summary>
            public UctlSettingPrintCopyViewModel(MainPageViewModel viewModel)
            {
                ViewModel = viewModel;
            }
        }
    }
}
