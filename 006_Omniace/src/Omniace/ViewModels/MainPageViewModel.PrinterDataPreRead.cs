/*
 * Reacts to this view model's property-change notifications and keeps panels, buttons and footer
 * state in step with the display state, the selected record folder and the search and cursor
 * modes. A timer-driven pre-read copies bytes from the printer record files into a ring buffer,
 * moving from one file to the next. Once recording starts closing, it keeps reading until the
 * expected byte total is reached, or gives up after a capped number of ticks. RecordDataCloseFile
 * resets the printer and SSD read state and disposes the open files, so the next read starts again
 * at file 1.
 */
using Microsoft.Graphics.Canvas;
using Prism.Commands;
using Prism.Windows.Mvvm;
using System;
using System.ComponentModel;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml.Media.Imaging;
using StorageFile = Windows.Storage.StorageFile;
using Omniace.Models;
using Omniace.Views;
using Windows.Storage.FileProperties;
using Windows.UI;
using UwpGBM;
using Windows.Graphics.Imaging;
using Windows.UI.Xaml.Media;
using Windows.Devices.Portable;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using Windows.UI.Core;
using System.Threading;
using Windows.System;
using DataGrid = Microsoft.Toolkit.Uwp.UI.Controls.DataGrid;
using Windows.ApplicationModel;
using System.Collections.Concurrent;
using Prism.Windows.Navigation;
using System.Xml.Serialization;
using Omniace.ViewModels;
using static Omniace.Models.RA3100RecordParameter;
using static Omniace.Models.RA3100Status;
using Windows.Media.Devices;
using System.ComponentModel.Design;
using static Omniace.Models.SSDRecordStatus;
using Windows.Devices.Enumeration;
using Microsoft.Toolkit.Uwp.UI.Controls;
using System.Diagnostics.Eventing.Reader;
using Windows.UI.Text.Core;
using Windows.UI.Xaml.Navigation;

