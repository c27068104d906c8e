using System;
using System.Threading.Tasks;

namespace Omniace.Models
{
    /// <summary>
    /// パネルLEDコントロールクラス
    /// </summary>
    public class LedControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ra3100Structure"></param>
        /// <param name="comRACentral"></param>
        public LedControl(RA3100Structure ra3100Structure, ComRACentral comRACentral)
        {
            this.ra3100Structure = ra3100Structure;
            this.comRACentral = comRACentral;
            // Lock-key changes share the enabled handler, because both conditions decide whether
            // the encoder lamps may light.
            this.ra3100Structure.RA3100Event.LockPanelKeyChanged += RA3100Event_JogdialEnabledChanged;
            this.ra3100Structure.RA3100Event.JogdialEnabledChanged += RA3100Event_JogdialEnabledChanged;
            this.ra3100Structure.RA3100Event.JogdialModeChanged += RA3100Event_JogdialModeChanged;
        }

        /// <summary>
        /// RA3000本体構造体
        /// </summary>
        RA3100Structure ra3100Structure;

        /// <summary>
        /// RA3000本体通信
        /// </summary>
        private ComRACentral comRACentral;

        /// <summary>
        /// エンコーダ１のLED
        /// </summary>
        public bool Encoder1Led
        {
            get;set;
        }

        /// <summary>
        /// エンコーダ２のLED
        /// </summary>
        public  bool Encoder2Led
        {
            get;set;
        }

        /// <summary>
        /// プリントのLED
        /// </summary>
        public  bool PrintLed
        {
            get;set;
        } 

        /// <summary>
        /// LEDコマンド送信
        /// </summary>
        /// <returns></returns>
        public Task<int> SendCmd()
        {
            // Sends the form ",,a,b," with a and b as 0 or 1, e.g. ",,1,0," when only encoder 1 is
            // lit; the print lamp is not part of this command.
            string sendString = ",," + Convert.ToInt32(Encoder1Led) + "," + Convert.ToInt32(Encoder2Led) + ",";
            return comRACentral.SendCmd(ComRACentral.CommandCode.E05, sendString);
        }

        /// <summary>
        /// ジョグダイヤルのモードに応じて、ジョグダイヤルLEDをオン
        /// </summary>
        public void TrunOnEncoderLed()
        {
            //ジョグダイヤルがRec
            if(ra3100Structure.RA3100Event.JogdialMode == JogdialMode.CoarseAdjustment)
            {
                // Exactly one encoder lamp is lit at a time; any mode other than coarse
                // lights encoder 2.
                Encoder1Led = true;
                Encoder2Led = false;
            }
            //ジョグダイヤルがDelay
            else
            {
                Encoder1Led = false;
                Encoder2Led = true;
            }
        }

        /// <summary>
        /// 消灯
        /// </summary>
        public void TrunOffEncoderLed()
        {
            Encoder1Led = false;
            Encoder2Led = false;
        }

        /// <summary>
        /// ロック状変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RA3100Event_JogdialEnabledChanged(object sender, EventArgs e)
        {
            // Lamps light only when the dial is enabled and the panel is not locked; every other
            // combination turns both off.
            if(ra3100Structure.RA3100Event.JogdialEnabled && (!ra3100Structure.RA3100Event.LockPanelKey))
            {
                TrunOnEncoderLed();
            }
            else
            {
                TrunOffEncoderLed();
            }    
            // The returned task is not awaited, so the handler returns before the recorder answers
            // and a send result is not observed here.
            SendCmd();
        }

        /// <summary>
        /// ジョグダイヤルが変わった時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RA3100Event_JogdialModeChanged(object sender, EventArgs e)
        {
            // This turns a lamp on only if the dial is enabled and the panel is not locked at the
            // moment the mode changes.
            if(ra3100Structure.RA3100Event.JogdialEnabled && (!ra3100Structure.RA3100Event.LockPanelKey))
            {
                TrunOnEncoderLed();
            }
            else
            {
                TrunOffEncoderLed();
            }
            SendCmd();
        }
    }

}
