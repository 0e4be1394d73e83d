using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms.DataVisualization.Charting;
using AForge.Math;
using NSAllClasses;
using statistic;

namespace BrimeDex
{
    /// <summary>
    /// Signal analysis of the program: low-pass (trend) filters, spikes and outliers on chart
    /// series and on streams, spectra, histogram, statistics texts and the comparative analyses
    /// of two aligned streams (Statistics tab, Lab, report generator).
    /// </summary>
    public static class Analysis
    {
        #region options (set by the filter_options and OptionsForStatisticalAnalysis dialogs)

        /// <summary>True: trend filters use the Butterworth low-pass; false: the FIR low-pass.</summary>
        public static bool using_butterworth_filter = true;
        /// <summary>Order of the Butterworth low-pass (chart filters and the curve FFT filter).</summary>
        public static int filter_order = 4;
        /// <summary>Order of the FIR low-pass (number of taps - 1, made even).</summary>
        public static int fir_filter_order = 50;
        /// <summary>Cut-off frequency as a fraction of the Nyquist frequency (0..1).</summary>
        public static double filter_cutting_freq_ratio = 0.1;
        /// <summary>Outlier band: samples farther than outlier_range * 0.5 * s from the mean are outliers/spikes.</summary>
        public static double outlier_range = 4;
        /// <summary>Remove the outliers of every stream before the statistical analysis.</summary>
        public static bool remove_outliers_before_analysys = false;
        /// <summary>Reuse the streams aligned by a previous analysis run instead of aligning again.</summary>
        public static bool use_existing_synchronized_streams_for_analysys = false;
        /// <summary>Output kind (index in dynamic_output_names) plotted on the primary axis of the dynamic analysis.</summary>
        public static int timeseries_output_result1 = 8;
        /// <summary>Output kind (index in dynamic_output_names) plotted on the secondary axis of the dynamic analysis.</summary>
        public static int timeseries_output_result2 = 12;
        /// <summary>Number of samples in the moving window of the dynamic analysis.</summary>
        public static int dynamic_window_size = 20;

        /// <summary>
        /// Output kinds of ReturnDynamicComparativeAnalysisStream, by index. A is the first stream,
        /// B the second. 12 and 13 are the slope and intercept used by the reconstruction.
        /// </summary>
        public static readonly string[] dynamic_output_names =
        {
            "Moving average of A",
            "Moving average of B",
            "Moving standard deviation of A",
            "Moving standard deviation of B",
            "Difference A - B",
            "Moving average of A - B",
            "Moving RMS of A - B",
            "Moving covariance of A and B",
            "Moving correlation coefficient of A and B",
            "Moving coefficient of determination (R2)",
            "Regression residual of A on B",
            "Moving RMS of regression residuals",
            "Moving regression slope of A on B",
            "Moving regression intercept of A on B"
        };

        #endregion

        #region chart filters

        /// <summary>Replaces every series of the chart with its Butterworth low-pass (trend).</summary>
        public static void keepChartTrendBWT(Chart chart)
        {
            FilterChart(chart, true, false);
        }

        /// <summary>Replaces every series of the chart with its FIR low-pass (trend).</summary>
        public static void keepChartTrendFIR(Chart chart)
        {
            FilterChart(chart, false, false);
        }

        /// <summary>Subtracts the Butterworth low-pass (trend) from every series of the chart.</summary>
        public static void RemoveChartTrendBWT(Chart chart)
        {
            FilterChart(chart, true, true);
        }

        /// <summary>Subtracts the FIR low-pass (trend) from every series of the chart.</summary>
        public static void RemoveChartTrendFIR(Chart chart)
        {
            FilterChart(chart, false, true);
        }

        /// <summary>
        /// Keeps only the spikes (points outside the outlier band) of the series. all_series false
        /// processes only the first series that has points. Returns the statistics of each
        /// processed series before and after, in pairs.
        /// </summary>
        public static List<statistics> keepChartSpikes(Chart chart, bool all_series)
        {
            return SpikesOfChart(chart, all_series, true);
        }

        /// <summary>Removes the spikes (points outside the outlier band) from the series.</summary>
        public static void RemoveChartSpikes(Chart chart, bool all_series)
        {
            SpikesOfChart(chart, all_series, false);
        }

        private static void FilterChart(Chart chart, bool butterworth, bool remove_trend)
        {
            foreach (Series series in chart.Series)
            {
                if (series.Points.Count < 3)
                    continue;
                double[] y = series.Points.Select(p => p.YValues[0]).ToArray();
                double[] trend = butterworth ? ButterworthLowPass(y, filter_order, filter_cutting_freq_ratio)
                                             : FirLowPass(y, fir_filter_order, filter_cutting_freq_ratio);
                for (int i = 0; i < y.Length; i++)
                    series.Points[i].YValues[0] = remove_trend ? y[i] - trend[i] : trend[i];
            }
            chart.Invalidate();
        }

