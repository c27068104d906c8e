/*
 * Raises parameterless notifications when settings are loaded or restored, when display items
 * change and when the data folder changes, and handles three end-of-recording events. Each
 * recording handler checks recordPreProcEnd every 10 ms until recording preprocessing reports
 * done. It then clears that flag and sets recordClosingEventEnd, so each handler uses up one
 * preprocessing completion and signals that it has finished. When ControlMode is 0,
 * RecordClosingEvent1 also writes the GUI and XyBase settings into the record's folder and into
 * SettingFolder while holding SaveFileLock. RecordClosingEvent2 also sets notRecord before
 * signaling.
 */
using Omniace.Models;
using static Omniace.Models.RA3100Status;
using Prism.Windows.Mvvm;
using System;
using System.Threading.Tasks;
using Windows.Storage;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        #region 設定読込みの通知イベント

        /// <summary>
        /// スケール設定の初期化 (グラフ設定とスケール設定のファイルを読み終えた) 通知
        /// </summary>
        public event EventHandler ScaleSettingInitializeEvent;

        public void OnScaleSettingInitializeEvent()
        {
            // The null-conditional call means raising with no subscribers does nothing; the other
            // three notifications behave the same way.
            ScaleSettingInitializeEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// デジタル表示項目の更新通知
        /// </summary>
        public event EventHandler DigitalViewItemsUpdate;

        public void OnDigitalViewItemsUpdate()
        {
            DigitalViewItemsUpdate?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 録画データフォルダの変更通知
        /// </summary>
        public event EventHandler ChangeDataFolder;

        public void OnChangeDataFolder()
        {
            ChangeDataFolder?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 設定ファイル復帰の完了通知
        /// </summary>
        public event EventHandler RecoveredSettings;

        public void OnRecoveredSettings()
        {
            RecoveredSettings?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region 記録前処理終了イベント

        /// <summary>
        /// 記録前処理終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void RecordClosingEvent1(object sender, RecordClosingEventArgs e)
        {
            try
            {
                //記録前処理が終了するまで待つ
                while (!recordPreProcEnd)
                {
                    // Waits in 10 ms steps instead of blocking the thread; there is no timeout, so
                    // the wait lasts until recordPreProcEnd becomes true.
                    await Task.Delay(10);
                }

                // Settings are copied only in ControlMode 0; for any other mode the handler goes
                // straight to the flag updates.
                if (MainControl.RA3100.RA3100RecordParameter.ControlMode == 0)
                {
                    // メモリリードでファイル保存といったフォルダにアクセスするタスクが多重で走るため、排他制御
                    using (await SaveFileLock.LockAsync())
                    {
                        // If resolving e.RecordFolderPath under RecordFolder throws, the outer
                        // catch logs it and neither save runs, while the using block still
                        // releases the lock.
                        StorageFolder recordFolder = await RecordFolder.GetFolderAsync(e.RecordFolderPath); // 保存先フォルダ取得

                        // Each destination has its own try, so a failure writing to the record
                        // folder still lets the copy to SettingFolder run.
                        try
                        {
                            //記録設定モードの場合
                            await SaveGUISettingKiroku(recordFolder, 1);
                            await XyBase.SaveSettingFile(recordFolder, 1);
                        }
                        catch (Exception ex)
                        {
                            await UIErrorFile.OutputText("RecordClosingEvent1 SaveRecordFolder: " + ex.Message + Environment.NewLine + ex.StackTrace);
                        }

                        try
                        {
                            //メモリリード設定モードの場合
                            await SaveGUISettingKiroku(SettingFolder, 1);
                            await XyBase.SaveSettingFile(SettingFolder, 1);
                        }
                        catch (Exception ex)
                        {
                            await UIErrorFile.OutputText("RecordClosingEvent1 SaveUserFolder: " + ex.Message + Environment.NewLine + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Because the method is async void, exceptions cannot reach whoever raised the
                // event, so they are written to UIErrorFile instead.
                await UIErrorFile.OutputText("RecordClosingEvent1: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }

            // Clearing recordPreProcEnd before setting recordClosingEventEnd makes the next
            // handler wait for a new preprocessing completion rather than reuse this one.
            recordPreProcEnd = false;
            recordClosingEventEnd = true;
        }

        #endregion

        #region 小ファイル記録終了イベント

        /// <summary>
        /// 小ファイル記録終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void RecordEndEvent(object sender, EventArgs e)
        {
            //この中ではRA3100Statusのレコードモードの情報は使ってこないので、無視で問題なし。
            try
            {
                //記録前処理が終了するまで待つ
                while (!recordPreProcEnd)
                {
                    await Task.Delay(10);
                }
            }
            catch (Exception ex)
            {
                // Only the wait loop is guarded here; the flags below are updated whether or not
                // it threw.
                await UIErrorFile.OutputText("RecordEndEvent: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }

            recordPreProcEnd = false;
            recordClosingEventEnd = true;
        }

        /// <summary>
        /// 非記録用記録前処理終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void RecordClosingEvent2(object sender, EventArgs e)
        {
            //小ファイル記録中に、大ファイル記録が終了する場合がある。
            //記録前処理が終了するまで待つ
            while (!recordPreProcEnd)
            {
                await Task.Delay(10);
            }

            // Records that this closing came through the non-recording path, and it is set before
            // the end flag is raised.
            notRecord = true;

            recordPreProcEnd = false;
            recordClosingEventEnd = true;
        }

        #endregion
    }
}
