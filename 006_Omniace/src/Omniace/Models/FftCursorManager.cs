/*
 * Coordinates two pairs of A/B cursors, one pair per chart pane, and moves them according to a
 * cycling mode. In A or B mode one cursor moves and the pair's centre and distance are recomputed;
 * in AB mode the centre moves and both cursors follow at the stored distance. Initialize must be
 * called first, since every cursor index setter and both centre clamps read the cursors' charts.
 * Calls that take i route to both panes (0), the upper pane (1) or the lower pane (2). After
 * moving, UpdateValue refreshes the cursors' values from the plots, and the Draw methods colour
 * each cursor by mode and focus.
 */
using Microsoft.Graphics.Canvas;
using Prism.Mvvm;
using System;
using Windows.UI;

namespace Omniace.Models
{
    public class FftCursorManager : BindableBase
    {
        /// <summary>
        /// The enum name is what FftCursor draws as the label above each line.
        /// </summary>
        public enum CursorHead
        {
            A = 0,
            B = 1,
        }

        /// <summary>
        /// In None mode GetIndex returns 0 and SetIndex and MoveIndex change nothing; TransitMode
        /// only cycles A, B and AB.
        /// </summary>
        public enum CursorMoveMode
        {
            None,
            A,
            B,
            AB,
        }

        /// <summary>
        /// Pane selector of GetIndex/SetIndex: both panes, the upper pane or the lower pane.
        /// </summary>
        public enum CursorTargetChart
        {
            OneWindow = 0,
            Chart1 = 1,
            Chart2 = 2,
        }

        /// <summary>
        /// Starts in A mode, so the first moves drive cursor A.
        /// </summary>
        private CursorMoveMode _MoveMode = CursorMoveMode.A;
        /// <summary>
        /// Signed B − A index distance of the upper pair; A and B moves refresh it and AB moves
        /// keep it fixed so the pair slides together. It must be current before CenterAB is
        /// assigned, since the centre clamp reads it.
        /// </summary>
        private int distanceAB;
        /// <summary>
        /// Same signed B2 − A2 distance for the lower pair, feeding the CenterA2B2 clamp.
        /// </summary>
        private int distanceA2B2;
        private int _CenterAB, _CenterA2B2;
        public CursorMoveMode MoveMode
        {
            get { return _MoveMode; }
            set { SetProperty(ref _MoveMode, value); }
        }

        public FftCursor CursorA { get; set; } = new FftCursor(CursorHead.A);
        public FftCursor CursorB { get; set; } = new FftCursor(CursorHead.B);
        public FftCursor CursorA2 { get; set; } = new FftCursor(CursorHead.A);
        public FftCursor CursorB2 { get; set; } = new FftCursor(CursorHead.B);

        /// <summary>
        /// Clamped so that half the distance fits on each side; e.g. bounds 0..100 with distanceAB
        /// 10 keep the centre within 5..95, which holds A and B inside the bounds during AB moves.
        /// Math.Abs lets a negative distance (B left of A) give a positive margin: -5 gives
        /// Math.Floor(-2.5) = -3, margin 3.
        /// </summary>
        private int CenterAB
        {
            get { return _CenterAB; }
            set
            {
                if (value < CursorA.Chart.GetIndexMin() + Math.Abs(Math.Floor((double)distanceAB / 2)))
                {
                    _CenterAB = CursorA.Chart.GetIndexMin() + (int)Math.Abs(Math.Floor((double)distanceAB / 2));
                }
                else if (value > CursorA.Chart.GetIndexMax() - Math.Abs(Math.Floor((double)distanceAB / 2)))
                {
                    _CenterAB = CursorA.Chart.GetIndexMax() - (int)Math.Abs(Math.Floor((double)distanceAB / 2));
                }
                else
                {
                    _CenterAB = value;
                }
            }
        }

        /// <summary>
        /// Mirror of CenterAB for the lower pane, using CursorA2's chart and distanceA2B2.
        /// </summary>
        private int CenterA2B2
        {
            get { return _CenterA2B2; }
            set
            {
                if (value < CursorA2.Chart.GetIndexMin() + Math.Abs(Math.Floor((double)distanceA2B2 / 2)))
                {
                    _CenterA2B2 = CursorA2.Chart.GetIndexMin() + (int)Math.Abs(Math.Floor((double)distanceA2B2 / 2));
                }
                else if (value > CursorA2.Chart.GetIndexMax() - Math.Abs(Math.Floor((double)distanceA2B2 / 2)))
                {
                    _CenterA2B2 = CursorA2.Chart.GetIndexMax() - (int)Math.Abs(Math.Floor((double)distanceA2B2 / 2));
                }
                else
                {
                    _CenterA2B2 = value;
                }
            }
        }

