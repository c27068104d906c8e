/*
 * Copies SSD record data from the recorder's numbered files into the ring buffer
 * SSDRecordDataBuffer, one chunk per run of SsdRecordDataPreRead. Each run stops
 * SSDRecordDataPreReadTimer and sets SSDRecordDataPreReadTimer_Stop so that runs cannot overlap.
 * Its finally block restarts both unless ReqSsdPreReadStop asks to stop. The state ssdPos,
 * ssdFile, ssdRecDataFileIndex, ssdRecDataIndex and SSDRecordReadSize carries over between runs.
 * While recording, reads follow the recorder's current file and written size; once recording is
 * closing, the rest is drained and SsdPreReadFinishFlg is set.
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
	public partial class MainPageViewModel
	{
		/// <summary>
		/// If a run is already in progress, this one only logs. A return inside the try still
		/// passes through the finally block.
		/// </summary>
		async private void SsdRecordDataPreRead()
		{
			WriteLogDefault(LoggerWrapper.LoggingType.INFO, new PageInfo(), "[SSDRecordDataPreRead_Enter]");

			if (!SSDRecordDataPreReadTimer_Stop)
			{
				SSDRecordDataPreReadTimer_Stop = true;
				SSDRecordDataPreReadTimer.Stop();
				SsdPreReadStatus = RecodDataPreReadStatus.Reading;
				var raStatus = MainControl.RA3100.RA3100Status;
				var ssdStatus = MainControl.RA3100.RA3100Status.SSDRecordStatus;
				var ssdParameter = MainControl.RA3100.RA3100RecordParameter.SSDRecordParameter;
				int fileNo = 0;
				var readMax = (ulong)0;
				var waitFlg = false;
				try
				{
					// Unless the recorder is closing or waiting on record prohibition (or draining
					// has already finished), its current file number and written size set the read
					// limits. Otherwise waitFlg selects the draining path.
					if (!(raStatus.RecordStatus == RA3100Status.Status.RecordClosing || raStatus.RecordStatus == RA3100Status.Status.WaitRecordProhibite) || SsdPreReadFinishFlg)
					{
						fileNo = ssdStatus.RecordFileNum;
						readMax = (ulong)ssdStatus.RecordWriteSize;
					}
					else
					{
						waitFlg = true;
					}
					if (SsdPreReadFinishFlg)
					{
						return;
					}

					bool isSuccessFlg = false;
					if (ssdParameter.RecordActive == 1)
					{
						if (waitFlg)
						{
							var totalsample = raStatus.SSDRecordStatus.RecordTotalSampleCount;
							if (totalsample == 0)
							{
								SsdPreReadFinishFlg = true;
								ssdPos = 0;
							}
							else if (totalsample > 0)
							{
								var readsize = (ulong)0;
								// Unread bytes are the sample count times bytes per sample, less
								// what has already been read. For example, 1000 samples of 8 bytes
								// with 6000 already read leaves 2000.
								var allSize = totalsample * ssdStatus.OneSampleDataSize - SSDRecordReadSize;
								readMax = await ssdFile.GetFileSize();

								// If the rest of the open file is exactly the unread amount, all
								// of it is read. Otherwise the rest of this file is read, and
								// later files follow in later runs.
								if (allSize == (long)(readMax - ssdPos))
								{
									readsize = (ulong)allSize;
								}
								else
								{
									readsize = readMax - ssdPos >= 0 ? readMax - ssdPos : 0;
								}
								var readRet = await ssdFile.ReadBinData(ssdReadBuf, (uint)readsize, (uint)ssdPos);

								ssdPos = ssdPos + readRet;
								// Ring-buffer copy: with a 100-byte buffer, index 90 and 20 bytes
								// read, 10 bytes go to 90–99 and 10 to 0–9, and the index becomes
								// 10. Ending exactly at the end wraps the index to 0.
								if ((ssdRecDataIndex + readRet) < SSDRecordDataBuffer.Length)
								{
									Array.Copy(ssdReadBuf, 0, SSDRecordDataBuffer, ssdRecDataIndex, readRet);
									ssdRecDataIndex = ssdRecDataIndex + (int)readRet;
								}
								else
								{
									Array.Copy(ssdReadBuf, 0, SSDRecordDataBuffer, ssdRecDataIndex, SSDRecordDataBuffer.Length - ssdRecDataIndex);
									Array.Copy(ssdReadBuf, (SSDRecordDataBuffer.Length - ssdRecDataIndex), SSDRecordDataBuffer, 0, ssdRecDataIndex + readRet - SSDRecordDataBuffer.Length);
									ssdRecDataIndex = (int)(ssdRecDataIndex + readRet - SSDRecordDataBuffer.Length);
								}

								SSDRecordReadSize = SSDRecordReadSize + readRet;
								readsize = readsize - readRet;
								// All unread data is in, so draining finishes and ssdPos is reset
								// to 0.
								if (readsize <= 0)
								{
									SsdPreReadFinishFlg = true;
									ssdPos = 0;
								}
								else if (readMax - ssdPos == 0)
								{
									// The open file is exhausted. While RecordFileSize exceeds its
									// size, the run ends without switching files and a later run
									// retries.
									if ((ulong)raStatus.SSDRecordStatus.RecordFileSize > readMax)
									{
										return;
									}
									var nextFileNo = ssdRecDataFileIndex + 1;
									if (ssdFile2 == null)
									{
										ssdFile2 = new RecordedDataFile(RecordFolder);
									}
									// After D3.bin comes D4.bin in the SSD subfolder. ssdFile2
									// opens it first, and only on success does ssdFile move to it
									// at offset 0.
									isSuccessFlg = await ssdFile2.OpenRecordedDataFile(raStatus.RecordFolderName + "\\SSD", "D" + nextFileNo + ".bin");
									if (isSuccessFlg)
									{
										ssdRecDataFileIndex = ssdRecDataFileIndex + 1;
										isSuccessFlg = await ssdFile.OpenRecordedDataFile(raStatus.RecordFolderName + "\\SSD", "D" + ssdRecDataFileIndex + ".bin");
										ssdPos = 0;
									}
								}
							}
						}
						else
						{
							var readsize = (ulong)0;
							// The recorder is still writing this file, so reading goes up to its
							// written size, at most one buffer.
							if (fileNo == ssdRecDataFileIndex)
							{
								readsize = readMax - ssdPos;
								if (readsize > (ulong)ssdReadBuf.Length)
								{
									readsize = (ulong)ssdReadBuf.Length;
								}
							}
							else if (fileNo > ssdRecDataFileIndex)
							{
								// The recorder has moved on, so the rest is read using the file's
								// real size. A switch to the next file is marked only when that
								// rest fits in one buffer and the file has reached RecordFileSize.
								// For example, buffer 4096, size 10000 and ssdPos 8000 reads 2000
								// bytes and then switches.
								var fileSize = await ssdFile.GetFileSize();
								readsize = fileSize - ssdPos;
								if (readsize > (ulong)ssdReadBuf.Length)
								{
									readsize = (ulong)ssdReadBuf.Length;
								}
								else if ((ulong)ssdStatus.RecordFileSize <= fileSize)
								{
									isSuccessFlg = true;
								}
							}
							if (readsize > 0)
							{
								var readRet = await ssdFile.ReadBinData(ssdReadBuf, (uint)readsize, (uint)ssdPos);
								ssdPos = ssdPos + readRet;
								// The copy and the index update happen together under
								// ssdRecordDataBufferlock.
								lock (ssdRecordDataBufferlock)
								{
									if ((ssdRecDataIndex + readRet) < SSDRecordDataBuffer.Length)
									{
										Array.Copy(ssdReadBuf, 0, SSDRecordDataBuffer, ssdRecDataIndex, readRet);
										ssdRecDataIndex = ssdRecDataIndex + (int)readRet;
									}
									else
									{
										Array.Copy(ssdReadBuf, 0, SSDRecordDataBuffer, ssdRecDataIndex, SSDRecordDataBuffer.Length - ssdRecDataIndex);
										Array.Copy(ssdReadBuf, (SSDRecordDataBuffer.Length - ssdRecDataIndex), SSDRecordDataBuffer, 0, ssdRecDataIndex + readRet - SSDRecordDataBuffer.Length);
										ssdRecDataIndex = (int)(ssdRecDataIndex + readRet - SSDRecordDataBuffer.Length);
									}
								}
								SSDRecordReadSize = SSDRecordReadSize + readRet;
							}
							if (isSuccessFlg)
							{
								ssdRecDataFileIndex = ssdRecDataFileIndex + 1;
								isSuccessFlg = false;
								isSuccessFlg = await ssdFile.OpenRecordedDataFile(raStatus.RecordFolderName + "\\SSD", "D" + ssdRecDataFileIndex + ".bin");
								ssdPos = 0;
							}
						}
					}
				}
				finally
				{
					// On a stop request the timer stays stopped and SSDRecordDataPreReadTimer_Stop
					// stays set, so later runs only log.
					if (ReqSsdPreReadStop)
					{
						ReqSsdPreReadStop = false;
						SsdPreReadStatus = RecodDataPreReadStatus.StopingRead;
					}
					else
					{
						SSDRecordDataPreReadTimer.Start();
						SSDRecordDataPreReadTimer_Stop = false;
						SsdPreReadStatus = RecodDataPreReadStatus.WaitingRead;
					}
				}
			}

			WriteLogDefault(LoggerWrapper.LoggingType.INFO, new PageInfo(), "[SSDRecordDataPreRead_Exit]");
		}
	}
}
