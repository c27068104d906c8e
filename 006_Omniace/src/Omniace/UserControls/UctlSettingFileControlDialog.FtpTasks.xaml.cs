/*
 * Lists the files on a connected unit and checks for local copies of them. FTPGetDataListTask
 * first runs FTPTargetCheckTask, which reads the unit's version over the command port and may ask
 * the user to switch a unit setting through S56. It then fills the record, screenshot,
 * environment, CSV and PDF lists in that order. When the version allows it, FTPDelDataTask removes
 * the in-use record item from the list. Each step runs only while the result is still Success, so
 * the caller gets the first failure code, and two helpers check for an existing file under the
 * local save destination.
 */
using Unity;
using Omniace.Models;
using static Omniace.Models.ComRACentral;
using static Omniace.Models.FTPClient;
using Omniace.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.ApplicationModel.Resources;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Omniace.UserControls
{
	public sealed partial class UctlSettingFileControlDialog : UserControl
	{
		/// <summary>
		/// Asks the unit which item is in use and drops it from itemList. A failed call (-1) yields
		/// ErrNotConnect, a busy unit 2, any exception or other bad reply (an unreachable unit's
		/// TimeOut too) NGDataNotFound; itemList is changed only on a well-formed reply.
		/// </summary>
		private async Task<int> FTPDelDataTask(string type, List<FTPItemInfo> itemList)
		{
			// The lambda sets this captured local. An ACK reply without the framing leaves it at
			// Success, and the list is left unchanged.
			int ret = (int)FTPResultEnum.Success;
			await Dispatcher.RunTaskAsync(async () =>
			{
				int res = (int)FTPResultEnum.Success;
				try
				{
					CmdResult cmdRes = new CmdResult(CmdResult.Result.TimeOut, CommandCode.BSY);
					string param = "";
					// Only the record folder sends "0" as the I14 parameter. Every other type
					// sends an empty parameter.
					if (type == Constant.RecordFolderName) { param = "0"; }
					(res, cmdRes) = await MainViewModel.MainControl.ComRACentral.MainUnitSendCmdBusyRetry(Constant.RA3100CmdPortNumber, MainViewModel.FTPClient.ConnectParam.IPAddress, CommandCode.I14, param);
					switch (res)
					{
						case (int)ConnectResultEnum.ErrNotConnect:
							ret = (int)FTPResultEnum.ErrNotConnect;
							break;
						default:
							if (cmdRes.Ret != (int)CmdResult.Result.ACK)
							{
								// Literal 2 (the dialog's busy message) when the unit answered BSY
								// through all the retries.
								ret = cmdRes.Ret == CmdResult.Result.NAK && cmdRes.CmdCode == CommandCode.BSY ? 2 : (int)FTPResultEnum.NGDataNotFound;
							}
							else
							{
								if (cmdRes.Param.Length > 2)
								{
									if (cmdRes.Param[0] == 0x02 && cmdRes.Param[cmdRes.Param.Length - 1] == 0x03)
									{
										string ItemName = "";
										ItemName = cmdRes.Param.Substring(1, cmdRes.Param.Length - 2);
										if (ItemName != "") 
										{
											// Removes every entry with that name, duplicates
											// included. A name with no match leaves the list as it
											// was.
											itemList.RemoveAll(u => u.ItemName == ItemName);
										}
									}
								}
							}
							break;
					}
				}
				catch
				{
					// Exceptions from the send itself also land here.
					ret = (int)FTPResultEnum.NGDataNotFound;
				}
			});
			return ret;
		}

		/// <summary>
		/// Only an ErrNotConnect from FTPGetDataList stops the listing chain; any other listing
		/// result is passed over and the next folder is still read. A non-Success from the target
		/// check (Mismatch, TargetExclusion, 2, NGDataNotFound) skips every list, and one from
		/// FTPDelDataTask skips all later lists.
		/// </summary>
		private async Task<int> FTPGetDataListTask()
		{
			int ret = (int)FTPResultEnum.Success;
			bool CmdSupport = false;
			if (ret == (int)FTPResultEnum.Success)
			{
				(ret, CmdSupport) = await FTPTargetCheckTask();
			}
			if (ret == (int)FTPResultEnum.Success)
			{
				if (await MainViewModel.FTPClient.FTPGetDataList(Constant.RecordFolderName, MainViewModel.FTPRecordDataList) == FTPResultEnum.ErrNotConnect)
				{
					ret = (int)FTPResultEnum.ErrNotConnect;
				}
				else
				{
					// In-use pruning applies only to the record list and only when the version
					// check set CmdSupport.
					if (CmdSupport)
					{
						ret = await FTPDelDataTask(Constant.RecordFolderName, MainViewModel.FTPRecordDataList);
					}
				}
			}
			if (ret == (int)FTPResultEnum.Success)
			{
				if (await MainViewModel.FTPClient.FTPGetDataList(Constant.ScreenshotFolderName, MainViewModel.FTPScreenshotDataList) == FTPResultEnum.ErrNotConnect)
				{
					ret = (int)FTPResultEnum.ErrNotConnect;
				}
			}
			if (ret == (int)FTPResultEnum.Success)
			{
				if (await MainViewModel.FTPClient.FTPGetDataList(Constant.EnvFolderName, MainViewModel.FTPEnvDataList) == FTPResultEnum.ErrNotConnect)
				{
					ret = (int)FTPResultEnum.ErrNotConnect;
				}
			}
			if (ret == (int)FTPResultEnum.Success)
			{
				if (await MainViewModel.FTPClient.FTPGetDataList(Constant.CsvFolderName, MainViewModel.FTPCSVDataList) == FTPResultEnum.ErrNotConnect)
				{
					ret = (int)FTPResultEnum.ErrNotConnect;
				}
			}
			if (ret == (int)FTPResultEnum.Success)
			{
				if (await MainViewModel.FTPClient.FTPGetDataList(Constant.PdfFolderName, MainViewModel.FTPPdfDataList) == FTPResultEnum.ErrNotConnect)
				{
					ret = (int)FTPResultEnum.ErrNotConnect;
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns the result code together with CmdSupport. CmdSupport can be true while the code
		/// is a failure from the S56Q/S56 step, and FTPGetDataListTask then stops on the code.
		/// </summary>
		private async Task<(int, bool)> FTPTargetCheckTask()
		{
			int ret = (int)FTPResultEnum.Success;
			bool CmdSupport = false;
			await Dispatcher.RunTaskAsync(async () =>
			{
				if (ret == (int)FTPResultEnum.Success)
				{
					try
					{
						CmdResult cmdRes = new CmdResult(CmdResult.Result.TimeOut, CommandCode.BSY);
						var (res, Cmdre) = await MainViewModel.MainControl.ComRACentral.MainUnitSendCmdBusyRetry(Constant.RA3100CmdPortNumber, MainViewModel.FTPClient.ConnectParam.IPAddress, CommandCode.I00, string.Empty);
						cmdRes = Cmdre;
						switch (res)
						{
							case (int)ConnectResultEnum.ErrNotConnect:
								ret = (int)FTPResultEnum.ErrNotConnect;
								break;
							default:
								if (cmdRes.Ret != (int)CmdResult.Result.ACK)
								{
									ret = cmdRes.Ret == CmdResult.Result.NAK && cmdRes.CmdCode == CommandCode.BSY ? 2 : (int)FTPResultEnum.NGDataNotFound;
								}
								else
								{
									// Takes the third space-separated token as a dotted version.
									// For example, "a b 1.2.5" gives ver = {"1","2","5"}, and
									// ver[0] is never checked.
									string[] ver = cmdRes.Param.Split(' ')[2].Split('.');
									// A second field below 2 gives Mismatch. Above 2 enables
									// support. Exactly 2 needs a third field of 4 or more, so
									// 1.2.5 is supported and 1.2.3 is not.
									if (Int32.Parse(ver[1]) < 2)
									{
										ret = (int)FTPResultEnum.Mismatch;
										CmdSupport = false;
									}
									else
									{
										if (Int32.Parse(ver[1]) > 2)
										{
											CmdSupport = true;
										}
										else
										{
											if (Int32.Parse(ver[2]) >= 4)
											{
												CmdSupport = true;
											}
											else
											{
												CmdSupport = false;
											}
										}
									}
								}
								break;
						}
					}
					catch
					{
						// A reply with too few tokens or non-numeric fields throws and ends here.
						ret = (int)FTPResultEnum.NGDataNotFound;
					}
				}
				// S56Q is queried only after a supported version was found.
				if (ret == (int)FTPResultEnum.Success && CmdSupport == true)
				{
					try
					{
						CmdResult cmdRes = new CmdResult(CmdResult.Result.TimeOut, CommandCode.BSY);
						var (res, cmdR) = await MainViewModel.MainControl.ComRACentral.MainUnitSendCmdBusyRetry(Constant.RA3100CmdPortNumber, MainViewModel.FTPClient.ConnectParam.IPAddress, CommandCode.S56Q, string.Empty);
						cmdRes = cmdR;
						switch (res)
						{
							case (int)ConnectResultEnum.ErrNotConnect:
								ret = (int)FTPResultEnum.ErrNotConnect;
								break;
						}
						// An ErrNotConnect from the send skips reading the reply.
						if (ret == (int)FTPResultEnum.Success)
						{
							if (cmdRes.Ret != (int)CmdResult.Result.ACK)
							{
								ret = cmdRes.Ret == CmdResult.Result.NAK && cmdRes.CmdCode == CommandCode.BSY ? 2 : (int)FTPResultEnum.NGDataNotFound;
							}
							else
							{
								// A reply needs at least three comma fields, or the index throws
								// into the catch. A nonzero sw changes nothing and the result
								// stays Success.
								string[] param = cmdRes.Param.Split(',');
								int sw = Convert.ToInt32(param[1]);
								int wpch = Convert.ToInt32(param[2]);
								if (sw == 0)
								{
									using UctlDialogBox uctlDb = new UctlDialogBox(MainViewModel);
									// The prompt uses the Download_ and TurnOnFTPServer resources.
									// Only OK continues.
									if (await uctlDb.ShowDialogAsync(ResourceLoader.GetForViewIndependentUse().GetString("Download_"), ResourceLoader.GetForViewIndependentUse().GetString("TurnOnFTPServer"), UctlDialogBox.Buttons.OKCancel, true) == UctlDialogBox.DialogResult.OK)
									{
										// Sends 1 with wpch as read back. For example, the reply
										// "x,0,3" sends "1,3".
										var (r1, cmdr) = await MainViewModel.MainControl.ComRACentral.MainUnitSendCmdBusyRetry(Constant.RA3100CmdPortNumber, MainViewModel.FTPClient.ConnectParam.IPAddress, CommandCode.S56, "1," + wpch.ToString());
										switch (r1)
										{
											case (int)ConnectResultEnum.ErrNotConnect:
												ret = (int)FTPResultEnum.ErrNotConnect;
												break;
											default:
												if (cmdr.Ret != (int)CmdResult.Result.ACK)
												{
													ret = cmdr.Ret == CmdResult.Result.NAK && cmdr.CmdCode == CommandCode.BSY ? 2 : (int)FTPResultEnum.NGDataNotFound;
												}
												break;
										}
									}
									else
									{
										// Cancelling returns TargetExclusion, so
										// FTPGetDataListTask reads no lists.
										ret = (int)FTPResultEnum.TargetExclusion;
									}
								}
							}
						}
					}
					catch
					{
						ret = (int)FTPResultEnum.NGDataNotFound;
					}
				}
			});
			return (ret, CmdSupport);
		}

		/// <summary>
		/// ファイル存在チェック
		/// </summary>
		/// <param name="exportItemName">ファイル名</param>
		/// <returns>
		/// -1: ファイルが存在 0: ファイルが存在しない
		/// </returns>
		private async Task<int> CheckExporFile(string exportFolder, string exportItemName)
		{
			int dret = 0;
			try
			{
				// The folder path is joined by plain concatenation, so exportFolder must carry its
				// own leading separator. A missing folder or any other exception is swallowed and
				// gives 0.
				if (await (await StorageFolder.GetFolderFromPathAsync($@"{SaveDestination.Folder.Path}{exportFolder}")).TryGetItemAsync(exportItemName) != null) dret = -1;
			}
			catch
			{
			}
			return dret;
		}
		/// <summary>
		/// ファイル存在チェック
		/// </summary>
		/// <param name="importItemName">ファイル名</param>
		/// <returns>
		/// 1: ファイルが存在 2: ファイルが存在しない
		/// </returns>
		private async Task<int> CheckImportFile(string importFolder, string importItemName)
		{
			// Unlike CheckExporFile there is no catch, so a missing folder throws to the caller.
			if (await (await StorageFolder.GetFolderFromPathAsync($@"{SaveDestination.Folder.Path}{importFolder}")).TryGetItemAsync(importItemName) != null) return 1;
			return 2;
		}
	}
}
