/*
 * Polls the shared global buffer on each timer tick and copies the RA3100 status, record, module,
 * event, memory, trigger, OS, system, error and UIF data into the rA3100 model. The whole tick
 * runs under one lock in a fixed order. Status is read first because later steps read the slot
 * info words in gBMStatusSampleData and the record counters in RA3100Status. Several readers keep
 * the timestamp of the previous sample and refresh the model only when it changed. The tick ends
 * by recomputing per-sample data sizes from the slot modules. GBMConnect paces connection retries,
 * and SetModule decodes packed module and status words into a Slot.
 */
using System;
using System.Linq;
using UwpGBM;

namespace Omniace.Models
{
    using GBMSampleData_I = GBMSampleDataArray<int>;
    using GBMSampleData_X = GBMSampleDataArray<long>;
    using GBMSampleData_UC = GBMSampleDataArray<byte>;
    using GBMSampleData_UI = GBMSampleDataArray<uint>;
    using GBMSampleData_L = GBMSampleData<long>;

    /// <summary>
    /// ComRACentral
    /// </summary>
    public partial class ComRACentral
    {
        /// <summary>
        /// GBMチェック処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GBMCheckTimer_Elapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers.Timer can raise Elapsed on a pool thread while an earlier tick is
            // still running, so this lock keeps ticks from interleaving their reads of the shared
            // sample buffers and their writes to rA3100.
            lock (GbmUpdateLockFlag)
            {
                // Must run first: the record checks below read the RA3100Status it fills, and
                // UpdateModulesParameter reads slot info words from the status sample it reads.
                UpdateStatus();
                // preRecEndNumber is not updated while RecordEndNumber is 0, so a stop that
                // arrives early is handled on a later tick. Example: pre 3 and stop count 4 with
                // RecordEndNumber 0 does nothing; the next tick with RecordEndNumber 1 calls
                // EndRecord and stores 4.
                if (rA3100.RA3100Status.NumberOfRecordStop != preRecEndNumber && rA3100.RA3100Status.RecordEndNumber > 0)
                {
                    preRecEndNumber = rA3100.RA3100Status.NumberOfRecordStop;
                    rA3100.RA3100MemStatus.EndRecord();
                }
                // Checked after the stop test, so if both counters advance in one tick the old
                // record is ended before the new one is initialized.
                if (rA3100.RA3100Status.NumberOfRecordStart != preRecStartNumber)
                {
                    preRecStartNumber = rA3100.RA3100Status.NumberOfRecordStart;
                    rA3100.RA3100MemStatus.InitializeRecord();
                }
                // SetRecording runs only when RecordStatus is Record and differs from
                // preRA3100Status.
                if (preRA3100Status != rA3100.RA3100Status.RecordStatus && rA3100.RA3100Status.RecordStatus == RA3100Status.Status.Record)
                {
                    rA3100.RA3100MemStatus.SetRecording();
                }
                // Record parameters are refreshed before the next line reads them and before
                // UpdateMemStatus and UpdateOneSampleDataSize use MemRecordParameter, DataType and
                // ControlMode.
                UpdateRecordParameter();
                // Derived from the record parameters just refreshed, so the flag reflects this
                // tick's presets.
                rA3100.RA3100Status.IsContainsIntervalInRecordMode = rA3100.RA3100RecordParameter.ContainsPreset(RA3100RecordParameter.RecordModeItemEnum.Interval);
                UpdateModulesParameter();
                UpdateEvent();
                // Called with force false from the timer; the method takes its own lock as well
                // because it is public and can be called outside this tick.
                UpdateMemStatus(false);
                UpdateTriggerParameter();
                UpdateOsInfo();
                UpdateSystem();
                UpdateErrorInfo();
                UpdateUIFParameters();
                // Runs last because it reads slot modules that UpdateModulesParameter may have
                // rebuilt this tick and record parameters refreshed above.
                UpdateOneSampleDataSize();
            }
        }

