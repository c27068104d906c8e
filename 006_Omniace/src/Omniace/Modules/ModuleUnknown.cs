namespace Omniace.Modules
{
    /// <summary>
    /// A slot holding a module whose ID the program does not know: it keeps the ID and version,
    /// and has no channels, so no data is read for it.
    /// </summary>
    class ModuleUnknown : Module
    {
        public ModuleUnknown(int moduleId, string version, int slotNo)
            : base(moduleId, "Unknown", version, 0, 0)
        {
        }
    }
}