        private static List<statistics> SpikesOfChart(Chart chart, bool all_series, bool keep_spikes)
        {
            List<statistics> result = new List<statistics>();
            foreach (Series series in chart.Series)
            {
                if (series.Points.Count == 0)
                    continue;
                double[] y = series.Points.Select(p => p.YValues[0]).ToArray();
                bool[] outside = OutsideOutlierBand(y);
                result.Add(new statistics(y));
                for (int i = y.Length - 1; i >= 0; i--)
                {
                    if (outside[i] != keep_spikes)
                        series.Points.RemoveAt(i);
                }
                double[] after = series.Points.Select(p => p.YValues[0]).ToArray();
                result.Add(new statistics(after));
                if (!all_series)
                    break;
            }
            chart.Invalidate();
            return result;
        }

        /// <summary>True for each sample farther than outlier_range * 0.5 * s from the mean.</summary>
        private static bool[] OutsideOutlierBand(double[] y)
        {
            bool[] outside = new bool[y.Length];
            if (y.Length < 2)
                return outside;
            double mean = y.Average();
            double s = Math.Sqrt(y.Sum(v => (v - mean) * (v - mean)) / (y.Length - 1));
            double limit = outlier_range * 0.5 * s;
            for (int i = 0; i < y.Length; i++)
                outside[i] = Math.Abs(y[i] - mean) > limit;
            return outside;
        }

        #endregion

        #region stream operations

        /// <summary>Removes the samples outside the outlier band from the stream, in place.</summary>
        public static void removeOutliers(AllClasses.QuantityDataStream stream)
        {
            double[] v = StreamValues(stream);
            if (v.Length < 2)
                return;
            bool[] outside = OutsideOutlierBand(v);
            if (!outside.Contains(true))
                return;
            bool withSeqNo = stream.SeqNo != null && stream.SeqNo.Count == v.Length;
            bool withValue = stream.Value.Count == v.Length;
            List<double> kept = new List<double>();
            for (int i = v.Length - 1; i >= 0; i--)
            {
                if (!outside[i])
                    continue;
                stream.Time.RemoveAt(i);
                if (withValue)
                    stream.Value.RemoveAt(i);
                if (withSeqNo)
                    stream.SeqNo.RemoveAt(i);
            }
            for (int i = 0; i < v.Length; i++)
            {
                if (!outside[i])
                    kept.Add(v[i]);
            }
            stream.Statistics = new statistics(kept.ToArray());
        }

        /// <summary>
        /// Puts two streams on a common time base over their overlap: the times of the stream that
        /// has fewer samples there, the other stream linearly interpolated at those times. The
        /// results (for a, then for b) are appended to result.
        /// </summary>
        public static void ReturnSameLengthStreams(BackgroundWorker worker, AllClasses.QuantityDataStream a, AllClasses.QuantityDataStream b, List<AllClasses.QuantityDataStream> result)
        {
            AllClasses.QuantityDataStream outA = NewStreamLike(a);
            AllClasses.QuantityDataStream outB = NewStreamLike(b);
            double[] va = StreamValues(a);
            double[] vb = StreamValues(b);
            List<double> ra = new List<double>();
            List<double> rb = new List<double>();
            if (va.Length > 0 && vb.Length > 0)
            {
                DateTime from = a.Time[0] > b.Time[0] ? a.Time[0] : b.Time[0];
                DateTime to = a.Time[va.Length - 1] < b.Time[vb.Length - 1] ? a.Time[va.Length - 1] : b.Time[vb.Length - 1];
                int countA = a.Time.Take(va.Length).Count(t => t >= from && t <= to);
                int countB = b.Time.Take(vb.Length).Count(t => t >= from && t <= to);
                bool baseIsA = countA <= countB;
                AllClasses.QuantityDataStream baseStream = baseIsA ? a : b;
                AllClasses.QuantityDataStream other = baseIsA ? b : a;
                double[] vBase = baseIsA ? va : vb;
                double[] vOther = baseIsA ? vb : va;
                int j = 0;
                for (int i = 0; i < vBase.Length; i++)
                {
                    DateTime t = baseStream.Time[i];
                    if (t < from || t > to)
                        continue;
                    while (j < vOther.Length - 2 && other.Time[j + 1] < t)
                        j++;
                    double interpolated = Interpolate(other.Time, vOther, j, t);
                    outA.Time.Add(t);
                    outB.Time.Add(t);
                    ra.Add(baseIsA ? vBase[i] : interpolated);
                    rb.Add(baseIsA ? interpolated : vBase[i]);
                    ReportProgress(worker, i, vBase.Length);
                }
            }
            FillValues(outA, ra);
            FillValues(outB, rb);
            result.Add(outA);
            result.Add(outB);
        }

