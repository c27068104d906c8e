/*
 * Connects events of elements on this control to view-model handlers. AttachElementHandlers
 * receives an element with a numeric id, casts it to the control type expected for that id, and
 * subscribes a lambda that passes the sender and event args through unchanged. The three
 * channel-list buttons (ids 4 to 6) go to MainViewModel, and every other wired element goes to
 * ViewModel. Each lambda reads the view-model property when the event fires rather than when it is
 * attached, so a view model replaced later receives the events without re-wiring, but a null one
 * at that moment throws.
 */
using Unity;
using Prism.Commands;
using System.Collections.Generic;        // List
using System.IO;                         // StreamReader etc..
using BinaryDataHeader;                  // StructuredBinaryDataHeader etc..
using System.Net.Sockets;                // NetworkStream
using System.Text.RegularExpressions;    // Regex
using Windows.Networking;                // HostName
using Windows.Networking.Connectivity;   // NetworkInformation
using Windows.UI.Popups;                 // MessageDialog etc..
using Windows.UI.Xaml.Controls;          // Button, Pivot
using Windows.UI.Xaml.Controls.Primitives; // ToggleButton
using Windows.Storage;                   // StorageFile etc..
using Windows.Storage.Streams;           // InMemoryRandomAccessStream
using Windows.Graphics.Imaging;          // BitmapDecoder
namespace Omniace.UserControls
{
    using Omniace.Views;
    partial class UctlSettingKiroku : Windows.UI.Xaml.Controls.UserControl
    {
        /// <summary>
        /// Wires the events of a page element to the handlers of the view models.
        /// </summary>
        private void AttachElementHandlers(int connectionId, object target)
        {
            // The id alone chooses both the cast and the handler, so a target of the wrong type
            // throws InvalidCastException here. The handlers are anonymous lambdas that cannot be
            // removed with -=, so calling this twice for the same element subscribes twice and the
            // handler runs twice per event.
            switch (connectionId)
            {
                case 4:
                    ((Button)target).Click += (sender, e) => MainViewModel.SettingChListUnitEditButton_Click(sender, e);
                    break;
                case 5:
                    ((Button)target).Click += (sender, e) => MainViewModel.SettingChListAllChoiceButton_Click(sender, e);
                    break;
                case 6:
                    ((Button)target).Click += (sender, e) => MainViewModel.SettingChListAllReleaseButton_Click(sender, e);
                    break;
                // Ids 8 to 12 share one handler, so PivotButton_Click has to tell the five buttons
                // apart through sender.
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                    ((Button)target).Click += (sender, e) => ViewModel.PivotButton_Click(sender, e);
                    break;
                // The same button gets two subscriptions: Click for a normal press and RightTapped
                // for a right-click or touch equivalent, each sent to its own preset handler.
                case 20:
                    ((Button)target).Click += (sender, e) => ViewModel.PresetButton_Click(sender, e);
                    ((Button)target).RightTapped += (sender, e) => ViewModel.PresetButton_RightTapped(sender, e);
                    break;
                case 34:
                    ((Button)target).Click += (sender, e) => ViewModel.ThumbnailChButton_Click(sender, e);
                    break;
                case 39:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.TriggerPointCriteriaBox_InputValueChangedFromUI(sender, e);
                    break;
                case 44:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.MemoryBlockNumBox_InputValueChangedFromUI(sender, e);
                    break;
                case 48:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.MemoryPreTriggerBox_InputValueChangedFromUI(sender, e);
                    break;
                case 52:
                    ((Button)target).Click += (sender, e) => ViewModel.MemorySamplingFreqButton_Click(sender, e);
                    break;
                case 59:
                    ((Button)target).Click += (sender, e) => ViewModel.SSDSamplingFreqButton_Click(sender, e);
                    break;
                // Both toggle buttons feed one handler, which has to use sender to know which data
                // type was chosen.
                case 60:
                case 61:
                    ((ToggleButton)target).Click += (sender, e) => ViewModel.SSDDataTypeButton_Click(sender, e);
                    break;
                case 64:
                    ((Button)target).Click += (sender, e) => ViewModel.PrinterSamplingFreqButton_Click(sender, e);
                    break;
                case 69:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.IntervalRecordNumBox_InputValueChangedFromUI(sender, e);
                    break;
                // Ids 70 to 73 split an interval into day, hour, minute and second boxes, each
                // with its own handler, so any combining of the parts happens in the view model.
                case 70:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.IntervalTimeDayBox_InputValueChangedFromUI(sender, e);
                    break;
                case 71:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.IntervalTimeHourBox_InputValueChangedFromUI(sender, e);
                    break;
                case 72:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.IntervalTimeMinuteBox_InputValueChangedFromUI(sender, e);
                    break;
                case 73:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.IntervalTimeSecondBox_InputValueChangedFromUI(sender, e);
                    break;
                case 74:
                    ((Button)target).Click += (sender, e) => ViewModel.StartTimeChageButton_Click(sender, e);
                    break;
                // Ids 79 to 83 wire a second group of day-to-millisecond boxes in the same way,
                // again one handler per unit.
                case 79:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.TimeDayBox_InputValueChangedFromUI(sender, e);
                    break;
                case 80:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.TimeHourBox_InputValueChangedFromUI(sender, e);
                    break;
                case 81:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.TimeMinuteBox_InputValueChangedFromUI(sender, e);
                    break;
                case 82:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.TimeSecondBox_InputValueChangedFromUI(sender, e);
                    break;
                case 83:
                    ((UctlInputValueBox)target).InputValueChangedFromUI += (sender, e) => ViewModel.TimeMillisecondBox_InputValueChangedFromUI(sender, e);
                    break;
                case 85:
                    ((ToggleButton)target).Click += (sender, e) => ViewModel.AutoNumberingButton_Click(sender, e);
                    break;
                // Ids not listed above, including gaps such as 7 and 13 to 19, are ignored without
                // error, and their elements get no handler from this method.
                default:
                    break;
            }
        }
    }
}
