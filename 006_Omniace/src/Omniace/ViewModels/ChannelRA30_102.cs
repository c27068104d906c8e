/*
 * Keeps one RA30_102 channel row's editable settings in step with its channel model in both
 * directions. When the model raises PropertyChanged, the handler copies the new value into the
 * matching bindable property with Suspended set. This makes that property's change hook return at
 * once, so nothing is sent back. When the view sets a property with Suspended false, the hook
 * sends an M02 command through MainControl.ComRACentral carrying the slot, the channel and the one
 * changed field. On a NAK it calls UpdateView, and it forwards the value through BatchChenge while
 * batch change is on.
 */
namespace Omniace.ViewModels
{
	using System;
	using Prism.Mvvm;
	using Omniace.Modules;
	using Omniace.Models;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using Windows.UI.Core;
	using static Omniace.Modules.ModuleRA30_102Channel;
	using static Omniace.Models.ComRACentral;

	public class ChannelRA30_102 : BindableBase {

		/// <summary>
		/// While true, every change hook returns without writing to the model or sending a command;
		/// it brackets each copy of a value that came from the model.
		/// </summary>
		public bool Suspended { get; set; }
		public CoreDispatcher Dispatcher { get; set; }
		public MainControl MainControl { get; set; }
		public delegate void UpdateViewDelegate();
		public UpdateViewDelegate UpdateView;
		public delegate void BatchChengeDelegate(UctlSettingChListRA30_102ViewModel.ColIndex tartget, object value);
		public BatchChengeDelegate BatchChenge;

		private Channel _Channel;
		/// <summary>
		/// Undoes the subscription made by the Channel setter, so the model stops calling back into
		/// this object.
		/// </summary>
		public void Dispose() {
			if( Channel != null ) {
				Channel.PropertyChanged -= Channel_PropertyChanged;
			}
		}

		/// <summary>
		/// Moves the PropertyChanged subscription from the old channel to the new one, so only the
		/// current channel feeds this row; assigning null just detaches.
		/// </summary>
		public Channel Channel {
			get {
				return _Channel;
			}
			set {
				if (_Channel != null) {
					Channel.PropertyChanged -= Channel_PropertyChanged;
				}
				_Channel = value;
				if (_Channel != null) {
					Channel.PropertyChanged += Channel_PropertyChanged;
				}

			}
		}

		public int SlotIndex { get; set; }
		public int ChIndex { get; set; }
		public string SlotNoForView { get; set; }
		public string ChNoForView { get; set; }
		public string ChNumberText { get; set; }

		private bool _IsBacthChange;
		public bool IsBatchChange {
			get {
				return _IsBacthChange;
			}
			set {
				SetProperty( ref _IsBacthChange , value );
				IsBatchChangeChanged();
			}
		}

		private int _Group;
		public int Group {
			get {
				return _Group;
			}
			set {
				SetProperty( ref _Group , value );
				GroupChanged();
			}
		}

		private RA30_102InputRangeEnum _InputRange;
		public RA30_102InputRangeEnum InputRange {
			get {
				return _InputRange;
			}
			set {
				// The hook runs even when SetProperty finds the value unchanged, so assigning the
				// same value again still sends a command.
				SetProperty( ref _InputRange , value );
				InputRangeChanged();
			}
		}

		private RA30_102InputEnum _Input;
		public RA30_102InputEnum Input {
			get {
				return _Input;
			}
			set {
				SetProperty( ref _Input , value );
				InputChanged();
			}
		}

		private RA30_102LowpassFilterEnum _LowpassFilter;
		public RA30_102LowpassFilterEnum LowpassFilter {
			get {
				return _LowpassFilter;
			}
			set {
				SetProperty( ref _LowpassFilter , value );
				LowpassFilterChanged();
			}
		}

