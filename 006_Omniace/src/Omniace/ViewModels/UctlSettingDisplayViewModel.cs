/*
 * Mirrors a set of chart display settings held by a MainPageViewModel as bindable properties: a
 * grid color shown as three check flags where exactly one is true, plus four line visibility
 * flags. Initialize must run first. It stores the main view model, subscribes to its
 * PropertyChanged and copies the current values. After that, changes flow in a loop. The
 * ChangeDisplaySetting command writes only to mainVM. MainVM_PropertyChanged then copies the new
 * value back into the local properties, so the bound view updates only when mainVM raises the
 * matching notification.
 */
using Prism.Commands;
using Prism.Mvvm;
using System.ComponentModel;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Omniace.ViewModels
{
    public class UctlSettingDisplayViewModel : Prism.Windows.Mvvm.ViewModelBase
    {
        #region [ Fields ]
        /// <summary>
        /// Null until Initialize runs. The handler and the command both read or write through it,
        /// so executing the command earlier throws a NullReferenceException.
        /// </summary>
        private MainPageViewModel mainVM;

        // グリッド表示切り替え
        private bool _YtGridLightCheck;
        /// <summary>
        /// Dark starts checked. The Dark option therefore shows as selected before Initialize runs,
        /// and it stays selected if the initial grid index is outside 0–2.
        /// </summary>
        private bool _YtGridDarkCheck = true;
        private bool _YtGridOffCheck;

        // 補助線の表示・非表示
        private bool _YTGridAuxiliaryLineEnable;

        // トリガの表示・非表示
        private bool _YTTriggerLineEnable;

        // マークの表示・非表示
        private bool _YTMarkLineEnable;

        // サーチラインの表示・非表示
        private bool _YTSearchResultLineEnale;

        #endregion [ Fields ]

        #region [ Initializer ]
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="mainPageViewModel"></param>
        public void Initialize(MainPageViewModel mainPageViewModel)
        {
            #region VMクラス
            mainVM = mainPageViewModel;
            // The subscription keeps these properties in step with every later change to mainVM,
            // including changes made by this class's own command.
            mainVM.PropertyChanged += MainVM_PropertyChanged;
            #endregion

            // Maps the grid index to three flags with exactly one true. For example, index 2 gives
            // Light true, Dark false and Off false. Values other than 0, 1 and 2 match no case and
            // leave the flags as they were.
            switch (mainVM.YTGridColorIndex)
            {
                #region 2:Light
                case 2:
                    {
                        YtGridLightCheck = true;
                        YtGridDarkCheck = false;
                        YtGridOffCheck = false;
                    }
                    break;

                #endregion 2:Light
                #region 1:Dark
                case 1:
                    {
                        YtGridLightCheck = false;
                        YtGridDarkCheck = true;
                        YtGridOffCheck = false;
                    }
                    break;

                #endregion 1:Dark
                #region 0:Off
                case 0:
                    {
                        YtGridLightCheck = false;
                        YtGridDarkCheck = false;
                        YtGridOffCheck = true;
                    }
                    break;
                #endregion 0:Off
            }

            // The visibility flags are copied once here. Later changes arrive only through
            // MainVM_PropertyChanged.
            YTGridAuxiliaryLineEnable = mainVM.YTGridAuxiliaryLineEnable;
            YTTriggerLineEnable = mainVM.YTTriggerLineEnable;
            YTMarkLineEnable = mainVM.YTMarkLineEnable;
            YTSearchResultLineEnable = mainVM.YTSearchResultLineEnable;
        }

        #endregion [ Initializer ]

        #region [ Property ]

        /// <summary>
        /// グリッドLightのチェック
        /// </summary>
        public bool YtGridLightCheck
        {
            set
            {
                // Prism's SetProperty stores the value and raises PropertyChanged only when it
                // differs from the stored one. Setting the three grid flags in sequence therefore
                // notifies once for each flag that actually changes.
                SetProperty(ref _YtGridLightCheck, value);
            }

            get
            {
                return _YtGridLightCheck;
            }
        }


        /// <summary>
        /// グリッドDarkのチェック
        /// </summary>
        public bool YtGridDarkCheck
        {
            set
            {
                SetProperty(ref _YtGridDarkCheck, value);
            }

            get
            {
                return _YtGridDarkCheck;
            }
        }


        /// <summary>
        /// グリッドOFFのチェック
        /// </summary>
        public bool YtGridOffCheck
        {
            set
            {
                SetProperty(ref _YtGridOffCheck, value);
            }

            get
            {
                return _YtGridOffCheck;
            }
        }

        /// <summary>
        /// 補助線の表示・非表示
        /// </summary>
        public bool YTGridAuxiliaryLineEnable
        {
            set
            {
                SetProperty(ref _YTGridAuxiliaryLineEnable, value);
            }

            get
            {
                return _YTGridAuxiliaryLineEnable;
            }
        }

        /// <summary>
        /// トリガの表示・非表示
        /// </summary>
        public bool YTTriggerLineEnable
        {
            set
            {
                SetProperty(ref _YTTriggerLineEnable, value);
            }

            get
            {
                return _YTTriggerLineEnable;
            }
        }

        /// <summary>
        /// マークの表示・非表示
        /// </summary>
        public bool YTMarkLineEnable
        {
            set
            {
                SetProperty(ref _YTMarkLineEnable, value);
            }

            get
            {
                return _YTMarkLineEnable;
            }
        }

        /// <summary>
        /// サーチラインの表示・非表示
        /// </summary>
        public bool YTSearchResultLineEnable
        {
            set
            {
                SetProperty(ref _YTSearchResultLineEnale, value);
            }

            get
            {
                return _YTSearchResultLineEnale;
            }
        }

        /// <summary>
        /// mainVMのプロパティの参照
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // プロパティの取得
            switch (e.PropertyName)
            {
                #region YTGridColorIndex                
                // Property names are compared as exact, case-sensitive strings. A notification
                // whose name differs in any way from these literals is ignored.
                case "YTGridColorIndex":
                    {
                        // Uses the same index-to-flags mapping as Initialize. Both switches must
                        // be changed together if a grid color index is added or renumbered.
                        switch (mainVM.YTGridColorIndex)
                        {
                            #region 2:Light
                            case 2:
                                {
                                    YtGridLightCheck = true;
                                    YtGridDarkCheck = false;
                                    YtGridOffCheck = false;
                                }
                                break;

                            #endregion 2:Light
                            #region 1:Dark
                            case 1:
                                {
                                    YtGridLightCheck = false;
                                    YtGridDarkCheck = true;
                                    YtGridOffCheck = false;
                                }
                                break;

                            #endregion 1:Dark
                            #region 0:Off
                            case 0:
                                {
                                    YtGridLightCheck = false;
                                    YtGridDarkCheck = false;
                                    YtGridOffCheck = true;

                                }
                                break;
                                #endregion 0:Off
                        }
                    }
                    break;
                #endregion

                #region YTGridAuxiliaryLineEnable
                // The new value is read back from mainVM because PropertyChangedEventArgs carries
                // only the property name, not the value.
                case "YTGridAuxiliaryLineEnable":
                    {
                        YTGridAuxiliaryLineEnable = mainVM.YTGridAuxiliaryLineEnable;
                    }
                    break;
                #endregion

                #region YTTriggerLineEnable
                case "YTTriggerLineEnable":
                    {
                        YTTriggerLineEnable = mainVM.YTTriggerLineEnable;
                    }
                    break;
                #endregion

                #region YTMarkLineEnable
                case "YTMarkLineEnable":
                    {
                        YTMarkLineEnable = mainVM.YTMarkLineEnable;
                    }
                    break;
                #endregion

                #region YTSearchResultLineEnable
                case "YTSearchResultLineEnable":
                    {
                        YTSearchResultLineEnable = mainVM.YTSearchResultLineEnable;
                    }
                    break;
                    #endregion
            }
        }

        #endregion [ Property ]

        #region [ Command Execute ]
        private DelegateCommand<string> _ChangeDisplaySetting;
        /// <summary>
        /// Created on first read and then cached, so every binding shares one instance. No
        /// can-execute delegate is given, so the command always reports that it can execute.
        /// </summary>
        public DelegateCommand<string> ChangeDisplaySetting => _ChangeDisplaySetting ?? (_ChangeDisplaySetting = new DelegateCommand<string>(ExecuteChangeDisplaySetting));

        private void ExecuteChangeDisplaySetting(string SettingType)
        {
            // The parameter string comes from the view. Any string that matches no case, including
            // null, does nothing. None of the branches touch the local flags directly.
            switch (SettingType)
            {
                #region グリッド色を変更する
                // For example, "YTGridLight" sets the index to 2, and the handler maps that back
                // to Light true and the other two flags false. Note that "YTGridOFF" ends in
                // uppercase OFF, and matching is case-sensitive.
                case "YTGridLight":         // Light
                    {
                        mainVM.YTGridColorIndex = 2;
                    }
                    break;
                case "YTGridDark":          // Dark
                    {
                        mainVM.YTGridColorIndex = 1;
                    }
                    break;
                case "YTGridOFF":           // Off
                    {
                        mainVM.YTGridColorIndex = 0;
                    }
                    break;
                #endregion
                #region 補助線の表示・非表示
                // The ON or OFF suffix selects true or false. The three line kinds below follow
                // the same pattern.
                case "YTGridAuxiliaryLineEnableON":         // ON
                    {
                        mainVM.YTGridAuxiliaryLineEnable = true;
                    }
                    break;
                case "YTGridAuxiliaryLineEnableOFF":        // OFF
                    {
                        mainVM.YTGridAuxiliaryLineEnable = false;
                    }
                    break;
                #endregion
                #region トリガの表示・非表示
                case "YTTriggerLineEnableON":       // ON
                    {
                        mainVM.YTTriggerLineEnable = true;
                    }
                    break;
                case "YTTriggerLineEnableOFF":      // OFF
                    {
                        mainVM.YTTriggerLineEnable = false;
                    }
                    break;
                #endregion
                #region マークの表示・非表示
                case "YTMarkLineEnableON":       // ON
                    {
                        mainVM.YTMarkLineEnable = true;
                    }
                    break;
                case "YTMarkLineEnableOFF":      // OFF
                    {
                        mainVM.YTMarkLineEnable = false;
                    }
                    break;
                #endregion
                #region サーチラインの表示・非表示
                // The local YTSearchResultLineEnable follows this write only through the
                // "YTSearchResultLineEnable" case in MainVM_PropertyChanged.
                case "YTSearchResultLineEnableON":       // ON
                    {
                        mainVM.YTSearchResultLineEnable = true;
                    }
                    break;
                case "YTSearchResultLineEnableOFF":      // OFF
                    {
                        mainVM.YTSearchResultLineEnable = false;
                    }
                    break;
                    #endregion
            }
        }

        #endregion [ Command Execute ]
    }
}
