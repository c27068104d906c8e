/*
 * Turns a frame of sampled channel data into plot points: a raw waveform, a one- or two-channel
 * spectrum, or octave band levels. Analize is the only entry point; it rebuilds the window table
 * and octave band ranges only when their settings change, windows the data, runs an unscaled
 * in-place forward FFT, and passes the bins to a routine per analysis type that scales them and
 * converts them to the chosen Y-axis form. Averaging modes mix each result with earlier frames
 * held in ring buffers that persist between calls and are sized by InitializeAVGRingBuffer. Each
 * pass ends by recomputing the display ranges and the peak list.
 */
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;
using Microsoft.Toolkit.Uwp.UI.Controls;
using Prism.Mvvm;
using System;
using System.Linq;

namespace Omniace.Models
{
    /// <summary>
    /// Holds state that must survive between frames: the cached window and its correction factors,
    /// the octave band ranges, and the averaging history. Each Analize call reads FftSetting, so
    /// that property must be assigned before the first call.
    /// </summary>
    public class FftAnalyzer : BindableBase
    {
        //絶対にステップ数にしないとダメ
        private long preSamplingTimeNs = 0;
        private int preSamplingPoints = 0;
        private FFTSetting.WindowType preWindow = FFTSetting.WindowType.None;

        /// <summary>
        /// Averaging history, one array per earlier frame, holding that frame's unaveraged values.
        /// The main buffer is the one whose write position advances; buffers 2 to 4 hold the extra
        /// spectra that transfer-function and coherence passes average alongside it, written into
        /// the same slot as the main buffer.
        /// </summary>
        private float[][] avgRingBuffer;
        private float[][] avgRingBuffer2;
        private float[][] avgRingBuffer3;
        private float[][] avgRingBuffer4;
        /// <summary>
        /// The next slot to write, shared by all four buffers and advanced only by a main-buffer
        /// write. It wraps to 0 at the end of the buffer, so once every slot is full the oldest
        /// frame is the one overwritten.
        /// </summary>
        private int avgRingBufferTopIndex = 0;
        /// <summary>
        /// The slot written last.
        /// </summary>
        private int avgRingBufferBottomIndex = 0;

        /// <summary>
        /// Position in FFTSetting's octave edge and centre tables of the first band that fits the
        /// FFT's frequency span. It is set together with the band count by UpdateOctaveParam.
        /// </summary>
        private int octaveStartIndex = 0;
        private int octaveStartIndex_OneThird = 0;
        /// <summary>
        /// Work buffers for channel 1 (index 0) and channel 2 (index 1). Their Real and Image
        /// arrays are replaced on every pass and then overwritten in place by the FFT.
        /// </summary>
        private FftData[] fftData = new FftData[2];
        /// <summary>
        /// The number of whole octave bands in the current frequency span. It starts at 1 only
        /// until UpdateOctaveParam first runs.
        /// </summary>
        private int octaveLength = 1;
        private int octaveLength_OneThird = 1;

        /// <summary>
        /// Window weights, one per sample, built by WindowPreProc and kept until the window type or
        /// point count changes.
        /// </summary>
        private double[] window;
        /// <summary>
        /// Multiplies each scaled bin to undo the amplitude lost to windowing. It is N divided by
        /// the sum of the weights, and 1 when no window is used.
        /// </summary>
        private double windowCoefficient = 1;
        /// <summary>
        /// Power correction for the window's noise bandwidth, used by power density and octave
        /// sums. For rectangular data it is 1; for a Hann window it is about 2/3.
        /// </summary>
        private double bwCoefficient = 1;

        /// <summary>
        /// Analysis settings read on every pass; Analize dereferences this without a null check.
        /// </summary>
        public FFTSetting FftSetting { get; set; }
        /// <summary>
        /// The latest result. It is null after Clear, when the settings are not enabled, or when
        /// the analysis type matches no case in ProcFFT.
        /// </summary>
        public Plot[] Plots { get; private set; } = null;
        /// <summary>
        /// Strongest points of the latest result, sized by Constant.FftPeakCount. AnalizePeak
        /// compares against and overwrites entry 9 and then re-sorts using PeakPlot's own ordering,
        /// so the array needs at least ten entries.
        /// </summary>
        public PeakPlot[] Peaks = new PeakPlot[Constant.FftPeakCount];
        /// <summary>
        /// Sample period in nanoseconds. Together with SamplingPoints it sets the FFT bin pitch,
        /// and a change to it triggers an octave range update.
        /// </summary>
        public long SamplingTimeNs { get; set; }
        /// <summary>
        /// Display range for the latest result. It is set by UpdateRange and AnalizePeak, and reset
        /// to zero when analysis is disabled.
        /// </summary>
        public float XMax { get; set; } = 0;
        public float XMin { get; set; } = 0;
        public float YMax { get; set; } = 0;
        public float YMin { get; set; } = 0;

        /// <summary>
        /// Creates the two channel buffers and the peak entries up front, so later passes only
        /// overwrite them. TryUseNativeMKL asks MathNet.Numerics to switch to its native MKL
        /// provider when one can be loaded, and otherwise leaves the managed provider in place.
        /// </summary>
        public FftAnalyzer()
        {
            this.fftData[0] = new FftData();
            this.fftData[1] = new FftData();

            for (int i = 0; i < Peaks.Length; i++)
            {
                Peaks[i] = new PeakPlot();
            }
            Control.TryUseNativeMKL();
        }

        /// <summary>
        /// Only the result is dropped; the ranges, peaks, averaging history and cached window stay
        /// as they are.
        /// </summary>
        public void Clear()
        {
            this.Plots = null;
        }
        /// <summary>
        /// Runs one analysis pass on a sampled frame and leaves the outcome in Plots, the X and Y
        /// ranges and Peaks.
        /// </summary>
        public void Analize(SamplingData samplingData)
        {
            // When the settings are not usable, the result, ranges and peak list are blanked
            // instead of analysed.
            if (!FftSetting.SettingEnable())
            {
                this.Plots = null;
                this.XMin = 0;
                this.XMax = 0;
                this.YMin = 0;
                this.YMax = 0;
                InitializePeak();
                return;
            }

            // The window table depends only on the window type and the point count.
            if (preWindow != FftSetting.Window || preSamplingPoints != FftSetting.SamplingPoints)
            {
                WindowPreProc();
            }
            // Octave ranges depend on the bin pitch, which comes from the point count and the
            // sample period.
            if (preSamplingPoints != FftSetting.SamplingPoints || preSamplingTimeNs != SamplingTimeNs)
            {
                UpdateOctaveParam();
            }

            // The previous values are recorded only after both checks, so a point-count change can
            // trigger both rebuilds in the same pass.
            this.preSamplingPoints = FftSetting.SamplingPoints;
            this.preSamplingTimeNs = SamplingTimeNs;
            this.preWindow = FftSetting.Window;

            // The imaginary part starts as zeros because the input is real. ProcWindow then
            // replaces Real with a windowed copy, and the FFT overwrites both arrays in place.
            this.fftData[0].Real = samplingData.GetScaleValue(FftSetting.Ch1);
            this.fftData[0].Image = new float[FftSetting.SamplingPoints];
            ProcWindow(fftData[0]);
            // Only the analyses that relate two channels read and transform channel 2, so on other
            // passes its buffer keeps stale data.
            if (FftSetting.Analyze == FFTSetting.AnalyzeType.CrossPower || FftSetting.Analyze == FFTSetting.AnalyzeType.TransferFunction || FftSetting.Analyze == FFTSetting.AnalyzeType.Coherence)
            {
                this.fftData[1].Real = samplingData.GetScaleValue(FftSetting.Ch2);
                this.fftData[1].Image = new float[FftSetting.SamplingPoints];
                ProcWindow(fftData[1]);
            }
            // UpdateRange sets the X range from the new plots, and AnalizePeak then sets the Y
            // range while it scans for peaks.
            this.Plots = ProcFFT(fftData);
            UpdateRange();
            AnalizePeak(FftSetting.Peak);
        }