        /// <summary>Histogram of the stream: binCount bins, X the bin centre, Y the percentage of samples.</summary>
        public static void statistical_analysis_single_stream(AllClasses.QuantityDataStream stream, int binCount, DataPointCollection histogramPoints)
        {
            double[] v = StreamValues(stream);
            if (v.Length == 0 || binCount < 1)
                return;
            double min = v.Min();
            double max = v.Max();
            if (max == min)
            {
                histogramPoints.AddXY(min, 100.0);
                return;
            }
            double width = (max - min) / binCount;
            int[] counts = new int[binCount];
            foreach (double x in v)
            {
                int bin = (int)((x - min) / width);
                counts[Math.Min(Math.Max(bin, 0), binCount - 1)]++;
            }
            for (int k = 0; k < binCount; k++)
                histogramPoints.AddXY(min + (k + 0.5) * width, 100.0 * counts[k] / v.Length);
        }

        /// <summary>Statistics report of one stream (shown in the Statistics tab).</summary>
        public static string CreateSingleStatisticsRichText(AllClasses.QuantityDataStream stream)
        {
            double[] v = StreamValues(stream);
            StringBuilder text = new StringBuilder();
            text.AppendLine("Device: " + DeviceName(stream));
            text.AppendLine("Quantity: " + QuantityTitle(stream));
            text.AppendLine("Samples: " + v.Length);
            if (v.Length == 0)
                return text.ToString();
            text.AppendLine("From: " + stream.Time[0].ToLocalTime().ToString(CultureInfo.CurrentCulture));
            text.AppendLine("To: " + stream.Time[v.Length - 1].ToLocalTime().ToString(CultureInfo.CurrentCulture));
            statistics st = new statistics(v);
            text.AppendLine("Mean: " + Format(st.mean()));
            text.AppendLine("Standard deviation: " + Format(st.s()));
            text.AppendLine("Variance: " + Format(st.var()));
            text.AppendLine("Minimum: " + Format(st.min()));
            text.AppendLine("Maximum: " + Format(st.max()));
            text.AppendLine("Median: " + Format(st.Q2()));
            text.AppendLine("Range: " + Format(st.range()));
            bool[] outside = OutsideOutlierBand(v);
            text.AppendLine("Outliers (beyond " + Format(outlier_range * 0.5) + " s): " + outside.Count(o => o));
            return text.ToString();
        }

        /// <summary>Comparative statistics of two aligned streams (a regressed on b).</summary>
        public static string CreateComparativetatisticsRichText(AllClasses.QuantityDataStream a, AllClasses.QuantityDataStream b)
        {
            double[] va = StreamValues(a);
            double[] vb = StreamValues(b);
            int n = Math.Min(va.Length, vb.Length);
            StringBuilder text = new StringBuilder();
            text.AppendLine("A: " + DeviceName(a) + " - " + QuantityTitle(a));
            text.AppendLine("B: " + DeviceName(b) + " - " + QuantityTitle(b));
            text.AppendLine("Aligned samples: " + n);
            if (n < 2)
                return text.ToString();
            va = va.Take(n).ToArray();
            vb = vb.Take(n).ToArray();
            double meanA = va.Average();
            double meanB = vb.Average();
            double cov = 0, varA = 0, varB = 0, sqDiff = 0;
            for (int i = 0; i < n; i++)
            {
                cov += (va[i] - meanA) * (vb[i] - meanB);
                varA += (va[i] - meanA) * (va[i] - meanA);
                varB += (vb[i] - meanB) * (vb[i] - meanB);
                sqDiff += (va[i] - vb[i]) * (va[i] - vb[i]);
            }
            cov /= n - 1;
            varA /= n - 1;
            varB /= n - 1;
            double r = (varA > 0 && varB > 0) ? cov / Math.Sqrt(varA * varB) : 0;
            statistics stA = new statistics(va);
            statistics stB = new statistics(vb);
            text.AppendLine("Mean A: " + Format(meanA) + "    Mean B: " + Format(meanB));
            text.AppendLine("Standard deviation A: " + Format(Math.Sqrt(varA)) + "    Standard deviation B: " + Format(Math.Sqrt(varB)));
            text.AppendLine("Covariance: " + Format(cov));
            text.AppendLine("Correlation coefficient: " + Format(r));
            text.AppendLine("Coefficient of determination (R2): " + Format(r * r));
            text.AppendLine("Linear trend: A = " + Format(stA.b(stB)) + " + " + Format(stA.a(stB)) + " * B");
            text.AppendLine("RMS of A - B: " + Format(Math.Sqrt(sqDiff / n)));
            return text.ToString();
        }

