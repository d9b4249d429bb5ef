/*
 * Holds a weight as a fraction PoidNum / PoidDen, with a flag marking it as the unknown x rather
 * than a known value. Each operator builds a new Poids from scratch. The fraction and the flag
 * carry over, while X, Y and Used fall back to 0 and false.
 */
namespace Balance_Equation
{
    class Poids
    {
        /// <summary>
        /// Poid
        /// </summary>
        public double Poid { get { return PoidNum / PoidDen; } }

        public double X = 0;
        public double Y = 0;

        public double PoidNum = 1;
        public double PoidDen = 1;

        public bool Unknow = false;

        public bool Used = false;

        public Poids() { } 

        public Poids(double _poidnum, double _poidden)
        {
            PoidNum = _poidnum;
            PoidDen = _poidden;
        }

        public Poids(double _poidnum, double _poidden, bool _unknow)
        {
            PoidNum = _poidnum;
            PoidDen = _poidden;
            Unknow = _unknow;
        }

        public Poids(bool _unknow)
        {
            Unknow = _unknow;
        }




        /// <summary>
        /// Adds by cross-multiplying without reducing, so 1/2 + 1/3 gives 5/6. The result counts as
        /// unknown if either operand is.
        /// </summary>
        public static  Poids operator +(Poids A, Poids B) {

            Poids res = new Poids {
                Unknow = (A.Unknow || B.Unknow),
                PoidNum = A.PoidNum * B.PoidDen + B.PoidNum * A.PoidDen,
                PoidDen = A.PoidDen * B.PoidDen
            };

    
            return res;
                
        }

        public static Poids operator -(Poids A, Poids B)
        {
            Poids res = new Poids
            {
                Unknow = (A.Unknow || B.Unknow),
                PoidNum = A.PoidNum * B.PoidDen - B.PoidNum * A.PoidDen,
                PoidDen = A.PoidDen * B.PoidDen
            };


            return res;

        }

        /// <summary>
        /// Scaling changes only the numerator, so 2/3 × 4 is 8/3.
        /// </summary>
        public static Poids operator *(Poids A, double B)
        {
            Poids res = new Poids
            {
                Unknow = A.Unknow,
                PoidNum = A.PoidNum * B,
                PoidDen = A.PoidDen
            };


            return res;

        }

        /// <summary>
        /// Division multiplies the denominator, so 2/3 ÷ 4 is 2/12, and a zero divisor leaves a
        /// zero denominator.
        /// </summary>
        public static Poids operator /(Poids A, double B)
        {
            Poids res = new Poids
            {
                Unknow = A.Unknow,
                PoidNum = A.PoidNum,
                PoidDen = A.PoidDen * B
            };


            return res;

        }

    }
}
