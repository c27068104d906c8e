/*
 * Holds the state that a progress window binds to: two progress bars (int values for Whole, long
 * values for Name), a label, a button's text and cancel flag, a cursor, a result and a suspend
 * flag. Each setter stores its value, then calls OnPropertyChanged with the property's own name so
 * that bound controls re-read it. Only ProBarNameValue checks its input, against
 * ProBarNameMaximum, so that maximum has to be set before the value it limits.
 */
using System.ComponentModel;

namespace RA3100FileConverterWPF
{
    /// <summary>
    /// プログレスバーWindow確認用
    /// 
    /// ProgressBarWindowと同じ階層に配置し、namespaceが重複しないように注意する
    /// </summary>
    public class ProgressBarValView : INotifyPropertyChanged
    {
        private int _ProBarWholeValue;

        private int _ProBarWholeMinimum;

        private int _ProBarWholeMaximum;

        private string _LabelName;

        private long _ProBarNameValue;

        private long _ProBarNameMinimum;

        private long _ProBarNameMaximum;

        private string _ButtonText;

        private bool _ButtonCancel;

        private object _WindowCursor;

        private bool _Result;

        private bool _Suspended;

        public event PropertyChangedEventHandler? PropertyChanged;

        public int ProBarWholeValue
        {
            get { return _ProBarWholeValue; }
            set { _ProBarWholeValue = value; OnPropertyChanged("ProBarWholeValue"); }
        }

        public int ProBarWholeMinimum
        {
            get { return _ProBarWholeMinimum; }
            set { _ProBarWholeMinimum = value; OnPropertyChanged("ProBarWholeMinimum"); }
        }

        public int ProBarWholeMaximum
        {
            get { return _ProBarWholeMaximum; }
            set { _ProBarWholeMaximum = value; OnPropertyChanged("ProBarWholeMaximum"); }
        }

        public string LabelName
        {
            get { return _LabelName; }
            set { _LabelName = value; OnPropertyChanged("LabelName"); }
        }

        public long ProBarNameValue
        {
            get
            {
                return _ProBarNameValue;
            }
            set
            {
                // A value above the maximum is dropped and the old one is kept. For example, with
                // a maximum of 100, setting 150 leaves the earlier value in place. The maximum
                // starts at 0, so any positive value is dropped until the maximum is set. No lower
                // bound against ProBarNameMinimum is checked.
                if (value <= ProBarNameMaximum)
                    _ProBarNameValue = value;
                // The notification is raised even when the value was dropped, so a bound bar
                // re-reads and shows the kept value.
                OnPropertyChanged("ProBarNameValue");
            }
        }

        public long ProBarNameMinimum
        {
            get { return _ProBarNameMinimum; }
            set { _ProBarNameMinimum = value; OnPropertyChanged("ProBarNameMinimum"); }
        }

        public long ProBarNameMaximum
        {
            get { return _ProBarNameMaximum; }
            set { _ProBarNameMaximum = value; OnPropertyChanged("ProBarNameMaximum"); }
        }

        public string ButtonText
        {
            get { return _ButtonText; }
            set { _ButtonText = value; OnPropertyChanged("ButtonText"); }
        }

        public bool ButtonCancel
        {
            get { return _ButtonCancel; }
            set { _ButtonCancel = value; OnPropertyChanged("ButtonCancel"); }
        }

        public object WindowCursor
        {
            get { return _WindowCursor; }
            set { _WindowCursor = value; OnPropertyChanged("WindowCursor"); }
        }

        public bool Result
        {
            get { return _Result; }
            set { _Result = value; OnPropertyChanged("Result"); }
        }

        /// <summary>
        /// The notification uses the same spelling as the property name, and bindings must match
        /// that spelling.
        /// </summary>
        public bool Suspnded
        {
            get { return _Suspended; }
            set { _Suspended = value; OnPropertyChanged("Suspnded"); }
        }

        /// <summary>
        /// 変更通知用イベントハンドラの設定要求を行う
        /// </summary>
        /// <param name="name">プロパティ名</param>
        protected void OnPropertyChanged(string name)
        {
            // With no subscribers the event is null and nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