namespace Omniace.ViewModels
{
	public partial class MainPageViewModel : ViewModelBase
	{
		/// <summary>
		/// Dispatches on the changed property name. Properties not listed here are ignored, and
		/// several branches set other properties, which come back through this same handler.
		/// </summary>
		async private void _onPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "GUIDisplayState":
					// Sets per-state visibility and pause state first; the state-independent
					// refresh then runs on the UI dispatcher after the switch.
					switch (GUIDisplayState)
					{
						case GUIDisplayStateEnum.Monitor:
							// Monitor and Record share the monitor pause state, while Replay uses
							// its own pause state and makes the pause button non-interactive.
							PauseChecked = MonitorPauseChecked;
							PauseButtonHitTestVisible = true;
							RecordInfoVisibility = Visibility.Collapsed;
							VisibilityDivSec = Visibility.Visible;
							VisibilityDivSecKiroku = Visibility.Collapsed;
							VisibilityDivSecSaisei = Visibility.Collapsed;
							VisibilityThumbnailChSelectBnt = Visibility.Collapsed;
							UpdateSideMenu();
							UpdateInputDataType();
							RecordTypeBtnControl();
							RecordSettingBtnEnableControl();
							break;
						case GUIDisplayStateEnum.Record:
							PauseChecked = MonitorPauseChecked;
							PauseButtonHitTestVisible = true;
							DivSecOKBtnChecked = true;
							RecordInfoVisibility = Visibility.Visible;
							VisibilityDivSec = Visibility.Collapsed;
							VisibilityDivSecKiroku = Visibility.Visible;
							VisibilityDivSecSaisei = Visibility.Collapsed;
							if (MainControl.RA3100.RA3100RecordParameter.ContainsPreset(RecordModeItemEnum.Window))
							{
								VisibilityThumbnailChSelectBnt = Visibility.Collapsed;
							}
							else
							{
								VisibilityThumbnailChSelectBnt = Visibility.Visible;
							}
							// Clearing either flag raises its own change, and the
							// DisplaySearchControl and CursorBtnChecked cases below call
							// UpdateSideMenu. So the menu is refreshed directly only when neither
							// flag was set.
							if (DisplaySearchControl || CursorBtnChecked)
							{
								DisplaySearchControl = false;
								CursorBtnChecked = false;
							}
							else
							{
								UpdateSideMenu();
							}
							UpdateInputDataType();
							RecordTypeBtnControl();
							RecordSettingBtnEnableControl();
							CloseSetting();
							NavigateMainPage();
							break;
						case GUIDisplayStateEnum.Replay:
							RecordTypeBtnControl();
							RecordSettingBtnEnableControl();
							RecordInfoVisibility = Visibility.Visible;
							PauseChecked = SaiseiPauseChecked;
							PauseButtonHitTestVisible = false;
							TrigSyncBtnEnabled = false;
							VisibilityDivSec = Visibility.Collapsed;
							VisibilityDivSecKiroku = Visibility.Collapsed;
							UpdateDivSecSaisei();
							VisibilityDivSecSaisei = Visibility.Visible;
							UpdateInputDataType();
							VisibilityThumbnailChSelectBnt = Visibility.Visible;
							UpdateSideMenu();
							// Replay with no folder selected has nothing to play, so the footer is
							// sent back to the menu.
							if (RecDataSelectedFolderName == null || RecDataSelectedFolderName == string.Empty)
							{
								NavigateFooter(FooterStatusEnum.Menu);
							}
							break;
					}
					UpdateThumbnailCursorString();
					// Only in RandD control mode does the XY view get the new display state.
					if (MainControl.RA3100.RA3100Status.ControlModeStatus == RA3100RecordParameter.ControlModeEnum.RandD)
					{
						XyBase.GUIDisplayState = GUIDisplayState;
					}
					// These updates run through the dispatcher on the UI thread, after the
					// per-state assignments above.
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
					{
						UpdateStateFrameColor();
						UpdateReplayBackgroundColorBrush();
						UpdateSettingBtnEnabled();
						UpdateSaiseiBtnEnabled();
						UpdatePauseBtnEnabled();
						NormalPPBtnEnableControl();
						UpdateXyFftBtnIsEnabled();
						UpdateFooterWaveButtonEnabled();
						UpdateDivsecPresetVisibility();
						RaisePropertyChanged("DivsecPresetText1");
						RaisePropertyChanged("DivsecPresetText2");
						RaisePropertyChanged("DivsecPresetText3");
						RaisePropertyChanged("DivsecPresetText4");
						RaisePropertyChanged("DivsecPresetText5");
						RaisePropertyChanged("DivsecPresetText6");
						DivSecPresetBtnControl();
						UpdateThumbnailChBtnIsEnable();
						UpdateNoReplayDisableBtn();
						UpdateSheetChangeBtnIsEnable();
						UpdateFooterRecordInfo();
						RaisePropertyChanged("TextPrintingEnabled");
					});
					break;
				case "MeasureBtnChecked":
					if (MeasureBtnChecked)
					{
						CursorBtnChecked = false;
						UpdateGUIDisplayState();
					}
					break;
				case "SaiseiBtnChecked":
					if (SaiseiBtnChecked)
					{
						UpdateGUIDisplayState();
					}
					break;
				case "RecDataSelectedFolderName":
					MakeSheetSettingForSaisei();
					UpdateDivsecPresetVisibility();
					// An empty name in Replay returns the footer to the menu; an empty name in
					// other states only unchecks data selection; any other name checks it and
					// reloads the record data.
					if (RecDataSelectedFolderName == string.Empty && GUIDisplayState == GUIDisplayStateEnum.Replay)
					{
						NavigateFooter(FooterStatusEnum.Menu);
					}
					else if (RecDataSelectedFolderName == string.Empty)
					{
						DataSelBtnIsChecked = false;
					}
					else
					{
						DataSelBtnIsChecked = true;
						OnKirokuDataUpdated(SaiseiFromKirokuFlg);
					}
					UpdateSettingBtnEnabled();
					UpdatePauseBtnEnabled();
					UpdateCursorBtnEnabled();
					UpdateNoReplayDisableBtn();
					UpdateSheetChangeBtnIsEnable();
					UpdateCursorToCenterEnabled();
					UpdateCenterToCursorEnabled();
					UpdateCursorChSelectEnabled();
					UpdateCursorSelectEnabled();
					UpdateXyFftBtnIsEnabled();
					UpdateFooterWaveButtonEnabled();
					ResetReplayYTCursorManager();
					UpdateFooterCursorChString();
					break;
				case "InputDataType":
					await Dispatcher?.RunAsync(CoreDispatcherPriority.Normal, () =>
						{
							UpdateXyFftBtnIsEnabled();
						});
					break;
				case "SelectedRecordType":
					UpdateCursorToCenterEnabled();
					UpdateCenterToCursorEnabled();
					UpdateCursorChSelectEnabled();
					UpdateCursorSelectEnabled();
					UpdateSelctedRecordTypeText();
					break;
				case "DisplaySearchControl":
					UpdateXyFftBtnIsEnabled();
					if (DisplaySearchControl)
					{
						if (CursorBtnChecked)
						{
							CursorBtnChecked = false;
						}
						else
						{
							UpdateSideMenu();
						}
						DataSelBtnIsEnabled = false;
						// Showing the search control starts the search display at the current
						// result number, and hiding it restarts it at 0. Data selection is locked
						// while search is shown.
						Search.StartDisplayS(Search.Result.SearchResultNumber);
					}
					else
					{
						UpdateSideMenu();
						DataSelBtnIsEnabled = true;
						Search.StartDisplayS(0);
					}
					break;
				case "CursorBtnChecked":
					// Turning the cursor off also turns off the cursor-value display.
					if (!CursorBtnChecked)
					{
						CursorValueBtnChecked = false;
					}
					UpdateSideMenu();
					break;
				case "PrinterBtnIsEnabled":
				case "SsdBtnIsEnabled":
				case "MemoryBtnIsEnabled":
					UpdateRecordDeviceSelectorIsEnabled();
					break;
			}
		}

		/// <summary>
		/// The Doing flag makes overlapping timer ticks return at once. The Stop flag and the timer
		/// stop keep further ticks from starting a read while this one is awaiting file I/O.
		/// </summary>
		async private void PrinterRecordDataPreRead()
		{
			if (PrinterRecordDataPreReadTimer_Doing)
			{
				return;
			}
			PrinterRecordDataPreReadTimer_Doing = true;
			try
			{
				if (PrinterRecordDataPreReadTimer_Stop)
				{
					return;
				}
				PrinterRecordDataPreReadTimer_Stop = true;
				// The timer stays stopped for the whole read and is restarted in the finally
				// below, unless a stop was requested.
				PrinterRecordDataPreReadTimer.Stop();
				PrtPreReadStatus = RecodDataPreReadStatus.Reading;
				var raStatus = MainControl.RA3100.RA3100Status;
				var printerStatus = MainControl.RA3100.RA3100Status.PrinterRecordStatus;
				var printerParameter = MainControl.RA3100.RA3100RecordParameter.PrinterRecordParameter;
				int fileNo = 0;
				var readMax = (ulong)0;
				var waitFlg = false;
				try
				{
					// While recording runs, or once the pre-read has finished, the file number and
					// write size come from the recorder status. In the closing states the code
					// switches to the wait path, which takes the real file size from the file
					// itself.
					if (!(raStatus.RecordStatus == RA3100Status.Status.RecordClosing || raStatus.RecordStatus == RA3100Status.Status.WaitRecordProhibite) || PrtPreReadFinishFlg)
					{
						fileNo = printerStatus.RecordFileNum;
						readMax = (ulong)printerStatus.RecordWriteSize;
					}
					else
					{
						waitFlg = true;
					}

					if (PrtPreReadFinishFlg)
					{
						return;
					}

					var isSuccessFlg = false;
					// Nothing is read unless the printer record is active.
					if (printerParameter.RecordActive == 1)
					{
						if (waitFlg)
						{
							var totalsample = raStatus.PrinterRecordStatus.RecordTotalSampleCount;
							prtPreReadEndWatiCount = prtPreReadEndWatiCount + 1;
							// After 100 closing-phase ticks without reaching the expected total,
							// reading is abandoned. The error text logs the expected bytes
							// (samples times bytes per sample) against the bytes read so far.
							if (prtPreReadEndWatiCount >= 100)
							{
								PrtPreReadFinishFlg = true;
								prtPos = 0;
								var errStr = $"System Error: Could not read data from printer record." + Environment.NewLine +
												$"Printer Data (Byte):{(totalsample * printerStatus.OneSampleDataSize)}" + Environment.NewLine +
												$"UI read Data(Byte):{PrinterRecordReadSize}";
								if (prtFile != null)
								{
									errStr = errStr + Environment.NewLine +
										$"{prtFile.ReadDirectry} {prtFile.ReadFileName}";
								}
								await UIErrorFile.OutputText(errStr);
							}
							else
							{
								//totalsampleが0の場合は中断
								if (totalsample == 0)
								{
									PrtPreReadFinishFlg = true;
									prtPos = 0;
								}
								else if (totalsample > 0)
								{
									var readsize = (ulong)0;
									// allSize is the number of bytes still expected in total. For
									// example, 1000 samples of 4 bytes with 3000 already read
									// leaves 1000.
									var allSize = totalsample * printerStatus.OneSampleDataSize - PrinterRecordReadSize;
									readMax = await prtFile.GetFileSize();

									// When the bytes left in the current file match the remaining
									// total exactly, that total is read; otherwise whatever is
									// left in the file is read.
									if (allSize == (long)(readMax - prtPos))
									{
										readsize = (ulong)allSize;
									}
									else
									{
										readsize = readMax - prtPos >= 0 ? readMax - prtPos : 0;
									}
									var readRet = await prtFile.ReadBinData(prtReadBuf, (uint)readsize, (uint)prtPos);

									prtPos = prtPos + readRet;
									// The buffer is a ring. Say its length is 1000 and the index
									// is 900. Reading 300 bytes copies 100 to the end, then 200 to
									// the start, and the index becomes 200. Because the test is
									// strict, a read of exactly 100 also takes the wrap path and
									// leaves the index at 0.
									if ((prtRecDataIndex + readRet) < PrinterRecordDataBuffer.Length)
									{
										Array.Copy(prtReadBuf, 0, PrinterRecordDataBuffer, prtRecDataIndex, readRet);
										prtRecDataIndex = prtRecDataIndex + (int)readRet;
									}
									else
									{
										Array.Copy(prtReadBuf, 0, PrinterRecordDataBuffer, prtRecDataIndex, PrinterRecordDataBuffer.Length - prtRecDataIndex);
										Array.Copy(prtReadBuf, (PrinterRecordDataBuffer.Length - prtRecDataIndex), PrinterRecordDataBuffer, 0, prtRecDataIndex + readRet - PrinterRecordDataBuffer.Length);
										prtRecDataIndex = (int)(prtRecDataIndex + readRet - PrinterRecordDataBuffer.Length);
									}

									PrinterRecordReadSize = PrinterRecordReadSize + readRet;
									allSize = allSize - readRet;
									// Once the expected total has been read, the pre-read is
									// finished and the file position resets.
									if (allSize <= 0)
									{
										PrtPreReadFinishFlg = true;
										prtPos = 0;
									}
									else if (readMax - prtPos == 0)
									{
										// The current file is fully read but smaller than the
										// configured file size, so more data may still arrive.
										// This tick ends; the finally restarts the timer and the
										// next tick reads again.
										if ((ulong)raStatus.PrinterRecordStatus.RecordFileSize > readMax)
										{
											return;
										}
										var nextFileNo = prtRecDataFileIndex + 1;
										// prtFile2 only checks whether the next numbered file can
										// be opened. prtFile is advanced and reopened only when
										// that check succeeds.
										if (prtFile2 == null)
										{
											prtFile2 = new RecordedDataFile(RecordFolder);
										}

										isSuccessFlg = await prtFile2.OpenRecordedDataFile(raStatus.RecordFolderName + "\\Printer", "P" + nextFileNo + ".bin");
										if (isSuccessFlg)
										{
											prtRecDataFileIndex = prtRecDataFileIndex + 1;
											isSuccessFlg = await prtFile.OpenRecordedDataFile(raStatus.RecordFolderName + "\\Printer", "P" + prtRecDataFileIndex + ".bin");
											prtPos = 0;
										}
									}
								}
							}
						}
						else
						{
							if (readMax > 0)
							{
								var readsize = (ulong)0;
								// When the recorder is still writing the current file, reading
								// goes up to its reported write size, limited to the read buffer
								// length.
								if (fileNo == prtRecDataFileIndex)
								{
									readsize = readMax - prtPos;
									if (readsize > (ulong)prtReadBuf.Length)
									{
										readsize = (ulong)prtReadBuf.Length;
									}
								}
								else if (fileNo > prtRecDataFileIndex)
								{
									var fileSize = await prtFile.GetFileSize();
									readsize = fileSize - prtPos;
									if (readsize > (ulong)prtReadBuf.Length)
									{
										readsize = (ulong)prtReadBuf.Length;
									}
									else if ((ulong)printerStatus.RecordFileSize <= fileSize)
									{
										isSuccessFlg = true;
									}
								}
								if (readsize > 0)
								{
									var readRet = await prtFile.ReadBinData(prtReadBuf, (uint)readsize, (uint)prtPos);
									prtPos = prtPos + readRet;
									// The lock guards the ring buffer and its write index while
									// they are updated.
									lock (prtRecordDataBufferlock)
									{
										if ((prtRecDataIndex + (uint)readRet) < PrinterRecordDataBuffer.Length)
										{
											Array.Copy(prtReadBuf, 0, PrinterRecordDataBuffer, prtRecDataIndex, readRet);
											prtRecDataIndex = prtRecDataIndex + (int)readRet;
										}
										else
										{
											Array.Copy(prtReadBuf, 0, PrinterRecordDataBuffer, prtRecDataIndex, PrinterRecordDataBuffer.Length - prtRecDataIndex);
											Array.Copy(prtReadBuf, (PrinterRecordDataBuffer.Length - prtRecDataIndex), PrinterRecordDataBuffer, 0, prtRecDataIndex + readRet - PrinterRecordDataBuffer.Length);
											prtRecDataIndex = (int)(prtRecDataIndex + (uint)readRet - PrinterRecordDataBuffer.Length);
										}
									}
									PrinterRecordReadSize = PrinterRecordReadSize + readRet;
								}
							}
							// Moves on to the next numbered file and reads it from the start. If
							// the open fails, isSuccessFlg only reports the result, and the file
							// index has already advanced.
							if (isSuccessFlg)
							{
								prtRecDataFileIndex = prtRecDataFileIndex + 1;
								isSuccessFlg = false;
								isSuccessFlg = await prtFile.OpenRecordedDataFile(raStatus.RecordFolderName + "\\Printer", "P" + prtRecDataFileIndex + ".bin");
								prtPos = 0;
							}
						}
					}
				}
				finally
				{
					// A pending stop request is consumed here and leaves the timer stopped.
					// Otherwise the timer is restarted and its Stop flag cleared, so the next tick
					// can read.
					if (ReqPrtPreReadStop)
					{
						ReqPrtPreReadStop = false;
						PrtPreReadStatus = RecodDataPreReadStatus.StopingRead;
					}
					else
					{
						PrinterRecordDataPreReadTimer.Start();
						PrinterRecordDataPreReadTimer_Stop = false;
						PrtPreReadStatus = RecodDataPreReadStatus.WaitingRead;
					}
				}
			}
			finally
			{
				PrinterRecordDataPreReadTimer_Doing = false;
			}
		}
		/// <summary>
		/// Resets printer and SSD read counters, ring indexes and file positions. The file index
		/// goes back to 1 so the next read starts from the first numbered file. The current files
		/// are disposed and the finish flags cleared so a new pre-read can begin.
		/// </summary>
		async private void RecordDataCloseFile()
		{
			PrinterRecordReadSize = 0;
			PrinterRecordYTReadSize = 0;
			prtRecDataFileIndex = 1;
			prtRecDataIndex = 0;
			prtRecReadIndex = 0;
			prtPos = 0;
			prtFile?.Dispose();
			prtFile2?.Dispose();
			PrtPreReadFinishFlg = false;
			prtPreReadEndWatiCount = 0;
			SSDRecordReadSize = 0;
			SSDRecordYTReadSize = 0;
			ssdRecDataFileIndex = 1;
			ssdRecDataIndex = 0;
			ssdRecReadIndex = 0;
			ssdPos = 0;
			ssdFile?.Dispose();
			ssdFile2?.Dispose();
			SsdPreReadFinishFlg = false;
			FooterThumbnail?.DisposeFile();

			// In RandD control mode, closing is also signalled to the YT view through this flag.
			if (MainControl.RA3100.RA3100Status.ControlModeStatus == RA3100RecordParameter.ControlModeEnum.RandD)
			{
				YTRecordClosedEvent = true;
			}
		}
	}
}
