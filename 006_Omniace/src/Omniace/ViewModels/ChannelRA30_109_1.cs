/*
 * Holds the editable settings of one channel row and keeps them in step with a Channel model and
 * with the device. A user edit reaches a property setter, which calls a matching private handler.
 * Each handler sends an M09 command through MainControl.ComRACentral with the slot and channel
 * numbers first, calls UpdateView on a NAK reply, and passes the value to BatchChenge when the row
 * is marked for batch change. Model changes come in through Channel_PropertyChanged and are
 * wrapped in Suspended so they are not sent back as commands. The sensitivity is stored twice, as
 * an integer count and as a scaled display value, linked by a ratio that depends on the sensor and
 * the charge converter gain.
 */
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.Models;
using Omniace.Modules;
using Omniace.UserControls;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public class ChannelRA30_109_1 : BindableBase
    {
        /*-------------------------
        delegate
        -------------------------*/
        public delegate void UpdateViewDelegate();
        public delegate void BatchChengeDelegate(UctlSettingChListRA30_109_1ViewModel.ColIndex tartget, object value);

        /// <summary>
        /// Invoked, when set, after the device answers NAK to a command sent from this row.
        /// </summary>
        public UpdateViewDelegate UpdateView;
        /// <summary>
        /// Called with a column and a value after each command sent while IsBatchChange is true. It
        /// is called without a null check, so it must be assigned for any row that can be
        /// batch-marked.
        /// </summary>
        public BatchChengeDelegate BatchChenge;

        /// <summary>
        /// Detaches the model event handler so the model stops calling into this row; the Channel
        /// reference itself is kept.
        /// </summary>
        public void Dispose()
        {
            if (Channel != null)
            {
                Channel.PropertyChanged -= Channel_PropertyChanged;
            }
        }

        /// <summary>
        /// Used by Channel_PropertyChanged to apply model updates on the UI thread. It must be set
        /// before the model raises Sensor, ChargeConverterGain, SensorSensitivity, InputRange or
        /// InputMode changes.
        /// </summary>
        public CoreDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Supplies ComRACentral, which sends every command, so it must be set before any
        /// unsuspended change.
        /// </summary>
        public MainControl MainControl { get; set; }

        private Channel _Channel;
        public Channel Channel
        {
            get { return _Channel; }
            // Moves the PropertyChanged subscription from the old model to the new one, so at most
            // one model feeds this row. Replacing the model raises no notification and copies no
            // values in.
            set
            {
                if (_Channel != null)
                {
                    Channel.PropertyChanged -= Channel_PropertyChanged;
                }
                _Channel = value;
                if (_Channel != null)
                {
                    Channel.PropertyChanged += Channel_PropertyChanged;
                }
            }
        }

        public int SlotIndex { get; set; }
        public int ChIndex { get; set; }


        //表示用
        public string SlotNoForView { get; set; }
        /// <summary>
        /// SlotNoForView and this value are written as the first two comma-separated fields of
        /// every M09 command.
        /// </summary>
        public string ChNoForView { get; set; }
        public string ChNumberText { get; set; }

        private bool _IsBacthChange;
        /// <summary>
        /// 一括変更にチェックされているかどうか
        /// </summary>
        public bool IsBatchChange
        {
            get { return _IsBacthChange; }
            set
            {
                SetProperty(ref _IsBacthChange, value);
                IsBatchChangeChanged();
            }
        }

        private int _Group;
        /// <summary>
        /// チャンネルグループ
        /// </summary>
        public int Group
        {
            get { return _Group; }
            set
            {
                SetProperty(ref _Group, value);
                // Writes the group straight to the model unless suspended. There is no null check
                // here, so Channel must be set before Group is assigned.
                GroupChanged();
            }
        }

        private ModuleRA30_109Channel.InputModeEnum _InputMode;
        public ModuleRA30_109Channel.InputModeEnum InputMode
        {
            get { return _InputMode; }
            set
            {
                SetProperty(ref _InputMode, value);
                InputModeChanged();
            }
        }

        private ModuleRA30_109Channel.SensorEnum _Sensor;
        /// <summary>
        /// プリアンプかチャージコンバータか
        /// </summary>
        public ModuleRA30_109Channel.SensorEnum Sensor
        {
            get { return _Sensor; }
            set
            {
                SetProperty(ref _Sensor, value);
                // The display value and limits are recomputed before SensorChanged. This keeps the
                // view on the new scale even when the change came from the model and no command is
                // sent.
                UpdateSensorSensitivityForView();
                UpdateSensorSensitivityRange();
                // Every sensor other than Preamp gets the pC unit.
                SensorSensitivityUnit = Sensor == ModuleRA30_109Channel.SensorEnum.Preamp ? "mV/(m/s²)" : "pC/(m/s²)";

                SensorChanged();
            }
        }

        private ModuleRA30_109Channel.ChargeConverterGainEnum _ChargeConverterGain;
        /// <summary>
        /// チャージコンバータのゲイン
        /// </summary>
        public ModuleRA30_109Channel.ChargeConverterGainEnum ChargeConverterGain
        {
            get { return _ChargeConverterGain; }
            set
            {
                SetProperty(ref _ChargeConverterGain, value);
                // A gain change rescales the same integer count: a count of 1000 shows as 10 at
                // G0_1mVpC (ratio 100) and as 0.1 at G10mVpC (ratio 10000).
                UpdateSensorSensitivityForView();
                UpdateSensorSensitivityRange();

                ChargeConverterGainChanged();
            }
        }

        /// <summary>
        /// Integer sensitivity count. The display value is count / ratio, so the default 100 shows
        /// as 0.1 under the Preamp ratio of 1000.
        /// </summary>
        private int _SensorSensitivity = 100;
        public int SensorSensitivity
        {
            get { return _SensorSensitivity; }
            set
            {
                // This check keeps an unchanged count from sending a command. That matters because
                // UpdateSensorSensitivity reassigns the count on every display edit.
                if (_SensorSensitivity != value)
                {
                    SetProperty(ref _SensorSensitivity, value);
                    SensorSensitivityChanged();

                    // Refreshing the display after the send snaps it to what the count can hold.
                    // For example, 0.1234 at ratio 1000 becomes count 123 and display 0.123.
                    UpdateSensorSensitivityForView();
                }
            }
        }

        private double _SensorSensitivityForView = 0.1;
        public double SensorSensitivityForView
        {
            get { return _SensorSensitivityForView; }
            set
            {
                SetProperty(ref _SensorSensitivityForView, value);
                SensorSensitivityForViewChanged();
            }
        }

        private double _SensorSensitivityMax = 99.999;      //val = 99.999 => Sensitvity = 99.999
        public double SensorSensitivityMax
        {
            get { return _SensorSensitivityMax; }
            set
            {
                SetProperty(ref _SensorSensitivityMax, value);
            }
        }

        private double _SensorSensitivityMin = 0.1;         //val = 0.1 => Sensitivity = 0.1
        public double SensorSensitivityMin
        {
            get { return _SensorSensitivityMin; }
            set
            {
                SetProperty(ref _SensorSensitivityMin, value);
            }
        }

        private string _SensorSensitivityUnit = "mV/(m/s²)";
        public string SensorSensitivityUnit
        {
            get { return _SensorSensitivityUnit; }
            set
            {
                SetProperty(ref _SensorSensitivityUnit, value);
            }
        }

        /// <summary>
        /// CoarseAdjust, FineAdjust and DecimalPlace are overwritten by
        /// UpdateSensorSensitivityRange whenever Sensor or ChargeConverterGain changes.
        /// </summary>
        private double _CoarseAdjust = 0.1;
        public double CoarseAdjust
        {
            get { return _CoarseAdjust; }
            set
            {
                SetProperty(ref _CoarseAdjust, value);
            }
        }

        private double _FineAdjust = 0.1;
        public double FineAdjust
        {
            get { return _FineAdjust; }
            set
            {
                SetProperty(ref _FineAdjust, value);
            }
        }

        private int _DecimalPlace;
        public int DecimalPlace
        {
            get { return _DecimalPlace; }
            set
            {
                SetProperty(ref _DecimalPlace, value);
            }
        }

        private ModuleRA30_109Channel.InputRangeEnum _InputRange;
        public ModuleRA30_109Channel.InputRangeEnum InputRange
        {
            get { return _InputRange; }
            set
            {
                SetProperty(ref _InputRange, value);
                InputRangeChanged();
            }
        }

        /// <summary>
        /// Holds the choices behind the input range combo box, and InputRangeSelectedIndex indexes
        /// into it. When the list is empty, neither direction of the index/range mapping does
        /// anything.
        /// </summary>
        public List<InputRangeRA30_109> InputRangeItems = new List<InputRangeRA30_109>();

        private int _InputRangeSelectedIndex;
        public int InputRangeSelectedIndex
        {
            get { return _InputRangeSelectedIndex; }
            set
            {
                SetProperty(ref _InputRangeSelectedIndex, value);
                InputRangeSelectedIndexChanged();
            }
        }

        /// <summary>
        /// Acts as a nesting counter. Each internal assignment adds one entry before and removes
        /// one after, and every change handler returns early while any entry exists. This stops
        /// values copied from the model, or derived from other properties, from being sent back to
        /// the device.
        /// </summary>
        public List<bool> Suspended { get; set; } = new List<bool>();



        /// <summary>
        /// Applies a value typed into the input panel only when the result is Enter. Assigning the
        /// display value then drives UpdateSensorSensitivity and the command send.
        /// </summary>
        public void SensorSensitivity_InputValuePanelAfterProc(UctlInputValuePanel.Result r, UctlInputValueBox box)
        {
            if (r.ResultType == UctlInputValuePanel.Result.ResultTypeEnum.Enter)
            {
                // The input is truncated toward zero to a multiple of one hundredth of the
                // channel's minimum. With a minimum of 0.1 the step is 0.001, so 1.23456 becomes
                // 1.234. Dividing in decimal keeps the quotient from landing just below a whole
                // step.
                double roundVal = ((ModuleRA30_109Channel)Channel).SensorSensitivityMin / 100;
                SensorSensitivityForView = (int)((decimal)(double)r.InputValue / (decimal)roundVal) * roundVal;
            }
        }


        /// <summary>
        /// Copies one model property into the matching view-model property, chosen by the name the
        /// model reports. The casts to ModuleRA30_109Channel require Channel to be of that type.
        /// </summary>
        private async void Channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Sensor":
                    // Runs the assignment on the UI dispatcher, since the setter raises binding
                    // notifications and may rescale other properties.
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        // Suspension keeps the copied value from being sent to the device again.
                        // The setter's local recalculations, such as the display value and limits,
                        // still run.
                        Suspended.Add(true);
                        Sensor = ((ModuleRA30_109Channel)Channel).Sensor;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "ChargeConverterGain":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        ChargeConverterGain = ((ModuleRA30_109Channel)Channel).ChargeConverterGain;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "SensorSensitivity":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        SensorSensitivity = ((ModuleRA30_109Channel)Channel).SensorSensitivity;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "InputRange":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        InputRange = ((ModuleRA30_109Channel)Channel).InputRange;
                        Suspended.RemoveAt(0);
                    });
                    break;
                case "IsBatchChange":
                    // IsBatchChange is copied synchronously on the caller's thread, without the
                    // dispatcher.
                    Suspended.Add(true);
                    IsBatchChange = Channel.IsBatchChange;
                    Suspended.RemoveAt(0);
                    break;
                case "InputMode":
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended.Add(true);
                        InputMode = ((ModuleRA30_109Channel)Channel).InputMode;
                        Suspended.RemoveAt(0);
                    });
                    break;
                // Every other property name is ignored, including Group, so the row's Group is not
                // refreshed from the model here.
                default:
                    break;
            }
        }

        public void UpdateInputRangeSelectedIndex(ModuleRA30_109Channel.InputRangeEnum inputRange)
        {
            // Moves the combo selection to the item with the matching range. A range missing from
            // the list selects the first item. The assignment is suspended so it does not write a
            // range back through UpdateInputRange.
            if (InputRangeItems == null || InputRangeItems.Count == 0) { return; }
            int index = InputRangeItems.FindIndex(n => n.InputRange == inputRange);
            Suspended.Add(true);
            InputRangeSelectedIndex = index < 0 ? 0 : index;
            Suspended.RemoveAt(0);
        }

        private void IsBatchChangeChanged()
        {
            // Only the model flag is updated; no command is sent for batch marking.
            if (Suspended.Count > 0) { return; }

            if (Channel == null) { return; }

            Channel.IsBatchChange = IsBatchChange;
        }

        private void GroupChanged()
        {
            if (Suspended.Count > 0) { return; }

            Channel.Group = Group;
        }

        private async void InputModeChanged()
        {
            // Suspension is checked before the first await, so it sees the state present when the
            // setter called this method.
            if (Suspended.Count > 0) { return; }

            //コマンド送信
            Omniace.Models.ComRACentral.CmdResult res = await MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M09,
                $"{SlotNoForView},{ChNoForView},,,{(int)InputMode},,,,,,");

            // A NAK leaves this row holding a value the device rejected, and UpdateView tells the
            // owner to refresh. The batch step below runs whatever the reply was.
            if (res.Ret == Omniace.Models.ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge((UctlSettingChListRA30_109_1ViewModel.ColIndex.InputMode), InputMode);
            }

            return;
        }

        private async void SensorChanged()
        {
            if (Suspended.Count > 0) { return; }

            // The tenth field carries this value computed from the current sensor, gain and count,
            // together with the sensor code in the eighth field and the range in the fourth.
            double val = ModuleRA30_109Channel.GetSensorSensitivityForView(Sensor, ChargeConverterGain, SensorSensitivity);

            //コマンド送信
            Omniace.Models.ComRACentral.CmdResult res = await MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M09,
                $"{SlotNoForView},{ChNoForView},,{(int)InputRange},,,,{(int)Sensor},,{val.ToString(System.Globalization.CultureInfo.InvariantCulture)},");

            if (res.Ret == Omniace.Models.ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge((UctlSettingChListRA30_109_1ViewModel.ColIndex.Sensor), Sensor);
            }

            return;
        }

        private async void ChargeConverterGainChanged()
        {
            if (Suspended.Count > 0) { return; }

            // As in SensorChanged, except that the gain code goes in the ninth field and no sensor
            // code is sent.
            double val = ModuleRA30_109Channel.GetSensorSensitivityForView(Sensor, ChargeConverterGain, SensorSensitivity);

            //コマンド送信
            Omniace.Models.ComRACentral.CmdResult res = await MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M09,
                $"{SlotNoForView},{ChNoForView},,{(int)InputRange},,,,,{(int)ChargeConverterGain},{val.ToString(System.Globalization.CultureInfo.InvariantCulture)},");

            if (res.Ret == Omniace.Models.ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge((UctlSettingChListRA30_109_1ViewModel.ColIndex.ChargeConverterGain), ChargeConverterGain);
            }

            return;
        }

        private void SensorSensitivityChanged()
        {
            // Returns while suspended. Otherwise the send is passed to Utility.ThinOut as a
            // callback, and the callback reads the count when it runs, not when it was queued.
            if (Suspended.Count > 0) { return; }

            //回り込み防止用
            Omniace.Models.Utility.ThinOut(async () =>
            {
                //入力レンジ自動設定
                ModuleRA30_109Channel.InputRangeEnum range = ((ModuleRA30_109Channel)this.Channel).GetInputRangeWith(this.SensorSensitivity);
                // The input range comes from the count through GetInputRangeWith and is sent in
                // the fourth field, without updating the local InputRange. The value sent is count
                // / 100 × the channel minimum, so a count of 123 with a minimum of 0.1 gives
                // 0.123.
                double val = this.SensorSensitivity / 100d * ((ModuleRA30_109Channel)this.Channel).SensorSensitivityMin;

                //コマンド送信
                Omniace.Models.ComRACentral.CmdResult res = await MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M09,
                    $"{SlotNoForView},{ChNoForView},,{(int)range},,,,,,{val.ToString(System.Globalization.CultureInfo.InvariantCulture)},");

                if (res.Ret == Omniace.Models.ComRACentral.CmdResult.Result.NAK)
                {
                    UpdateView?.Invoke();
                }

                if (IsBatchChange)
                {
                    BatchChenge((UctlSettingChListRA30_109_1ViewModel.ColIndex.SensorSensitivity), SensorSensitivity);
                }
            });
        }

        private void SensorSensitivityForViewChanged()
        {
            // Converts an edited display value back into the count; the SensorSensitivity setter
            // then decides whether anything is sent.
            if (Suspended.Count > 0) { return; }

            UpdateSensorSensitivity();
        }

        private async void InputRangeChanged()
        {
            // The selection is synced before the suspension check, so range changes copied from
            // the model still move the combo box.
            UpdateInputRangeSelectedIndex(this.InputRange);
            if (Suspended.Count > 0) { return; }

            //コマンド送信
            Omniace.Models.ComRACentral.CmdResult res = await MainControl.ComRACentral.SendCmdRet(Omniace.Models.ComRACentral.CommandCode.M09,
                $"{SlotNoForView},{ChNoForView},,{(int)InputRange},,,,,,,");

            if (res.Ret == Omniace.Models.ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }

            if (IsBatchChange)
            {
                BatchChenge((UctlSettingChListRA30_109_1ViewModel.ColIndex.InputRange), InputRange);
            }
        }

        private void InputRangeSelectedIndexChanged()
        {
            // Applies the user's combo selection by assigning InputRange, whose handler sends the
            // command.
            if (Suspended.Count > 0) { return; }

            //コンボボックスの選択位置に従い，入力レンジをセット
            UpdateInputRange();
        }

        private void UpdateSensorSensitivityForView()
        {
            // The ratio stays 1 for any sensor or gain not listed below.
            double ratio = 1;
            switch (Sensor)
            {
                case ModuleRA30_109Channel.SensorEnum.Preamp:
                    ratio = 1000;
                    break;
                case ModuleRA30_109Channel.SensorEnum.ChargeConverter:
                    switch (ChargeConverterGain)
                    {
                        case ModuleRA30_109Channel.ChargeConverterGainEnum.G0_1mVpC:
                            ratio = 100;
                            break;
                        case ModuleRA30_109Channel.ChargeConverterGainEnum.G1mVpC:
                            ratio = 1000;
                            break;
                        case ModuleRA30_109Channel.ChargeConverterGainEnum.G10mVpC:
                            ratio = 10000;
                            break;
                    }
                    break;
            }
            // Suspended so the display handler does not convert back and reassign the count.
            Suspended.Add(true);
            SensorSensitivityForView = SensorSensitivity / ratio;
            Suspended.RemoveAt(0);
        }

        private void UpdateSensorSensitivity()
        {
            double ratio = 1;
            switch (Sensor)
            {
                case ModuleRA30_109Channel.SensorEnum.Preamp:
                    ratio = 1000;
                    break;
                case ModuleRA30_109Channel.SensorEnum.ChargeConverter:
                    switch (ChargeConverterGain)
                    {
                        case ModuleRA30_109Channel.ChargeConverterGainEnum.G0_1mVpC:
                            ratio = 100;
                            break;
                        case ModuleRA30_109Channel.ChargeConverterGainEnum.G1mVpC:
                            ratio = 1000;
                            break;
                        case ModuleRA30_109Channel.ChargeConverterGainEnum.G10mVpC:
                            ratio = 10000;
                            break;
                    }
                    break;
            }
            // Inverse of UpdateSensorSensitivityForView. Converting to decimal before multiplying
            // keeps the product from falling just short of a whole count before the truncation,
            // and 0.1239 at ratio 1000 truncates to 123.
            SensorSensitivity = (int)((decimal)SensorSensitivityForView * (decimal)ratio);
        }

        private void UpdateSensorSensitivityRange()
        {
            // In every listed case, Min × ratio = 100 and Max × ratio = 100000, so the count spans
            // 100 to 100000. FineAdjust is one count and CoarseAdjust is 100 counts. DecimalPlace
            // is the number of zeros in the ratio, for example 3 for ratio 1000.
            switch (Sensor)
            {
                case ModuleRA30_109Channel.SensorEnum.Preamp:
                    SensorSensitivityMax = 100;
                    SensorSensitivityMin = 0.1;
                    CoarseAdjust = 0.1;
                    FineAdjust = 0.001;
                    DecimalPlace = 3;
                    break;

                case ModuleRA30_109Channel.SensorEnum.ChargeConverter:
                    switch (ChargeConverterGain)
                    {
                        case ModuleRA30_109Channel.ChargeConverterGainEnum.G0_1mVpC:
                            SensorSensitivityMax = 1000;
                            SensorSensitivityMin = 1;
                            CoarseAdjust = 1;
                            FineAdjust = 0.01;
                            DecimalPlace = 2;
                            break;
                        case ModuleRA30_109Channel.ChargeConverterGainEnum.G1mVpC:
                            SensorSensitivityMax = 100;
                            SensorSensitivityMin = 0.1;
                            CoarseAdjust = 0.1;
                            FineAdjust = 0.001;
                            DecimalPlace = 3;
                            break;
                        case ModuleRA30_109Channel.ChargeConverterGainEnum.G10mVpC:
                            SensorSensitivityMax = 10;
                            SensorSensitivityMin = 0.01;
                            CoarseAdjust = 0.01;
                            FineAdjust = 0.0001;
                            DecimalPlace = 4;
                            break;
                    }
                    break;
            }
        }

        private void UpdateInputRange()
        {
            // A selection outside the list is ignored and leaves InputRange unchanged.
            if (InputRangeItems == null || InputRangeSelectedIndex < 0 || InputRangeItems.Count <= InputRangeSelectedIndex) { return; }   //コンボボックスの選択位置が不正

            InputRange = InputRangeItems[InputRangeSelectedIndex].InputRange;
        }
    }
}
