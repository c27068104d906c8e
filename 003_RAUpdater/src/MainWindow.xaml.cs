/*
 * Drives a full-screen, topmost WPF updater that updates installed application files, FPGA images,
 * a UI app package, a device driver and a batch step, and reports progress in a scrolling text box
 * and a log file. The constructor reads RAUpdater.ini, then either waits for a button or starts
 * the worker at once when any command-line argument is given (module-update mode). The worker
 * thread runs UpdaterThread, which calls Update. Update runs each enabled step in a fixed order,
 * reaching local applications through SocketIF connections and the OS through Updater and child
 * processes. All UI changes made from the worker go through helpers that marshal onto the
 * Dispatcher, and a shutdown button appears when the work ends.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.VisualBasic;
using Microsoft.Win32;

namespace RAUpdater
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    /// 
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Created once in the constructor and started at most once, either by the constructor in
        /// module-update mode or by a button click. A Thread cannot be started twice, which is why
        /// both buttons are hidden before Start is called.
        /// </summary>
        Thread thUpdater = null;
        /// <summary>
        /// Text of the on-screen message box. DisplayMsg keeps it to the last 20 lines, using
        /// giMsgLineCounter to count lines until that limit is reached.
        /// </summary>
        StringBuilder gstbMsg;
        int giMsgLineCounter;
        /// <summary>
        /// Folder of the running executable. The updater's own Sys, UIF and Driver payload folders
        /// and RAUpdater.ini are all looked up under it.
        /// </summary>
        String gstrCurDir = String.Empty;
        /// <summary>
        /// Connection to RACentral on 127.0.0.1. It is shared by the startup log write, both FPGA
        /// steps, RAFilesUpdate and OSShutdown, and its connected state when OSShutdown runs
        /// decides how shutdown happens.
        /// </summary>
        SocketIF gclCentralIF = null;
        /// <summary>
        /// Connection to RAPrinterIF. It is used only by the printer FPGA step and is disconnected
        /// right after that step.
        /// </summary>
        SocketIF gclPrtIF = null;
        Updater gclUpdater = null;
        /// <summary>
        /// Port strings and printer device IDs that Update reads from the installed system's ini
        /// files. The port strings are passed directly to SocketIF.Connect.
        /// </summary>
        tRAUpdater gtRAUpdater;
        /// <summary>
        /// Version strings built by DisplayVersion in the constructor and repeated in the log at
        /// the start of Update.
        /// </summary>
        String gstCurrentVersion = String.Empty;
        String gstUpdaterVersion = String.Empty;
        /// <summary>
        /// Settings from RAUpdater.ini, or the struct constructor's defaults when any value fails
        /// to read.
        /// </summary>
        tUpdaterIniFileParameters gtUpdaterParameters;
        /// <summary>
        /// One entry per slot, sized from uiMaxSlot. Index i holds the module in slot i + 1 and is
        /// filled by SocketIF.GetModuleInfo at the start of ModuleFPGAUpdate.
        /// </summary>
        tModuleInfoParameters[] gtModuleInfo;
        /// <summary>
        /// True when the program starts with at least one command-line argument. It selects the
        /// ModuleUpdateFunction ini section, the installed FPGA\IO folder and version skipping for
        /// module images, turns off the date check and starts the update without a click.
        /// </summary>
        bool gbModuleUpdateMode = false;

        /// <summary>
        /// Per-slot module data. uiVer packs major in bits 16-23, minor in bits 8-15 and revision
        /// in bits 0-7, so ModuleFPGAUpdate reads 0x020103 as 2.1.3.
        /// </summary>
        public struct tModuleInfoParameters
        {
            public uint uiID;
            public uint uiVer;
        }

        /// <summary>
        /// Updater settings loaded by ReadUpdaterParameters. The b-prefixed flags switch each step
        /// of Update on or off, and dUpdateableDate is the earliest clock date that CheckDateTime
        /// leaves unchanged.
        /// </summary>
        private struct tUpdaterIniFileParameters
        {
            public string stRAFolder;
            public uint uiANDVenderID;
            public uint uiRADeviceID;
            public uint uiMaxSlot;
            public uint uiRACentralPort;
            public uint uiPrinterAppPort;
            public uint uiPrinterInternalDevID;
            public bool bUpdatePrinterFPGA;
            public bool bUpdateModuleFPGA;
            public bool bUpdateBaseBoardFPGA;
            public bool bUpdateRAFiles;
            public bool bUpdateRAUIF;
            public bool bUpdateRADriver;
            public bool bUpdateBatFile;
            public DateTime dUpdateableDate;

            /// <summary>
            /// The int argument is never read; it only selects this constructor instead of the
            /// implicit parameterless one, which would leave strings null, numbers zero and flags
            /// false. Here every update flag starts true, so these defaults enable every step.
            /// </summary>
            public tUpdaterIniFileParameters(int a)
            {
                stRAFolder = "C:\\AND\\RA\\";
                uiANDVenderID = 0x1872;
                uiRADeviceID = 0x004A;
                uiMaxSlot = 9;
                uiRACentralPort = 3000;
                uiPrinterAppPort = 6000;
                uiPrinterInternalDevID = 0x0dbc0014;
                bUpdatePrinterFPGA = true;
                bUpdateModuleFPGA = true;
                bUpdateBaseBoardFPGA = true;
                bUpdateRAFiles = true;
                bUpdateRAUIF = true;
                bUpdateRADriver = true;
                bUpdateBatFile = true;
                dUpdateableDate = DateTime.ParseExact("20231001", "yyyyMMdd", null);
            }

        }

        /// <summary>
        /// Values that Update reads from the installed RA.ini and RAPrinter.ini. The ports are kept
        /// as strings because they are passed straight to SocketIF.Connect.
        /// </summary>
        private struct tRAUpdater
        {
            public string stRACntPort;
            public string stRAPrtPort;
            public uint uiRAInPrtDevID;
            public uint uiRAExPrtDevID;

            /// <summary>
            /// As with the other struct, the int argument is not read and only selects this
            /// overload.
            /// </summary>
            public tRAUpdater(int a)
            {
                stRACntPort = "3000";
                stRAPrtPort = "6000";
                uiRAInPrtDevID = 0x0DbC0014;
                uiRAExPrtDevID = 0x0dbc0015;

            }

        }

        //Declare new delegate type.
        private delegate void DisplayMsgDelegate(String instMsg, bool inbDump);
        /// <summary>
        /// Delegate types matching the UI helpers, so that each helper can re-invoke itself through
        /// Dispatcher.Invoke.
        /// </summary>
        private delegate void ProgressStatusBarDelegate(bool inbStart);
        private delegate void PromptShutdownDelegate(String instMsg, bool inbWarning);

        /// <summary>
        /// Order matters here. The working directory is set before the ini is read, and the
        /// parameters are read before gtModuleInfo is sized from uiMaxSlot and before
        /// DisplayVersion uses stRAFolder. Every field the worker touches is created before the
        /// thread can start.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            this.WindowStyle = WindowStyle.None;
            this.WindowState = WindowState.Maximized;
            this.Topmost = true;

            txtbShutdownMsg.Visibility = System.Windows.Visibility.Hidden;
            btnShutdown.Visibility = System.Windows.Visibility.Hidden;

            String[] vCommandArgs = Environment.GetCommandLineArgs();
            // args[0] is the program path, so gstrCurDir is its folder. Making it the current
            // directory lets relative paths resolve there even when the program is launched from
            // elsewhere.
            gstrCurDir = Path.GetDirectoryName(vCommandArgs[0]);
            // Any extra argument, whatever its value, switches to module-update mode; the
            // arguments are not read any further.
            if (vCommandArgs.Length != 1)
            {
                gbModuleUpdateMode = true;
            }

            Environment.CurrentDirectory = gstrCurDir;

            gtUpdaterParameters = new tUpdaterIniFileParameters(0);
            // The returned bool is not checked. On failure the defaults from the previous line
            // remain, with every update flag true.
            ReadUpdaterParameters(ref gtUpdaterParameters, gbModuleUpdateMode);
            gtModuleInfo = new tModuleInfoParameters[gtUpdaterParameters.uiMaxSlot];

            giMsgLineCounter = 0;
            gstbMsg = new StringBuilder();
            gclCentralIF = new SocketIF();
            gclPrtIF = new SocketIF();
            gclUpdater = new Updater();
            // The parameterless struct constructor is used, so every field starts null or zero.
            // Update assigns the ports and the internal printer ID before they are used.
            gtRAUpdater = new tRAUpdater();

            DisplayVersion(ref gstCurrentVersion, ref gstUpdaterVersion, gbModuleUpdateMode);

            // The thread receives a boxed bool: true runs Update, and false only reports a cancel.
            thUpdater = new Thread(new ParameterizedThreadStart(UpdaterThread));
            if (gbModuleUpdateMode)
            {
                btnDriveUpdate.Visibility = System.Windows.Visibility.Hidden;
                btnCancelUpdate.Visibility = System.Windows.Visibility.Hidden;
                // In module-update mode the update starts immediately, with no user choice.
                thUpdater.Start(true);
            }

        }

        /// <summary>
        /// Only a started thread is aborted and joined, because Join throws ThreadStateException on
        /// an Unstarted thread.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {

            if (thUpdater.ThreadState != System.Threading.ThreadState.Unstarted)
            {
                thUpdater.Abort();
                thUpdater.Join();

            }
        }

        /// <summary>
        /// One handler serves both buttons, and the sender's Name decides the mode, so any button
        /// not named btnDriveUpdate acts as a cancel. Both buttons are hidden first so a second
        /// click cannot call Start on the same Thread, which would throw.
        /// </summary>
        private void BtnUpdate_Click(object sender, RoutedEventArgs e)
        {
            Button clickButton = (Button)sender;
            bool bNormalUpdate = false;
            btnDriveUpdate.Visibility = System.Windows.Visibility.Hidden;
            btnCancelUpdate.Visibility = System.Windows.Visibility.Hidden;
            if (clickButton.Name == "btnDriveUpdate")
            {
                bNormalUpdate = true;
            }
            thUpdater.Start(bNormalUpdate);
        }

        /// <summary>
        /// Called from the worker. Off the UI thread it re-invokes itself through
        /// Dispatcher.Invoke, which is synchronous, so the worker waits until the controls are
        /// updated. Only a warning recolours the text; otherwise the colour set in XAML stays.
        /// </summary>
        private void PromptShutdown(String instMsg, bool inbWarning)
        {
            if (this.Dispatcher.CheckAccess() == false)
            {
                this.Dispatcher.Invoke(new PromptShutdownDelegate(PromptShutdown), new object[] { instMsg, inbWarning });

            }
            else
            {

                txtbShutdownMsg.Text = instMsg;
                if (inbWarning)
                {
                    txtbShutdownMsg.Foreground = new SolidColorBrush(Colors.Yellow);
                }
                txtbShutdownMsg.Visibility = System.Windows.Visibility.Visible;
                btnShutdown.Visibility = System.Windows.Visibility.Visible;
            }
        }
        /// <summary>
        /// Uses the same marshalling pattern. true shows the bar in indeterminate, animated mode;
        /// false stops the animation but leaves the bar visible.
        /// </summary>
        private void ProgressStatusBar(bool inbStart)
        {
            if (this.Dispatcher.CheckAccess() == false)
            {
                this.Dispatcher.Invoke(new ProgressStatusBarDelegate(ProgressStatusBar), new object[] { inbStart });

            }
            else
            {

                if (inbStart)
                {
                    prgUpdateStatusBar.Visibility = System.Windows.Visibility.Visible;
                    prgUpdateStatusBar.IsIndeterminate = true;
                }
                else
                {
                    prgUpdateStatusBar.IsIndeterminate = false;
                }
            }
        }


        /// <summary>
        /// Default overload, under which every message is also written to the log file.
        /// </summary>
        private void DisplayMsg(String instMsg)
        {
            DisplayMsg(instMsg, true);
        }

        /// <summary>
        /// Marshals to the UI thread, optionally appends a timestamped line to the log file, then
        /// adds the message to the on-screen buffer.
        /// </summary>
        private void DisplayMsg(String instMsg, bool inbDump)
        {
            if (this.Dispatcher.CheckAccess() == false)
            {
                this.Dispatcher.Invoke(new DisplayMsgDelegate(DisplayMsg), new object[] { instMsg, inbDump });
            }
            else
            {
                if (inbDump)
                {
                    DateTime nowDateAndTime = DateTime.Now;

                    string strAdd = nowDateAndTime.ToString() + " : " + instMsg + Environment.NewLine;

                    // The log goes under the installed system folder, not the updater's. The Log
                    // folder must already exist, since AppendAllText creates only the file.
                    System.IO.File.AppendAllText(gtUpdaterParameters.stRAFolder + "Log\\Updatelog.txt", strAdd);
                }
                gstbMsg.Append(instMsg + Environment.NewLine);

                // Keeps a rolling window of 20 lines. The counter grows to 20, and after that each
                // new line removes the oldest one. For example, the 21st message finds the counter
                // at 20, so the first line is cut and 20 lines remain.
                if (giMsgLineCounter >= 20)
                {
                    gstbMsg.Remove(0, gstbMsg.ToString().IndexOf(Environment.NewLine) + Environment.NewLine.Length);
                }
                else
                {
                    giMsgLineCounter++;
                }
                txtbMsgWindow.Text = gstbMsg.ToString();
            }
        }

        /// <summary>
        /// Runs on the worker when the cancel button was pressed. It logs the cancel and shows the
        /// shutdown prompt in the normal colour.
        /// </summary>
        private void CancelUpdate()
        {
            string vstrMsg = "Cancel to update.";
            DisplayMsg(vstrMsg);
            PromptShutdown(vstrMsg, false);
        }

        /// <summary>
        /// Updates each slot's module FPGA over the RACentral socket. It reads module IDs and
        /// versions, finds a matching .rbf file for each slot, skips modules that are already
        /// current when in module-update mode, then starts each update and polls it until it
        /// finishes. Slots are handled one after another. A slot that fails makes the result false,
        /// but the loop still moves on to the next slot. Empty slots and slots with no matching
        /// file are only reported and do not fail the result.
        /// </summary>
        private bool ModuleFPGAUpdate(SocketIF inSocket)
        {
            bool bResult = true;
            string[] vrbfPath = new string[gtUpdaterParameters.uiMaxSlot];
            string[] arrRbfPath = new string[0];
            int iFPGAUpdateStatus = 0;
            int iFPGAUpdateStatus_Pre = 0;
            int i = -1;

            if (inSocket.IsConnected() == false)
            {
                DisplayMsg("Socket to RACentral has not been connected.");
                return false;
            }

            // Fills gtModuleInfo for uiMaxSlot slots. A negative return ends the whole step.
            if (inSocket.GetModuleInfo(ref gtModuleInfo, gtUpdaterParameters.uiMaxSlot) < 0)
            {
                DisplayMsg("Fail to get Module Info.");
                return false;
            }
            try
            {
                // Module-update mode takes images from the installed FPGA\IO folder at a fixed
                // path; normal mode uses the updater's own Sys\FPGA\IO payload. Subfolders are
                // searched in both cases.
                if (gbModuleUpdateMode)
                {
                    arrRbfPath = Directory.GetFiles("C:\\AND\\RA\\FPGA\\IO", "*", SearchOption.AllDirectories);
                }
                else
                {
                    arrRbfPath = Directory.GetFiles(gstrCurDir + "\\Sys\\FPGA\\IO", "*", SearchOption.AllDirectories);
                }

            }
            catch
            {
                DisplayMsg("Fail to get Module FPGA file.");
                return false;
            }


            // The slot index i is zero-based, while messages and socket calls use i + 1.
            for (i = 0; i < gtUpdaterParameters.uiMaxSlot; i++)
            {
                if (arrRbfPath.Length != 0)
                {
                    vrbfPath[i] = "";
                    // Files are tried in enumeration order and the first .rbf whose prefix matches
                    // wins. If two images match one module type, directory order decides which is
                    // used.
                    for (int index = 0; index < arrRbfPath.Length; index++)
                    {
                        // Each path is normalised in place, so later slots scan the
                        // already-normalised array.
                        arrRbfPath[index] = Path.GetFullPath(arrRbfPath[index]);
                        if (Path.GetExtension(arrRbfPath[index]) == ".rbf")
                        {
                            // The file name is the last backslash-separated segment, and the
                            // module type is its text before the first underscore.
                            string[] pathName = arrRbfPath[index].Split('\\');
                            if (pathName.Length > 1)
                            {
                                string[] fileName = pathName[pathName.Length - 1].Split('_');
                                if (fileName.Length > 1)
                                {
                                    // A file belongs to a slot when the text before its first
                                    // underscore equals "RA30-" followed by 100 + the module ID,
                                    // or the ID itself from 100 up. For example, ID 5 gives
                                    // "RA30-105", ID 12 gives "RA30-112" and ID 240 gives
                                    // "RA30-240". An empty slot has ID 0, giving "RA30-100".
                                    string currextModuleType = "RA30-" + (gtModuleInfo[i].uiID < 100 ? gtModuleInfo[i].uiID + 100 : gtModuleInfo[i].uiID);
                                    if (fileName[0] == currextModuleType)
                                    {
                                        vrbfPath[i] = arrRbfPath[index];
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // An empty path means no file matched. ID 0 is reported as an empty slot, and
                    // any other ID as a module without an image.
                    if (vrbfPath[i] == "")
                    {
                        if (gtModuleInfo[i].uiID == 0)
                        {
                            DisplayMsg("Slot" + (i + 1) + " " + "There is not Insert.");
                        }
                        else
                        {
                            DisplayMsg("Slot" + (i + 1) + " " + "There is not FPGA file.");
                        }
                    }
                    else
                    {
                        // Version checking applies only in module-update mode; normal mode always
                        // writes the image it found.
                        if (gbModuleUpdateMode)
                        {
                            bool noUpdateRequired = true;

                            //check Module FPGA Version
                            var splitPath = Regex.Split(vrbfPath[i], "_v");
                            if (splitPath.Length >= 2)
                            {
                                string[] vrbfVersion = splitPath[1].Split('.');

                                if (vrbfVersion.Length >= 4)
                                {
                                    uint fpgaMajor = uint.Parse(vrbfVersion[0]);
                                    uint fpgaMinor = uint.Parse(vrbfVersion[1]);
                                    uint fpgaRevision = uint.Parse(vrbfVersion[2]);

                                    // Compares the packed module version field by field: major,
                                    // then minor, then revision. Example: module 0x020003 (2.0.3)
                                    // against file version 2.1.0 has equal majors and minor 0 < 1,
                                    // so the slot is updated. A newer or identical module keeps
                                    // noUpdateRequired true, and the slot is skipped.
                                    if ((gtModuleInfo[i].uiVer & 0xff0000) >> 16 > fpgaMajor)
                                    {
                                        noUpdateRequired = true;
                                    }
                                    else if ((gtModuleInfo[i].uiVer & 0xff0000) >> 16 < fpgaMajor)
                                    {
                                        noUpdateRequired = false;
                                    }
                                    else if ((gtModuleInfo[i].uiVer & 0x00ff00) >> 8 > fpgaMinor)
                                    {
                                        noUpdateRequired = true;
                                    }
                                    else if ((gtModuleInfo[i].uiVer & 0x00ff00) >> 8 < fpgaMinor)
                                    {
                                        noUpdateRequired = false;
                                    }
                                    else if ((gtModuleInfo[i].uiVer & 0x0000ff) > fpgaRevision)
                                    {
                                        noUpdateRequired = true;
                                    }
                                    else if ((gtModuleInfo[i].uiVer & 0x0000ff) < fpgaRevision)
                                    {
                                        noUpdateRequired = false;
                                    }

                                    if (noUpdateRequired) //No update required
                                    {
                                        DisplayMsg("Slot" + (i + 1) + " " + "There is no update required. ");
                                        continue;
                                    }
                                }
                            }

                        }

                        try
                        {
                            // Only the file name is shown. If building this message throws, the
                            // slot is skipped without changing the result.
                            DisplayMsg("Slot" + (i + 1) + " " + Path.GetFileName(vrbfPath[i]) + " is used for updating.");
                        }
                        catch
                        {
                            continue;
                        }
                        // Starts the update for slot i + 1. Success here only means the job has
                        // started; its progress comes from the polling below.
                        if (inSocket.DevelopFPGAUpdate(i + 1, vrbfPath[i]) == false)
                        {
                            DisplayMsg("Slot" + (i + 1) + " " + "FPGA cannot be updated.");
                            bResult = false;
                        }
                        else
                        {
                            // -1 never equals a reported state, so the first status received is
                            // always shown.
                            iFPGAUpdateStatus_Pre = -1;
                            // Polls once a second until it reads status 0 (done), a negative
                            // status or a failed status read. States 1 to 4 are shown once each as
                            // they change, and any other value is neither shown nor ends the loop.
                            while (true)
                            {
                                Thread.Sleep(1000);
                                if (inSocket.GetFPGAUpdateStatus(ref iFPGAUpdateStatus, i + 1) == false)
                                {
                                    DisplayMsg("Slot" + (i + 1) + " " + "Fail to get FPGA update status.");
                                    bResult = false;
                                    break;
                                }
                                if (iFPGAUpdateStatus < 0)
                                {
                                    DisplayMsg("Slot" + (i + 1) + " " + "Error occurs while FPGA updatig.");
                                    bResult = false;
                                    break;
                                }
                                if (iFPGAUpdateStatus_Pre != iFPGAUpdateStatus)
                                {
                                    if (iFPGAUpdateStatus == 1)
                                    {
                                        DisplayMsg("Slot" + (i + 1) + " " + "Reading FPGA file.");
                                    }
                                    else if (iFPGAUpdateStatus == 2)
                                    {
                                        DisplayMsg("Slot" + (i + 1) + " " + "Erasing.");
                                    }
                                    else if (iFPGAUpdateStatus == 3)
                                    {
                                        DisplayMsg("Slot" + (i + 1) + " " + "Writing.");
                                    }
                                    else if (iFPGAUpdateStatus == 4)
                                    {
                                        DisplayMsg("Slot" + (i + 1) + " " + "Verifying.");
                                    }
                                    else if (iFPGAUpdateStatus == 0)
                                    {
                                        DisplayMsg("Slot" + (i + 1) + " " + "Updating is done.");
                                        break;
                                    }
                                    iFPGAUpdateStatus_Pre = iFPGAUpdateStatus;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reported once per slot, because this check sits inside the slot loop.
                    DisplayMsg("There is not Module FPGA file.");
                }
            }
            return bResult;
        }

        /// <summary>
        /// Writes the base-board image using the same start-and-poll sequence as ModuleFPGAUpdate,
        /// with the first .rbf found under the updater's Sys\FPGA\Main folder. Unlike the module
        /// step, the result starts false and becomes true only when status 0 is reported. A missing
        /// file, a refused start or a polling error all return false.
        /// </summary>
        private bool BaseFPGAUpdate(SocketIF inSocket)
        {
            bool bResult = false;
            String vrbfPath = String.Empty;
            String[] arrRbfPath = new String[0];
            int iFPGAUpdateStatus = 0;
            int iFPGAUpdateStatus_Pre = 0;
            // -1 is passed where ModuleFPGAUpdate passes a slot number from 1 to uiMaxSlot, and it
            // never changes.
            int i = -1;

            if (inSocket.IsConnected() == false)
            {
                DisplayMsg("Socket to RACentral has not been connected.");
                return false;
            }

            try
            {
                arrRbfPath = Directory.GetFiles(gstrCurDir + "\\Sys\\FPGA\\Main", "*", SearchOption.AllDirectories);
            }
            catch
            {
                DisplayMsg("Fail to get base board FPGA file.");
                return false;
            }

            if (arrRbfPath.Length != 0)
            {
                // The first .rbf in enumeration order is used; no name matching is done here.
                for (int index = 0; index < arrRbfPath.Length; index++)
                {
                    arrRbfPath[index] = Path.GetFullPath(arrRbfPath[index]);
                    if (Path.GetExtension(arrRbfPath[index]) == ".rbf")
                    {
                        vrbfPath = arrRbfPath[index];
                        break;
                    }
                }
                if (vrbfPath == String.Empty)
                {
                    DisplayMsg("There is not FPGA file.");
                }
                else
                {
                    try
                    {
                        DisplayMsg(Path.GetFileName(vrbfPath) + " is used for updating.");
                    }
                    catch
                    {
                        return false;
                    }
                    if (inSocket.DevelopFPGAUpdate(i, vrbfPath) == false)
                    {
                        DisplayMsg("Base FPGA cannot be updated.");
                    }
                    else
                    {
                        iFPGAUpdateStatus_Pre = -1;
                        while (true)
                        {
                            Thread.Sleep(1000);
                            if (inSocket.GetFPGAUpdateStatus(ref iFPGAUpdateStatus, i) == false)
                            {
                                DisplayMsg("Fail to get FPGA update status.");
                                break;
                            }
                            if (iFPGAUpdateStatus < 0)
                            {
                                DisplayMsg("Error occurs while FPGA updatig.");
                                break;
                            }
                            if (iFPGAUpdateStatus_Pre != iFPGAUpdateStatus)
                            {
                                if (iFPGAUpdateStatus == 1)
                                {
                                    DisplayMsg("Reading FPGA file.");
                                }
                                else if (iFPGAUpdateStatus == 2)
                                {
                                    DisplayMsg("Erasing.");
                                }
                                else if (iFPGAUpdateStatus == 3)
                                {
                                    DisplayMsg("Writing.");
                                }
                                else if (iFPGAUpdateStatus == 4)
                                {
                                    DisplayMsg("Verifying.");
                                }
                                else if (iFPGAUpdateStatus == 0)
                                {
                                    DisplayMsg("Updating is done.");
                                    bResult = true;
                                    break;
                                }
                                iFPGAUpdateStatus_Pre = iFPGAUpdateStatus;
                            }
                        }
                    }
                }
            }
            else
            {
                DisplayMsg("There is not FPGA file.");
            }
            return bResult;
        }

        /// <summary>
        /// Updates the printer FPGA through the printer application socket. It finds the first .rpd
        /// image and asks for the list of connected printers. For each printer whose device ID
        /// matches the target, it force-closes the printer, opens it, starts the write and polls
        /// the status. The return value comes from the last matching printer handled, so results
        /// from earlier printers are overwritten.
        /// </summary>
        private bool PrtFPGAUpdate(SocketIF inSocket, UInt32 inuiTargetDeviceID)
        {
            bool bResult = false;
            string vrpdPath = String.Empty;
            String[] arrRPath = new String[0];
            int i;
            SocketIF.tDetectPtrCmdAck tDetectPtrCmdAck = new SocketIF.tDetectPtrCmdAck(0);

            try
            {
                arrRPath = Directory.GetFiles(gstrCurDir + "\\Sys\\FPGA\\Printer", "*", SearchOption.AllDirectories);
            }
            catch
            {
                DisplayMsg("Fail to get printer FPGA file.");
                return false;
            }

            if (arrRPath.Length != 0)
            {
                for (int index = 0; index < arrRPath.Length; index++)
                {
                    arrRPath[index] = Path.GetFullPath(arrRPath[index]);
                    if (Path.GetExtension(arrRPath[index]) == ".rpd")
                    {
                        vrpdPath = arrRPath[index];
                        break;
                    }
                }
            }
            if (vrpdPath == string.Empty)
            {
                DisplayMsg("There is not Printer FPGA file.");
                return false;
            }

            try
            {
                DisplayMsg(Path.GetFileName(vrpdPath) + " is used for updating.");
            }
            catch
            {
                return false;
            }

            // A negative return, or a count of zero printers, ends the step with false.
            if (inSocket.DetectPtrCmd(ref tDetectPtrCmdAck) < 0 || tDetectPtrCmdAck.iPrtNumber <= 0)
            {
                DisplayMsg("Fail to detect printer.");
                bResult = false;
            }
            else
            {
                for (i = 0; i < tDetectPtrCmdAck.iPrtNumber; i++)
                {

                    // sDevID holds text, so the low byte of the target ID is compared as a decimal
                    // string: 0x0dbc0014 & 0xff is 0x14, which gives "20". Printers with other IDs
                    // are skipped without a message.
                    if (tDetectPtrCmdAck.sDevID[i] == (inuiTargetDeviceID & 0xff).ToString())
                    {
                        DisplayMsg("Detect printer:" + tDetectPtrCmdAck.sSerialNumber[i] + ".");
                        // Force-close, open, then start the write. The first step that fails is
                        // reported and sets this printer's result false.
                        if (inSocket.ForcePrtCloseCmd() < 0)
                        {
                            DisplayMsg("Fail force to close " + tDetectPtrCmdAck.sSerialNumber[i] + ".");
                            bResult = false;
                        }
                        else if (inSocket.OpenPrtCmd(true, tDetectPtrCmdAck.sSerialNumber[i]) < 0)
                        {
                            DisplayMsg("Fail to open " + tDetectPtrCmdAck.sSerialNumber[i] + ".");
                            bResult = false;
                        }
                        else
                        {
                            SocketIF.tDrivePrtFPGAUpdateCmdAck tDrivePrtFPGAUpdateCmdAck = new SocketIF.tDrivePrtFPGAUpdateCmdAck(0);
                            if (inSocket.PrtFPGAUpdateCmd(vrpdPath, ref tDrivePrtFPGAUpdateCmdAck) < 0)
                            {
                                DisplayMsg("Fail to drive task of writing FPGA file to " + tDetectPtrCmdAck.sSerialNumber[i] + ".");
                                bResult = false;
                            }
                            else
                            {
                                SocketIF.tReadPrtFPGAUpdateStatusCmdAck tStatus = new SocketIF.tReadPrtFPGAUpdateStatusCmdAck(0);
                                SocketIF.enPrtFPGAUpdateStatus enPrtFPGAUpdateStatus_pre = SocketIF.enPrtFPGAUpdateStatus.Idle;
                                UInt32 uiCount = 0;
                                // Polls every 500 ms. Complete or RetryComplete counts only when
                                // the status ID equals the ID returned by PrtFPGAUpdateCmd. Read,
                                // Erase and Write are shown once per change and never count toward
                                // the timeout. Any error status ends the loop, whatever its ID.
                                while (true)
                                {
                                    Thread.Sleep(500);
                                    // Only the contents of tStatus are examined after this read.
                                    inSocket.ReadPrtFPGAUpdateStatusCmd(ref tStatus);
                                    if (tStatus.uiID == tDrivePrtFPGAUpdateCmdAck.uiID && tStatus.uiStatus == (uint)SocketIF.enPrtFPGAUpdateStatus.Complete)
                                    {
                                        DisplayMsg("Success to upate FPGA file to " + tDetectPtrCmdAck.sSerialNumber[i] + ".");
                                        bResult = true;
                                        break;
                                    }
                                    else if (tStatus.uiID == tDrivePrtFPGAUpdateCmdAck.uiID && tStatus.uiStatus == (uint)SocketIF.enPrtFPGAUpdateStatus.RetryComplete)
                                    {
                                        DisplayMsg("Success to upate FPGA file to " + tDetectPtrCmdAck.sSerialNumber[i] + ". A retry occurred.");
                                        bResult = true;
                                        break;
                                    }
                                    else if (tStatus.uiStatus == (uint)SocketIF.enPrtFPGAUpdateStatus.Read ||
                                        tStatus.uiStatus == (uint)SocketIF.enPrtFPGAUpdateStatus.Erase ||
                                        tStatus.uiStatus == (uint)SocketIF.enPrtFPGAUpdateStatus.Write)
                                    {
                                        if ((uint)enPrtFPGAUpdateStatus_pre != tStatus.uiStatus)
                                        {
                                            DisplayMsg(((SocketIF.enPrtFPGAUpdateStatus)tStatus.uiStatus).ToString() + ".");
                                            enPrtFPGAUpdateStatus_pre = (SocketIF.enPrtFPGAUpdateStatus)tStatus.uiStatus;
                                        }
                                    }
                                    else if (tStatus.uiStatus == (uint)SocketIF.enPrtFPGAUpdateStatus.TimeoutError ||
                                        tStatus.uiStatus == (uint)SocketIF.enPrtFPGAUpdateStatus.Error ||
                                        tStatus.uiStatus == (uint)SocketIF.enPrtFPGAUpdateStatus.RetryExceededError ||
                                        tStatus.uiStatus == (uint)SocketIF.enPrtFPGAUpdateStatus.OtherHostConnectError)
                                    {
                                        DisplayMsg("Error to update Printer FPGA file. " + ((SocketIF.enPrtFPGAUpdateStatus)tStatus.uiStatus).ToString());
                                        bResult = false;
                                        break;
                                    }
                                    else
                                    {
                                        // Every other status counts as one poll, including Idle
                                        // and a completion carrying a different ID. The 101st such
                                        // poll ends the wait, after roughly 50 seconds of them.
                                        uiCount++;
                                        if (uiCount > 100)
                                        {
                                            DisplayMsg("Timeout to update FPGA file to " + tDetectPtrCmdAck.sSerialNumber[i] + ".");
                                            bResult = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Recursively copies instSrcDir into instDstDir, overwriting existing files. A failed file
        /// copy stores the code from Updater.ConvertExToCode and copying continues with the next
        /// file, so the code of the last failure is returned. A subfolder copy that returns a
        /// negative value stops the walk at once with -1.
        /// </summary>
        private int CopyDirectory(String instSrcDir, String instDstDir)
        {
            int iResult = 0;
            if (Directory.Exists(instDstDir) == false)
            {
                Directory.CreateDirectory(instDstDir);
                // Attributes are copied only when the destination folder is newly created; an
                // existing destination keeps its own.
                File.SetAttributes(instDstDir, File.GetAttributes(instSrcDir));
            }
            // Ensures a trailing separator so file and folder names can be appended by plain
            // concatenation.
            if (instDstDir[instDstDir.Length - 1] != Path.DirectorySeparatorChar)
                instDstDir += Path.DirectorySeparatorChar;

            foreach (String file in Directory.GetFiles(instSrcDir))
            {
                try
                {
                    File.Copy(file, instDstDir + Path.GetFileName(file), true);
                }
                catch (Exception ex)
                {
                    iResult = gclUpdater.ConvertExToCode(ex);
                }
            }

            foreach (String folder in Directory.GetDirectories(instSrcDir))
            {
                if (CopyDirectory(folder, instDstDir + Path.GetFileName(folder)) < 0)
                {
                    iResult = -1;
                    return iResult;
                }
            }
            return iResult;

        }

        /// <summary>
        /// Deletes instDir and everything in it, deepest folders first. A file that still cannot be
        /// deleted after four attempts is renamed with a "radlt_" prefix and marks the result -1; a
        /// later call removes such leftovers in its first pass. If the final Directory.Delete
        /// throws, its converted code replaces any earlier -1.
        /// </summary>
        private int DeleteDirectory(String instDir)
        {
            int iResult = 0;
            int iRetry = 0;
            int i = 0;
            string fileName = String.Empty;
            String[] arrDir;
            String[] arrRbfPath;

            arrDir = Directory.GetDirectories(instDir);
            foreach (String dirname in arrDir)
            {
                // A failing subfolder ends the call at once, leaving this folder and its remaining
                // subfolders in place.
                if ((iResult = DeleteDirectory(dirname)) < 0)
                {
                    return iResult;
                }
            }
            // Once the recursion has succeeded the subfolders are gone, so this list holds this
            // folder's own files.
            arrRbfPath = Directory.GetFiles(instDir, "*", SearchOption.AllDirectories);

            //file name change application
            for (i = 0; i < arrRbfPath.Length; i++)
            {
                arrRbfPath[i] = Path.GetFullPath(arrRbfPath[i]);

                // First pass: removes .exe and .dll files that carry the "radlt_" prefix from an
                // earlier rename. A failure marks the result -1 and the pass continues.
                if (Path.GetExtension(arrRbfPath[i]) == ".exe" || Path.GetExtension(arrRbfPath[i]) == ".dll")
                {
                    FileInfo fileInfo = new FileInfo(arrRbfPath[i]);
                    fileName = Path.GetFileName(arrRbfPath[i]);
                    if (fileName.IndexOf("radlt_") == 0)
                    {
                        try
                        {
                            fileInfo.Delete();
                        }
                        catch
                        {
                            iResult = -1;
                        }
                    }
                }
            }


            // Second pass over the same list. fileInfo.Exists skips the files the first pass
            // already removed.
            for (i = 0; i < arrRbfPath.Length; i++)
            {
                arrRbfPath[i] = Path.GetFullPath(arrRbfPath[i]);
                FileInfo fileInfo = new FileInfo(arrRbfPath[i]);
                if (fileInfo.Exists)
                {
                    // Deleting a read-only file throws, so the attribute is reset to Normal first.
                    if ((fileInfo.Attributes & FileAttributes.ReadOnly) ==
                        FileAttributes.ReadOnly)
                    {
                        fileInfo.Attributes = FileAttributes.Normal;
                    }

                    iRetry = 0;

                    // Makes up to four delete attempts one second apart. After the fourth failure
                    // the file is renamed in place and the loop moves on.
                    while (true)
                    {
                        try
                        {
                            fileInfo.Delete();
                            break;

                        }
                        catch
                        {
                            iRetry++;
                            if (iRetry > 3)
                            {
                                fileName = Path.GetFileName(arrRbfPath[i]);
                                // The new path is built from instDir, so the file stays in the
                                // folder being deleted, with the prefix added.
                                fileName = instDir + ("\\radlt_") + fileInfo.Name;
                                fileInfo.MoveTo(fileName);
                                iResult = -1;
                                break;
                            }
                            Thread.Sleep(1000);
                            continue;
                        }
                    }
                }
            }

            try
            {
                Directory.Delete(instDir, true);
            }
            catch (Exception ex)
            {
                iResult = gclUpdater.ConvertExToCode(ex);

            }

            return iResult;
        }

        /// <summary>
        /// Prepares a folder whose programs may still be in use. It recursively removes old
        /// "radlt_" files, renames each .exe and .dll to carry the prefix, and deletes every other
        /// file. On Windows a loaded executable or DLL can be renamed though not deleted, which
        /// frees the original names for the copy in RAFilesUpdate. Folders themselves are kept, and
        /// any failure sets -1 without stopping the walk.
        /// </summary>
        private int RenameExeFiles(String instDir)
        {
            int iResult = 0;
            int i = 0;
            String fileName = String.Empty;
            String[] arrDir = Directory.GetDirectories(instDir);
            String[] arrRbfPath;

            foreach (String dirname in arrDir)
            {
                if (RenameExeFiles(dirname) < 0)
                {
                    iResult = -1;
                }

            }
            // Old prefixed files are removed first so that the renames below do not collide with
            // existing names.
            arrRbfPath = Directory.GetFiles(instDir, "*", SearchOption.TopDirectoryOnly);
            for (i = 0; i < arrRbfPath.Length; i++)
            {
                arrRbfPath[i] = Path.GetFullPath(arrRbfPath[i]);
                FileInfo fileInfo = new FileInfo(arrRbfPath[i]);

                fileName = Path.GetFileName(arrRbfPath[i]);
                if (fileName.IndexOf("radlt_") == 0)
                {
                    try
                    {
                        fileInfo.Delete();
                    }
                    catch
                    {
                        iResult = -1;
                    }
                }
            }
            // The folder is listed again so the files just deleted are not visited.
            arrRbfPath = Directory.GetFiles(instDir, "*", SearchOption.TopDirectoryOnly);
            for (i = 0; i < arrRbfPath.Length; i++)
            {
                arrRbfPath[i] = Path.GetFullPath(arrRbfPath[i]);
                FileInfo fileInfo = new FileInfo(arrRbfPath[i]);

                if (Path.GetExtension(arrRbfPath[i]) == ".exe" || Path.GetExtension(arrRbfPath[i]) == ".dll")
                {
                    // Subfolders were handled by the recursion above, so only the files of
                    // instDir itself are renamed here.
                    fileName = instDir + ("\\radlt_") + fileInfo.Name;
                    try
                    {
                        fileInfo.MoveTo(fileName);
                    }
                    catch
                    {
                        iResult = -1;
                    }
                }
                else
                {
                    // Files other than programs are deleted; failures here are ignored and do not
                    // change the result.
                    try
                    {
                        fileInfo.Delete();
                    }
                    catch
                    {
                    }
                }
            }
            return iResult;
        }

        /// <summary>
        /// Replaces the installed system files with the updater's Sys payload in two phases. First,
        /// every top-level folder of stRAFolder except User, Temp and Log is cleared: deleted when
        /// the terminate request succeeds, or only prepared by RenameExeFiles when it reports
        /// failure. Then each top-level folder under gstrCurDir\Sys is copied into the folder of
        /// the same name under stRAFolder. A failed delete is only logged, while a failed rename or
        /// copy makes the result false.
        /// </summary>
        private bool RAFilesUpdate(SocketIF inSocket)
        {
            bool bResult = true;
            String vstrFolder = String.Empty;
            bool bRACntIsRun = false;
            int iRetry = 0;
            String[] arrDir = new String[0];
            int i = 0;

            bRACntIsRun = false;
            // A false return is taken to mean the system is still running, which switches the
            // clearing phase from delete to rename.
            if (inSocket.TerminateRASystem(false) == false)
            {
                bRACntIsRun = true;
            }

            // Fixed five-second wait after the terminate request, before any file is touched.
            Thread.Sleep(5000);

            vstrFolder = gtUpdaterParameters.stRAFolder;

            try
            {
                arrDir = Directory.GetDirectories(vstrFolder, "*", SearchOption.TopDirectoryOnly);
            }
            catch
            {
                DisplayMsg("There is not folder:" + vstrFolder + " which has RA files.");
                bResult = false;
                return bResult;
            }

            for (i = 0; i < arrDir.Length; i++)
            {
                // These comparisons match only when stRAFolder ends with a backslash, because
                // GetDirectories returns paths that begin with the folder exactly as given. This
                // if has no braces, so it governs the whole if/else that follows.
                if (arrDir[i] != gtUpdaterParameters.stRAFolder + "User" &&
                    arrDir[i] != gtUpdaterParameters.stRAFolder + "Temp" &&
                    arrDir[i] != gtUpdaterParameters.stRAFolder + "Log")


                    if (bRACntIsRun)
                    {
                        if (RenameExeFiles(arrDir[i]) < 0)
                        {
                            DisplayMsg("Fail to rename application file in " + arrDir[i] + ".");
                            bResult = false;
                        }
                    }
                    else
                    {
                        if (DeleteDirectory(arrDir[i]) < 0)
                        {
                            DisplayMsg("Fail to delete folder " + arrDir[i] + ".");
                        }
                    }
            }

            // Only the folders under Sys are copied; files lying directly in Sys are not.
            vstrFolder = gstrCurDir + "\\Sys";
            try
            {
                arrDir = Directory.GetDirectories(vstrFolder, "*", SearchOption.TopDirectoryOnly);
            }
            catch
            {
                DisplayMsg("There is not folder:" + vstrFolder + " which has RA updater files.");
                bResult = false;
                return bResult;
            }
            for (i = 0; i < arrDir.Length; i++)
            {
                vstrFolder = Path.GetFileName(arrDir[i]);
                vstrFolder = gtUpdaterParameters.stRAFolder + vstrFolder;

                iRetry = 0;

                // Makes up to six attempts one second apart, counting both a negative
                // CopyDirectory result and a thrown exception. Success leaves through the break
                // after the try. Once the attempts run out, only the exception path writes a
                // message.
                while (true)
                {
                    try
                    {
                        if (CopyDirectory(arrDir[i], vstrFolder) < 0)
                        {
                            iRetry++;
                            if (iRetry > 5)
                            {
                                bResult = false;
                                break;
                            }
                            Thread.Sleep(1000);
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        iRetry++;
                        if (iRetry > 5)
                        {
                            DisplayMsg("Fail to move " + arrDir[i] + " to " + vstrFolder + ". " + ex.ToString());
                            bResult = false;
                            break;
                        }
                        Thread.Sleep(1000);
                        continue;
                    }

                    break;
                }


            }

            return bResult;
        }

        /// <summary>
        /// Removes every occurrence of each given character; here it strips spaces from the package
        /// family name.
        /// </summary>
        private string RemoveChars(String s, char[] characters)
        {
            StringBuilder result = new StringBuilder(s);
            for (int i = 0; i < characters.Length; i++)
            {
                result.Replace(characters[i].ToString(), "");
            }
            return result.ToString();
        }
        /// <summary>
        /// Reinstalls the UI app package with three PowerShell runs on one Process object. The runs
        /// remove the installed package, run Add-AppDevPackage.ps1 from gstrCurDir\UIF, then list
        /// the package to find its family name. That name is used to write an Allow value under the
        /// current user's broadFileSystemAccess consent key. Each of the first two runs may take up
        /// to two minutes, and a timeout ends the method with false.
        /// </summary>
        private bool UpdateRAUIF()
        {
            bool bResult = true;
            bool bgetFamilyName = true;
            Process vProcess = new Process();
            string vstrPath = String.Empty;
            string vstrCmd = String.Empty;
            string vstrOutput = String.Empty;
            string vstrPackage = String.Empty;
            string vstrKey = String.Empty;

            try
            {
                vstrPath = gstrCurDir + "\\UIF\\Add-AppDevPackage.ps1";
                vstrPath = Path.GetFullPath(vstrPath);
            }
            catch
            {
                DisplayMsg("Fail to access " + vstrPath + ".");
                return false;
            }

            DisplayMsg("Uninstalling RAUIF.");
            vstrCmd = "Get-AppXpackage \"RA3100\" | Remove-AppxPackage";

            vProcess.StartInfo.FileName = "PowerShell.exe";
            vProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            vProcess.StartInfo.Arguments = vstrCmd;
            vProcess.Start();
            // 120000 ms is two minutes. WaitForExit returns false if the process is still running
            // at that point.
            bResult = vProcess.WaitForExit(120000);
            if (bResult == false)
            {
                DisplayMsg("Timeout to uninstall RAUIF.");
                bResult = false;
            }
            else
            {
                vProcess.Close();
                DisplayMsg("Success to uninstall RAUIF.");
                DisplayMsg("Installing RAUIF.");
                // Runs the script with PowerShell's call operator inside a single-quoted literal,
                // doubling any single quote in the path. For example, C:\it's\a.ps1 becomes &
                // 'C:\it''s\a.ps1'; exit.
                vstrCmd = "& '" + vstrPath.Replace("'", "''") + "'; exit";
                vProcess.StartInfo.FileName = "PowerShell.exe";
                vProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                vProcess.StartInfo.Arguments = vstrCmd;
                vProcess.Start();
                bResult = vProcess.WaitForExit(120000);
                if (bResult == false)
                {
                    DisplayMsg("Timeout to install RAUIF.");
                    bResult = false;
                }
                else
                {
                    vProcess.Close();
                    DisplayMsg("Success to install RAUIF.");
                    DisplayMsg("Being Setup RAUIF.");

                    bgetFamilyName = false;
                    vProcess.StartInfo.FileName = "PowerShell.exe";
                    // Redirecting output requires UseShellExecute false. The output is read to the
                    // end before WaitForExit, so a full pipe cannot block the child.
                    vProcess.StartInfo.UseShellExecute = false;
                    vProcess.StartInfo.RedirectStandardOutput = true;
                    vProcess.StartInfo.RedirectStandardInput = false;
                    vProcess.StartInfo.CreateNoWindow = true;
                    vProcess.StartInfo.Arguments = "Get-AppXpackage \"RA3100\"";
                    vProcess.Start();

                    vstrOutput = vProcess.StandardOutput.ReadToEnd();
                    vProcess.WaitForExit();

                    vProcess.Close();

                    StringReader sr = new StringReader(vstrOutput);

                    // Takes the first line that contains both "PackageFamilyName" and a colon. The
                    // name is the text after the first colon with all spaces removed, so
                    // "PackageFamilyName : Name_id" yields "Name_id".
                    while (sr.Peek() > -1)
                    {
                        vstrPackage = sr.ReadLine();
                        if (vstrPackage.IndexOf("PackageFamilyName") >= 0 && vstrPackage.IndexOf(":") >= 0)
                        {
                            vstrPackage = vstrPackage.Substring(vstrPackage.IndexOf(":") + 1);
                            vstrPackage = RemoveChars(vstrPackage, new char[] { ' ', });
                            bgetFamilyName = true;
                            break;
                        }
                    }
                    if (bgetFamilyName == false)
                    {
                        bResult = false;
                        DisplayMsg("There is not RAUIF package name which is made when RAUIF is installed.");
                    }
                    else
                    {
                        try
                        {
                            // CreateSubKey opens the key or creates it. Any exception while
                            // creating it or setting the value returns false at once.
                            vstrKey = "Software\\Microsoft\\Windows\\CurrentVersion\\CapabilityAccessManager\\ConsentStore\\broadFileSystemAccess\\" + vstrPackage;
                            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(vstrKey).SetValue("Value", "Allow", RegistryValueKind.String);
                        }
                        catch
                        {
                            bResult = false;
                            DisplayMsg("There is not RAUIF entry point. Installing RAUIF failed.");
                            return bResult;
                        }
                        DisplayMsg("Success to setup RAUIF parameters.");

                    }
                }
            }

            return bResult;
        }

        /// <summary>
        /// Uninstalls the driver matching the vendor and device IDs through Updater, then installs
        /// Driver\RADriver.inf from the updater folder. The install is attempted only when the
        /// uninstall does not return a negative value.
        /// </summary>
        private bool UpdateRADriver(UInt32 inuiVendID, UInt32 inuiDevceID)
        {
            bool bResult = true;
            string vstrPath = String.Empty;

            try
            {
                vstrPath = gstrCurDir + "\\Driver\\RADriver.inf";
                vstrPath = Path.GetFullPath(vstrPath);
            }
            catch
            {
                DisplayMsg("Fail to access " + vstrPath + ".");
                return false;
            }
            DisplayMsg("Uninstalling RA driver.");
            if (gclUpdater.UninstallDriver(inuiVendID, inuiDevceID) < 0)
            {
                bResult = false;
                DisplayMsg("Fail to uninstall RADriver.");

            }
            else
            {
                DisplayMsg("Installing RA driver.");
                if (gclUpdater.InstallDriver(vstrPath) < 0)
                {
                    bResult = false;
                    DisplayMsg("Fail to install RADriver.");
                }

            }
            return bResult;
        }

        /// <summary>
        /// Runs RAUpdater.bat from the updater folder hidden and with elevation, and waits for it.
        /// Any non-zero exit code, including a converted exception code, returns false.
        /// </summary>
        private bool UpdateBatFile()
        {
            bool bResult = true;
            string vstrPath = String.Empty;

            try
            {
                vstrPath = gstrCurDir + "\\RAUpdater.bat";
                if(LaunchBatFile(vstrPath, true, true) != 0)
                {
                    return false;
                }

            }
            catch
            {
                DisplayMsg("Fail to access " + vstrPath + ".");
                return false;
            }

            return bResult;
        }

        /// <summary>
        /// Starts the file through the shell with the "runas" verb, which asks Windows to run it
        /// elevated, and returns its exit code. Any exception, such as one from a declined
        /// elevation prompt, becomes a code via ConvertToErrorCode. Reading ExitCode without
        /// waiting throws while the process is still running, which also lands in the catch and
        /// gives -1.
        /// </summary>
        private int LaunchBatFile(String instName, bool inbHidden, bool inbWait)
        {
            int iRet = 0;
            try
            {
                Process _p = Process.Start(new ProcessStartInfo() { CreateNoWindow = inbHidden, FileName = instName, UseShellExecute = true, Verb = "runas" });
                if (inbWait)
                {
                    _p.WaitForExit();
                }
                iRet = _p.ExitCode;
                if(_p.ExitCode != 0)
                {
                    DisplayMsg("Fail to BatFile Number" + _p.ExitCode + ".");
                }

            }
            catch (Exception ex)
            {
                iRet = ConvertToErrorCode(ex);
            }
            return iRet;
        }

        /// <summary>
        /// Returns -1 unless the exception or its inner exception is a Win32Exception, in which
        /// case it returns that exception's ErrorCode negated.
        /// </summary>
        private int ConvertToErrorCode(Exception inexCode)
        {
            int iResult = -1;

            Win32Exception win32Ex = inexCode as Win32Exception;

            if (win32Ex == null)
                win32Ex = inexCode.InnerException as Win32Exception;

            if (win32Ex != null)
                iResult = -1 * win32Ex.ErrorCode;
            return iResult;
        }

        /// <summary>
        /// Fills a temporary copy from RAUpdater.ini and assigns it to intPrameters only when every
        /// read and conversion succeeds, so one bad value keeps all of the caller's values. Flags
        /// come from the ModuleUpdateFunction section in module-update mode and from UpdateFunction
        /// otherwise, with "false" as the default passed to GetValue.
        /// </summary>
        private bool ReadUpdaterParameters(ref tUpdaterIniFileParameters intPrameters, bool inbModuleUpdateMode)
        {
            bool bResult = true;
            INIFile vclINIFile = new INIFile(gstrCurDir + "\\RAUpdater.ini");
            tUpdaterIniFileParameters tUpdaterParamteresTemp = new tUpdaterIniFileParameters(0);
            string ststr = String.Empty;
            try
            {
                tUpdaterParamteresTemp.stRAFolder = vclINIFile.GetValue("Parameter", "RAFolder", "C:\\AND\\RA\\");
                // A base-16 conversion accepts an optional 0x prefix, so "0x004A" and "004A" both
                // read as 74.
                tUpdaterParamteresTemp.uiANDVenderID = Convert.ToUInt32(vclINIFile.GetValue("Parameter", "ANDVenderID", "0x1872"), 16);
                tUpdaterParamteresTemp.uiRADeviceID = Convert.ToUInt32(vclINIFile.GetValue("Parameter", "RADeviceID", "0x004A"), 16);
                tUpdaterParamteresTemp.uiMaxSlot = Convert.ToUInt32(vclINIFile.GetValue("Parameter", "MaxSlot", "9"), 10);
                // With no base given, Convert parses these ports as decimal.
                tUpdaterParamteresTemp.uiRACentralPort = Convert.ToUInt32(vclINIFile.GetValue("TemporaryValue", "RACentralPort", "3000"));
                tUpdaterParamteresTemp.uiPrinterAppPort = Convert.ToUInt32(vclINIFile.GetValue("TemporaryValue", "PrinterAppPort", "6000"));
                tUpdaterParamteresTemp.uiPrinterInternalDevID = Convert.ToUInt32(vclINIFile.GetValue("TemporaryValue", "PrinterInternalDevID", "0x0dbc0014"), 16);
                UInt32 uiYear = Convert.ToUInt32(vclINIFile.GetValue("UpdateableDate", "Year", "2023"), 10);
                UInt32 uiMonth = Convert.ToUInt32(vclINIFile.GetValue("UpdateableDate", "Month", "10"), 10);
                UInt32 uiDay = Convert.ToUInt32(vclINIFile.GetValue("UpdateableDate", "Day", "1"), 10);
                // Each part is zero-padded but never truncated. A five-digit year makes the string
                // too long, and an impossible month or day makes ParseExact throw, either of which
                // fails the whole read.
                ststr = uiYear.ToString("0000") + uiMonth.ToString("00") + uiDay.ToString("00");
                tUpdaterParamteresTemp.dUpdateableDate = DateTime.ParseExact(ststr, "yyyyMMdd", null);

                if (inbModuleUpdateMode)
                {
                    tUpdaterParamteresTemp.bUpdatePrinterFPGA = Convert.ToBoolean(vclINIFile.GetValue("ModuleUpdateFunction", "UpdatePrinterFPGA", "false"));
                    tUpdaterParamteresTemp.bUpdateModuleFPGA = Convert.ToBoolean(vclINIFile.GetValue("ModuleUpdateFunction", "UpdateModuleFPGA", "false"));
                    tUpdaterParamteresTemp.bUpdateBaseBoardFPGA = Convert.ToBoolean(vclINIFile.GetValue("ModuleUpdateFunction", "UpdateBaseBoardFPGA", "false"));
                    tUpdaterParamteresTemp.bUpdateRAFiles = Convert.ToBoolean(vclINIFile.GetValue("ModuleUpdateFunction", "UpdateRAFiles", "false"));
                    tUpdaterParamteresTemp.bUpdateRAUIF = Convert.ToBoolean(vclINIFile.GetValue("ModuleUpdateFunction", "UpdateRAUIF", "false"));
                    tUpdaterParamteresTemp.bUpdateRADriver = Convert.ToBoolean(vclINIFile.GetValue("ModuleUpdateFunction", "UpdateRADriver", "false"));
                    tUpdaterParamteresTemp.bUpdateBatFile = Convert.ToBoolean(vclINIFile.GetValue("ModuleUpdateFunction", "UpdateBatFile", "false"));
                }
                else
                {
                    tUpdaterParamteresTemp.bUpdatePrinterFPGA = Convert.ToBoolean(vclINIFile.GetValue("UpdateFunction", "UpdatePrinterFPGA", "false"));
                    tUpdaterParamteresTemp.bUpdateModuleFPGA = Convert.ToBoolean(vclINIFile.GetValue("UpdateFunction", "UpdateModuleFPGA", "false"));
                    tUpdaterParamteresTemp.bUpdateBaseBoardFPGA = Convert.ToBoolean(vclINIFile.GetValue("UpdateFunction", "UpdateBaseBoardFPGA", "false"));
                    tUpdaterParamteresTemp.bUpdateRAFiles = Convert.ToBoolean(vclINIFile.GetValue("UpdateFunction", "UpdateRAFiles", "false"));
                    tUpdaterParamteresTemp.bUpdateRAUIF = Convert.ToBoolean(vclINIFile.GetValue("UpdateFunction", "UpdateRAUIF", "false"));
                    tUpdaterParamteresTemp.bUpdateRADriver = Convert.ToBoolean(vclINIFile.GetValue("UpdateFunction", "UpdateRADriver", "false"));
                    tUpdaterParamteresTemp.bUpdateBatFile = Convert.ToBoolean(vclINIFile.GetValue("UpdateFunction", "UpdateBatFile", "false"));
                }
            }
            catch
            {
                bResult = false;
            }
            if (bResult)
            {
                intPrameters = tUpdaterParamteresTemp;
            }
            return bResult;
        }

        /// <summary>
        /// Runs the enabled steps in a fixed order: date check (normal mode only), a log line to
        /// RACentral, printer FPGA, module FPGA, base-board FPGA, RA files, UI package, driver and
        /// batch file. A failed step sets the result false, but the following steps still run. The
        /// central connection opened for the FPGA and file steps is closed only by the RA-files
        /// step. When that step is off the connection stays open, and OSShutdown later sends its
        /// terminate request over it.
        /// </summary>
        private bool Update()
        {
            bool bResult = true;

            string strFilePath = String.Empty;
            string strTmp = String.Empty;

            DisplayMsg(" ------ Start to update ------ ");
            DisplayMsg("Current version is " + gstCurrentVersion + ", Updater version is " + gstUpdaterVersion + ".");

            ProgressStatusBar(true);

            if (gbModuleUpdateMode == false)
            {
                // The date check runs only in normal mode.
                CheckDateTime();
            }
            strFilePath = gtUpdaterParameters.stRAFolder + "Parameter\\RA.ini";
            INIFile vclINIFile = new INIFile(strFilePath);

            try
            {
                // The port comes from the installed RA.ini; only an exception from GetValue falls
                // back to uiRACentralPort.
                gtRAUpdater.stRACntPort = vclINIFile.GetValue("Socket", "CntPortNumber", "***");
            }
            catch
            {
                gtRAUpdater.stRACntPort = gtUpdaterParameters.uiRACentralPort.ToString();
            }

            // Short-circuit chain: it waits five seconds and connects again only when the connect
            // fails, no RACentral process exists and launching it returns a non-negative value. If
            // the process is running but refuses the connection, no retry is made.
            if (gclCentralIF.Connect("127.0.0.1", gtRAUpdater.stRACntPort) == false &&
                gclUpdater.IsProcess("RACentral") == false &&
                gclUpdater.LaunchApplication(gtUpdaterParameters.stRAFolder + "Application\\RACentral.exe", true, "") >= 0)
            {
                Thread.Sleep(5000);
                gclCentralIF.Connect("127.0.0.1", gtRAUpdater.stRACntPort);
            }
            if (gclCentralIF.IsConnected())
            {
                if (gbModuleUpdateMode)
                {
                    // Records the run in RACentral's system log with a mode-specific tag and the
                    // updater version, then disconnects. If the connection failed, this is
                    // skipped.
                    gclCentralIF.WriteLog(SocketIF.enWriteLogID.enWriteLogID_System, "MODULE-UPDATE " + gstUpdaterVersion);
                }
                else
                {
                    gclCentralIF.WriteLog(SocketIF.enWriteLogID.enWriteLogID_System, "UPDATE " + gstUpdaterVersion);
                }
                gclCentralIF.DisConnect();
            }
            Thread.Sleep(1000);

            if (gtUpdaterParameters.bUpdatePrinterFPGA)
            {
                strFilePath = gtUpdaterParameters.stRAFolder + "Application\\RAPrinter.ini";
                DisplayMsg("Reading ini file:" + strFilePath);
                vclINIFile = new INIFile(strFilePath);

                try
                {
                    // Both values come from the installed RAPrinter.ini. A failure on either one
                    // switches both to the updater's ini defaults.
                    gtRAUpdater.stRAPrtPort = vclINIFile.GetValue("SOCKET", "CMD_SOCKET_PORT_NUMBER", "***");
                    strTmp = vclINIFile.GetValue("PRINTER", "DEVICE_ID_INTERNAL", "***");
                    // Base-16 parse of the internal printer device ID, which PrtFPGAUpdate uses to
                    // pick the printer.
                    gtRAUpdater.uiRAInPrtDevID = Convert.ToUInt32(strTmp, 16);
                }
                catch
                {
                    gtRAUpdater.stRAPrtPort = gtUpdaterParameters.uiPrinterAppPort.ToString();
                    gtRAUpdater.uiRAInPrtDevID = gtUpdaterParameters.uiPrinterInternalDevID;
                    DisplayMsg("Fail to read parameter form printer ini file.");
                    DisplayMsg("Try to use default value.");
                    DisplayMsg("Printer port number is " + gtRAUpdater.stRAPrtPort + ".");
                    DisplayMsg("Printer device ID is " + gtRAUpdater.uiRAInPrtDevID.ToString("X8") + ".");
                }
                // The same connect-or-launch chain as for RACentral, applied to RAPrinterIF on the
                // printer port.
                if (gclPrtIF.Connect("127.0.0.1", gtRAUpdater.stRAPrtPort) == false &&
                    gclUpdater.IsProcess("RAPrinterIF") == false &&
                    gclUpdater.LaunchApplication(gtUpdaterParameters.stRAFolder + "Application\\RAPrinterIF.exe", true, "") >= 0)
                {
                    Thread.Sleep(5000);
                    gclPrtIF.Connect("127.0.0.1", gtRAUpdater.stRAPrtPort);
                }

                if (gclPrtIF.IsConnected())
                {
                    DisplayMsg("Start to Printer FPGA updating.");
                    if (PrtFPGAUpdate(gclPrtIF, gtRAUpdater.uiRAInPrtDevID) == false)
                    {
                        DisplayMsg("Fail to update Printer base board FPGA.");
                        bResult = false;
                    }
                    // The printer connection is closed as soon as the printer step is done.
                    gclPrtIF.DisConnect();
                }
                else
                {
                    DisplayMsg("Fail to connect to Printer application. Skip to update printer FPGA.");
                    bResult = false;
                }
                Thread.Sleep(1000);
            }

            // The module FPGA, base-board FPGA and RA-files steps share one RACentral connection
            // opened here.
            if (gtUpdaterParameters.bUpdateModuleFPGA || gtUpdaterParameters.bUpdateBaseBoardFPGA || gtUpdaterParameters.bUpdateRAFiles)
            {
                strFilePath = gtUpdaterParameters.stRAFolder + "Parameter\\RA.ini";
                DisplayMsg("Reading ini file:" + strFilePath);
                vclINIFile = new INIFile(strFilePath);

                try
                {
                    gtRAUpdater.stRACntPort = vclINIFile.GetValue("Socket", "CntPortNumber", "***");
                }
                catch
                {
                    DisplayMsg("Fail to read parameter form ini file.");
                    DisplayMsg("Try to use default value.");
                    gtRAUpdater.stRACntPort = gtUpdaterParameters.uiRACentralPort.ToString();
                    DisplayMsg("RACentral port number is " + gtRAUpdater.stRACntPort + ".");
                }
                DisplayMsg("Connect to RA application.");
                if (gclCentralIF.Connect("127.0.0.1", gtRAUpdater.stRACntPort) == false &&
                    gclUpdater.IsProcess("RACentral") == false &&
                    gclUpdater.LaunchApplication(gtUpdaterParameters.stRAFolder + "Application\\RACentral.exe", true, "") >= 0)
                {
                    Thread.Sleep(5000);
                    gclCentralIF.Connect("127.0.0.1", gtRAUpdater.stRACntPort);
                }

                if (gtUpdaterParameters.bUpdateModuleFPGA)
                {
                    if (gclCentralIF.IsConnected())
                    {
                        DisplayMsg("Start to update Module FPGA.");
                        if (ModuleFPGAUpdate(gclCentralIF) == false)
                        {
                            DisplayMsg("Fail to update Module FPGA.");
                            bResult = false;
                        }
                        else
                        {
                            DisplayMsg("Success to update Module FPGA.");
                        }
                    }
                    else
                    {
                        DisplayMsg("Fail to connect to RA main application. Skip to update Module FPGA.");
                        bResult = false;
                    }
                    Thread.Sleep(1000);
                }

                if (gtUpdaterParameters.bUpdateBaseBoardFPGA)
                {
                    if (gclCentralIF.IsConnected())
                    {
                        DisplayMsg("Start to update Base board FPGA.");
                        if (BaseFPGAUpdate(gclCentralIF) == false)
                        {
                            DisplayMsg("Fail to update base board FPGA.");
                            bResult = false;
                        }
                        else
                        {
                            DisplayMsg("Success to update Base board FPGA.");
                        }
                    }
                    else
                    {
                        DisplayMsg("Fail to connect to RA main application. Skip to update base board FPGA.");
                        bResult = false;
                    }
                    Thread.Sleep(1000);
                }

                if (gtUpdaterParameters.bUpdateRAFiles)
                {
                    DisplayMsg("Start to update RA applications.");
                    // RAFilesUpdate runs even without a connection; it uses the socket only for
                    // its terminate request.
                    if (RAFilesUpdate(gclCentralIF) == false)
                    {
                        DisplayMsg("Fail to update RA files.");
                        bResult = false;
                    }
                    else
                    {
                        DisplayMsg("Success to update RA applications.");
                    }
                    // Closes the shared central connection after the last step that uses it.
                    if (gclCentralIF.IsConnected())
                    {
                        gclCentralIF.DisConnect();
                    }
                    Thread.Sleep(1000);
                }

            }

            if (gtUpdaterParameters.bUpdateRAUIF)
            {                
                DisplayMsg("Start to update RAUIF.");
                if (UpdateRAUIF() == false)
                {
                    bResult = false;
                    DisplayMsg("Fail to update RAUIF.");
                }
                else
                {
                    DisplayMsg("Finish to update RAUIF.");
                }
                Thread.Sleep(1000);
            }

            if (gtUpdaterParameters.bUpdateRADriver)
            {
                DisplayMsg("Start to update RADriver.");
                if (UpdateRADriver(gtUpdaterParameters.uiANDVenderID, gtUpdaterParameters.uiRADeviceID) == false)
                {
                    bResult = false;
                    DisplayMsg("Fail to update RADriver.");
                }
                else
                {
                    DisplayMsg("Finish to update RADriver.");
                }
            }

            if (gtUpdaterParameters.bUpdateBatFile)
            {
                DisplayMsg("Start to BatFile.");
                if (UpdateBatFile() == false)
                {
                    bResult = false;
                    DisplayMsg("Fail to BatFile.");
                }
                else
                {
                    DisplayMsg("Finish to BatFile.");
                }
            }

            if(bResult)
            {
                DisplayMsg("Success to update RA system.");
            }
            else
            {
                DisplayMsg("Fail to update RA system.");
            }
            // Stops the progress animation; the bar stays visible.
            ProgressStatusBar(false);
            return bResult;
        }

        /// <summary>
        /// Worker body. The boxed argument chooses between a full Update and a cancel. Either way
        /// the run ends by showing the shutdown prompt, in yellow when Update failed.
        /// </summary>
        private void UpdaterThread(object inobjObj)
        {
            string vstrMsg = String.Empty;
            bool bWarningMsg = false;
            Thread.Sleep(10);
            {
                if ((bool)inobjObj)
                {
                    if (Update() == false)
                    {
                        vstrMsg = "Fail to update. OS shutdown.";
                        bWarningMsg = true;
                    }
                    else if (gbModuleUpdateMode)
                    {
                        vstrMsg = "Finish to update modules.";
                    }
                    else
                    {
                        vstrMsg = "Finish to update RA system.";
                    }
                    PromptShutdown(vstrMsg, bWarningMsg);

                }
                else
                {
                    CancelUpdate();
                }

            }
        }
        /// <summary>
        /// Builds the installed version from stRAFolder\Parameter\RASystem.txt and the payload
        /// version from gstrCurDir\Sys\Parameter\RASystem.txt, as major.minor.revision plus the
        /// Beta suffix. For example, 1, 4, 0 and "b2" give "1.4.0b2", and an unreadable file gives
        /// " Undetected ". It is called on the UI thread from the constructor, so it sets the
        /// version text box directly.
        /// </summary>
        private bool DisplayVersion(ref String inrefstCurrentVersion, ref String inrefstUpdaterVersion, bool inbModuleUpdateMode)
        {
            bool bResult = true;
            UInt16 usMajor = 0;
            UInt16 usMinor = 0;
            UInt16 usRevision = 0;
            String vstrCurrentVersion = String.Empty;
            String vstrUpdaterVersion = String.Empty;
            String stBeta = String.Empty;

            vstrCurrentVersion = "***.***.***";

            if (ReadVersion(gtUpdaterParameters.stRAFolder + "Parameter\\RASystem.txt", ref usMajor, ref usMinor, ref usRevision, ref stBeta))
            {
                try
                {
                    vstrCurrentVersion = usMajor.ToString("d") + "." + usMinor.ToString("d") + "." + usRevision.ToString("d") + stBeta;
                }
                catch
                {
                    bResult = false;
                }
            }
            else
            {
                vstrCurrentVersion = " Undetected ";
                bResult = false;
            }
            vstrUpdaterVersion = "***.***.***";
            // In module-update mode no payload version file is read. The installed version is used
            // for both strings, and the text box is left empty.
            if (inbModuleUpdateMode)
            {
                vstrUpdaterVersion = vstrCurrentVersion;
            }
            else if (ReadVersion(gstrCurDir + "\\Sys\\Parameter\\RASystem.txt", ref usMajor, ref usMinor, ref usRevision, ref stBeta))
            {
                try
                {
                    vstrUpdaterVersion = usMajor.ToString("d") + "." + usMinor.ToString("d") + "." + usRevision.ToString("d") + stBeta;
                }
                catch
                {
                    bResult = false;
                }
            }
            else
            {
                vstrUpdaterVersion =  " Undetected ";
                bResult = false;
            }

            if (inbModuleUpdateMode)
            {
                txtbVsersionWindow.Text = "";
            }
            else
            {
                txtbVsersionWindow.Text = "Current version:" + vstrCurrentVersion + " , Updater version:" + vstrUpdaterVersion;
            }
            
            inrefstCurrentVersion = vstrCurrentVersion;
            inrefstUpdaterVersion = vstrUpdaterVersion;

            return bResult;

        }

        /// <summary>
        /// When the clock is earlier than dUpdateableDate, sets the system date to that date
        /// through the VisualBasic DateAndTime.Today setter and logs it. It always returns true.
        /// </summary>
        private bool CheckDateTime()
        {
            bool bResult = true;

            if (DateTime.Now < gtUpdaterParameters.dUpdateableDate)
            {
                Microsoft.VisualBasic.DateAndTime.Today = gtUpdaterParameters.dUpdateableDate;
                DisplayMsg("The date has been changed.");
                Thread.Sleep(1000);
            }
            return bResult;
        }

        /// <summary>
        /// Reads Major, Minor and Revision from the Version section as decimal numbers from 0 to
        /// 65535. The outputs are preset to 0xffff, so after a failed conversion the earlier fields
        /// keep their parsed values and the rest stay 0xffff. Beta is read only after all three
        /// succeed; otherwise inrefstBeta keeps its incoming value.
        /// </summary>
        private bool ReadVersion(String instSysFilePath, ref UInt16 inrefusMajor, ref UInt16 inrefusMinor, ref UInt16 inrefusRev, ref String inrefstBeta)
        {
            bool bFlag = true;
            INIFile vclINIFile = new INIFile(instSysFilePath);
            String stTmp1 = vclINIFile.GetValue("Version", "Major", "***");
            String stTmp2 = vclINIFile.GetValue("Version", "Minor", "***");
            String stTmp3 = vclINIFile.GetValue("Version", "Revision", "***");
            inrefusMajor = 0xffff;
            inrefusMinor = 0xffff;
            inrefusRev = 0xffff;
            try
            {
                inrefusMajor = Convert.ToUInt16(stTmp1, 10);
                inrefusMinor = Convert.ToUInt16(stTmp2, 10);
                inrefusRev = Convert.ToUInt16(stTmp3, 10);
                inrefstBeta = vclINIFile.GetValue("Version", "Beta", "");
            }
            catch
            {
                bFlag = false;
            }
            return bFlag;
        }

        /// <summary>
        /// Ends the session after the update. If the central connection is still open and
        /// TerminateRASystem(true) returns true, nothing more is done here. Otherwise the updater
        /// forces an OS shutdown through Updater.OSShutdown.
        /// </summary>
        private void OSShutdown()
        {
            bool bResult = true;

            if (gclCentralIF.IsConnected())
            {
                DisplayMsg("OS shutdown.");
                if (gclCentralIF.TerminateRASystem(true))
                {
                    bResult = false;
                }
            }

            if (bResult)
            {
                DisplayMsg("OS forced shutdown.");
                gclUpdater.OSShutdown();
            }
        }

        /// <summary>
        /// The button appears only after PromptShutdown, at the end of an update or a cancel.
        /// </summary>
        private void BtnShutdown_Click(object sender, RoutedEventArgs e)
        {
            OSShutdown();
        }
    }
}