        /// <summary>
        /// True when the last pass gave a result and every spectrum kept for averaging has the
        /// result's length; otherwise the averaging history no longer matches and must start over.
        /// </summary>
        public bool IsValidArrayData => this.Plots != null && (this.avgRingBuffer == null || this.avgRingBuffer.All(d => d == null || d.Length == this.Plots.Length));

        /// <summary>
        /// Resets the shared write position and allocates empty history for the current averaging
        /// mode. Simple average and peak hold keep NumAdditions - 1 earlier frames, because the
        /// current frame makes up the last one: with NumAdditions 4 there are 3 slots, and 4 frames
        /// in each result. Exponential weighting stores the current frame before combining, so it
        /// needs NumAdditions slots. Every slot starts null, and the averaging routines read null
        /// as "not filled yet".
        /// </summary>
        public void InitializeAVGRingBuffer()
        {
            this.avgRingBufferTopIndex = 0;
            this.avgRingBufferBottomIndex = 0;

            switch (FftSetting.AVG)
            {
                case FFTSetting.AVGType.TASimpleAverage:
                case FFTSetting.AVGType.FASimpleAverage:
                case FFTSetting.AVGType.FAPeakHold:
                    // Time-axis averaging also uses these buffers, so waveform frames go through
                    // the same history.
                    this.avgRingBuffer = new float[FftSetting.NumAdditions - 1][];
                    this.avgRingBuffer2 = new float[FftSetting.NumAdditions - 1][];
                    this.avgRingBuffer3 = new float[FftSetting.NumAdditions - 1][];
                    this.avgRingBuffer4 = new float[FftSetting.NumAdditions - 1][];
                    break;

                case FFTSetting.AVGType.FAExponentiallyWeightedAverage:
                    this.avgRingBuffer = new float[FftSetting.NumAdditions][];
                    this.avgRingBuffer2 = new float[FftSetting.NumAdditions][];
                    this.avgRingBuffer3 = new float[FftSetting.NumAdditions][];
                    this.avgRingBuffer4 = new float[FftSetting.NumAdditions][];
                    break;

                // Any other averaging type drops only the main history; buffers 2 to 4 keep their
                // contents.
                default:
                    this.avgRingBuffer = null;
                    break;
            }
        }
        /// <summary>
        /// Stores the frame by reference in the current slot, remembers that slot, and moves the
        /// write position on with wrap-around. With 3 slots the writes land in 0, 1, 2, 0 and so
        /// on.
        /// </summary>
        private void AddAVGRingBuffer(float[] data)
        {
            this.avgRingBuffer[this.avgRingBufferTopIndex] = data;
            this.avgRingBufferBottomIndex = this.avgRingBufferTopIndex;
            this.avgRingBufferTopIndex++;
            if(this.avgRingBufferTopIndex >= this.avgRingBuffer.Length)
            {
                this.avgRingBufferTopIndex = 0;
            }

        }
        /// <summary>
        /// Writes into one of the extra buffers at the current slot without moving the write
        /// position. Transfer-function and coherence passes make these calls before the main-buffer
        /// call, so every buffer's frame for one pass lands in the same slot index before the main
        /// write advances it.
        /// </summary>
        private void AddAVGRingBufferSub(float[][] avgRingBuffer, float[] data)
        {
            //その都度インデックスを計算するのは不オーバーフェッド大きいので他に回避策あれば置き換える

            avgRingBuffer[this.avgRingBufferTopIndex] = data;
        }
        /// <summary>
        /// Builds a MathNet Hann or Hamming window of SamplingPoints weights and derives the two
        /// correction factors from it. Any other type keeps the old table, sets both factors to 1
        /// and returns; ProcWindow skips windowing only for type None.
        /// </summary>
        private void WindowPreProc()
        {
            //ウィンドウ変更時のみ前処理作成

            switch (this.FftSetting.Window)
            {
                case FFTSetting.WindowType.Hanning:
                    this.window = MathNet.Numerics.Window.Hann(FftSetting.SamplingPoints);
                    break;

                case FFTSetting.WindowType.Hamming:
                    this.window = MathNet.Numerics.Window.Hamming(FftSetting.SamplingPoints);
                    break;

                default:
                    windowCoefficient = 1;
                    bwCoefficient = 1;
                    return;
            }
            this.windowCoefficient = 0;

            //列が均等配置であれば、ウィンドウ係数と合計をもう少し平易に求められるようなので
            double sum = 0;
            // The sum of the squared weights, which gives the window's noise bandwidth.
            double sum2 = 0;

            //最後の出力手前でまとめて適用したほうが速いと思われる
            //直交混変調時の2周目のFFT等にウィンドウをつけるか、かけないかは要検討
            for (int i = 0; i < FftSetting.SamplingPoints; i++)
            {
                sum += window[i];
                sum2 += Math.Pow(window[i], 2.0);
            }
            // The reciprocal of the mean weight. A Hann window's weights average about 0.5, so
            // bins are scaled up by about 2; a Hamming window's average about 0.54, giving about
            // 1.85.
            windowCoefficient = FftSetting.SamplingPoints / sum;
            // This equals sum² / (N · Σw²). For N equal weights of 1 it is N² / (N · N) = 1. For a
            // Hann window the sum is about N/2 and Σw² about 3N/8, which gives (N²/4) / (3N²/8) =
            // 2/3.
            bwCoefficient = 1 / (sum2 / Math.Pow(sum, 2.0) * (double)(FftSetting.SamplingPoints));
        }
        /// <summary>
        /// Multiplies each sample by its window weight and replaces Real with the new array. Real
        /// needs no more values than the window has. Time-axis output stays raw, so the waveform is
        /// not tapered.
        /// </summary>
        private void ProcWindow(FftData fftData)
        {
            if (FftSetting.Analyze == FFTSetting.AnalyzeType.TimeAxis) return;
            if (FftSetting.Window == FFTSetting.WindowType.None) return;

            fftData.Real = fftData.Real.Select((v, i) => v * (float)this.window[i]).ToArray();
        }

