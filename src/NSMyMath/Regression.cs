/*
 * Fits a straight line y = Coef·x + Offset to paired integer samples by ordinary least squares,
 * and returns the slope and intercept in a RegressionVector.
 */
using System;
using System.Collections.Generic;

namespace NSMyMath
{
    public class RegressionVector
    {
        public double Coef;
        public double Offset;

        public RegressionVector()
        {
            Coef = 0;
            Offset = 0;
        }
    }
    public static class Regression
    {
        public static RegressionVector RegVect = new RegressionVector();

        /// <summary>
        /// Coef is the sum of centred products divided by the sum of squared x deviations, and
        /// Offset puts the line through the means. For X {1,2,3} and Y {2,4,6}: the means are 2 and
        /// 4, A1 = 4, A2 = 2, so Coef = 2 and Offset = 0.
        /// </summary>
        public static RegressionVector FitALine(List<int> X, List<int> Y)
        {
            Console.WriteLine("X.count:");
            Console.WriteLine(X);
            Console.WriteLine("X.count:");
            Console.WriteLine(Y);

            double MeanX = 0, MeanY = 0;
            for (int i = 0; i < X.Count; i++)
            {
                MeanX += X[i];
                MeanY += Y[i];
            }
            MeanX /= X.Count;
            MeanY /= X.Count;

            double A1 = 0, A2 = 0;
            for (int i = 0; i < X.Count; i++)
            {
                A1 += (X[i] - MeanX) * (Y[i] - MeanY);
                A2 += Math.Pow(X[i] - MeanX, 2);
            }
            RegressionVector FittedVector = new RegressionVector();

            FittedVector.Coef = (A1 / A2);
            FittedVector.Offset = (MeanY - FittedVector.Coef * MeanX);

            return FittedVector;
        }
    }
}
