/*
 * Keeps the view model's measure state in step with the record status reported by the RA3100 unit,
 * and reflects that state in the display properties. ProcTransitionMeasureState first awaits
 * MeasureStateUpdate, which maps the unit's status to a MeasureStateEnum value and calls
 * TransitionMeasureState only when that value differs. It then queues two Dispatcher updates: one
 * colours or hides the state frame from GUIDisplayState, and the other fills the record status
 * title, text, progress ring and visibility from MeasureState. A separate jog dial handler steps
 * DivSecSelectedIndex within a range that depends on the selected record type.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Storage;

using Omniace.Models;

using Prism.Windows.Mvvm;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using static Omniace.Models.RA3100Status;
using System.Text;
using System.Net.Sockets;
using System.Net.Http;
using System.Net.NetworkInformation;
using static System.Net.Mime.MediaTypeNames;

namespace Omniace.ViewModels
{
    public partial class MainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// 本体の状態から計測状態を移し、状態枠と記録状態の表示をそれに合わせる
        /// </summary>
        public async Task ProcTransitionMeasureState()
        {
            // This is awaited first so that the two display updates below read the MeasureState
            // set in this pass.
            await MeasureStateUpdate();
            // Both update methods are async void, so each call returns at its first await and its
            // property changes run later on the UI thread. ProcTransitionMeasureState can
            // therefore complete before the display has changed.
            GUIDisplayStateUpdate();
            RecordStatusUpdate();
        }

        /// <summary>
        /// Each case compares before transitioning, so repeated calls with an unchanged status do
        /// not run TransitionMeasureState again. A status not listed in the switch leaves
        /// MeasureState as it is.
        /// </summary>
        private async Task MeasureStateUpdate( )
        {
            switch ( MainControl.RA3100.RA3100Status.RecordStatus )
            {
                case Status.RecortTriggerWait:
                    {
                        if ( MeasureState != MeasureStateEnum.RecordTriggerWait )
                        {
                            await TransitionMeasureState( MeasureStateEnum.RecordTriggerWait );
                        }
                        break;
                    }
                case Status.Record:
                    {
                        if ( MeasureState != MeasureStateEnum.Record )
                        {
                            await TransitionMeasureState( MeasureStateEnum.Record );
                        }
                        break;
                    }
                // The recorder can report this status without Record ever having been passed
                // through, so Record is entered first to keep the transition order
                // RecordTriggerWait/Record before Saving.
                case Status.WaitRecordProhibite:
                    {
                        if ( MeasureState != MeasureStateEnum.Saving )
                        {
                            // For example, Monitor followed by WaitRecordProhibite gives two
                            // transitions, Monitor to Record and then Record to Saving. From
                            // RecordTriggerWait there is only one, straight to Saving.
                            if ( MeasureState != MeasureStateEnum.RecordTriggerWait && MeasureState != MeasureStateEnum.Record )
                            {
                                await TransitionMeasureState( MeasureStateEnum.Record );
                            }
                            // Like the other cases, Saving is entered only when the state is not
                            // already Saving.
                            await TransitionMeasureState( MeasureStateEnum.Saving );
                        }
                        break;
                    }
                case Status.Monitoring:
                    {
                        if ( MeasureState != MeasureStateEnum.Monitor )
                        {
                            await TransitionMeasureState( MeasureStateEnum.Monitor );
                        }
                        break;
                    }
            }
        }





        /// <summary>
        /// The property changes are made on the UI thread through the Dispatcher. Any
        /// GUIDisplayState value not handled here changes nothing.
        /// </summary>
        private async void GUIDisplayStateUpdate( )
        {
            await Dispatcher.RunAsync( Windows.UI.Core.CoreDispatcherPriority.Normal, ( ) =>
            {
                switch ( GUIDisplayState )
                {
                    case GUIDisplayStateEnum.Monitor:
                        {
                            // Monitor only hides the frame, so the last brush set stays on
                            // StateFrameBrush.
                            StateFrameVisibile = Visibility.Collapsed;
                        }
                        break;
                    case GUIDisplayStateEnum.Record:
                        {
                            // This is opaque red: alpha 255, red 255, green 0, blue 0. A new brush
                            // is created on every call.
                            StateFrameBrush = new SolidColorBrush( Windows.UI.Color.FromArgb( 255, 255, 0, 0 ) );
                            StateFrameVisibile = Visibility.Visible;
                        }
                        break;
                    case GUIDisplayStateEnum.Replay:
                        {
                            // This is opaque green: alpha 255, red 0, green 255, blue 0.
                            StateFrameBrush = new SolidColorBrush( Windows.UI.Color.FromArgb( 255, 0, 255, 0 ) );
                            StateFrameVisibile = Visibility.Visible;
                        }
                        break;
                }
            } );
        }



        /// <summary>
        /// The status box is shown only while GUIDisplayState is Record; every other display state
        /// hides it. Titles and texts come from view-independent resource strings, and the call
        /// runs on the UI thread through the Dispatcher.
        /// </summary>
        private async void RecordStatusUpdate( )
        {
            await Dispatcher.RunAsync( Windows.UI.Core.CoreDispatcherPriority.Normal, ( ) =>
            {

                if ( GUIDisplayState == GUIDisplayStateEnum.Record )
                {
                    switch ( MeasureState )
                    {
                        case MeasureStateEnum.HeaderPrinting:
                            {

                                RecordStatusTitle = ResourceLoader.GetForViewIndependentUse( ).GetString( "HeaderPrinting" );
                                RecordStatusText = ResourceLoader.GetForViewIndependentUse( ).GetString( "PleaseWait" );
                                RecordStatusProgressRingIsActive = true;
                                RecordStatusVisibility = Visibility.Visible;

                            }
                            break;
                        case MeasureStateEnum.RecordTriggerWait:
                            {
                                RecordStatusTitle = ResourceLoader.GetForViewIndependentUse( ).GetString( "WaitStartTrigger" );
                                RecordStatusText = ResourceLoader.GetForViewIndependentUse( ).GetString( "PleaseInputTrigger" );
                                RecordStatusProgressRingIsActive = false;
                                RecordStatusVisibility = Visibility.Visible;
                            }
                            break;
                        case MeasureStateEnum.Record:
                            {
                                // This branch is taken only for memory recording when RecordActive
                                // is not 2 and RecordBlock is -1. The trigger status of the first
                                // memory block then decides which message is shown.
                                if ( SelectedRecordType == RecordType.Memory &&
                                    MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive != 2 &&
                                    MainControl.RA3100.RA3100MemStatus.RecordBlock == -1 )
                                {
                                    // This reads index 0, so MemoryRecordBlocks must hold at least
                                    // one entry whenever this branch is reached.
                                    if ( MainControl.RA3100.RA3100MemStatus.MemoryRecordBlocks[ 0 ].TriggerStatus == true )
                                    {
                                        RecordStatusTitle = ResourceLoader.GetForViewIndependentUse( ).GetString( "CapturingOnMemory" );
                                        RecordStatusText = ResourceLoader.GetForViewIndependentUse( ).GetString( "TriggerDetected" );
                                    }
                                    else
                                    {
                                        RecordStatusTitle = ResourceLoader.GetForViewIndependentUse( ).GetString( "WaitMemoryTrigger" );
                                        RecordStatusText = ResourceLoader.GetForViewIndependentUse( ).GetString( "PleaseInputTrigger" );
                                    }
                                    RecordStatusProgressRingIsActive = false;
                                    RecordStatusVisibility = Visibility.Visible;

                                }
                                else if ( SelectedRecordType == RecordType.Memory &&
                                    MainControl.RA3100.RA3100RecordParameter.MemRecordParameter.RecordActive == 2 )  // Endless mode
                                {
                                    RecordStatusTitle = ResourceLoader.GetForViewIndependentUse( ).GetString( "MemoryEndlessMode" );
                                    RecordStatusText = ResourceLoader.GetForViewIndependentUse( ).GetString( "UnableDisplayGraph" );
                                    RecordStatusProgressRingIsActive = false;
                                    RecordStatusVisibility = Visibility.Visible;
                                }
                                else
                                {
                                    // The box is hidden for non-memory record types, and for
                                    // memory recording when RecordBlock is not -1 and RecordActive
                                    // is not 2.
                                    RecordStatusVisibility = Visibility.Collapsed;
                                }
                            }
                            break;
                        case MeasureStateEnum.RecordWait:
                            {
                                RecordStatusTitle = ResourceLoader.GetForViewIndependentUse( ).GetString( "WaitStartTime" );
                                string date = MainControl.RA3100.RA3100Status.RecordStartTimeScheduleValue.ToString( );
                                // The start-time text is rewritten only when the scheduled value
                                // has exactly 14 characters. For any other length the title
                                // changes but RecordStatusText keeps the text set by an earlier
                                // state.
                                if ( date.Length == 14 )
                                {
                                    RecordStatusText = ResourceLoader.GetForViewIndependentUse( ).GetString( "StartTime_" ) + " " + DateTimeToString.GetString( date, DateTimeToString.DateTimeStrType.NumOnly, DateTimeToString.DisplayUpTo.Seconds );
                                }

                                RecordStatusProgressRingIsActive = false;
                                RecordStatusVisibility = Visibility.Visible;
                            }
                            break;
                        case MeasureStateEnum.Saving:
                        // Saving and FooterPrinting show the same spinning "please wait" box.
                        case MeasureStateEnum.FooterPrinting:
                            {
                                RecordStatusTitle = ResourceLoader.GetForViewIndependentUse( ).GetString( "Saving" );
                                RecordStatusText = ResourceLoader.GetForViewIndependentUse( ).GetString( "PleaseWait" );
                                RecordStatusProgressRingIsActive = true;
                                RecordStatusVisibility = Visibility.Visible;
                            }
                            break;
                        case MeasureStateEnum.Monitor:
                        // Monitor and any state without its own case hide the box.
                        default:
                            {
                                RecordStatusVisibility = Visibility.Collapsed;
                            }
                            break;
                    }
                }
                else
                {
                    RecordStatusVisibility = Visibility.Collapsed;
                }
            } );
        }

        private async void Jogdail_RotationChanged( object sender, Omniace.Models.JogdialRotationChangedEventArgs e )
        {
            // max is the highest index DivSecSelectedIndex may take for the current record type. A
            // record type not listed in the switch leaves max at 0, which pins the index at 0.
            int max = 0;
            switch ( SelectedRecordType )
            {
                case RecordType.Printer:
                    {
                        max = 13;
                    }
                    break;
                case RecordType.SSD:
                    {
                        max = 22;
                    }
                    break;
                case RecordType.Memory:
                    {
                        max = 25;
                    }
                    break;
            }

            await Dispatcher.RunAsync( Windows.UI.Core.CoreDispatcherPriority.Normal, ( ) =>
            {
                // The index is read inside the dispatched lambda, so the delta is applied to the
                // current UI value. For example, with SSD, index 20 and Delta +5, the sum 25 is
                // clamped to 22. With index 1 and Delta -3, the sum -2 is clamped to 0.
                int div = DivSecSelectedIndex;
                div += e.Delta;
                if ( div < 0 ) { div = 0; }
                else if( div > max ) { div = max; }

                DivSecSelectedIndex = div;
            } );
        }







    }
}
