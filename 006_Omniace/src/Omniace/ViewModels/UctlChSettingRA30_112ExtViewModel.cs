/*
 * Shows and edits three on/off flags for one extension setting of a slot, then sends them back to
 * the device as a bit pattern. The constructor stores the slot, the extension selector and the
 * starting pattern, then calls Initialize, which builds the title and splits the pattern into the
 * three bound flags. The view changes the flags through the ChangeExtSetting command, whose string
 * argument picks a flag and an on/off value. OKBtnClick packs the flags back into a bit pattern
 * and sends it with SendCmdRet, placing it in the command field that belongs to EXT.1 or EXT.2.
 */
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using Prism.Commands;
using Prism.Windows.Mvvm;
using System;
using Windows.System;
using Windows.UI.Core;

namespace Omniace.ViewModels
{
    public class UctlChSettingRA30_112ExtViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only in OKBtnClick, to reach the command sender through MainControl.ComRACentral.
        /// </summary>
        private MainPageViewModel mainVM;
        private CoreDispatcher Dispatcher;
        /// <summary>
        /// Sets the number shown in Title and which comma-separated field of the command carries
        /// the pattern.
        /// </summary>
        private ExtSelectEnum ExtSelect;
        /// <summary>
        /// Bit pattern read only by Initialize: 0x01 is system error, 0x02 printer error and 0x04
        /// over range; any other bits are ignored.
        /// </summary>
        private int ExtPattern;
        /// <summary>
        /// Zero-based; it is sent as SlotNo + 1 in the first command field.
        /// </summary>
        private int SlotNo;
        /// <summary>
        /// バインド(拡張情報)
        /// </summary>
        private string _Title;
        /// <summary>
        /// バインド(拡張情報)
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { SetProperty(ref _Title, value); }
        }
        /// <summary>
        /// バインド(拡張情報)
        /// </summary>
        private bool _IsSystemError;
        /// <summary>
        /// バインド(拡張情報)
        /// </summary>
        public bool IsSystemError
        {
            get { return _IsSystemError; }
            set { SetProperty(ref _IsSystemError, value); }
        }
        /// <summary>
        /// バインド(拡張情報)
        /// </summary>
        private bool _IsPrinterError;
        /// <summary>
        /// バインド(拡張情報)
        /// </summary>
        public bool IsPrinterError
        {
            get { return _IsPrinterError; }
            set { SetProperty(ref _IsPrinterError, value); }
        }
        /// <summary>
        /// バインド(拡張情報)
        /// </summary>
        private bool _IsOverRange;
        /// <summary>
        /// バインド(拡張情報)
        /// </summary>
        public bool IsOverRange
        {
            get { return _IsOverRange; }
            set { SetProperty(ref _IsOverRange, value); }
        }
        /// <summary>
        /// バインド(チェック状態)
        /// </summary>
        private bool _IsEnable;
        /// <summary>
        /// バインド(チェック状態)
        /// </summary>
        public bool IsEnable
        {
            get { return _IsEnable; }
            set { SetProperty(ref _IsEnable, value); }
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mainVM">MainPageViewModel</param>
        /// <param name="dispatcher">CoreDispatcher</param>
        /// <param name="extSelect">制御対象に応じて拡張設定パターン記憶用</param>
        /// <param name="extPattern">拡張設定パターン(初期値)</param>
        /// <param name="isEnable">チェック状態(初期値)</param>
        /// <param name="slotNo">スロット番号(RA3100Record用)</param>
        public UctlChSettingRA30_112ExtViewModel(MainPageViewModel mainVM, CoreDispatcher dispatcher, ExtSelectEnum extSelect, int extPattern, bool isEnable, int slotNo)
        {
            this.mainVM = mainVM;
            Dispatcher = dispatcher;
            ExtSelect = extSelect;
            ExtPattern = extPattern;
            IsEnable = isEnable;
            SlotNo = slotNo;

            // Must run last, because Initialize reads ExtSelect and ExtPattern, which are assigned
            // above.
            Initialize();
        }
        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {
            // The enum value plus one gives the label, so Ext1 (0) shows "EXT.1" and Ext2 (1)
            // shows "EXT.2".
            Title = "EXT." + ((int)ExtSelect + 1).ToString();
            // Each flag tests one bit; for example, a pattern of 0x05 sets system error and over
            // range and clears printer error.
            if ((ExtPattern & 0x01) != 0) IsSystemError = true;
            else IsSystemError = false;

            if ((ExtPattern & 0x02) != 0) IsPrinterError = true;
            else IsPrinterError = false;

            if ((ExtPattern & 0x04) != 0) IsOverRange = true;
            else IsOverRange = false;
        }
        /// <summary>
        /// OKBtn押下処理
        /// </summary>
        /// <returns></returns>
        public async void OKBtnClick()
        {
            // 拡張設定変更
            // 拡張設定パターン変数クリア
            int changeExtPattern = 0x00;
            // The pattern is rebuilt from zero, so only the three flag bits are sent; system error
            // plus printer error gives 0x03.
            if (IsSystemError) changeExtPattern = changeExtPattern | 0x01;
            if (IsPrinterError) changeExtPattern = changeExtPattern | 0x02;
            if (IsOverRange) changeExtPattern = changeExtPattern | 0x04;
            // EXT.1の場合
            if (ExtSelect == ExtSelectEnum.Ext1)
            {
                // The payload has eight comma-separated fields: the slot number comes first and
                // the pattern fifth, with the others left empty. For example, SlotNo 0 with
                // pattern 3 gives "1,,,,3,,,".
                var result = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M12, $"{SlotNo + 1},,,,{changeExtPattern},,,");
                if (result.Ret == CmdResult.Result.ACK) return;
            }
            // EXT.2の場合
            if (ExtSelect == ExtSelectEnum.Ext2)
            {
                // For EXT.2 the pattern goes in the eighth field instead, so SlotNo 0 with pattern
                // 3 gives "1,,,,,,,3".
                var result = await mainVM.MainControl.ComRACentral.SendCmdRet(CommandCode.M12, $"{SlotNo + 1},,,,,,,{changeExtPattern}" ?? "");
                if (result.Ret == CmdResult.Result.ACK) return;
            }
        }
        /// <summary>
        /// 拡張項目リスト変更コマンド
        /// </summary>
        private DelegateCommand<string> _ChangeExtSetting;
        /// <summary>
        /// 拡張項目リスト変更コマンド
        /// </summary>
        public DelegateCommand<string> ChangeExtSetting =>
            _ChangeExtSetting ?? (_ChangeExtSetting = new DelegateCommand<string>(ExecuteChangeExtSetting));
        /// <summary>
        /// 拡張項目リスト変更処理
        /// </summary>
        /// <param name="SettingType">設定変更対象種別</param>
        void ExecuteChangeExtSetting(string SettingType)
        {
            // Each known string sets or clears one flag, and OKBtnClick later reads those flags.
            // Any other string, including null, falls to default and leaves all flags unchanged.
            switch (SettingType)
            {
                case "SystemErrorON":
                    IsSystemError = true;
                    break;
                case "SystemErrorOFF":
                    IsSystemError = false;
                    break;
                case "PrinterErrorON":
                    IsPrinterError = true;
                    break;
                case "PrinterErrorOFF":
                    IsPrinterError = false;
                    break;
                case "OverRangeON":
                    IsOverRange = true;
                    break;
                case "OverRangeOFF":
                    IsOverRange = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 拡張項目変更レーダーボタン表示種別
        /// </summary>
        public enum ExtSelectEnum
        {
            /// <summary>
            /// These values are added to one to build the "EXT.n" title.
            /// </summary>
            Ext1 = 0,
            Ext2 = 1,
        }
    }
}
