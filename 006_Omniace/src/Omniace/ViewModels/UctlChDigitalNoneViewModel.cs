/*
 * Builds the title for a tile that shows no value, using only the item's type and its zero-based
 * slot and channel numbers. Blank items and unknown types get an empty title.
 */
using static Omniace.Models.DigitalView;
using System;
using Windows.UI.Xaml;

namespace Omniace.ViewModels
{
    public class UctlChDigitalNoneViewModel : UctlChDigitalItemViewModel
    {
        private string _SlotTitle;
        public string SlotTitle { get { return _SlotTitle; } set { SetProperty(ref _SlotTitle, value); } }

        public UctlChDigitalNoneViewModel(ViewItemInfo itemInfo)
        {
            this.ItemInfo = itemInfo;
            switch (itemInfo.Type)
            {
                case ItemType.Blank:
                    SlotTitle = string.Empty;
                    break;
                case ItemType.Slot:
                    // The slot number is shown one-based, so SlotNo 0 gives "S1".
                    SlotTitle = "S" + (itemInfo.SlotNo +1).ToString();
                    break;
                case ItemType.Channel:
                    // Both numbers are shown one-based, so SlotNo 2 with ChNo 1 gives "S3-CH2".
                    SlotTitle = "S" + (itemInfo.SlotNo + 1).ToString() + "-CH" + (itemInfo.ChNo + 1).ToString();
                    break;
                default:
                    SlotTitle = string.Empty;
                    break;
            }
        }

        private Windows.UI.Xaml.Visibility _NoneVisibility;

    }
}
