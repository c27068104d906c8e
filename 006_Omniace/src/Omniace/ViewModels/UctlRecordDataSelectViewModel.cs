/*
 * Backs the panel where the user picks a stored record folder to replay, keeping the selection in
 * step with the main view model. Initialize hooks the main view model's property changes, the
 * recorder's control mode change and this object's own changes; showing the panel re-applies the
 * main view model's current folder and asks it to refresh the folder list. The data grid reports
 * each loaded row and the start and end of list updates, so rowCells holds the current rows' cells
 * and their colours can be set by hand. OK checks the record's version against the application's,
 * passes the chosen folder name to the main view model and closes the panel; Cancel only closes
 * it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Omniace.Models;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using static Omniace.Models.RA3100RecordParameter;
using System.IO;

namespace Omniace.ViewModels
{
    public class UctlRecordDataSelectViewModel : ViewModelBase
    {
        #region フィールド
        /// <summary>
        /// True while a row is painted as the selection; set by RecordDataList_AfterLoaded and
        /// UpdateSelect, cleared by UnSelect.
        /// </summary>
        private bool isSelected;
        /// <summary>
        /// True between the grid's start and end of a list update; UpdateEnable keeps OK disabled
        /// while it is set.
        /// </summary>
        private bool listUpdateing;
        private object _SelectedItem;
        private bool _IsEnabledOKButton;
        private string _SelectedFolderName;
        /// <summary>
        /// Cell collections of the rows loaded so far, in load order; UpdateSelect and UnSelect
        /// search it by the path text in the fourth cell.
        /// </summary>
        private List<ReadOnlyCollection<UctlDataGridCell>> rowCells = new List<ReadOnlyCollection<UctlDataGridCell>>();
        /// <summary>
        /// Re-entry guard for the OK and Cancel handlers. A handler that completes leaves it false,
        /// and it is set back to true in ViewModel_PropertyChanged when the
        /// VisibilityRecordDataSelect change is reported.
        /// </summary>
        private bool ButtonEnabled = true;
        #endregion

        #region プロパティ
        /// <summary>
        /// UI thread dispatcher used by ControlModeChange; it must be set before that event can
        /// fire.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }
        #endregion プロパティ
        #region コンストラクタ・デストラクタ
        public UctlRecordDataSelectViewModel()
        {

        }
        #endregion コンストラクタ・デストラクタ
        #region プロパティ

        /// <summary>
        /// Main page view model; it must be set before Initialize, which subscribes to it.
        /// </summary>
        public MainPageViewModel ViewModel { get; set; }

        private ObservableCollection<SimpleRecordDataInfoForList> _RecordDataInfos = new ObservableCollection<SimpleRecordDataInfoForList>();
        public ObservableCollection<SimpleRecordDataInfoForList> RecordDataInfos
        {
            get { return _RecordDataInfos; }
            set { SetProperty(ref _RecordDataInfos, value); }
        }

        public object SelectedItem
        {
            get { return _SelectedItem; }
            set { SetProperty(ref _SelectedItem, value); }
        }

        public bool IsEnabledOKButton
        {
            get { return _IsEnabledOKButton; }
            set { SetProperty(ref _IsEnabledOKButton, value); }
        }

        public string SelectedFolderName
        {
            get { return _SelectedFolderName; }
            set { SetProperty(ref _SelectedFolderName, value); }
        }
        #endregion プロパティ

        #region メソッド
        /// <summary>
        /// Call once, after ViewModel and Dispatcher are set.
        /// </summary>
        public void Initialize()
        {
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ViewModel.MainControl.RA3100.RA3100RecordParameter.ControlModeChangeEvent += ControlModeChange;
            this.PropertyChanged += UctlRecordDataSelectViewModel_PropertyChanged;
        }

        private async void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Showing the panel re-applies the main view model's selected folder before
                // registering this object and refreshing the list; hiding it unregisters this
                // object.
                case "VisibilityRecordDataSelect":
                    if (ViewModel.VisibilityRecordDataSelect == Visibility.Visible)
                    {
                        UpdateSelect();
                        ViewModel.RecordDataSelectViewModel = this;
                        ViewModel.UpdateRecordDataFromFolders(false);
                    }
                    else
                    {
                        ViewModel.RecordDataSelectViewModel = null;
                    }

                    // Runs on show and on hide, which is what re-arms the OK and Cancel buttons
                    // after a click has closed the panel.
                    ButtonEnabled = true;
                    break;
                case "GUIDisplayState":
                    // Entering the Record display state closes the panel as if Cancel had been
                    // pressed, subject to the same ButtonEnabled guard.
                    if (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Record)
                    {
                        ButtonCancel_Click(null, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// The event may be raised off the UI thread, so the cancel is marshalled through
        /// Dispatcher before it touches bound properties and cells.
        /// </summary>
        private async Task ControlModeChange(ControlModeEnum controlMode)
        {

            await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                ButtonCancel_Click(null, null);

            });
        }

        private async void UctlRecordDataSelectViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Any change of SelectedItem re-evaluates whether OK can be pressed.
                case "SelectedItem":
                    UpdateEnable();
                    break;
            }
        }

        /// <summary>
        /// Row index 0 marks the start of a fresh load, so the old cells are dropped and rowCells
        /// ends up mirroring only the current rows.
        /// </summary>
        public void RecordDataList_LoadedListRow(object sender, UctlDataGridRowEventArgs e)
        {
            if (e.Row.Cells[0].RowIndex == 0)
            {
                rowCells.Clear();
            }
            rowCells.Add(e.Row.Cells);
        }
        public void RecordDataList_StartUpdateList(object sender, EventArgs e)
        {
            listUpdateing = true;
            this.UpdateEnable();
        }

        /// <summary>
        /// After the list is rebuilt the OK state is recomputed and the main view model's selection
        /// is painted onto the new rows.
        /// </summary>
        public void RecordDataList_EndUpdateList(object sender, EventArgs e)
        {
            listUpdateing = false;
            this.UpdateEnable();
            this.UpdateSelect();
        }

        /// <summary>
        /// Colours the loaded rows: records whose major version differs from the application's get
        /// light text on black, and the row whose path matches SelectedItem gets dark text on a
        /// light background, overriding that.
        /// </summary>
        public async Task RecordDataList_AfterLoaded(object sender, UctlDataGridAfterLoadedEventArgs e)
        {
            // Yields once so the rows are in place before their cells are styled.
            await Task.Delay(1);
            for (int i = 0; i < e.Rows.Count; i++)
            {
                // The row's RowIndex indexes this object's RecordDataInfos, so the two must be in
                // the same order.
                if (RecordDataInfos[e.Rows[i].Cells[0].RowIndex].Major != int.Parse(App.UIFSystemVerMajor))
                {
                    ((TextBlock)((Panel)e.Rows[i].Cells[1]).Children[1]).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 226, 255));
                    ((TextBlock)((Panel)e.Rows[i].Cells[2]).Children[1]).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 226, 255));
                    ((Panel)e.Rows[i].Cells[1]).Background = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 0, 0, 0));
                    ((Panel)e.Rows[i].Cells[2]).Background = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 0, 0, 0));
                }
                // Rows are matched to the selection by the path text in the fourth cell, not by
                // index (the list's cells: check box, name, start time, path; the name and time
                // cells are the ones coloured).
                if (SelectedItem != null && ((TextBlock)((Panel)e.Rows[i].Cells[3]).Children[1]).Text == ((SimpleRecordDataInfoForList)SelectedItem).Path)
                {
                    ((TextBlock)((Panel)e.Rows[i].Cells[1]).Children[1]).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 0, 0, 0));
                    ((TextBlock)((Panel)e.Rows[i].Cells[2]).Children[1]).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 0, 0, 0));
                    ((Panel)e.Rows[i].Cells[1]).Background = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 226, 255));
                    ((Panel)e.Rows[i].Cells[2]).Background = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 226, 255));
                    isSelected = true;
                }
            }
        }
        #endregion メソッド

        /// <summary>
        /// Replays the selected record. Example with application version 1.2.3: record 2.0.0 is
        /// refused outright; record 1.3.0 or 1.2.4 is newer, so a warning with OK and Cancel is
        /// shown; record 1.2.2 goes straight through.
        /// </summary>
        public async void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // A second click while the first is still running is ignored.
            if (!ButtonEnabled)
            {
                return;
            }

            ButtonEnabled = false;

            try
            {
                UctlDialogBox dialog = new UctlDialogBox(ViewModel);
                using (dialog)
                {
                    // A different major version cannot be replayed; the button is re-armed because
                    // the panel stays open.
                    if (((SimpleRecordDataInfoForList)SelectedItem).Major != int.Parse(App.UIFSystemVerMajor))
                    {
                        await dialog.ShowDialogAsync(
                        ResourceLoader.GetForViewIndependentUse().GetString("Replay_"),
                        ResourceLoader.GetForViewIndependentUse().GetString("TheVersionDifferentNotReplay"),
                        UctlDialogBox.Buttons.OK, false);
                        ButtonEnabled = true;
                        return;
                    }

                    // Lets the main view model deal with unsaved changes to the data currently
                    // being replayed before a new one is loaded.
                    await ViewModel.CheckSaiseiDataChangedDialog();

                    // Newer means a higher minor version, or the same minor with a higher
                    // revision; the major version is already known to match here.
                    if ((((SimpleRecordDataInfoForList)SelectedItem).Minor > int.Parse(App.UIFSystemVerMinor))
                        || ((((SimpleRecordDataInfoForList)SelectedItem).Minor == int.Parse(App.UIFSystemVerMinor))
                            && (((SimpleRecordDataInfoForList)SelectedItem).Revision > int.Parse(App.UIFSystemVerRevision))))
                    {
                        UctlDialogBox.DialogResult result;
                        // Mode 0 recommends updating the main software, any other mode the viewer,
                        // otherwise the wording is the same.
                        if ((int)App.UIFMode.Mode == 0)
                        {
                            result = await dialog.ShowDialogAsync(
                                ResourceLoader.GetForViewIndependentUse().GetString("Replay_"),
                                ResourceLoader.GetForViewIndependentUse().GetString("NewerNotOverwrite") + Environment.NewLine
                                + ResourceLoader.GetForViewIndependentUse().GetString("MainSoftwareSystemUpdateIsRecommended"),
                                 UctlDialogBox.Buttons.OKCancel, true);
                        }
                        else
                        {
                            result = await dialog.ShowDialogAsync(
                                ResourceLoader.GetForViewIndependentUse().GetString("Replay_"),
                                ResourceLoader.GetForViewIndependentUse().GetString("NewerNotOverwrite") + Environment.NewLine
                                + ResourceLoader.GetForViewIndependentUse().GetString("RA3100ViewerUpdateIsRecommended"),
                                 UctlDialogBox.Buttons.OKCancel, true);
                        }
                        // Anything but OK, including a closed dialog, aborts and leaves the panel
                        // open with the button re-armed.
                        if (result != UctlDialogBox.DialogResult.OK)
                        {
                            ButtonEnabled = true;
                            return;
                        }
                    }
                }

                dialog = null;

                // The main view model tracks the record by its folder name, the last segment of
                // the path.
                SelectedFolderName = Path.GetFileName(((SimpleRecordDataInfoForList)SelectedItem).Path);

                // A folder already chosen is cleared first, and that step is awaited, so the new
                // name is set from an empty state.
                if (ViewModel.RecDataSelectedFolderName != string.Empty)
                {
                    await ViewModel.SetRecDataSelectedFolderName(string.Empty, false);
                }

                // This call is not awaited, so the lines after it run while it may still be in
                // progress.
                ViewModel.SetRecDataSelectedFolderName(SelectedFolderName, false);
                ViewModel.PauseChecked = true;

                // Closing the panel raises the visibility change that unregisters this object and
                // resets ButtonEnabled.
                ViewModel.VisibilityRecordDataSelect = Visibility.Collapsed;

                // Restores the chosen row's normal colours and clears SelectedItem, so the next
                // opening starts from the main view model's folder name.
                UnSelect();
            }
            catch
            {
                // Any failure re-arms the button so the user can try again; the error itself is
                // not reported.
                ButtonEnabled = true;
            }

        }

        /// <summary>
        /// Closes the panel without changing the main view model's selected folder.
        /// </summary>
        public void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            if (!ButtonEnabled)
            {
                return;
            }

            ButtonEnabled = false;

            try
            {
                ViewModel.VisibilityRecordDataSelect = Visibility.Collapsed;

                UnSelect();
            }
            catch
            {
                ButtonEnabled = true;
            }

        }

        /// <summary>
        /// Makes SelectedItem and the highlighted row follow the main view model's selected folder
        /// name.
        /// </summary>
        private void UpdateSelect()
        {
            // An empty folder name in the main view model means nothing is chosen, so any local
            // selection is dropped.
            if (ViewModel.RecDataSelectedFolderName == string.Empty && SelectedItem != null)
            {
                UnSelect();
                return;
            }

            // Matches by folder name against the main view model's list; the first match wins and
            // the search stops there.
            foreach (var info in ViewModel.RecordDataInfos)
            {
                if (Path.GetFileName(info.Path) == ViewModel.RecDataSelectedFolderName)
                {
                    SelectedItem = info;

                    // Only the first row whose path text equals the record's path is highlighted;
                    // if the row is not loaded yet, SelectedItem is still set and the row is
                    // coloured later by RecordDataList_AfterLoaded.
                    foreach (var row in rowCells)
                    {
                        if (((Panel)row[3]).Children != null
                            && ((Panel)row[3]).Children[1] != null
                            && ((TextBlock)((Panel)row[3]).Children[1]).Text == info.Path)
                        {
                            ((TextBlock)((Panel)row[1]).Children[1]).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 0, 0, 0));
                            ((TextBlock)((Panel)row[2]).Children[1]).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 0, 0, 0));
                            ((Panel)row[1]).Background = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 226, 255));
                            ((Panel)row[2]).Background = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 226, 255));
                            isSelected = true;
                            break;
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Repaints the selected row in its unselected colours and clears SelectedItem; when the
        /// selected path is not in the main view model's list, nothing changes.
        /// </summary>
        private void UnSelect()
        {
            if (SelectedItem == null)
            {
                return;
            }

            foreach (var info in ViewModel.RecordDataInfos)
            {
                if (info.Path == ((SimpleRecordDataInfoForList)SelectedItem).Path)
                {
                    foreach (var row in rowCells)
                    {
                        if (((Panel)row[3]).Children != null
                            && ((Panel)row[3]).Children[1] != null
                            && ((TextBlock)((Panel)row[3]).Children[1]).Text == info.Path)
                        {
                            // Rows with a different major version go back to light text on black,
                            // the rest to light text on a fully transparent background, as in
                            // RecordDataList_AfterLoaded.
                            if (((SimpleRecordDataInfoForList)SelectedItem).Major != int.Parse(App.UIFSystemVerMajor))
                            {
                                ((TextBlock)((Panel)row[1]).Children[1]).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 226, 255));
                                ((TextBlock)((Panel)row[2]).Children[1]).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 226, 255));
                                ((Panel)row[1]).Background = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 0, 0, 0));
                                ((Panel)row[2]).Background = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 0, 0, 0));
                            }
                            else
                            {
                                ((TextBlock)((Panel)row[1]).Children[1]).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 226, 255));
                                ((TextBlock)((Panel)row[2]).Children[1]).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 226, 255));
                                ((Panel)row[1]).Background = new SolidColorBrush(Windows.UI.Color.FromArgb(0, 41, 151, 195));
                                ((Panel)row[2]).Background = new SolidColorBrush(Windows.UI.Color.FromArgb(0, 41, 151, 195));
                            }
                            isSelected = false;
                            break;
                        }
                    }
                    SelectedItem = null;
                    return;
                }
            }
        }

        private void UpdateEnable()
        {
            if (this.listUpdateing)
            {
                this.IsEnabledOKButton = false;
                return;
            }
            // OK is enabled only when no list update is running and a record is selected.
            this.IsEnabledOKButton = (this.SelectedItem is null) ? false : true;
        }

        /// <summary>
        /// Same as pressing Cancel, including the ButtonEnabled guard.
        /// </summary>
        private void CancelSelect()
        {
            ButtonCancel_Click(null, null);
        }
    }
}
