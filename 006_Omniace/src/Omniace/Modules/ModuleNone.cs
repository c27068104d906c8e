/*
 * Placeholder module for an empty slot: type 0, name "None", version "---", no channels and zero
 * byte width.
 */
namespace Omniace.Modules
{
    /// <summary>
    /// 何も接続されていないスロット用
    /// </summary>
    class ModuleNone : Module
    {
        public ModuleNone()
            : base(type: 0,
               name: "None",
               version: "---",
               channelNum: 0,
               byteWidth: 0)
        {

        }
    }
}
