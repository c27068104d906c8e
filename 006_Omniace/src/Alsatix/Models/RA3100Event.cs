/*
 * Turns each event sample into key states, edge events and jog-dial steps. Update reads flags from
 * fixed slots of the sample's dVal array and refreshes the instantaneous-data snapshot and the
 * MaintenanceEvent copy. It then compares them with values kept from the previous call to raise
 * press/release, change and rotation events. Because edges exist only between consecutive calls,
 * every sample should pass through Update in order. Jog-dial rotation goes to one handler at a
 * time: AddJogdialRotationChanged and RemoveJogdialRotationChanged keep a stack of handlers and
 * keep only its top subscribed.
 */
using RA3100FileConverterWPF;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UwpGBM;

namespace Omniace.Models
{
    public class RA3100Event
    {
        /// <summary>
        /// These public fields are overwritten by every Update and raise nothing; only JogdialMode,
        /// JogdialEnabled and LockPanelKey notify, and only when their value actually changes.
        /// </summary>
        public bool PowerKey;
        public bool StartKey;
        public bool StopKey;
        public bool PrintKey;
        public int PrintStatus;
        public int JogdialRotation;
        public bool JogdialSwitch;

        private JogdialMode _JogdialMode;
        public JogdialMode JogdialMode
        {
            get
            {
                return _JogdialMode;
            }
            set
            {
                if (_JogdialMode != value)
                {
                    _JogdialMode = value;
                    OnJogdialModeChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gates the switch toggling of JogdialMode in Update; set by AddJogdialRotationChanged and
        /// cleared when RemoveJogdialRotationChanged empties the stack.
        /// </summary>
        private bool _JogdialEnabled;
        public bool JogdialEnabled
        {
            get
            {
                return _JogdialEnabled;
            }
            set
            {
                if (_JogdialEnabled != value)
                {
                    _JogdialEnabled = value;
                    OnJogdialEnabledChanged(new EventArgs());
                }
            }
        }

        public bool LockTouchpanel;

        private bool _LockPanelKey;
        public bool LockPanelKey
        {
            get
            {
                return _LockPanelKey;
            }
            set
            {
                if (_LockPanelKey != value)
                {
                    _LockPanelKey = value;
                    OnLockPanelKeyChanged(new EventArgs());
                }
            }
        }

        public bool ExtStartStop;
        public bool ExtMark;
        public bool ExtFeed;
        public bool ExtPrint;
        public bool FanStop;
        /// <summary>
        /// Raw value; OverRangeChanged carries only whether it is nonzero, so a change from 1 to 2
        /// raises the event with true again.
        /// </summary>
        public int OverRange;

        public MaintenanceEvent MaintenanceEvent { get; private set; } = new MaintenanceEvent();

        /// <summary>
        /// Previous-sample values for edge detection; because they start at false and 0, a key
        /// already held or an over-range already set on the first sample is reported as a new edge.
        /// </summary>
        private bool prePowerKey = false;

        private bool prePrintKey = false;

        private bool preExtPrint = false;

        private bool preExtFeed = false;

        private int preOverRange = 0;

        private Stopwatch swPrint = new Stopwatch();

        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {


            // A slot counts as set only when it equals exactly 1.
            PowerKey = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.PowerKey] == 1;

            StartKey = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.StartKey] == 1;

            // Set before StopKey and the lock check, which both read it; its setter may run
            // LockPanelKeyChanged handlers before the rest of this sample is applied.
            LockPanelKey = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.LockPanelKey] == 1;

            LockTouchpanel = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.LockTouchpanel] == 1;

            ExtFeed = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.ExtFeed] == 1;

