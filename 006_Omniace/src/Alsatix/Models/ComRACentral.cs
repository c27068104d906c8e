/*
 * Refreshes each hardware slot's module parameters from a shared GBM sample buffer, gives every
 * channel its byte offsets in the data packet, and reads or writes the UIF numeric and character
 * parameter buffers through GBM objects. UpdateModuleParameter reads the slot's Active flags and
 * ByteWidth values, so those must be current before it is called. The Set methods only change the
 * staged write buffers. A later parameterless WriteUIFParameter or WriteUIFChar sends them. The
 * write methods run under per-buffer locks, so only one whole-buffer write for each buffer runs at
 * a time.
 */
using BinaryDataHeader;

using System;
using System.Text;
using UwpGBM;
using Windows.Storage;

namespace Omniace.Models
{
    public partial class ComRACentral
    {
        /// <summary>
        /// Refreshes the module in slotNo from gBMModuleParameterSampleData according to its type,
        /// then works out packet offsets for that slot by summing the widths of all earlier slots.
        /// Earlier slots are recomputed from their Active flags and ByteWidth on every call, not
        /// from their stored offsets.
        /// </summary>
        public void UpdateModuleParameter(RA3100Structure rA3100, int slotNo, int moduleType)
        {
            // Only the low byte selects the module type; for example 0x0105 gives 5.
            int moduleTypeId = moduleType & 0xFF;            
            
            // Each case treats the slot's module as its concrete class and refreshes its
            // parameters. Ids with no case (0, 10, 11, others above 243) get no refresh, but they
            // still receive packet offsets below unless they are 0 or 12.
            switch (moduleTypeId)
            {
                case 1:
                    // Convert.ChangeType plus "as" only reaches Channels when the slot's module
                    // object really is this concrete class.
                    Modules.ModuleRA30_101 tmpModuleType101 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_101)) as Modules.ModuleRA30_101;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        // Every channel of the slot reads its parameters from the same shared
                        // module sample, with the slot number passed along.
                        tmpModuleType101.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo);
                        Modules.Channel chP = tmpModuleType101.Channels[i];
                    }
                    break;

                case 2:
                    Modules.ModuleRA30_102 tmpModuleType102 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_102)) as Modules.ModuleRA30_102;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType102.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo); 
                        Modules.Channel chP = tmpModuleType102.Channels[i];
                    }
                    break;

                case 3:
                    Modules.ModuleRA30_103 tmpModuleType103 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_103)) as Modules.ModuleRA30_103;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType103.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo);
                        Modules.Channel chP = tmpModuleType103.Channels[i];
                    }
                    break;

                case 4:
                    Modules.ModuleRA30_104 tmpModuleType104 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_104)) as Modules.ModuleRA30_104;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType104.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo);
                        Modules.Channel chP = tmpModuleType104.Channels[i];
                    }
                    break;

                case 5:
                    Modules.ModuleRA30_105 tmpModuleType105 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_105)) as Modules.ModuleRA30_105;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType105.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo);
                        Modules.Channel chP = tmpModuleType105.Channels[i];
                    }
                    break;

                case 6:
                    Modules.ModuleRA30_106 tmpModuleType106 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_106)) as Modules.ModuleRA30_106;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType106.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData , slotNo);
                        Modules.Channel chP = tmpModuleType106.Channels[i];
                    }
                    break;

                case 7:
                    Modules.ModuleRA30_107 tmpModuleType107 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_107)) as Modules.ModuleRA30_107;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType107.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo);
                        Modules.Channel chP = tmpModuleType107.Channels[i];
                    }
                    break;

                case 8:
                    Modules.ModuleRA30_108 tmpModuleType108 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_108)) as Modules.ModuleRA30_108;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType108.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo);
                        Modules.Channel chP = tmpModuleType108.Channels[i];
                    }
                    break;

                case 9:
                    Modules.ModuleRA30_109 tmpModuleType109 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_109)) as Modules.ModuleRA30_109;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType109.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo);
                        Modules.Channel chP = tmpModuleType109.Channels[i];
                    }
                    break;

                case 12:
                    Modules.ModuleRA30_112 tmpModuleType112 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_112)) as Modules.ModuleRA30_112;
                    // Type 12 is refreshed once at module level instead of per channel, and the
                    // offset code below assigns it no packet positions.
                    tmpModuleType112.UpdateParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo);
                    break;

                case 13:
                    Modules.ModuleRA30_113 tmpModuleType113 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_113)) as Modules.ModuleRA30_113;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType113.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo);
                        Modules.Channel chP = tmpModuleType113.Channels[i];
                    }
                    break;

                case 240:
                    Modules.ModuleRA30_240 tmpModuleType240 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_240)) as Modules.ModuleRA30_240;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType240.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo);
                        Modules.Channel chP = tmpModuleType240.Channels[i];
                    }
                    break;

                case 241:
                    Modules.ModuleRA30_241 tmpModuleType241 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_241)) as Modules.ModuleRA30_241;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType241.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo);
                        Modules.Channel chP = tmpModuleType241.Channels[i];
                    }
                    break;

                case 242:
                    Modules.ModuleRA30_242 tmpModuleType242 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_242)) as Modules.ModuleRA30_242;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType242.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo); 
                        Modules.Channel chP = tmpModuleType242.Channels[i];
                    }
                    break;

                case 243:
                    Modules.ModuleRA30_243 tmpModuleType243 = Convert.ChangeType(rA3100.Slot[slotNo].Module, typeof(Modules.ModuleRA30_243)) as Modules.ModuleRA30_243;
                    for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                    {
                        tmpModuleType243.Channels[i].UpdateChParameterFromGBM<int>(gBMModuleParameterSampleData, slotNo);
                        Modules.Channel chP = tmpModuleType243.Channels[i];
                    }
                    break;

                default:
                    break;
            }

            // Compute the packet position

            int packetPosNormal = 0;
            // Normal counts only bytes of active channels, while AllOn counts every channel as if
            // all were on. Both start at the front of the packet and grow slot by slot.
            int packetPosAllOn = 0;

            // Only slots before slotNo are counted, so slot 0 always starts at offset 0.
            for (int i = 0; i < slotNo; i++)
            {
                // Here the raw Type is compared, not its low byte. A type-5 slot is all or
                // nothing: if either of its first two channels is active, it takes ByteWidth*2
                // bytes. For example, ByteWidth 2 gives 4 bytes; with neither active it gives 0.
                if (rA3100.Slot[i].Module.Type == 5)
                {
                    if (rA3100.Slot[i].Module.Channels[0].Active || rA3100.Slot[i].Module.Channels[1].Active)
                    {
                        packetPosNormal = packetPosNormal + rA3100.Slot[i].Module.ByteWidth * 2;
                    }
                }
                else
                {
                    // only active channels take up room in the normal packet
                    for (int j = 0; j < rA3100.Slot[i].Module.ChannelNum; j++)
                    {
                        // Convert.ToInt32(bool) gives 1 or 0, so inactive channels add nothing.
                        // For example, 4 channels with 2 active and ByteWidth 2 add 4 bytes.
                        packetPosNormal = packetPosNormal + Convert.ToInt32(rA3100.Slot[i].Module.Channels[j].Active) * rA3100.Slot[i].Module.ByteWidth;
                    }
                }
                // The all-on size ignores Active. The same 4-channel slot with ByteWidth 2 always
                // adds 8 bytes.
                packetPosAllOn = packetPosAllOn + rA3100.Slot[i].Module.ByteWidth * rA3100.Slot[i].Module.ChannelNum;
            }

            // Type-5 channels alternate between two offsets, base and base+1, through i % 2. With
            // packetPosNormal 10, channels 0 and 2 get 10 and channels 1 and 3 get 11. The PP
            // offsets double the base first and then add i % 2, so they are 20 and 21.
            if (moduleTypeId == 5)
            {
                for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                {
                    rA3100.Slot[slotNo].Module.Channels[i].PacketPosAllOnNormal = packetPosAllOn + i % 2;
                    // The whole all-on base is doubled before the odd/even step is added, unlike
                    // the other types, which double the finished offset.
                    rA3100.Slot[slotNo].Module.Channels[i].PacketPosAllOnPP = packetPosAllOn * 2 + i % 2;
                    rA3100.Slot[slotNo].Module.Channels[i].PacketPosNormal = packetPosNormal + i % 2;
                    rA3100.Slot[slotNo].Module.Channels[i].PacketPosPP = packetPosNormal * 2 + i % 2;
                }

                // These sums are not read again before the method returns, so they leave the
                // stored offsets unchanged.
                packetPosNormal = packetPosNormal + Convert.ToInt32(rA3100.Slot[slotNo].Module.Channels[0].Active || rA3100.Slot[slotNo].Module.Channels[1].Active) * rA3100.Slot[slotNo].Module.ByteWidth;
                packetPosAllOn = packetPosAllOn + rA3100.Slot[slotNo].Module.ByteWidth * 2;
            }
            else if (moduleTypeId != 12 && moduleTypeId != 0)
            {
                // Channels are laid out one after another. Each channel takes the current offset,
                // and then the normal offset moves on only if that channel is active. With start
                // 6, ByteWidth 2 and channels active, inactive, active, normal gives 6, 8, 8 and
                // all-on gives 6, 8, 10.
                for (int i = 0; i < rA3100.Slot[slotNo].Module.ChannelNum; i++)
                {
                    rA3100.Slot[slotNo].Module.Channels[i].PacketPosAllOnNormal = packetPosAllOn;
                    // The PP offsets are twice the finished normal offsets, so the example above
                    // gives 12, 16, 16 for normal PP.
                    rA3100.Slot[slotNo].Module.Channels[i].PacketPosAllOnPP = rA3100.Slot[slotNo].Module.Channels[i].PacketPosAllOnNormal * 2;
                    rA3100.Slot[slotNo].Module.Channels[i].PacketPosNormal = packetPosNormal;
                    rA3100.Slot[slotNo].Module.Channels[i].PacketPosPP = rA3100.Slot[slotNo].Module.Channels[i].PacketPosNormal * 2;
                    // An inactive channel has the same normal offset as the next channel, because
                    // the offset does not move past it.
                    packetPosNormal = packetPosNormal + Convert.ToInt32(rA3100.Slot[slotNo].Module.Channels[i].Active) * rA3100.Slot[slotNo].Module.ByteWidth;
                    packetPosAllOn = packetPosAllOn + rA3100.Slot[slotNo].Module.ByteWidth;
                }
            }
        }

        /// <summary>
        /// Reads the current UIF sample into the read buffer and returns one element. It returns -1
        /// when the buffer or GBM object is missing or has no channels or elements, so a stored
        /// value of -1 looks the same as that case.
        /// </summary>
        public long GetUIFParameter(int channnelIndex)
        {
            if(gBMRAUIFsParameterSampleData_Read != null && GBMbRa3100RAUIFsParameter_Read != null && GBMbRa3100RAUIFsParameter_Read.iNumberChannels > 0 && GBMbRa3100RAUIFsParameter_Read.iNumberChannelElements > 0)
            {
                // The whole read buffer is refreshed on every call, even though only one element
                // is returned.
                GBMbRa3100RAUIFsParameter_Read.GBMReadCurrentSampleEx<long>(gBMRAUIFsParameterSampleData_Read);

                return gBMRAUIFsParameterSampleData_Read.dVal[channnelIndex];
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Sends the whole staged numeric buffer, including values placed earlier by
        /// SetUIFParameter. Nothing is sent when the buffer or GBM object is missing or empty.
        /// </summary>
        public void WriteUIFParameter()
        {
            // The overload below takes the same lock, so a single-element update and a
            // whole-buffer write never overlap.
            lock (writeUIFParameterLock)
            {
                if (gBMRAUIFsParameterSampleData != null && GBMbRa3100RAUIFsParameter != null && GBMbRa3100RAUIFsParameter.iNumberChannels > 0 && GBMbRa3100RAUIFsParameter.iNumberChannelElements > 0)
                {
                    GBMbRa3100RAUIFsParameter.GBMWriteSample(gBMRAUIFsParameterSampleData);
                }
            }
        }

        /// <summary>
        /// Sets one element and then sends the whole buffer, so any values staged before by
        /// SetUIFParameter go out in the same write.
        /// </summary>
        public void WriteUIFParameter(int channnelIndex, long val)
        {
            lock (writeUIFParameterLock)
            {
                if (gBMRAUIFsParameterSampleData != null && GBMbRa3100RAUIFsParameter != null && GBMbRa3100RAUIFsParameter.iNumberChannels > 0 && GBMbRa3100RAUIFsParameter.iNumberChannelElements > 0)
                {
                    gBMRAUIFsParameterSampleData.dVal[channnelIndex] = val;
                    GBMbRa3100RAUIFsParameter.GBMWriteSample(gBMRAUIFsParameterSampleData);
                }
            }
        }

        public void WriteUIFChar()
        {
            lock (writeUIFCharLock)
            {
                if (gBMRAUIFsCharParameterSampleData != null && GBMbRa3100RAUIFsCharParameter != null && GBMbRa3100RAUIFsCharParameter.iNumberChannels > 0 && GBMbRa3100RAUIFsCharParameter.iNumberChannelElements > 0)
                {
                    GBMbRa3100RAUIFsCharParameter.GBMWriteSample(gBMRAUIFsCharParameterSampleData);
                }
            }
        }

        /// <summary>
        /// Copies a byte string into the char buffer starting at channelIndex, adds a zero
        /// terminator, and sends the whole buffer. For example, 5 bytes at index 100 fill 100 to
        /// 104 and put 0 at 105.
        /// </summary>
        public void WriteUIFChar(int channelIndex, byte[] val)
        {
            lock (writeUIFCharLock)
            {
                if (gBMRAUIFsCharParameterSampleData != null && GBMbRa3100RAUIFsCharParameter != null && GBMbRa3100RAUIFsCharParameter.iNumberChannels > 0 && GBMbRa3100RAUIFsCharParameter.iNumberChannelElements > 0)
                {
                    int i;
                    // At most 259 bytes are copied, so with the terminator the string uses at most
                    // 260 elements. Longer input is cut off after 259 bytes.
                    for (i = 0; i < val.Length && i < 259; i++)
                    {
                        gBMRAUIFsCharParameterSampleData.dVal[channelIndex + i] = val[i];
                    }
                    // UTF-8 encodes "\0" as the single byte 0, which ends the string. After the
                    // loop, i is the copied length, so the terminator goes straight after the last
                    // byte.
                    gBMRAUIFsCharParameterSampleData.dVal[channelIndex + i] = Encoding.UTF8.GetBytes("\0")[0];

                    GBMbRa3100RAUIFsCharParameter.GBMWriteSample(gBMRAUIFsCharParameterSampleData);
                }
            }
        }

        /// <summary>
        /// Only changes the staged write buffer, with no lock, no null check and no send. A later
        /// WriteUIFParameter() sends the value.
        /// </summary>
        public void SetUIFParameter(int channnelIndex, long val)
        {
            gBMRAUIFsParameterSampleData.dVal[channnelIndex] = val;
        }

        /// <summary>
        /// Does the same bounded copy and zero terminator as WriteUIFChar, but without the lock or
        /// the send. WriteUIFChar() must be called afterwards to send the data.
        /// </summary>
        public void SetUIFChar(int channelIndex, byte[] val)
        {
            int i;
            for (i = 0; i < val.Length && i < 259; i++)
            {
                gBMRAUIFsCharParameterSampleData.dVal[channelIndex + i] = val[i];
            }
            gBMRAUIFsCharParameterSampleData.dVal[channelIndex + i] = Encoding.UTF8.GetBytes("\0")[0];
        }
    }
}
