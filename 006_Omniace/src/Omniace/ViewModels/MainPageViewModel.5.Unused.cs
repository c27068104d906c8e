using static Omniace.Models.ComRACentral;
using Omniace.Models;
using System.Threading.Tasks;

namespace Omniace.ViewModels {
    public partial class MainPageViewModel : Prism.Windows.Mvvm.ViewModelBase {
        /// <summary>
        /// Forwards the update to the monitor recorder and not to the replay recorder.
        /// </summary>
        public async Task<CmdResult> UpdateFile(SimpleRecordDataInfoForList info) {
            return await MainControl.RA3100.UpdateFile(info);
        }
    }
}
