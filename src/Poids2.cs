/*
 * A WPF Image that also carries a Label, a weight and an unknown flag; unlike Poids, the weight is
 * a single double rather than a fraction.
 */
using System.Windows.Controls;

namespace Balance_Equation
{
    class Poids2 : Image
    {
        /// <summary>
        /// No constructor assigns the label, so it stays null until set from outside.
        /// </summary>
        public Label Texte;
        public double Poid = 1;
        public bool Unknow = false;

        public Poids2() { }

        public Poids2(double _poid)
        {
            Poid = _poid;
        }

        public Poids2(double _poid, bool _unknow)
        {
            Poid = _poid;
            Unknow = _unknow;
        }

        public Poids2(bool _unknow)
        {
            Unknow = _unknow;
        }
    }
}
