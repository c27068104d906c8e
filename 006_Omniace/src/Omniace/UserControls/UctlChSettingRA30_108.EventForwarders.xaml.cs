/*
 * Passes user input on the channel-settings control on to the control's view model. A nested class
 * keeps one reference to the control. For each event it is attached to, it has a small private
 * method that reads the control's current ViewModel at call time and calls a matching view-model
 * method, passing the sender and event arguments through. That one reference is the only state the
 * forwarders share, and it must be set before the first event arrives. Most settings get up to
 * five routes (click, right-tap, focus change, pointer enter and pointer exit), and seven
 * input-range groups share a single pair of pointer-enter and pointer-exit handlers.
 */
namespace Omniace.UserControls
{
	using System;
	using Windows.Foundation;
	using Windows.Foundation.Collections;
	using Windows.UI.Text;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;
	using Windows.UI.Xaml.Media;

	public sealed partial class UctlChSettingRA30_108 : UserControl
	{
		#region Binding
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 10.0.17.0")]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		private partial class UctlChSettingRA30_108_obj1_Bindings : global::Windows.UI.Xaml.Markup.IComponentConnector,
		global::Omniace.UserControls.UctlChSettingRA30_108.IUctlChSettingRA30_108_Bindings
		{

			/// <summary>
			/// Every forwarder in this class reads this.dataRoot.ViewModel fresh each time its
			/// event fires instead of holding on to the view model. If the control's ViewModel is
			/// replaced, later events reach the new instance without the handlers being attached
			/// again. Nothing in this class assigns the field, so it has to be set before any
			/// attached event can fire; if it is still null at that point, the forwarder throws
			/// NullReferenceException.
			/// </summary>
			private UctlChSettingRA30_108 dataRoot;

			#region Event Handler
			/// <summary>
			/// This is the first of seven forwarders (lec, leh, lem, les, ley, lfd, lfi) that all
			/// call the same InputRange_PointerEntered. The sender in p0 is therefore the only
			/// thing that tells the view model which input range the pointer entered. Any edit to
			/// these forwarders must keep passing p0 through unchanged, or the seven ranges become
			/// indistinguishable downstream.
			/// </summary>
			private void lec(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				// p0 and p1 already have these types, so both casts are identity conversions and
				// do nothing at run time. The call runs on the thread that raised the pointer
				// event, which for XAML input is the UI thread, so the view model can touch UI
				// state directly from here.
				this.dataRoot.ViewModel.InputRange_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit half of the pair that starts with lec. Exits from all seven input
			/// ranges also arrive at one InputRange_PointerExited, so enter and exit can only be
			/// matched per control by comparing the sender.
			/// </summary>
			private void led(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// Unlike the shared pointer pair, each input range has its own Click target. This one
			/// goes to the rotation-speed handler, so the sender is not needed here to tell the
			/// ranges apart.
			/// </summary>
			private void lee(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangeRotationSpeed_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// In UWP, RightTapped is raised both by a right mouse click and by a touch
			/// press-and-hold. This one route therefore covers both ways of asking for the
			/// rotation-speed range's secondary action.
			/// </summary>
			private void lef(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangeRotationSpeed_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// p0 is typed UIElement because LosingFocus uses a typed handler whose sender is a
			/// UIElement, not the object sender of routed handlers. The target is named
			/// ..._LostFocus, but it receives LosingFocusEventArgs, which is raised while focus is
			/// still moving and lets a handler cancel or redirect the move.
			/// </summary>
			private void leg(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				// Here the cast to Object is a real upcast from UIElement, needed only to fit the
				// view model's (object, args) parameter list.
				this.dataRoot.ViewModel.InputRangeRotationSpeed_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This is the second caller of the shared InputRange_PointerEntered; see lec for why
			/// the sender must be kept.
			/// </summary>
			private void leh(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This pairs with leh above and sends the exit to the shared InputRange_PointerExited
			/// handler.
			/// </summary>
			private void lei(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This click is routed to the pulse-width handler. As with rotation speed, the target
			/// method itself identifies the range.
			/// </summary>
			private void lej(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangePulseWidth_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for pulse width; mouse right-click and touch
			/// press-and-hold both arrive here.
			/// </summary>
			private void lek(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangePulseWidth_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is a focus route built on LosingFocus, like leg. The view model sees the change
			/// before focus settles and could still cancel it through p1.
			/// </summary>
			private void lel(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangePulseWidth_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This is the third caller of the shared pointer-enter handler; the sender is the only
			/// way to tell which range it came from.
			/// </summary>
			private void lem(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lem and goes to the shared InputRange_PointerExited.
			/// </summary>
			private void leo(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This click goes to the duty-ratio handler, which has its own target rather than a
			/// shared one.
			/// </summary>
			private void lep(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangeDutyRatio_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This right-tap route for duty ratio follows the same pattern as lef and lek.
			/// </summary>
			private void leq(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangeDutyRatio_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// The duty-ratio focus route is LosingFocus-based, so the sender arrives as a
			/// UIElement and is widened to object.
			/// </summary>
			private void ler(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangeDutyRatio_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This is the fourth caller of the shared InputRange_PointerEntered.
			/// </summary>
			private void les(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of les.
			/// </summary>
			private void leu(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This click goes to the power-frequency handler.
			/// </summary>
			private void lev(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangePowerFrequency_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for power frequency.
			/// </summary>
			private void lew(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangePowerFrequency_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// The power-frequency focus route uses LosingFocusEventArgs, so the change can still
			/// be cancelled or redirected from the view model.
			/// </summary>
			private void lex(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangePowerFrequency_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This is the fifth caller of the shared pointer-enter handler.
			/// </summary>
			private void ley(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of ley.
			/// </summary>
			private void lez(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This click goes to the frequency-deviation handler.
			/// </summary>
			private void lfa(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangeFrequencyDeviation_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for frequency deviation.
			/// </summary>
			private void lfb(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangeFrequencyDeviation_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This LosingFocus-based route for frequency deviation works the same way as the other
			/// input-range focus forwarders.
			/// </summary>
			private void lfc(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangeFrequencyDeviation_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This is the sixth caller of the shared InputRange_PointerEntered.
			/// </summary>
			private void lfd(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lfd.
			/// </summary>
			private void lfe(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This click goes to the pulse-integration input-range handler. The later
			/// SlopePulseIntegration routes go to their own, separate methods.
			/// </summary>
			private void lff(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangePulseIntegration_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for the pulse-integration input range.
			/// </summary>
			private void lfg(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangePulseIntegration_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the LosingFocus-based route for the pulse-integration input range.
			/// </summary>
			private void lfh(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangePulseIntegration_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This is the seventh and last caller of the shared InputRange_PointerEntered. Every
			/// pointer-enter forwarder after this one calls a method specific to its setting.
			/// </summary>
			private void lfi(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lfi and the last use of the shared
			/// InputRange_PointerExited.
			/// </summary>
			private void lfj(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This click goes to the pulse-count input-range handler, which is separate from the
			/// later SlopePulseCount routes.
			/// </summary>
			private void lfk(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangePulseCount_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for the pulse-count input range.
			/// </summary>
			private void lfl(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangePulseCount_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the LosingFocus-based route for the pulse-count input range and the last of
			/// the seven input-range focus forwarders.
			/// </summary>
			private void lfm(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRangePulseCount_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			private void lfn(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			private void lfo(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.InputRange_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// From here on, each setting has its own pointer-enter and pointer-exit targets
			/// instead of the shared InputRange pair. The Smoothing group has click, right-tap and
			/// pointer routes, but no forwarder in this region calls a Smoothing focus method.
			/// </summary>
			private void lfp(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.Smoothing_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for Smoothing and is reached by both right-click and
			/// press-and-hold.
			/// </summary>
			private void lfq(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.Smoothing_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a Smoothing-specific method, so the view model does not
			/// need the sender to know which setting it is.
			/// </summary>
			private void lfr(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.Smoothing_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lfr and is likewise specific to Smoothing.
			/// </summary>
			private void lfs(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.Smoothing_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// PulseAverages follows the same four-route shape as Smoothing (click, right-tap,
			/// enter and exit), and no focus forwarder in this region targets it.
			/// </summary>
			private void lft(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PulseAverages_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for PulseAverages.
			/// </summary>
			private void lfu(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PulseAverages_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to PulseAverages.
			/// </summary>
			private void lfv(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PulseAverages_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lfv.
			/// </summary>
			private void lfw(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PulseAverages_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// PulsePerRevolution is the first group here with all five routes: click, right-tap,
			/// LosingFocus-based focus change, pointer enter and pointer exit.
			/// </summary>
			private void lfx(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PulsePerRevolution_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for PulsePerRevolution.
			/// </summary>
			private void lfy(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PulsePerRevolution_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This focus route is LosingFocus-based, so p0 comes in as a UIElement and is widened
			/// to object before the call.
			/// </summary>
			private void lfz(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.PulsePerRevolution_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to PulsePerRevolution.
			/// </summary>
			private void lga(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PulsePerRevolution_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lga.
			/// </summary>
			private void lgb(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PulsePerRevolution_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the click route for PolarityPulseWidth, which has its own five methods,
			/// separate from the pulse-width input-range routes above.
			/// </summary>
			private void lgc(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PolarityPulseWidth_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for PolarityPulseWidth.
			/// </summary>
			private void lgd(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PolarityPulseWidth_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the LosingFocus-based focus route for PolarityPulseWidth.
			/// </summary>
			private void lge(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.PolarityPulseWidth_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to PolarityPulseWidth.
			/// </summary>
			private void lgf(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PolarityPulseWidth_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lgf.
			/// </summary>
			private void lgg(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PolarityPulseWidth_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the click route for PolarityDutyRatio, which is distinct from the duty-ratio
			/// input-range handler reached through lep.
			/// </summary>
			private void lgh(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PolarityDutyRatio_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for PolarityDutyRatio.
			/// </summary>
			private void lgi(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PolarityDutyRatio_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the LosingFocus-based focus route for PolarityDutyRatio.
			/// </summary>
			private void lgj(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.PolarityDutyRatio_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to PolarityDutyRatio.
			/// </summary>
			private void lgk(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PolarityDutyRatio_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lgk.
			/// </summary>
			private void lgl(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.PolarityDutyRatio_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the click route for CenterFrequency, the next group with all five routes.
			/// </summary>
			private void lgm(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.CenterFrequency_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for CenterFrequency.
			/// </summary>
			private void lgn(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.CenterFrequency_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the LosingFocus-based focus route for CenterFrequency; the view model gets
			/// LosingFocusEventArgs and can still act before focus settles.
			/// </summary>
			private void lgo(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.CenterFrequency_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to CenterFrequency.
			/// </summary>
			private void lgp(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.CenterFrequency_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lgp.
			/// </summary>
			private void lgq(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.CenterFrequency_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the click route for SlopePulseCount.
			/// </summary>
			private void lgr(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.SlopePulseCount_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for SlopePulseCount.
			/// </summary>
			private void lgs(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.SlopePulseCount_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the LosingFocus-based focus route for SlopePulseCount.
			/// </summary>
			private void lgt(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.SlopePulseCount_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to SlopePulseCount.
			/// </summary>
			private void lgu(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.SlopePulseCount_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lgu.
			/// </summary>
			private void lgv(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.SlopePulseCount_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the click route for SlopePulseIntegration.
			/// </summary>
			private void lgw(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.SlopePulseIntegration_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for SlopePulseIntegration.
			/// </summary>
			private void lgx(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.SlopePulseIntegration_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the LosingFocus-based focus route for SlopePulseIntegration.
			/// </summary>
			private void lgy(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.SlopePulseIntegration_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to SlopePulseIntegration.
			/// </summary>
			private void lgz(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.SlopePulseIntegration_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lgz.
			/// </summary>
			private void lha(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.SlopePulseIntegration_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the click route for AutoReset. It goes to AutoReset_Click, which is a
			/// different method from the parameterless ExecuteReset reached through lhl.
			/// </summary>
			private void lhb(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.AutoReset_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for AutoReset.
			/// </summary>
			private void lhc(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.AutoReset_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the LosingFocus-based focus route for AutoReset.
			/// </summary>
			private void lhd(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.AutoReset_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to AutoReset.
			/// </summary>
			private void lhe(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.AutoReset_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lhe.
			/// </summary>
			private void lhf(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.AutoReset_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the click route for GateTime.
			/// </summary>
			private void lhg(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.GateTime_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for GateTime.
			/// </summary>
			private void lhh(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.GateTime_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the LosingFocus-based focus route for GateTime and the last forwarder in
			/// this region that uses LosingFocusEventArgs.
			/// </summary>
			private void lhi(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.GateTime_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to GateTime.
			/// </summary>
			private void lhj(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.GateTime_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lhj.
			/// </summary>
			private void lhk(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.GateTime_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the only forwarder that drops both of its arguments: it calls the
			/// parameterless ExecuteReset, so the view model learns nothing about which element
			/// raised the event. The (object, RoutedEventArgs) signature is kept only so that it
			/// fits a routed handler such as Click.
			/// </summary>
			private void lhl(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ExecuteReset();
			}
			/// <summary>
			/// This is the click route for ChatteringRemoval.
			/// </summary>
			private void lhm(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ChatteringRemoval_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for ChatteringRemoval.
			/// </summary>
			private void lhn(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ChatteringRemoval_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This focus route still uses LosingFocusEventArgs with a UIElement sender, like the
			/// groups above it.
			/// </summary>
			private void lho(global::Windows.UI.Xaml.UIElement p0, global::Windows.UI.Xaml.Input.LosingFocusEventArgs p1)
			{
				this.dataRoot.ViewModel.ChatteringRemoval_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.Input.LosingFocusEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to ChatteringRemoval.
			/// </summary>
			private void lhp(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ChatteringRemoval_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lhp.
			/// </summary>
			private void lhq(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ChatteringRemoval_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// From here, the focus forwarders take an object sender and plain RoutedEventArgs,
			/// matching the routed LostFocus shape rather than LosingFocus. RoutedEventArgs offers
			/// no way to cancel or redirect the focus move, so these view-model handlers can only
			/// react to it.
			/// </summary>
			private void lhr(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewPosition_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the click route for ViewPosition.
			/// </summary>
			private void lhs(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewPosition_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for ViewPosition.
			/// </summary>
			private void lht(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewPosition_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to ViewPosition.
			/// </summary>
			private void lhu(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewPosition_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lhu.
			/// </summary>
			private void lhv(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewPosition_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the click route for ViewRange; its focus route follows it.
			/// </summary>
			private void lhw(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewRange_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// Like lhr, this focus route takes RoutedEventArgs, so the view model sees the change
			/// only after the fact, with no way to cancel it.
			/// </summary>
			private void lhx(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewRange_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for ViewRange.
			/// </summary>
			private void lhy(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewRange_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to ViewRange.
			/// </summary>
			private void lhz(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewRange_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lhz.
			/// </summary>
			private void lia(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewRange_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the click route for ViewMin.
			/// </summary>
			private void lib(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewMin_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the RoutedEventArgs-based focus route for ViewMin, following the same
			/// pattern as ViewPosition and ViewRange.
			/// </summary>
			private void lic(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewMin_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for ViewMin.
			/// </summary>
			private void lid(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewMin_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to ViewMin.
			/// </summary>
			private void lie(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewMin_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lie.
			/// </summary>
			private void lif(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewMin_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the click route for ViewMax.
			/// </summary>
			private void lig(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewMax_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the RoutedEventArgs-based focus route for ViewMax.
			/// </summary>
			private void lih(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewMax_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for ViewMax.
			/// </summary>
			private void lii(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewMax_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to ViewMax.
			/// </summary>
			private void lij(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewMax_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lij.
			/// </summary>
			private void lik(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.ViewMax_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the click route for Sheet, which has the same five routes as the View*
			/// groups.
			/// </summary>
			private void lil(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.Sheet_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the right-tap route for Sheet.
			/// </summary>
			private void lim(global::System.Object p0, global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.Sheet_RightTapped((global::System.Object)p0, (global::Windows.UI.Xaml.Input.RightTappedRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the RoutedEventArgs-based focus route for Sheet.
			/// </summary>
			private void lin(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.Sheet_LostFocus((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			/// <summary>
			/// This pointer-enter goes to a method specific to Sheet.
			/// </summary>
			private void lio(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.Sheet_PointerEntered((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// This is the exit counterpart of lio.
			/// </summary>
			private void lip(global::System.Object p0, global::Windows.UI.Xaml.Input.PointerRoutedEventArgs p1)
			{
				this.dataRoot.ViewModel.Sheet_PointerExited((global::System.Object)p0, (global::Windows.UI.Xaml.Input.PointerRoutedEventArgs)p1);
			}
			/// <summary>
			/// Graph has only a click route: no right-tap, focus or pointer forwarder in this
			/// region targets it.
			/// </summary>
			private void liq(global::System.Object p0, global::Windows.UI.Xaml.RoutedEventArgs p1)
			{
				// The view model is looked up here at call time, like in every other forwarder, so
				// a click that arrives after ViewModel has changed goes to the new view model's
				// Graph_Click.
				this.dataRoot.ViewModel.Graph_Click((global::System.Object)p0, (global::Windows.UI.Xaml.RoutedEventArgs)p1);
			}
			#endregion
		}
		#endregion
	}
}
