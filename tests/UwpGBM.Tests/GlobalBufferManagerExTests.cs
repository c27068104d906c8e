/*
 * Exercises GlobalBufferManagerEx against a native buffer library: each test first creates a named
 * buffer through GBMStubCreateBuffer, then connects to it, writes samples and reads them back.
 * Connect and Write are shared by every test, and each test uses its own buffer name. The reads
 * pass the time already held in a holder and get back only samples newer than that time;
 * afterwards the holder carries the newest sample's time. Several calls take a byte count that
 * limits how much of each record's data is copied, leaving the remaining elements at zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using UwpGBM;
using Xunit;

// GlobalBufferManagerEx against the stand-in of its native library (stubs/GBM), which the
// project file builds into UwpGBM/GBMx64.dll. Buffers: 2 channels × 3 elements of S32, so one
// record is 8 bytes of time + 24 bytes of data.
public class GlobalBufferManagerExTests
{
    [DllImport("UwpGBM/GBMx64.dll")]
    static extern int GBMStubCreateBuffer(string address, int channels, int elements, double timeDiff, int numSamples, ushort dataType);

    const string Host = "127.0.0.1";
    const int Port = 9002;

    static GlobalBufferManagerEx Connect(string name, int channels = 2, int elements = 3, ushort dataType = 0x8004)
    {
        Assert.True(GBMStubCreateBuffer("//" + Host + ":" + Port + "/" + name, channels, elements, 0.001, 10, dataType) >= 0);
        GlobalBufferManagerEx gbm = new GlobalBufferManagerEx();
        gbm.GBMConnect(Host, Port, name);
        return gbm;
    }

    // Writes one sample at (secs, nsecs) holding base, base+1, … base+5.
    static void Write(GlobalBufferManagerEx gbm, uint secs, uint nsecs, int first)
    {
        // The data array holds channels × elements values, six here, so the loop writes first
        // through first+5.
        GBMSampleData<int> sample = new GBMSampleData<int>(2, 3) { ulTimeSecs = secs, ulTimeNSecs = nsecs };
        for (int i = 0; i < sample.dVal.Length; i++)
            sample.dVal[i] = first + i;
        gbm.GBMWriteSample(sample);
    }

    static int[] Values(int first, int count) => Enumerable.Range(first, count).ToArray();

    [Fact]
    public void ConnectReadsTheLayoutAndChannels()
    {
        GlobalBufferManagerEx gbm = Connect("Layout");

        Assert.Equal(2, gbm.iNumberChannels);
        Assert.Equal(3, gbm.iNumberChannelElements);
        // 32 bytes is 8 bytes of time plus 2 × 3 four-byte ints.
        Assert.Equal(32, gbm.iSampleSize);
        Assert.Equal(10, gbm.iNumSamples);
        Assert.Equal(0x8004, gbm.usDataType);
        Assert.Equal(0.001, gbm.dTimeDiff);
        Assert.Equal(new[] { "CH1", "CH2" }, gbm.ChannelList.Select(c => c.Name));
        Assert.Throws<GlobalBufferManagerEx.GBMNotFoundException>(() => new GlobalBufferManagerEx().GBMConnect(Host, Port, "NoSuchBuffer"));
    }

    [Fact]
    public void FailedBufferInfoReadThrows()
    {
        GlobalBufferManagerEx gbm = Connect("InfoFails");
        // The port is changed only after connecting, so the buffer info re-read fails and surfaces
        // as GBMInvalidHandleException.
        gbm.Port = Port + 1;

        Assert.Throws<GlobalBufferManagerEx.GBMInvalidHandleException>(() => gbm.GBMReadBufferInfoEx());
    }

    [Fact]
    public void WrittenSampleReadsBackAsTheCurrentSample()
    {
        GlobalBufferManagerEx gbm = Connect("Current");
        Write(gbm, 1, 5, 10);
        GBMSampleDataArray<int> whole = new GBMSampleDataArray<int>(2, 3, 1);

        Assert.True(gbm.GBMReadCurrentSampleEx(whole));
        Assert.Equal((1u, 5u), (whole.ulTimeSecs, whole.ulTimeNSecs));
        Assert.Equal(Values(10, 6), whole.dVal);

        // Partial: only the first 8 data bytes, two ints.
        Write(gbm, 2, 0, 20);
        GBMSampleDataArray<int> part = new GBMSampleDataArray<int>(2, 3, 1);
        // With a read size of 8 bytes, only the first two ints are copied, but the time is still
        // updated to the new sample's 2 seconds.
        Assert.True(gbm.GBMReadCurrentSampleEx(part, 8));
        Assert.Equal(new[] { 20, 21, 0, 0, 0, 0 }, part.dVal);
        Assert.Equal(2u, part.ulTimeSecs);
    }

    [Fact]
    public void ReadsAllSamplesSinceATime()
    {
        GlobalBufferManagerEx gbm = Connect("Since");
        Write(gbm, 1, 0, 10);
        Write(gbm, 2, 0, 20);
        Write(gbm, 3, 0, 30);

        // The zero time means every written sample is newer, so all three are read; afterwards the
        // holder's time is that of the last one, 3.
        GBMSampleDataArray<int> all = new GBMSampleDataArray<int>(2, 3, 3) { ulTimeSecs = 0, ulTimeNSecs = 0 };
        Assert.Equal(3u, gbm.GBMReadSamplesSince(all, 3));
        Assert.Equal(Values(10, 6).Concat(Values(20, 6)).Concat(Values(30, 6)), all.dVal);
        Assert.Equal(3u, all.ulTimeSecs);

        // Only the first readSize bytes of each sample: 8 bytes are two ints.
        GBMSampleData<int>[] first = { new GBMSampleData<int>(2, 3), new GBMSampleData<int>(2, 3) };
        // Reading since time 1 returns only the samples at 2 and 3, and the 8-byte read size keeps
        // just the first two ints of each.
        Assert.Equal(2u, gbm.GBMReadSamplesSince(ref first, 1, 0, 2, 0, 8));
        Assert.Equal(new[] { 20, 21, 0, 0, 0, 0 }, first[0].dVal);
        Assert.Equal(new[] { 30, 31, 0, 0, 0, 0 }, first[1].dVal);
    }

    // char[] (accepted for S16 and the size code 0x02) has its own case in each copy.
    [Fact]
    public void CharSampleReadsBackAsTheCurrentSample()
    {
        // The char tests use data-type codes 0x8002 and 0x02 where the int tests use the default
        // 0x8004; six chars fill the 2 × 3 data array.
        GlobalBufferManagerEx gbm = Connect("CurrentChar", dataType: 0x8002);
        gbm.GBMWriteSample(new GBMSampleData<char>(2, 3) { ulTimeSecs = 1, dVal = "Sample".ToCharArray() });

        GBMSampleData<char> read = new GBMSampleData<char>(2, 3);
        gbm.GBMReadCurrentSample(read);
        Assert.Equal("Sample", new string(read.dVal));
    }

    // Each record must move the cursor on by its 12 data bytes, or later records are misread.
    [Fact]
    public void ReadsAllCharSamplesSince()
    {
        GlobalBufferManagerEx gbm = Connect("SinceChar", dataType: 0x02);
        string[] texts = { "first!", "second", "third." };
        for (int i = 0; i < texts.Length; i++)
            gbm.GBMWriteSample(new GBMSampleData<char>(2, 3) { ulTimeSecs = (uint)i + 1, dVal = texts[i].ToCharArray() });

        // Three records of six chars each, read in order, must join into a single 18-char string.
        GBMSampleDataArray<char> all = new GBMSampleDataArray<char>(2, 3, 3) { ulTimeSecs = 0, ulTimeNSecs = 0 };
        Assert.Equal(3u, gbm.GBMReadSamplesSince(all, 3));
        Assert.Equal("first!secondthird.", new string(all.dVal));
    }

    [Fact]
    public void ContinuesIntoAFlatBufferAtAnOffset()
    {
        GlobalBufferManagerEx gbm = Connect("Continue");
        Write(gbm, 1, 0, 10);
        Write(gbm, 2, 0, 20);
        Write(gbm, 3, 0, 30);

        GBMSampleDataArray<int> flat = new GBMSampleDataArray<int>(2, 3, 3) { ulTimeSecs = 1, ulTimeNSecs = 0 };
        // Reading after time 1 yields the samples at 2 and 3, and they land from element 6 on, so
        // the first six elements stay zero.
        Assert.Equal(2u, gbm.GBMReadSamplesContinue(flat, 3, 6, 6));

        Assert.Equal(new int[6].Concat(Values(20, 6)).Concat(Values(30, 6)), flat.dVal);
        Assert.Equal(3u, flat.ulTimeSecs);
    }

    [Fact]
    public void ReadsSelectedChannels()
    {
        GlobalBufferManagerEx gbm = Connect("Channels");
        Write(gbm, 1, 0, 10);
        Write(gbm, 2, 0, 20);

        GBMSampleData<int>[] samples = { new GBMSampleData<int>(2, 3), new GBMSampleData<int>(2, 3) };
        // Selecting only the second channel's handle makes each record carry that channel's three
        // values (first+3 to first+5), packed at the start of dVal with the rest left zero.
        List<int> second = new List<int> { gbm.ChannelList[1].Handle };
        Assert.Equal(2u, gbm.GBMReadChannelsSince(ref samples, second, 0, 0, 2, 0));

        Assert.Equal(new[] { 13, 14, 15, 0, 0, 0 }, samples[0].dVal);
        Assert.Equal(new[] { 23, 24, 25, 0, 0, 0 }, samples[1].dVal);
        Assert.Equal(2u, samples[1].ulTimeSecs);
    }

    // A selected channel of 64 elements: each record the native side writes is 8 + 256 bytes.
    [Fact]
    public void ReadsSelectedChannelsOfManyElements()
    {
        GlobalBufferManagerEx gbm = Connect("WideChannels", 2, 64);
        for (uint s = 1; s <= 10; s++)
            gbm.GBMWriteSample(new GBMSampleData<int>(2, 64) { ulTimeSecs = s });

        GBMSampleData<int>[] samples = Enumerable.Range(0, 100).Select(_ => new GBMSampleData<int>(2, 64)).ToArray();
        // Capacity for 100 holders, but only the 10 written samples come back, the last with time
        // 10.
        Assert.Equal(10u, gbm.GBMReadChannelsSince(ref samples, new List<int> { gbm.ChannelList[1].Handle }, 0, 0, 100, 0));
        Assert.Equal(10u, samples[9].ulTimeSecs);
    }

    [Fact]
    public void NothingNewLeavesTheHoldersAsTheyAre()
    {
        GlobalBufferManagerEx gbm = Connect("Unchanged");
        // Nothing has been written yet, so the read leaves the holder's preset time of (7, 8) and
        // its zero data as they are.
        GBMSampleData<int> one = new GBMSampleData<int>(2, 3) { ulTimeSecs = 7, ulTimeNSecs = 8 };
        gbm.GBMReadCurrentSampleEx(one);
        Assert.Equal((7u, 8u), (one.ulTimeSecs, one.ulTimeNSecs));
        Assert.Equal(new int[6], one.dVal);

        Write(gbm, 1, 0, 10);
        GBMSampleDataArray<int> current = new GBMSampleDataArray<int>(2, 3, 1);
        Assert.True(gbm.GBMReadCurrentSampleEx(current));
        // The holder now has the newest sample's time, so a second read finds nothing newer and
        // returns false without clearing the data.
        Assert.False(gbm.GBMReadCurrentSampleEx(current));
        Assert.Equal(Values(10, 6), current.dVal);

        Assert.Equal(0u, gbm.GBMReadSamplesSince(current, 1));
    }
}