        /// <summary>
        /// Connect to the specified global buffer.
        /// </summary>
        /// <param name="globalBuffer">globalBuffer.</param>
        /// <param name="hostName">Host name.</param>
        /// <param name="port">port number.</param>
        /// <param name="bufferName">Global Buffer name.</param>
        /// <param name="retryTimes">Retry time count search MAIN GBM header, 0 = no retry.</param>
        /// <param name="retryInterval">Retry interval(msec).</param>
        /// <returns>[q|0]=success, have retried q times.[-r|0]=failure, have retried r times.</returns>
        private int GBMConnect(GlobalBufferManagerEx globalBuffer, string hostName, int port, string bufferName, int retryTimes, int retryInterval)
        {
            // Declared outside the loop so that the failure return can use its final value.
            int retryCount;
            long checkStartMSec = 0;

            // With retryTimes of 0 or less the loop body never runs and the method returns 0
            // without attempting a connection.
            for (retryCount = 0; retryCount < retryTimes; retryCount++)
            {
                try
                {
                    // The start of each attempt is recorded so that a failed attempt sleeps only
                    // for the rest of the interval, not a full interval on top of its own
                    // duration.
                    checkStartMSec = this.stopwatch.ElapsedMilliseconds;
                    globalBuffer.GBMConnect(hostName, port, bufferName);

                    // When GBMConnect() not failed.
                    if (globalBuffer.iNumSamples > 0 && globalBuffer.iNumberChannels > 0 && globalBuffer.iNumberChannelElements > 0 && globalBuffer.iSampleSize > 0)
                    {
                        // Success requires all four buffer geometry fields to be positive. When
                        // the call returns but a field is still 0, the loop moves on at once
                        // without sleeping, because only the catch path waits. Example: success on
                        // the third attempt returns 2.
                        return retryCount;
                    }
                }
                catch (Exception)
                {
                    // The pacing uses Constant.RetryInterval. If it were 1000 ms and the attempt
                    // failed after 300 ms, the thread sleeps 700 ms; an attempt that took longer
                    // than the interval does not sleep.
                    long elapseMSec = this.stopwatch.ElapsedMilliseconds - checkStartMSec;
                    if (elapseMSec < Constant.RetryInterval)
                    {
                        System.Threading.Thread.Sleep((int)(Constant.RetryInterval - elapseMSec));
                    }
                }
            }

            // Every attempt failed, so the result is minus the number of attempts. Example:
            // retryTimes 5 gives -5.
            return (retryCount) * (-1);
        }

