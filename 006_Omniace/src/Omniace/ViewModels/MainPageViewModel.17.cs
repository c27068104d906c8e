using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

using Prism.Windows.Mvvm;
using System.Collections.Concurrent;


using MathNet.Numerics.IntegralTransforms;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double.Solvers;
using MathNet.Numerics.Statistics;
using Windows.UI.Text;
using Windows.Networking.Connectivity;
using Windows.Storage;
using Omniace.Models;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using System.Security.Cryptography.X509Certificates;
using Microsoft.VisualBasic;
using System.Net.NetworkInformation;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Printing;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Windows.UI.Popups;
using Windows.Foundation;
using static Microsoft.VisualBasic.FileSystem;
using System.Data.SqlTypes;
using Windows.Storage.Streams;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Windows.UI.Core;
using Windows.UI;
using System.Net.Sockets;
using Windows.Foundation.Diagnostics;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Core;
using Windows.UI.Xaml.Media.Imaging;
using Windows.System.Threading;
using Windows.Devices.Power;
using Windows.Graphics.Display;
using Windows.Devices.Portable;
using System.Threading.Tasks.Dataflow;
using System.IO.Compression;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        public partial class RecDataPointRead
        {
            public enum StatusEnum
            {
                Waitng,
                Start,
                Reading,
                Finished,
                Error,
            } // ここまで

            public enum DataTypeEnum
            {
                Normar,
                PP
            } // ここまで

        }

        /// <summary>
        /// 初期化終了イベント
        /// </summary>
        public class RA3100FinishedInitializationEventArgs : EventArgs
        {
            public RA3100FinishedInitializationEventArgs(RA3100Structure rA3100) { RA3100 = rA3100; }
            public RA3100Structure RA3100 { get; }
        } // ここまで
        /// <summary>
        /// OKCancelボタン
        /// </summary>
        public class DialogBoxOkCancelBtnClickEventArgs : EventArgs
        {
            public OkCancel OKCancel { get; }
            public DialogBoxOkCancelBtnClickEventArgs(OkCancel okCancel) { OKCancel = okCancel; }
        } // ここまで
        /// <summary>
        /// 記録データ更新
        /// </summary>
        public class KirokuDataUpdatedEventArgs : EventArgs
        {
            public bool KirokuEnd { get; }
            public KirokuDataUpdatedEventArgs(bool kirokuEnd) { KirokuEnd = kirokuEnd; }
        } // ここまで
        /// <summary>
        /// 印刷申請
        /// </summary>
        public class RequestPrintAnnotationEventArgs : EventArgs
        {
            public PrintAnotationType Type { get; }
            public RequestPrintAnnotationEventArgs(PrintAnotationType type) { Type = type; }
        } // ここまで
        /// <summary>
        /// YT移動ポイント
        /// </summary>
        public class YTMoveToPointEventArgs : EventArgs
        {
            public long Point { get; }
            /// <summary>
            /// Unlike Point, this flag is settable so a handler or sender can suppress the
            /// thumbnail update after construction.
            /// </summary>
            public bool ThumbnailUpdateDisable { get; set; }
            public YTMoveToPointEventArgs(long point) { Point = point; }
        } // ここまで
        /// <summary>
        /// フッサムネイル移動オーバー
        /// </summary>
        public class FooterThumbnailLimitOverMoveEventArgs : EventArgs
        {
            public long Movement { get; }
            public FooterThumbnailLimitOverMoveEventArgs(long movement) { Movement = movement; }
        } // ここまで
        /// <summary>
        /// MemoryViewのブロックNoが変わったときの処理
        /// </summary>
        public class MemoryViewBlockNoChangedArgs : EventArgs
        {
            /// <summary>
            /// Set once from the constructor argument; it tells handlers whether the block change
            /// happened during replay.
            /// </summary>
            public bool replayView;
            public MemoryViewBlockNoChangedArgs(bool replay)
            {
                this.replayView = replay;
            }
        } // ここまで
    } // クラスここまで
}
