/*
 * Models a linear expression a·x + b in which a and b are each held as a numerator and denominator
 * pair of doubles. An instance is built from a Poids, which fills the x part when flagged unknown
 * and the constant part otherwise, or through an object initializer whose setters fold values into
 * the defaults. The operators combine expressions as fractions without reducing them. Simplify is
 * the step that brings both parts to lowest terms with a positive denominator.
 */
using System;

namespace Balance_Equation
{
    class EquationCoef
    {

        //a = XcoefNum / XcoefDen
        //b = CcoefNum / CcoefDen

        public double Xcoef { get { return _XcoefNum / _XcoefDen; } }
        public double Ccoef { get { return _CcoefNum / _CcoefDen; } }

        /// <summary>
        /// The numerator setter replaces the value only while it is still zero and otherwise
        /// multiplies into it. On a fresh instance an initializer assignment therefore stores the
        /// value, but assigning 3 onto an existing 2 yields 6, not 3.
        /// </summary>
        public double XcoefNum { get { return _XcoefNum; } set { if (_XcoefNum == 0.0) _XcoefNum = value; else _XcoefNum *= value; } }
        /// <summary>
        /// The denominator setter always multiplies into the current value, starting from the
        /// default 1, and throws on zero, so a sum or product whose denominator comes out zero
        /// fails during construction.
        /// </summary>
        public double XcoefDen { get { return _XcoefDen; } set { if (value == 0.0) throw new ArgumentNullException("Le dénominateur ne peut pas être nul."); _XcoefDen *= value; } }
        public double CcoefNum { get { return _CcoefNum; } set { if (_CcoefNum == 0.0) _CcoefNum = value; else _CcoefNum *= value; } }
        public double CcoefDen { get { return _CcoefDen; } set { if (value == 0.0) throw new ArgumentNullException("Le dénominateur ne peut pas être nul."); _CcoefDen *= value;} }


        /// <summary>
        /// Addition
        /// </summary>
        public static EquationCoef operator +(EquationCoef A, EquationCoef B) {

            // Cross-multiplies each part like fractions and reduces nothing: (1/2)x + (1/3)x gives
            // (1·3 + 1·2)/(2·3) = 5/6 x, and the constant parts follow the same rule.
            EquationCoef res = new EquationCoef {
                XcoefNum = A.XcoefNum * B.XcoefDen + B.XcoefNum * A.XcoefDen,
                XcoefDen = A.XcoefDen * B.XcoefDen,
                CcoefNum = A.CcoefNum * B.CcoefDen + B.CcoefNum * A.CcoefDen,
                CcoefDen = A.CcoefDen * B.CcoefDen
            };

            return res;
                
        }

        /// <summary>
        /// Soustraction
        /// </summary>
        public static EquationCoef operator -(EquationCoef A, EquationCoef B)
        {
            // Same cross-multiplication as addition with the second term subtracted, so a constant
            // 1/2 minus 1/3 gives (3 − 2)/6 = 1/6.
            EquationCoef res = new EquationCoef
            {
                XcoefNum = A.XcoefNum * B.XcoefDen - B.XcoefNum * A.XcoefDen,
                XcoefDen = A.XcoefDen * B.XcoefDen,
                CcoefNum = A.CcoefNum * B.CcoefDen - B.CcoefNum * A.CcoefDen,
                CcoefDen = A.CcoefDen * B.CcoefDen
            };

            return res;

        }

        /// <summary>
        /// Multiplication
        /// </summary>
        public static EquationCoef operator *(EquationCoef A, EquationCoef B)
        {
            // A product is allowed only when at most one side has an x term, since two x terms
            // would give an x² term this type cannot hold.
            if (A.XcoefNum != 0 && B.XcoefNum != 0) throw new FormatException("Second degre non pris en charge.");

            // Expands (a1·x + b1)(a2·x + b2) with one of a1 or a2 zero. The x term is a1·b2 +
            // b1·a2 over all four denominators, and the constant is b1·b2. For (2x + 3)·5 the x
            // numerator is 2·1·5·1 + 3·1·0·1 = 10, giving 10x + 15.
            EquationCoef res = new EquationCoef {
                XcoefNum =  (A.XcoefNum * A.CcoefDen * B.CcoefNum * B.XcoefDen) + (A.CcoefNum * A.XcoefDen * B.XcoefNum * B.CcoefDen),
                XcoefDen = A.XcoefDen * A.CcoefDen * B.XcoefDen * B.CcoefDen,
                CcoefNum = A.CcoefNum * B.CcoefNum,
                CcoefDen = A.CcoefDen * B.CcoefDen,
            };

            return res;
        }


        /// <summary>
        /// Check if equation is null.
        /// </summary>
        public bool isNull() {

            // Zero numerators make both parts zero whatever the denominators hold.
            return (XcoefNum == 0 && CcoefNum == 0);
        }

        /// <summary>
        /// Check if Axe X is present.
        /// </summary>
        public bool isX()
        {
            return (_XcoefNum != 0.0);
        }

        /// <summary>
        /// Check if one of value is negative
        /// </summary>
        public bool isNegative()
        {
            // Only the numerator signs are checked. After Simplify has moved any negative
            // denominator sign into the numerator, this gives the sign of each part.
            return (_XcoefNum < 0.0 || _CcoefNum < 0.0);
        }