        /// <summary>
        /// Upper-pane cursors share chart1 and lower-pane cursors share chart2; this has to come
        /// before any index call, because the Index setter reads Chart.
        /// </summary>
        public void Initialize(FftChart chart1, FftChart chart2)
        {
            CursorA.Chart = chart1;
            CursorB.Chart = chart1;
            CursorA2.Chart = chart2;
            CursorB2.Chart = chart2;
        }

        /// <summary>
        /// コントロールキーを押下しながら該当画面をクリック時に呼び出す
        /// </summary>
        /// <param name="mode"></param>
        public void TransitMode(CursorMoveMode mode)
        {
            // The next mode is taken from the argument rather than from MoveMode; passing None
            // leaves MoveMode unchanged.
            switch (mode)
            {
                //Aモードの時はBモードに遷移
                case CursorMoveMode.A:
                    MoveMode = CursorMoveMode.B;
                    break;
                //Bモードの時はABモードに遷移
                case CursorMoveMode.B:
                    MoveMode = CursorMoveMode.AB;
                    break;
                //ABモードの時はAモードに遷移
                case CursorMoveMode.AB:
                    MoveMode = CursorMoveMode.A;
                    break;
            }
        }

        /// <summary>
        /// Returns the index a move in the current mode acts on: the active cursor's index in A or
        /// B mode, or the pair's centre in AB mode. An i of 0 or 1 reads the upper pane and any
        /// other value the lower; None mode returns 0.
        /// </summary>
        public int GetIndex(int i)
        {
            switch (MoveMode)
            {
                //① シングルカーソルモード Aモード
                case CursorMoveMode.A:
                    //2CH以上あった場合は、2ペインのウィンドウと判定し、下画面を同期させる
                    if (i == 0 || i == 1)
                        return CursorA.Index;
                    else
                        return CursorA2.Index;
                //② シングルカーソルモード Bモード
                case CursorMoveMode.B:
                    if (i == 0 || i == 1)
                        return CursorB.Index;
                    else
                        return CursorB2.Index;
                //③ 複数カーソルモード ABモード
                case CursorMoveMode.AB:
                    if (i == 0 || i == 1)
                        return CenterAB;
                    else
                        return CenterA2B2;
            }
            return 0;
        }

        public void SetIndex(int index, int i)
        {
            SetIndex(index, i, MoveMode);
        }

        /// <summary>
        /// In A or B mode this sets the chosen cursor and recomputes distance and centre; in AB
        /// mode it sets the centre and places both cursors around it at the stored distance. An i
        /// of 0 updates both panes, 1 the upper, 2 the lower, and other values nothing.
        /// </summary>
        public void SetIndex(int index, int i, CursorMoveMode moveMode)
        {
            switch (moveMode)
            {
                //① シングルカーソルモード Aモード
                case CursorMoveMode.A:
                    //2CH以上あった場合は、2ペインのウィンドウと判定し、下画面を同期させる
                    if (i == 0 || i == 1)
                    {
                        CursorA.Index = index;
                        // CursorA.Index is read back after its clamp, and the distance is
                        // recomputed before CenterAB is assigned because the centre clamp depends
                        // on it. The centre is rounded toward A: A 10 and B 15 give distance 5 and
                        // centre 10 + 2 = 12.
                        distanceAB = CursorB.Index - CursorA.Index;
                        CenterAB = CursorA.Index + (int)Math.Truncate((double)distanceAB / 2);
                    }
                    if (i == 0 || i == 2)
                    {
                        CursorA2.Index = index;
                        distanceA2B2 = CursorB2.Index - CursorA2.Index;
                        CenterA2B2 = CursorA2.Index + (int)Math.Truncate((double)distanceA2B2 / 2);
                    }
                    break;
                //② シングルカーソルモード Bモード
                case CursorMoveMode.B:
                    if (i == 0 || i == 1)
                    {
                        CursorB.Index = index;
                        distanceAB = CursorB.Index - CursorA.Index;
                        // From B's side the half distance goes through Math.Round's default
                        // to-even midpoint rule: A 10 and B 15 give Round(2.5) = 2 and centre 13;
                        // A 10 and B 17 give Round(3.5) = 4 and centre 13.
                        CenterAB = CursorB.Index - (int)Math.Round((double)distanceAB / 2);
                    }
                    if (i == 0 || i == 2)
                    {
                        CursorB2.Index = index;
                        distanceA2B2 = CursorB2.Index - CursorA2.Index;
                        CenterA2B2 = CursorB2.Index - (int)Math.Round((double)distanceA2B2 / 2);
                    }
                    break;
                //③ 複数カーソルモード ABモード
                case CursorMoveMode.AB:
                    if (i == 0 || i == 1)
                    {
                        // Truncation toward zero on A's side and rounding away from zero on B's
                        // side add back up to the whole distance: distance 5 puts A at centre − 2
                        // and B at centre + 3, and distance −3 puts A at centre + 1 and B at
                        // centre − 2. Each cursor setter can still clamp at the chart edges.
                        double dHalf = (double)distanceAB / 2;
                        // The centre is assigned first and read back, so its clamp limits where
                        // the pair can go.
                        CenterAB = index;
                        CursorA.Index = CenterAB - (int)Math.Truncate(dHalf);
                        CursorB.Index = CenterAB + (int)Math.Round(dHalf, MidpointRounding.AwayFromZero);
                    }
                    if (i == 0 || i == 2)
                    {
                        double dHalf = (double)distanceA2B2 / 2;
                        CenterA2B2 = index;
                        CursorA2.Index = CenterA2B2 - (int)Math.Truncate(dHalf);
                        CursorB2.Index = CenterA2B2 + (int)Math.Round(dHalf, MidpointRounding.AwayFromZero);
                    }
                    break;
            }
        }