            ExtPrint = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.ExtPrint] == 1;

            FanStop = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.FANStop] == 1;

            OverRange = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.OverRange];

            UpdateInstantaneousData(gBMSampleData);

            // A stop press is ignored while the panel key is locked.
            StopKey = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.StopKey] == 1 && LockPanelKey == false;



            MaintenanceEvent.Update(gBMSampleData);

            if (ExtPrint == true &&  preExtPrint == false)
            {
                OnExtPrintStart(new ExtPrintEventArgs( ExtPrintEventArgs.SourceEnum.RA30_112_PrintIn));
            }

            if (ExtPrint == false && preExtPrint == true)
            {
                OnExtPrintStop(new ExtPrintEventArgs( ExtPrintEventArgs.SourceEnum.RA30_112_PrintIn));
            }
            if (preOverRange != OverRange)
            {
                OnOverRangeChanged(OverRange != 0);
            }
            // Blocks the calling thread for at least a millisecond on every sample.
            System.Threading.Thread.Sleep(1);
            if (preExtFeed != ExtFeed)
            {
                OnExtFeedChanged(ExtFeed);
            }
            // Saved before the lock check, so print, feed and over-range edges keep being tracked
            // while the panel is locked.
            preExtPrint = ExtPrint;
            preExtFeed = ExtFeed;
            preOverRange = OverRange;
            // While locked, the stored counter follows the sample, so turns made during the lock
            // are not reported afterwards; switch, power and print handling is skipped, and their
            // previous values stay as they were before the lock.
            if (LockPanelKey)
            {
                //タッチパネルのロックが掛かっている
                JogdialRotation = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.JogdialRotation];
                return;
            }
            // Toggles between coarse and fine on the switch's press edge, but only while the jog
            // dial is enabled; JogdialSwitch still holds the last sample's state here.
            if (gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.JogdialSwitch] == 1 && JogdialSwitch == false && JogdialEnabled)
            {
                if (JogdialMode == JogdialMode.CoarseAdjustment)
                {
                    JogdialMode = JogdialMode.FineAdjustment;
                }
                else
                {
                    JogdialMode = JogdialMode.CoarseAdjustment;
                }

            }
            JogdialSwitch = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.JogdialSwitch] == 1;
            if (JogdialRotation != gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.JogdialRotation])
            {
                // Two counter steps make one reported step; the division truncates toward zero and
                // the new counter is stored, dropping any odd remainder. Example: 10 to 13 gives 1
                // and stores 13; 10 to 11 gives 0, so nothing is raised and 10 is kept, and a
                // later 12 gives 1; 10 to 7 gives -1.
                int sa = (gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.JogdialRotation] - JogdialRotation) / 2;
                if ( sa <= -1 || 1<=sa)
                {
                    JogdialRotationChangedEventArgs e = new JogdialRotationChangedEventArgs(JogdialMode, sa);
                    JogdialRotation = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.JogdialRotation];
                    OnJogdialRotationChanged(e);
                }
            }

            // Only the press edge of the power key is reported; the print key below reports both
            // edges.
            if (PowerKey && prePowerKey == false)
            {
                OnPowerKeyChanged(EventArgs.Empty);
            }
            prePowerKey = PowerKey;

            PrintKey = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.PrintKey] == 1;

            if (PrintKey && prePrintKey == false)
            {
                OnPrintKeyOnChanged(EventArgs.Empty);
            }
            if (!PrintKey && prePrintKey == true)
            {
                OnPrintKeyOffChanged(EventArgs.Empty);
            }
            prePrintKey = PrintKey;

        }

        /// <summary>
        /// One snapshot rewritten in place by UpdateInstantaneousData, so a held reference shows
        /// later samples' contents.
        /// </summary>
        public InstantaneousData NowInstataneousData = new InstantaneousData();

        public delegate void JogdialRotationChangedHandler(object sender, JogdialRotationChangedEventArgs e);
        /// <summary>
        /// Handlers registered through AddJogdialRotationChanged, oldest first; only the last one
        /// is kept subscribed to JogdialRotationChanged.
        /// </summary>
        private List<JogdialRotationChangedHandler> JogdialRotationChangedHandleers
            = new List<JogdialRotationChangedHandler>();

        /// <summary>
        /// With no subscriber, the handler is pushed, the jog dial is enabled and
        /// JogdialControlChanged is raised. With a subscriber and a new handler, the stack's top is
        /// unsubscribed before the new one is pushed, so only the newest receives rotation. Both
        /// paths reset the mode to coarse; a handler already in the stack changes nothing while a
        /// subscriber exists.
        /// </summary>
        public void AddJogdialRotationChanged(JogdialRotationChangedHandler handler)
        {
            if (JogdialRotationChanged == null)
            {
                JogdialMode = JogdialMode.CoarseAdjustment;
                JogdialRotationChangedHandleers.Add(handler);
                JogdialRotationChanged += handler;
                JogdialEnabled = true;
                OnJogdialControlChanged(new EventArgs());
            }
            else if(!JogdialRotationChangedHandleers.Contains(handler))
            {
                JogdialMode = JogdialMode.CoarseAdjustment;
                JogdialRotationChanged -= JogdialRotationChangedHandleers[JogdialRotationChangedHandleers.Count - 1];
                JogdialRotationChangedHandleers.Add(handler);
                JogdialRotationChanged += handler;
                OnJogdialControlChanged(new EventArgs());
            }

        }

        /// <summary>
        /// If removal leaves the event empty, the previous top is resubscribed, or the jog dial is
        /// disabled when the stack is empty. Removing a handler below the top leaves the top
        /// subscribed. A restored handler keeps the current mode.
        /// </summary>
        public void RemoveJogdialRotationChanged(JogdialRotationChangedHandler handler)
        {
            JogdialRotationChanged -= handler;
            if (JogdialRotationChangedHandleers.Contains(handler))
            {
                JogdialRotationChangedHandleers.Remove(handler);
            }
            if(JogdialRotationChanged == null)
            {
                if(JogdialRotationChangedHandleers.Count == 0)
                {
                    JogdialEnabled = false;
                }
                else
                {
                    JogdialRotationChanged += JogdialRotationChangedHandleers[JogdialRotationChangedHandleers.Count - 1];
                }
            }
        }

        public event EventHandler LockPanelKeyChanged;
        private void OnLockPanelKeyChanged(EventArgs e)
        {
            LockPanelKeyChanged?.Invoke(this, e);
        }

        public event JogdialRotationChangedHandler JogdialRotationChanged;
        /// <summary>
        /// Public, so outside code can raise rotation events too; Update calls it only for a
        /// nonzero step.
        /// </summary>
        public void OnJogdialRotationChanged(JogdialRotationChangedEventArgs e)
        {
            JogdialRotationChanged?.Invoke(this, e);

        }

        public event EventHandler JogdialEnabledChanged;
        private void OnJogdialEnabledChanged(EventArgs e)
        {
            JogdialEnabledChanged?.Invoke(this, e);
        }

        public event EventHandler JogdialModeChanged;
        private void OnJogdialModeChanged(EventArgs e)
        {
            JogdialModeChanged?.Invoke(this, e);
        }
        public event EventHandler JogdialControlChanged;
        private void OnJogdialControlChanged(EventArgs e)
        {
            JogdialControlChanged?.Invoke(this, e);
        }

        public event EventHandler PowerKeyChanged;
        private void OnPowerKeyChanged(EventArgs e)
        {
            PowerKeyChanged?.Invoke(this, e);
        }

        

        public event EventHandler PrintKeyOnChanged;
        private void OnPrintKeyOnChanged(EventArgs e)
        {
            PrintKeyOnChanged?.Invoke(this, e);
        }

        public event EventHandler PrintKeyOffChanged;
        private void OnPrintKeyOffChanged(EventArgs e)
        {
            PrintKeyOffChanged?.Invoke(this, e);
        }

        public event EventHandler<ExtPrintEventArgs> ExtPrintStart;
        public void OnExtPrintStart(ExtPrintEventArgs e)
        {
            ExtPrintStart?.Invoke(this, e);
        }

        public event EventHandler<ExtPrintEventArgs> ExtPrintStop;
        public void OnExtPrintStop(ExtPrintEventArgs e)
        {
            ExtPrintStop?.Invoke(this, e);
        }

        public event EventHandler<OverRangeChangedEventArgs> OverRangeChanged;
        private void OnOverRangeChanged(bool status)
        {
            OverRangeChangedEventArgs e = new OverRangeChangedEventArgs(status);
            OverRangeChanged?.Invoke(this, e);
        }
        public event EventHandler<ExtFeedChangedEventArgs> ExtFeedChanged;
        private void OnExtFeedChanged(bool status)
        {
            ExtFeedChangedEventArgs e = new ExtFeedChangedEventArgs(status);
            ExtFeedChanged?.Invoke(this,e);
        }

        /// <summary>
        /// Counts any subscriber, including ones added directly to the event rather than through
        /// AddJogdialRotationChanged.
        /// </summary>
        public bool GetJogdialUsing()
        {
            return JogdialRotationChanged != null;
        }

        /// <summary>
        /// Rebuilds only when DataCount is negative or differs from the sample's data counter;
        /// otherwise it just sets Status. Status reads Updateing during a rebuild, and finally
        /// returns it to Decision even if a step throws.
        /// </summary>
        private void UpdateInstantaneousData(GBMSampleDataArray<int> gBMSampleData)
        {
            try
            {
                if (NowInstataneousData.DataCount < 0 || NowInstataneousData.DataCount != gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.InstantaneousDataCount])
                {
                    NowInstataneousData.Status = InstantaneousData.StatusEnum.Updateing;

                    // Codes 0, 1 and 2 map directly; any other code is treated as Printer.
                    switch (gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.InstantaneousDataType])
                    {
                        case 0:
                            NowInstataneousData.Type = InstantaneousData.DataTypeEnum.SSD_Normal;
                            break;
                        case 1:
                            NowInstataneousData.Type = InstantaneousData.DataTypeEnum.SSD_PP;
                            break;
                        case 2:
                            NowInstataneousData.Type = InstantaneousData.DataTypeEnum.Printer;
                            break;
                        default:
                            NowInstataneousData.Type = InstantaneousData.DataTypeEnum.Printer;
                            break;
                    }


                    int active1 = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.InstantaneousDataActive1];
                    int active2 = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.InstantaneousDataActive2];

                    // active1 holds enable bits for slots 0 to 7, at bit i*MaxChNum + j for slot i
                    // channel j; active2 holds slot 8, at bit j.
                    for (uint i = 0; i < 8; i++)
                    {
                        for (uint j = 0; j < Constant.MaxChNum; j++)
                        {
                            NowInstataneousData.SetChActive(i, j, (active1 & (1 << (int)(i * Constant.MaxChNum + j))) != 0);
                        }
                    }
                    for (uint j = 0; j < Constant.MaxChNum; j++)
                    {
                        NowInstataneousData.SetChActive(8, j, (active2 & (1 << (int)j)) != 0);
                    }
                    int idx = 0;
                    if (NowInstataneousData.Type == InstantaneousData.DataTypeEnum.SSD_Normal)
                    {
                        for (uint i = 0; i < Constant.SlotNum; i++)
                        {
                            for (uint j = 0; j < Constant.MaxChNum; j++)
                            {
                                // Each value is split into bytes in machine byte order; SSD_Normal
                                // keeps the first two bytes as Min with Max 0 and packs 2 bytes
                                // per active channel, in slot-then-channel order.
                                var data = BitConverter.GetBytes(gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.InstantaneousData + (int)i * Constant.MaxChNum + (int)j]);
                                InstantaneousData.Data data1 = new InstantaneousData.Data()
                                {
                                    Min = BitConverter.ToInt16(data, 0),
                                    Max = 0
                                };
                                NowInstataneousData.SetChData(i, j, data1);
                                if (NowInstataneousData.GetChActive(i, j))
                                {
                                    Array.Copy(data, 0, NowInstataneousData.SampleData, idx, 2);
                                    idx += 2;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (uint i = 0; i < Constant.SlotNum; i++)
                        {
                            for (uint j = 0; j < Constant.MaxChNum; j++)
                            {
                                // Other types take Min from bytes 0-1 and Max from bytes 2-3, and
                                // pack all 4 bytes per active channel.
                                var data = BitConverter.GetBytes(gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.InstantaneousData + (int)i * Constant.MaxChNum + (int)j]);
                                InstantaneousData.Data data1 = new InstantaneousData.Data()
                                {
                                    Min = BitConverter.ToInt16(data, 0),
                                    Max = BitConverter.ToInt16(data, 2)
                                };
                                NowInstataneousData.SetChData(i, j, data1);
                                if (NowInstataneousData.GetChActive(i, j))
                                {
                                    Array.Copy(data, 0, NowInstataneousData.SampleData, idx, 4);
                                    idx += 4;
                                }
                            }
                        }
                    }
                    // Each packed sample ends with the low 16 bits of the status slot, so with 3
                    // active channels OneSampleSize is 3*2+2 = 8 bytes in SSD_Normal and 3*4+2 =
                    // 14 otherwise.
                    var status = BitConverter.GetBytes((short)(gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.StatusInstantaneousData] & 0xFFFF));
                    Array.Copy(status, 0, NowInstataneousData.SampleData, idx, 2);
                    idx += 2;
                    NowInstataneousData.OneSampleSize = idx;
                    // Advances by one per rebuild rather than taking the sample's counter value.
                    NowInstataneousData.DataCount++;
                }
            }
            finally
            {
                NowInstataneousData.Status = InstantaneousData.StatusEnum.Decision;
            }
        }
    }

}
