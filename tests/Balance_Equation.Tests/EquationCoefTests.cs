/*
 * Checks the fraction arithmetic of EquationCoef, a linear term x * XcoefNum / XcoefDen + CcoefNum
 * / CcoefDen. Each test compares all four fields at once, so a result equal in value but
 * differently reduced or signed still fails.
 */
using System;
using System.Globalization;
using Xunit;

namespace Balance_Equation.Tests
{
    public class EquationCoefTests
    {
        /// <summary>
        /// Builds x * xNum / xDen + cNum / cDen through the setters, as the parser does.
        /// </summary>
        private static EquationCoef Coef(double xNum, double xDen, double cNum, double cDen)
        {
            return new EquationCoef { XcoefNum = xNum, XcoefDen = xDen, CcoefNum = cNum, CcoefDen = cDen };
        }

        private static void AssertTerms(EquationCoef e, double xNum, double xDen, double cNum, double cDen)
        {
            Assert.Equal(new[] { xNum, xDen, cNum, cDen }, new[] { e.XcoefNum, e.XcoefDen, e.CcoefNum, e.CcoefDen });
        }

        [Fact]
        public void AdditionAndSubtractionPutTheFractionsOverACommonDenominator()
        {
            EquationCoef a = Coef(1, 2, 1, 3);
            EquationCoef b = Coef(1, 3, -1, 2);

            // Sum: 1/2 + 1/3 gives 5/6 and 1/3 + -1/2 gives -1/6. Difference: 1/3 - (-1/2) gives
            // 5/6.
            AssertTerms(a + b, 5, 6, -1, 6);
            AssertTerms(a - b, 1, 6, 5, 6);
        }

        [Fact]
        public void MultiplicationKeepsFractionsAndRefusesTheSecondDegree()
        {
            EquationCoef product = Coef(1, 2, 1, 3) * Coef(0, 1, 3, 4);
            // The fields are compared after Simplify: (x/2 + 1/3) * 3/4 gives 3/8 x + 1/4.
            product.Simplify();

            AssertTerms(product, 3, 8, 1, 4);
            // x times 2x + 1 would have an x squared term, so FormatException is thrown.
            Assert.Throws<FormatException>(() => Coef(1, 1, 0, 1) * Coef(2, 1, 1, 1));
        }

        [Fact]
        public void AZeroDenominatorIsRefused()
        {
            // Either zero denominator throws during initialization.
            Assert.Throws<ArgumentNullException>(() => new EquationCoef { XcoefDen = 0 });
            Assert.Throws<ArgumentNullException>(() => new EquationCoef { CcoefDen = 0 });
        }

        [Fact]
        public void SimplifyReducesMovesTheSignAndClearsTheDenominatorOfZero()
        {
            EquationCoef reduced = Coef(6, 4, 1, -2);
            reduced.Simplify();
            // 6/4 reduces to 3/2, and the sign of 1/-2 moves to the numerator.
            AssertTerms(reduced, 3, 2, -1, 2);

            EquationCoef zero = Coef(0, 5, 0, 7);
            zero.Simplify();
            // A zero numerator leaves a denominator of one.
            AssertTerms(zero, 0, 1, 0, 1);
        }

        [Fact]
        public void SimplifyTurnsAFrenchDecimalIntoAFraction()
        {
            CultureInfo before = CultureInfo.CurrentCulture;
            // A culture with a comma as decimal separator, restored in finally; 0.5 and 0.25 must
            // still become 1/2 and 1/4.
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                EquationCoef half = Coef(0.5, 1, 0.25, 1);
                half.Simplify();
                AssertTerms(half, 1, 2, 1, 4);
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }
        }

        [Fact]
        public void InvertNegatesBothTermsAndTheSplitKeepsOnePart()
        {
            EquationCoef e = Coef(2, 3, -1, 4);
            e.Invert();
            // Invert flips the sign of both numerators and keeps the denominators.
            AssertTerms(e, -2, 3, 1, 4);

            AssertTerms(e.GetXValue(), -2, 3, 0, 1);
            AssertTerms(e.GetCValue(), 0, 1, 1, 4);
        }
    }
}