        /// <summary>
        /// Derived stream of two aligned streams over a moving window of dynamic_window_size
        /// samples; outputKind indexes dynamic_output_names (A = a, B = b).
        /// </summary>
        public static AllClasses.QuantityDataStream ReturnDynamicComparativeAnalysisStream(BackgroundWorker worker, AllClasses.QuantityDataStream a, AllClasses.QuantityDataStream b, int outputKind)
        {
            AllClasses.QuantityDataStream result = NewStreamLike(a);
            double[] va = StreamValues(a);
            double[] vb = StreamValues(b);
            int n = Math.Min(Math.Min(va.Length, vb.Length), a.Time.Count);
            int window = Math.Max(2, dynamic_window_size);
            List<double> output = new List<double>();
            for (int i = 0; i < n; i++)
            {
                int hi = Math.Min(n - 1, Math.Max(0, i - window / 2) + window - 1);
                int lo = Math.Max(0, hi - window + 1);
                int m = hi - lo + 1;
                double meanA = 0, meanB = 0;
                for (int k = lo; k <= hi; k++)
                {
                    meanA += va[k];
                    meanB += vb[k];
                }
                meanA /= m;
                meanB /= m;
                double varA = 0, varB = 0, cov = 0, sumDiff = 0, sqDiff = 0;
                for (int k = lo; k <= hi; k++)
                {
                    varA += (va[k] - meanA) * (va[k] - meanA);
                    varB += (vb[k] - meanB) * (vb[k] - meanB);
                    cov += (va[k] - meanA) * (vb[k] - meanB);
                    sumDiff += va[k] - vb[k];
                    sqDiff += (va[k] - vb[k]) * (va[k] - vb[k]);
                }
                double denominator = m > 1 ? m - 1 : 1;
                double slope = varB > 0 ? cov / varB : 0;
                double intercept = meanA - slope * meanB;
                double r = (varA > 0 && varB > 0) ? cov / Math.Sqrt(varA * varB) : 0;
                double value;
                switch (outputKind)
                {
                    case 0: value = meanA; break;
                    case 1: value = meanB; break;
                    case 2: value = Math.Sqrt(varA / denominator); break;
                    case 3: value = Math.Sqrt(varB / denominator); break;
                    case 4: value = va[i] - vb[i]; break;
                    case 5: value = sumDiff / m; break;
                    case 6: value = Math.Sqrt(sqDiff / m); break;
                    case 7: value = cov / denominator; break;
                    case 8: value = r; break;
                    case 9: value = r * r; break;
                    case 10: value = va[i] - (intercept + slope * vb[i]); break;
                    case 11:
                        double sqResidual = 0;
                        for (int k = lo; k <= hi; k++)
                        {
                            double residual = va[k] - (intercept + slope * vb[k]);
                            sqResidual += residual * residual;
                        }
                        value = Math.Sqrt(sqResidual / m);
                        break;
                    case 12: value = slope; break;
                    case 13: value = intercept; break;
                    default: throw new ArgumentOutOfRangeException("outputKind", outputKind, "Unknown dynamic analysis output.");
                }
                result.Time.Add(a.Time[i]);
                output.Add(value);
                ReportProgress(worker, i, n);
            }
            FillValues(result, output);
            return result;
        }

        /// <summary>Axis title of a dynamic analysis output, with the names of the two quantities.</summary>
        public static string ReturnDynamicParameterString(int outputKind, List<AllClasses.QuantityDataStream> streams)
        {
            string name = (outputKind >= 0 && outputKind < dynamic_output_names.Length) ? dynamic_output_names[outputKind] : "Output " + outputKind;
            string nameA = streams.Count > 0 ? AllClasses.QuantityBank.GetQuantityNameFromDataFormat(streams[0].DataFormat) : "A";
            string nameB = streams.Count > 1 ? AllClasses.QuantityBank.GetQuantityNameFromDataFormat(streams[1].DataFormat) : "B";
            return name + " (A: " + nameA + ", B: " + nameB + ")";
        }

        /// <summary>
        /// Measured b (r1) and b reconstructed from a with the moving regression (r2):
        /// dyn12/dyn13 are the slope and intercept of b on a.
        /// </summary>
        public static void ReturnReconstructedDataPoints(AllClasses.QuantityDataStream a, AllClasses.QuantityDataStream b, AllClasses.QuantityDataStream dyn12, AllClasses.QuantityDataStream dyn13, DataPointCollection r1, DataPointCollection r2)
        {
            double[] va = StreamValues(a);
            double[] vb = StreamValues(b);
            double[] slope = StreamValues(dyn12);
            double[] intercept = StreamValues(dyn13);
            int n = new[] { va.Length, vb.Length, slope.Length, intercept.Length, b.Time.Count }.Min();
            for (int i = 0; i < n; i++)
            {
                r1.AddXY(b.Time[i], vb[i]);
                r2.AddXY(b.Time[i], intercept[i] + slope[i] * va[i]);
            }
        }

        #endregion

        #region spectra