        /// <summary>
        /// Get value of X in the equation
        /// </summary>
        public EquationCoef GetXValue() {

            // Returns a new expression holding only the x part, with the constant left at its
            // default 0/1. Either setter order gives the same result, because the fresh numerator
            // is zero and the denominator is multiplied into 1.
            return new EquationCoef
            {
                XcoefDen = _XcoefDen,
                XcoefNum = _XcoefNum
            };
        }

        /// <summary>
        /// Get value of Constante in the equation
        /// </summary>
        public EquationCoef GetCValue()
        {

            return new EquationCoef
            {
                CcoefDen = _CcoefDen,
                CcoefNum = _CcoefNum
            };
        }


        public override string ToString()
        {

            // Prints the unreduced fraction pairs, such as 1 / 2 * x + 3 / 4, in the current
            // culture's number format.
            return XcoefNum.ToString() + " / " + XcoefDen.ToString() + " * x + " + CcoefNum.ToString() + " / " + CcoefDen.ToString();

        }



        /// <summary>
        /// The defaults make an empty expression 0/1 x + 0/1, and the replace-or-multiply setters
        /// depend on these starting values.
        /// </summary>
        private double _XcoefNum = 0.0;
        private double _XcoefDen = 1.0;
        private double _CcoefNum = 0.0;
        private double _CcoefDen = 1.0;

        /// <summary>
        /// Routes the weight into one part: an unknown weight of 2/3 becomes (2/3)x + 0/1, and a
        /// known one becomes 0/1 x + 2/3.
        /// </summary>
        public EquationCoef(Poids p) {

            if (p.Unknow)
            {

                _XcoefNum = p.PoidNum;
                _XcoefDen = p.PoidDen;

            }
            else
            {
                _CcoefNum = p.PoidNum;
                _CcoefDen = p.PoidDen;
            }

        }

        public EquationCoef() { }

        /// <summary>
        /// Brings each part to lowest terms in three steps. It scales numerator and denominator by
        /// a power of ten so both become whole numbers, divides them by their greatest common
        /// divisor, then moves a negative sign from the denominator to the numerator.
        /// </summary>
        public void Simplify() {

            //Calcul nombre after comma for all elements
            int n2 = 0;
            int n3 = 0;
               
            // This counts the digits after the current culture's decimal separator in the string
            // form. For 0,5 / 1 that is one digit, so both parts are multiplied by 10, giving 5/10,
            // which then reduces to 1/2.
            char sep = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
            if (XcoefDen.ToString().IndexOf(sep) != -1)
                    n2 = XcoefDen.ToString().Length - 1 - XcoefDen.ToString().IndexOf(sep);
            if (XcoefNum.ToString().IndexOf(sep) != -1)
                    n3 = XcoefNum.ToString().Length - 1 - XcoefNum.ToString().IndexOf(sep);

            if (n2 + n3 != 0) {

                // Both values are scaled by the same power, taken from the longer decimal tail, so
                // the fraction's value is unchanged.
                _XcoefNum *= Math.Pow(10, Math.Max(n2, n3));
                _XcoefDen *= Math.Pow(10, Math.Max(n2, n3));

            }


            if (CcoefDen.ToString().IndexOf(sep) != -1)
                n2 = CcoefDen.ToString().Length - 1 - CcoefDen.ToString().IndexOf(sep);
            if (CcoefNum.ToString().IndexOf(sep) != -1)
                n3 = CcoefNum.ToString().Length - 1 - CcoefNum.ToString().IndexOf(sep);

            if (n2 + n3 != 0)
            {

                _CcoefNum *= Math.Pow(10, Math.Max(n2, n3));
                _CcoefDen *= Math.Pow(10, Math.Max(n2, n3));

            }
                

            //pgcd
            int pgcd = PGCD((int)Math.Round(Math.Abs(_XcoefNum)), (int)Math.Round(Math.Abs(_XcoefDen)));

            // The divisor comes from rounded absolute values cast to int, while the division is
            // applied to the doubles. For 5/10 the divisor is 5, leaving 1/2.
            _XcoefNum /= pgcd;
            _XcoefDen /= pgcd;


            // A negative denominator has its sign moved onto the numerator, so −3/−4 becomes 3/4
            // and 1/−2 becomes −1/2.
            if (_XcoefDen < 0)
            {
                _XcoefNum *= -1;
                _XcoefDen *= -1;
            }

            pgcd = PGCD((int)Math.Round(Math.Abs(_CcoefNum)), (int)Math.Round(Math.Abs(_CcoefDen)));

            _CcoefNum /= pgcd;
            _CcoefDen /= pgcd;


            if (_CcoefDen < 0)
            {
                _CcoefNum *= -1;
                _CcoefDen *= -1;
            }

               
            //Simplifie denominators
            if (_XcoefNum == 0) _XcoefDen = 1;
            // A zero numerator has its denominator reset to 1, so 0/7 is stored as 0/1.
            if (_CcoefNum == 0) _CcoefDen = 1;



        }

        /// <summary>
        /// Euclid's algorithm by recursion. PGCD(5, 10) calls PGCD(10, 5) and then PGCD(5, 0),
        /// which returns 5. PGCD(0, 1) returns 1, so a zero numerator keeps a denominator of 1.
        /// </summary>
        public int PGCD(int a, int b) {

            if (b == 0)
                return a;
            else
                return PGCD(b, a % b);
        }

        /// <summary>
        /// Negates both numerators, which multiplies the whole expression by −1; the denominators
        /// keep their sign.
        /// </summary>
        public void Invert() {

            _XcoefNum *= -1;
            _CcoefNum *= -1;
        }


    }
}
