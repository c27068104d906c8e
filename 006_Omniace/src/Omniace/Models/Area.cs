/*
 * Models one area of a layout whose height is stored as a whole number of rows, each row 2.5 mm,
 * with change notifications for data binding. Setting RowNumber, directly or through Height or
 * stored bytes, clamps it to the current minimum and maximum. A real change then notifies Height
 * and rebuilds the RowRange label. RowRangeOffset shifts the row numbers shown in that label.
 */
using Prism.Mvvm;
using System;
using static Omniace.UserControls.UctlInputValuePanel;

namespace Omniace.Models
{
    public class Area : BindableBase
    {
        string _Name;
        int _RowNumberMin;
        int _RowNumberMax;
        int _RowNumber;
        int _RowRangeOffset;
        string _RowRange;
        bool _GridView;

        public GraphSetting.AreaType AreaType { get; set; }
        public string Name { get => _Name; set => SetProperty(ref _Name, value); }
        public int RowNumberMin { get => _RowNumberMin; set { SetProperty(ref _RowNumberMin, value); RaisePropertyChanged(nameof(HeightMin)); } }
        public int RowNumberMax { get => _RowNumberMax; set { SetProperty(ref _RowNumberMax, value); RaisePropertyChanged(nameof(HeightMax)); } }
        public int RowNumber
        {
            get => _RowNumber; set
            {
                if (value < RowNumberMin)
                    value = RowNumberMin;
                else if (RowNumberMax < value)
                    value = RowNumberMax;
                // Notifications and the label rebuild run only when the clamped value actually
                // differs from the stored one.
                if (_RowNumber != value)
                {
                    SetProperty(ref _RowNumber, value);
                    RaisePropertyChanged(nameof(Height));
                    UpdateRowRange();
                }
            }
        }
        public float HeightMin => RowNumberMin * 2.5f;
        public float HeightMax => RowNumberMax * 2.5f;
        public string HeightText => (RowNumber * 2.5f).ToString("0.0") + "mm";
        /// <summary>
        /// Heights round up to whole rows: 6.0 gives 6/2.5 = 2.4, ceiling 3 rows, so Height reads
        /// back as 7.5.
        /// </summary>
        public float Height { get => RowNumber * 2.5f; set => RowNumber = (int)Math.Ceiling(value / 2.5f); }
        public int RowRangeOffset { get => _RowRangeOffset; set { SetProperty(ref _RowRangeOffset, value); UpdateRowRange(); } }
        public string RowRange { get => _RowRange; private set { SetProperty(ref _RowRange, value); } }
        public bool GridView { get => _GridView; set => SetProperty(ref _GridView, value); }

        public void Height_InputValuePanelAfterProc(Result r, UserControls.UctlInputValueBox box)
        {
            if (r.ResultType == Result.ResultTypeEnum.Enter)
                box.InputValue = Math.Ceiling((double)((float)r.InputValue / 2.5f)) * 2.5;
        }

        /// <summary>
        /// The new maximum is the current row count plus the extra rows passed in.
        /// </summary>
        public void UpdateRowNumberMax(int bspRowNumber) { RowNumberMax = RowNumber + bspRowNumber; }

        public void LoadAreasContent(int index, byte[] areasContent)
        {
            // Each pair of areas shares three bytes: even indexes read the first byte, odd indexes
            // the second and third, e.g. index 3 reads bytes 4 and 5.
            if (index % 2 == 0)
            {
                RowNumber = areasContent[index / 2 * 3 + 0];
                GridView = false;
            }
            else
            {
                RowNumber = areasContent[index / 2 * 3 + 1];
                GridView = Convert.ToBoolean(areasContent[index / 2 * 3 + 2]);
            }
        }

        private void UpdateRowRange()
        {
            // Rows are labelled from 1: with offset 4 and 3 rows the label is "5 - 7".
            if (RowNumber == 0)
                RowRange = "";
            else if (RowNumber == 1)
                RowRange = (RowRangeOffset + 1).ToString();
            else
                RowRange = (RowRangeOffset + 1).ToString() + " - " + (RowRangeOffset + RowNumber).ToString();
        }
    }
}
