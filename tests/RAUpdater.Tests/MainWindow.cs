namespace RAUpdater
{
    // The WPF window cannot be compiled here; SocketIF needs only its module info struct.
    public class MainWindow
    {
        public struct tModuleInfoParameters
        {
            public uint uiID;
            public uint uiVer;
        }
    }
}
