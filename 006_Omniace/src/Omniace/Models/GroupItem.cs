using Microsoft.Toolkit.Uwp.UI.Controls;

namespace Omniace.Models
{
    /// <summary>
    /// グループ化されたアイテムを表す
    /// </summary>
    public class GroupItem
    {
        /// <summary>
        /// グループの数値
        /// </summary>
        public int Group { get; set; }

        /// <summary>
        /// グループのテキスト
        /// </summary>
        public string GroupText { get; set; }
    }
}
