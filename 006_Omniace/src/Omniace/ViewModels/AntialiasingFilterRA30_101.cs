/*
 * Pairs an antialiasing filter on/off flag with the text shown for it.
 */
namespace Omniace.ViewModels
{
    public class AntialiasingFilterRA30_101
    {
        public bool AntialiasingFilter { get; set; }
        public string AntialiasingFilterText { get; set; }
    }
}
