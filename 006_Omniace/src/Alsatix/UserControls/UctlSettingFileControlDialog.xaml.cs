/*
 * Runs a multi-step file-operation dialog that is driven by a numeric step counter,
 * FileControl.Sequence. The OK handler reads the current step, fills in the state that step needs
 * and then either moves to the next step or closes the dialog. That state can be export file
 * names, a print section, a copy destination or FTP connection parameters. Cancel requests go
 * through the UI dispatcher and are ignored during recovery, and during restore steps 22 to 26
 * when a PC name or language restore is selected. The storage refresh rebuilds the destination
 * list from the portable storage manager and enables OK only when a device exists.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Omniace.Models;
using Omniace.ViewModels;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Omniace.UserControls
{
  public sealed partial class UctlSettingFileControlDialog : UserControl, IDisposable
  {
    #region ダイアログを閉じる処理
    /// <summary>
    /// リカバリ実行中以外であればダイアログをキャンセルする
    /// </summary>
    /// <returns></returns>
    private async Task CancelIfNotRecoveringAsync()
    {
      // The check and the cancel run on the UI thread because they read dialog state and invoke a
      // click handler.
      await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
      {
        // Sequence is numeric, so it is cast through int to the enum to compare it with the named
        // step.
        var sequence = (UctlSettingFileControlDialog.FileControlSequence.enFileControlSequence)(int)this.FileControl.Sequence;
        if (sequence == UctlSettingFileControlDialog.FileControlSequence.enFileControlSequence.Recovery_Doing)
          return;

        // These restores continue to step 26 in the OK handler, so a cancel here is dropped. For
        // example, step 24 with Language selected returns, while step 24 with neither flag set
        // cancels.
        if (22 <= this.FileControl.Sequence && this.FileControl.Sequence <= 26
          && (this.RestorItems & (UctlRestorSelectionDialog.RestorItemsEnum.PCName | UctlRestorSelectionDialog.RestorItemsEnum.Language)) != 0)
          return;

        // The handler is called directly, so sender and event arguments are null.
        this.Cancel_Click(null, null);
      });
    }
    #endregion

    #region ダイアログ入力ボタン
    /// <summary>
    /// 入力時の処理
    /// </summary>
    /// <param name="d"></param>
    /// <param name="e"></param>
    private async void OKButtonClick(object d, RoutedEventArgs e)
    {
      // Valid sequence numbers are 0 to 77; Sequence is a uint, so it cannot be negative.
      System.Diagnostics.Debug.Assert(this.FileControl.Sequence < 78);
      // Any step without its own case falls to the default branch and closes the dialog.
      switch (this.FileControl.Sequence)
      {
        case 1:
          // Only the first record's type is tested; when it is a PrintInfo, every record is
          // handled as one.
          if (RecordDataInfos[0] is PrintInfo)
          {
            foreach (var t in RecordDataInfos)
            {
              ((PrintInfo)t).ExportFileName = ViewModel.FileNameString + ".txt";
            }
          }

          this.FileControl.Sequence = 2;
          break;
        //印刷
        case 6:
          if (RecordDataInfos[0] is PrintInfo)
          {
            foreach (var v in RecordDataInfos)
            {
              var printinfo = (PrintInfo)v;
              // Index 0 selects header, 1 annotation and 2 footer; any other index leaves
              // PrintSelect unchanged.
              switch (this.ViewModel.SelectIndex)
              {
                case 0:
                  printinfo.PrintSelect =
                    Omniace.UserControls
                    .UctlSettingPrintDet.enPrintSelect
                    .Header;
                  break;
                case 1:
                  printinfo.PrintSelect =
                    Omniace.UserControls
                    .UctlSettingPrintDet.enPrintSelect
                    .Annotation;
                  break;
                case 2:
                  printinfo.PrintSelect =
                    Omniace.UserControls
                    .UctlSettingPrintDet.enPrintSelect
                    .Footer;
                  break;
              }
            }
          }
          this.FileControl.Sequence = 7;    //印刷⇒終了パターン
          break;

        #region リストア関係
        case 22:
        case 23:
        case 24:
        case 25:
          // With PC name or language selected, the dialog stays open and advances to 26; otherwise
          // it closes first. In both paths the auto-delete prompt appears only when
          // AutoDeleteActiveStatusBeforeRecovery is false.
          if ((this.RestorItems & (UctlRestorSelectionDialog.RestorItemsEnum.PCName | UctlRestorSelectionDialog.RestorItemsEnum.Language)) != 0)
          {
            if (!this.AutoDeleteActiveStatusBeforeRecovery)
              await MainViewModel.ShowDialogAsyncAutoDeleteActive();
            this.FileControl.Sequence = 26;
          }
          else
          {
            this.CloseDialog();
            if (!this.AutoDeleteActiveStatusBeforeRecovery)
              await MainViewModel.ShowDialogAsyncAutoDeleteActive();
          }
          break;
        #endregion
        case 35:
          // Step 36 closes the dialog and publishes the copy-mode event at once; its handlers
          // list the copy destination as local media, so both are set first.
          MainViewModel.CopyDestination = this.SaveDestination;
          MainViewModel.MediaSelectType = MainPageViewModel.SelectMediaTypeEnum.LocalDrive;
          this.FileControl.Sequence = 36;
          break;
        //ネットワークコピー
        case 37:
          // The media type is marked as FTP viewer before the step advances to 38.
          MainViewModel.MediaSelectType = MainPageViewModel.SelectMediaTypeEnum.ViewerFTP;
          this.FileControl.Sequence = 38;
          // The chosen connection target is copied field by field into the FTP client's
          // parameters.
          MainViewModel.FTPClient.ConnectParam.ItemIndex = MainViewModel.ConnectionTarget.ItemIndex;
          MainViewModel.FTPClient.ConnectParam.TargetName = MainViewModel.ConnectionTarget.TargetName;
          MainViewModel.FTPClient.ConnectParam.IPAddress = MainViewModel.ConnectionTarget.IPAddress;
          MainViewModel.FTPClient.ConnectParam.Authentication = MainViewModel.ConnectionTarget.Authentication;
          // Without authentication, the credentials are cleared to empty strings.
          if (!MainViewModel.FTPClient.ConnectParam.Authentication)
          {
            MainViewModel.FTPClient.ConnectParam.UserName = "";
            MainViewModel.FTPClient.ConnectParam.Password = "";
          }
          else
          {
            MainViewModel.FTPClient.ConnectParam.UserName = MainViewModel.ConnectionTarget.UserName;
            MainViewModel.FTPClient.ConnectParam.Password = MainViewModel.ConnectionTarget.Password;
            // The replacement happens only when both values are empty; a single empty value passes
            // through unchanged.
            if (MainViewModel.FTPClient.ConnectParam.UserName == "" && MainViewModel.FTPClient.ConnectParam.Password == "")
            {
              //しないとFTPのログイン情報が渡らないので注意
              MainViewModel.FTPClient.ConnectParam.UserName = " ";
              MainViewModel.FTPClient.ConnectParam.Password = " ";
            }
          }
          // The media name shown for the copy is the FTP target name.
          MainViewModel.MediaName = MainViewModel.FTPClient.ConnectParam.TargetName;
          break;
        // Steps 33 and 39 set the copy destination after advancing, unlike step 35, which sets it
        // before.
        case 33:
          this.FileControl.Sequence = 34;
          MainViewModel.CopyDestination = this.SaveDestination;
          break;
        case 39:
          this.FileControl.Sequence = 40;
          MainViewModel.CopyDestination = this.SaveDestination;
          break;
        // Steps 48 and 49 only advance the counter, to 49 and then to 50.
        case 48:
          this.FileControl.Sequence = 49;
          break;
        case 49:
          this.FileControl.Sequence = 50;
          break;
        default:
          this.CloseDialog();
          break;
      }
    }
    #endregion

    #region イベントハンドラ
    /// <summary>
    /// Validates the trimmed file name against the given folder and extension; the result tuple
    /// supplies both the validity flag and the error text shown to the user.
    /// </summary>
    public async void OnDialogLoaded(object sender, RoutedEventArgs e)
    {
      bool Enabled;
      (Enabled, this.ViewModel.FileNameErrorString) = await Models.Utility.IsValidFileName(this.ViewModel.FileNameString.Trim(), "d:\\Env\\", ".env");

      this.SetOKIsEnabled(Enabled);
    }
    #endregion

    #region メタデータメンテナンス処理
    /// <summary>
    /// 初期化後に一定時間宛削除する処理を張り付ける処理
    /// </summary>
    /// <returns></returns>
    private async Task IpoduAutoDeleteActive()
    {
      // The folder count is captured before the request so that a change can be detected
      // afterwards.
      var count = MainViewModel.MainControl.RA3100.RA3100Status.RecordFolderCount;

      await MainViewModel.SetCheckRecParam();
      // Polls up to 20 times at 100 ms intervals, about two seconds, and stops early once the
      // folder count changes; on timeout it returns without error.
      for (var i = 0; i < 20; ++i)
      {
        await System.Threading.Tasks.Task.Delay(100);
        if (count != MainViewModel.MainControl.RA3100.RA3100Status.RecordFolderCount)
          break;
      }
    }
    #endregion

    #region 保存先の処理

    /// <summary>
    /// 標準ストレージデバイスの更新処理
    /// </summary>
    private async Task UpdateStorageDevices()
    {
      // The caller must already be on the UI thread; RunAsync still queues the body as a separate
      // dispatcher item.
      System.Diagnostics.Debug.Assert(this.Dispatcher.HasThreadAccess);

      await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
      {
        // 標準メディアデバイス一覧
        var LocalStorageList = new ObservableCollection<StorageDevice>();

        // The devices are copied into a new collection, so the comparison and replacement below
        // use a snapshot.
        foreach (var n in MainViewModel.PortableStorageManager.StorageList)
          LocalStorageList.Add(n);

        #region GUIとかの標準メディアデバイス一覧（保存先指示ののdata）とか変更なし時のコントロール

        // 標準メディアデバイス一覧（保存先指示ののdata）とか変更なし時のコントロール
        if (SaveDestinationList.Count != LocalStorageList.Count)
        {
          // 現在の選択によって保存先選択GUIの選択を再設定する

          StorageDevice SetDevice;

          // The list is replaced only when the device count differs from the shown list; the
          // current selection is kept if it is still present, otherwise the first device is
          // selected, or none if the list is empty.
          if (SaveDestination != null && LocalStorageList.Contains(SaveDestination))      // 選択中のメディアが標準メディアデバイス一覧に含まれる場合はそのまま選択する
          {
            SetDevice = SaveDestination;
          }
          else if (LocalStorageList.Count == 0)
          {
            SetDevice = null;     // 標準メディアデバイスがない場合は未選択
          }
          else
          {
            SetDevice = LocalStorageList[0];                    //標準メディアデバイスの先頭を選択する
          }

          // いったんnullにしないと、現在の値と再設定時の値が同じでイベントが起こらないことがあるので
          SaveDestination = null;
          SaveDestinationList = LocalStorageList;
          SaveDestination = SetDevice;
        }

        // OK is enabled exactly when at least one destination device is listed.
        if (SaveDestinationList.Count == 0)
        {
          SetOKIsEnabled(false);
        }
        else
        {
          SetOKIsEnabled(true);
        }

        #endregion
      });
    }
    #endregion
  }
}
