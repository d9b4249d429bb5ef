/*
 * Checks Poids fraction arithmetic and how the Unknow flag carries through it.
 */
using Xunit;

namespace Balance_Equation.Tests
{
    public class PoidsTests
    {
        [Fact]
        public void AdditionAndSubtractionCrossMultiplyAndKeepTheUnknown()
        {
            Poids sum = new Poids(1, 2) + new Poids(1, 3, true);
            Poids difference = new Poids(1, 2) - new Poids(1, 3);

            // 1/2 + 1/3 cross-multiplies to 5/6, and the sum keeps Unknow from the second operand.
            Assert.Equal(new[] { 5.0, 6.0 }, new[] { sum.PoidNum, sum.PoidDen });
            Assert.True(sum.Unknow);
            Assert.Equal(new[] { 1.0, 6.0 }, new[] { difference.PoidNum, difference.PoidDen });
            Assert.False(difference.Unknow);
        }

        [Fact]
        public void MultiplicationScalesTheNumeratorAndDivisionTheDenominator()
        {
            Poids product = new Poids(2, 3, true) * 4;
            Poids quotient = new Poids(2, 3) / 4;

            Assert.Equal(new[] { 8.0, 3.0 }, new[] { product.PoidNum, product.PoidDen });
            Assert.True(product.Unknow);
            // Multiplying by 4 scales only the numerator (8/3); dividing scales only the
            // denominator, leaving 2/12 unreduced.
            Assert.Equal(new[] { 2.0, 12.0 }, new[] { quotient.PoidNum, quotient.PoidDen });
        }
    }
}
