/*
 * Reads print header, annotation and footer text from a settings file into the print view model.
 * The three loaders take the same steps. Each looks up fileName in folderPath, opens it through
 * Profile and reads two values from the Print section, the markup and its Bk counterpart. It then
 * copies them into a markup property on this view model and a Bk property on GraphSetting_Monitor.
 * Every path returns 0, so callers learn the outcome only from those properties.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Graphics;
using Windows.Graphics.Imaging;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.System;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Microsoft.Graphics.Canvas;
using MathNet.Numerics;
using Omniace.Models;
using Omniace.UserControls;
using Windows.Devices.Portable;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using System.IO.Compression;
using Microsoft.Toolkit.Uwp.UI.Controls;

namespace Omniace.ViewModels
{
    // Header, annotation and footer loaders written against another product's Profile API (a path constructor,
    // GetProfileString) and markup fields (PrintHeaderMarkup, GraphSetting.PrintHeaderMarkupBk …) that exist
    // nowhere. The loaders the callers need are the ones in MainPageViewModel.LoadPrintFile.cs (filling the Print*ViewModel
    // text lists), now under these names. Moved here from MainPageViewModel.Navigation.cs and left out of the build.
    public partial class MainPageViewModel
    {
        /// <summary>
        /// ヘッダーファイルを開いて存在するかチェックします。
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="tartget"></param>
        public async Task<int> LoadGUISettingPrintHeaderFile(StorageFolder folderPath, string fileName, int tartget, StorageFolder secondFolderPath)
        {
            // Any exception, including a missing file from GetFileAsync, lands in the catch below,
            // which clears both properties so no value from an earlier load remains.
            try
            {
                // Only folderPath is searched for the file.
                StorageFile headerFile = await folderPath.GetFileAsync(fileName);

                Profile file = new Profile(headerFile.Path);

                string strTemp = file.GetProfileString("Print", "Header");
                string strTemp2 = file.GetProfileString("Print", "HeaderBk");

                // The Bk value is taken only when the main value is present, so the pair is always
                // set together. For example, an empty Header with a non-empty HeaderBk still gives
                // two empty strings.
                if (string.IsNullOrEmpty(strTemp) == false)
                {
                    PrintHeaderMarkup = strTemp;

                    if (string.IsNullOrEmpty(strTemp2) == false)
                        GraphSetting_Monitor.PrintHeaderMarkupBk = strTemp2;
                    else
                        GraphSetting_Monitor.PrintHeaderMarkupBk = "";
                }
                else
                {
                    PrintHeaderMarkup = "";
                    GraphSetting_Monitor.PrintHeaderMarkupBk = "";
                }
            }
            catch (Exception)
            {
                PrintHeaderMarkup = "";
                GraphSetting_Monitor.PrintHeaderMarkupBk = "";
            }

            return 0;
        }

        /// <summary>
        /// アノテーションファイルを開いて存在するかチェックします。
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="tartget"></param>
        public async Task<int> LoadGUISettingPrintAnnotationFile(StorageFolder folderPath, string fileName, int tartget, StorageFolder secondFolderPath)
        {
            try
            {
                StorageFile attachedFile = await folderPath.GetFileAsync(fileName);

                // ファイル読み込み
                Profile file = new Profile(attachedFile.Path);


                string strTemp = file.GetProfileString("Print", "Annotation");
                string strTemp2 = file.GetProfileString("Print", "AnnotationBk");

                // Same pairing rule as the header loader: a missing Annotation value clears
                // AnnotationBk even when the file holds one.
                if (string.IsNullOrEmpty(strTemp) == false)
                {
                    PrintAnnotationMarkup = strTemp;

                    if (string.IsNullOrEmpty(strTemp2) == false)
                        GraphSetting_Monitor.PrintAnnotationMarkupBk = strTemp2;
                    else
                        GraphSetting_Monitor.PrintAnnotationMarkupBk = "";
                }
                else
                {
                    PrintAnnotationMarkup = "";
                    GraphSetting_Monitor.PrintAnnotationMarkupBk = "";
                }
            }
            catch (Exception)
            {
                // A missing file or an error while reading leaves both annotation properties
                // empty.
                PrintAnnotationMarkup = "";
                GraphSetting_Monitor.PrintAnnotationMarkupBk = "";
            }

            return 0;
        }

        /// <summary>
        /// フッターファイルを開いて存在するかチェックします。
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="tartget"></param>
        public async Task<int> LoadGUISettingPrintFooterFile(StorageFolder folderPath, string fileName, int tartget, StorageFolder secondFolderPath)
        {
            try
            {
                StorageFile footerFile = await folderPath.GetFileAsync(fileName);

                Profile file = new Profile(footerFile.Path);

                string strTemp = file.GetProfileString("Print", "Footer");
                string strTemp2 = file.GetProfileString("Print", "FooterBk");
                
                // A missing Footer clears FooterBk as well. FooterBk is copied only when Footer
                // has text, and an empty or missing FooterBk then becomes an empty string rather
                // than null.
                if (string.IsNullOrEmpty(strTemp) == false)
                {
                    PrintFooterMarkup = strTemp;
                    
                    if (string.IsNullOrEmpty(strTemp2) == false)
                        GraphSetting_Monitor.PrintFooterMarkupBk = strTemp2;
                    else
                        GraphSetting_Monitor.PrintFooterMarkupBk = "";
                }
                else
                {
                    PrintFooterMarkup = "";
                    GraphSetting_Monitor.PrintFooterMarkupBk = "";
                }
            }
            catch (Exception)
            {
                PrintFooterMarkup = "";
                GraphSetting_Monitor.PrintFooterMarkupBk = "";
            }

            return 0;
        }
    }
}