        /// <summary>
        /// Update RA3100 structure from global buffer.
        /// </summary>
        private void UpdateStatus()
        {
            // When the read fails, nothing is updated and the model keeps the values from the
            // previous tick.
            if (this.GBMbRa3100Status.GBMReadCurrentSampleEx(gBMStatusSampleData))
            {
                // Updates the general status before the per-slot bits below.
                this.rA3100.RA3100Status.Update(gBMStatusSampleData);

                if (this.rA3100.Slot[0] != null)
                {
                    // Each slot's access status word holds one flag per bit: 0x01 Busy, 0x02
                    // Error, 0x04 TEDS, 0x08 BAL, 0x10 Bridge. Example: 0x05 sets Busy and TEDS
                    // and clears the others. Slot index i reads the Slot(i+1) field, and null
                    // slots are skipped.
                    this.rA3100.Slot[0].Module.Busy = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot1ModuleAccessStatus] & 0x00000001) != 0;
                    this.rA3100.Slot[0].Module.Error = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot1ModuleAccessStatus] & 0x00000002) != 0;
                    this.rA3100.Slot[0].Module.TEDS = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot1ModuleAccessStatus] & 0x00000004) != 0;
                    this.rA3100.Slot[0].Module.BAL = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot1ModuleAccessStatus] & 0x00000008) != 0;
                    this.rA3100.Slot[0].Module.Bridge = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot1ModuleAccessStatus] & 0x00000010) != 0;
                }
                if (this.rA3100.Slot[1] != null)
                {
                    this.rA3100.Slot[1].Module.Busy = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot2ModuleAccessStatus] & 0x00000001) != 0;
                    this.rA3100.Slot[1].Module.Error = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot2ModuleAccessStatus] & 0x00000002) != 0;
                    this.rA3100.Slot[1].Module.TEDS = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot2ModuleAccessStatus] & 0x00000004) != 0;
                    this.rA3100.Slot[1].Module.BAL = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot2ModuleAccessStatus] & 0x00000008) != 0;
                    this.rA3100.Slot[1].Module.Bridge = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot2ModuleAccessStatus] & 0x00000010) != 0;
                }
                if (this.rA3100.Slot[2] != null)
                {
                    this.rA3100.Slot[2].Module.Busy = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot3ModuleAccessStatus] & 0x00000001) != 0;
                    this.rA3100.Slot[2].Module.Error = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot3ModuleAccessStatus] & 0x00000002) != 0;
                    this.rA3100.Slot[2].Module.TEDS = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot3ModuleAccessStatus] & 0x00000004) != 0;
                    this.rA3100.Slot[2].Module.BAL = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot3ModuleAccessStatus] & 0x00000008) != 0;
                    this.rA3100.Slot[2].Module.Bridge = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot3ModuleAccessStatus] & 0x00000010) != 0;
                }
                if (this.rA3100.Slot[3] != null)
                {
                    this.rA3100.Slot[3].Module.Busy = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot4ModuleAccessStatus] & 0x00000001) != 0;
                    this.rA3100.Slot[3].Module.Error = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot4ModuleAccessStatus] & 0x00000002) != 0;
                    this.rA3100.Slot[3].Module.TEDS = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot4ModuleAccessStatus] & 0x00000004) != 0;
                    this.rA3100.Slot[3].Module.BAL = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot4ModuleAccessStatus] & 0x00000008) != 0;
                    this.rA3100.Slot[3].Module.Bridge = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot4ModuleAccessStatus] & 0x00000010) != 0;
                }
                if (this.rA3100.Slot[4] != null)
                {
                    this.rA3100.Slot[4].Module.Busy = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot5ModuleAccessStatus] & 0x00000001) != 0;
                    this.rA3100.Slot[4].Module.Error = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot5ModuleAccessStatus] & 0x00000002) != 0;
                    this.rA3100.Slot[4].Module.TEDS = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot5ModuleAccessStatus] & 0x00000004) != 0;
                    this.rA3100.Slot[4].Module.BAL = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot5ModuleAccessStatus] & 0x00000008) != 0;
                    this.rA3100.Slot[4].Module.Bridge = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot5ModuleAccessStatus] & 0x00000010) != 0;
                }
                if (this.rA3100.Slot[5] != null)
                {
                    this.rA3100.Slot[5].Module.Busy = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot6ModuleAccessStatus] & 0x00000001) != 0;
                    this.rA3100.Slot[5].Module.Error = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot6ModuleAccessStatus] & 0x00000002) != 0;
                    this.rA3100.Slot[5].Module.TEDS = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot6ModuleAccessStatus] & 0x00000004) != 0;
                    this.rA3100.Slot[5].Module.BAL = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot6ModuleAccessStatus] & 0x00000008) != 0;
                    this.rA3100.Slot[5].Module.Bridge = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot6ModuleAccessStatus] & 0x00000010) != 0;
                }
                if (this.rA3100.Slot[6] != null)
                {
                    this.rA3100.Slot[6].Module.Busy = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot7ModuleAccessStatus] & 0x00000001) != 0;
                    this.rA3100.Slot[6].Module.Error = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot7ModuleAccessStatus] & 0x00000002) != 0;
                    this.rA3100.Slot[6].Module.TEDS = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot7ModuleAccessStatus] & 0x00000004) != 0;
                    this.rA3100.Slot[6].Module.BAL = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot7ModuleAccessStatus] & 0x00000008) != 0;
                    this.rA3100.Slot[6].Module.Bridge = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot7ModuleAccessStatus] & 0x00000010) != 0;
                }
                if (this.rA3100.Slot[7] != null)
                {
                    this.rA3100.Slot[7].Module.Busy = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot8ModuleAccessStatus] & 0x00000001) != 0;
                    this.rA3100.Slot[7].Module.Error = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot8ModuleAccessStatus] & 0x00000002) != 0;
                    this.rA3100.Slot[7].Module.TEDS = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot8ModuleAccessStatus] & 0x00000004) != 0;
                    this.rA3100.Slot[7].Module.BAL = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot8ModuleAccessStatus] & 0x00000008) != 0;
                    this.rA3100.Slot[7].Module.Bridge = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot8ModuleAccessStatus] & 0x00000010) != 0;
                }
                if (this.rA3100.Slot[8] != null)
                {
                    this.rA3100.Slot[8].Module.Busy = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot9ModuleAccessStatus] & 0x00000001) != 0;
                    this.rA3100.Slot[8].Module.Error = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot9ModuleAccessStatus] & 0x00000002) != 0;
                    this.rA3100.Slot[8].Module.TEDS = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot9ModuleAccessStatus] & 0x00000004) != 0;
                    this.rA3100.Slot[8].Module.BAL = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot9ModuleAccessStatus] & 0x00000008) != 0;
                    this.rA3100.Slot[8].Module.Bridge = (this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot9ModuleAccessStatus] & 0x00000010) != 0;
                }
            }
        }

        /// <summary>
        /// Update ModulesParameter from GBM.
        /// </summary>
        public void InitializeModulesParameter()
        {
            // The read of the module parameter sample only gates the rebuild. The slot info words
            // passed below come from gBMStatusSampleData, so UpdateStatus must have filled it
            // before this is called.
            if (GBMbRa3100ModuleParameter.GBMReadCurrentSampleEx(gBMModuleParameterSampleData))
            {
                // Slots 0 to 8 each get their own ModuleInfo word from the status sample, in slot
                // order.
                this.UpdateModuleParameter(this.rA3100, 0, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot1ModuleInfo]);
                this.UpdateModuleParameter(this.rA3100, 1, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot2ModuleInfo]);
                this.UpdateModuleParameter(this.rA3100, 2, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot3ModuleInfo]);
                this.UpdateModuleParameter(this.rA3100, 3, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot4ModuleInfo]);
                this.UpdateModuleParameter(this.rA3100, 4, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot5ModuleInfo]);
                this.UpdateModuleParameter(this.rA3100, 5, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot6ModuleInfo]);
                this.UpdateModuleParameter(this.rA3100, 6, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot7ModuleInfo]);
                this.UpdateModuleParameter(this.rA3100, 7, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot8ModuleInfo]);
                this.UpdateModuleParameter(this.rA3100, 8, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot9ModuleInfo]);

                // notify modules constructed.
                ModuleParamChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Update ModulesParameter from GBM.
        /// </summary>
        private void UpdateModulesParameter()
        {
            // The previous sample's timestamp is saved before the read overwrites the shared
            // sample object; a changed timestamp after the read marks a new sample. Example: 100
            // s/500 ns before and 100 s/600 ns after triggers a rebuild.
            ulong preTimeSecs = this.gBMModuleParameterSampleData.ulTimeSecs;
            ulong preTimeNSecs = this.gBMModuleParameterSampleData.ulTimeNSecs;

            if (GBMbRa3100ModuleParameter.GBMReadCurrentSampleEx(gBMModuleParameterSampleData))
            {
                // UpdateModulesParameterFlg forces a rebuild even when the timestamp did not
                // change.
                if (preTimeSecs != this.gBMModuleParameterSampleData.ulTimeSecs
                || preTimeNSecs != this.gBMModuleParameterSampleData.ulTimeNSecs
                || this.UpdateModulesParameterFlg)
                {
                    // Cleared before the rebuild, so one set of the flag forces exactly one pass.
                    this.UpdateModulesParameterFlg = false;

                    // The slot info words come from the status sample read by UpdateStatus earlier
                    // in the same tick.
                    this.UpdateModuleParameter(this.rA3100, 0, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot1ModuleInfo]);
                    this.UpdateModuleParameter(this.rA3100, 1, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot2ModuleInfo]);
                    this.UpdateModuleParameter(this.rA3100, 2, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot3ModuleInfo]);
                    this.UpdateModuleParameter(this.rA3100, 3, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot4ModuleInfo]);
                    this.UpdateModuleParameter(this.rA3100, 4, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot5ModuleInfo]);
                    this.UpdateModuleParameter(this.rA3100, 5, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot6ModuleInfo]);
                    this.UpdateModuleParameter(this.rA3100, 6, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot7ModuleInfo]);
                    this.UpdateModuleParameter(this.rA3100, 7, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot8ModuleInfo]);
                    this.UpdateModuleParameter(this.rA3100, 8, this.gBMStatusSampleData.dVal[Constant.GBMStructure.GBMStatus.Slot9ModuleInfo]);

                    // notify modules constructed.
                    ModuleParamChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Update RecordParameter from GBM.
        /// </summary>
        private void UpdateRecordParameter()
        {
            // Both timestamps are cast to long in the same way, so the inequality below still
            // detects any change even if a value wraps negative.
            long preTimeSecs = (long)(this.gBMRecordParameterSampleData.ulTimeSecs);
            long preTimeNSecs = (long)(this.gBMRecordParameterSampleData.ulTimeNSecs);

            if (GBMbRa3100RecordParameter.GBMReadCurrentSampleEx(gBMRecordParameterSampleData))
            {
                if (preTimeSecs != (long)(this.gBMRecordParameterSampleData.ulTimeSecs) || preTimeNSecs != (long)(this.gBMRecordParameterSampleData.ulTimeNSecs))
                {
                    // RA3100RecordParameter is rewritten only when the sample's timestamp moved,
                    // not on every tick.
                    this.rA3100.RA3100RecordParameter.Update(gBMRecordParameterSampleData);
                }
            }
        }

        /// <summary>
        /// Update Event from GBM.
        /// </summary>
        private void UpdateEvent()
        {
            // There is no timestamp check, so the event model is updated on every tick whose read
            // succeeds.
            if (GBMbRa3100Event.GBMReadCurrentSampleEx(gBMEventSampleData))
            {
                this.rA3100.RA3100Event.Update(gBMEventSampleData);
            }
        }

        /// <summary>
        /// Update RA3100 MemStatus from GBM.
        /// </summary>
        /// <param name="force"></param>
        public void UpdateMemStatus(bool force)
        {
            // This lock serializes timer and outside callers; the timer reaches it while already
            // holding GbmUpdateLockFlag.
            lock (updateMemStatusLock)
            {
                if (GBMbRa3100MemStatus.GBMReadCurrentSampleEx(gBMMemstatusSampleData))
                {
                    // Uses MemRecordParameter, which the timer tick refreshes in
                    // UpdateRecordParameter before this call.
                    this.rA3100.RA3100MemStatus.Update(gBMMemstatusSampleData, this.rA3100.RA3100RecordParameter.MemRecordParameter, force);
                }
            }
        }
        /// <summary>
        /// Update Trigger Parameter from GBM.
        /// </summary>
        private void UpdateTriggerParameter()
        {
            // Updated on every successful read, with no change detection.
            if (GBMbRa3100TriggerParameter.GBMReadCurrentSampleEx(gBMTrigParamSampleData))
            {
                this.rA3100.RA3100TriggerParameter.Update(gBMTrigParamSampleData);
            }
        }

        /// <summary>
        /// Update OS Info from GBM.
        /// </summary>
        private void UpdateOsInfo()
        {
            // Updated on every successful read, with no change detection.
            if (GBMbRa3100OSInfo.GBMReadCurrentSampleEx(gBMOSInfoSampleData))
            {
                this.rA3100.RA3100OSInfo.Update(gBMOSInfoSampleData);
            }
        }


        /// <summary>
        /// Update RA3100 Sequence Time Structure.
        /// </summary>
        private void UpdateSystem()
        {
            // The baseline stored in ulSecSystem and ulNSecSystem is the record parameter sample's
            // timestamp. RA3100System is updated only when the system sample's timestamp differs
            // from that baseline.
            this.ulSecSystem = (long)(this.gBMRecordParameterSampleData.ulTimeSecs);
            this.ulNSecSystem = (long)(this.gBMRecordParameterSampleData.ulTimeNSecs);

            if (GBMbRa3100System.GBMReadCurrentSampleEx(gBMSystemSampleData))
            {
                if (this.ulSecSystem != (long)(this.gBMSystemSampleData.ulTimeSecs) || this.ulNSecSystem != (long)(this.gBMSystemSampleData.ulTimeNSecs))
                {
                    rA3100.RA3100System.Update(gBMSystemSampleData);
                }
            }
        }

        /// <summary>
        /// Error履歴のインデックス更新用バッファを取得する。
        /// </summary>
        private void FirstUpdateErrorInfo()
        {
            // Passes the current error sample to FirstUpdate; UpdateErrorInfo reads
            // RA3100ErrorInfo.FirstDrive to choose how it reads samples.
            if (GBMbRa3100ErrorInfo.GBMReadCurrentSampleEx(gBMErrorInfoSampleData))
            {
                rA3100.RA3100ErrorInfo.FirstUpdate(this.gBMErrorInfoSampleData);
            }
        }

        /// <summary>
        /// Error履歴を更新する。
        /// </summary>
        private void UpdateErrorInfo()
        {
            // 0 means no new error samples were read.
            uint NewSampleCount = 0;

            // While FirstDrive is false, only the current sample is read and passed with a count
            // of 1.
            if (rA3100.RA3100ErrorInfo.FirstDrive == false)
            {
                if (GBMbRa3100ErrorInfo.GBMReadCurrentSampleEx(gBMErrorInfoSampleData))
                {
                    rA3100.RA3100ErrorInfo.Update(gBMErrorInfoSampleData, 1);
                }
            }
            else
            {
                // Otherwise the read continues from the sample count already held in
                // gBMErrorInfoSampleData and returns how many new samples arrived.
                NewSampleCount = GBMbRa3100ErrorInfo.GBMReadSamplesContinue(gBMErrorInfoSampleData, this.gBMErrorInfoSampleData.iSampleCount, 0, GBMbRa3100ErrorInfo.iSampleSize);
                if (NewSampleCount != 0)
                {
                    // A return of 0 skips Update, so the history is touched only when new entries
                    // exist.
                    rA3100.RA3100ErrorInfo.Update(gBMErrorInfoSampleData, NewSampleCount);
                }
            }
        }

        /// <summary>
        /// UIF Parameterを更新する。
        /// </summary>
        private void UpdateUIFParameters()
        {
            // Nothing here reads the UIF sample. The method compares its RecordProhibitedActive
            // value with the last value seen and raises the event only on a change, so a value
            // that stays the same raises it once at most.
            if (this.preRecordProhibitedActive != this.gBMRAUIFsParameterSampleData.dVal[Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive])
            {
                this.preRecordProhibitedActive = this.gBMRAUIFsParameterSampleData.dVal[Constant.GBMStructure.GBMUIFParameter.RecordProhibitedActive];
                UIFParameterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 1サンプルのデータサイズを更新する
        /// </summary>
        private void UpdateOneSampleDataSize()
        {
            // activeCount counts active channels and allCount counts every channel of the present
            // slots; the record types below use one or the other.
            int activeCount = 0;
            int allCount = 0;

            int moduleParameter = 0;
            int dataType = 0;
            int headerSize = 0;

            // Module active
            for (int i = 0; i < Constant.SlotNum; i++)
            {
                // Empty slots add nothing to either count.
                if (this.rA3100.Slot[i] != null)
                {
                    Modules.Module module = this.rA3100.Slot[i].Module;

                    // An RA30_105 module counts as a single channel, active when its first channel
                    // reports ModuleActive, whatever its channel count.
                    if (module.Type == (int)Constant.ModuleType.RA30_105)
                    {
                        Modules.ModuleRA30_105Channel channel1 = module.Channels[0] as Modules.ModuleRA30_105Channel;
                        activeCount += channel1.ModuleActive ? 1 : 0;
                        allCount++;
                    }
                    else
                    {
                        // Every other module adds one to allCount per channel and one to
                        // activeCount per active channel.
                        for (int j = 0; j < module.ChannelNum; j++)
                        {
                            activeCount += module.Channels[j].Active ? 1 : 0;
                            allCount++;
                        }
                    }
                }
            }

            // Printer Record
            // This unit has no OperationForce control mode (only R&D and MFG), so active channels count.
            moduleParameter = activeCount;
            // The header is added only when at least one channel is active, so no active channels
            // gives a size of 0 instead of 2.
            headerSize = moduleParameter == 0 ? 0 : 2;

            // 4 units per active channel plus the header. Example: 3 active channels give 3 * 4 +
            // 2 = 14.
            this.rA3100.RA3100RecordParameter.PrinterRecordParameter.OneSampleDataSizeFromModuleParameter = moduleParameter * 4 + headerSize;

            // SSD Record
            moduleParameter = activeCount;
            // SSD width per channel is 2 for Normal data and 4 for PP (peak pair) data.
            dataType = this.rA3100.RA3100RecordParameter.SSDRecordParameter.DataType == RA3100RecordParameter.SampleDataType.Normal ? 2 : 4;
            // Same header rule as the printer record.
            headerSize = moduleParameter == 0 ? 0 : 2;

            // Example: 3 active channels give 3 * 2 + 2 = 8 for Normal data and 3 * 4 + 2 = 14 for
            // PP data.
            this.rA3100.RA3100RecordParameter.SSDRecordParameter.OneSampleDataSizeFromModuleParameter = moduleParameter * dataType + headerSize;

            // Mem Record
            moduleParameter = this.rA3100.RA3100RecordParameter.ControlMode == RA3100RecordParameter.ControlModeEnum.MFG ? activeCount : allCount;

            // Memory record has no header and 2 units per channel. Active channels are counted in
            // MFG mode, otherwise all channels are counted. Example: 5 channels give 10.
            this.rA3100.RA3100RecordParameter.MemRecordParameter.OneSampleDataSizeFromModuleParameter = moduleParameter * 2;

        }

        /// <summary>
        /// Set unit type to system builder.
        /// </summary>
        /// <param name="rA3100">RA3100 information structure.</param>
        /// <param name="slotNo">Slot number.</param>
        /// <param name="moduleType">Type of unit.</param>
        /// <param name="status">Status of the unit.</param>
        public void SetModule(RA3100Structure rA3100, int slotNo, int moduleType, int status)
        {
            // Decode SW ver.
            int moduleId = (moduleType & 0x000000FF);
            // The module word is packed as version bytes major, middle and minor from the top
            // down, with the module id in the low byte. Example: 0x01020305 gives id 0x05 and
            // version "1.2.3". Masking before the cast keeps the top byte from being sign-extended
            // by the shift.
            uint moduleMajorVer = (uint)(moduleType & 0xFF000000) >> 24;
            uint moduleMiddleVer = (uint)(moduleType & 0x00FF0000) >> 16;
            uint moduleMinorVer = (uint)(moduleType & 0x0000FF00) >> 8;

            // "d" formats each part as plain decimal with no padding, so versions read like
            // "1.12.0".
            string swVer = moduleMajorVer.ToString("d") + "." + moduleMiddleVer.ToString("d") + "." + moduleMinorVer.ToString("d");

            // Module Status
            Slot.SlotStatus Slotstatus = Slot.SlotStatus.Uninserted;
            // FPGA Support Status
            Slot.FPGASupportStatus fpgaSupported = Slot.FPGASupportStatus.Supported;

            // Id 0 keeps the defaults Uninserted and Supported and ignores the status word.
            if (moduleId != 0)
            {
                // Get FPGA Support Status
                fpgaSupported = (Slot.FPGASupportStatus)(int)((status & 0xFFFF0000L) >> 16);
                // Get inserted status.
                if ((status & 0x00000002) == 0)
                {
                    // Bit 0x02 clear means the module is not supported; bit 0x04 then picks an
                    // unsupported id over an unsupported version. Example: status 0x4 gives
                    // NotSupportedID and 0x0 gives NotSupportedVer.
                    if ((status & 0x00000004) != 0)
                    {
                        Slotstatus = Slot.SlotStatus.NotSupportedID;
                    }
                    else
                    {
                        Slotstatus = Slot.SlotStatus.NotSupportedVer;
                    }
                }
                else if ((status & 0x00000001) != 0)
                {
                    // Bits 0x02 and 0x01 both set (status 0x3) give NewInserted; 0x02 alone gives
                    // Inserted.
                    Slotstatus = Slot.SlotStatus.NewInserted;
                }
                else
                {
                    Slotstatus = Slot.SlotStatus.Inserted;
                }
            }

            // Each branch assigns a new Slot object at slotNo, so any earlier Slot and Module for
            // that index are replaced, not updated.
            switch (moduleId)
            {
                case (int)Constant.ModuleType.RA30_101:
                    // Known module types get their own module class built from the decoded version
                    // string and the slot number, with the decoded status.
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_101(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_102:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_102(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_103:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_103(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_104:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_104(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_105:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_105(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_106:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_106(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_107:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_107(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_108:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_108(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_109:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_109(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_112:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_112(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_113:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_113(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_240:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_240(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_241:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_241(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_242:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_242(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.RA30_243:
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleRA30_243(swVer, slotNo), Slotstatus, fpgaSupported);
                    break;
                case (int)Constant.ModuleType.NONE:
                    // The NONE type always reports Uninserted, whatever the status bits decoded.
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleNone(), Slot.SlotStatus.Uninserted, fpgaSupported);
                    break;
                default:
                    // An id that is not listed is kept in a ModuleUnknown and always reported as
                    // NotSupportedID, overriding the status bits.
                    rA3100.Slot[slotNo] = new Slot(slotNo, new Modules.ModuleUnknown(moduleId, swVer, slotNo), Slot.SlotStatus.NotSupportedID, fpgaSupported);
                    break;
            }
        }
    }
}
