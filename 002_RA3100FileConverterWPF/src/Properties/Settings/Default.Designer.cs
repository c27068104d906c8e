namespace RA3100FileConverterWPF.Properties {
    
    public static class Settings {
    
    public static class Default {
        
        public static string INITIAL_FOLDER_PATH = "C:\\";
        
        public static int OUTPUT_DATA_MAXSIZE = 30000;
        
        public static bool PRINTER_CHECK_FLAG = true;
        
        public static long PRINTER_START_POINT = 1;
        
        public static long PRINTER_END_POINT = 1;
        
        public static long PRINTER_THINNING_VALUE = 1;
        
        public static bool STORAGE_CHECK_FLAG = true;
        
        public static long STORAGE_START_POINT = 1;
        
        public static long STORAGE_END_POINT = 1;
        
        public static long STORAGE_THINNING_VALUE = 1;
        
        public static bool MEMORY_CHECK_FLAG = true;
        
        public static long MEMORY_START_POINT = 1;
        
        public static long MEMORY_END_POINT = 1;
        
        public static long MEMORY_THINNING_VALUE = 1;
        
        public static string SAVE_FOLDER_PATH = "C:\\";
        
        public static bool DATA_JOIN_PRINTER_MEMORY = false;
        
        public static bool DATA_JOIN_STORAGE_MEMORY = false;
        
        public static int TRIGGER_INFO_OPTION = 0;
        
        public static double EXTERNAL_SAMPLING_DELTA = 1;
        
        public static string EXTERNAL_SAMPLING_UNIT = "";
        
        public static int EXTERNAL_SAMPLING_TYPE = 0;
        
        public static int OUTPUT_FILE_FORMAT = 0;
        
        public static int LIST_SEPARATOR = 0;
        
        public static int DECIMAL_SYMBOL = 0;
        
        public static int INVALID_CHARS_MODE = 0;
        
        public static bool HEADER_OUTPUT_FLAG = true;
        
        public static bool MEMORY_ONLYBLOCK_FLAG = false;
        
        public static int MEMORY_ONLYBLOCK_NUMBER_VALUE = 1;
        
        public static bool MEMORY_TRIGGER_POINT_CRITERIA_FLAG = false;
        
        public static double MEMORY_TRIGGER_POINT_CRITERIA_VALUE = 100;
        
        public static string FOLDER_NAME = "";
    }
}
}
