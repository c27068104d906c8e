using Prism.Mvvm;
using System;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.UI.Core;

namespace Omniace.Models
{
    public partial class FFT : BindableBase
    {

        public enum ModeType
        {
            Thumbnail,//サムネイルモード
            Monitor,//モニタモード
            Record,//レコードモード
        }

        public async Task UpdateReplayFileSelection()
        {
            // A new file resets the replay position to 0; an empty path clears both settings and
            // the data and loads nothing.
            if (DifferentFileSelected)
            {
                if (RecordDataFolderPathForReplay == string.Empty)
                {
                    FftSetting1Saisei.Initialize();
                    FftSetting2Saisei.Initialize();

                    ClearData(0);

                    await InitializeRecordDataFileForReplay(string.Empty);
                }
                else
                {
                    await InitializeRecordDataFileForReplay(MainControl.RA3100ForSaisei.RecordDataFolderName);
                }

                _preThumbnailViewSamplingCountForReplay = 0;

                DifferentFileSelected = false;
            }

            // Reselecting the same file only rewinds the reader, leaving settings and loaded data
            // as they are.
            if (SameFileSelected)
            {
                RecordDataFileForReplay.Restart();

                SameFileSelected = false;
            }
        }







    }

}