        /// <summary>
        /// Amplitude spectrum of points[startIndex..endIndex] with fftLength-point transforms
        /// (Hann window, half-overlapping segments averaged; a shorter range is zero-padded).
        /// X in Hz (X values are OLE dates), Y the amplitude or, with logDisplay, 20*log10 of it.
        /// The points are added to every collection of result. False when nothing could be computed.
        /// </summary>
        public static bool ReturnFFTofSelectedRegion(DataPointCollection points, int startIndex, int endIndex, List<DataPointCollection> result, bool logDisplay, int fftLength)
        {
            if (fftLength < 4 || (fftLength & (fftLength - 1)) != 0)
                return false;
            startIndex = Math.Max(0, startIndex);
            endIndex = Math.Min(points.Count - 1, endIndex);
            int count = endIndex - startIndex + 1;
            if (count < 4)
                return false;
            double[] x = new double[count];
            double[] y = new double[count];
            for (int i = 0; i < count; i++)
            {
                x[i] = points[startIndex + i].XValue;
                y[i] = points[startIndex + i].YValues[0];
            }
            double dt = MedianStep(x) * 86400.0;
            if (!(dt > 0))
                return false;
            double[] amplitude = AverageAmplitudeSpectrum(y, fftLength);
            bool added = false;
            for (int k = 1; k <= fftLength / 2; k++)
            {
                double value = amplitude[k];
                if (logDisplay)
                {
                    if (!(value > 0))
                        continue;
                    value = 20 * Math.Log10(value);
                }
                double frequency = k / (fftLength * dt);
                foreach (DataPointCollection collection in result)
                    collection.AddXY(frequency, value);
                added = true;
            }
            return added;
        }

        /// <summary>
        /// Amplitude spectrum (Hz, amplitude) of the first power-of-two samples of the stream into
        /// result; returns the average amplitude over the non-zero frequencies, rounded.
        /// </summary>
        public static int ReturnFFTofStream(AllClasses.QuantityDataStream stream, List<DataPoint> result)
        {
            double[] v = StreamValues(stream);
            if (v.Length < 4)
                return 0;
            int n = LargestPowerOfTwo(v.Length);
            double dt = MedianStep(Seconds(stream.Time, n));
            if (!(dt > 0))
                return 0;
            double[] amplitude = AverageAmplitudeSpectrum(v.Take(n).ToArray(), n);
            double sum = 0;
            for (int k = 1; k <= n / 2; k++)
            {
                result.Add(new DataPoint(k / (n * dt), amplitude[k]));
                sum += amplitude[k];
            }
            return (int)Math.Round(sum / (n / 2));
        }

        /// <summary>Local maxima of the points, highest first.</summary>
        public static List<DataPoint> FindPeaks(List<DataPoint> points)
        {
            List<DataPoint> peaks = new List<DataPoint>();
            for (int i = 1; i < points.Count - 1; i++)
            {
                double y = points[i].YValues[0];
                if (y > points[i - 1].YValues[0] && y >= points[i + 1].YValues[0])
                    peaks.Add(points[i]);
            }
            return peaks.OrderByDescending(p => p.YValues[0]).ToList();
        }

        /// <summary>
        /// One DFT per continuous run of the stream (a gap over twice the median step starts a new
        /// run) that has at least minDftLength samples, over the largest power of two of its
        /// samples (forward transform divided by N). For each: the sample period in ms and the
        /// time of the run's first sample.
        /// </summary>
        public static void ReturnDFTofStream(AllClasses.QuantityDataStream stream, List<Complex[]> dft, List<double> sampleRates, List<DateTime> peaksTime, short minDftLength)
        {
            double[] v = StreamValues(stream);
            int n = Math.Min(v.Length, stream.Time.Count);
            if (n < 2)
                return;
            double[] t = Seconds(stream.Time, n);
            double step = MedianStep(t);
            int minLength = Math.Max(2, (int)minDftLength);
            int runStart = 0;
            for (int i = 1; i <= n; i++)
            {
                if (i < n && (t[i] - t[i - 1]) <= 2 * step)
                    continue;
                int runLength = i - runStart;
                if (runLength >= minLength)
                {
                    int length = LargestPowerOfTwo(runLength);
                    double[] re = new double[length];
                    double[] im = new double[length];
                    Array.Copy(v, runStart, re, 0, length);
                    Fft(re, im);
                    Complex[] spectrum = new Complex[length];
                    for (int k = 0; k < length; k++)
                    {
                        spectrum[k].Re = re[k] / length;
                        spectrum[k].Im = im[k] / length;
                    }
                    double[] runTimes = new double[length];
                    Array.Copy(t, runStart, runTimes, 0, length);
                    dft.Add(spectrum);
                    sampleRates.Add(MedianStep(runTimes) * 1000.0);
                    peaksTime.Add(stream.Time[runStart]);
                }
                runStart = i;
            }
        }

