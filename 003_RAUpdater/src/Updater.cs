using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace RAUpdater
{
    /// <summary>
    /// Windows-side work of the updater: processes, the USB driver (through PowerShell and
    /// pnputil) and the OS shutdown. Every int result is 0 or more on success and negative on
    /// failure.
    /// </summary>
    class Updater
    {
        /// <summary>
        /// Turns an exception into a negative code: the Win32 error for a Win32Exception, else the
        /// exception's HRESULT, else -1.
        /// </summary>
        public int ConvertExToCode(Exception inexCode)
        {
            Win32Exception win32Ex = inexCode as Win32Exception;
            if (win32Ex != null && win32Ex.NativeErrorCode > 0)
            {
                return -win32Ex.NativeErrorCode;
            }
            return inexCode.HResult < 0 ? inexCode.HResult : -1;
        }

        /// <summary>
        /// Removes every device with the USB vendor and product ID, and the driver package it uses.
        /// No such device is not a failure.
        /// </summary>
        public int UninstallDriver(uint inuiVendorID, uint inuiDeviceID)
        {
            string vstrHwID = "USB\\VID_" + inuiVendorID.ToString("X4") + "&PID_" + inuiDeviceID.ToString("X4");
            string vstrCmd =
                "$r = 0; " +
                "foreach ($d in @(Get-PnpDevice | Where-Object { $_.HardwareID -like '" + vstrHwID + "*' })) { " +
                "$inf = (Get-PnpDeviceProperty -InstanceId $d.InstanceId -KeyName DEVPKEY_Device_DriverInfPath).Data; " +
                "if ($inf -like 'oem*.inf') { pnputil.exe /delete-driver $inf /uninstall /force | Out-Null; if ($LASTEXITCODE -ne 0 -and $LASTEXITCODE -ne 3010) { $r = 1 } } " +
                "pnputil.exe /remove-device $d.InstanceId | Out-Null }; " +
                "exit $r";
            // -EncodedCommand takes the script as Base64 of UTF-16LE, so no quoting rules apply.
            return RunAndWait("PowerShell.exe", "-NoProfile -EncodedCommand " + Convert.ToBase64String(Encoding.Unicode.GetBytes(vstrCmd)));
        }

        /// <summary>
        /// Adds the driver package and installs it on matching devices, if any are present.
        /// </summary>
        public int InstallDriver(string instInfPath)
        {
            if (File.Exists(instInfPath) == false)
            {
                return -1;
            }
            int viRet = RunAndWait("pnputil.exe", "/add-driver \"" + instInfPath + "\" /install");
            // 259 (no more items): the package was added, but no device present takes it now, as
            // after UninstallDriver has removed the device node.
            return viRet == -259 ? 0 : viRet;
        }

        public bool IsProcess(string instName)
        {
            return Process.GetProcessesByName(instName).Length > 0;
        }

        /// <summary>
        /// Starts a program and returns at once, without waiting for it.
        /// </summary>
        public int LaunchApplication(string instPath, bool inbHidden, string instArgs)
        {
            try
            {
                ProcessStartInfo vInfo = new ProcessStartInfo(instPath, instArgs);
                vInfo.WorkingDirectory = Path.GetDirectoryName(instPath);
                vInfo.UseShellExecute = true;
                if (inbHidden)
                {
                    vInfo.WindowStyle = ProcessWindowStyle.Hidden;
                }
                Process.Start(vInfo);
            }
            catch (Exception ex)
            {
                return ConvertExToCode(ex);
            }
            return 0;
        }

        /// <summary>
        /// Shuts the OS down at once, closing running programs without asking.
        /// </summary>
        public int OSShutdown()
        {
            return RunAndWait("shutdown.exe", "/s /f /t 0");
        }

        // Runs a program hidden and waits for it. Exit code 0 and 3010 (done, restart needed) are
        // success.
        private int RunAndWait(string instFile, string instArgs)
        {
            try
            {
                ProcessStartInfo vInfo = new ProcessStartInfo(instFile, instArgs);
                vInfo.UseShellExecute = false;
                vInfo.CreateNoWindow = true;
                using (Process vProcess = Process.Start(vInfo))
                {
                    vProcess.WaitForExit();
                    if (vProcess.ExitCode == 0 || vProcess.ExitCode == 3010)
                    {
                        return 0;
                    }
                    return vProcess.ExitCode > 0 ? -vProcess.ExitCode : vProcess.ExitCode;
                }
            }
            catch (Exception ex)
            {
                return ConvertExToCode(ex);
            }
        }
    }
}
