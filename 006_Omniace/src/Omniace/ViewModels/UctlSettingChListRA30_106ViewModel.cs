/*
 * Backs the channel-list settings grid for one slot holding an RA30-106 module, in either the
 * monitor tab or the replay tab. The constructor copies each of the slot's model channels into a
 * ChannelRA30_106 row. The grid's row-loaded and cell-changed callbacks then show either the TC or
 * the RTD combo boxes in each row and swap the TC range list to match the sensor type. Changes on
 * the main view model refresh the rows from the model and toggle the column read-only flags; these
 * changes are tab and pivot selection and display state. The all-select and all-release events set
 * the batch flag on the model channels. BatchChange, handed to each row as a delegate, sends one
 * M06 command per flagged channel across all slots, retrying on busy replies, between two writes
 * that raise and then clear the record-prohibited parameter.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Windows.Mvvm;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    /// <summary>
    /// One instance serves one slot in one mode, and Dispose must be called to detach the handlers
    /// the constructor attaches. The item lists below are per-instance property initializers, so
    /// the resource strings they read are loaded again each time an instance is constructed.
    /// </summary>
    public class UctlSettingChListRA30_106ViewModel : ViewModelBase
    {
        /// <summary>
        /// Column positions of the grid, used both as indexes into a row's Cells collection and as
        /// the target passed to BatchChange. The numeric value must match the grid's column order:
        /// for example TCRange is 5, so row.Cells[5] must be the TC range cell. Reordering members
        /// moves every lookup.
        /// </summary>
        public enum ColIndex
        {
            /// <summary>
            /// Column 0; the RowIndex of this cell is the value the row handlers use to find the
            /// row's entry in Chs.
            /// </summary>
            BundleCheck,
            Ch,
            TCRTD,
            TCSensorType,
            /// <summary>
            /// RTDSensorType sits between the TC columns here with value 4, so column order is not
            /// the M06 field order used in BatchChange, where the RTD sensor type is the last
            /// field.
            /// </summary>
            RTDSensorType,
            TCRange,
            RTDRange,
            MesRate,
            TCReferenceType,
            TCDisconDict,
        }

        /// <summary>
        /// Passed on to every row built from a model channel; the single row built for the test
        /// module does not receive it.
        /// </summary>
        public CoreDispatcher Dispatcher = null;
        /// <summary>
        /// Supplies display state, pivot indexes, MainControl for communication and the
        /// all-select/all-release events. The constructor subscribes to it, so it must not be null
        /// there.
        /// </summary>
        public MainPageViewModel ViewModel = null;

        /// <summary>
        /// All slots of the unit. Only Slots[SlotNo] feeds the grid, but BatchChange walks the
        /// first Constant.SlotNum entries of the array.
        /// </summary>
        private Slot[] Slots = null;
        /// <summary>
        /// Index into Slots for this grid. A negative value means no slot: only the column headers
        /// are shown and UpdateView returns at once.
        /// </summary>
        private int SlotNo = 0;
        /// <summary>
        /// True for the replay tab instance and false for the monitor tab. It selects which pair of
        /// main view model events is subscribed and which display states this instance reacts to.
        /// </summary>
        private bool IsSaisei = false;

        /// <summary>
        /// Set only by MakeDataGridData when the slot's module type is RA30_106. While false, rows
        /// keep the default values of the per-channel settings instead of copying them from the
        /// model.
        /// </summary>
        private bool Is106 = false;

        #region DataGrid
        /// <summary>
        /// Column headers only when there is no slot, otherwise none; set once in MakeDataGridData.
        /// </summary>
        public DataGridHeadersVisibility HeadersVisibility
        {
            get => _HeaderVisibility;
            set => SetProperty(ref _HeaderVisibility, value);
        }
        private DataGridHeadersVisibility _HeaderVisibility;

        /// <summary>
        /// Fixed at 60 by MakeDataGridData, whatever the slot.
        /// </summary>
        public DataGridLength ChHeaderWidth
        {
            get => _ChHeaderWidth;
            set => SetProperty(ref _ChHeaderWidth, value);
        }
        private DataGridLength _ChHeaderWidth;

        /// <summary>
        /// Formatted as Slot, the one-based slot number and the module name; for SlotNo 2 the title
        /// reads Slot3 followed by the name.
        /// </summary>
        public string TitleText
        {
            get => _TitleText;
            set => SetProperty(ref _TitleText, value);
        }
        string _TitleText;

        /// <summary>
        /// One row per model channel of the slot, in channel order, so a grid row index is also an
        /// index into this list. MakeDataGridData replaces it as a whole once. The row handlers
        /// read it through the BundleCheck cell's RowIndex.
        /// </summary>
        public List<ChannelRA30_106> Chs
        {
            get => _Chs;
            set => SetProperty(ref _Chs, value);
        }
        List<ChannelRA30_106> _Chs;
        /// <summary>
        /// This flag and the seven below start true, so every editable column is locked until
        /// UpdateIsReadOnly runs at the end of the constructor. From then on, all eight always hold
        /// the same value.
        /// </summary>
        public bool MesRateColIsReadOnly
        {
            get => _MesRateColIsReadOnly;
            set => SetProperty(ref _MesRateColIsReadOnly, value);
        }
        private bool _MesRateColIsReadOnly = true;

        public bool TcRtdColIsReadOnly
        {
            get => _TcRtdColIsReadOnly;
            set => SetProperty(ref _TcRtdColIsReadOnly, value);
        }
        private bool _TcRtdColIsReadOnly = true;

        public bool TcRangeColIsReadOnly
        {
            get => _TcRangeColIsReadOnly;
            set => SetProperty(ref _TcRangeColIsReadOnly, value);
        }
        private bool _TcRangeColIsReadOnly = true;

        public bool TcSensorTypeColIsReadOnly
        {
            get => _TcSensorTypeColIsReadOnly;
            set => SetProperty(ref _TcSensorTypeColIsReadOnly, value);
        }
        private bool _TcSensorTypeColIsReadOnly = true;

        public bool TcReferenceTypeColIsReadOnly
        {
            get => _TcReferenceTypeColIsReadOnly;
            set => SetProperty(ref _TcReferenceTypeColIsReadOnly, value);
        }
        private bool _TcReferenceTypeColIsReadOnly = true;

        public bool TcDisconDictColIsReadOnly
        {
            get => _TcDisconDictColIsReadOnly;
            set => SetProperty(ref _TcDisconDictColIsReadOnly, value);
        }
        private bool _TcDisconDictColIsReadOnly = true;

        public bool RtdRangeColIsReadOnly
        {
            get => _RtdRangeColIsReadOnly;
            set => SetProperty(ref _RtdRangeColIsReadOnly, value);
        }
        private bool _RtdRangeColIsReadOnly = true;

        public bool RtdSensorTypeColIsReadOnly
        {
            get => _RtdSensorTypeColIsReadOnly;
            set => SetProperty(ref _RtdSensorTypeColIsReadOnly, value);
        }
        private bool _RtdSensorTypeColIsReadOnly = true;


        /// <summary>
        /// Choices for the measurement-rate column, each pairing an enum value with localized text
        /// from resources. The order here is the drop-down order: 1 s, 100 ms, then 1 ms.
        /// </summary>
        public List<MesRateRA30_106> MesRateItems
        {
            get;
            set;
        } = new List<MesRateRA30_106>
        {
            new MesRateRA30_106
            {
                MesRate = ModuleRA30_106Channel.MesRateEnum.S1s,
                MesRateText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-106MesRate_1s")
            },
            new MesRateRA30_106
            {
                MesRate = ModuleRA30_106Channel.MesRateEnum.S100ms,
                MesRateText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-106MesRate_100ms")
            },
            new MesRateRA30_106
            {
                MesRate = ModuleRA30_106Channel.MesRateEnum.S1ms,
                MesRateText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-106MesRate_1ms")
            }
        };

        /// <summary>
        /// Choices for the TC/RTD column. The selected value drives UpdateCell, which makes either
        /// the TC cells or the RTD cells of the row usable.
        /// </summary>
        public List<TCRTDRA30_106> TCRTDItems
        {
             get;
             set;
        } = new List<TCRTDRA30_106>
        {
            new TCRTDRA30_106
            {
                TCRTD = ModuleRA30_106Channel.TCRTDEnum.TC,
                TCRTDText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-106_TC")
            },
            new TCRTDRA30_106
            {
                TCRTD = ModuleRA30_106Channel.TCRTDEnum.RTD,
                TCRTDText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-106_RTD")
            }
        };

        /// <summary>
        /// Range choices labeled by resolution level rather than by temperature. UpdateTCRangeItem
        /// never assigns this list; it assigns one of the sensor-specific lists below.
        /// </summary>
        public List<TCRangeRA30_106> TCRangeItems
        {
            get;
            set;
        } = new List<TCRangeRA30_106>
        {
            new TCRangeRA30_106
            {
                TCRange = ModuleRA30_106Channel.TCRangeEnum.High,
                TCRangeText = "高分解能"
            },
            new TCRangeRA30_106
            {
                TCRange = ModuleRA30_106Channel.TCRangeEnum.Middle,
                TCRangeText = "中分解能"
            },
            new TCRangeRA30_106
            {
                TCRange = ModuleRA30_106Channel.TCRangeEnum.Low,
                TCRangeText = "低分解能"
            }
        };

        /// <summary>
        /// Range list that UpdateTCRangeItem assigns to the TC range combo box when the sensor type
        /// is K. The same three enum values appear in every sensor list with different temperature
        /// labels, so TCRangeEnum.Middle reads 600 ℃ for K but 400 ℃ for J. Only the label changes;
        /// the stored value does not.
        /// </summary>
        public List<TCRangeRA30_106> TCRangeKItems
        {
            get;
            set;
        } = new List<TCRangeRA30_106>
        {
            new TCRangeRA30_106
            {
                TCRange = ModuleRA30_106Channel.TCRangeEnum.High,
            TCRangeText = "200 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Middle,
                TCRangeText = "600 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Low,
                TCRangeText = "1370 ℃"
            }
        };

        /// <summary>
        /// Assigned for sensor type J; High, Middle and Low read 200, 400 and 1100 ℃.
        /// </summary>
        public List<TCRangeRA30_106> TCRangeJItems
        {
            get;
            set;
        } = new List<TCRangeRA30_106>
        {
            new TCRangeRA30_106
            {
                TCRange = ModuleRA30_106Channel.TCRangeEnum.High,
                TCRangeText = "200 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Middle,
                TCRangeText = "400 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Low,
                TCRangeText = "1100 ℃"
            }
        };

        /// <summary>
        /// Assigned for sensor type E, whose Low entry reads 1000 ℃.
        /// </summary>
        public List<TCRangeRA30_106> TCRangeEItems
        {
            get;
            set;
        } = new List<TCRangeRA30_106>
        {
            new TCRangeRA30_106
            {
                TCRange = ModuleRA30_106Channel.TCRangeEnum.High,
                TCRangeText = "200 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Middle,
                TCRangeText = "600 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Low,
                TCRangeText = "1000 ℃"
            }
        };

        /// <summary>
        /// Assigned for sensor type T, whose labels of 100, 200 and 400 ℃ are the lowest of all the
        /// lists.
        /// </summary>
        public List<TCRangeRA30_106> TCRangeTItems
        {
            get;
            set;
        } = new List<TCRangeRA30_106>
        {
            new TCRangeRA30_106
            {
                TCRange = ModuleRA30_106Channel.TCRangeEnum.High,
                TCRangeText = "100 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Middle,
                TCRangeText = "200 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Low,
                TCRangeText = "400 ℃"
            }
        };

        /// <summary>
        /// Assigned for sensor type N.
        /// </summary>
        public List<TCRangeRA30_106> TCRangeNItems
        {
            get;
            set;
        } = new List<TCRangeRA30_106>
        {
            new TCRangeRA30_106
            {
                TCRange = ModuleRA30_106Channel.TCRangeEnum.High,
                TCRangeText = "200 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Middle,
                TCRangeText = "600 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Low,
                TCRangeText = "1300 ℃"
            }
        };

        /// <summary>
        /// Assigned for sensor type R. It has the same labels as the S list except Low, which reads
        /// 1760 ℃ here against 1700 ℃ for S.
        /// </summary>
        public List<TCRangeRA30_106> TCRangeRItems
        {
            get;
            set;
        } = new List<TCRangeRA30_106>
        {
            new TCRangeRA30_106
            {
                TCRange = ModuleRA30_106Channel.TCRangeEnum.High,
                TCRangeText = "200 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Middle,
                TCRangeText = "1000 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Low,
                TCRangeText = "1760 ℃"
            }
        };

        /// <summary>
        /// Assigned for sensor type S.
        /// </summary>
        public List<TCRangeRA30_106> TCRangeSItems
        {
            get;
            set;
        } = new List<TCRangeRA30_106>
        {
            new TCRangeRA30_106
            {
                TCRange = ModuleRA30_106Channel.TCRangeEnum.High,
                TCRangeText = "200 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Middle,
                TCRangeText = "1000 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Low,
                TCRangeText = "1700 ℃"
            }
        };

        /// <summary>
        /// Assigned for sensor type B. Its High entry starts at 600 ℃, as does the C list.
        /// </summary>
        public List<TCRangeRA30_106> TCRangeBItems
        {
            get;
            set;
        } = new List<TCRangeRA30_106>
        {
            new TCRangeRA30_106
            {
                TCRange = ModuleRA30_106Channel.TCRangeEnum.High,
                TCRangeText = "600 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Middle,
                TCRangeText = "1000 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Low,
                TCRangeText = "1800 ℃"
            }
        };

        /// <summary>
        /// Assigned for sensor type C, whose Low entry of 2300 ℃ is the largest label in any list.
        /// </summary>
        public List<TCRangeRA30_106> TCRangeCItems
        {
            get;
            set;
        } = new List<TCRangeRA30_106>
        {
            new TCRangeRA30_106
            {
                TCRange = ModuleRA30_106Channel.TCRangeEnum.High,
                TCRangeText = "600 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Middle,
                TCRangeText = "1200 ℃"
            },
            new TCRangeRA30_106
            {
                 TCRange = ModuleRA30_106Channel.TCRangeEnum.Low,
                TCRangeText = "2300 ℃"
            }
        };

        /// <summary>
        /// Sensor-type choices for TC rows. Each enum value has a matching case in
        /// UpdateTCRangeItem that picks the range list. A new sensor type therefore needs a new
        /// case there as well, or its range combo box keeps whatever list it had before.
        /// </summary>
        public List<TCSensorTypeRA30_106> TCSensorTypeItems
        {
            get;
            set;
        } = new List<TCSensorTypeRA30_106>
        {
            new TCSensorTypeRA30_106
            {
                TCSensorType = ModuleRA30_106Channel.TCSensorTypeEnum.K,
                TCSensorTypeText = "K"
            },
            new TCSensorTypeRA30_106
            {
                TCSensorType = ModuleRA30_106Channel.TCSensorTypeEnum.J,
                TCSensorTypeText = "J"
            },
            new TCSensorTypeRA30_106
            {
                TCSensorType = ModuleRA30_106Channel.TCSensorTypeEnum.E,
                TCSensorTypeText = "E"
            },
            new TCSensorTypeRA30_106
            {
                TCSensorType = ModuleRA30_106Channel.TCSensorTypeEnum.T,
                TCSensorTypeText = "T"
            },
            new TCSensorTypeRA30_106
            {
                TCSensorType = ModuleRA30_106Channel.TCSensorTypeEnum.N,
                TCSensorTypeText = "N"
            },
            new TCSensorTypeRA30_106
            {
                TCSensorType = ModuleRA30_106Channel.TCSensorTypeEnum.R,
                TCSensorTypeText = "R"
            },
            new TCSensorTypeRA30_106
            {
                TCSensorType = ModuleRA30_106Channel.TCSensorTypeEnum.S,
                TCSensorTypeText = "S"
            },
            new TCSensorTypeRA30_106
            {
                TCSensorType = ModuleRA30_106Channel.TCSensorTypeEnum.B,
                TCSensorTypeText = "B"
            },
            new TCSensorTypeRA30_106
            {
                TCSensorType = ModuleRA30_106Channel.TCSensorTypeEnum.C,
                TCSensorTypeText = "C"
            }
        };


        /// <summary>
        /// Reference-type choices, with text from resources. Only TC rows can edit them, because
        /// UpdateCell disables this column in RTD rows.
        /// </summary>
        public List<TCReferenceTypeRA30_106> TCReferenceTypeItems
        {
            get;
            set;
        } = new List<TCReferenceTypeRA30_106>
        {
            new TCReferenceTypeRA30_106
            {
                TCReferenceType = ModuleRA30_106Channel.TCReferenceTypeEnum.External,
                TCReferenceTypeText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-106TCReferenceTypeEnum_External")
            },
            new TCReferenceTypeRA30_106
            {
                TCReferenceType = ModuleRA30_106Channel.TCReferenceTypeEnum.InternalPT100,
                TCReferenceTypeText = ResourceLoader.GetForViewIndependentUse().GetString("RA30-106TCReferenceTypeEnum_InternalPT100")
            }
        };


        /// <summary>
        /// OFF/ON choices for the TCDisconDict column, with text from resources. The column is
        /// usable only in TC rows.
        /// </summary>
        public List<TCDisconDictRA30_106> TCDisconDictItems
        {
            get;
            set;
        } = new List<TCDisconDictRA30_106> 
        {
            new TCDisconDictRA30_106
            {
                TCDisconDict = ModuleRA30_106Channel.TCDisconDictEnum.OFF,
                TCDisconDictText = ResourceLoader.GetForViewIndependentUse().GetString("OFF_")
            },
            new TCDisconDictRA30_106
            {
                TCDisconDict = ModuleRA30_106Channel.TCDisconDictEnum.ON,
                TCDisconDictText = ResourceLoader.GetForViewIndependentUse().GetString("ON_")
            }
        };

        /// <summary>
        /// RTD range choices. Unlike the TC ranges, this list does not change with the sensor type.
        /// </summary>
        public List<RTDRangeRA30_106> RTDRangeItems
        {
            get;
            set;
        } = new List<RTDRangeRA30_106>
        {
            new RTDRangeRA30_106
            {
                RTDRange = ModuleRA30_106Channel.RTDRangeEnum.High,
                RTDRangeText = "200 ℃"
            },
            new RTDRangeRA30_106
            {
                RTDRange = ModuleRA30_106Channel.RTDRangeEnum.Middle,
                RTDRangeText = "400 ℃"
            },
            new RTDRangeRA30_106
            {
                RTDRange = ModuleRA30_106Channel.RTDRangeEnum.Low,
                RTDRangeText = "850 ℃"
            }
        };

        /// <summary>
        /// RTD sensor-type choices, shown and editable only in rows set to RTD.
        /// </summary>
        public List<RRTDSensorTypeRA30_106> RTDSensorTypItems
        {
            get;
            set;
        } = new List<RRTDSensorTypeRA30_106>
        {
            new RRTDSensorTypeRA30_106
            {
                RTDSensorType = ModuleRA30_106Channel.RTDSensorTypeEnum.Pt100_05mA ,
                RTDSensorTypeText = "Pt100/0.5mA"
            },
            new RRTDSensorTypeRA30_106
            {
                RTDSensorType =ModuleRA30_106Channel.RTDSensorTypeEnum.Pt100_1mA,
                RTDSensorTypeText = "Pt100/1mA"
            },
            new RRTDSensorTypeRA30_106
            {
                RTDSensorType = ModuleRA30_106Channel.RTDSensorTypeEnum.Pt1000_01mA,
                RTDSensorTypeText = "Pt1000/0.1mA"
            }
        };

        #endregion

        #region 初期処理

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UctlSettingChListRA30_106ViewModel(MainPageViewModel viewModel, CoreDispatcher dispatcher, Slot[] slots, int slotNo, bool isSaisei)
        {
            // Fields are stored first because MakeDataGridData and UpdateIsReadOnly below read
            // ViewModel, Dispatcher, Slots and SlotNo.
            ViewModel = viewModel;
            Dispatcher = dispatcher;
            Slots = slots;
            SlotNo = slotNo;
            IsSaisei = isSaisei;

            // Attached for every instance; the handler itself compares IsSaisei with the display
            // state to decide whether to react.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Replay and monitor tabs raise separate all-select/all-release events, so each
            // instance listens only to its own tab's pair. Dispose removes the same pair by
            // checking IsSaisei again.
            if (isSaisei)
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Saisei += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Saisei += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }
            else
            {
                viewModel.SettingChListAllChoiceButtonClickEvent_Monitor += ViewModel_SettingChListAllChoiceButtonClickEvent;
                viewModel.SettingChListAllReleaseButtonClickEvent_Monitor += ViewModel_SettingChListAllReleaceButtonClickEvent;
            }

            // Rows are built only here. Later refreshes copy values into these same row objects
            // through UpdateView.
            MakeDataGridData();

            // Applies the current display state at once, because the property-changed handler
            // recalculates the flags only when the panel, tab or pivot selection changes.
            UpdateIsReadOnly();
        }

        /// <summary>
        /// Detaches the handlers attached in the constructor and disposes each row. IsSaisei must
        /// still hold its construction value. Otherwise the other event pair is targeted and the
        /// real subscriptions remain.
        /// </summary>
        public void Dispose()
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                if (IsSaisei)
                {
                    ViewModel.SettingChListAllChoiceButtonClickEvent_Saisei -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                    ViewModel.SettingChListAllReleaseButtonClickEvent_Saisei -= ViewModel_SettingChListAllReleaceButtonClickEvent;
                }
                else
                {
                    ViewModel.SettingChListAllChoiceButtonClickEvent_Monitor -= ViewModel_SettingChListAllChoiceButtonClickEvent;
                    ViewModel.SettingChListAllReleaseButtonClickEvent_Monitor -= ViewModel_SettingChListAllReleaceButtonClickEvent;
                }
            }

            // A null list and null rows are skipped, so Dispose also completes when no slot was
            // given and Chs was never assigned.
            if (Chs != null)
            {
                for (int i = 0; i < Chs.Count; i++)
                {
                    Chs[i]?.Dispose();
                }
            }
        }

        /// <summary>
        /// プロパティ変更イベント
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // && binds tighter than ||, so this reads as the replay instance in the replay state,
            // or the monitor instance in any non-replay state. An instance ignores changes that
            // belong to the other tab.
            if (IsSaisei && ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay || // 再演タブ
                !IsSaisei && ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Replay)  // 監視タブ
            {
                switch (e.PropertyName)
                {
                    // Fires when the record settings panel is shown or hidden. The rows are
                    // refreshed only when the panel became visible with both the channel-list
                    // pivot and this module type's sub-pivot selected.
                    case nameof(ViewModel.VisibilitySettingKiroku):
                        {
                            // 記録 と チャネル一覧
                            if (ViewModel.VisibilitySettingKiroku == Visibility.Visible &&
                                ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList &&
                                ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_106,
                                ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
                            {
                                // The rows are refreshed from the model first, then the column
                                // locks are re-evaluated for the current display state.
                                UpdateView();
                                UpdateIsReadOnly();
                            }
                        }
                        break;
                    // Switching the record pivot to the channel list refreshes the rows when this
                    // module type's sub-pivot is already selected. Panel visibility is not checked
                    // in this case.
                    case nameof(ViewModel.KirokuPivotSelectedIndex):
                        {
                            // 記録 と チャネル一覧
                            if (ViewModel.KirokuPivotSelectedIndex == Constant.SettingKirokuPivotIndex_ChList &&
                               ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_106, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
                            {
                                UpdateView();
                                UpdateIsReadOnly();
                            }
                        }
                        break;
                    // The sub-pivot index is looked up from the module type and the replay flag,
                    // so this runs when the selected sub-pivot becomes the RA30-106 entry of the
                    // current mode.
                    case nameof(ViewModel.SettingChListPivotSelectedIndex):
                        {
                            // SlotNoと一致しているPivotが変更した場合に画面を更新する
                            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_106, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
                            {
                                UpdateView();
                                UpdateIsReadOnly();
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 一括解除ボタンクリックイベント
        /// </summary>
        private void ViewModel_SettingChListAllReleaceButtonClickEvent(object sender, EventArgs e)
        {
            // SlotNoと一致しているPivotが選択されている場合
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_106, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
            {
                // モジュール確認
                if (SlotNo != -1)
                {
                    // Reached only when this instance's pivot is selected and a slot is assigned.
                    Slot slot = Slots[SlotNo];
                    // Channels of other module types are left alone, even though the pivot
                    // matched.
                    if (slot.Module.Type == (int)Constant.ModuleType.RA30_106)
                    {
                        // Clears the batch flag on the model channels themselves. BatchChange
                        // reads this flag when choosing which channels to send to.
                        foreach (var item in slot.Module.Channels)
                        {
                            item.IsBatchChange = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 一括全選択クリックイベント
        /// </summary>
        private void ViewModel_SettingChListAllChoiceButtonClickEvent(object sender, EventArgs e)
        {
            // SlotNoと一致しているPivotが選択されている場合
            if (ViewModel.SettingChListPivotSelectedIndex == Constant.Get_SettingChListPivotIndex((int)Constant.ModuleType.RA30_106, ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Replay))
            {
                // モジュール確認
                if (SlotNo != -1)
                {
                    // Same pivot and slot checks as the release handler above.
                    Slot slot = Slots[SlotNo];
                    if (slot.Module.Type == (int)Constant.ModuleType.RA30_106)
                    {
                        foreach (var item in slot.Module.Channels)
                        {
                            // Marks every channel of this slot for batch change. BatchChange later
                            // sends to flagged channels of any RA30-106 slot, not only this one.
                            item.IsBatchChange = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called by the grid as each row loads. The row's position, taken from its BundleCheck
        /// cell, selects the matching entry in Chs. That entry's TC/RTD mode sets which cells are
        /// usable, and its sensor type picks the range list. Requires Chs to be populated and in
        /// the same order as the grid rows.
        /// </summary>
        public void DataGrid106_LoadedRow(object sender ,UctlDataGridRowEventArgs e)
        {
            // With rows in Chs order, the row whose BundleCheck cell reports RowIndex 3 reads
            // Chs[3].
            UpdateCell((UctlDataGrid)sender, e.Row, Chs[e.Row.Cells[(int)ColIndex.BundleCheck].RowIndex].TCRTD);
            // Runs after UpdateCell, so the range list is set in RTD rows as well, where the TC
            // range combo box is collapsed.
            UpdateTCRangeItem(e.Row, Chs[e.Row.Cells[(int)ColIndex.BundleCheck].RowIndex].TCSensorType);
        }

        /// <summary>
        /// Reacts to edits of the TC/RTD and sensor-type cells by updating the same row at once,
        /// using the value held in the editing ComboBox.
        /// </summary>
        public void DataGrid106_CellValueChanged(object sender, UctlDataGridCellEventArgs e)
        {
            // Edits are handled only in the settings state, matching UpdateIsReadOnly, which
            // unlocks the columns only in Setting_9.
            if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Setting_9)
            {
                return;
            }
            // Without rows there is nothing to index with the cell's RowIndex.
            if (((UctlDataGrid)sender).Rows == null)
            {
                return;
            }

            // TCRTD列
            if (e.Cell.ColumnIndex == (int)ColIndex.TCRTD)
            {
                // The new value is read from the editor's selected item, which must be a
                // TCRTDRA30_106 from TCRTDItems. For example, choosing RTD collapses the four TC
                // combo boxes and shows the two RTD ones in that row.
                UpdateCell((UctlDataGrid)sender, ((UctlDataGrid)sender).Rows[e.Cell.RowIndex], ((TCRTDRA30_106)((ComboBox)e.EditingElement).SelectedItem).TCRTD);
            }
            // TCSensorType
            else if (e.Cell.ColumnIndex == (int)ColIndex.TCSensorType)
            {
                // The selected item must be a TCSensorTypeRA30_106. For example, choosing J swaps
                // the range list to TCRangeJItems and reloads the range value from the model.
                UpdateTCRangeItem(((UctlDataGrid)sender).Rows[e.Cell.RowIndex], ((TCSensorTypeRA30_106)((ComboBox)e.EditingElement).SelectedItem).TCSensorType);
            }

        }

        /// <summary>
        /// Switches a row between TC and RTD presentation. The active group's cells get a fully
        /// transparent background (ARGB 0,0,0,0), their ComboBoxes shown and input enabled. The
        /// other group's cells get the disabled color, collapsed ComboBoxes and no hit testing.
        /// Columns outside these six are untouched, and any other TCRTD value leaves the row as it
        /// was.
        /// </summary>
        private void UpdateCell(UctlDataGrid dataGrid, UctlDataGridRow row, ModuleRA30_106Channel.TCRTDEnum tcrtd)
        {
            switch (tcrtd)
            {
                case ModuleRA30_106Channel.TCRTDEnum.TC:
                    {
                        row.Cells[(int)ColIndex.TCSensorType].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                        row.Cells[(int)ColIndex.TCRange].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                        row.Cells[(int)ColIndex.TCReferenceType].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                        row.Cells[(int)ColIndex.TCDisconDict].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));


                        // RTD cells look disabled in TC mode. Their values stay in the row but
                        // cannot be edited from it.
                        row.Cells[(int)ColIndex.RTDSensorType].Background = Constant.DataGridDisableCelColor;
                        row.Cells[(int)ColIndex.RTDRange].Background = Constant.DataGridDisableCelColor;

                        
                        // TC
                        foreach (UIElement item in row.Cells[(int)ColIndex.TCSensorType].Children)
                        {
                            // Only ComboBox children are toggled; other children of the cell keep
                            // their visibility.
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).Visibility = Visibility.Visible;
                            }
                        }

                        foreach (UIElement item in row.Cells[(int)ColIndex.TCRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).Visibility = Visibility.Visible;
                            }
                        }

                        foreach (UIElement item in row.Cells[(int)ColIndex.TCReferenceType].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).Visibility = Visibility.Visible;
                            }
                        }

                        foreach (UIElement item in row.Cells[(int)ColIndex.TCDisconDict].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).Visibility = Visibility.Visible;
                            }
                        }


                        // RTD
                        foreach (UIElement item in row.Cells[(int)ColIndex.RTDSensorType].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).Visibility = Visibility.Collapsed;
                            }
                        }

                        foreach (UIElement item in row.Cells[(int)ColIndex.RTDRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).Visibility = Visibility.Collapsed;
                            }
                        }

                        // IstHitTestVisible
                        // TC
                        row.Cells[(int)ColIndex.TCSensorType].IsHitTestVisible = true;
                        row.Cells[(int)ColIndex.TCRange].IsHitTestVisible = true;
                        row.Cells[(int)ColIndex.TCReferenceType].IsHitTestVisible = true;
                        row.Cells[(int)ColIndex.TCDisconDict].IsHitTestVisible = true;

                        // RTD
                        row.Cells[(int)ColIndex.RTDSensorType].IsHitTestVisible = false;
                        // With hit testing off, the RTD cells take no pointer input in TC mode, on
                        // top of having their combo boxes collapsed.
                        row.Cells[(int)ColIndex.RTDRange].IsHitTestVisible = false;
                    }
                    break;
                // Mirror of the TC case with the two groups swapped.
                case ModuleRA30_106Channel.TCRTDEnum.RTD:
                    {
                        // TC
                        row.Cells[(int)ColIndex.TCSensorType].Background = Constant.DataGridDisableCelColor;
                        row.Cells[(int)ColIndex.TCRange].Background = Constant.DataGridDisableCelColor;
                        row.Cells[(int)ColIndex.TCReferenceType].Background = Constant.DataGridDisableCelColor;
                        row.Cells[(int)ColIndex.TCDisconDict].Background = Constant.DataGridDisableCelColor;
                        

                        // RTD
                        row.Cells[(int)ColIndex.RTDSensorType].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                        row.Cells[(int)ColIndex.RTDRange].Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));


                        // TC
                        foreach (UIElement item in row.Cells[(int)ColIndex.TCSensorType].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).Visibility = Visibility.Collapsed;
                            }
                        }

                        foreach (UIElement item in row.Cells[(int)ColIndex.TCRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).Visibility = Visibility.Collapsed;
                            }
                        }

                        foreach (UIElement item in row.Cells[(int)ColIndex.TCReferenceType].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).Visibility = Visibility.Collapsed;
                            }
                        }

                        foreach (UIElement item in row.Cells[(int)ColIndex.TCDisconDict].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).Visibility = Visibility.Collapsed;
                            }
                        }


                        // RTD
                        foreach (UIElement item in row.Cells[(int)ColIndex.RTDSensorType].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).Visibility = Visibility.Visible;
                            }
                        }

                        foreach (UIElement item in row.Cells[(int)ColIndex.RTDRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).Visibility = Visibility.Visible;
                            }
                        }

                        // IstHitTestVisible
                        // TC
                        row.Cells[(int)ColIndex.TCSensorType].IsHitTestVisible = false;
                        row.Cells[(int)ColIndex.TCRange].IsHitTestVisible = false;
                        row.Cells[(int)ColIndex.TCReferenceType].IsHitTestVisible = false;
                        row.Cells[(int)ColIndex.TCDisconDict].IsHitTestVisible = false;

                        // RTD
                        row.Cells[(int)ColIndex.RTDSensorType].IsHitTestVisible = true;
                        row.Cells[(int)ColIndex.RTDRange].IsHitTestVisible = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Points the TC range ComboBox of a row at the list that matches the sensor type, then
        /// reloads the row's TCRange from its model channel. The row's Suspended flag is raised for
        /// the whole switch and lowered at the end. MakeDataGridData and UpdateView use the same
        /// bracket while copying model values into a row.
        /// </summary>
        private void UpdateTCRangeItem(UctlDataGridRow row, ModuleRA30_106Channel.TCSensorTypeEnum tcSensorType)
        {
            Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].Suspended = true;
            // The cases differ only in which list they assign.
            switch (tcSensorType)
            {
                case ModuleRA30_106Channel.TCSensorTypeEnum.K:   // センサー種類でK熱電対
                    {
                        // The value is copied from the model channel, so a TC range chosen in the
                        // row but not yet stored in the model is replaced by the stored one.
                        foreach (var item in row.Cells[(int)ColIndex.TCRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).ItemsSource = TCRangeKItems;
                                // 初期の値をセットしないと値が表示されない
                                Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].TCRange = ((ModuleRA30_106Channel)Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].Channel).TCRange;
                            }
                        }

                    }
                    break;
                case ModuleRA30_106Channel.TCSensorTypeEnum.J:   // センサー種類でJ熱電対
                    {
                        foreach (var item in row.Cells[(int)ColIndex.TCRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).ItemsSource = TCRangeJItems;
                                // 初期の値をセットしないと値が表示されない
                                Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].TCRange = ((ModuleRA30_106Channel)Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].Channel).TCRange;
                            }
                        }

                    }
                    break;
                case ModuleRA30_106Channel.TCSensorTypeEnum.E:   // センサー種類でE熱電対
                    {
                        foreach (var item in row.Cells[(int)ColIndex.TCRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).ItemsSource = TCRangeEItems;
                                // 初期の値をセットしないと値が表示されない
                                Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].TCRange = ((ModuleRA30_106Channel)Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].Channel).TCRange;
                            }
                        }
                    }
                    break;
                case ModuleRA30_106Channel.TCSensorTypeEnum.T:   // センサー種類でT熱電対
                    {
                        foreach (var item in row.Cells[(int)ColIndex.TCRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).ItemsSource = TCRangeTItems;
                                // 初期の値をセットしないと値が表示されない
                                Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].TCRange = ((ModuleRA30_106Channel)Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].Channel).TCRange;
                            }
                        }
                    }
                    break;
                case ModuleRA30_106Channel.TCSensorTypeEnum.N:   // センサー種類でN熱電対
                    {
                        foreach (var item in row.Cells[(int)ColIndex.TCRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).ItemsSource = TCRangeNItems;
                                // 初期の値をセットしないと値が表示されない
                                Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].TCRange = ((ModuleRA30_106Channel)Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].Channel).TCRange;
                            }
                        }
                    }
                    break;
                case ModuleRA30_106Channel.TCSensorTypeEnum.R:    // センサー種類でR熱電対
                    {
                        foreach (var item in row.Cells[(int)ColIndex.TCRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).ItemsSource = TCRangeRItems;
                                // 初期の値をセットしないと値が表示されない
                                Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].TCRange = ((ModuleRA30_106Channel)Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].Channel).TCRange;
                            }
                        }
                    }
                    break;
                case ModuleRA30_106Channel.TCSensorTypeEnum.S:    // センサー種類でS熱電対
                    {
                        foreach (var item in row.Cells[(int)ColIndex.TCRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).ItemsSource = TCRangeSItems;
                                // 初期の値をセットしないと値が表示されない
                                Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].TCRange = ((ModuleRA30_106Channel)Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].Channel).TCRange;
                            }
                        }
                    }
                    break;
                case ModuleRA30_106Channel.TCSensorTypeEnum.B:  // センサー種類でB熱電対
                    {
                        foreach (var item in row.Cells[(int)ColIndex.TCRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).ItemsSource = TCRangeBItems;
                                // 初期の値をセットしないと値が表示されない
                                Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].TCRange = ((ModuleRA30_106Channel)Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].Channel).TCRange;
                            }
                        }
                    }
                    break;
                case ModuleRA30_106Channel.TCSensorTypeEnum.C: // センサー種類でC熱電対
                    {
                        foreach (var item in row.Cells[(int)ColIndex.TCRange].Children)
                        {
                            if (item is ComboBox)
                            {
                                ((ComboBox)item).ItemsSource = TCRangeCItems;
                                // 初期の値をセットしないと値が表示されない
                                Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].TCRange = ((ModuleRA30_106Channel)Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].Channel).TCRange;
                            }
                        }
                    }
                    break;
            }
            // Lowered even when no case matched. An unlisted sensor type leaves the range list
            // unchanged but still ends the suspension.
            Chs[row.Cells[(int)ColIndex.BundleCheck].RowIndex].Suspended = false;
        }

        /// <summary>
        /// 表示更新
        /// </summary>
        private void UpdateView()
        {
            // No slot means no rows to refresh.
            if (SlotNo < 0)
            {
                return;
            }

            // モジュール確認
            Slot slot = Slots[SlotNo];
            // Only RA30-106 slots are refreshed, which also keeps the casts below limited to that
            // channel type.
            if (slot.Module.Type == (int)Constant.ModuleType.RA30_106)
            {
                // 表示を更新する
                for (int i = 0; i < Chs.Count; i++)
                {
                    // Each row is suspended while its nine values are copied from its model
                    // channel, and released afterwards.
                    Chs[i].Suspended = true;

                    // The row keeps a reference to its model channel, so this reads the model's
                    // current values rather than the values captured when the row was built.
                    Chs[i].IsBatchChange = ((ModuleRA30_106Channel)Chs[i].Channel).IsBatchChange;
                    Chs[i].MesRate = ((ModuleRA30_106Channel)Chs[i].Channel).MesRate;
                    Chs[i].TCRTD = ((ModuleRA30_106Channel)Chs[i].Channel).TCRTD;
                    Chs[i].TCRange = ((ModuleRA30_106Channel)Chs[i].Channel).TCRange;
                    Chs[i].TCSensorType = ((ModuleRA30_106Channel)Chs[i].Channel).TCSensorType;
                    Chs[i].TCReferenceType = ((ModuleRA30_106Channel)Chs[i].Channel).TCReferenceType;
                    Chs[i].TCDisconDict = ((ModuleRA30_106Channel)Chs[i].Channel).TCDisconDict;
                    Chs[i].RTDRange = ((ModuleRA30_106Channel)Chs[i].Channel).RTDRange;
                    Chs[i].RTDSensorType = ((ModuleRA30_106Channel)Chs[i].Channel).RTDSensorType;

                    Chs[i].Suspended = false;

                }
            }
        }

        /// <summary>
        /// データグリッドデータ作成
        /// </summary>
        private void MakeDataGridData()
        {
            ChHeaderWidth = new DataGridLength(60);

            // スロット確認
            if (SlotNo < 0)
            {
                // 列ヘッダのみ表示する
                HeadersVisibility = DataGridHeadersVisibility.Column;
            }
            else
            {
                // ヘッダは非表示にする
                HeadersVisibility = DataGridHeadersVisibility.None;

                // モジュールタイプをセットする
                int moduleType = Slots[SlotNo].Module.Type;
                // Is106 becomes true only here. It gates the copy of the RA30-106 specific
                // settings further down.
                if (moduleType == (int)Constant.ModuleType.RA30_106)
                {
                    Is106 = true;
                }

                // タイトル文章にセットする（Slot{0} {1}）
                TitleText = $"Slot{SlotNo + 1} {Slots[SlotNo].Module.Name}";


                // Built in a local list that shadows the Chs property and is assigned once at the
                // end, so the grid gets a single change notification with every row already in
                // place.
                var Chs = new List<ChannelRA30_106>();

                // Ver2.1.1対応 数設累算モジュール対応
                if (Slots[SlotNo].Module.Type == ModuleTestModule.TypeID)
                {
                    // The test module gets a single placeholder row numbered 1, with channel index
                    // 0 and no model channel, dispatcher or batch delegate.
                    ChannelRA30_106 ch = new ChannelRA30_106 {
                        UpdateView = new ChannelRA30_106.UpdateViewDelegate(UpdateView),
                        Suspended = true,
                        MainControl = ViewModel.MainControl,


                        // スロット番号
                        SlotNoForView = (SlotNo + 1).ToString(),
                        SlotIndex = SlotNo,
                        // チャネル番号
                        ChNoForView = 1.ToString(),
                    };
                    // The channel label is composed from the slot and channel texts shown to the
                    // user.
                    ch.ChNumberText = Channel.MakeChNumberText(ch.SlotNoForView, ch.ChNoForView);
                    ch.ChIndex = 0;
                    ch.Suspended = false;
                    Chs.Add(ch);
                }
                else
                {
                    // One row per model channel, in the slot's channel order.
                    for (int i = 0; i < Slots[SlotNo].Module.Channels.Length; i++)
                    {

                        // Each row receives UpdateView and BatchChange as delegates, so a row can
                        // request a full refresh or a batch send of one column's value.
                        ChannelRA30_106 ch = new ChannelRA30_106 {
                            UpdateView = new ChannelRA30_106.UpdateViewDelegate(UpdateView),
                            BatchChenge = new ChannelRA30_106.BatchChengeDelegate(BatchChange),
                            Suspended = true,
                            MainControl = ViewModel.MainControl,
                            Dispatcher = Dispatcher,
                            Channel = Slots[SlotNo].Module.Channels[i],


                            // スロット番号
                            SlotNoForView = (SlotNo + 1).ToString(),
                            SlotIndex = SlotNo,
                            // チャネル番号
                            ChNoForView = Slots[SlotNo].Module.Channels[i].ChNoForView.ToString(),
                        };
                        ch.ChNumberText = Channel.MakeChNumberText(ch.SlotNoForView, ch.ChNoForView);
                        // ChIndex is the model channel's number, not the loop index i.
                        ch.ChIndex = Slots[SlotNo].Module.Channels[i].No;

                        // The batch flag and group are copied for any module type; the RA30-106
                        // settings below are copied only when Is106 is set.
                        ch.IsBatchChange = Slots[SlotNo].Module.Channels[i].IsBatchChange;
                        ch.Group = Slots[SlotNo].Module.Channels[i].Group;

                        if (Is106 == true)
                        {
                            // RA30-106
                            ch.MesRate = ((ModuleRA30_106Channel)Slots[SlotNo].Module.Channels[i]).MesRate;
                            ch.TCRTD = ((ModuleRA30_106Channel)Slots[SlotNo].Module.Channels[i]).TCRTD;
                            ch.TCRange = ((ModuleRA30_106Channel)Slots[SlotNo].Module.Channels[i]).TCRange;
                            ch.TCSensorType = ((ModuleRA30_106Channel)Slots[SlotNo].Module.Channels[i]).TCSensorType;
                            ch.TCReferenceType = ((ModuleRA30_106Channel)Slots[SlotNo].Module.Channels[i]).TCReferenceType;
                            ch.TCDisconDict = ((ModuleRA30_106Channel)Slots[SlotNo].Module.Channels[i]).TCDisconDict;
                            ch.RTDRange = ((ModuleRA30_106Channel)Slots[SlotNo].Module.Channels[i]).RTDRange;
                            ch.RTDSensorType = ((ModuleRA30_106Channel)Slots[SlotNo].Module.Channels[i]).RTDSensorType;
                        }
                        
                        // Suspended was raised in the initializer and is lowered only after all
                        // values are copied.
                        ch.Suspended = false;
                        Chs.Add(ch);
                    }
                }

                this.Chs = Chs;
            }
        }

        /// <summary>
        /// All eight editable columns are unlocked in the Setting_9 state and locked in every other
        /// state, including replay and recording.
        /// </summary>
        private void UpdateIsReadOnly()
        {
            // モード確認
            bool isEnabled = (ViewModel.GUIDisplayState == MainPageViewModel.GUIDisplayStateEnum.Setting_9);

            MesRateColIsReadOnly = !isEnabled;
            TcRtdColIsReadOnly = !isEnabled;
            TcRangeColIsReadOnly = !isEnabled;
            TcSensorTypeColIsReadOnly = !isEnabled;
            TcReferenceTypeColIsReadOnly = !isEnabled;
            TcDisconDictColIsReadOnly = !isEnabled;
            RtdRangeColIsReadOnly = !isEnabled;
            RtdSensorTypeColIsReadOnly = !isEnabled;

        }
        #endregion

        /// <summary>
        /// 一括変更
        /// </summary>
        private async void BatchChange(ColIndex target, object value)
        {
            // ユーザ操作記録が不許可になるようPCから送信する（24h）
            ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.Setting, 1));

            // Record prohibition is requested with value 1 before the dialog opens and released
            // with 0 in finally, so it is cleared however the loop ends. The dialog is declared
            // outside try so that finally can close it; a null dialog is skipped. Any exception
            // ends the whole batch at that point. It is swallowed, and finally still closes the
            // dialog and clears the flag.
            UctlMessageDialogBox dialog = null;
            try
            {
                // メッセージダイアログをオープン
                dialog = new UctlMessageDialogBox();
                dialog.Initialize(this.ViewModel);
                string title = ResourceLoader.GetForViewIndependentUse().GetString("ChannelList"); // チャネル一覧
                string message = ResourceLoader.GetForViewIndependentUse().GetString("BatchProcessing"); // 一括処理中
                // Opens a progress-ring dialog that stays up until finally closes it.
                dialog.OpenDialog(title, message, false, UctlMessageDialogBox.enRMessageDialogMode.ProgressRing);


                // Walks every slot up to Constant.SlotNum, not only this grid's slot, and sends
                // only to channels whose batch flag is set. Slots must hold at least that many
                // entries.
                for (int i = 0; i < Constant.SlotNum; i++)
                {
                    // モジュール確認
                    if (Slots[i].Module.Type == (int)Constant.ModuleType.RA30_106)
                    {
                        // チャネル設定確認
                        for (int j = 0; j < Slots[i].Module.Channels.Length; j++)
                        {
                            // チャネル
                            Channel channel = Slots[i].Module.Channels[j];

                            // 一括処理中
                            if (channel.IsBatchChange)
                            {
                                // Each case below sends one M06 line of 11
                                // comma-separated fields: slot, channel, an empty field, then the
                                // setting in its own position, with all other fields empty. For
                                // example, slot 2, channel 3, MesRate 1 gives "2,3,,1,,,,,,,".
                                bool retry;

                                // RA30-106
                                switch (target)
                                {
                                    // TCRTD goes in the fifth field and is sent whatever the
                                    // channel's current mode. For slot 1, channel 2 and value 1
                                    // the line is 1,2,,,1,,,,,,. The value is unboxed to int, so
                                    // it must be a boxed int or an enum with int as its underlying
                                    // type; anything else throws and ends the batch.
                                    case ColIndex.TCRTD:
                                        {
                                            // Each attempt is skipped while the display is
                                            // recording; retry then stays false and nothing is
                                            // sent. After a send the loop waits 200 ms, and it
                                            // repeats only when the reply is a NAK whose command
                                            // code is BSY. A null reply ends the loop.
                                            do
                                            {
                                                // Reset before each attempt, so a skipped send or a
                                                // reply that is not busy leaves the loop.
                                                retry = false;
                                                // モニタ中でないこと
                                                if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                                {
                                                    // 送信
                                                    CmdResult result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M06, (i + 1) + "," + (j + 1) + ",,," + (int)value + ",,,,,,");

                                                    // 200ms まち
                                                    await Task.Delay(200);

                                                    // ビジーの場合は再送する
                                                    retry = result?.Ret == CmdResult.Result.NAK && result?.CmdCode == CommandCode.BSY;
                                                }
                                            } while (retry);
                                        }
                                        break;

                                    // TC-only settings are sent only to channels whose model mode
                                    // is TC. The sensor type fills the seventh field.
                                    case ColIndex.TCSensorType:
                                        {
                                            // TCの場合のみ
                                            if (((ModuleRA30_106Channel)channel).TCRTD == ModuleRA30_106Channel.TCRTDEnum.TC)
                                            {
                                                do
                                                {
                                                    retry = false;
                                                    // モニタ中でないこと
                                                    if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                                    {
                                                        // 送信
                                                        CmdResult result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M06, (i + 1) + "," + (j + 1) + ",,,,," + (int)value + ",,,,");

                                                        // 200ms まち
                                                        await Task.Delay(200);

                                                        // ビジーの場合は再送する
                                                        retry = result?.Ret == CmdResult.Result.NAK && result?.CmdCode == CommandCode.BSY;
                                                    }
                                                } while (retry);
                                            }
                                        }
                                        break;

                                    // TC range fills the sixth field; for slot 3, channel 1 and
                                    // value 2 the line is 3,1,,,,2,,,,,.
                                    case ColIndex.TCRange:
                                        // TCの場合のみ
                                        {
                                            if (((ModuleRA30_106Channel)channel).TCRTD == ModuleRA30_106Channel.TCRTDEnum.TC)
                                            {
                                                do
                                                {
                                                    retry = false;
                                                    // モニタ中でないこと
                                                    if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                                    {
                                                        // 送信
                                                        CmdResult result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M06, (i + 1) + "," + (j + 1) + ",,,," + (int)value + ",,,,,");

                                                        // 200ms まち
                                                        await Task.Delay(200);

                                                        // ビジーの場合は再送する
                                                        retry = result?.Ret == CmdResult.Result.NAK && result?.CmdCode == CommandCode.BSY;
                                                    }
                                                } while (retry);
                                            }
                                        }
                                        break;

                                    // Reference type fills the eighth field, again only for TC
                                    // channels.
                                    case ColIndex.TCReferenceType:
                                        {
                                            // TCの場合のみ
                                            if (((ModuleRA30_106Channel)channel).TCRTD == ModuleRA30_106Channel.TCRTDEnum.TC)
                                            {
                                                do
                                                {
                                                    retry = false;
                                                    // モニタ中でないこと
                                                    if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                                    {
                                                        // 送信
                                                        CmdResult result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M06, (i + 1) + "," + (j + 1) + ",,,,,," + (int)value + ",,,");

                                                        // 200ms まち
                                                        await Task.Delay(200);

                                                        // ビジーの場合は再送する
                                                        retry = result?.Ret == CmdResult.Result.NAK && result?.CmdCode == CommandCode.BSY;
                                                    }
                                                } while (retry);
                                            }
                                        }
                                        break;

                                    // TCDisconDict fills the ninth field, only for TC channels.
                                    case ColIndex.TCDisconDict:
                                        {
                                            // TCの場合のみ
                                            if (((ModuleRA30_106Channel)channel).TCRTD == ModuleRA30_106Channel.TCRTDEnum.TC)
                                            {
                                                do
                                                {
                                                    retry = false;
                                                    // モニタ中でないこと
                                                    if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                                    {
                                                        // 送信
                                                        CmdResult result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M06, (i + 1) + "," + (j + 1) + ",,,,,,," + (int)value + ",,");

                                                        // 200ms まち
                                                        await Task.Delay(200);

                                                        // ビジーの場合は再送する
                                                        retry = result?.Ret == CmdResult.Result.NAK && result?.CmdCode == CommandCode.BSY;
                                                    }
                                                } while (retry);
                                            }
                                        }
                                        break;

                                    // RTD-only settings go to channels in RTD mode. The sensor
                                    // type is the eleventh and last field, so nothing follows the
                                    // value.
                                    case ColIndex.RTDSensorType:
                                        {
                                            // RTDの場合のみ
                                            if (((ModuleRA30_106Channel)channel).TCRTD == ModuleRA30_106Channel.TCRTDEnum.RTD)
                                            {
                                                do
                                                {
                                                    retry = false;
                                                    // モニタ中でないこと
                                                    if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                                    {
                                                        // 送信
                                                        CmdResult result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M06, (i + 1) + "," + (j + 1) + ",,,,,,,,," + (int)value);

                                                        // 200ms まち
                                                        await Task.Delay(200);

                                                        // ビジーの場合は再送する
                                                        retry = result?.Ret == CmdResult.Result.NAK && result?.CmdCode == CommandCode.BSY;
                                                    }
                                                } while (retry);
                                            }
                                        }
                                        break;

                                    // RTD range fills the tenth field, followed by one trailing
                                    // comma.
                                    case ColIndex.RTDRange:
                                        {
                                            // RTDの場合のみ
                                            if (((ModuleRA30_106Channel)channel).TCRTD == ModuleRA30_106Channel.TCRTDEnum.RTD)
                                            {
                                                do
                                                {
                                                    retry = false;
                                                    // モニタ中でないこと
                                                    if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                                    {
                                                        // 送信
                                                        CmdResult result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M06, (i + 1) + "," + (j + 1) + ",,,,,,,,"+  (int)value + ",");

                                                        // 200ms まち
                                                        await Task.Delay(200);

                                                        // ビジーの場合は再送する
                                                        retry = result?.Ret == CmdResult.Result.NAK && result?.CmdCode == CommandCode.BSY;
                                                    }
                                                } while (retry);
                                            }
                                        }
                                        break;
                                    // Measurement rate fills the fourth field and, like TCRTD, is
                                    // sent to flagged channels of either mode.
                                    case ColIndex.MesRate:
                                        {
                                            do
                                            {
                                                retry = false;
                                                // モニタ中でないこと
                                                if (ViewModel.GUIDisplayState != MainPageViewModel.GUIDisplayStateEnum.Record)
                                                {
                                                    // 送信
                                                    CmdResult result = await ViewModel.MainControl.ComRACentral.SendCmdRet(CommandCode.M06, (i + 1) + "," + (j + 1) + ",," + (int)value + ",,,,,,,");

                                                    // 200ms まち
                                                    await Task.Delay(200);

                                                    // ビジーの場合は再送する
                                                    retry = result?.Ret == CmdResult.Result.NAK && result?.CmdCode == CommandCode.BSY;
                                                }
                                            } while (retry);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                // メッセージダイアログをクローズ
                dialog?.CloseDialog();

                // ユーザ操作記録が不許可になるようPCから送信する（解除）
                ViewModel.MainControl.ComRACentral.WriteUIFParameter(Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive, ViewModel.MainControl.ComRACentral.UpdateRecordProhibitedActive(RecordProhibitedActiveTarget.Setting, 0));
            }
        }
    }

    /// <summary>
    /// Item type of MesRateItems: the enum value stored in the row and the text shown in the
    /// drop-down.
    /// </summary>
    public class MesRateRA30_106
    {
        public ModuleRA30_106Channel.MesRateEnum MesRate { get; set; }
        public string MesRateText { get; set; } = null;
    }

    /// <summary>
    /// Item type of TCRTDItems. DataGrid106_CellValueChanged casts the editor's selected item to
    /// this type.
    /// </summary>
    public class TCRTDRA30_106
    {
        public ModuleRA30_106Channel.TCRTDEnum TCRTD { get; set; }
        public string TCRTDText { get; set; } = null;
    }

    /// <summary>
    /// Shared item type of all TC range lists, so one range column can display whichever list
    /// UpdateTCRangeItem assigns.
    /// </summary>
    public class TCRangeRA30_106
    {
        public ModuleRA30_106Channel.TCRangeEnum TCRange { get; set; }
        public string TCRangeText { get; set; } = null;
    }

    /// <summary>
    /// Item type of TCSensorTypeItems, also cast from the editor's selected item on a sensor-type
    /// edit.
    /// </summary>
    public class TCSensorTypeRA30_106
    {
        public ModuleRA30_106Channel.TCSensorTypeEnum TCSensorType { get; set; }
        public string TCSensorTypeText { get; set; } = null;
    }

    /// <summary>
    /// Item type of TCReferenceTypeItems.
    /// </summary>
    public class TCReferenceTypeRA30_106
    {
        public ModuleRA30_106Channel.TCReferenceTypeEnum TCReferenceType { get; set; }
        public string TCReferenceTypeText { get; set; } = null;
    }


    /// <summary>
    /// Item type of TCDisconDictItems.
    /// </summary>
    public class TCDisconDictRA30_106
    {
        public ModuleRA30_106Channel.TCDisconDictEnum TCDisconDict { get; set; }
        public string TCDisconDictText { get; set; } = null;
    }


    /// <summary>
    /// Item type of RTDRangeItems.
    /// </summary>
    public class RTDRangeRA30_106
    {
        public ModuleRA30_106Channel.RTDRangeEnum RTDRange { get; set; }
        public string RTDRangeText { get; set; } = null;
    }

    /// <summary>
    /// Item type of RTDSensorTypItems.
    /// </summary>
    public class RRTDSensorTypeRA30_106
    {
        public ModuleRA30_106Channel.RTDSensorTypeEnum RTDSensorType { get; set; }
        public string RTDSensorTypeText { get; set; } = null;
    }
}
