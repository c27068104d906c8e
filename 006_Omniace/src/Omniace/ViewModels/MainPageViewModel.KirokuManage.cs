namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        /// <summary>
        /// 記録データ管理画面のビューモデル。画面が一覧を表示している間だけ入り、
        /// 作り直した記録データ一覧はここへ渡す。
        /// </summary>
        public UctlSettingKirokuManageViewModel kirokuManageViewModel;
    }
}
