/*
 * Item types that pair each RA30_105 channel enum value with its display text for selection lists,
 * plus an observable collection that carries a Key for grouped display.
 */
using System.Collections.Generic;
using Omniace.Models;
using Omniace.Modules;

namespace Omniace.ViewModels
{
    public class InputModeRA30_105
    {
        public ModuleRA30_105Channel.InputModeEnum InputMode { get; set; }
        public string InputModeText { get; set; }
    }
    public class VolteModeRA30_105
    {
        public ModuleRA30_105Channel.VolteModeEnum VolteMode { get; set; }
        public string VolteModeText { get; set; }
    }
    public class ContactModeRA30_105
    {
        public ModuleRA30_105Channel.ContactModeEnum ContactMode { get; set; }
        public string ContactModeText { get; set; }
    }
    public class SettingUnitRA30_105
    {
        public ModuleRA30_105Channel.SettingUnitEnum SettingUnit { get; set; }
        public string SettingUnitText { get; set; }
    }
    /// <summary>
    /// Key names the group, and GetEnumerator hides the base method, returning the base enumerator
    /// cast to the generic interface.
    /// </summary>
    public class GroupInfoCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
        public string Key { get; set; }

        public new System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            return (System.Collections.Generic.IEnumerator<T>)base.GetEnumerator();
        }
    }
}