        /// <summary>
        /// Welch estimates (Hann window, 50% overlap, segments of up to 256 samples) of the power
        /// spectral densities of a (p1) and b (p2) and of the magnitude of their cross power
        /// spectral density (p3), in dB against frequency in Hz.
        /// </summary>
        public static void ReturnDataPointFroCrossPowerSpectralDensityPlot(BackgroundWorker worker, AllClasses.QuantityDataStream a, AllClasses.QuantityDataStream b, DataPointCollection p1, DataPointCollection p2, DataPointCollection p3)
        {
            double[] va = StreamValues(a);
            double[] vb = StreamValues(b);
            int n = Math.Min(Math.Min(va.Length, vb.Length), a.Time.Count);
            if (n < 8)
                return;
            double dt = MedianStep(Seconds(a.Time, n));
            double[] frequency, pxx, pyy, pxy;
            if (!WelchSpectra(worker, va.Take(n).ToArray(), vb.Take(n).ToArray(), dt, out frequency, out pxx, out pyy, out pxy))
                return;
            for (int k = 1; k < frequency.Length; k++)
            {
                AddDecibel(p1, frequency[k], pxx[k]);
                AddDecibel(p2, frequency[k], pyy[k]);
                AddDecibel(p3, frequency[k], pxy[k]);
            }
        }

        /// <summary>
        /// One-sided Welch estimates (index 0..L/2) of the power spectral densities of x and y and
        /// of the magnitude of their cross power spectral density, with the frequencies in Hz.
        /// </summary>
        private static bool WelchSpectra(BackgroundWorker worker, double[] x, double[] y, double dt, out double[] frequency, out double[] pxx, out double[] pyy, out double[] pxy)
        {
            frequency = pxx = pyy = pxy = null;
            int n = Math.Min(x.Length, y.Length);
            if (n < 8 || !(dt > 0))
                return false;
            double fs = 1.0 / dt;
            int length = Math.Min(256, LargestPowerOfTwo(n));
            int hop = length / 2;
            double[] window = HannWindow(length);
            double windowPower = window.Sum(w => w * w);
            pxx = new double[length / 2 + 1];
            pyy = new double[length / 2 + 1];
            pxy = new double[length / 2 + 1];
            frequency = new double[length / 2 + 1];
            double[] pxyRe = new double[length / 2 + 1];
            double[] pxyIm = new double[length / 2 + 1];
            int segments = 0;
            int segmentCount = (n - length) / hop + 1;
            for (int start = 0; start + length <= n; start += hop)
            {
                double[] xr = Segment(x, start, length, window);
                double[] yr = Segment(y, start, length, window);
                double[] xi = new double[length];
                double[] yi = new double[length];
                Fft(xr, xi);
                Fft(yr, yi);
                for (int k = 0; k <= length / 2; k++)
                {
                    pxx[k] += xr[k] * xr[k] + xi[k] * xi[k];
                    pyy[k] += yr[k] * yr[k] + yi[k] * yi[k];
                    // conj(X) * Y
                    pxyRe[k] += xr[k] * yr[k] + xi[k] * yi[k];
                    pxyIm[k] += xr[k] * yi[k] - xi[k] * yr[k];
                }
                segments++;
                ReportProgress(worker, segments, segmentCount);
            }
            for (int k = 0; k <= length / 2; k++)
            {
                double scale = (k == 0 || k == length / 2 ? 1.0 : 2.0) / (fs * windowPower * segments);
                frequency[k] = k * fs / length;
                pxx[k] *= scale;
                pyy[k] *= scale;
                pxy[k] = Math.Sqrt(pxyRe[k] * pxyRe[k] + pxyIm[k] * pxyIm[k]) * scale;
            }
            return true;
        }

        private static void AddDecibel(DataPointCollection points, double frequency, double power)
        {
            if (power > 0)
                points.AddXY(frequency, 10 * Math.Log10(power));
        }

        private static double[] Segment(double[] data, int start, int length, double[] window)
        {
            double mean = 0;
            for (int i = 0; i < length; i++)
                mean += data[start + i];
            mean /= length;
            double[] segment = new double[length];
            for (int i = 0; i < length; i++)
                segment[i] = (data[start + i] - mean) * window[i];
            return segment;
        }

        /// <summary>
        /// One-sided amplitude spectrum (index 0..n/2) of data with n-point transforms: the mean of
        /// each segment removed, Hann window, half-overlapping segments averaged; data shorter than
        /// n is zero-padded.
        /// </summary>
        private static double[] AverageAmplitudeSpectrum(double[] data, int n)
        {
            double[] amplitude = new double[n / 2 + 1];
            int used = Math.Min(n, data.Length);
            double[] window = HannWindow(used);
            double windowSum = window.Sum();
            int segments = 0;
            for (int start = 0; start + used <= data.Length; start += Math.Max(1, used / 2))
            {
                double[] re = new double[n];
                double[] im = new double[n];
                Array.Copy(Segment(data, start, used, window), re, used);
                Fft(re, im);
                for (int k = 0; k <= n / 2; k++)
                    amplitude[k] += (k == 0 || k == n / 2 ? 1.0 : 2.0) * Math.Sqrt(re[k] * re[k] + im[k] * im[k]) / windowSum;
                segments++;
                if (used < n)
                    break;
            }
            for (int k = 0; k <= n / 2; k++)
                amplitude[k] /= segments;
            return amplitude;
        }

