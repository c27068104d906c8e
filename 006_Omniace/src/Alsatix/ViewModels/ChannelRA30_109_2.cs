/*
 * Mirrors one channel's settings for a list view and keeps them in step with a Channel model in
 * both directions. When the model raises PropertyChanged, the matching property here is copied
 * from it with Suspended set, so the change handlers skip their work. When a property is set here
 * while not suspended, its handler either writes back to the model (batch flag, group) or sends an
 * M09 command carrying only that field, calls UpdateView on a NAK reply, and forwards the value
 * through BatchChenge when batch change is on. MainControl and Dispatcher must be set before such
 * changes arrive.
 */
using System;
using Omniace.Modules;
using Omniace.Models;
using Prism.Mvvm;
using Windows.UI.Core;

namespace Omniace.ViewModels
{
    public class ChannelRA30_109_2 : BindableBase
    {
        /// <summary>
        /// Invoked after a NAK reply to a setting command; the call is null-checked, so it may be
        /// left unset.
        /// </summary>
        public delegate void UpdateViewDelegate(); public UpdateViewDelegate UpdateView;
        /// <summary>
        /// Invoked without a null check, so it must be set before any setting changes while
        /// IsBatchChange is true.
        /// </summary>
        public delegate void BatchChengeDelegate(UctlSettingChListRA30_109_2ViewModel.ColIndex tartget, object value); public BatchChengeDelegate BatchChenge;
        /// <summary>
        /// While true, every change handler returns at once, which keeps values copied from the
        /// model from being sent back to the device or model.
        /// </summary>
        public bool Suspended { get; set; }
        public CoreDispatcher Dispatcher { get; set; }
        public MainControl MainControl { get; set; }
        /// <summary>
        /// Moves the PropertyChanged subscription from the old model to the new one, so only the
        /// current model feeds this object; null is accepted and leaves nothing subscribed.
        /// </summary>
        private Channel _Channel; public Channel Channel
        {
            get { return _Channel; }
            set
            {
                if (_Channel != null)
                {
                    _Channel.PropertyChanged -= Channel_PropertyChanged;
                }
                _Channel = value;
                if (_Channel != null)
                {
                    _Channel.PropertyChanged += Channel_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// カード番号
        /// </summary>
        public int SlotIndex { get; set; }

        /// <summary>
        /// チャンネル番号
        /// </summary>
        public int ChIndex { get; set; }

        /// <summary>
        /// カード番号(ビュー表示用)
        /// </summary>
        public string SlotNoForView { get; set; }

        /// <summary>
        /// チャンネル番号(ビュー表示用)
        /// </summary>
        public string ChNoForView { get; set; }

        /// <summary>
        /// チャンネル番号文字列
        /// </summary>
        public string ChNumberText { get; set; }

        /// <summary>
        /// 一括設定
        /// </summary>
        private bool _IsBacthChange; public bool IsBatchChange
        {
            get { return _IsBacthChange; }
            set
            {
                SetProperty(ref _IsBacthChange, value);
                // Runs even when SetProperty saw no change, so assigning the current value again
                // still writes it to the model.
                IsBatchChangeChanged();
            }
        }

        /// <summary>
        /// グループ
        /// </summary>
        private int _Group; public int Group
        {
            get { return _Group; }
            set
            {
                SetProperty(ref _Group, value);
                GroupChanged();
            }
        }

        /// <summary>
        /// 演算モード
        /// </summary>
        private ModuleRA30_109Channel.CalculationModeEnum _CalculationMode; public ModuleRA30_109Channel.CalculationModeEnum CalculationMode
        {
            get { return _CalculationMode; }
            set
            {
                // As with the other settings, the handler runs whether or not the value changed,
                // so re-assigning the same mode sends the command again.
                SetProperty(ref _CalculationMode, value);
                CalculationModeChanged();
            }
        }

        /// <summary>
        /// ローパスフィルタ
        /// </summary>
        private ModuleRA30_109Channel.LowpassFilterEnum _LowpassFilter; public ModuleRA30_109Channel.LowpassFilterEnum LowpassFilter
        {
            get { return _LowpassFilter; }
            set
            {
                SetProperty(ref _LowpassFilter, value);
                LowpassFilterChanged();
            }
        }

        /// <summary>
        /// アンチエイリアシングフィルター
        /// </summary>
        private bool _AntialiasingFilter; public bool AntialiasingFilter
        {
            get { return _AntialiasingFilter; }
            set
            {
                SetProperty(ref _AntialiasingFilter, value);
                AntialiasingFilterChanged();
            }
        }

        /// <summary>
        /// チャンネルのプロパティ変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Channel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Cases match on nameof of this class's properties, so the model's property names must
            // be the same; the first three cases cast Channel to ModuleRA30_109Channel.
            switch (e.PropertyName)
            {
                case nameof(CalculationMode):
                    // The copy is run through Dispatcher.RunAsync so the bound property is set on
                    // the dispatcher's thread, with Suspended wrapping it inside the same
                    // callback.
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        CalculationMode = ((ModuleRA30_109Channel)Channel).CalculationMode;
                        Suspended = false;
                    });
                    break;

                case nameof(LowpassFilter):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        LowpassFilter = ((ModuleRA30_109Channel)Channel).LowpassFilter;
                        Suspended = false;
                    });
                    break;

