/*
 * Turns a span of recorded waveform samples into a PDF file in two passes. CreatePdfStructure
 * first lays out the pages in memory: an optional header strip, a run of waveform images that each
 * cover a slice of samples, footer annotation strips, and blank filler images up to the page
 * width, each sized both in canvas dots and in millimetres. WritePdfFromPdfStructure then numbers
 * every object and writes the catalog, info, page tree and content streams. It then walks the same
 * layout in order: each image is rendered onto one shared print canvas, its pixels are turned and
 * deflated into an image XObject, and the xref table is finally built from the recorded byte
 * offsets. The canvas, its fill cursor PrintYtXpos and the print lock all belong to the replay
 * cursor manager taken from the view model, so the manager and its canvas must be obtained before
 * either pass runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using Microsoft.Graphics.Canvas;
using Omniace.Modules;
using Omniace.ViewModels;
using Windows.UI;
using Windows.Storage;
using Windows.Storage.Streams;
using Omniace.UserControls;

namespace Omniace.Models
{
    /// <summary>
    /// PDF書込クラス
    /// </summary>
    public class PdfWriter
    {
        /// <summary>
        /// ページ番号の出力設定
        /// </summary>
        public enum PageNoAlignmentEnum
        {
            /// <summary> ページ番号の出力をスキップする場合 </summary>
            OFF = 0,

            /// <summary> 左寄せ </summary>
            Left = 1,

            /// <summary> 中央寄せ </summary>
            Center = 2,

            /// <summary> 右寄せ </summary>
            Right = 3,
        }

        /// <summary> 1番目のSamplePont </summary>
        public long StartSamplePoint { get; set; }

        /// <summary> 最後のSamplePont </summary>
        public long EndSamplePoint { get; set; }

        /// <summary> ページ番号の出力設定 </summary>
        public PageNoAlignmentEnum PageNoAlignment { get; set; }

        /// <summary> 出力する枚数 </summary>
        public int PageCount { get; set; } = 1;

        /// <summary> 出力するページ番号の行位置 </summary>
        public int PageNoRow { get; set; } = 86;

        /// <summary> YTCursorManager参照 </summary>
        private YTCursorManager YTCursorManager { get; set; }

        #region PDF Structure Parameters

        /// <summary> エラー詳細文 </summary>
        public string ErrorText { get; set; }

        private Windows.Storage.Streams.IBuffer buffer = null;

        /// <summary>
        /// Source of the replay cursor manager, the sheet settings, the display rate and the header
        /// and footer annotation settings. It is set once by the constructor and is used without a
        /// null check in every pass.
        /// </summary>
        private Omniace.ViewModels.MainPageViewModel mainViewModel = null;

        /// <summary>
        /// Shared print canvas returned by InitializeForPDF. Every image object is read back from
        /// it, so it is cleared between images. Each image's ImageHeight must fit within the canvas
        /// width, and its ImageWidth within the canvas height.
        /// </summary>
        private CanvasRenderTarget pageImage = null;

        /// <summary>
        /// Staging area for one image's pixels as packed R, G, B bytes, three per pixel. Its size
        /// limits the largest image that can be written, so ImageHeight × ImageWidth must not
        /// exceed PrintYTChartWidth × PrintYTChartHeight.
        /// </summary>
        private byte[] rgbBuffer = new byte[Constant.PrintYTChartWidth * Constant.PrintYTChartHeight * 3];

        /// <summary>
        /// Passed by reference to InitializeForPDF, which may therefore assign it. The drawing code
        /// here locks on YTCursorManager.PrintLock instead.
        /// </summary>
        private object printLock = null;

        /// <summary>
        /// Progress sink supplied to WritePdfAsync. It is null until then, and while it is null
        /// SetProgress reports nothing.
        /// </summary>
        private Progress<double> progress = null;

        /// <summary>
        /// Deflate output buffer. It is created on the first write with rgbBuffer's length as its
        /// starting capacity, then truncated and reused for every image of every later write.
        /// </summary>
        private MemoryStream compressData = null;

        /// <summary>
        /// Last value stored through WriteProgress.
        /// </summary>
        private double _WriteProgress = 0.0;

        /// <summary>
        /// pdfWrite進捗度 
        /// [-]0～1
        /// </summary>
        public double WriteProgress
        {
            get { return _WriteProgress; }
            private set
            {
                // The value goes to the progress sink only when one exists, but it is stored
                // either way.
                if (progress != null)
                {
                    SetProgress(value);
                }
                _WriteProgress = value;
            }
        }
        #endregion

        /// <summary>
        /// 用紙Paperクラスのインスタンスを持つ
        /// </summary>
        public sealed class Paper
        {

            /// <summary>
            /// Paper形式列挙
            /// </summary>
            public enum TypeEnum
            {
                /// <summary>A4用紙</summary>
                A4 = 0,
                /// <summary>A3用紙</summary>
                A3 = 1,
                /// <summary>Letter用紙</summary>
                Letter = 2,
                /// <summary>記録用紙</summary>
                RecordingPaper = 3,
            }

            /// <summary>印刷用紙のサイズ</summary>
            public PageSizeStruct PageSize { get; set; }

            /// <summary>印刷できる用紙の範囲サイズ</summary>
            public DrawableAreaStruct DrawableArea { get; set; }

            /// <summary>印刷用紙の余白</summary>
            public MarginStruct Margin { get; set; }

            /// <summary>印刷用紙のデーターサンプル数</summary>
            public int MaxSampleCount { get; set; }
            /// <summary>
            /// Samples one page may hold at a display rate of 1 to 1. CreatePdfStructure scales it
            /// by den / num, so for the A4 preset at den 2 and num 1 a page holds 3000 × 2 / 1 =
            /// 6000 samples.
            /// </summary>
            public int MaxSampleCountPerPage { get; set; }

            /// <summary>印刷用紙のページ数</summary>
            public int MaxPageCount { get; set; }

            /// <summary> １ページ当たりの印刷イメージ数 </summary>
            public int ImageCountPerPage { get; set; }

            /// <summary>
            /// 印刷用紙のサイズを定義するStruct
            /// </summary>
            public struct PageSizeStruct
            {
                /// <summary>印刷用紙の高さ(mm) </summary>
                public double Height { get; }
                /// <summary>印刷用紙の幅(mm) </summary>
                public double Width { get; }

                /// <summary>PDF用紙の種類 </summary>
                public TypeEnum Type { get; }

                /// <summary>
                /// 印刷用紙のサイズのピース
                /// </summary>
                /// <param name="height">印刷用紙の高さ </param>
                /// <param name="width">印刷用紙の幅 </param>
                /// <param name="type">PDF用紙の種類 </param>
                public PageSizeStruct(double height, double width, TypeEnum type)
                {
                    // The argument order is height, then width. The A4 preset passes 210, 297, so
                    // its page is 297 mm wide and 210 mm high.
                    Height = height;
                    Width = width;
                    Type = type;
                }
            }

            /// <summary>
            /// 印刷用紙の余白を定義するStruct
            /// </summary>
            public struct MarginStruct
            {
                /// <summary>印刷用紙の余白上端（mm）</summary>
                public double Top { get; }
                /// <summary>印刷用紙の余白下端（mm）</summary>
                public double Bottom { get; }
                /// <summary>印刷用紙の余白左端（mm）</summary>
                public double Left { get; }
                /// <summary>印刷用紙の余白右端（mm）</summary>
                public double Right { get; }

                /// <param name="top">印刷用紙の余白上端（mm）</param>
                /// <param name="bottom">印刷用紙の余白下端（mm）</param>
                /// <param name="left">印刷用紙の余白左端（mm）</param>
                /// <param name="right">印刷用紙の余白右端（mm）</param>
                public MarginStruct(double top, double bottom, double left, double right)
                {
                    // Values are stored as given. The Paper constructor passes the top margin for
                    // both Top and Bottom, and derives Right as page width minus left margin minus
                    // drawable width: for A4, 297 − 10 − 277 = 10 mm, and for the recording-paper
                    // preset, 5020 − 10 − 5001 = 9 mm.
                    Top = top;
                    Bottom = bottom;
                    Left = left;
                    Right = right;
                }
            }

            /// <summary>
            /// 印刷できる用紙の範囲のサイズを定義するStruct
            /// </summary>
            public struct DrawableAreaStruct
            {
                /// <summary>印刷できる用紙の範囲の上の端（mm）</summary>
                public double Top { get; }
                /// <summary>印刷できる用紙の範囲の下の端（mm）</summary>
                public double Bottom { get; }
                /// <summary>印刷できる用紙の範囲の左の端（mm）</summary>
                public double Left { get; }
                /// <summary>印刷できる用紙の範囲の右の端（mm）</summary>
                public double Right { get; }
                /// <summary>印刷できる用紙の範囲の高さ（mm）</summary>
                public double Height { get; }
                /// <summary>印刷できる用紙の範囲の幅（mm）</summary>
                public double Width { get; }

                /// <param name="top">印刷できる用紙の範囲の上の端（mm）</param>
                /// <param name="left">印刷できる用紙の範囲の左の端（mm）</param>
                /// <param name="height">印刷できる用紙の範囲の高さ（mm）</param>
                /// <param name="width">印刷できる用紙の範囲の幅（mm）</param>
                public DrawableAreaStruct(double top, double left, double height, double width)
                {
                    // Bottom and Right are derived from the origin plus the size. For the A4
                    // preset (top 10, left 10, height 190, width 277), Bottom is 200 mm and Right
                    // is 287 mm.
                    Top = top;
                    Bottom = top + height;
                    Left = left;
                    Right = left + width;

                    Height = height;
                    Width = width;
                }
            }

            /// <summary>
            /// 印刷イメージのサイズを定義するStruct
            /// </summary>
            public struct DrawableImageSize
            {
                /// <summary>印刷イメージの高さ</summary>
                public int Height;
                /// <summary>
                /// Width in dots. The Paper constructor passes PrintYTChartWidth as the height and
                /// scales the width by the drawable area's aspect ratio, so for A4 it is
                /// floor(PrintYTChartWidth × 277 / 190). A full ImageSize.Width therefore spans the
                /// whole drawable width.
                /// </summary>
                public int Width;

                /// <param name="height">印刷イメージの高さ</param>
                /// <param name="width">印刷イメージの幅</param>
                public DrawableImageSize(int height, int width)
                {
                    Height = height;
                    Width = width;
                }
            }
            //印刷イメージのサイズ
            public DrawableImageSize ImageSize;
            public struct ImageSizePerOneStruct
            {
                /// <summary>印刷イメージの高さ</summary>
                public int Height;
                public int Width;

                /// <param name="height">印刷イメージの高さ</param>   
                /// <param name="width">印刷イメージの幅</param>
                public ImageSizePerOneStruct(int height, int width)
                {
                    Height = height;
                    Width = width;
                }
            }           

            /// <summary>
            /// A4用紙 オプション
            /// </summary>
            public static readonly Paper A4 = new Paper(
                                                        210, 297,
                                                        10, 10,
                                                        190, 277,
                                                        3000,
                                                        1,
                                                        TypeEnum.A4
                                                        );

            /// <summary>
            /// A3用紙 オプション
            /// </summary>
            public static readonly Paper A3 = new Paper(
                                                        297, 420,
                                                        10, 10,
                                                        277, 400,
                                                        3000,
                                                        1,
                                                        TypeEnum.A3
                                                        );

            /// <summary>
            /// Letter用紙 オプション
            /// </summary>
            public static readonly Paper Letter = new Paper(
                                                            216, 279,
                                                            15.3, 10,
                                                            185.5, 259,
                                                            3000,
                                                            1,
                                                            TypeEnum.Letter
                                                            );

            /// <summary>
            /// 記録紙対応PDF オプション
            /// </summary>
            public static readonly Paper RecordPaper = new Paper(
                                                                219.5, 5020,
                                                                1.75, 10,
                                                                216, 5001,
                                                                50000,
                                                                3,
                                                                TypeEnum.RecordingPaper
                                                                );
            /// <param name="paperHeight">印刷用紙の高さ（mm）</param>
            /// <param name="paperWidth">印刷用紙の幅（mm）</param>
            /// <param name="drawableAreaTop">印刷できる用紙の範囲の上の端（mm）</param>
            /// <param name="drawableAreaLeft">印刷できる用紙の範囲の左の端（mm）</param>
            /// <param name="drawableAreaHeight">印刷できる用紙の範囲の高さ（mm）</param>
            /// <param name="drawableAreaWidth">印刷できる用紙の範囲の幅（mm）</param>
            /// <param name="maxSampleCountPerPage">1ページ当たりのサンプル数</param>
            /// <param name="imageCountPerPage">1ページ当たりに出力するイメージ数</param>
            /// <param name="type">Paper形式列挙</param>
            private Paper(double paperHeight, double paperWidth,
                        double drawableAreaTop, double drawableAreaLeft,
                        double drawableAreaHeight, double drawableAreaWidth,
                        int maxSampleCountPerPage,
                        int imageCountPerPage,
                        TypeEnum type)
            {
                //印刷用紙の高さ・幅
                PageSize = new PageSizeStruct(paperHeight, paperWidth, type);

                //印刷できる用紙の範囲の上の端・左の端・高さ・幅
                DrawableArea = new DrawableAreaStruct(drawableAreaTop, drawableAreaLeft,
                                                        drawableAreaHeight, drawableAreaWidth);

                //印刷用紙の余白
                Margin = new MarginStruct(drawableAreaTop, drawableAreaTop, drawableAreaLeft, paperWidth - drawableAreaLeft - drawableAreaWidth);

                //印刷イメージの高さ・幅
                ImageSize = new DrawableImageSize(Constant.PrintYTChartWidth,
                                                    (int)Math.Floor(Constant.PrintYTChartWidth * DrawableArea.Width / DrawableArea.Height));

                //印刷用紙のページ数
                MaxPageCount = 100;

                //印刷用紙のサンプル数
                MaxSampleCountPerPage = maxSampleCountPerPage;
                // MaxPageCount is fixed at 100 for every preset. The total sample cap is therefore
                // 3000 × 100 = 300,000 for A4, A3 and Letter, and 50,000 × 100 = 5,000,000 for the
                // recording-paper preset.
                MaxSampleCount = maxSampleCountPerPage * MaxPageCount;

                //１ページ当たりの印刷イメージ数
                ImageCountPerPage = imageCountPerPage;
            }
        }

        /// <summary>印刷用紙設定</summary>
        public Paper PrintPaper;

        /// <summary>
        /// PDF structure
        /// </summary>
        public class PdfDocumentStructure
        {
            /// <summary>PDFドキュメント情報群</summary>
            public PdfDocumentInfo PdfDocInfo { get; set; } = new PdfDocumentInfo();

            /// <summary>PDFページ群</summary>
            public List<PdfPageInfo> Pages { get; } = new List<PdfPageInfo>();

            /// <summary>PDF用紙設定</summary>
            public Paper PrintPaper { get; set; }

            /// <summary>===オブジェクトマップ===</summary>
            public ObjectNumberMap ObjectNumMap { get; private set; }

            /// <summary>
            /// ページ数の上限に達した場合true
            /// </summary>
            public bool Overflow { get; set; }

            /// <summary>
            /// Map生成
            /// </summary>
            public void GenerateObjectNumberMap()
            {
                // Numbers are handed out in a fixed sequence: 1 for the catalog, 2 for the info
                // dictionary, 3 for the page tree, then for each page its page object, its content
                // stream and one number per content in content order. Two pages holding three and
                // two images give page 4, contents 5, images 6 to 8, then page 9, contents 10,
                // images 11 and 12. The numbers are contiguous from 1, which the xref table relies
                // on when it looks each one up in turn.
                ObjectNumberMap map = new ObjectNumberMap();

                int nextObjNum = 1;
                // 固定オブジェクト
                map.RootObjNum = nextObjNum++;
                map.InfoObjNum = nextObjNum++;
                map.PagesObjNum = nextObjNum++;

                // ページ数
                foreach (PdfPageInfo page in Pages)
                {
                    PageObjectNumberMap pageMap = new PageObjectNumberMap();

                    // ページ・コンテンツ
                    pageMap.PageObjNum = nextObjNum++;
                    pageMap.ContentsObjNum = nextObjNum++;

                    // 画像 
                    foreach (PdfPageInfo.PageContent content in page.Contents)
                    {
                        // Images and texts draw from the same counter, so ImageObjNums[k] matches
                        // content k only while a page holds no text. The layout built here adds
                        // image contents only, and the writer's indexing by content number depends
                        // on that.
                        if (content is PdfPageInfo.ImageContent)
                        {
                            pageMap.ImageObjNums.Add(nextObjNum++);
                        }
                        else if (content is PdfPageInfo.TextContent)
                        {
                            pageMap.TextObjNums.Add(nextObjNum++);
                        }
                    }

                    // Page maps are appended in page order, so PageMaps[p] describes Pages[p].
                    map.PageMaps.Add(pageMap);
                }

                // The map is replaced whole on each call, so it must be regenerated after the
                // pages change and before writing.
                this.ObjectNumMap = map;
            }

            /// <summary>
            /// Pageエリア初期化
            /// </summary>
            public void Initialize()
            {
                // Clears the pages and the overflow flag so that a second layout does not append
                // to the first. PdfDocInfo and PrintPaper are left unchanged.
                Pages.Clear();
                Overflow = false;
            }

            /// <summary>
            /// YT波形開始位置、終点位置取得メソッド
            /// </summary>
            /// <returns></returns>
            public (long start, long end) GetWaveStartEndPoint()
            {
                // Start is the DataStart of the first waveform image in page and content order.
                // End adds the total length of all waveform images to it, which treats the slices
                // as one consecutive run.
                long start = 0;
                long end = 0;
                bool isFirst = false;
                long totalDataLength = 0;
                for (int i = 0; i < this.Pages.Count; i++)
                {
                    for (int j = 0; j < this.Pages[i].Contents.Count; j++)
                    {
                        var content = this.Pages[i].Contents[j];
                        if (content is PdfPageInfo.WaveformImageContent)
                        {
                            PdfPageInfo.WaveformImageContent wImg = content as PdfPageInfo.WaveformImageContent;
                            if (!isFirst)
                            {
                                start = wImg.DataStart;
                                isFirst = true;
                            }
                            totalDataLength += wImg.DataLength;
                        }
                    }
                }

                // For a first slice starting at 100 with lengths 3000 and 500, end is 100 + 3500 −
                // 1 = 3599.
                end = start + totalDataLength - 1;

                // 例外「サンプリング開始と終了が同じ場所の場合」
                end = Math.Max(start, end);
                // With no waveform images, start is 0 and end would be −1; the Math.Max above
                // raises end to 0.
                return (start, end);
            }

            /// <summary>
            /// PDF information class
            /// </summary>
            public class PdfDocumentInfo
            {
                /// <summary>タイトル</summary>
                public string Title { get; set; }
                /// <summary>
                /// Metadata copied from PdfWriter's own properties by WritePdfAsync. Empty or null
                /// strings and null dates are left out of the Info dictionary.
                /// </summary>
                public string Subject { get; set; }
                public string Keywords { get; set; }
                public string Author { get; set; }
                public string Creator { get; set; }
                public string Producer { get; set; }
                public DateTime? CreationDate { get; set; }
                public DateTime? ModDate { get; set; }
            }

            /// <summary>
            /// Page information class
            /// </summary>
            public class PdfPageInfo
            {
                /// <summary>ページ内のコンテンツ</summary>
                public List<PageContent> Contents { get; } = new List<PageContent>();

                #region 「Page Contents」 
                /// <summary>
                /// 1コンテンツ (画像または文書)
                /// </summary>
                public abstract class PageContent
                {
                    /// <summary>コンテンツの種類</summary>
                    public abstract PageContentType ContentType { get; }

                    /// <summary>
                    /// Positions are in millimetres and are converted to points only when the
                    /// content stream is written. PDF user space has its origin at the lower-left
                    /// corner, so Y is the distance from the bottom edge.
                    /// </summary>
                    public float X { get; set; } // 配置位置x (mm)
                    public float Y { get; set; } // 配置位置y (mm)

                    protected PageContent() { }
                }

                /// <summary>
                /// 画像コンテンツ
                /// </summary>
                public abstract class ImageContent : PageContent
                {
                    /// <summary>
                    /// The writer keys its passes on role. Header is recognised only as the first
                    /// content of the first page, waveform images are written in one loop, and the
                    /// first other image ends that loop.
                    /// </summary>
                    public enum ImageRole
                    {
                        Header = 0,
                        Waveform = 1,
                        Footer = 2,
                        Margin = 3
                    }

                    public abstract ImageRole Role { get; }  // 「 Header or Waveform or Footer or Margin 」

                    /// <summary>
                    /// Width and Height are placement sizes in millimetres, used for the
                    /// content-stream matrix. ImageWidth and ImageHeight are the pixel dimensions
                    /// of the XObject read from the print canvas.
                    /// </summary>
                    public float Width { get; set; }  // 配置幅 (mm)
                    public float Height { get; set; } // 配置高さ (mm)
                    public float ImageWidth { get; set; }  // 画像幅
                    public float ImageHeight { get; set; } // 画像高さ

                    protected ImageContent(float x, float y, float width, float height, float imageWidth, float imageHeight)
                    {
                        this.X = x;
                        this.Y = y;
                        this.Width = width;
                        this.Height = height;
                        this.ImageWidth = imageWidth;
                        this.ImageHeight = imageHeight;
                    }
                }

                /// <summary>
                /// Header strip, placed only on the first page and ahead of any waveform.
                /// </summary>
                public class HeaderImageContent : ImageContent
                {
                    override public PageContentType ContentType
                    {
                        get { return PageContentType.Image; }
                    }

                    override public ImageContent.ImageRole Role
                    {
                        get { return ImageContent.ImageRole.Header; }
                    }

                    public HeaderImageContent(float x, float y, float width, float height, float imageWidht, float imageHeight) : base(x, y, width, height, imageWidht, imageHeight)
                    {

                    }
                }

                /// <summary>
                /// One slice of samples drawn as one image. DataStart is an absolute sample
                /// position, StartSamplePoint plus the layout loop's offset.
                /// </summary>
                public class WaveformImageContent : ImageContent
                {
                    override public PageContentType ContentType
                    {
                        get { return PageContentType.Image; }
                    }

                    override public ImageContent.ImageRole Role
                    {
                        get { return ImageContent.ImageRole.Waveform; }
                    }

                    public long DataStart { get; set; }  // サンプル開始位置
                    public long DataLength { get; set; } // サンプル数

                    public WaveformImageContent(float x, float y, float width, float height, float imageWidht, float imageHeight, long dataStart, long dataLength) : base(x, y, width, height, imageWidht, imageHeight)
                    {
                        this.DataStart = dataStart;
                        this.DataLength = dataLength;
                    }
                }

                /// <summary>
                /// Strip that carries rendered footer annotations. Its ImageWidth is the number of
                /// canvas dots accumulated before the strip was closed during layout.
                /// </summary>
                public class FooterImageContent : ImageContent
                {
                    override public PageContentType ContentType
                    {
                        get { return PageContentType.Image; }
                    }

                    override public ImageContent.ImageRole Role
                    {
                        get { return ImageContent.ImageRole.Footer; }
                    }

                    public FooterImageContent(float x, float y, float width, float height, float imageWidht, float imageHeight) : base(x, y, width, height, imageWidht, imageHeight)
                    {
                    }
                }

                /// <summary>
                /// Filler image appended after a page's other contents until the page's dot width
                /// is used up. The writer emits it from a cleared canvas.
                /// </summary>
                public class MarginImageContent : ImageContent
                {
                    override public PageContentType ContentType
                    {
                        get { return PageContentType.Image; }
                    }

                    override public ImageContent.ImageRole Role
                    {
                        get { return ImageContent.ImageRole.Margin; }
                    }

                    public MarginImageContent(float x, float y, float width, float height, float imageWidht, float imageHeight) : base(x, y, width, height, imageWidht, imageHeight)
                    {
                    }
                }

                /// <summary>
                /// Written as a text object with font resource /F followed by n, where n counts the
                /// text contents on the page from 1. The layout built here creates none.
                /// </summary>
                public class TextContent : PageContent
                {
                    override public PageContentType ContentType
                    {
                        get { return PageContentType.Text; }
                    }

                    public string Text { get; set; }
                    public string Font { get; set; }
                    public float FontSize { get; set; }

                    public TextContent(string text, float x, float y, string font, float fontSize)
                    {
                        this.Text = text;
                        this.X = x;
                        this.Y = y;
                        this.Font = font;
                        this.FontSize = fontSize;
                    }
                }

                /// <summary>
                /// Page 状態区分
                /// </summary>
                public enum PageContentType 
                {
                    Image = 0,
                    Text = 1
                }
                #endregion
            }

            #region 「오브젝트 번호 매핑」 
            /// <summary>
            /// === 오브젝트 + 번호 매핑 ===
            /// </summary>
            public class ObjectNumberMap
            {
                /// <summary>
                /// Object numbers of the catalog, info dictionary and page tree.
                /// GenerateObjectNumberMap always sets them to 1, 2 and 3.
                /// </summary>
                public int RootObjNum { get; set; }
                public int InfoObjNum { get; set; }
                public int PagesObjNum { get; set; }
                public List<PageObjectNumberMap> PageMaps { get; } = new List<PageObjectNumberMap>();
            }

            /// <summary>
            /// 각 페이지별 오브젝트 번호
            /// </summary>
            public class PageObjectNumberMap
            {
                /// <summary>
                /// ImageObjNums and TextObjNums are in content order. Their positions give the
                /// local /Im and /F names used in the page resources and the content stream.
                /// </summary>
                public int PageObjNum { get; set; }
                public int ContentsObjNum { get; set; }
                public List<int> ImageObjNums { get; } = new List<int>();
                public List<int> TextObjNums { get; } = new List<int>();
            }
            #endregion
        }

        //PDF ドキュメント
        private PdfDocumentStructure _Pdf = new PdfDocumentStructure();

        /// <summary>
        /// PDF ドキュメントメソッド
        /// </summary>
        public PdfDocumentStructure PDF
        {
            get { return _Pdf; }
            private set { _Pdf = value; }
        }

        /// <summary>===物理位置 (バイト) を記録するリスト===</summary>
        private List<long> xrefPositions = new List<long>();

        #region "Property"
        /// <summary>
        /// Document metadata, copied into PDF.PdfDocInfo at the start of WritePdfAsync. Values set
        /// directly on PDF.PdfDocInfo are overwritten by that copy.
        /// </summary>
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Keywords { get; set; }
        public string Author { get; set; }
        public string Creator { get; set; }
        public string Producer { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? ModDate { get; set; }
        #endregion
        /// <summary>
        /// Only the view model is captured here. PrintPaper and the sample range must be set before
        /// either CreatePdfStructureAsync or WritePdfAsync, because the layout reads the paper's
        /// margins and sizes without a null check.
        /// </summary>
        public PdfWriter(MainPageViewModel viewModel)
        {
            mainViewModel = viewModel;
        }

        /// <summary>
        /// 取込み画像の参照
        /// </summary>
        /// <param name="image"></param>
        public void SetSourceImageRef(CanvasRenderTarget image)
        {
            // Replaces the canvas reference. The callers pass null when the view model has no
            // replay manager, and then report the missing canvas.
            pageImage = image;
        }

        /// <summary>
        /// Runs synchronously and only lays out the pages. It rejects a one-sample range, a missing
        /// replay manager or a missing canvas, and appends one line to ErrorText for each
        /// rejection; earlier text is kept.
        /// </summary>
        public PDFOutput.ResultTypeEnum CreatePdfStructureAsync()
        {
            // 読込時（プロパティ）
            long totalSampleCnt = EndSamplePoint - StartSamplePoint + 1;

            // A range of one sample, where totalSampleCnt would be 1, is rejected here.
            if (StartSamplePoint == EndSamplePoint)
            {
                ErrorText += "The start and end points are the same." + Environment.NewLine;
                return PDFOutput.ResultTypeEnum.Failed;
            }

            // 波形描画 1行転送
            YTCursorManager = mainViewModel.YtCursorManagerReplay;
            // The manager is fetched before the canvas, so a missing manager is reported as such
            // rather than as a missing canvas.
            if (YTCursorManager == null)
            {
                ErrorText += "YTCursorManager not found." + Environment.NewLine;
                return PDFOutput.ResultTypeEnum.Failed;
            }

            // 印刷イメージ初期化＋取込画像参照
            SetSourceImageRef(mainViewModel.YtCursorManagerReplay.InitializeForPDF(ref printLock));
            if (pageImage == null)
            {
                ErrorText += "UctlYt.CursorManager.printTmpCanvas not found." + Environment.NewLine;
                return PDFOutput.ResultTypeEnum.Failed;
            }

            // PDFデータ作成
            CreatePdfStructure(this.PDF, totalSampleCnt);

            return PDFOutput.ResultTypeEnum.Successed;
        }

        /// <summary>
        /// PDF書込
        /// </summary>
        /// <param name="file"></param>
        /// <param name="progress"></param>
        /// <param name="cToken"></param>
        /// <returns></returns>
        public async Task<PDFOutput.ResultTypeEnum> WritePdfAsync(StorageFile file, Progress<double> progress, CancellationToken cToken)
        {
            // 初期化
            this.InitializeProgress(progress);

            // 印刷データサンプル数
            long totalSampleCnt = EndSamplePoint - StartSamplePoint + 1;

            // 開始点と終了点が同じ場合
            if (StartSamplePoint == EndSamplePoint)
            {
                // This is the same rejection as in CreatePdfStructureAsync, but progress has
                // already been reset to 0 at this point.
                ErrorText += "The start and end points are the same." + Environment.NewLine;
                return PDFOutput.ResultTypeEnum.Failed;
            }

            // 取込画像処理
            SetSourceImageRef(mainViewModel.YtCursorManagerReplay?.InitializeForPDF(ref printLock));
            // Because the manager is dereferenced with ?., a missing manager leaves the canvas
            // null and is reported by this branch. The manager check below therefore runs only
            // once a canvas was obtained.
            if (pageImage == null)
            {
                ErrorText += "UctlYt.CursorManager.printTmpCanvas not found." + Environment.NewLine;
                return PDFOutput.ResultTypeEnum.Failed;
            }

            //YtCursorManager取込
            YTCursorManager = mainViewModel.YtCursorManagerReplay;
            if (YTCursorManager == null)
            {
                ErrorText += "YTCursorManager not found." + Environment.NewLine;
                return PDFOutput.ResultTypeEnum.Failed;
            }

            //Title 等をドキュメント情報に設定
            this.PDF.PdfDocInfo.Title = this.Title;
            this.PDF.PdfDocInfo.Subject = this.Subject;
            this.PDF.PdfDocInfo.Keywords = this.Keywords;
            this.PDF.PdfDocInfo.Author = this.Author;
            this.PDF.PdfDocInfo.Creator = this.Creator;
            this.PDF.PdfDocInfo.Producer = this.Producer;
            this.PDF.PdfDocInfo.CreationDate = this.CreationDate;
            this.PDF.PdfDocInfo.ModDate = this.ModDate;

            // Cancellation is checked only between stages here. Inside the file write it is also
            // checked for every image and annotation.
            cToken.ThrowIfCancellationRequested();

            // === PDFデータ作成 (Pagesライブラリー) = CreatePdfStructure ===
            CreatePdfStructure(this.PDF, totalSampleCnt);

            // 更新
            var ssp = this.PDF.GetWaveStartEndPoint();
            // The range is narrowed to what the layout actually covers. When the page cap cut the
            // layout short, EndSamplePoint shrinks, and the writer computes allSampleCnt from
            // these updated values.
            this.StartSamplePoint = ssp.start;
            this.EndSamplePoint = ssp.end;

            cToken.ThrowIfCancellationRequested();

            // The same structure instance is reused across writes; the layout above clears its
            // pages first.
            return await WritePdfFromPdfStructure(this.PDF, file, cToken);
        }

        /// <summary>
        /// point 単位から mm 単位への変換
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static double Pt2Mm(double pt)
        {
            // There are 25.4 mm and 72 points to the inch, so 72 pt gives 25.4 mm and 10 pt gives
            // about 3.53 mm.
            return pt * 25.4 / 72;
        }

        /// <summary>
        /// mm 単位から point 単位への変換
        /// </summary>
        /// <param name="mm"></param>
        /// <returns></returns>
        public static double Mm2Pt(double mm)
        {
            // Inverse of Pt2Mm. The A4 preset's 297 mm width becomes 841.89 pt, and its 210 mm
            // height becomes 595.28 pt, when written with two decimals.
            return mm * 72 / 25.4;
        }

        /// <summary>
        /// dot(px) 単位から mm 単位への変換
        /// </summary>
        /// <param name="dot"></param>
        /// <returns></returns>
        public double Dot2Mm(double dot)
        {
            // Without a paper the conversion yields 0 rather than throwing.
            if (PrintPaper == null)
            {
                return 0;
            }
            // One dot maps to DrawableArea.Width / ImageSize.Width millimetres. With a 277 mm
            // drawable width and an image width of 1000 dots, 200 dots become 55.4 mm.
            return dot * PrintPaper.DrawableArea.Width / PrintPaper.ImageSize.Width;
        }

        /// <summary>
        /// Headerの画像データの幅値を取得
        /// </summary>
        /// <returns></returns>
        public float GetHeaderWidth()
        {
            // Measures without copying to the canvas. Passing false only suppresses
            // CopyImage2OutputPrintTmpCanvas, so the annotations are still rendered and disposed,
            // and the lock is still taken.
            return this.DrawHeaderImageForPDF(false);
        }

        /// <summary>
        /// FooterのYTデータの位置情報取得
        /// </summary>
        /// <param name="startDrawPos">描画開始位置</param>
        /// <param name="startImageNo">イメージ開始番号</param>
        /// <param name="preImageWidth">以前の画像横幅合計</param>
        /// <returns>(int 開始イメージ番号, float 終わり位置)</returns>
        public (int startImageNo, float endDrawPos) GetFooterInfo(double startDrawPos, int startImageNo, double preImageWidth)
        {
            void CheckNextPage()
            {
            }

            // The returned end position is startDrawPos plus the height of each footer annotation
            // image rendered below. Starting at 100 with two strips of 40 and 60 dots, it is 200.
            int startImageNo1 = 0;
            double endDrawPos = startDrawPos; // 描画後の位置

            CanvasRenderTarget sendImage = null;

            // Footer settings are fetched from the view model on every call, so measurement and
            // layout see the same settings only if nothing changes them in between.
            AnnotationInfo footerInfo = mainViewModel.SetFooterInfoSaisei();

            Omniace.ViewModels.Sheet sheetConfig = mainViewModel.SheetSettingReplay;

            if (footerInfo != null)
            {
                // The three checks read Ordering[0] to Ordering[2], so the ordering array must
                // hold at least three entries. When all three are Off, nothing is rendered and
                // startDrawPos comes back unchanged.
                if ((footerInfo.Ordering[0] != AnnotationInfo.AnnotationType.Off)
                    || (footerInfo.Ordering[1] != AnnotationInfo.AnnotationType.Off)
                    || (footerInfo.Ordering[2] != AnnotationInfo.AnnotationType.Off))
                {
                    // Rendering happens under the manager's print lock, so it does not overlap
                    // other code that draws under the same lock.
                    lock (this.YTCursorManager.PrintLock)
                    {
                        for (int index = 0; index < footerInfo.Ordering.Length; index++)
                        {
                            AnnotationInfo.AnnotationType type = footerInfo.Ordering[index];
                            switch (type)
                            {
                                case AnnotationInfo.AnnotationType.Text:
                                    sendImage = RAPrinter.DrawTextForPrint(0.8f, footerInfo.Text, Constant.PrintHeaderHeight, false);
                                    CheckNextPage();
                                    // An annotation's height, not its width, is added. The print
                                    // canvas is filled from top to bottom, and
                                    // CopyPixelsToRgbBuffer turns it so that this axis runs across
                                    // the page.
                                    endDrawPos += sendImage.Bounds.Height;
                                    break;
                                case AnnotationInfo.AnnotationType.ChannelNameCenter:
                                    if (sheetConfig != null)
                                    {
                                        sendImage = RAPrinter.DrawChannelNameListForPrint(0.8f, sheetConfig, Constant.PrintHeaderHeight, false);
                                        CheckNextPage();
                                        endDrawPos += sendImage.Bounds.Height;
                                    }
                                    break;
                                case AnnotationInfo.AnnotationType.ChannelNameZeroPosition:
                                    if (sheetConfig != null)
                                    {
                                        sendImage = RAPrinter.DrawChannelNameZeroPositionForPrint(0.8f, sheetConfig, Constant.PrintHeaderHeight, false);
                                        CheckNextPage();
                                        endDrawPos += sendImage.Bounds.Height;
                                    }
                                    break;
                                case AnnotationInfo.AnnotationType.Scale:
                                    (List<Channel>[] chs, int repNum) = RAPrinter.MakeChannelSetForGraph(sheetConfig);

                                    // MakeChannelSetForGraph returns one channel list per group,
                                    // and row i gathers the i-th channel of every group that has
                                    // one. With group sizes 3 and 1 and a repNum of 3, row 0 takes
                                    // two channels and rows 1 and 2 take one each.
                                    List<Channel> oneChannels = new List<Channel>();

                                    for (int i = 0; i < repNum; i++)
                                    {
                                        oneChannels.Clear();
                                        for (int j = 0; j < chs.Length; j++)
                                        {
                                            if (chs[j].Count > i)
                                            {
                                                oneChannels.Add(chs[j][i]);
                                            }
                                        }
                                        // Each scale row becomes its own image, so a single Scale
                                        // entry can add several heights to the total.
                                        sendImage = RAPrinter.DrawYAxisForOneRow(4.0f, oneChannels, Constant.PrintYTChartHeight, false);
                                        CheckNextPage();

                                        endDrawPos += sendImage.Bounds.Height;
                                    }
                                    break;
                                case AnnotationInfo.AnnotationType.Off:
                                    // 印刷しない
                                    break;
                            }
                            // The image is released once its height has been counted.
                            sendImage?.Dispose();
                        }
                    }
                }
            }

            return (startImageNo1, (float)endDrawPos);
        }

        /// <summary>
        /// 進捗度を更新
        /// </summary>
        /// <param name="value">進捗度[-]0～1</param>
        public void SetProgress(double value)
        {
            // The cast is needed because Progress<T> implements Report only explicitly, through
            // IProgress<T>. Progress posts the report to the context it captured when it was
            // constructed, rather than calling the handler inline.
            if (this.progress != null)
            {
                ((IProgress<double>)this.progress).Report(value);
            }
        }

        /// <summary>
        /// 進捗度を初期化
        /// </summary>
        /// <param name="progress">進捗度[-]0～1</param>
        private void InitializeProgress(Progress<double> progress)
        {
            this.progress = progress;
            // Progress is reset before any validation in WritePdfAsync, so a rejected call still
            // reports 0.
            SetProgress(0);
        }

        #region "PDFを構造体を生成" = CreatePdfStructure
        /// <summary>
        /// PDF Head Image
        /// </summary>
        /// <param name="outputEnable"></param>
        /// <returns>int HeaderImageの幅転送</returns>
        private int DrawHeaderImageForPDF(bool outputEnable)
        {
            // Returns the summed heights of the rendered header annotations, truncated to int.
            // With outputEnable true, each annotation is also stacked onto the canvas at
            // PrintYtXpos, which advances by the same amount, so the measured and drawn extents
            // agree.
            double width = 0;

            var headerInfo = this.mainViewModel.SetHeaderInfoSaisei();

            Omniace.ViewModels.Sheet sheetConfig = this.mainViewModel.SheetSettingReplay;

            if (headerInfo != null)
            {
                if ((headerInfo.Ordering[0] != AnnotationInfo.AnnotationType.Off)
                    || (headerInfo.Ordering[1] != AnnotationInfo.AnnotationType.Off)
                    || (headerInfo.Ordering[2] != AnnotationInfo.AnnotationType.Off))
                {
                    CanvasRenderTarget sendImage = null;

                    lock (this.YTCursorManager.PrintLock)
                    {
                        for (int index = 0; index < headerInfo.Ordering.Length; index++)
                        {
                            switch (headerInfo.Ordering[index])
                            {
                                case AnnotationInfo.AnnotationType.Text:
                                    // Text and both channel-name styles use the header height
                                    // constant at scale 0.8. The channel-name entries are skipped
                                    // when no sheet settings exist.
                                    sendImage = RAPrinter.DrawTextForPrint(0.8f, headerInfo.Text, Constant.PrintHeaderHeight, false);
                                    if (outputEnable)
                                    {
                                        CopyImage2OutputPrintTmpCanvas(sendImage);
                                    }
                                    width += sendImage.Bounds.Height;
                                    break;
                                case AnnotationInfo.AnnotationType.ChannelNameCenter:
                                    if (sheetConfig != null)
                                    {
                                        sendImage = RAPrinter.DrawChannelNameListForPrint(0.8f, sheetConfig, Constant.PrintHeaderHeight, false);
                                        if (outputEnable)
                                        {
                                            CopyImage2OutputPrintTmpCanvas(sendImage);
                                        }
                                        width += sendImage.Bounds.Height;
                                    }
                                    break;
                                case AnnotationInfo.AnnotationType.ChannelNameZeroPosition:
                                    if (sheetConfig != null)
                                    {
                                        sendImage = RAPrinter.DrawChannelNameZeroPositionForPrint(0.8f, sheetConfig, Constant.PrintHeaderHeight, false);
                                        if (outputEnable)
                                        {
                                            CopyImage2OutputPrintTmpCanvas(sendImage);
                                        }
                                        width += sendImage.Bounds.Height;
                                    }
                                    break;
                                // Scale is not drawn in the header. A header made only of Scale
                                // and Off entries has width 0, so no header image is laid out.
                                case AnnotationInfo.AnnotationType.Scale:
                                    // 印刷しない
                                    break;
                                case AnnotationInfo.AnnotationType.Off:
                                    // 印刷しない
                                    break;
                            }
                            sendImage?.Dispose();
                        }
                    }
                }
            }
            return (int)width;
        }

        /// <summary>
        /// 引数の画像を、印刷用画像へ転送する
        /// </summary>
        /// <param name="image">転送する画像</param>
        /// <returns>画像の幅</returns>
        private float CopyImage2OutputPrintTmpCanvas(CanvasRenderTarget image)
        {
            // The cursor is rounded up to a whole row before the null checks, so 120.4 becomes row
            // 121.
            int dest_x = (int)Math.Ceiling(this.YTCursorManager.PrintYtXpos);
            if (image == null)
            {
                return 0;
            }
            // A zero-height image copies nothing and leaves the cursor where it was.
            if (image.Bounds.Height == 0)
            {
                return 0;
            }

            // The annotation is copied to column 0, row dest_x of the canvas, using the canvas's
            // full width and the annotation's height, so successive annotations stack downward.
            // The cursor then moves to the row just below this image, and the returned height is
            // the distance moved.
            this.pageImage.CopyPixelsFromBitmap(image, 0, dest_x, 0, 0,
                                                                (int)this.pageImage.Bounds.Width,
                                                                (int)image.Bounds.Height);
            //印刷用画像に貼り付けた位置を更新
            this.YTCursorManager.PrintYtXpos = dest_x + (float)image.Bounds.Height;
            //移動距離戻り
            return (float)image.Bounds.Height;         
        }

        /// <summary>
        /// PDF Structure Methodd
        /// </summary>
        /// <param name="pdf"></param>
        /// <param name="totalSampleCnt"></param>
        private void CreatePdfStructure(PdfDocumentStructure pdf, long totalSampleCnt)
        {
            // den and num convert between samples and dots. A slice of imgWidth dots takes
            // ceil(imgWidth × 1.25) × den / num samples, and a slice of s samples gets back ceil(s
            // × num / den × 0.8) dots; 0.8 is the reciprocal of 1.25.
            int den = mainViewModel.DisplayRateX_Den;
            int num = mainViewModel.DisplayRateX_Num;

            long sampleCount = 0;

            // contents always refers to the last page's list, so the local helpers measure and
            // append on the page currently being filled.
            List<PdfDocumentStructure.PdfPageInfo.PageContent> contents;
            double currentPos;

            // ===ページに情報追加メソッド===
            bool AddPage()
            {
                if (pdf == null)
                {
                    return false;
                }

                // When the cap is reached, no page is added and false is returned. The overflow
                // flag stays set, so later calls also fail, and both the waveform loop and the
                // footer pass stop on it.
                if (pdf.Overflow || pdf.Pages.Count >= PDF.PrintPaper.MaxPageCount)
                {
                    pdf.Overflow = true;
                    return false;
                }
                // Page creation
                pdf.Pages.Add(new PdfDocumentStructure.PdfPageInfo());

                return true;
            }

            // ===用紙を表現するライブラリ(mm)での現在の横位置を取得するメソッド===
            double GetCurrentPositionMmForImage()
            {
                // Left edge in millimetres for the next image: the left margin plus the placed
                // widths of the images already on this page. On A4, after a 20 mm header and a 100
                // mm waveform, the next image starts at 10 + 20 + 100 = 130 mm.
                double position = pdf.PrintPaper.Margin.Left;
                if (contents != null)
                {
                    foreach (PdfDocumentStructure.PdfPageInfo.PageContent content in contents)
                    {
                        // 画像だけ
                        if (content.ContentType == PdfDocumentStructure.PdfPageInfo.PageContentType.Image)
                        {
                            PdfDocumentStructure.PdfPageInfo.ImageContent img = content as PdfDocumentStructure.PdfPageInfo.ImageContent;
                            // Only images advance the position; text contents have no width here.
                            position += img.Width;
                        }
                    }
                }
                return position;
            }

            // PDFに記録する Paper の対応情報
            pdf.PrintPaper = PrintPaper;

            // ページ初期化
            pdf.Initialize();

            // PDFページ作り
            AddPage();

            // -- Adding Contents --
            // Headerページ範囲作成 - 各ヘッダーのサイズを用紙の上に置く
            contents = pdf.Pages.LastOrDefault().Contents;
            // currentPos counts dots along the current page and is compared against
            // ImageSize.Width, the page's width in dots.
            currentPos = 0;
            // The header is rendered once just to measure it; the writer renders it again with
            // output enabled.
            float headerWidth = GetHeaderWidth();
            if (headerWidth > 0)
            {
                // The header goes on the first page at the left margin and spans the drawable
                // height. Its placed width is its dot width converted with Dot2Mm.
                PdfDocumentStructure.PdfPageInfo.HeaderImageContent headerImageContent = new PdfDocumentStructure.PdfPageInfo.HeaderImageContent((float)GetCurrentPositionMmForImage(),
                                                                                                                                                   (float)pdf.PrintPaper.Margin.Top,
                                                                                                                                                   (float)Dot2Mm(headerWidth),
                                                                                                                                                   (float)pdf.PrintPaper.DrawableArea.Height,
                                                                                                                                                   headerWidth, pdf.PrintPaper.ImageSize.Height);
                pdf.Pages[0].Contents.Add(headerImageContent);
                // The waveform therefore starts after the header, on the first page only.
                currentPos = headerWidth;
            }

            // 現ページに記録したサンプル数
            long pageSampleCount = 0;

            // --Writing PDF Structure--
            for (long i = 0; i < totalSampleCnt;)
            {
                // Each pass lays out one waveform slice. i counts the samples consumed so far and
                // advances only by the slice's sampleCount, so the loop ends once the range is
                // covered or when the page cap breaks it.
                contents = pdf.Pages.LastOrDefault().Contents;

                bool isNextPage = false;

                // 現ページに記録できる幅を計算
                double usedWidth = pdf.PrintPaper.ImageSize.Width - currentPos;

                double imgWidth;

                // --残り幅が印刷イメージ1枚より大きい場合--
                if (usedWidth > this.pageImage.Bounds.Height - 2)
                {
                    // A slice is at most the canvas height minus 2 dots. When more than that
                    // remains on the page, the slice is capped and the page continues; otherwise
                    // the slice reaches the page edge and a new page follows it.
                    usedWidth = this.pageImage.Bounds.Height - 2;
                }
                else
                {
                    // --残り幅が印刷イメージ1枚に収まる場合-- このイメージでページを区切る
                    isNextPage = true;
                }

                //　--印刷イメージの幅を超えないようにする--
                imgWidth = Math.Min(usedWidth, this.pageImage.Bounds.Height - 2);

                //　--先サンプリングカウント設定--
                sampleCount = (int)Math.Ceiling(imgWidth * 1.25) * den / num;// 切り上げで取る必要、また切り捨ての場合は、数が足りなくなる

                // --残りのサンプルがすべて収まる場合--
                if ((i + sampleCount) >= totalSampleCnt)
                {
                    // Last slice: it takes all remaining samples and its width is recomputed from
                    // them. At a rate of 1 to 1 with 501 samples and i at 0, den samples are
                    // excluded and the width is ceil(500 × 0.8) + 2 = 402 dots. No page break
                    // follows, even if isNextPage was set.
                    sampleCount = totalSampleCnt - i;
                    imgWidth = Math.Ceiling((sampleCount - (i == 0 ? den : 0)) * num / (double)den * 0.8) + 2;
                    isNextPage = false;
                }
                else
                {
                    // ==1ページ当たりのサンプル数を超える場合は、区分けして残りを次ページの最初に回す==
                    if (pageSampleCount + sampleCount > pdf.PrintPaper.MaxSampleCountPerPage * den / num)
                    {
                        // Page sample cap reached: the slice takes exactly what is left under
                        // MaxSampleCountPerPage × den / num, with den extra on the first page. On
                        // A4 at 1 to 1 with 2800 samples already on the second page, 3000 − 2800 =
                        // 200 samples are taken and the page ends.
                        sampleCount = pdf.PrintPaper.MaxSampleCountPerPage * den / num + (pdf.Pages.Count == 1 ? den : 0) - pageSampleCount;

                        // Starts from a base of 2 dots; the width derived from the samples is
                        // added after the branches.
                        imgWidth = 2;

                        isNextPage = true;
                    }
                    else if (!isNextPage)
                    {
                        // Mid-page slice: the count is rounded down to a whole multiple of
                        // PrintAnotaionInterval × den / num, plus one sample for the very first
                        // slice. If that multiple were 100, then 1248 samples would become 1200,
                        // or 1201 for the first slice. The width is then derived from the rounded
                        // count alone.
                        sampleCount = sampleCount / (Constant.PrintAnotaionInterval * den / num) * (Constant.PrintAnotaionInterval * den / num) + (i == 0 ? 1 : 0);
                        imgWidth = 0;
                    }
                    else
                    {
                        // Page-ending slice: the count is rounded down to a multiple of 100 × den
                        // / num samples, so at 1 to 1, 1248 becomes 1200 and the rest starts the
                        // next page.
                        sampleCount = (sampleCount / (100 * den / num)) * (100 * den / num);//ページがまたがる時は端数を出力しない
                        imgWidth = 2;
                    }
                    // The width is ceil(samples × num / den × 0.8), after removing den samples
                    // from the first slice, plus the base set above. At 1 to 1, 1200 samples on a
                    // later slice with a base of 2 give 2 + 960 = 962 dots.
                    imgWidth = imgWidth + Math.Ceiling((sampleCount - (i == 0 ? den : 0)) * num / (double)den * 0.8);
                }

                // Each slice records its absolute start, StartSamplePoint + i, and its count.
                // GetWaveStartEndPoint later sums these counts, which matches only because the
                // slices follow each other without gaps.
                PdfDocumentStructure.PdfPageInfo.WaveformImageContent waveImageContent = new PdfDocumentStructure.PdfPageInfo.WaveformImageContent((float)GetCurrentPositionMmForImage(),
                                                                                                                                                        (float)pdf.PrintPaper.Margin.Top,
                                                                                                                                                        (float)Dot2Mm(imgWidth),
                                                                                                                                                        (float)pdf.PrintPaper.DrawableArea.Height,
                                                                                                                                                        (float)imgWidth, pdf.PrintPaper.ImageSize.Height,
                                                                                                                                                        (StartSamplePoint + i), sampleCount);
                contents.Add(waveImageContent);

                // next loop init
                i += sampleCount;
                // pageSampleCount feeds the per-page cap check above, and currentPos gives the
                // page position for the next slice.
                pageSampleCount += sampleCount;
                currentPos += imgWidth;

                // --「次ページ区切り」の場合--
                if (isNextPage)
                {
                    // When the cap is hit, the loop stops with samples left over. WritePdfAsync
                    // then narrows the range, through GetWaveStartEndPoint, to what was laid out.
                    if (!AddPage())
                    {
                        break; // 上限到達
                    }

                    // --用紙を表現するライブラリー(mm)で現在の横位置(波形)--
                    currentPos = 0;
                    pageSampleCount = 0;
                }
            }

            // --Adding Contents--
            // ===Page Contentsに描画 = 注釈描画 ===
            if (pdf.Overflow == false)
            {
                // Footer annotations are laid out only when every waveform slice found room. They
                // are rendered here once more just to learn their heights, and are grouped into
                // footer images the same way the writer will group them.
                CanvasRenderTarget sendImage = null;

                AnnotationInfo footerInfo = mainViewModel.SetFooterInfoSaisei();

                Omniace.ViewModels.Sheet sheetConfig = mainViewModel.SheetSettingReplay;

                // imagePos is the fill height of the footer image not yet closed, while currentPos
                // keeps tracking the page position in dots.
                double imagePos = 0;

                // 注釈画像がページまたは印刷イメージからはみ出る場合の区切り
                void CheckNextImage()
                {
                    // If the next annotation would pass the page's dot width, the pending footer
                    // image is closed on this page and a new page is begun. The annotation then
                    // opens the first footer image on the new page.
                    if (sendImage.Bounds.Height + currentPos > pdf.PrintPaper.ImageSize.Width)
                    {
                        contents.Add(new PdfDocumentStructure.PdfPageInfo.FooterImageContent((float)GetCurrentPositionMmForImage(), (float)pdf.PrintPaper.Margin.Top, (float)Dot2Mm(imagePos), (float)pdf.PrintPaper.DrawableArea.Height, (float)imagePos, pdf.PrintPaper.ImageSize.Height));
                        // If AddPage hits the cap, LastOrDefault still returns the last existing
                        // page, and pdf.Overflow makes the loops below stop.
                        AddPage();
                        contents = pdf.Pages.LastOrDefault().Contents;
                        currentPos = 0;
                        imagePos = 0;
                    }
                    else if (sendImage.Bounds.Height + imagePos > pageImage.Bounds.Height)
                    {
                        // If the annotation would pass the canvas height, the pending image is
                        // closed on the same page, because each footer image must fit on the
                        // canvas when it is written.
                        contents.Add(new PdfDocumentStructure.PdfPageInfo.FooterImageContent((float)GetCurrentPositionMmForImage(), (float)pdf.PrintPaper.Margin.Top, (float)Dot2Mm(imagePos), (float)pdf.PrintPaper.DrawableArea.Height, (float)imagePos, pdf.PrintPaper.ImageSize.Height));

                        imagePos = 0;
                    }
                    // With a canvas height of 1000 and strips of 600 and 500 dots, for example,
                    // the second strip closes a 600-dot footer image and starts a new one at 500.
                    currentPos += sendImage.Bounds.Height;
                    imagePos += sendImage.Bounds.Height;
                }

                if (footerInfo != null)
                {
                    // Uses the same three-entry check as GetFooterInfo; unlike the header, Scale
                    // is drawn in the footer.
                    if ((footerInfo.Ordering[0] != AnnotationInfo.AnnotationType.Off)
                        || (footerInfo.Ordering[1] != AnnotationInfo.AnnotationType.Off)
                        || (footerInfo.Ordering[2] != AnnotationInfo.AnnotationType.Off))
                    {
                        lock (this.YTCursorManager.PrintLock)
                        {
                            for (int index = 0; index < footerInfo.Ordering.Length; index++)
                            {
                                AnnotationInfo.AnnotationType type = footerInfo.Ordering[index];
                                switch (type)
                                {
                                    case AnnotationInfo.AnnotationType.Text:
                                        sendImage = RAPrinter.DrawTextForPrint(0.8f, footerInfo.Text, Constant.PrintHeaderHeight, false);
                                        CheckNextImage();
                                        break;

                                    case AnnotationInfo.AnnotationType.ChannelNameCenter:
                                        if (sheetConfig != null)
                                        {
                                            sendImage = RAPrinter.DrawChannelNameListForPrint(0.8f, sheetConfig, Constant.PrintHeaderHeight, false);
                                            CheckNextImage();
                                        }
                                        break;

                                    case AnnotationInfo.AnnotationType.ChannelNameZeroPosition:
                                        if (sheetConfig != null)
                                        {
                                            sendImage = RAPrinter.DrawChannelNameZeroPositionForPrint(0.8f, sheetConfig, Constant.PrintHeaderHeight, false);                                            
                                            CheckNextImage();
                                        }
                                        break;

                                    case AnnotationInfo.AnnotationType.Scale:
                                        (List<Channel>[] chs, int repNum) = RAPrinter.MakeChannelSetForGraph(sheetConfig);

                                        List<Channel> oneChannels = new List<Channel>();

                                        for (int i = 0; i < repNum; i++)
                                        {
                                            oneChannels.Clear();
                                            for (int j = 0; j < chs.Length; j++)
                                            {
                                                if (chs[j].Count > i)
                                                {
                                                    oneChannels.Add(chs[j][i]);
                                                }
                                            }
                                            // Scale rows are rendered at scale 0.8 here and in the
                                            // writer, so the heights used for layout match those
                                            // written.
                                            sendImage = RAPrinter.DrawYAxisForOneRow(0.8f, oneChannels, Constant.PrintYTChartHeight, false);
                                            CheckNextImage();

                                            // An overflow while splitting rows stops the row loop,
                                            // and the check after the switch stops the remaining
                                            // entries.
                                            if (pdf.Overflow)
                                            {
                                                break;
                                            }
                                        }
                                        break;
                                    case AnnotationInfo.AnnotationType.Off:
                                        break;
                                }
                                sendImage?.Dispose();

                                if (pdf.Overflow)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                // 残りの注釈画像を追加
                if (imagePos > 0)
                {
                    // The trailing strip is closed only if something was accumulated, so a footer
                    // made only of Off entries adds no footer image.
                    contents.Add(new PdfDocumentStructure.PdfPageInfo.FooterImageContent((float)GetCurrentPositionMmForImage(), (float)pdf.PrintPaper.Margin.Top, (float)Dot2Mm(imagePos), (float)pdf.PrintPaper.DrawableArea.Height, (float)imagePos, pdf.PrintPaper.ImageSize.Height));
                }
            }

            // --Adding Contents--
            // === Grid Contents ===
            if (!((pdf.Pages.Count == 1) && (pdf.PrintPaper.PageSize.Type == Paper.TypeEnum.RecordingPaper)))
            {
                // Filler images are added to every page except the lone page of a single-page
                // recording-paper layout, whose media box is instead cut down to its contents.
                foreach (PdfDocumentStructure.PdfPageInfo page in pdf.Pages)
                {
                    // 残り幅を出力
                    double drawnWidthMm = 0;
                    // drawnWidthMm sums ImageWidth, which is in dots, and drawnWidthPt sums Width,
                    // which is in millimetres. The first measures what is left in dots, and the
                    // second places the fillers.
                    double drawnWidthPt = 0;
                    foreach (PdfDocumentStructure.PdfPageInfo.PageContent content in page.Contents)
                    {
                        if (content.ContentType == PdfDocumentStructure.PdfPageInfo.PageContentType.Image)
                        {

                            PdfDocumentStructure.PdfPageInfo.ImageContent img = content as PdfDocumentStructure.PdfPageInfo.ImageContent;
                            drawnWidthMm += img.ImageWidth;
                            drawnWidthPt += img.Width;
                        }
                    }

                    //残り幅をグリッドで埋める
                    double remainImageWidth = pdf.PrintPaper.ImageSize.Width - drawnWidthMm;
                    // Floor stops on a fractional remainder below one dot. With 2500 dots left and
                    // a canvas height of 1000, fillers of 1000, 1000 and 500 dots are added side
                    // by side.
                    while (Math.Floor(remainImageWidth) > 0)
                    {
                        double currentImageWidth = Math.Min(remainImageWidth, pageImage.Bounds.Height);
                        double currentPdfWidth = Dot2Mm(currentImageWidth);

                        // Each filler is placed after everything already on the page, so the
                        // fillers extend the page to its full drawable width.
                        page.Contents.Add(new PdfDocumentStructure.PdfPageInfo.MarginImageContent((float)(drawnWidthPt + pdf.PrintPaper.Margin.Left),
                                                                                                   (float)pdf.PrintPaper.Margin.Top,
                                                                                                   (float)currentPdfWidth,
                                                                                                   (float)pdf.PrintPaper.DrawableArea.Height,
                                                                                                   (float)currentImageWidth,
                                                                                                   pdf.PrintPaper.ImageSize.Height));

                        remainImageWidth -= currentImageWidth;
                        drawnWidthPt += currentPdfWidth;
                    }
                }
            }
        }
        #endregion

        #region "PDF Write to file"
        /// <summary>
        /// Pdf file writing method
        /// </summary>
        /// <param name="pdf"></param>
        /// <param name="file"></param>
        /// <param name="cToken"></param>
        private async Task<PDFOutput.ResultTypeEnum> WritePdfFromPdfStructure(PdfDocumentStructure pdf, StorageFile file, CancellationToken cToken)
        {
            // Byte offset of each written object, keyed by object number. The xref table is built
            // from it at the end, so every number from 1 to the map's size must have been written
            // by then.
            Dictionary<int, long> objectOffsets = new Dictionary<int, long>(); // オブジェクトごとの物理位置
            // Running count of bytes handed to the writer. Every write helper adds its byte
            // length, so the recorded offsets stay exact.
            long currentOffset = 0L;

            // ★PDF Structureにオブジェクト番号マッピングを構築
            pdf.GenerateObjectNumberMap();

            // The zlib framing is kept (second argument false), which is the form FlateDecode
            // reads.
            Deflater deflater = new Deflater(Deflater.DEFAULT_COMPRESSION, false);

            // 圧縮用のストリームは一度だけ作成して使い回す
            if (this.compressData == null)
            {
                this.compressData = new MemoryStream(this.rgbBuffer.Length);
            }

            try
            {
                // The file is opened for reading and writing and is filled through one DataWriter,
                // which buffers everything until StoreAsync near the end.
                using (var stream = await file.OpenAsync(FileAccessMode.ReadWrite))
                using (DataWriter writer = new DataWriter(stream))
                {
                    // currentPageNo and currentContentNo form the cursor through the layout. Only
                    // MoveNextContent advances them, and it also emits filler images and steps to
                    // the next page.
                    int currentPageNo = 0;
                    int currentContentNo = 0;

                    #region "PDFファイル記録本体"
                    // --ヘッダー記録--
                    WriteText("%PDF-1.4\n");

                    // --Root Object 1--
                    WriteCatalogObject();

                    // --Info Object 2--
                    WriteInfoObject();

                    // --Pages Object 3--
                    WritePagesObject();

                    // --Page対象--
                    WritePageObjects();

                    // --Write out content stream objects--
                    WriteContentStreams();

                    // --Drawing Header for image--
                    PdfDocumentStructure.PdfPageInfo.PageContent currentPdfStructureObj = pdf.Pages[currentPageNo].Contents[currentContentNo];
                    // Only the first content of the first page can be a header. Otherwise this
                    // block is skipped, and the waveform loop starts at content 0.
                    if (currentPdfStructureObj.ContentType == PdfDocumentStructure.PdfPageInfo.PageContentType.Image)
                    {
                        PdfDocumentStructure.PdfPageInfo.ImageContent imageStructObj = currentPdfStructureObj as PdfDocumentStructure.PdfPageInfo.ImageContent;
                        if (imageStructObj.Role == PdfDocumentStructure.PdfPageInfo.ImageContent.ImageRole.Header)
                        {
                            // With output enabled, the header annotations are rendered again and
                            // stacked on the canvas before the page number is drawn over them.
                            DrawHeaderImageForPDF(true);
                            // 用紙に印刷範囲の左から何ページ目かを表示
                            DrawPageNo(currentPageNo, pdf.Pages.Count, currentContentNo);

                            // 物理位置を算出
                            var currentObjMap = pdf.ObjectNumMap.PageMaps[currentContentNo];
                            // The header is content 0 of page 0 and currentContentNo is 0 here, so
                            // its number is PageMaps[0].ImageObjNums[0].
                            int imgObjNum = currentObjMap.ImageObjNums[currentContentNo];
                            WriteImageObject(imageStructObj, imgObjNum);

                            // 次のコンテンツの準備
                            MoveNextContent();
                        }
                    }
                    #endregion

                    cToken.ThrowIfCancellationRequested();
                    #region "YT波形の記録"
                    // The first waveform image initialises the YT bitmap from StartSamplePoint;
                    // later images only redraw the grid on the cleared canvas.
                    bool first_InitYTBmpToPrint = false;
                    float nextPos = 0;
                    // Computed from the range that WritePdfAsync narrowed to the layout, so it
                    // equals the sum of all the waveform DataLength values.
                    long allSampleCnt = (this.EndSamplePoint - this.StartSamplePoint + 1);// この残サンプリング個数で印刷を終了する
                    long sampleReadCount = 0;

                    PdfDocumentStructure.PdfPageInfo.ImageContent currentImageContent;
                    // すべてのページ、コンテンツをループ
                    while (currentPageNo < pdf.Pages.Count)
                    {
                        // Runs through consecutive waveform images across pages, with
                        // MoveNextContent writing the fillers and stepping pages in between. The
                        // first non-waveform image reached, or the end of the pages, ends the
                        // loop.
                        currentPdfStructureObj = pdf.Pages[currentPageNo].Contents[currentContentNo];

                        if (currentPdfStructureObj.ContentType == PdfDocumentStructure.PdfPageInfo.PageContentType.Image)
                        {
                            currentImageContent = currentPdfStructureObj as PdfDocumentStructure.PdfPageInfo.ImageContent;
                            if (currentImageContent.Role != PdfDocumentStructure.PdfPageInfo.ImageContent.ImageRole.Waveform)
                            {
                                break; // ヘッダー、フッター
                            }

                            var wFormImageCont = currentImageContent as PdfDocumentStructure.PdfPageInfo.WaveformImageContent;

                            if (!first_InitYTBmpToPrint)
                            {
                                // 初回はYTビットマップ初期化、以降はGridを描画
                                first_InitYTBmpToPrint = true;
                                // The image width is rounded up to whole dots for the chart
                                // drawing.
                                this.YTCursorManager.InitializeYTImageForPDF((int)(Math.Ceiling(wFormImageCont.ImageWidth)), (ulong)StartSamplePoint);
                            }
                            else
                            {
                                this.YTCursorManager.DrawGrid((int)Math.Ceiling(wFormImageCont.ImageWidth));
                            }

                            // This flag is set again before each slice is drawn.
                            this.YTCursorManager.ContentsFirstRead = true;

                            // PrintDrawYTChart receives this slice's length and absolute start,
                            // the samples already drawn, the total, this writer and the token. It
                            // is awaited before the canvas is read.
                            await this.YTCursorManager.PrintDrawYTChart((ulong)wFormImageCont.DataLength, (ulong)wFormImageCont.DataStart, sampleReadCount, allSampleCnt, this, cToken);

                            // nextPos passes the previous slice's ImageWidth, and 0 for the first
                            // slice.
                            this.YTCursorManager.DrawYTOptionsForPDF(nextPos);

                            // sampleReadCount runs ahead by each slice, so the next slice is told
                            // how many samples come before it.
                            sampleReadCount += wFormImageCont.DataLength;

                            // ページ番号表示
                            DrawPageNo(currentPageNo, pdf.Pages.Count, currentContentNo);

                            // 物理位置を算出
                            var currentObjMap = pdf.ObjectNumMap.PageMaps[currentPageNo];
                            int imgObjNum = currentObjMap.ImageObjNums[currentContentNo];
                            // The canvas now holds this slice, which is encoded under the object
                            // number reserved for this content.
                            WriteImageObject(currentImageContent, imgObjNum);

                            // 次のコンテンツの準備
                            nextPos = currentImageContent.ImageWidth;

                            // MoveNextContent clears the canvas, so the next slice starts on an
                            // empty canvas.
                            MoveNextContent();
                            cToken.ThrowIfCancellationRequested();
                        }

                        cToken.ThrowIfCancellationRequested();
                    }
                    #endregion

                    #region "注釈記録 描画"
                    // Pages remain only when the waveform loop stopped at a non-waveform image,
                    // that is, at the footer images laid out earlier.
                    if (currentPageNo < pdf.Pages.Count)
                    {
                        CanvasRenderTarget sendImage = null;

                        AnnotationInfo footerInfo = this.mainViewModel.SetFooterInfoSaisei();

                        Omniace.ViewModels.Sheet sheetConfig = this.mainViewModel.SheetSettingReplay;

                        if (footerInfo != null)
                        {
                            if ((footerInfo.Ordering[0] != AnnotationInfo.AnnotationType.Off)
                                || (footerInfo.Ordering[1] != AnnotationInfo.AnnotationType.Off)
                                || (footerInfo.Ordering[2] != AnnotationInfo.AnnotationType.Off))
                            {
                                lock (this.YTCursorManager.PrintLock)
                                {
                                    for (int index = 0; index < footerInfo.Ordering.Length; index++)
                                    {
                                        AnnotationInfo.AnnotationType type = footerInfo.Ordering[index];
                                        switch (type)
                                        {
                                            case AnnotationInfo.AnnotationType.Text:
                                                // Footerの文字
                                                sendImage = RAPrinter.DrawTextForPrint(0.8f, footerInfo.Text, Constant.PrintHeaderHeight, false);
                                                // Each annotation either joins the current footer
                                                // image or, when it won't fit, first flushes that
                                                // image, matching the split chosen during layout.
                                                WriteAnnotationImage(sendImage);
                                                break;

                                            case AnnotationInfo.AnnotationType.ChannelNameCenter:
                                                // チャンネル名
                                                if (sheetConfig != null)
                                                {
                                                    sendImage = RAPrinter.DrawChannelNameListForPrint(0.8f, sheetConfig, Constant.PrintHeaderHeight, false);

                                                    WriteAnnotationImage(sendImage);
                                                }
                                                break;

                                            case AnnotationInfo.AnnotationType.ChannelNameZeroPosition:
                                                // チャンネル名 (ゼロ位置)
                                                if (sheetConfig != null)
                                                {
                                                    sendImage = RAPrinter.DrawChannelNameZeroPositionForPrint(0.8f, sheetConfig, Constant.PrintHeaderHeight, false);
                                                    WriteAnnotationImage(sendImage);
                                                }
                                                break;

                                            case AnnotationInfo.AnnotationType.Scale:
                                                // スケール
                                                (List<Channel>[] chs, int repNum) = RAPrinter.MakeChannelSetForGraph(sheetConfig);

                                                List<Channel> oneChannels = new List<Channel>();

                                                for (int i = 0; i < repNum; i++)
                                                {
                                                    oneChannels.Clear();
                                                    for (int j = 0; j < chs.Length; j++)
                                                    {
                                                        if (chs[j].Count > i)
                                                        {
                                                            oneChannels.Add(chs[j][i]);
                                                        }
                                                    }
                                                    sendImage = RAPrinter.DrawYAxisForOneRow(0.8f, oneChannels, Constant.PrintYTChartHeight, false);
                                                    WriteAnnotationImage(sendImage);

                                                    // Stops the remaining rows once every page has been
                                                    // written.
                                                    if (pdf.Pages.Count <= currentPageNo)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                            case AnnotationInfo.AnnotationType.Off:
                                                // 印刷しない
                                                break;
                                        }
                                        sendImage?.Dispose();
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    #region "Footer"
                    // Writes the footer image still pending after the last annotation, and steps
                    // through any remaining contents to the end.
                    while (currentPageNo < pdf.Pages.Count)
                    {
                        while (currentContentNo < pdf.Pages[currentPageNo].Contents.Count)
                        {
                            // Footer
                            currentPdfStructureObj = pdf.Pages[currentPageNo].Contents[currentContentNo];
                            // Contents that are not footer images are stepped over without being
                            // written.
                            if (currentPdfStructureObj is PdfDocumentStructure.PdfPageInfo.FooterImageContent footerImageContent)
                            {
                                // ページ番号表示
                                DrawPageNo(currentPageNo, pdf.Pages.Count, currentContentNo);

                                // 物理位置を算出
                                var currentObjMap = pdf.ObjectNumMap.PageMaps[currentPageNo];
                                int imgObjNum = currentObjMap.ImageObjNums[currentContentNo];
                                WriteImageObject(footerImageContent, imgObjNum);
                            }

                            // 次のコンテンツの準備
                            MoveNextContent();
                            if (currentPageNo == pdf.Pages.Count)
                            {
                                break;
                            }
                        }
                    }
                    #endregion

                    // --Write out xref table--
                    WriteXrefAndTrailer();

                    // StoreAsync commits the buffered bytes to the file stream, and FlushAsync
                    // then flushes the stream.
                    await writer.StoreAsync();
                    await writer.FlushAsync();

                    // 注釈画像を印刷用画像へ転送し、はみ出る場合は出力してから次のコンテンツへ進む
                    void WriteAnnotationImage(CanvasRenderTarget annotationImage)
                    {
                        // Checks cancellation for each annotation, and does nothing once the
                        // cursor is past the last page.
                        cToken.ThrowIfCancellationRequested();
                        if (currentPageNo >= pdf.Pages.Count)
                        {
                            return;
                        }

                        PdfDocumentStructure.PdfPageInfo.FooterImageContent footerImgContent;
                        // Acts only when the cursor rests on a footer image. The fit test compares
                        // the canvas fill PrintYtXpos plus the new height with that image's
                        // ImageWidth, the dot count fixed at layout time.
                        if ((footerImgContent = (pdf.Pages[currentPageNo].Contents[currentContentNo] as PdfDocumentStructure.PdfPageInfo.FooterImageContent)) != null)
                        {
                            if (annotationImage.Bounds.Height + YTCursorManager.PrintYtXpos > footerImgContent.ImageWidth)
                            {
                                DrawPageNo(currentPageNo, pdf.Pages.Count, currentContentNo);

                                // 物理位置を算出
                                int footerObjNum = pdf.ObjectNumMap.PageMaps[currentPageNo].ImageObjNums[currentContentNo];
                                // The full footer image is written, and MoveNextContent clears the
                                // canvas and resets PrintYtXpos, so the annotation copied below
                                // lands at the top of the next footer image.
                                WriteImageObject(footerImgContent, footerObjNum);

                                // 次のコンテンツ
                                MoveNextContent();
                            }

                            // Bufferに送り用
                            CopyImage2OutputPrintTmpCanvas(annotationImage);
                        }
                    }

                    // 次のコンテンツへ進む (グリッドは続けて出力し、ページ末なら次ページへ)
                    void MoveNextContent()
                    {
                        // 用紙クリア
                        ClearPageImage();

                        // Grid
                        currentContentNo++;
                        // The fillers that follow are written at once, each from a cleared canvas
                        // with only the page number drawn. The main loops therefore only ever see
                        // waveform, header and footer images.
                        while (currentContentNo < pdf.Pages[currentPageNo].Contents.Count)
                        {
                            PdfDocumentStructure.PdfPageInfo.PageContent marginContent = pdf.Pages[currentPageNo].Contents[currentContentNo];
                            if (!(marginContent is PdfDocumentStructure.PdfPageInfo.MarginImageContent))
                            {
                                break; // グリッド以外は処理外
                            }

                            ClearPageImage();
                            PdfDocumentStructure.PdfPageInfo.MarginImageContent marginImg = marginContent as PdfDocumentStructure.PdfPageInfo.MarginImageContent;

                            // 用紙に印刷範囲の左から何ページ目かを表示
                            DrawPageNo(currentPageNo, pdf.Pages.Count, currentContentNo);

                            // 物理位置を算出
                            int marginObjNum = pdf.ObjectNumMap.PageMaps[currentPageNo].ImageObjNums[currentContentNo];
                            WriteImageObject(marginImg, marginObjNum);

                            currentContentNo++;
                        }

                        // ページ末に達した場合は次ページへ
                        if (currentContentNo >= pdf.Pages[currentPageNo].Contents.Count)
                        {
                            // Stepping to a new page hands the manager's printed sample count to
                            // AnnotationAdjustSampleCount and calls StartChMarkPrint before the
                            // next page's first content.
                            currentPageNo++;
                            currentContentNo = 0;

                            YTCursorManager.AnnotationAdjustSampleCount = YTCursorManager.PrintTotalSampleCount;
                            YTCursorManager.StartChMarkPrint();
                        }
                    }

                    // テキスト出力を記録する
                    void WriteText(string text)
                    {
                        // ASCII gives one byte per character, which the offset arithmetic relies
                        // on. Characters outside ASCII would be replaced with '?', so non-ASCII
                        // text must already be hex-encoded, as EncodeTextForPdf does.
                        byte[] data = Encoding.ASCII.GetBytes(text);
                        writer.WriteBytes(data);
                        currentOffset += data.Length;
                    }

                    // オブジェクトをPDFに書き込む
                    void WriteObject(int objNum, string body)
                    {
                        // The offset is recorded before the bytes are written, so it points at the
                        // 'N 0 obj' line that the xref entry must reference.
                        objectOffsets[objNum] = currentOffset; // 物理位置記録
                        byte[] bytes = Encoding.ASCII.GetBytes($"{objNum} 0 obj\n{body}\nendobj\n");
                        writer.WriteBytes(bytes);
                        currentOffset += bytes.Length; // 物理位置
                    }

                    // Infoオブジェクトにドキュメント情報を記録
                    void WriteInfoObject()
                    {
                        PdfDocumentStructure.PdfDocumentInfo info = pdf.PdfDocInfo;

                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("<<");

                        // Each entry is present only for a non-empty value, and its string is
                        // written as a UTF-16BE hex string.
                        if (!string.IsNullOrEmpty(info.Title))
                            sb.AppendLine("/Title " + EncodeTextForPdf(info.Title));

                        if (!string.IsNullOrEmpty(info.Subject))
                            sb.AppendLine("/Subject " + EncodeTextForPdf(info.Subject));

                        if (!string.IsNullOrEmpty(info.Keywords))
                            sb.AppendLine("/Keywords " + EncodeTextForPdf(info.Keywords));

                        if (!string.IsNullOrEmpty(info.Author))
                            sb.AppendLine("/Author " + EncodeTextForPdf(info.Author));

                        if (!string.IsNullOrEmpty(info.Creator))
                            sb.AppendLine("/Creator " + EncodeTextForPdf(info.Creator));

                        if (!string.IsNullOrEmpty(info.Producer))
                            sb.AppendLine("/Producer " + EncodeTextForPdf(info.Producer));

                        // Dates are written as literal strings in PDF date form and are left out
                        // when null.
                        string creationDateStr = FormatPdfDateTime(info.CreationDate);
                        if (creationDateStr != null)
                            sb.AppendLine("/CreationDate (" + creationDateStr + ")");

                        string modDateStr = FormatPdfDateTime(info.ModDate);
                        if (modDateStr != null)
                            sb.AppendLine("/ModDate (" + modDateStr + ")");

                        sb.AppendLine(">>");

                        // Infoオブジェクトを出力
                        WriteObject(pdf.ObjectNumMap.InfoObjNum, sb.ToString());
                    }

                    // Catalog (Root) オブジェクト
                    void WriteCatalogObject()
                    {
                        int rootObjNum = pdf.ObjectNumMap.RootObjNum;
                        int pagesObjNum = pdf.ObjectNumMap.PagesObjNum;

                        // The catalog's only entry is the reference to the page tree, for example
                        // '<< /Type /Catalog /Pages 3 0 R >>'.
                        string rootContent = "<< /Type /Catalog " +
                                             $"/Pages {pagesObjNum} 0 R >>";

                        WriteObject(rootObjNum, rootContent);
                    }

                    // Pagesオブジェクトを記録
                    void WritePagesObject()
                    {
                        int pagesObjNum = pdf.ObjectNumMap.PagesObjNum;
                        // Kids lists each page object in page order, for example '4 0 R 9 0 R' in
                        // the two-page numbering example.
                        string kidsStr = string.Join(" ", pdf.ObjectNumMap.PageMaps.Select(pm => $"{pm.PageObjNum} 0 R"));
                        string pagesContent = $"<< /Type /Pages " +
                                              $"/Count {pdf.Pages.Count} " +
                                              $"/Kids [ {kidsStr} ] >>";

                        WriteObject(pagesObjNum, pagesContent);
                    }

                    // 各Pageオブジェクトの記録
                    void WritePageObjects()
                    {
                        int parentPagesObjNum = pdf.ObjectNumMap.PagesObjNum;

                        foreach (var pageMap in pdf.ObjectNumMap.PageMaps)
                        {
                            // 画像 XObject list
                            string imageXObjsStr = string.Join(" ", pageMap.ImageObjNums.Select((objNum, index) => $"/Im{index + 1} {objNum} 0 R"));

                            // フォント リソース list
                            string fontsStr = string.Join(" ", pageMap.TextObjNums.Select((objNum, index) => $"/F{index + 1} {objNum} 0 R"));

                            // Each image becomes /Im1, /Im2 and so on in content order, matching
                            // the names WriteContentStreams uses. Empty groups are left out, which
                            // gives '<< >>' for a page with no resources.
                            string resourceStr = "<< ";
                            if (pageMap.ImageObjNums.Count > 0)
                            {
                                resourceStr += $"/XObject << {imageXObjsStr} >> ";
                            }
                            if (pageMap.TextObjNums.Count > 0)
                            {
                                resourceStr += $"/Font << {fontsStr} >> ";
                            }
                            resourceStr += ">>";

                            double pageWidthMm = 0;
                            if (pdf.Pages.Count == 1)
                            {
                                if (pdf.PrintPaper.PageSize.Type == Paper.TypeEnum.RecordingPaper)
                                {
                                    // --1ページの記録紙の場合は内容に合わせた用紙幅--
                                    pageWidthMm = pdf.PrintPaper.Margin.Left + pdf.PrintPaper.Margin.Right;

                                    // A one-page recording-paper layout has no fillers, so its
                                    // width is the left and right margins plus the placed widths:
                                    // 10 + 9 plus 300 mm of images gives 319 mm.
                                    foreach (var content in pdf.Pages[0].Contents)
                                    {
                                        if (content is PdfDocumentStructure.PdfPageInfo.ImageContent img)
                                        {
                                            pageWidthMm += img.Width;
                                        }
                                    }
                                }
                                else
                                {
                                    //通常
                                    pageWidthMm = pdf.PrintPaper.PageSize.Width;
                                }
                            }
                            else
                            {
                                pageWidthMm = pdf.PrintPaper.PageSize.Width;
                            }

                            // The MediaBox is written in points with two decimals and invariant
                            // culture, so no comma decimal separator can enter the file. A4 gives
                            // [0 0 841.89 595.28].
                            string mediaBox = FormattableString.Invariant($"[0 0 {Mm2Pt(pageWidthMm):F2} {Mm2Pt(pdf.PrintPaper.PageSize.Height):F2}]");
                            string pageContent = $"<< /Type /Page " +
                                                 $"/Parent {parentPagesObjNum} 0 R " +
                                                 $"/Contents {pageMap.ContentsObjNum} 0 R " +
                                                 $"/Resources {resourceStr} " +
                                                 $"/MediaBox {mediaBox} >>";

                            WriteObject(pageMap.PageObjNum, pageContent);
                        }
                    }

                    // 印刷用画像にページ番号を描画
                    void DrawPageNo(int pageNo, int totalPages, int contentNo)
                    {
                        // Does nothing when page numbers are turned off.
                        if (this.PageNoAlignment == PageNoAlignmentEnum.OFF)
                        {
                            return;
                        }

                        // --現在の横位置 (画像) --
                        float currentPageXPos = 0f;
                        float totalDrawPageXPos = 0f;

                        // currentPageXPos sums the dot widths of the images before the cursor's
                        // content, and totalDrawPageXPos sums those of the whole page, so the
                        // drawing routine can place the number relative to the current image. On a
                        // page with images of 100, 900 and 500 dots and the cursor on the third,
                        // they are 1000 and 1500.
                        if (pageNo < pdf.Pages.Count)
                        {
                            for (int j = 0; j < pdf.Pages[pageNo].Contents.Count; j++)
                            {
                                if (pdf.Pages[pageNo].Contents[j] is PdfDocumentStructure.PdfPageInfo.ImageContent)
                                {
                                    PdfDocumentStructure.PdfPageInfo.ImageContent img = pdf.Pages[pageNo].Contents[j] as PdfDocumentStructure.PdfPageInfo.ImageContent;
                                    if (j < currentContentNo)
                                    {
                                        currentPageXPos += img.ImageWidth;
                                    }
                                    totalDrawPageXPos += img.ImageWidth;
                                }
                            }
                        }

                        lock (this.YTCursorManager.PrintLock)
                        {
                            using (var ds = this.pageImage.CreateDrawingSession())
                            {
                                // The page number passed is the cursor page counted from 1, and
                                // the alignment enum is converted to the drawing routine's own
                                // type by numeric value.
                                RAPrinter.DrawPageNoForPDF(ds, currentPageNo + 1, totalPages, (RAPrinter.PrintPageNumberType)this.PageNoAlignment, this.PageNoRow, currentPageXPos, totalDrawPageXPos, 0.8f);
                            }
                        }
                    }

                    // 各ページのコンテンツストリームを記録
                    void WriteContentStreams()
                    {
                        Encoding enc = Encoding.ASCII;

                        // Pages and page maps are paired by position, which holds because both
                        // lists were built in the same page order.
                        foreach (var (page, pageMap) in pdf.Pages.Zip(pdf.ObjectNumMap.PageMaps, (p, m) => (p, m)))
                        {
                            // 各ページのコンテンツストリーム作成
                            StringBuilder contentsBuilder = new StringBuilder();
                            int localImgIndex = 1;  // Im1, Im2, ... 用
                            int localTxtIndex = 1;  // F1, F2, ... 用

                            foreach (PdfDocumentStructure.PdfPageInfo.PageContent content in page.Contents)
                            {
                                // Each image is drawn by saving the graphics state, mapping the
                                // unit square to Width × Height points at X, Y with a cm matrix,
                                // painting the XObject, then restoring. A 100 × 190 mm image at
                                // 10, 10 mm becomes '283.46 0 0 538.58 28.35 28.35 cm'.
                                if (content is PdfDocumentStructure.PdfPageInfo.ImageContent img)
                                {
                                    // 変換
                                    contentsBuilder.AppendLine(FormattableString.Invariant($"q\n{Mm2Pt(img.Width):F2} 0 0 {Mm2Pt(img.Height):F2} {Mm2Pt(img.X):F2} {Mm2Pt(img.Y):F2} cm"));
                                    contentsBuilder.AppendLine($"/Im{localImgIndex} Do\nQ");

                                    localImgIndex++;
                                }
                                else if (content is PdfDocumentStructure.PdfPageInfo.TextContent txt)
                                {
                                    // Text is set inside BT and ET with the page-local font name,
                                    // a Td offset in points and an escaped literal string.
                                    contentsBuilder.AppendLine("BT");
                                    contentsBuilder.AppendLine($"/F{localTxtIndex} {txt.FontSize} Tf");
                                    contentsBuilder.AppendLine($"{Mm2Pt(txt.X)} {Mm2Pt(txt.Y)} Td");
                                    contentsBuilder.AppendLine("(" + EscapePdfString(txt.Text) + ") Tj");
                                    contentsBuilder.AppendLine("ET");

                                    localTxtIndex++;
                                }
                            }

                            string finalContentStr = contentsBuilder.ToString();
                            byte[] finalContentBytes = enc.GetBytes(finalContentStr);

                            // Length is the exact byte count of the stream body, including the
                            // line breaks that AppendLine inserts.
                            string header = $"<< /Length {finalContentBytes.Length} >>\nstream\n";
                            string footer = "endstream\n";

                            // 先オブジェクトの物理位置を記録
                            objectOffsets[pageMap.ContentsObjNum] = currentOffset;

                            // The offset was recorded before this header, so the xref entry points
                            // at the object line.
                            byte[] headerBytes = enc.GetBytes($"{pageMap.ContentsObjNum} 0 obj\n{header}");
                            writer.WriteBytes(headerBytes);
                            currentOffset += headerBytes.Length;

                            writer.WriteBytes(finalContentBytes);
                            currentOffset += finalContentBytes.Length;

                            byte[] footerBytes = enc.GetBytes(footer + "endobj\n");
                            writer.WriteBytes(footerBytes);
                            currentOffset += footerBytes.Length;
                        }
                    }

                    // 画像 XObject 出力
                    void WriteImageObject(PdfDocumentStructure.PdfPageInfo.ImageContent img, int objNum)
                    {
                        // The offset is recorded first. The canvas is read as ImageHeight columns
                        // by ImageWidth rows, turned into ImageHeight rows of ImageWidth RGB
                        // pixels, deflated, and written as an 8-bit DeviceRGB image. A 400 × 1000
                        // image is 1,200,000 raw bytes before compression.
                        objectOffsets[objNum] = currentOffset;

                        Encoding enc = Encoding.ASCII;

                        // 画像データサイズ (RGB)
                        int rawLength = (int)img.ImageHeight * (int)img.ImageWidth * 3;

                        // 印刷用画像からRGBデータを取得
                        CopyPixelsToRgbBuffer(pageImage, 0, 0, (int)img.ImageHeight, (int)img.ImageWidth);

                        // RGBデータを圧縮
                        int compLength = CompressRgbBuffer(rgbBuffer, rawLength);

                        // The header's /Length is the compressed size, not the raw size.
                        string header = $"{objNum} 0 obj\n" +
                                        $"<< /Type /XObject /Subtype /Image " +
                                        $"/Width {img.ImageWidth} " +
                                        $"/Height {img.ImageHeight} " +
                                        $"/ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /FlateDecode " +
                                        $"/Length {compLength} >>\n" +
                                        $"stream\n";

                        byte[] headerBytes = enc.GetBytes(header);
                        writer.WriteBytes(headerBytes);
                        currentOffset += headerBytes.Length;

                        // GetBuffer exposes the stream's whole backing array, which can be longer
                        // than its data, so only the first compLength bytes are wrapped and
                        // written.
                        IBuffer ibuf = compressData.GetBuffer().AsBuffer(0, compLength);
                        writer.WriteBuffer(ibuf);
                        currentOffset += compLength;

                        // 封じ
                        byte[] footerBytes = enc.GetBytes("\nendstream\nendobj\n");
                        // The newline before endstream lies outside /Length, which PDF accepts as
                        // the end-of-line marker ahead of endstream.
                        writer.WriteBytes(footerBytes);
                        currentOffset += footerBytes.Length;
                    }

                    // レンダーターゲットの指定された範囲を回転してRGBバッファに取得
                    void CopyPixelsToRgbBuffer(CanvasRenderTarget target, int x, int y, int w, int h)
                    {
                        // Reads the region eight rows at a time. Canvas column col becomes output
                        // row w − 1 − col, and the canvas row becomes the output column, so the
                        // canvas's vertical axis runs left to right across the PDF image. With w =
                        // 3 and h = 2, pixel (col 0, row 1) lands at row 2, column 1, byte offset
                        // (2 × 2 + 1) × 3 = 15.
                        int getH = h;
                        int getW = w;

                        for (int rowOffset = 0; rowOffset < h; rowOffset += 8)
                        {
                            int getHSize = Math.Min(8, h - rowOffset);
                            // GetPixelColors returns getHSize rows of w colours, one row after
                            // another, hence the index blockRow × w + col.
                            Color[] colors = target.GetPixelColors(x, y + rowOffset, w, getHSize);

                            for (int blockRow = 0; blockRow < getHSize; blockRow++)
                            {
                                for (int col = 0; col < w; col++)
                                {
                                    int flippedCol = getW - 1 - col;
                                    int colorIndex = blockRow * w + col;
                                    var color = colors[colorIndex];

                                    int actualY = rowOffset + blockRow;
                                    int flippedIndex = (flippedCol * getH + actualY) * 3;

                                    rgbBuffer[flippedIndex] = color.R;
                                    rgbBuffer[flippedIndex + 1] = color.G;
                                    rgbBuffer[flippedIndex + 2] = color.B;
                                }
                            }
                        }
                    }

                    // RGBデータを圧縮し、圧縮後の長さを返す
                    int CompressRgbBuffer(byte[] rawData, int length)
                    {
                        // 圧縮データの初期化
                        deflater.Reset();

                        // 圧縮後のデータ格納するメモリストリーム
                        compressData.SetLength(0);
                        // Truncating and rewinding the shared stream discards the previous image's
                        // bytes, so the returned length covers this image only.
                        compressData.Position = 0;

                        // コンテンツデータをZlibの形式で圧縮する
                        using (var zl = new DeflaterOutputStream(compressData, deflater))
                        {
                            zl.IsStreamOwner = false; // close後もメモリストリームを使い続ける
                            zl.Write(rawData, 0, length);
                            // Finish writes the remaining deflate data and the zlib trailer before
                            // the length is read.
                            zl.Finish();
                        }

                        return (int)compressData.Length;
                    }

                    // xref テーブルと trailer を記録
                    void WriteXrefAndTrailer()
                    {
                        Encoding enc = Encoding.ASCII;

                        // 物理位置: xref table開始位置
                        long xrefOffset = currentOffset;

                        writer.WriteBytes(enc.GetBytes("xref\n"));
                        currentOffset += enc.GetByteCount("xref\n");

                        // The table has one subsection starting at object 0, holding one entry per
                        // written object plus free entry 0. With 12 objects it reads '0 13'.
                        writer.WriteBytes(enc.GetBytes($"0 {objectOffsets.Count + 1}\n"));
                        currentOffset += enc.GetByteCount($"0 {objectOffsets.Count + 1}\n");

                        // Each entry is exactly 20 bytes including the space before the newline,
                        // as the PDF xref format requires.
                        writer.WriteBytes(enc.GetBytes("0000000000 65535 f \n"));
                        currentOffset += enc.GetByteCount("0000000000 65535 f \n");

                        for (int i = 1; i <= objectOffsets.Count; i++)
                        {
                            // Entries are looked up by number from 1 upward. A number never
                            // written throws here, and the write then ends as Failed through the
                            // catch below.
                            long position = objectOffsets[i];
                            // The offset is zero-padded to ten digits, so 15 becomes '0000000015
                            // 00000 n '.
                            string line = $"{position:D10} 00000 n \n";
                            writer.WriteBytes(enc.GetBytes(line));

                            currentOffset += enc.GetByteCount(line);
                        }

                        // startxref carries the byte offset of the 'xref' keyword, recorded before
                        // the table was written.
                        string trailer = "trailer\n" +
                                         $"<< /Size {objectOffsets.Count + 1} " +
                                         $"/Root {pdf.ObjectNumMap.RootObjNum} 0 R " +
                                         $"/Info {pdf.ObjectNumMap.InfoObjNum} 0 R" +
                                         ">>\n" +
                                         "startxref\n" +
                                         $"{xrefOffset}\n" +
                                         "%%EOF\n";

                        // 書き込み
                        writer.WriteBytes(enc.GetBytes(trailer));
                        currentOffset += enc.GetByteCount(trailer);
                    }

                    // 印刷用Canvasクリア
                    void ClearPageImage()
                    {
                        // 用紙初期化
                        lock (this.YTCursorManager.PrintLock)
                        {
                            // Clearing to white and zeroing PrintYtXpos together let the next
                            // content start from an empty canvas filled from row 0.
                            using (CanvasDrawingSession ds = pageImage.CreateDrawingSession())
                            {
                                ds.Clear(Colors.White);
                            }
                            // PrintのX位置管理をリセット
                            this.YTCursorManager.PrintYtXpos = 0;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation, from any ThrowIfCancellationRequested or from the awaited chart
                // drawing, ends the write as Canceled; whatever was already written to the file is
                // left in place.
                return PDFOutput.ResultTypeEnum.Canceled;
            }

            //エラー処理
            catch (Exception err)
            {
                // Other failures append the message and stack trace to ErrorText, which keeps its
                // earlier entries.
                this.ErrorText += err.Message + Environment.NewLine + err.StackTrace + Environment.NewLine;
                return PDFOutput.ResultTypeEnum.Failed;
            }
            return PDFOutput.ResultTypeEnum.Successed;
        }

        /// <summary>
        /// 画像の出力
        /// </summary>
        /// <param name="image">出力画像</param>
        /// <returns>Task</returns>
        public async Task OutputCanvasRenderTarget(CanvasRenderTarget image)
        {
        }

        /// <summary>
        /// PDFテキスト文字列 (UTF-16BE, BOM付き16進) に変換
        /// </summary>
        internal static string EncodeTextForPdf(string input)
        {
            // A null or empty value becomes the empty hex string '<>'.
            if (string.IsNullOrEmpty(input))
                return "<>"; // 空文字ならそのまま

            // UTF-16BEに変換
            byte[] utf16beBytes = Encoding.BigEndianUnicode.GetBytes(input);

            // BOM(Byte Order Mark)をつける：値は FE FF
            byte[] withBom = new byte[] { 0xFE, 0xFF }.Concat(utf16beBytes).ToArray();

            // 16進文字列に変換して<>で囲む
            StringBuilder sb = new StringBuilder();
            // Each byte becomes two uppercase hex digits after the FE FF byte order mark, so 'AB'
            // gives <FEFF00410042>.
            sb.Append('<');
            foreach (byte b in withBom)
            {
                sb.AppendFormat("{0:X2}", b);
            }
            sb.Append('>');

            return sb.ToString();
        }

        /// <summary>
        /// PDFの日付形式に変換
        /// </summary>
        internal static string FormatPdfDateTime(DateTime? dt)
        {
            if (!dt.HasValue)
                return null;

            DateTime dtVal = dt.Value;

            string offsetStr;
            // UTC times end in Z, local times carry the local offset as +HH'mm' or -HH'mm', and
            // times of unspecified kind get no offset.
            if (dtVal.Kind == DateTimeKind.Utc)
            {
                offsetStr = "Z";
            }
            else if (dtVal.Kind == DateTimeKind.Local)
            {
                TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(dtVal);
                // Custom TimeSpan formats drop the sign, so the sign is added by hand: an offset
                // of minus five and a half hours gives -05'30'.
                offsetStr = string.Format("{0}{1:hh}'{1:mm}'", offset < TimeSpan.Zero ? "-" : "+", offset);
            }
            else
            {
                offsetStr = "";
            }

            // The result is D: followed by the 14-digit stamp from year to second, then the
            // offset.
            return string.Format("D:{0:yyyyMMddHHmmss}{1}", dtVal, offsetStr);
        }

        /// <summary>
        /// PDF文字列リテラル用のエスケープ
        /// </summary>
        internal static string EscapePdfString(string text)
        {
            // Backslashes are doubled first, so the backslashes added before the parentheses are
            // not doubled again; 'a(b)' becomes 'a\(b\)'.
            return text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }
        #endregion
    }
}