        /// <summary>
        /// 現在のCursorManagerの状態に応じてIndexを動かします。
        /// </summary>
        /// <param name="deltaIndex">移動量 (左: -1, 右: 1)</param>
        public void MoveIndex(int deltaIndex, int i)
        {
            // Same routing and recalculation as SetIndex, but it shifts by deltaIndex; a step past
            // an edge is absorbed by the clamps, so repeated steps stop at the bound.
            switch (MoveMode)
            {
                //① シングルカーソルモード Aモード
                case CursorMoveMode.A:
                    //2CH以上あった場合は、2ペインのウィンドウと判定し、下画面を同期させる
                    if (i == 0 || i == 1)
                    {
                        CursorA.Index += deltaIndex;
                        distanceAB = CursorB.Index - CursorA.Index;
                        CenterAB = CursorA.Index + (int)Math.Truncate((double)distanceAB / 2);
                    }
                    if (i == 0 || i == 2)
                    {
                        CursorA2.Index += deltaIndex;
                        distanceA2B2 = CursorB2.Index - CursorA2.Index;
                        CenterA2B2 = CursorA2.Index + (int)Math.Truncate((double)distanceA2B2 / 2);
                    }
                    break;
                //② シングルカーソルモード Bモード
                case CursorMoveMode.B:
                    if (i == 0 || i == 1)
                    {
                        CursorB.Index += deltaIndex;
                        distanceAB = CursorB.Index - CursorA.Index;
                        CenterAB = CursorB.Index - (int)Math.Round((double)distanceAB / 2);
                    }
                    if (i == 0 || i == 2)
                    {
                        CursorB2.Index += deltaIndex;
                        distanceA2B2 = CursorB2.Index - CursorA2.Index;
                        CenterA2B2 = CursorB2.Index - (int)Math.Round((double)distanceA2B2 / 2);
                    }
                    break;
                //③ 複数カーソルモード ABモード
                case CursorMoveMode.AB:
                    if (i == 0 || i == 1)
                    {
                        // The centre steps and both cursors are rebuilt from it with the unchanged
                        // distance, which keeps the pair's spacing.
                        CenterAB += deltaIndex;
                        CursorA.Index = CenterAB - (int)Math.Truncate((double)distanceAB / 2);
                        CursorB.Index = CenterAB + (int)Math.Round((double)distanceAB / 2, MidpointRounding.AwayFromZero);
                    }
                    if (i == 0 || i == 2)
                    {
                        CenterA2B2 += deltaIndex;
                        CursorA2.Index = CenterA2B2 - (int)Math.Truncate((double)distanceA2B2 / 2);
                        CursorB2.Index = CenterA2B2 + (int)Math.Round((double)distanceA2B2 / 2, MidpointRounding.AwayFromZero);
                    }
                    break;
            }
        }

