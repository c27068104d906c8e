/*
 * Holds the ordered list of cells for a digital display layout and stores it in an INI-style text
 * file named GUISettingDigital.ini. Construction and any failed load fill the list with one Slot
 * item per slot, using Constant.SlotNum. Saving writes a ViewSetting count plus one ViewItemN
 * section per item. Loading reads the same keys back through a Profile and replaces the whole
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.Storage;

namespace Omniace.Models
{
    public class DigitalView
    {
        #region ViewItemInfo

        public class ViewItemInfo
        {
            #region Property

            public ItemType Type { get; set; }

            public int SlotNo { get; set; }

            public int ChNo { get; set; }

            #endregion
            #region Method

            /// <summary>
            /// Copies Type, SlotNo and ChNo from info. A null info leaves this instance unchanged.
            /// </summary>
            public void Copy(ViewItemInfo info)
            {
                if (info == null)
                {
                    return;
                }
                SlotNo = info.SlotNo;
                ChNo = info.ChNo;
                Type = info.Type;
            }
            #endregion
        }

        #endregion
        #region Enum
        public enum ItemType
        {
            Blank, //空表示
            Slot, //スロット
            Channel, //Chチャンネル
        }

        #endregion
        #region Variable

        /// <summary>
        /// The list order is the display order and supplies the index N of each [ViewItemN]
        /// section. The list is public and mutable, so callers may change it between saves.
        /// </summary>
        public List<ViewItemInfo> ViewItems = new List<ViewItemInfo>();

        #endregion
        #region Method - Public

        public DigitalView()
        {
            // Default layout: slots 0 to SlotNum-1 in order, each with channel 0.
            for (var count = 0; count < Constant.SlotNum; count++)
            {
                var info = new ViewItemInfo();
                info.Type = ItemType.Slot;
                info.SlotNo = count;
                info.ChNo = 0;
                ViewItems.Add(info);
            }
        }

        public async Task SaveSettingFile(StorageFolder folder)
        {
            try
            {
                var setting = new StringBuilder(4096);
                setting.Append("[ViewSetting]\n");
                setting.Append("Count=" + ViewItems.Count + "\n");
                for (var count = 0; count < ViewItems.Count; count++)
                {
                    var viewItem = ViewItems[count];
                    setting.Append("[ViewItem" + count + "]\n");
                    // Type is written as its enum name, which LoadSettingFile reads back with
                    // Enum.Parse.
                    setting.Append("Type=" + viewItem.Type + "\n");
                    setting.Append("SlotNo=" + viewItem.SlotNo + "\n");
                    setting.Append("ChNo=" + viewItem.ChNo + "\n");
                }
                //ファイルに設定情報を書き込む
                var file = await Utility.CreateFileAsyncRetry(folder, "GUISettingDigital.ini",
                    CreationCollisionOption.ReplaceExisting);
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                // With ReplaceExisting the file holds only this snapshot. Any error in building or
                // writing is swallowed, so the caller gets no sign of a failed save.
                using (var wStream = await file.OpenStreamForWriteAsync())
                using (var recordFileStream = new StreamWriter(wStream, Encoding.UTF8))
                {
                    await recordFileStream.WriteLineAsync(setting.ToString());
                }
            }
            catch
            {
                //Do not save directory
            }
        }

        public async Task LoadSettingFile(StorageFolder folder, StorageFolder secondFolder)
        {
            try
            {
                // Both folders are handed to OpenSettingFile. When it returns no file, the current
                // list is kept unchanged.
                var (file, _) = await Utility.OpenSettingFile("GUISettingDigital.ini", folder, secondFolder);
                if (file != null)
                {
                    LoadSettingFile(file);
                }
            }
            catch (Exception)
            {
                // Any failure while reading resets to the default slot layout and discards items
                // already added. This includes a Type name that Enum.Parse rejects.
                SetDefaultViewItem();
            }
        }

        private void LoadSettingFile(Profile file)
        {
            ClearViewItem();
            // The list is cleared first. A missing Count key gives 9 items, and missing item keys
            // give Blank, slot 0 and channel 0.
            var newNum = file.GetProfileIntValue("ViewSetting", "Count", 9);
            for (var count = 0; count < newNum; count++)
            {
                var info = new ViewItemInfo();
                info.Type = (ItemType)Enum.Parse(typeof(ItemType), file.GetProfileStringValue("ViewItem" + count, "Type", ItemType.Blank.ToString()));
                info.SlotNo = file.GetProfileIntValue("ViewItem" + count, "SlotNo", 0);
                info.ChNo = file.GetProfileIntValue("ViewItem" + count, "ChNo", 0);
                ViewItems.Add(info);
            }
        }

        #endregion
        #region Method - Private

        private void ClearViewItem()
        {
            ViewItems.Clear();
        }

        private void SetDefaultViewItem()
        {
            // Rebuilds the same per-slot layout as the constructor.
            ClearViewItem();
            for (var count = 0; count < Constant.SlotNum; count++)
            {
                var info = new ViewItemInfo();
                info.Type = ItemType.Slot;
                info.SlotNo = count;
                info.ChNo = 0;
                ViewItems.Add(info);
            }
        }

        #endregion
    }
}
