using System;
using System.Collections.Generic;
using System.Linq;

namespace statistic
{
    /// <summary>
    /// Descriptive statistics of a series of samples. Every result is computed from dataArray when
    /// asked for, so a caller that replaces dataArray gets the statistics of the new values. An
    /// empty series gives NaN for the measures that need samples.
    /// </summary>
    public class statistics
    {
        public double[] dataArray;

        /// <summary>
        /// Number of samples averaged by movingAverage.
        /// </summary>
        private const int MovingAverageWindow = 5;

        public statistics(double[] data)
        {
            dataArray = data ?? new double[0];
        }

        public int length()
        {
            return dataArray.Length;
        }

        public List<double> get_list()
        {
            return dataArray.ToList();
        }

        public double mean()
        {
            if (dataArray.Length == 0)
                return double.NaN;
            return dataArray.Average();
        }

        /// <summary>
        /// Sample variance (divisor n - 1); 0 for a single sample.
        /// </summary>
        public double var()
        {
            int n = dataArray.Length;
            if (n == 0)
                return double.NaN;
            if (n == 1)
                return 0;
            double m = mean();
            double sum = 0;
            for (int i = 0; i < n; i++)
            {
                sum += (dataArray[i] - m) * (dataArray[i] - m);
            }
            return sum / (n - 1);
        }

        /// <summary>
        /// Sample standard deviation.
        /// </summary>
        public double s()
        {
            return Math.Sqrt(var());
        }

        public double min()
        {
            if (dataArray.Length == 0)
                return double.NaN;
            return dataArray.Min();
        }

        public double max()
        {
            if (dataArray.Length == 0)
                return double.NaN;
            return dataArray.Max();
        }

        public double range()
        {
            return max() - min();
        }

        /// <summary>
        /// Median (second quartile).
        /// </summary>
        public double Q2()
        {
            int n = dataArray.Length;
            if (n == 0)
                return double.NaN;
            double[] sorted = (double[])dataArray.Clone();
            Array.Sort(sorted);
            if (n % 2 == 1)
                return sorted[n / 2];
            return (sorted[n / 2 - 1] + sorted[n / 2]) / 2.0;
        }

        /// <summary>
        /// Slope of the least-squares line of this series (y) against another (x): y = b + a * x.
        /// Pairs are taken up to the shorter series.
        /// </summary>
        public double a(statistics x)
        {
            int n = Math.Min(dataArray.Length, x.dataArray.Length);
            if (n == 0)
                return double.NaN;
            double meanX = 0, meanY = 0;
            for (int i = 0; i < n; i++)
            {
                meanX += x.dataArray[i];
                meanY += dataArray[i];
            }
            meanX /= n;
            meanY /= n;
            double sxy = 0, sxx = 0;
            for (int i = 0; i < n; i++)
            {
                sxy += (x.dataArray[i] - meanX) * (dataArray[i] - meanY);
                sxx += (x.dataArray[i] - meanX) * (x.dataArray[i] - meanX);
            }
            return sxy / sxx;
        }

        /// <summary>
        /// Intercept of the least-squares line of this series (y) against another (x).
        /// </summary>
        public double b(statistics x)
        {
            int n = Math.Min(dataArray.Length, x.dataArray.Length);
            if (n == 0)
                return double.NaN;
            double meanX = 0, meanY = 0;
            for (int i = 0; i < n; i++)
            {
                meanX += x.dataArray[i];
                meanY += dataArray[i];
            }
            meanX /= n;
            meanY /= n;
            return meanY - a(x) * meanX;
        }

        /// <summary>
        /// Moving average with one output per sample: each value is the mean of the window of
        /// MovingAverageWindow samples centred on it, shortened at both ends of the series.
        /// </summary>
        public List<double> movingAverage()
        {
            int n = dataArray.Length;
            List<double> result = new List<double>(n);
            int half = MovingAverageWindow / 2;
            for (int i = 0; i < n; i++)
            {
                int from = Math.Max(0, i - half);
                int to = Math.Min(n - 1, i + half);
                double sum = 0;
                for (int k = from; k <= to; k++)
                {
                    sum += dataArray[k];
                }
                result.Add(sum / (to - from + 1));
            }
            return result;
        }
    }
}