        /// <summary>
        /// Upper-pane cursors read chart1Plots and lower-pane cursors chart2Plots; call this after
        /// any index change so that values and texts follow.
        /// </summary>
        public void UpdateValue(Plot[] chart1Plots, Plot[] chart2Plots)
        {
            CursorA.UpdateValue(chart1Plots);
            CursorB.UpdateValue(chart1Plots);
            CursorA2.UpdateValue(chart2Plots);
            CursorB2.UpdateValue(chart2Plots);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FftCursorManager()
        {
        }

        /// <summary>
        /// Whichever cursor is drawn second ends up on top where the lines overlap: B in B mode,
        /// and A in every other mode.
        /// </summary>
        public void Draw(CanvasDrawingSession ds, float wholeWidth, float wholeHeight, float horizontalOffset, float wholeXMax, float wholeXMin, FFTSetting.XAxisType xAxis, bool isFocus)
        {
            if (this.MoveMode == CursorMoveMode.B)
            {
                this.CursorA.Draw(ds, wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin, xAxis, GetLineColor(CursorHead.A, isFocus));
                this.CursorB.Draw(ds, wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin, xAxis, GetLineColor(CursorHead.B, isFocus));
            }
            else
            {
                //CursorBを下層に描いてAがモード移行で見失わないようにしています
                this.CursorB.Draw(ds, wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin, xAxis, GetLineColor(CursorHead.B, isFocus));
                this.CursorA.Draw(ds, wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin, xAxis, GetLineColor(CursorHead.A, isFocus));
            }
        }

        /// <summary>
        /// Draws only the upper pair, always A then B, whatever the mode.
        /// </summary>
        public void DrawHalf1(CanvasDrawingSession ds, float wholeWidth, float wholeHeight, float horizontalOffset, float wholeXMax, float wholeXMin, FFTSetting.XAxisType xAxis, bool isFocus)
        {
            this.CursorA.Draw(ds, wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin, xAxis, GetLineColor(CursorHead.A, isFocus));
            this.CursorB.Draw(ds, wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin, xAxis, GetLineColor(CursorHead.B, isFocus));
        }

        /// <summary>
        /// Draws the lower pair; colours are chosen by head letter, so A2 and B2 get the same
        /// colours as A and B.
        /// </summary>
        public void DrawHalf2(CanvasDrawingSession ds, float wholeWidth, float wholeHeight, float horizontalOffset, float wholeXMax, float wholeXMin, FFTSetting.XAxisType xAxis, bool isFocus)
        {
            this.CursorA2.Draw(ds, wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin, xAxis, GetLineColor(CursorHead.A, isFocus));
            this.CursorB2.Draw(ds, wholeWidth, wholeHeight, horizontalOffset, wholeXMax, wholeXMin, xAxis, GetLineColor(CursorHead.B, isFocus));
        }

        /// <summary>
        /// With focus, the cursors that moves act on get the highlight colour: A in A mode, B in B
        /// mode, both in AB mode. The others keep their own colour, and in None mode every cursor
        /// gets the A colour.
        /// </summary>
        private Color GetLineColor(CursorHead cursorHead, bool isFocus)
        {
            Color color = Constant.FftCursorAColor;
            switch (this.MoveMode)
            {
                case CursorMoveMode.A:
                    if (cursorHead == CursorHead.A)
                    {
                        if (isFocus)
                            color = Constant.FftCursorHiLightColor;
                        else
                            color = Constant.FftCursorAColor;
                    }
                    else
                        color = Constant.FftCursorBColor;
                    break;
                case CursorMoveMode.B:
                    if (cursorHead == CursorHead.A)
                        color = Constant.FftCursorAColor;
                    else
                    {
                        if (isFocus)
                            color = Constant.FftCursorHiLightColor;
                        else
                            color = Constant.FftCursorBColor;
                    }
                    break;
                case CursorMoveMode.AB:
                    if (cursorHead == CursorHead.A)
                    {
                        if (isFocus)
                            color = Constant.FftCursorHiLightColor;
                        else
                            color = Constant.FftCursorAColor;
                    }
                    else 
                    {
                        if (isFocus)
                            color = Constant.FftCursorHiLightColor;
                        else
                            color = Constant.FftCursorBColor;
                    }
                    break;
            }
            return color;
        }
    }

}
