/*
 * Code-behind for one channel's settings row. It reads its channel, panel index and group from the
 * numeric Tag, and its button handlers write positions, target numbers and a PageMode into shared
 * static DAT_View fields to open graph, sheet, formula or dial panels next to the button. The
 * Input handlers share the motion dial with other controls, using a marker string to tell whose
 * dial is showing. Hover handlers swap the button foreground and restore it from OldBackGround.
 */
using Unity;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Omniace.ViewModels;
using Prism.Unity.Windows;
using System;
using System.Linq;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;

// The User Control item template is documented at https://go.microsoft.com/fwlink/?LinkId=234236

namespace Omniace.UserControls
{
    public sealed partial class UctlChSettingRA30_108 : UserControl
    {
        public UctlChSettingRA30_108()
        {
            this.InitializeComponent();
            Loaded += OnPageLoaded;
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            IUnityContainer unityContainer;
            // The container is cast from the running Prism Unity application, so it is resolved
            // before the design-mode check.
            unityContainer = (Application.Current as PrismUnityApplication).Container;
            GlobalData globalData = unityContainer.Resolve<GlobalData>();
            if (DesignMode.DesignModeEnabled == true)
                return;
            // Tag packs two numbers: the low byte is used as both channel number and panel index,
            // and the bits above it are the group. For example, Tag "513" gives channel and index
            // 1 and group 2.
            ViewModel.ChannelNo = (byte)(int.Parse(Tag.ToString()) & 0xFF);
            ViewModel.Index = (int.Parse(Tag.ToString()) & 0xFF);
            int grpNo = int.Parse(Tag.ToString()) >> 8;
            try
            {
                // chInfo.Count() - 1 is the highest channel number in this group, so a group of 4
                // channels gives chLast 3.
                int chLast = globalData.PanelData[ViewModel.Index].grpInfo[grpNo].chInfo.Count() - 1;
                ViewModel.ChannelIsLast = (ViewModel.ChannelNo == chLast);
            }
            catch{}

        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.Dispose();

            // Unhooking keeps this handler from running again if the control is loaded a second
            // time.
            this.Unloaded -= OnUnloaded;
        }

        private void Graph_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            // The panel's X is the button's left edge in window coordinates minus 500, so a button
            // at X 700 places it at 200.
            DAT_View.GraphPosition.X = btn.TransformToVisual(Window.Current.Content).TransformPoint(new Point()).X - 500;
            DAT_View.GraphPosition.Y = 60;
            DAT_View.PreSheetNo = ViewModel.Index;
            DAT_View.GraphGrpNo = (int)ViewModel.GrpNo.Value;
            DAT_View.GraphChNo = (int)ViewModel.ChannelNo;
            DAT_View.PageMode = 1;

            ViewModel.BlinkGraphData();
        }

        private void Sheet_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            DAT_View.SheetPosition.X = btn.TransformToVisual(Window.Current.Content).TransformPoint(new Point()).X - 500;
            DAT_View.SheetPosition.Y = 60;
            DAT_View.PreSheetNo = ViewModel.Index;
            DAT_View.SheetGrpNo = (int)ViewModel.GrpNo.Value;
            DAT_View.SheetChNo = (int)ViewModel.ChannelNo;
            DAT_View.PageMode = 2;

            ViewModel.BlinkSheetData();
        }

        private void ChannelColor_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            // The sheet panel counts as already opened from this button when its position matches
            // what this button would set. Clicking again then toggles it between PageMode 2 and 0.
            if ((DAT_View.SheetPosition.X == btn.TransformToVisual(Window.Current.Content).TransformPoint(new Point()).X - 500) && (DAT_View.SheetPosition.Y == 60))
            {
                if (DAT_View.PageMode == 2)
                {
                    DAT_View.PageMode = 0;
                }
                else
                {
                    DAT_View.PageMode = 2;
                }

            }
            else
            {
                // Otherwise the sheet is moved to this button and opened in PageMode 2, as
                // Sheet_Click does, but without blinking the data.
                DAT_View.SheetPosition.X = btn.TransformToVisual(Window.Current.Content).TransformPoint(new Point()).X - 500;
                DAT_View.SheetPosition.Y = 60;
                DAT_View.PreSheetNo = ViewModel.Index;
                DAT_View.SheetGrpNo = (int)ViewModel.GrpNo.Value;
                DAT_View.SheetChNo = (int)ViewModel.ChannelNo;
                DAT_View.PageMode = 2;
            }
        }

        private void FormulaEdit_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            // The formula panel sits 400 to the left of the button, not 500 as for graph and
            // sheet.
            DAT_View.GeneralFormulaPosition.X = btn.TransformToVisual(Window.Current.Content).TransformPoint(new Point()).X-400;
            DAT_View.GeneralFormulaPosition.Y = 60;
            DAT_View.PreSheetNo = ViewModel.Index;
            DAT_View.GeneralFormulaGrpNo = (int)ViewModel.GrpNo.Value;
            DAT_View.GeneralFormulaChNo = (int)ViewModel.ChannelNo;
            DAT_View.PageMode = 3;
        }

        private void Input_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;

            double xOld = DAT_View.MotionDialPosition.X;
            // The dial opens 40 to the right of the button and is clamped at 1076.
            DAT_View.MotionDialPosition.X = btn.TransformToVisual(Window.Current.Content).TransformPoint(new Point()).X + 40;
            DAT_View.MotionDialPosition.Y = 60;
            if (DAT_View.MotionDialPosition.X > 1076)
                DAT_View.MotionDialPosition.X = 1076;
            DAT_View.PreSheetNo = ViewModel.Index;
            DAT_View.MotionDialNo = 1;
            DAT_View.MotionDialValue = (int)ViewModel.Input.Value;
            DAT_View.MotionMaxVal = 9;
            DAT_View.MotionDialOnFocus = true;
            DAT_View.MotionSourceStr = "楽";
            // An unchanged X means the dial stays where it was, so the text it shows now is saved
            // in MotionDialCtrlText before being replaced by "INPUT".
            if (xOld == DAT_View.MotionDialPosition.X)
                DAT_View.MotionDialCtrlText = DAT_View.MotionDialShowText;
            DAT_View.MotionDialShowText = "INPUT";
        }

        private void Input_LostFocus(object sender, RoutedEventArgs e)
        {
            // The text is restored and focus cleared only when the dial still carries this
            // control's marker string, so a dial taken over by another source is left alone.
            if (DAT_View.MotionSourceStr == "楽")
            {
                DAT_View.MotionDialShowText = DAT_View.MotionDialCtrlText;
                DAT_View.MotionDialOnFocus = false;
            }
        }

        private void Input_RightTapped(object sender, RightTappedRoutedEventArgs e)
        {
            ViewModel.ResetInput();
        }

        private void Input_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            // The current foreground is kept so PointerExited can put it back.
            OldBackGround = (sender as Button).Foreground;
            (sender as Button).Foreground = new SolidColorBrush(ViewModelLocator.W11LightBlueAccentPaint);
        }

        private void Input_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            (sender as Button).Foreground = OldBackGround;
        }
    }
}