        /// <summary>
        /// Chooses the computation for the analysis type. Each transform uses NoScaling, so the
        /// bins hold raw sums; GetReal and GetImage apply the 1/N and 2/N scaling later.
        /// Two-channel types transform both channels first, because their routines combine the two
        /// spectra bin by bin.
        /// </summary>
        private Plot[] ProcFFT(FftData[] fftData)
        {
            switch (FftSetting.Analyze)
            {
                // Outputs the samples themselves, spaced by FftSetting.Resolution on X, plus one
                // extra point at the end with a Y value of 0. UpdateRange and AnalizePeak leave
                // that extra point out when the X axis is Time.
                case FFTSetting.AnalyzeType.TimeAxis:
                    //timeaxisは解析から外したほうが良いと思われる
                    Plot[] plots = new Plot[fftData[0].Real.Length + 1];
                    for (int i = 0; i < plots.Length - 1; i++)
                    {
                        plots[i] = new Plot();
                        plots[i].Index = i;

                        //生数値のまま
                        plots[i].ValueX = (float)(i * FftSetting.Resolution);

                        plots[i].ValueY = fftData[0].Real[i];
                    }
                    plots[plots.Length - 1] = new Plot();
                    plots[plots.Length - 1].Index = plots.Length - 1;
                    plots[plots.Length - 1].ValueX = (float)((plots.Length - 1) * FftSetting.Resolution);
                    plots[plots.Length - 1].ValueY = 0; //最大値を0にしないとpeak検知してNG

                    // The averaged frame includes the extra zero point, so stored history has N +
                    // 1 values.
                    if (FftSetting.AVG == FFTSetting.AVGType.TASimpleAverage)
                    {
                        ProcAVGSimpleAverage(plots, avgRingBuffer, true);
                    }

                    return plots;

                case FFTSetting.AnalyzeType.Linear:
                    // The FFT writes in place, so after this call the channel buffer holds
                    // spectrum bins, not samples.
                    Fourier.Forward(fftData[0].Real, fftData[0].Image, FourierOptions.NoScaling);

                    return ProcFFTLinear(fftData[0], this.FftSetting.YAxis);

                case FFTSetting.AnalyzeType.RMS:
                    Fourier.Forward(fftData[0].Real, fftData[0].Image, FourierOptions.NoScaling);

                    return ProcFFTRMS(fftData[0], this.FftSetting.YAxis);

                case FFTSetting.AnalyzeType.Power:
                    //FFT/Octaveの見開き表示はLinearの出力時のみ

                    Fourier.Forward(fftData[0].Real, fftData[0].Image, FourierOptions.NoScaling);

                    return ProcFFTPower(fftData[0], this.FftSetting.YAxis, avgRingBuffer, true);

                case FFTSetting.AnalyzeType.PowerDensity:
                    Fourier.Forward(fftData[0].Real, fftData[0].Image, FourierOptions.NoScaling);

                    return ProcFFTPowerDensity(fftData[0], this.FftSetting.YAxis);

                case FFTSetting.AnalyzeType.CrossPower:
                    Fourier.Forward(fftData[0].Real, fftData[0].Image, FourierOptions.NoScaling);
                    Fourier.Forward(fftData[1].Real, fftData[1].Image, FourierOptions.NoScaling);

                    return ProcFFTCrossPower(fftData, this.FftSetting.YAxis, avgRingBuffer, true);

                case FFTSetting.AnalyzeType.TransferFunction:
                    Fourier.Forward(fftData[0].Real, fftData[0].Image, FourierOptions.NoScaling);
                    Fourier.Forward(fftData[1].Real, fftData[1].Image, FourierOptions.NoScaling);

                    return ProcFFTTransferFunction(fftData, this.FftSetting.YAxis); //Power誓約はTransferFunction内で行う

                case FFTSetting.AnalyzeType.Coherence:
                    Fourier.Forward(fftData[0].Real, fftData[0].Image, FourierOptions.NoScaling);
                    Fourier.Forward(fftData[1].Real, fftData[1].Image, FourierOptions.NoScaling);

                    return ProcFFTCoherence(fftData, this.FftSetting.YAxis);

                case FFTSetting.AnalyzeType.Octave:
                    Fourier.Forward(fftData[0].Real, fftData[0].Image, FourierOptions.NoScaling);

                    return ProcFFTOctave(fftData[0], this.FftSetting.YAxis);

                case FFTSetting.AnalyzeType.OneThirdOctave:
                    Fourier.Forward(fftData[0].Real, fftData[0].Image, FourierOptions.NoScaling);

                    return ProcFFTOneThirdOctave(fftData[0], this.FftSetting.YAxis);

                default:
                    return null;
            }
        }
        /// <summary>
        /// Builds one-sided linear plots from bin 0 up to SamplingPoints /
        /// Constant.FftFrequencyRangeCofficient. For LinAmp and LogAmp it returns ProcFFTPower's
        /// averaged power and discards the array allocated above, so the caller must take the
        /// square root to get amplitude. Real, imaginary and phase views are not averaged, and any
        /// other Y type leaves ValueY at its default.
        /// </summary>
        private Plot[] MakePlotsLinear(FftData fftData, FFTSetting.YAxisType yAxisType) //Power関数内で使用可能な形に変更が必要
        {
            Plot[] plots = new Plot[(int)(FftSetting.SamplingPoints / Constant.FftFrequencyRangeCofficient) + 1]; ///Sampling 2^n  s.t. A18_192512_t15->1960.2Hzまで 2048 -> 819
            if (yAxisType == FFTSetting.YAxisType.LinAmp || yAxisType == FFTSetting.YAxisType.LogAmp)
            {
                plots = ProcFFTPower(fftData, yAxisType, avgRingBuffer, true);
            }
            else
            {
                //表示パターンごとに計算で変える場合は割り算回数は少ないほうが良いので特殊な計算部は分割
                double real;
                double image;
                double phase;

                for (int i = 0; i < plots.Length; i++)
                {
                    plots[i] = new Plot();
                    plots[i].Index = i;

                    //生数値のまま
                    plots[i].ValueX = (float)(i * FftSetting.Resolution);

                    real = GetReal(fftData, i);
                    image = GetImage(fftData, i);

                    switch (yAxisType)
                    {
                        case FFTSetting.YAxisType.LinRel:
                            // A scaled real part corrected for the window.
                            plots[i].ValueY = (float)(real * windowCoefficient);

                            break;

                        case FFTSetting.YAxisType.LinImg:
                            plots[i].ValueY = (float)(image * windowCoefficient);

                            break;

                        // Phase in degrees, from -180 to 180. When the real part is zero the
                        // result is ±90°, and when both parts are zero it is -90°.
                        case FFTSetting.YAxisType.Phase:
                            if (real == 0)
                            {
                                if (image > 0)
                                {
                                    phase = Math.PI / 2;
                                }
                                else // imaginaryPart < 0
                                {
                                    phase = -Math.PI / 2;
                                }
                            }
                            else
                            {
                                // Both parts are divided by the same amount, so the ratio passed
                                // to Atan and the signs used below are unchanged.
                                real = real / plots.Length * 2;
                                image = image / plots.Length * 2;
                                // Atan only covers -90° to 90°, so a negative real part needs a
                                // half-turn added. For real -1 and image 1, atan gives -45° and
                                // adding 180° gives 135°. For real -1 and image -1, 45° minus 180°
                                // gives -135°. For real -1 and image 0 the result is -180°.
                                phase = Math.Atan(image / real);
                                if (real < 0)
                                {
                                    if (image > 0)
                                    {
                                        phase += Math.PI;
                                    }
                                    else
                                    {
                                        phase -= Math.PI;
                                    }
                                }
                            }
                            plots[i].ValueY = (float)(phase * (180 / Math.PI));

                            break;
                    }
                }
            }

            return plots;
        }

