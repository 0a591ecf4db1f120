/*
 * Builds a fixed table of 24 chart points, pairing each input value from 1.1 up to 30 with a time
 * worked out by CalculateTime, and exposes it through the Points collection. CalculateTime takes
 * its constants from GenConstants and its power term from CalculateVI, then scales the result by a
 * fixed dial, so the same inputs always give the same curve.
 */
using System;
using Dalnonia.SICom.Presentation.Core;
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;


namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class HelperSettingsViewModel : ViewModelBase
    {
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Each pair holds an input value as its key and the time computed for it as its value,
        /// kept in the order they were added.
        /// </summary>
        private ObservableCollection<System.Collections.Generic.KeyValuePair<double, double>> _Points;

        /// <summary>
        /// Constructor HelperSettingsViewModel que dado unos datos del equipo
        /// calcula los datos de Punt necesarios para dibujar la gráfica
        /// </summary>
        /// <param name="equipmentData">Datos del equipo de los que queremos los datos</param>
        public HelperSettingsViewModel(EquipmentData equipmentData)
        {
            _EquipmentData = equipmentData;

            // Inputs start at 1.1, 1.3 and 1.5, then step by 0.5 up to 10 and by 5 up to 30; all
            // stay above 1, where the denominator of the time formula is positive.
            _Points = new ObservableCollection<System.Collections.Generic.KeyValuePair<double, double>>();

            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(1.1, CalculateTime(1.1)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(1.3, CalculateTime(1.3)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(1.5, CalculateTime(1.5)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(2, CalculateTime(2)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(2.5, CalculateTime(2.5)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(3, CalculateTime(3)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(3.5, CalculateTime(3.5)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(4, CalculateTime(4)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(4.5, CalculateTime(4.5)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(5, CalculateTime(5)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(5.5, CalculateTime(5.5)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(6, CalculateTime(6)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(6.5, CalculateTime(6.5)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(7, CalculateTime(7)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(7.5, CalculateTime(7.5)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(8, CalculateTime(8)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(8.5, CalculateTime(8.5)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(9, CalculateTime(9)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(9.5, CalculateTime(9.5)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(10, CalculateTime(10)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(15, CalculateTime(15)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(20, CalculateTime(20)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(25, CalculateTime(25)));
            _Points.Add(new System.Collections.Generic.KeyValuePair<double, double>(30, CalculateTime(30)));

            RaisePropertyChanged("Points");

        }


        /// <summary>
        /// Colección que contiene los puntos a mostrar en la gráfica
        /// </summary>
        public ObservableCollection<System.Collections.Generic.KeyValuePair<double, double>> Points
        {
            get { return _Points; }
            set
            {
                // Replacing the whole collection raises Points so bindings pick up the new
                // instance; additions or removals inside the collection are reported by the
                // ObservableCollection itself.
                _Points = value;
                RaisePropertyChanged("Points");
            }
        }

        private double CalculateTime(double i)
        {
            // The dial scales every computed time linearly, so doubling it doubles each point's
            // value.
            double dial = 0.1;
            double aConstant, bConstant, pConstant;

            GenConstants(out aConstant, out bConstant, out pConstant);

            // Time is dial × a / (i^p − 1); for i = 2, 2^0.02 ≈ 1.01396, giving 0.1 × 0.14 /
            // 0.01396 ≈ 1.00, while i = 1.1 gives about 7.34, so time falls as i grows. An i of
            // exactly 1 would divide by zero.
            return (dial * (aConstant / ((CalculateVI(pConstant, i)) - 1)));
        }

        private double CalculateVI(double pConstant, double i)
        {
            // With p this small the power stays close to 1, which is why times grow large as i
            // nears 1.
            return System.Math.Pow(i, pConstant);
        }

        private void GenConstants(out double aConstant, out double bConstant, out double pConstant)
        {
            // These values are fixed, so every call of CalculateTime works on the same curve.
            aConstant = 0.14;
            bConstant = 0;
            pConstant = 0.02;
        }
    }
}
