/*
 * Loads module parameters for nine slots from an INI-style file through Profile. Load opens the
 * file once, then creates a SlotSection for each slot from 1 to 9 and has it read the section
 * "SlotN": ID, ActiveCh, Major, Minor, Revision and Parameter1 to Parameter63, each read with 0
 * passed as the default. Load writes nine elements into Slots, so an array assigned through the
 * setter must hold at least nine.
 */
using System;
using System.Threading.Tasks;
using Omniace.Models;
using Windows.Storage;

namespace Omniace.Models
{
    public class RAModuleParameterFile
    {
        // ファイル上のスロットセクション
        public SlotSection[] Slots
        {
            get
            {
                return _slots;
            }
            set
            {
                _slots = value;
            }
        }

        // 読み込み時のスロットの配列要領
        private SlotSection[] _slots = new SlotSection[9];

        // INIファイルのロード
        public async Task Load(StorageFile filePath)
        {
            Profile Pf = new Profile();
            await Pf.Open(filePath);

            // スロット項目の範囲指定ロード
            for (int i = 0; i < 9; i++)
            {
                // A new object per slot, so references taken from a previous Load keep their old
                // values.
                Slots[i] = new SlotSection();
                // Sections are numbered from 1, so i = 0 reads "Slot1".
                Slots[i].Read(Pf, i + 1);
            }
        }
    }

    // スロットセクション
    public class SlotSection
    {
        // ID
        public int ID { get; set; }

        // 有効チャネル
        public int ActiveCh { get; set; }

        // メジャー
        public int Major { get; set; }
        // マイナー
        public int Minor { get; set; }
        // リビジョン
        public int Revision { get; set; }
        public int[] Parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                _parameter = value;
            }
        }

        // 読み込み時のパラメータの配列
        private int[] _parameter = new int[63];

        // 指定されたインデックス値にあるスロットの読み込み
        public void Read(Profile pf, int index)
        {
            string strKey = "Slot" + index;
            this.ID = pf.GetProfileIntValue(strKey, "ID", 0);
            this.ActiveCh = pf.GetProfileIntValue(strKey, "ActiveCh", 0);
            this.Major = pf.GetProfileIntValue(strKey, "Major", 0);
            this.Minor = pf.GetProfileIntValue(strKey, "Minor", 0);
            this.Revision = pf.GetProfileIntValue(strKey, "Revision", 0);
            // The key count follows the array length, and the values overwrite the current array
            // in place; replacing Parameter with a longer array reads more keys.
            for (int i = 0; i < this.Parameter.Length; i++)
            {
                this.Parameter[i] = pf.GetProfileIntValue(strKey, "Parameter" + (i + 1), 0);
            }
        }
    }

}
