/*
 * Starts a remote RS485 session. It first makes sure a "RA3100.0.AND" subfolder exists under
 * RecordFolder, and it does this before anything else, so the folder is created even when the
 * request is refused. If App.GBMDevice is busy, it returns a FAIL result. Otherwise it marks the
 * view model as connected, points _bakPathSaisei at that folder and raises folderchanged. It then
 * stores the selected record info, clears m_RDataInfo and returns OK.
 */
using Microsoft.Graphics.Canvas;
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.System.Threading;
using static Omniace.Models.Utility;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel
    {
        #region iCentral - Start a RS485 Session
        /// <summary>
        /// 用RS485 - 確認是否有通訊連接(遠端請求)
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private async Task<Models.ComRACentral.CmdResult> _connectRemote(Models.SimpleRecordDataInfoForList info) {
            // The pattern variable is only assigned when an existing folder is found, and
            // CreateFolderAsync's result is discarded.
            if (!(await RecordFolder.TryGetItemAsync("RA3100.0.AND") is StorageFolder folder)) await RecordFolder.CreateFolderAsync("RA3100.0.AND");
            // The folder is fetched again in both cases, so folder holds the subfolder whether it
            // already existed or was just created.
            folder = await RecordFolder.GetFolderAsync("RA3100.0.AND");
            if (App.GBMDevice.Busy) {
                return new Models.ComRACentral.CmdResult(ResultKind.FAIL, "GBM is Busy ! Please try again later !", "");
            } else {
                m_ConntedStatus = true; //確認連線成功，錄製過程修改advance時才會偵測到
                _bakPathSaisei = folder.Path;
                folderchanged = true;
                m_NowSelectedInfo = info;
                m_RDataInfo = null; // 若不更換為新的資料夾就直接幫Re的話，在測定檔紅字內會搞不清現在在記錄檔的路徑
                return new Models.ComRACentral.CmdResult(ResultKind.OK, "Start a Session.( IP : 'SP-0' )", "");
            }
        }
        #endregion
    }
}
