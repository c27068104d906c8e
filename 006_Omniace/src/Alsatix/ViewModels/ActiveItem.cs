/*
 * Holds an integer Active value together with its text, with no logic.
 */
namespace Omniace.ViewModels
{
    public class ActiveItem
    {
        public int Active { get; set; }
        public string ActiveText { get; set; }
    }
}
