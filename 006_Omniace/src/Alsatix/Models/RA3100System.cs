/*
 * Keeps the device's system settings (buzzer, trigger-key role, auto-delete and the nested serial
 * settings) and refreshes them from one integer sample array. Update first passes the array to
 * COMParameter.Update, then checks its own three slots. It raises UpdateEvent once per call when
 * anything changed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using UwpGBM;

namespace Omniace.Models
{
    public class RA3100System
    {
        /// <summary>
        /// Values 0 and 1 are cast directly from the array slot.
        /// </summary>
        public enum TrigKeyAssignmentEnum { Trigger = 0,Feed = 1}

        /// <summary>
        /// ブザー有効
        /// </summary>
        public bool BuzzerActive { get; private set; }

        private TrigKeyAssignmentEnum _TrigKeyAssignment;
        /// <summary>
        /// トリガー・キー機能設定
        /// </summary>
        public TrigKeyAssignmentEnum TrigKeyAssignment
        {
            get { return _TrigKeyAssignment; }
            private set { _TrigKeyAssignment = value; }
        }

        /// <summary>
        /// 自動消去(メモリ・スロットがフルになったら一番先に記録した波形から順に消す)
        /// </summary>
        public bool AutoDelete { get; private set; }

        /// <summary>
        /// 通信パラメーター
        /// </summary>
        public COMParameter COMParameter { get; private set; } = new COMParameter();

        /// <summary>
        /// RA3100パラメーター更新
        /// </summary>
        /// <param name="gBMSampleData"></param>
        public void Update(GBMSampleDataArray<int> gBMSampleData)
        {
            updatedFlag = false;

            // Starts from the COMParameter result, so a change in the serial settings alone still
            // raises the event.
            updatedFlag = this.COMParameter.Update(gBMSampleData);

            // Convert.ToBoolean treats any nonzero integer as true, so a slot holding 2 reads the
            // same as 1.
            if(BuzzerActive != Convert.ToBoolean(gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.BuzzerActive]))
            {
                BuzzerActive = Convert.ToBoolean(gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.BuzzerActive]);
                updatedFlag = true;
            }
            if (TrigKeyAssignment != (TrigKeyAssignmentEnum)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.TRIGKeyAssignment])
            {
                TrigKeyAssignment = (TrigKeyAssignmentEnum)gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.TRIGKeyAssignment];
                updatedFlag = true;
            }
            if (AutoDelete != Convert.ToBoolean(gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.AutoDelete]))
            {
                AutoDelete = Convert.ToBoolean(gBMSampleData.dVal[Constant.GBMStructure.GBMSystem.AutoDelete]);
                updatedFlag = true;
            }

            // Fires at most once per call and only after all fields are written, so handlers see
            // the complete new state.
            if(updatedFlag)
            {
                OnUpdateEvent();
            }

        }

        

        //======================================================================
        // Event: 更新イベント
        //======================================================================
        public event EventHandler UpdateEvent;
        /// <summary>
        /// Handlers run synchronously on the thread that called Update, with this instance as
        /// sender.
        /// </summary>
        private void OnUpdateEvent()
        {
            if (UpdateEvent != null)
            {
                UpdateEvent(this, new EventArgs());
            }
        }

        bool updatedFlag;
    }
}