                case nameof(AntialiasingFilter):
                    await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                    {
                        Suspended = true;
                        AntialiasingFilter = ((ModuleRA30_109Channel)Channel).AntialiasingFilter;
                        Suspended = false;
                    });
                    break;

                case nameof(IsBatchChange):
                    // Unlike the other cases, this copy runs on the raising thread without the
                    // dispatcher and reads the base Channel property.
                    Suspended = true;
                    IsBatchChange = Channel.IsBatchChange;
                    Suspended = false;
                    break;
            }
        }

        /// <summary>
        /// 一括設定変更時
        /// </summary>
        private void IsBatchChangeChanged()
        {
            if (Suspended)
            {
                return;
            }
            if (Channel == null)
            {
                return;
            }
            // The model echoes this back through the IsBatchChange case, which sets the same value
            // under Suspended, so the round trip stops there.
            Channel.IsBatchChange = IsBatchChange;
        }

        /// <summary>
        /// グループ変更時
        /// </summary>
        private void GroupChanged()
        {
            if (Suspended)
            {
                return;
            }
            // Only the model is updated; no device command is sent for the group.
            Channel.Group = Group;
        }

        /// <summary>
        /// 演算モード変更時
        /// </summary>
        private async void CalculationModeChanged()
        {
            if (Suspended)
            {
                return;
            }
            // The mode is the eleventh of eleven comma-separated fields after slot and channel,
            // with the fields in between left empty.
            var result = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M09, $"{SlotNoForView},{ChNoForView},,,,,,,,,{(int)CalculationMode}");
            // On NAK the value here is not reverted; UpdateView is left to refresh the view, and
            // the batch forwarding below still runs.
            if (result.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }
            if (IsBatchChange)
            {
                BatchChenge.Invoke(UctlSettingChListRA30_109_2ViewModel.ColIndex.CalculationMode, CalculationMode);
            }
        }

        /// <summary>
        /// ローパスフィルタ変更時
        /// </summary>
        private async void LowpassFilterChanged()
        {
            if (Suspended)
            {
                return;
            }
            // The lowpass value goes in the sixth field; the other setting fields are empty.
            var result = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M09, $"{SlotNoForView},{ChNoForView},,,,{(int)LowpassFilter},,,,,");
            if (result.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }
            if (IsBatchChange)
            {
                BatchChenge.Invoke(UctlSettingChListRA30_109_2ViewModel.ColIndex.LowpassFilter, LowpassFilter);
            }
        }

        /// <summary>
        /// アンチエイリアシングフィルター変更時
        /// </summary>
        private async void AntialiasingFilterChanged()
        {
            if (Suspended)
            {
                return;
            }
            // Convert.ToInt32 turns the flag into 1 for true and 0 for false, placed in the
            // seventh field.
            var result = await MainControl.ComRACentral.SendCmdRet(ComRACentral.CommandCode.M09, $"{SlotNoForView},{ChNoForView},,,,,{Convert.ToInt32(AntialiasingFilter)},,,,");
            if (result.Ret == ComRACentral.CmdResult.Result.NAK)
            {
                UpdateView?.Invoke();
            }
            if (IsBatchChange)
            {
                // Forwarded with the column index so the list can apply the same value to the
                // other rows.
                BatchChenge.Invoke(UctlSettingChListRA30_109_2ViewModel.ColIndex.AntialiasingFilter, AntialiasingFilter);
            }
        }

        public void Dispose()
        {
            // Only detaches the handler; Channel stays set, so later assignments to this object's
            // properties still reach the model and device.
            if (Channel != null)
            {
                Channel.PropertyChanged -= Channel_PropertyChanged;
            }
        }
    }
}
