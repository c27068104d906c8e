/*
 * Mirrors eight raw key, jog-dial and fan values from one event sample as bindable integer
 * properties, so a maintenance view can show them unprocessed. Update copies each value from its
 * fixed slot in the sample's dVal array, and the BindableBase setters raise PropertyChanged only
 * for values that differ from the last sample.
 */
using Prism.Mvvm;
using UwpGBM;

namespace Omniace.Models
{
    public class MaintenanceEvent : BindableBase
    {
        private int _PanelKeyLockStatus;
        /// <summary>
        /// Holds the raw integer from the sample, not a 0/1 flag; the same holds for each property
        /// below, so any value reaches the view unchanged.
        /// </summary>
        public int PanelKeyLockStatus
        {
            get
            {
                return _PanelKeyLockStatus;
            }
            set
            {
                SetProperty(ref _PanelKeyLockStatus, value);
            }
        }

        private int _StartKeyStatus;
        public int StartKeyStatus
        {
            get
            {
                return _StartKeyStatus;
            }
            set
            {
                SetProperty(ref _StartKeyStatus, value);
            }
        }

        private int _StopKeyStatus;
        public int StopKeyStatus
        {
            get
            {
                return _StopKeyStatus;
            }
            set
            {
                SetProperty(ref _StopKeyStatus, value);
            }
        }

        private int _TriggerKeyStatus;
        public int TriggerKeyStatus
        {
            get
            {
                return _TriggerKeyStatus;
            }
            set
            {
                SetProperty(ref _TriggerKeyStatus, value);
            }
        }

        private int _PrintKeyStatus;
        public int PrintKeyStatus
        {
            get
            {
                return _PrintKeyStatus;
            }
            set
            {
                SetProperty(ref _PrintKeyStatus, value);
            }
        }

        private int _JogKeyStatus;
        public int JogKeyStatus
        {
            get
            {
                return _JogKeyStatus;
            }
            set
            {
                SetProperty(ref _JogKeyStatus, value);
            }
        }

        /// <summary>
        /// The raw rotation counter as read, not a per-sample difference.
        /// </summary>
        private int _JogRotation;
        public int JogRotation
        {
            get
            {
                return _JogRotation;
            }
            set
            {
                SetProperty(ref _JogRotation, value);
            }
        }


        private int _FANStop;
        public int FANStop
        {
            get
            {
                return _FANStop;
            }
            set
            {
                SetProperty(ref _FANStop, value);
            }
        }
        /// <summary>
        /// The assignments run in the order shown, so if reading a slot throws, the properties
        /// before it already hold the new sample while the rest keep the old one. Each setter
        /// raises PropertyChanged synchronously on the calling thread.
        /// </summary>
        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            PanelKeyLockStatus = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.LockPanelKey];
            StartKeyStatus = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.StartKey];
            StopKeyStatus = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.StopKey];
            TriggerKeyStatus = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.TriggerKey];
            PrintKeyStatus = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.PrintKey];
            JogKeyStatus = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.JogdialSwitch];
            JogRotation = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.JogdialRotation];
            FANStop = gBMSampleData.dVal[Constant.GBMStructure.GBMEvent.FANStop];
        }

    }
}
