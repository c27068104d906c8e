/*
 * Keeps a grid of slot and channel scale choices, one per graph in each sheet, saves it to an
 * INI-style text file and reads it back. Initialize must run first: the inline Sheet value leaves
 * every Graph array null, so clearing, comparing or saving would throw on it. Saving writes only
 * assigned entries as "[SheetN-GM]" sections with SlotNo and ChNo keys. Loading clears every
 * entry, then reads each section with -1 defaults, so absent sections stay unassigned.
 * FileLoadingCompletedEvent fires after each public load attempt, even a failed one.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Prism.Mvvm;
using Windows.Storage;

namespace Omniace.Models
{
    public class ScaleSetting : BindableBase
    {
        public struct GraphInfo
        {
            public ScaleInfo Scale;
        }
        public struct SheetInfo
        {
            public GraphInfo[] Graph;
        }
        /// <summary>
        /// Placeholder only; each element's Graph stays null until Initialize replaces the whole
        /// array.
        /// </summary>
        public SheetInfo[] Sheet { get; set; } = new SheetInfo[Constant.SheetCount];

        /// <summary>
        /// Raised at the end of the public LoadSettingFile even when opening or parsing threw, so
        /// listeners cannot tell success from failure.
        /// </summary>
        public event EventHandler FileLoadingCompletedEvent;

        public void Initialize()
        {
            Sheet = new SheetInfo[Constant.SheetCount];
            for (int index = 0; index < Sheet.Length; index++)
            {
                // Array elements of struct type are variables, so these assignments change the
                // stored SheetInfo and GraphInfo values in place.
                Sheet[index].Graph = new GraphInfo[Constant.MAX_GRAPH_DIVISION];
                for (int num = 0; num < Sheet[index].Graph.Length; num++)
                {
                    // Each graph gets its own ScaleInfo object, so later Set calls on one graph do
                    // not affect another.
                    Sheet[index].Graph[num].Scale = new ScaleInfo();
                }
            }
            AllSettingClear();
        }

        public void AllSettingClear()
        {
            for (int index = 0; index < Sheet.Length; index++)
            {
                SheetScaleClear(index);
            }
        }
        public void SheetScaleClear(int SheetNo)
        {
            // Any SheetNo at or past Sheet.Length is ignored.
            if (SheetNo < Sheet.Length)
            {
                for (int index = 0; index < Sheet[SheetNo].Graph.Length; index++)
                {
                    Sheet[SheetNo].Graph[index].Scale.Clear();
                }
            }
        }
        
        /// <summary>
        /// Returns true when the two settings differ, not an ordering. Any exception, such as a
        /// null comp or a comp with smaller arrays, also counts as different.
        /// </summary>
        public bool CompareTo(ScaleSetting comp)
        {
            try
            {
                for (int index = 0; index < Sheet.Length; index++)
                {
                    for (int num = 0; num < Sheet[index].Graph.Length; num++)
                    {
                        // Text is derived from SlotNo and ChNo by Set, so a mismatch here usually
                        // implies one of the later checks would also differ.
                        if (Sheet[index].Graph[num].Scale.Text != comp.Sheet[index].Graph[num].Scale.Text)
                        {
                            return true;
                        }
                        if (Sheet[index].Graph[num].Scale.SlotNo != comp.Sheet[index].Graph[num].Scale.SlotNo)
                        {
                            return true;
                        }
                        if (Sheet[index].Graph[num].Scale.ChNo != comp.Sheet[index].Graph[num].Scale.ChNo)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch
            {
                return true;
            }
        }

        public async Task SaveSettingFile(StorageFolder folder)
        {
            try
            {
                StringBuilder save_data = new StringBuilder(4096);
                for (var sno = 0; sno < Sheet.Length; sno++)
                {
                    for (int indexGraph = 0; indexGraph < Sheet[sno].Graph.Length; indexGraph++)
                    {
                        // "---" marks an unassigned entry and is skipped. Loading turns a missing
                        // section back into -1, -1. For example, sheet index 0, graph index 2,
                        // slot 1, ch 3 writes "[Sheet1-G3]", "SlotNo=1", "ChNo=3".
                        if (Sheet[sno].Graph[indexGraph].Scale.Text != "---")
                        {
                            save_data.Append("[Sheet" + (sno + 1).ToString() + "-G" + (indexGraph + 1).ToString() + "]\n");
                            save_data.Append("SlotNo=" + Sheet[sno].Graph[indexGraph].Scale.SlotNo.ToString() + "\n");
                            save_data.Append("ChNo=" + Sheet[sno].Graph[indexGraph].Scale.ChNo.ToString() + "\n");
                        }
                    }
                }
                // ReplaceExisting overwrites the previous file, so entries cleared since the last
                // save are not kept.
                var write_file = await Utility.CreateFileAsyncRetry(folder, "GUISettingScale.ini", CreationCollisionOption.ReplaceExisting);

                try
                {
                    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                    Stream write_stream = await write_file.OpenStreamForWriteAsync();

                    try
                    {
                        using (StreamWriter sw = new StreamWriter(write_stream, Encoding.UTF8))
                        {
                            await sw.WriteLineAsync(save_data.ToString());
                        }
                    }
                    finally
                    {
                        // Disposing the StreamWriter already closes this stream. This call covers
                        // the case where the writer was never created.
                        write_stream.Dispose();
                    }

                    save_data = null;
                }
                catch
                {
                }
            }
            catch
            {
            }
        }
        public async Task LoadSettingFile(StorageFolder folder, StorageFolder secondFolder)
        {
            try
            {
                // Clearing first means a missing file, a null profile or an early failure leaves
                // entries unassigned rather than holding old values.
                AllSettingClear();

                var file = await Utility.OpenSettingFile("GUISettingScale.ini", folder, secondFolder);
                if (file.profile != null)
                {
                    LoadSettingFile(file.profile);
                }
            }
            catch
            {
            }

            FileLoadingCompletedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void LoadSettingFile(Profile file)
        {
            {
                int SlotNo, ChNo;
                for (var sno = 0; sno < Sheet.Length; sno++)
                {
                    for (int indexGraph = 0; indexGraph < Sheet[sno].Graph.Length; indexGraph++)
                    {
                        // Section names use the same 1-based numbering as SaveSettingFile. A
                        // missing key yields -1, which Set treats as unassigned.
                        SlotNo = file.GetProfileIntValue("Sheet" + (sno + 1).ToString() + "-G" + (indexGraph + 1).ToString(), "SlotNo", -1);
                        ChNo = file.GetProfileIntValue("Sheet" + (sno + 1).ToString() + "-G" + (indexGraph + 1).ToString(), "ChNo", -1);
                        Sheet[sno].Graph[indexGraph].Scale.Set(SlotNo, ChNo);
                    }
                }
            }
        }

        public class ScaleInfo
        {
            public void Clear()
            {
                Set(-1, -1);
            }
            public void Set(int slot, int ch)
            {
                SlotNo = slot;
                ChNo = ch;
                // If either value is negative, both are reset to -1, so a half-set pair such as
                // (2, -1) becomes fully unassigned.
                if ((SlotNo < 0) || (ChNo < 0))
                {
                    Text = "---";
                    SlotNo = -1;
                    ChNo = -1;
                }
                else
                {
                    // Displays 1-based numbers; Set(0, 2) gives "S1-CH3".
                    Text = "S" + (SlotNo + 1).ToString() + "-CH" + (ChNo + 1).ToString();
                }
            }

            public string Text { get; set; } = "---";

            public int SlotNo { get; set; } = -1;

            public int ChNo { get; set; } = -1;
        }
    }
}