        /// <summary>
        /// Turns power into amplitude. For a sine of amplitude A on an exact bin, the scaled power
        /// is A², and its square root is A. Averaging therefore acts on power before the square
        /// root is taken.
        /// </summary>
        private Plot[] ProcFFTLinear(FftData fftData, FFTSetting.YAxisType yAxisType)
        {
            Plot[] plots;
            switch (yAxisType)
            {
                case FFTSetting.YAxisType.LinAmp:
                    plots = MakePlotsLinear(fftData, yAxisType);

                    for(int i = 0; i < plots.Length; i++)
                    {
                        plots[i].ValueY = (float)Math.Sqrt(plots[i].ValueY);
                    }

                    break;

                // LogAmp is built from the linear power so that the square root is taken before
                // the logarithm: amplitude 1 gives 0 dB, and amplitude 0.1 gives -20 dB.
                case FFTSetting.YAxisType.LogAmp:
                    plots = MakePlotsLinear(fftData, FFTSetting.YAxisType.LinAmp);

                    double value;
                    for(int i = 0; i < plots.Length; i++)
                    {
                        value = (float)Math.Sqrt(plots[i].ValueY);
                        // Log10 of zero would be negative infinity, so an empty bin is shown at
                        // the -250 dB floor instead.
                        if(value == 0)
                        {
                            plots[i].ValueY = -250f;
                        }
                        else
                        {
                            plots[i].ValueY = (float)(20 * Math.Log10(value));
                        }
                    }

                    break;

                default:
                    plots = MakePlotsLinear(fftData, yAxisType);
                    break;
            }

            return plots;
        }

        /// <summary>
        /// Converts peak amplitude to RMS by dividing every bin except DC by √2: a sine of
        /// amplitude 1 reads 0.707, or about -3.01 dB. A DC level's RMS equals its value, so bin 0
        /// is left as it is. The switch reads FftSetting.YAxis rather than the parameter; ProcFFT
        /// passes the same value. A Y type that matches no case returns null.
        /// </summary>
        private Plot[] ProcFFTRMS(FftData fftData, FFTSetting.YAxisType yAxisType)
        {
            Plot[] plots = null;
            double v;

            switch (FftSetting.YAxis)
            {
                case FFTSetting.YAxisType.LinRel:
                case FFTSetting.YAxisType.LinImg:
                case FFTSetting.YAxisType.LinAmp:
                    plots = ProcFFTLinear(fftData, yAxisType);

                    for(int i = 0; i < plots.Length; i++)
                    {
                        if(i != 0)
                        {
                            // For LinRel and LinImg this divides a real or imaginary component,
                            // not a magnitude.
                            plots[i].ValueY = (float)(plots[i].ValueY / Math.Sqrt(2));
                        }
                    }

                    break;

                case FFTSetting.YAxisType.LogAmp:
                    plots = ProcFFTLinear(fftData, FFTSetting.YAxisType.LinAmp);

                    for(int i =0; i < plots.Length; i++)
                    {
                        if(i == 0)
                        {
                            v = plots[i].ValueY;
                        }
                        else
                        {
                            v = plots[i].ValueY / Math.Sqrt(2);
                        }

                        if(v == 0)
                        {
                            plots[i].ValueY = -250f;
                        }
                        else
                        {
                            plots[i].ValueY = (float)(20 * Math.Log10(v));
                        }
                    }

                    break;

                case FFTSetting.YAxisType.Phase:
                    return ProcFFTLinear(fftData, yAxisType);
            }

            return plots;
        }

        /// <summary>
        /// Scaled power |X|², multiplied by windowCoefficient² to undo the window's loss: amplitude
        /// 1 gives 1 (0 dB), and amplitude 2 gives 4 (about 6.02 dB). DC power is the square of the
        /// mean. Frequency-axis averaging then runs on the converted values, so in LogAmp mode the
        /// dB values are averaged. isMain decides whether this call advances the shared history
        /// slot.
        /// </summary>
        private Plot[] ProcFFTPower(FftData fftData, FFTSetting.YAxisType yAxisType, float[][] avgRingBuffer, bool isMain) //オクターブをここから派生させるよ
        {
            Plot[] plots = new Plot[(int)(FftSetting.SamplingPoints / Constant.FftFrequencyRangeCofficient) + 1]; ///Sampling 2^n  s.t. A18_192512_t15->1960.2Hzまで 2048 -> 819

            double realPower;
            double imagePower;

            for (int i = 0; i < plots.Length; i++)
            {
                plots[i] = new Plot();
                plots[i].Index = i;

                //生数値のまま
                plots[i].ValueX = (float)(i * FftSetting.Resolution);

                // GetReal and GetImage return scaled components; squaring them here gives the
                // power of each part.
                realPower = GetReal(fftData, i);
                realPower *= realPower;
                imagePower = GetImage(fftData, i);
                imagePower *= imagePower;

                switch (yAxisType)
                {
                    case FFTSetting.YAxisType.LinAmp:
                        plots[i].ValueY = (float)((realPower + imagePower) * Math.Pow(windowCoefficient, 2.0));
                        
                        break;

                    case FFTSetting.YAxisType.LogAmp:
                        double v = (realPower + imagePower) * Math.Pow(windowCoefficient, 2.0);
                        if(v == 0)
                        {
                            plots[i].ValueY = -250f;
                        }
                        else
                        {
                            plots[i].ValueY = (float)(10 * Math.Log10(v));
                        }

                        break;
                }

            }

            // Averaging runs only when the mode and its own enable flag are both set. Any other
            // mode, including time-axis averaging, leaves the frame as it is.
            switch (FftSetting.AVG)
            {
                case FFTSetting.AVGType.FASimpleAverage:
                    if (FftSetting.FASimpleAverageEnable)
                    {
                        ProcAVGSimpleAverage(plots, avgRingBuffer, isMain);
                    }
                    break;

                case FFTSetting.AVGType.FAExponentiallyWeightedAverage:
                    if (FftSetting.FAExponentiallyWeightedAverageEnable)
                    {
                        ProcAVGExponentiallyWeightedAverage(plots, avgRingBuffer, isMain);
                    }
                    break;

                case FFTSetting.AVGType.FAPeakHold:
                    if (FftSetting.FAPeakHoldEnabel)
                    {
                        ProcAVGPeakHold(plots, avgRingBuffer, isMain);
                    }
                    break;
            }

            return plots;
        }

        /// <summary>
        /// Always starts from linear power, so averaging happens before the density conversion.
        /// Each bin except DC is multiplied by the window's bandwidth factor and divided by the bin
        /// width. For example, power 1 with 10 Hz bins and a Hann window gives 1 × 2/3 / 10 ≈ 0.067
        /// per Hz. LogAmp then takes 10·log10 of that density.
        /// </summary>
        private Plot[] ProcFFTPowerDensity(FftData fftData, FFTSetting.YAxisType yAxisType) //パワーをリニアにしてパワー密度を演算(応急処置)
        {
            Plot[] plots = ProcFFTPower(fftData, FFTSetting.YAxisType.LinAmp, avgRingBuffer, true);

            double subV;

            for(int i = 0; i < plots.Length; i++)
            {
                subV = plots[i].ValueY;

                if (i != 0)
                {
                    subV = subV * bwCoefficient / FftSetting.Resolution;
                }

                switch (yAxisType)
                {
                    case FFTSetting.YAxisType.LinAmp:
                        plots[i].ValueY = (float)subV;
                        break;

                    case FFTSetting.YAxisType.LogAmp:
                        if (subV == 0)
                        {
                            plots[i].ValueY = -250f;
                        }
                        else
                        {
                            plots[i].ValueY = (float)(10 * Math.Log10(subV));
                        }
                        break;
                }
            }
            return plots;
        }