		/// <summary>
		/// InputRange, Input and LowpassFilter are applied through the UI dispatcher, so the
		/// setters raise their PropertyChanged on the UI thread; IsBatchChange is applied on the
		/// calling thread.
		/// </summary>
		private async void Channel_PropertyChanged(object sender , PropertyChangedEventArgs e) {
			switch (e.PropertyName) {
				case "IsBatchChange":
					Suspended = true;
					IsBatchChange = Channel.IsBatchChange;
					Suspended = false;
					break;
				case "InputRange":
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal , () => {
						Suspended = true;
						InputRange = ((ModuleRA30_102Channel)Channel).InputRange;
						Suspended = false;
					});
					break;
				case "Input":
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal , () => {
						Suspended = true;
						Input = ((ModuleRA30_102Channel)Channel).Input;
						Suspended = false;
					});
					break;
				case "LowpassFilter":
					await Dispatcher.RunAsync(CoreDispatcherPriority.Normal , () => {
						Suspended = true;
						LowpassFilter = ((ModuleRA30_102Channel)Channel).LowpassFilter;
						Suspended = false;
					});
					break;
				default:
					break;
			}

		}
		/// <summary>
		/// Writes the flag to the model only for changes made outside model sync, and only while a
		/// channel is attached.
		/// </summary>
		private void IsBatchChangeChanged() {
			if (Suspended) {
				return;
			}
			if (Channel == null) {
				return;
			}
			Channel.IsBatchChange = IsBatchChange;
		}
		private void GroupChanged() {

			if (Suspended) {
				return;
			}
			Channel.Group = Group;
		}
		private async void InputRangeChanged() {

			if (Suspended) {
				return;
			}
			// The M02 argument is positional and comma-separated: slot, channel, an empty field,
			// the range's integer value, then two empty fields; for example, slot "1", channel "2"
			// and range value 3 give "1,2,,3,,".
			CmdResult ret = await MainControl.ComRACentral.SendCmdRet( CommandCode.M02 , SlotNoForView + "," + ChNoForView + ",," + ((int)InputRange) + ",," );
			// UpdateView, if set, is asked to refresh the view; the batch step below runs whatever
			// the result.
			if( ret.Ret == CmdResult.Result.NAK ) {
				UpdateView?.Invoke();
			}
			if( IsBatchChange ) {
				BatchChenge.Invoke( UctlSettingChListRA30_102ViewModel.ColIndex.InputRange , InputRange );
			}
		}

		private async void InputChanged() {

			if (Suspended) {
				return;
			}
			// Same layout with the input value in the fifth field, e.g. "1,2,,,0,".
			CmdResult ret = await MainControl.ComRACentral.SendCmdRet( CommandCode.M02 , SlotNoForView + "," + ChNoForView + ",,," + ((int)Input) + "," );
			if( ret.Ret == CmdResult.Result.NAK ) {
				UpdateView?.Invoke();
			}
			if( IsBatchChange ) {
				BatchChenge.Invoke( UctlSettingChListRA30_102ViewModel.ColIndex.Input , Input );
			}
		}

		private async void LowpassFilterChanged() {

			if (Suspended) {
				return;
			}
			// Same layout with the filter value in the sixth and last field, e.g. "1,2,,,,1".
			CmdResult ret = await MainControl.ComRACentral.SendCmdRet( CommandCode.M02 , SlotNoForView + "," + ChNoForView + ",,,," + ((int)LowpassFilter) + "" );
			if( ret.Ret == CmdResult.Result.NAK ) {
				UpdateView?.Invoke();
			}
			if( IsBatchChange ) {
				BatchChenge.Invoke( UctlSettingChListRA30_102ViewModel.ColIndex.LowpassFilter , LowpassFilter );
			}
		}

		#region Set from model without update
		/// <summary>
		/// Copies a model value into the property while Suspended is set, so no command or model
		/// write follows.
		/// </summary>
		private void SetInputNoUpdate() {
			Suspended = true;
			Input = ((ModuleRA30_102Channel)Channel).Input;
			Suspended = false;
		}
		private void SetInputRangeNoUpdate() {
			Suspended = true;
			InputRange = ((ModuleRA30_102Channel)Channel).InputRange;
			Suspended = false;
		}
		private void SetLowpassFilterNoUpdate() {
			Suspended = true;
			LowpassFilter = ((ModuleRA30_102Channel)Channel).LowpassFilter;
			Suspended = false;
		}
		#endregion
	}
}
