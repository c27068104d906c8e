/*
 * Event data that tells a print handler which source started the print, RA30_112_PrintIn or
 * Command; the source is fixed at construction.
 */
using System;

namespace Omniace.Models
{
    public class ExtPrintEventArgs : EventArgs
    {
        public enum SourceEnum
        {
            RA30_112_PrintIn,         // 上位(RA30-112物理ボタン)
            Command,                       // 上位(コマンドボタン)
        };
        public SourceEnum Source { get; private set; }

        public ExtPrintEventArgs(SourceEnum source)
        {
            Source = source;
        }
    }
}
