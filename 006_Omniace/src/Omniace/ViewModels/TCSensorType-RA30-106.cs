/*
 * Five data-only classes each pair one enum value with a string through two settable properties.
 * They share no state and have no behavior.
 */
using Omniace.Modules;
using static Omniace.Modules.ModuleRA30_106Channel;

namespace Omniace.ViewModels
{
    public class TCSensorTypeRA30_106
    {
        public TCSensorTypeEnum TCSensorType { get; set; }
        public string TCSensorTypeText { get; set; }
        
    }

    
    /// <summary>
    /// This class has the same value-and-text shape as the one above, holding a TCReferenceTypeEnum
    /// value.
    /// </summary>
    public class TCReferenceTypeRA30_106
    {
        public TCReferenceTypeEnum TCReferenceType { get; set; }
        public string TCReferenceTypeText { get; set; }
        

    }
    public class TCDisconDictRA30_106
    {
        public TCDisconDictEnum TCDisconDict { get; set; }
        public string TCDisconDictText { get; set; }


    }

    

    public class RTDRangeRA30_106
    {
        public RTDRangeEnum RTDRange { get; set; }
        public string RTDRangeText { get; set; }
    }

    /// <summary>
    /// The RTDSensorTypeEnum property is paired with its string the same way.
    /// </summary>
    public class RRTDSensorTypeRA30_106
    {
        public RTDSensorTypeEnum RTDSensorType { get; set; }
        public string RTDSensorTypeText { get; set; }


    }
}