        #endregion

        #region numeric cores

        /// <summary>
        /// In-place forward FFT (length a power of two), unscaled: FourierTransform's forward
        /// transform divided by N, multiplied back.
        /// </summary>
        private static void Fft(double[] re, double[] im)
        {
            int n = re.Length;
            Complex[] data = new Complex[n];
            for (int i = 0; i < n; i++)
            {
                data[i].Re = re[i];
                data[i].Im = im[i];
            }
            FourierTransform.FFT(data, FourierTransform.Direction.Forward);
            for (int i = 0; i < n; i++)
            {
                re[i] = data[i].Re * n;
                im[i] = data[i].Im * n;
            }
        }

        /// <summary>
        /// Zero-phase Butterworth low-pass (forward and backward pass of a cascade of second-order
        /// sections, bilinear transform); cutoff is a fraction of the Nyquist frequency.
        /// </summary>
        private static double[] ButterworthLowPass(double[] x, int order, double cutoff)
        {
            order = Math.Max(1, order);
            cutoff = Math.Min(Math.Max(cutoff, 1e-4), 0.9999);
            double k = Math.Tan(Math.PI * cutoff / 2);
            List<double[]> sections = new List<double[]>(); // b0, b1, b2, a1, a2 (a0 = 1)
            for (int i = 0; i < order / 2; i++)
            {
                // Pole pairs of the analog prototype at angle phi from the negative real axis.
                double phi = (order % 2 == 0) ? Math.PI * (2 * i + 1) / (2 * order) : Math.PI * (i + 1) / order;
                double q = 1 / (2 * Math.Cos(phi));
                double norm = 1 / (1 + k / q + k * k);
                double b0 = k * k * norm;
                sections.Add(new[] { b0, 2 * b0, b0, 2 * (k * k - 1) * norm, (1 - k / q + k * k) * norm });
            }
            if (order % 2 == 1)
            {
                double b0 = k / (1 + k);
                sections.Add(new[] { b0, b0, 0, (k - 1) / (k + 1), 0 });
            }
            // Odd extension at both ends reduces the start-up transients.
            int pad = Math.Min(x.Length - 1, 3 * (order + 1) * 4);
            double[] y = new double[x.Length + 2 * pad];
            for (int i = 0; i < pad; i++)
            {
                y[i] = 2 * x[0] - x[pad - i];
                y[y.Length - 1 - i] = 2 * x[x.Length - 1] - x[x.Length - 1 - pad + i];
            }
            Array.Copy(x, 0, y, pad, x.Length);
            foreach (double[] s in sections)
                BiquadPass(y, s);
            Array.Reverse(y);
            foreach (double[] s in sections)
                BiquadPass(y, s);
            Array.Reverse(y);
            double[] result = new double[x.Length];
            Array.Copy(y, pad, result, 0, x.Length);
            return result;
        }

        /// <summary>One second-order section (transposed direct form II), started in steady state at the first sample.</summary>
        private static void BiquadPass(double[] y, double[] s)
        {
            double u = y[0];
            double z2 = (s[2] - s[4]) * u;
            double z1 = (s[1] - s[3]) * u + z2;
            for (int i = 0; i < y.Length; i++)
            {
                double input = y[i];
                double output = s[0] * input + z1;
                z1 = s[1] * input - s[3] * output + z2;
                z2 = s[2] * input - s[4] * output;
                y[i] = output;
            }
        }

        /// <summary>
        /// Zero-phase FIR low-pass: Hamming-windowed sinc of order (even) taps - 1, centred, with
        /// unity DC gain; the ends are extended with the end samples. Cutoff is a fraction of Nyquist.
        /// </summary>
        private static double[] FirLowPass(double[] x, int order, double cutoff)
        {
            int half = Math.Max(1, order / 2);
            cutoff = Math.Min(Math.Max(cutoff, 1e-4), 1.0);
            double[] taps = new double[2 * half + 1];
            for (int i = -half; i <= half; i++)
            {
                double sinc = i == 0 ? cutoff : Math.Sin(Math.PI * cutoff * i) / (Math.PI * i);
                double hamming = 0.54 + 0.46 * Math.Cos(Math.PI * i / half);
                taps[i + half] = sinc * hamming;
            }
            double sum = taps.Sum();
            for (int i = 0; i < taps.Length; i++)
                taps[i] /= sum;
            double[] result = new double[x.Length];
            for (int n = 0; n < x.Length; n++)
            {
                double acc = 0;
                for (int i = -half; i <= half; i++)
                {
                    int index = Math.Min(Math.Max(n - i, 0), x.Length - 1);
                    acc += taps[i + half] * x[index];
                }
                result[n] = acc;
            }
            return result;
        }

