/*
 * Pairs a thumbnail-scale enum value with its Description text, so a list control can show a
 * readable label while binding to the value itself.
 */
using Omniace.Converters;
using Omniace.Models;
using Prism.Commands;
using Prism.Windows.Navigation;
using Prism.Windows.Validation;

namespace Omniace.ViewModels
{
    // ComboBox用のラップクラス
    public class ThumbnailScaleItem
    {
        public MainPageViewModel.ThumbnailScaleEnum ThumbnailScale { get; set; }

        public string DisplayText
        {
            get { return Enum2TextConverter.GetEnumDescription(ThumbnailScale); }
        }
    }
}
