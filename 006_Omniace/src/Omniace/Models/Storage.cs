/*
 * Wraps one portable storage volume for PortableStorageManager. The ID constructor opens the
 * folder for a device ID and finds its drive type by matching the folder path against the system
 * drive list. CheckEnabled asks the folder for free space and capacity and sets the bindable
 * IsEnabled true only when both come back; Close forces it false. USBDevice and SDDevice add no
 * behaviour, but the manager hooks a different count handler to each.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Mvvm;
using Windows.Storage;
using System.IO;
using Windows.Foundation.Collections;

namespace Omniace.Models
{
    public class StorageDevice : BindableBase
    {
        #region プロパティ

        public DriveType DriveType { get; private set; }     // ドライブタイプ
        public StorageFolder Folder { get; private set; }    // ストレージフォルダ
        public string Name { get; set; }                     // ストレージ名
        public string DisplayName { get; set; }              // 表示名
        public string Id { get; private set; }               // Id
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            private set
            {
                // SetProperty raises PropertyChanged only on a real change; the manager's counts
                // rely on this to count transitions and not repeats.
                SetProperty(ref _IsEnabled, value);
            }
        }

        #endregion

        #region フィールド

        /// <summary>
        /// Windows property-system keys requested from the folder; both must come back non-null for
        /// the volume to be enabled.
        /// </summary>
        static private readonly string k_PropertyKey_FreeSpace = "System.FreeSpace";   // 空き容量キー文字列
        static private readonly string k_PropertyKey_Capacity = "System.Capacity";     // 総容量キー文字列

        /// <summary>
        /// Set only by the ID constructor; a device built from a folder leaves it null.
        /// </summary>
        protected PortableStorageManager Manager;   // マネージャ
        private ulong FreeSpace;                    // 空き容量
        private ulong Capacity;                     // 総容量

        private bool _IsEnabled;                    // 有効/無効フラグ
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="folder"></param>
        public StorageDevice(StorageFolder folder)
        {
            // Building from a folder leaves Id null and DriveType Unknown.
            Folder = folder;
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="id"></param>
        public StorageDevice(PortableStorageManager manager, String id)
        {
            Manager = manager;
            Id = id;
            Folder = Windows.Devices.Portable.StorageDevice.FromId(id);
            // Drive names such as E:\ are compared with Folder.Path; the first match sets
            // DriveType and returns, and with no match DriveType stays Unknown.
            foreach (DriveInfo info in DriveInfo.GetDrives())
            {
                if (info.Name == this.Folder.Path)
                {
                    DriveType = info.DriveType;
                    return;
                }
            }
        }

        /// <summary>
        /// 表示名使用変更
        /// </summary>
        public void UpdateDisplayName()
        {
            // Name must be assigned first; with a null Name the result starts with the colon.
            DisplayName = Name + ":" + Folder.DisplayName;
        }

        /// <summary>
        /// ポータブルストレージを閉じた処理
        /// </summary>
        public void Close()
        {
            // Calling this on a device that is already disabled raises no change event.
            IsEnabled = false;
        }

        /// <summary>
        /// 有効/無効チェック処理
        /// </summary>
        /// <returns></returns>
        public async Task CheckEnabled()
        {
            IDictionary<string, object> properties = await Folder.Properties.RetrievePropertiesAsync(new[] { k_PropertyKey_FreeSpace, k_PropertyKey_Capacity });  // 空き容量/総容量取得
            // FreeSpace and Capacity are updated only on success; when either value is null, the
            // last values are kept and only IsEnabled is cleared.
            if ((properties[k_PropertyKey_FreeSpace] != null) &&(properties[k_PropertyKey_Capacity] != null))
            {
                FreeSpace = (ulong)properties[k_PropertyKey_FreeSpace];
                Capacity = (ulong)properties[k_PropertyKey_Capacity];
                IsEnabled = true;
            }
            else
            {
                IsEnabled = false;
            }
        }

        protected virtual void UpdateCount() { }

    }

    /// <summary>
    /// USBデバイス
    /// </summary>
    public class USBDevice : StorageDevice
    {
        #region プロパティ

        #endregion

        #region フィールド

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="manager">ストレージマネージャ</param>
        /// <param name="id">ストレージID</param>
        public USBDevice(PortableStorageManager manager, string id) : base(manager, id)
        {
        }

        protected override void UpdateCount()
        {
        }
    }

    /// <summary>
    /// SDデバイス
    /// </summary>
    public class SDDevice : StorageDevice
    {
        #region プロパティ

        #endregion

        #region フィールド

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="manager">ストレージマネージャ</param>
        /// <param name="id">ストレージID</param>
        public SDDevice(PortableStorageManager manager, string id) : base(manager, id)
        {
        }

    }
}