        /// <summary>
        /// Cross spectrum X1 · conj(X0): the real part is Re0·Re1 + Im0·Im1 and the imaginary part
        /// is Re0·Im1 − Re1·Im0. Both are scaled by windowCoefficient², like power. The plot count
        /// comes from FftSetting.GetPlotNum rather than from the power-spectrum formula. Averaging
        /// runs on the converted values, so in Phase mode the degrees themselves are averaged.
        /// </summary>
        private Plot[] ProcFFTCrossPower(FftData[] fftData, FFTSetting.YAxisType yAxisType, float[][] avgRingBuffer, bool isMain)
        {
            Plot[] plots = new Plot[FftSetting.GetPlotNum()];

            double real;
            double real2;
            double real3;
            double real4;

            double image;
            double image2;

            for (int i = 0; i < plots.Length; i++)
            {
                plots[i] = new Plot();
                plots[i].Index = i;

                //生数値のまま
                plots[i].ValueX = (float)(i * FftSetting.Resolution);

                switch (yAxisType)
                {
                    case FFTSetting.YAxisType.LinRel:
                        real = GetReal(fftData[1], i) * GetReal(fftData[0], i);
                        image = GetImage(fftData[1], i) * GetImage(fftData[0], i);
                        plots[i].ValueY = (float)((real + image) * Math.Pow(windowCoefficient, 2.0));

                        break;

                    case FFTSetting.YAxisType.LinImg:
                        real = GetReal(fftData[0], i) * GetImage(fftData[1], i);
                        real2 = GetReal(fftData[1], i) * GetImage(fftData[0], i);
                        plots[i].ValueY = (float)((real - real2) * Math.Pow(windowCoefficient, 2.0));

                        break;

                    // The magnitude of the cross spectrum is already in power units.
                    case FFTSetting.YAxisType.LinAmp:
                        real = GetReal(fftData[1], i) * GetReal(fftData[0], i);
                        image = GetImage(fftData[1], i) * GetImage(fftData[0], i);
                        real2 = real + image;
                        real2 *= real2;

                        real3 = GetReal(fftData[0], i) * GetImage(fftData[1], i);
                        real4 = GetReal(fftData[1], i) * GetImage(fftData[0], i);
                        image2 = real3 - real4;
                        image2 *= image2;

                        plots[i].ValueY = (float)(Math.Sqrt(real2 + image2) * Math.Pow(windowCoefficient, 2.0));

                        break;

                    // Because the magnitude is a power, the dB value uses 10·log10, not 20·log10.
                    case FFTSetting.YAxisType.LogAmp:
                        real = GetReal(fftData[1], i) * GetReal(fftData[0], i);
                        image = GetImage(fftData[1], i) * GetImage(fftData[0], i);
                        real2 = real + image;
                        real2 *= real2;

                        real3 = GetReal(fftData[0], i) * GetImage(fftData[1], i);
                        real4 = GetReal(fftData[1], i) * GetImage(fftData[0], i);
                        image2 = real3 - real4;
                        image2 *= image2;

                        double v = Math.Sqrt(real2 + image2) * Math.Pow(windowCoefficient, 2.0);
                        if(v == 0)
                        {
                            plots[i].ValueY = -250f;
                        }
                        else
                        {
                            plots[i].ValueY = (float)(10 * Math.Log10(v));
                        }

                        break;

                    // The phase of channel 2 relative to channel 1, in degrees, using the same
                    // quadrant rules as the single-channel phase. For X0 = 1 and X1 = i, the real
                    // part is 0 and the imaginary part is 1, giving +90°.
                    case FFTSetting.YAxisType.Phase:
                        {
                            real = GetReal(fftData[1], i) * GetReal(fftData[0], i);
                            image = GetImage(fftData[1], i) * GetImage(fftData[0], i);
                            real2 = real + image;

                            real3 = GetReal(fftData[0], i) * GetImage(fftData[1], i);
                            real4 = GetReal(fftData[1], i) * GetImage(fftData[0], i);
                            image2 = real3 - real4;

                            double phase;
                            if (real2 == 0)
                            {
                                if (image2 > 0)
                                {
                                    phase = Math.PI / 2;
                                }
                                else // imaginaryPart < 0
                                {
                                    phase = -Math.PI / 2;
                                }
                            }
                            else
                            {
                                phase = Math.Atan(image2 / real2);
                                if (real2 < 0)
                                {
                                    if (image2 > 0)
                                    {
                                        phase += Math.PI;
                                    }
                                    else
                                    {
                                        phase -= Math.PI;
                                    }
                                }
                            }
                            plots[i].ValueY = (float)(phase * (180 / Math.PI));
                        }

                        break;
                }
            }

            //ここからアベレージング処理の開始
            switch (FftSetting.AVG)
            {
                case FFTSetting.AVGType.FASimpleAverage:
                    if (FftSetting.FASimpleAverageEnable)
                    {
                        ProcAVGSimpleAverage(plots, avgRingBuffer, isMain);
                    }
                    break;

                case FFTSetting.AVGType.FAExponentiallyWeightedAverage:
                    if (FftSetting.FAExponentiallyWeightedAverageEnable)
                    {
                        ProcAVGExponentiallyWeightedAverage(plots, avgRingBuffer, isMain);
                    }
                    break;

                case FFTSetting.AVGType.FAPeakHold:
                    if (FftSetting.FAPeakHoldEnabel)
                    {
                        ProcAVGPeakHold(plots, avgRingBuffer, isMain);
                    }
                    break;
            }

            return plots;
        }
        /// <summary>
        /// Transfer function H = X1·conj(X0) / |X0|². The cross spectrum and the channel 1 power
        /// are each averaged in their own history before the division. Phase uses the cross
        /// spectrum's angle directly, since dividing by a positive power leaves the angle
        /// unchanged. The loop indexes plots2 and plots3 with the cross-spectrum length, so
        /// GetPlotNum must match the power spectrum length.
        /// </summary>
        private Plot[] ProcFFTTransferFunction(FftData[] fftData, FFTSetting.YAxisType yAxisType)
        {
            Plot[] plots = null;
            Plot[] plots2 = null;
            Plot[] plots3 = null;

            switch (yAxisType)
            {
                case FFTSetting.YAxisType.LinRel:
                    // Extra calls come before the main call, so their history slot matches the one
                    // the main call advances past.
                    plots3 = ProcFFTPower(fftData[0], FFTSetting.YAxisType.LinAmp, avgRingBuffer2, false);

                    plots = ProcFFTCrossPower(fftData, yAxisType, avgRingBuffer, true);

                    break;

                case FFTSetting.YAxisType.LinImg:
                    plots3 = ProcFFTPower(fftData[0], FFTSetting.YAxisType.LinAmp, avgRingBuffer2, false);

                    plots = ProcFFTCrossPower(fftData, yAxisType, avgRingBuffer, true);

                    break;

                // Magnitude needs the real and imaginary cross parts averaged separately: buffer 3
                // holds channel 1 power, buffer 2 the imaginary part, and the main buffer the real
                // part.
                case FFTSetting.YAxisType.LinAmp:
                case FFTSetting.YAxisType.LogAmp:
                    plots3 = ProcFFTPower(fftData[0], FFTSetting.YAxisType.LinAmp, avgRingBuffer3, false);

                    plots2 = ProcFFTCrossPower(fftData, FFTSetting.YAxisType.LinImg, avgRingBuffer2, false);

                    plots = ProcFFTCrossPower(fftData, FFTSetting.YAxisType.LinRel, avgRingBuffer, true);

                    break;

                case FFTSetting.YAxisType.Phase:
                    plots = ProcFFTCrossPower(fftData, yAxisType, avgRingBuffer, true);

                    break;
            }

            double postV;
            for (int i = 0; i < plots.Length; i++)
            {
                //10dBを進み表示として表示しているなど
                switch (yAxisType)
                {
                    case FFTSetting.YAxisType.Phase:
                        break;

                    case FFTSetting.YAxisType.LinRel:
                    case FFTSetting.YAxisType.LinImg:
                        // Where channel 1 has no power the ratio is undefined, so it is shown as
                        // 0.
                        if (plots3[i].ValueY == 0)
                        {
                            plots[i].ValueY = 0;
                        }
                        else
                        {
                            plots[i].ValueY = (float)(plots[i].ValueY / plots3[i].ValueY);
                        }

                        break;

                    case FFTSetting.YAxisType.LinAmp:
                        if (plots3[i].ValueY == 0)
                        {
                            plots[i].ValueY = 0;
                        }
                        else
                        {
                            // |H| = √((Re/P)² + (Im/P)². If channel 2 is channel 1 times 2, the
                            // real cross part is 2P and the imaginary part is 0, so |H| = 2.
                            plots[i].ValueY = (float)Math.Sqrt(Math.Pow(plots[i].ValueY / plots3[i].ValueY, 2) + Math.Pow(plots2[i].ValueY / plots3[i].ValueY, 2));
                        }

                        break;

                    case FFTSetting.YAxisType.LogAmp:
                        if (plots3[i].ValueY == 0)
                        {
                            postV = 0;
                        }
                        else
                        {
                            postV = Math.Sqrt(Math.Pow(plots[i].ValueY / plots3[i].ValueY, 2) + Math.Pow(plots2[i].ValueY / plots3[i].ValueY, 2));
                        }

                        if (postV == 0)
                        {
                            plots[i].ValueY = -250f;
                        }
                        else
                        {
                            // H is an amplitude ratio, so 20·log10 is used: a ratio of 2 gives
                            // about 6.02 dB. A zero ratio falls to -250 dB.
                            plots[i].ValueY = (float)(20 * Math.Log10(postV));
                        }

                        break;
                }
            }

            return plots;
        }

