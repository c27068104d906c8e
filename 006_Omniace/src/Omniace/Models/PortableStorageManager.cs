/*
 * Tracks SD card and USB storage and exposes the usable ones as a bindable list, with a count for
 * each kind. StartDeviceWatch first reads the SD device ID from GUI.ini and then starts a
 * DeviceWatcher for portable storage. The Added handler wraps an arrival as an SDDevice when its
 * ID matches, or as a USBDevice when its drive is removable. The Removed handler drops the device
 * and closes it on the Dispatcher. A one-second timer, kept running while devices are tracked,
 * polls each device's CheckEnabled, and each IsEnabled change adds the device to StorageList or
 * removes it and adjusts the matching count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading.Tasks;
using Prism.Mvvm;
using Windows.Storage;
using Windows.Devices.Enumeration;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.UI.Core;
using System.Timers;
using Windows.ApplicationModel.Resources;
using System.ComponentModel;

namespace Omniace.Models
{
    public class PortableStorageManager : BindableBase
    {
        #region プロパティ

        /// <summary>
        /// Used in Dw_Removed to run device.Close through RunAsync; it is dereferenced there with
        /// no null check, so it must be assigned before any device is removed.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }     // 呼出し先のDispatcher

        // ポータブルストレージのリスト
        public ObservableCollection<StorageDevice> StorageList
        {
            get { return _StorageList; }
            set
            {
                SetProperty(ref _StorageList, value);
            }
        }
        // USBストレージ数
        public int USBStorageCount
        {
            get { return _USBStorageCount; }
            // Changed only by USBDevice_PropertyChanged, so it counts USB devices that are
            // currently enabled, not every USB device that is attached.
            private set
            {
                SetProperty(ref _USBStorageCount, value);
            }
        }
        // SDカード数
        public int SDStorageCount
        {
            get { return _SDStorageCount; }
            private set
            {
                SetProperty(ref _SDStorageCount, value);
            }
        }

        #endregion

        #region フィールド

        private DeviceWatcher dw;                  // デバイスの追加/削除を通知するデバイス監視機能
        private Timer timer;                        //　監視用Timer
        /// <summary>
        /// Starts at Constant.SdDeviceIdDefault and is replaced from GUI.ini before watching
        /// begins; an arrival whose Id equals it becomes an SDDevice.
        /// </summary>
        private string sdDeviceID = Constant.SdDeviceIdDefault;     // SDデバイスID
        /// <summary>
        /// Guards StorageDevices and the timer start/stop, because DeviceWatcher events and
        /// System.Timers.Timer ticks run on thread-pool threads.
        /// </summary>
        private object lockobject = new object();                   // ロック用オブジェクト
        /// <summary>
        /// Every accepted device that is attached, whether enabled or not; StorageList holds only
        /// the enabled subset.
        /// </summary>
        private List<StorageDevice> StorageDevices = new List<StorageDevice>();

        private ObservableCollection<StorageDevice> _StorageList = new ObservableCollection<StorageDevice>();
        private int _USBStorageCount;
        private int _SDStorageCount;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PortableStorageManager()
        {
            // A System.Timers.Timer is created stopped, so nothing is polled until the first
            // accepted device arrives.
            timer = new Timer(1000.0);
            timer.Elapsed += Timer_Tick;
        }

        /// <summary>
        /// デバイス監視機能開始
        /// </summary>
        /// <param name="parameterFolder">ポータブルストレージ設定ファイルフォルダ</param>
        public async void StartDeviceWatch(StorageFolder parameterFolder)
        {
            // Awaited before the watcher is created so that the first Added events are compared
            // against the configured SD ID and not the default.
            await ReadSDDeviceID(parameterFolder);                  // SDデバイスIDの読み込み

            dw = DeviceInformation.CreateWatcher(DeviceClass.PortableStorageDevice);     // デバイス監視開始
            dw.Added += Dw_Added;                                   // デバイス追加時イベントセット
            dw.Removed += Dw_Removed;                               // デバイス削除時イベントセット
            dw.Updated += Dw_Updated;                               // デバイス更新時イベントセット
            // Devices that are already present are reported through Added during the first
            // enumeration, just like devices inserted later.
            dw.Start();                                             // デバイス監視開始
        }

        /// <summary>
        /// デバイス削除時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void Dw_Removed(DeviceWatcher sender, DeviceInformationUpdate args)
        {
            lock (lockobject)
            {
                timer.Stop();
                foreach (StorageDevice device in StorageDevices)
                {
                    if (device.Id == args.Id)
                    {
                        // The loop breaks right after Remove, so the enumerator is never advanced
                        // over the changed list, which would throw; an Id that was never accepted
                        // changes nothing.
                        StorageDevices.Remove(device);
                        // Close sets IsEnabled to false, and through the PropertyChanged handler
                        // that removes the device from StorageList and decrements its count on the
                        // Dispatcher's thread; a device that was already disabled raises no
                        // change, so its count is not decremented twice.
                        Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => device.Close());
                        break;
                    }
                }
                // Polling stops when the last device is removed and resumes only on a later
                // accepted arrival.
                if (StorageDevices.Count != 0)
                {
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// デバイス追加時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void Dw_Added(DeviceWatcher sender, DeviceInformation args)
        {
            lock (lockobject)
            {
                timer.Stop();
                // An ID that matches becomes an SDDevice named from the "SDCard" resource string;
                // any other ID becomes a USBDevice, which is kept only if its drive type is
                // Removable, so a USBDevice whose path matched no drive (DriveType left Unknown)
                // is dropped.
                if (args.Id == sdDeviceID)
                {
                    SDDevice device = new SDDevice(this, args.Id);
                    device.DisplayName = ResourceLoader.GetForViewIndependentUse().GetString("SDCard");
                    device.PropertyChanged += SDDevice_PropertyChanged;
                    // The device joins StorageDevices with IsEnabled false; it reaches StorageList
                    // only after a tick's CheckEnabled gets its space properties.
                    StorageDevices.Add(device);
                }
                else
                {
                    USBDevice device = new USBDevice(this, args.Id);
                    if (device.DriveType == System.IO.DriveType.Removable)
                    {
                        // Name must be set before UpdateDisplayName, which builds DisplayName as
                        // Name, a colon and the folder's display name.
                        device.Name = args.Name;
                        device.UpdateDisplayName();
                        device.PropertyChanged += USBDevice_PropertyChanged;
                        StorageDevices.Add(device);
                    }
                }
                // If the arrival was rejected and no other device is tracked, the timer stays
                // stopped.
                if ((!timer.Enabled)&&(StorageDevices.Count > 0))
                {
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// デバイス更新時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void Dw_Updated(DeviceWatcher sender, DeviceInformationUpdate args)
        {
            // Windows raises Added for a device inserted after the first enumeration only while
            // Updated is handled too. StorageDevices needs no change on an update.
        }
        /// <summary>
        /// USBデバイス 有効/無効変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void USBDevice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // SetProperty raises "IsEnabled" only when the value actually changes, so each
                // transition moves the count by exactly one; a drive that is enabled and then
                // closed takes the count 0 → 1 → 0. Other property names are ignored.
                case "IsEnabled":
                    if (((StorageDevice)sender).IsEnabled)
                    {
                        USBStorageCount += 1;
                        StorageList.Add((StorageDevice)sender);
                    }
                    else
                    {
                        USBStorageCount -= 1;
                        StorageList.Remove((StorageDevice)sender);
                    }
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// SDデバイス 有効/無効変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SDDevice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Same transition counting as the USB handler, applied to SDStorageCount.
                case "IsEnabled":
                    if (((StorageDevice)sender).IsEnabled)
                    {
                        SDStorageCount += 1;
                        StorageList.Add((StorageDevice)sender);
                    }
                    else
                    {
                        SDStorageCount -= 1;
                        StorageList.Remove((StorageDevice)sender);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 1秒間隔処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Timer_Tick(object sender, Object e)
        {
            // Each CheckEnabled is started under the lock but not awaited, so the lock covers only
            // starting the property queries; the IsEnabled updates arrive after the lock is
            // released.
            lock (lockobject)
            {
                foreach (StorageDevice device in StorageDevices)
                {
                    device.CheckEnabled();
                }
            }
        }

        /// <summary>
        /// SDデバイスIDの読み込み
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        private async Task ReadSDDeviceID(StorageFolder folder)
        {
            // Reads the SDDeviceID value under Device from GUI.ini in the given folder; any
            // failure, such as a missing file or an error opening it, falls back to the default,
            // so this step never throws to StartDeviceWatch.
            try
            {
                Profile profile = new Profile();    // ユーザプロファイル生成

                StorageFile storageFile = await folder.GetFileAsync("GUI.ini");    // 設定ファイル取得
                await profile.Open(storageFile);                                   // ファイルオープン
                sdDeviceID = profile.GetProfileStringValue("Device", "SDDeviceID", Constant.SdDeviceIdDefault);  // SDデバイスID読み込み
            }
            catch
            {
                sdDeviceID = Constant.SdDeviceIdDefault;
            }
        }
    }
}