        private static double[] HannWindow(int length)
        {
            double[] window = new double[length];
            for (int i = 0; i < length; i++)
                window[i] = length > 1 ? 0.5 - 0.5 * Math.Cos(2 * Math.PI * i / (length - 1)) : 1;
            return window;
        }

        private static int LargestPowerOfTwo(int n)
        {
            int p = 1;
            while (p * 2 <= n)
                p *= 2;
            return p;
        }

        /// <summary>Median of the differences between consecutive values (0 with fewer than two values).</summary>
        private static double MedianStep(double[] x)
        {
            if (x.Length < 2)
                return 0;
            double[] steps = new double[x.Length - 1];
            for (int i = 1; i < x.Length; i++)
                steps[i - 1] = x[i] - x[i - 1];
            Array.Sort(steps);
            int m = steps.Length / 2;
            return steps.Length % 2 == 1 ? steps[m] : (steps[m - 1] + steps[m]) / 2;
        }

        /// <summary>The first n times in seconds from the first one.</summary>
        private static double[] Seconds(List<DateTime> time, int n)
        {
            double[] seconds = new double[n];
            for (int i = 0; i < n; i++)
                seconds[i] = (time[i] - time[0]).Ticks / (double)TimeSpan.TicksPerSecond;
            return seconds;
        }

        private static double Interpolate(List<DateTime> time, double[] values, int j, DateTime t)
        {
            if (values.Length == 1 || t <= time[j])
                return values[j];
            if (t >= time[j + 1])
                return values[j + 1];
            double span = (time[j + 1] - time[j]).TotalMilliseconds;
            double fraction = span > 0 ? (t - time[j]).TotalMilliseconds / span : 0;
            return values[j] + fraction * (values[j + 1] - values[j]);
        }

        #endregion

        #region helpers

        /// <summary>The analysed values of a stream: its statistics data, else its raw values.</summary>
        private static double[] StreamValues(AllClasses.QuantityDataStream stream)
        {
            if (stream.Statistics != null && stream.Statistics.dataArray != null && stream.Statistics.dataArray.Length == stream.Time.Count)
                return stream.Statistics.dataArray;
            return stream.Value.Take(stream.Time.Count).Select(x => (double)x).ToArray();
        }

        private static AllClasses.QuantityDataStream NewStreamLike(AllClasses.QuantityDataStream model)
        {
            AllClasses.QuantityDataStream stream = new AllClasses.QuantityDataStream();
            stream.DataFormat = model.DataFormat;
            stream.DeviceID = model.DeviceID;
            stream.DecimalPointNum = model.DecimalPointNum;
            stream.TimeFormat = model.TimeFormat;
            stream.Coef = model.Coef;
            stream.Offset = model.Offset;
            return stream;
        }

        /// <summary>Sets the statistics (analysed values) of a derived stream and its rounded raw values.</summary>
        private static void FillValues(AllClasses.QuantityDataStream stream, List<double> values)
        {
            stream.Value.Clear();
            foreach (double v in values)
                stream.Value.Add((int)Math.Round(Math.Max(int.MinValue, Math.Min(int.MaxValue, v))));
            stream.Statistics = new statistics(values.ToArray());
        }

        private static void ReportProgress(BackgroundWorker worker, int done, int total)
        {
            if (worker == null || !worker.WorkerReportsProgress || total <= 0)
                return;
            int percent = (int)(100L * done / total);
            int previous = (int)(100L * (done - 1) / total);
            if (done == 0 || percent != previous)
                worker.ReportProgress(percent);
        }

        private static string DeviceName(AllClasses.QuantityDataStream stream)
        {
            int index = AllClasses.DemoSensorList.GetSensorIndxFromDecID(stream.DeviceID);
            if (index > -1 && index < AllClasses.DemoSensorList.Sensor.Count)
                return AllClasses.DemoSensorList.Sensor[index].Info.CustomizedDeviceName + " (" + AllClasses.DemoSensorList.Sensor[index].Info.DID_Hex + ")";
            return stream.DeviceID.ToString();
        }

        private static string QuantityTitle(AllClasses.QuantityDataStream stream)
        {
            return AllClasses.QuantityBank.GetQuantityNameFromDataFormat(stream.DataFormat) + " (" +
                   AllClasses.QuantityBank.GetQuantityUnitFromDataFormat(1u, stream.DataFormat) + ")";
        }

        private static string Format(double value)
        {
            return value.ToString("G6", CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