        /// <summary>
        /// Magnitude-squared coherence |Gxy|² / (Gxx·Gyy), where each spectrum is averaged in its
        /// own buffer first. For a single unaveraged frame in LinAmp mode, every bin with power
        /// comes out as 1 exactly, because the squared cross magnitude equals the product of the
        /// two powers; values below 1 appear only through averaging. Bins where either power is
        /// zero read 0.
        /// </summary>
        private Plot[] ProcFFTCoherence(FftData[] fftData, FFTSetting.YAxisType yAxisType)
        {
            Plot[] plots = new Plot[FftSetting.GetPlotNum()];

            // The buffers split as follows: buffer 3 holds the cross real part, buffer 4 the cross
            // imaginary part, buffer 2 channel 1 power, and the main buffer channel 2 power. The
            // main call comes last, so the shared slot advances only after all four are stored.
            Plot[] plots2 = ProcFFTCrossPower(fftData, FFTSetting.YAxisType.LinRel, avgRingBuffer3, false);
            Plot[] plots3 = ProcFFTCrossPower(fftData, FFTSetting.YAxisType.LinImg, avgRingBuffer4, false);
            // These power spectra use the current Y-axis type, so their scale follows that
            // setting.
            Plot[] plots4 = ProcFFTPower(fftData[0], FftSetting.YAxis, avgRingBuffer2, false);
            Plot[] plots5 = ProcFFTPower(fftData[1], FftSetting.YAxis, avgRingBuffer, true);

            double v;
            for (int i = 0; i < plots.Length; i++)
            {
                plots[i] = new Plot();
                plots[i].Index = i;

                //生数値のまま
                plots[i].ValueX = (float)(i * FftSetting.Resolution);

                //最終は対数でやるかもデシベル/リニアでも異なる
                v = plots4[i].ValueY * plots5[i].ValueY;
                if (v == 0)
                {
                    plots[i].ValueY = 0;
                }
                else
                {
                    v = (Math.Pow(plots2[i].ValueY, 2) + Math.Pow(plots3[i].ValueY, 2)) / v;
                    plots[i].ValueY = (float)v;
                }
            }

            return plots;
        }

