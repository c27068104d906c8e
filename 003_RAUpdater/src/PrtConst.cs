/*
 * Defines compile-time constants for printer handling: a device limit of 5 and nineteen command
 * keys, P00 through P18, numbered consecutively with no gaps or repeats.
 */
namespace RAUpdater
{
    static class PrtConst
    {
        /**
         * プリンター定数定義 
         **/
            //検索可能印刷機台数 
        public const uint uiNumberOfMaxDev = 5;

        //PRT送信コマンド用鍵コード 
        //PRT送信コマンド用鍵コード 
        public const string PRTCMD_ASSOCIATE_DATASOCKET = "P00";
        public const string PRTCMD_OPEN_PRT = "P01";
        public const string PRTCMD_CLEAR_PRT_CONTENTS = "P02";
        public const string PRTCMD_SET_CHART_PARAMS = "P03";
        public const string PRTCMD_GET_PRTDATABUFF_SIZE = "P04";
        public const string PRTCMD_SET_PRTDATABUFF_PARAMS = "P05";
        public const string PRTCMD_DRIVE_REC = "P06";
        public const string PRTCMD_SET_CHARTSENSORTH = "P07";
        public const string PRTCMD_SET_THERMALHEARD_TEMP_TH = "P08";
        public const string PRTCMD_SET_PRT_PARAMS = "P09";
        public const string PRTCMD_DETECT_PRT = "P10";
        public const string PRTCMD_READ_PRT_STATUS = "P11";
        public const string PRTCMD_READ_FPGA_DATE = "P12";
        public const string PRTCMD_READ_PRT_SENSOR = "P13";
        public const string PRTCMD_ADJUST_STROBE = "P14";
        public const string PRTCMD_UPDATE_FPGA = "P15";
        public const string PRTCMD_READ_FPGA_UPDATE_STATUS = "P16";
        public const string PRTCMD_READ_FPGA_VERSION = "P17";
        public const string PRTCMD_FORCE_CLOSE = "P18";
    }

}