        /// <param name="yAxisType">Only LinAmp or LogAmp</param>
        private Plot[] ProcFFTOctave(FftData fftData, FFTSetting.YAxisType yAxisType)
        {
            // Sums averaged linear power bins into each octave band, starting at bin 1 so the DC
            // bin never counts. The bin cursor carries over from one band to the next. A bin
            // counts only when it lies strictly between the band's edges, so a bin exactly on an
            // edge belongs to no band. With 10 Hz bins and edges at 88 and 177 Hz, bins 9 to 17
            // (90 to 170 Hz) are summed, and bin 18 ends the band and is checked again for the
            // next one.
            Plot[] plotsFFT = ProcFFTPower(fftData, FFTSetting.YAxisType.LinAmp, avgRingBuffer, true);

            // EdgeFreq needs octaveStartIndex + octaveLength + 1 entries, because each band reads
            // its upper edge from the next entry.
            float[] octaveSpec = new float[octaveLength];

            int bin = 1;
            for (int j = 0; j < octaveLength; j++)   // Calculate output of each band
            {
                for (; bin < plotsFFT.Length; bin++)
                {
                    if (bin * FftSetting.Resolution > FFTSetting.EdgeFreq[j + octaveStartIndex])
                    {
                        if (bin * FftSetting.Resolution < FFTSetting.EdgeFreq[j + octaveStartIndex + 1])
                        {
                            octaveSpec[j] += plotsFFT[bin].ValueY;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            Plot[] plotsReturn = new Plot[octaveLength];
            for (int i = 0; i < octaveLength; i++)
            {
                plotsReturn[i] = new Plot();
                plotsReturn[i].Index = i;

                //生数値のまま
                plotsReturn[i].ValueX = FFTSetting.CenterFreq[octaveStartIndex + i];

                switch (yAxisType)
                {
                    case FFTSetting.YAxisType.LinAmp:
                        // The band sum is corrected for the window's noise bandwidth; with a Hann
                        // window it shrinks to 2/3.
                        plotsReturn[i].ValueY = (float)(octaveSpec[i] * bwCoefficient);
                        break;

                    case FFTSetting.YAxisType.LogAmp:
                        if (octaveSpec[i] == 0)
                        {
                            plotsReturn[i].ValueY = -250f;
                        }
                        else
                        {
                            plotsReturn[i].ValueY = (float)(10 * Math.Log10(octaveSpec[i] * bwCoefficient));
                        }
                        break;
                }
            }

            return plotsReturn;
        }

        /// <summary>
        /// The same band summation as ProcFFTOctave, but over the one-third-octave edge and centre
        /// tables and the ranges kept for them.
        /// </summary>
        private Plot[] ProcFFTOneThirdOctave(FftData fftData, FFTSetting.YAxisType yAxisType)
        {
            Plot[] plotsFFT = ProcFFTPower(fftData, FFTSetting.YAxisType.LinAmp, avgRingBuffer, true);

            float[] octaveSpec = new float[octaveLength_OneThird];

            int bin = 1;
            for (int j = 0; j < octaveLength_OneThird; j++)   // Calculate output of each band
            {
                for (; bin < plotsFFT.Length; bin++)
                {
                    if (bin * FftSetting.Resolution > FFTSetting.EdgeFreq_OneThird[j + octaveStartIndex_OneThird])
                    {
                        if (bin * FftSetting.Resolution < FFTSetting.EdgeFreq_OneThird[j + octaveStartIndex_OneThird + 1])
                        {
                            octaveSpec[j] += plotsFFT[bin].ValueY;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            Plot[] plotsReturn = new Plot[octaveLength_OneThird];
            for (int i = 0; i < octaveLength_OneThird; i++)
            {
                plotsReturn[i] = new Plot();
                plotsReturn[i].Index = i;

                //生数値のまま
                plotsReturn[i].ValueX = FFTSetting.CenterFreq_OneThird[octaveStartIndex_OneThird + i];

                switch (yAxisType)
                {
                    case FFTSetting.YAxisType.LinAmp:
                        plotsReturn[i].ValueY = (float)(octaveSpec[i] * bwCoefficient);
                        break;

                    case FFTSetting.YAxisType.LogAmp:
                        if(octaveSpec[i] == 0)
                        {
                            plotsReturn[i].ValueY = -250f;
                        }
                        else
                        {
                            plotsReturn[i].ValueY = (float)(10 * Math.Log10(octaveSpec[i] * bwCoefficient));
                        }
                        break;
                }
            }

            return plotsReturn;
        }

        /// <summary>
        /// Scales a raw bin to a one-sided amplitude component. DC is divided by N. Every other bin
        /// is multiplied by 2/N, folding in its mirrored negative-frequency half. With N = 1024, a
        /// unit sine on an exact bin has a raw magnitude of 512, and 512 × 2/1024 = 1. A constant 3
        /// gives a DC sum of 3072, and 3072 / 1024 = 3.
        /// </summary>
        private double GetReal(FftData fftData, int index)
        {
            if (index == 0)
            {
                return fftData.Real[index] / FftSetting.SamplingPoints;
            }
            else
            {
                //対称な周波数の絶対値はチェックしなくても同じ値なので、Realのみ2倍しておけばいい？ 振幅は2週目の合成で左右対称？
                return fftData.Real[index] * (2.0 / FftSetting.SamplingPoints);
            }
        }
        /// <summary>
        /// Applies the same scaling as GetReal to the imaginary part, so magnitudes and phases
        /// built from the pair stay consistent.
        /// </summary>
        private double GetImage(FftData fftData, int index)
        {
            if (index == 0)
            {
                return fftData.Image[index] / FftSetting.SamplingPoints;
            }
            else
            {
                return fftData.Image[index] * (2.0 / FftSetting.SamplingPoints);
            }
        }
        /// <summary>
        /// Moving average of the current frame and every filled history slot. A raw copy of the
        /// current frame is taken before plots is modified, so the history never holds averaged
        /// values. Slots fill from index 0 upward after InitializeAVGRingBuffer, so the first null
        /// slot marks the end of the filled part. For example, with NumAdditions 4 and two earlier
        /// frames, the result is (current + f1 + f2) / 3; once all slots are full, the oldest is
        /// overwritten.
        /// </summary>
        private void ProcAVGSimpleAverage(Plot[] plots, float[][] avgRingBuffer, bool isMain)
        {
            // With one addition the history array has no slots, so the frame is returned
            // unchanged.
            if (FftSetting.NumAdditions == 1)
            {
                return;
            }

            //FFT値を戻すのにFFTパターン分手数がかかる 配列コピーは激重っぽいので配列のポインタを入れておくようにした
            float[] preData = new float[plots.Length];
            for (int j = 0; j < preData.Length; j++)
            {
                preData[j] = plots[j].ValueY;
            }

            int counter = 1;
            //加算:履歴を足し合わせる
            for (int j = 0; j < avgRingBuffer.Length; j++)
            {
                if (avgRingBuffer[j] == null)
                {
                    break;
                }
                counter++;
                // A stored frame's length sets how many plots it updates; IsValidArrayData reports
                // when stored lengths no longer match the result.
                for (int i = 0; i < avgRingBuffer[j].Length; i++)
                {
                    plots[i].ValueY += avgRingBuffer[j][i];
                }
            }
            //平均
            for (int i = 0; i < plots.Length; i++)
            {
                plots[i].ValueY /= counter;
            }

            if (isMain)
            {
                AddAVGRingBuffer(preData);
            }
            else
            {
                AddAVGRingBufferSub(avgRingBuffer, preData);
            }
        }
        /// <summary>
        /// Exponentially weighted average rebuilt from the whole history on every pass. The current
        /// frame is stored first, then the slots are walked from oldest to newest: v = c·x + (1 −
        /// c)·v, with c = 1 / slot count. Null slots are skipped. For example, with 4 slots (c =
        /// 0.25) holding frames 0 and then 4, the result is 0.25 × 4 + 0.75 × 0 = 1. The newest
        /// frame is applied last and carries the largest weight.
        /// </summary>
        private void ProcAVGExponentiallyWeightedAverage(Plot[] plots, float[][] avgRingBuffer, bool isMain)
        {
            if (FftSetting.NumAdditions == 1)
            {
                return;
            }

            float[] preData = new float[plots.Length];
            for (int j = 0; j < preData.Length; j++)
            {
                preData[j] = plots[j].ValueY;
                // ValueY is cleared because the stored copy now feeds the average.
                plots[j].ValueY = 0;
            }

            //加算
            int index;
            if (isMain)
            {
                AddAVGRingBuffer(preData);
                // After the write, the position points at the slot written longest ago, or at an
                // empty slot that the walk skips before it wraps round to slot 0.
                index = this.avgRingBufferTopIndex;
            }
            else
            {
                AddAVGRingBufferSub(avgRingBuffer, preData);
                //0:最新なので、+1:最古、
                index = this.avgRingBufferTopIndex + 1;
                if (index >= avgRingBuffer.Length)
                {
                    index = 0;
                }
            }

            int preIndex = index;
            int counter = avgRingBuffer.Length;

            double coefficient;
            //int denominator = 2*~ はすでにCalcNumAdditionに含まれている
            coefficient = 1f / counter;

            bool removeFirstZero = true;

            double v;
            do
            {
                if (avgRingBuffer[index] != null)
                {
                    // The first filled slot seeds the running value. Applying the formula to that
                    // same slot then returns it unchanged, since c·x + (1 − c)·x = x.
                    if (removeFirstZero)
                    {
                        removeFirstZero = false;

                        //初回だけ0になっているので、値を入れてあげる
                        for (int i = 0; i < avgRingBuffer[index].Length; i++)
                        {
                            plots[i].ValueY = avgRingBuffer[index][i];
                        }
                    }

                    for (int i = 0; i < avgRingBuffer[index].Length; i++)
                    {
                        v = coefficient * avgRingBuffer[index][i] + (1.0 - coefficient) * plots[i].ValueY;

                        plots[i].ValueY = (float)v;
                    }
                }

                index++;
                if (index >= avgRingBuffer.Length)
                {
                    index = 0;
                }
            } while (index != preIndex);
        }
        /// <summary>
        /// Per-bin maximum of the current frame and every filled history slot. Only the raw current
        /// frame is stored, so the hold covers the last NumAdditions frames and does not last
        /// indefinitely.
        /// </summary>
        private void ProcAVGPeakHold(Plot[] plots, float[][] avgRingBuffer, bool isMain)
        {
            if (FftSetting.NumAdditions == 1)
            {
                return;
            }

            float[] preData = new float[plots.Length];
            for (int j = 0; j < preData.Length; j++)
            {
                preData[j] = plots[j].ValueY;
            }

            for (int j = 0; j < avgRingBuffer.Length; j++)
            {
                if (avgRingBuffer[j] == null)
                {
                    break;
                }
                for (int i = 0; i < avgRingBuffer[j].Length; i++)
                {
                    if (plots[i].ValueY < avgRingBuffer[j][i])
                    {
                        plots[i].ValueY = avgRingBuffer[j][i];
                    }
                }
            }
            if (isMain)
            {
                AddAVGRingBuffer(preData);
            }
            else
            {
                AddAVGRingBufferSub(avgRingBuffer, preData);
            }
        }

        /// <summary>
        /// Marks each peak entry with index -1, a value no plot index takes. The entries' values
        /// are not changed.
        /// </summary>
        private void InitializePeak()
        {
            //OCTAcquireにスペクトルの初期化が入っているので、一部処理はそっちにも配備したい
            for (int i = 0; i < Peaks.Length; i++) ///init peak data
            {
                Peaks[i].Index = -1;
            }
        }
        /// <summary>
        /// Scans the new result for the Y extremes and the strongest points, then widens the Y
        /// range for display. With a Time X axis the extra zero point at the end is left out. Each
        /// pass starts from fresh peak entries, so no peak carries over from an earlier frame.
        /// </summary>
        private void AnalizePeak(FFTSetting.PeakType peakType)
        {
            this.YMax = float.MinValue;
            this.YMin = float.MaxValue;
            int upperLimitCount; //TimeAxisはPlotsが1つ分多い
            double plusV;

            //Peakデータ作成の方式は要相談
            for (int i = 0; i < Peaks.Length; i++)
            {
                this.Peaks[i] = new PeakPlot();
            }

            if (FftSetting.XAxis == FFTSetting.XAxisType.Time)
            { 
                upperLimitCount = Plots.Length - 1;
            }
            else
            { 
                upperLimitCount = Plots.Length;
            }

            for (int i = 0; i < upperLimitCount; i++)
            {
                if (Plots[i].ValueY > this.YMax) { this.YMax = Plots[i].ValueY; }
                if (Plots[i].ValueY < this.YMin) { this.YMin = Plots[i].ValueY; }

                switch (peakType)
                {
                    case FFTSetting.PeakType.GlobalMaximum:
                        // Entry 9 is the one compared and replaced; after each replacement the
                        // array is re-sorted by PeakPlot's ordering.
                        if (Peaks[9].ValueY < Plots[i].ValueY)
                        {
                            Peaks[9].Index = Plots[i].Index;
                            Peaks[9].ValueY = Plots[i].ValueY;
                            Peaks[9].ValueX = Plots[i].ValueX;

                            Array.Sort(this.Peaks);
                        }

                        break;

                    case FFTSetting.PeakType.LocalMaximum:
                        //0と100に常に表示される要素は単純な境界マイナス１は考慮していないので、やっつけ処理
                        //0*XだのLogHzのシータ値だのの分岐は面倒なのでスルー
                        if ((i == 0 && Plots[i].ValueY > Plots[i + 1].ValueY) ||
                            (i == Plots.Length -1 && Plots[i - 1].ValueY < Plots[i].ValueY) ||
                            (i != 0 && i != Plots.Length - 1 && Plots[i - 1].ValueY < Plots[i].ValueY && Plots[i].ValueY > Plots[i + 1].ValueY))
                        {
                            if (Peaks[9].ValueY < Plots[i].ValueY)
                            {
                                Peaks[9].Index = Plots[i].Index;
                                Peaks[9].ValueY = Plots[i].ValueY;
                                Peaks[9].ValueX = Plots[i].ValueX;

                                Array.Sort(this.Peaks);
                            }
                        }
                        break;
                }
            }

            switch (FftSetting.YAxis)
            {
                // Amplitude range starts at 0, and the top is raised by a tenth of the span: a
                // maximum of 5 becomes 5.5.
                case FFTSetting.YAxisType.LinAmp:
                    this.YMin = 0;
                    plusV = this.YMax - this.YMin;
                    this.YMax += (float)(plusV / 10.0);
                    break;

                case FFTSetting.YAxisType.LinRel:
                case FFTSetting.YAxisType.LinImg:
                case FFTSetting.YAxisType.LogAmp:
                case FFTSetting.YAxisType.Phase:
                    // The range is widened by a tenth of the span at both ends: -60 to -10 becomes
                    // -65 to -5.
                    plusV = this.YMax - this.YMin;
                    this.YMin -= (float)(plusV / 10.0);
                    this.YMax += (float)(plusV / 10.0);
                    break;
            }

            switch (FftSetting.Analyze)
            {
                case FFTSetting.AnalyzeType.Coherence:
                    // Coherence always shows a fixed 0 to 1 range.
                    this.YMin = 0;
                    this.YMax = 1;

                    break;
            }

            // A flat result, such as all zeros, would give an empty range, so it is widened to ±1
            // around the value.
            if (this.YMin == this.YMax)
            {
                this.YMin -= 1.0f;
                this.YMax += 1.0f;
            }
        }

        /// <summary>
        /// Sets the X range from the first and last plots. In Time mode the extra zero point at the
        /// end is not counted. A log frequency axis cannot start at 0 Hz, so it starts at one bin
        /// width.
        /// </summary>
        private void UpdateRange()
        {
            if (this.FftSetting.XAxis == FFTSetting.XAxisType.Time)
            {
                this.XMax = Plots[Plots.Length - 2].ValueX;
            }
            else
            {
                this.XMax = Plots[Plots.Length - 1].ValueX;
            }

            if (this.FftSetting.XAxis == FFTSetting.XAxisType.LogHz)
            {
                this.XMin = (float)this.FftSetting.Resolution; //Log時はパワー密度算出でインデックスゼロがNGなので1バイト目の値を使用
            }
            else
            {
                this.XMin = Plots[0].ValueX;
            }
        }

        /// <summary>
        /// Reads a signed 2-, 4- or 8-byte integer at startIndex, in the machine's byte order, and
        /// widens it to long. Any other size returns 0.
        /// </summary>
        private long GetValueFromByteArray(byte[] dataAry, int dataSize, int startIndex)
        {
            long v = 0;

            switch (dataSize)
            {
                case 2:
                    v = BitConverter.ToInt16(dataAry, startIndex);
                    break;

                case 4:
                    v = BitConverter.ToInt32(dataAry, startIndex);
                    break;

                case 8:
                    v = BitConverter.ToInt64(dataAry, startIndex);
                    break;
            }

            return v;
        }

        /// <summary>
        /// Recomputes which octave and one-third-octave bands fit between the first bin and the
        /// Nyquist frequency. For example, a 1000 ns sample period and 1024 points give 1e9 / 1000
        /// / 1024 ≈ 976.56 Hz per bin, and an upper limit of 512 × 976.56 = 500,000 Hz. The
        /// division is done in double, so a zero SamplingTimeNs gives an infinite pitch rather than
        /// an exception.
        /// </summary>
        private void UpdateOctaveParam()
        {
            double fPitch = 1e9 / this.SamplingTimeNs / FftSetting.SamplingPoints;			// Get the resolution of FFT data in Hz] = fs/N

            (int octaveStartIndex, int octaveLength) = FftSetting.GetOctaveRange(fPitch, FftSetting.SamplingPoints / 2 * fPitch);
            // The tuple names shadow the fields, so the fields are assigned explicitly through
            // this.
            this.octaveStartIndex = octaveStartIndex;
            this.octaveLength = octaveLength;

            (int octaveStartIndex_OneThird, int octaveLength_OneThird) = FftSetting.GetOneThirdOctaveRange(fPitch, FftSetting.SamplingPoints / 2 * fPitch);
            this.octaveStartIndex_OneThird = octaveStartIndex_OneThird;
            this.octaveLength_OneThird = octaveLength_OneThird;
        }
    }

}
