using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    ///     ViewModel que controla la seleccón del valor de una característica del equipo
    /// </summary>
    public class FeatureViewModel : ViewModelBase
    {
        #region Propiedades
        /// <summary>
        ///     Característica actual
        /// </summary>
        public string FeatureName { get; private set; }

        /// <summary>
        ///     Lista de valores posibles de la caracterísitca
        /// </summary>
        public List<FeatureValue> FeatureValues { get; private set; }

        /// <summary>
        ///     Valor seleccionado de la caracterísitca
        /// </summary>
        public FeatureValue SelectedFeatureValue
        {
            get { return _SelectedFeatureValue; }
            set
            {
                _SelectedFeatureValue = value;
                RaisePropertyChanged("SelectedFeatureValue");
                // The SelectedItem event fires on every assignment, including null and repeats of
                // the same value.
                if (SelectedItem != null)
                {
                    SelectedItem.Invoke(this, new EventArgs());
                }
            }
        }

        /// <summary>
        ///     Indica si se puede modificar el valor de la característica
        /// </summary>
        public bool FeatureEnabled { get; private set; }

        #endregion

        /// <summary>
        ///     Evento que se activa cuando un se selecciona un valor de la caracterísitca
        /// </summary>
        public event EventHandler SelectedItem;

        /// <summary>
        ///     Atributo que almacena el valor seleccionado de la característica
        /// </summary>
        private FeatureValue _SelectedFeatureValue;

        /// <summary>
        ///     Inicializa los valores de la ViewModel
        /// </summary>
        /// <param name="feature">La caracterísitca del equipo</param>
        public FeatureViewModel(Feature feature, string name, string pattern)
        {
            // Each instance covers one feature; the lists and the selection are fixed here and
            // FeatureValues is never rebuilt afterwards.
            FeatureName = feature.NameTranlated;
            if (name != null)
            {
                // With a name, "?" values stay in the list, so a "?" read from the name can still
                // match a shown entry.
                FeatureValues = feature.FeatureValues.OrderBy(x => x.Value).Where(x => x.IsHidden != true).ToList();
                // The name is indexed at Position + 3, so a feature at Position 2 reads character
                // 5; a name shorter than Position + 4 throws IndexOutOfRangeException.
                var value = name[feature.Position + 3];
                // The match is looked up in all values, hidden ones included, so the selection may
                // be an item missing from FeatureValues; with no match it is null.
                SelectedFeatureValue =
                    feature.FeatureValues.Where(x => x.Value == value.ToString()).FirstOrDefault();
                // The pattern uses the same offset, so it must be at least as long as the name; a
                // '*' at that spot is the only case that allows editing.
                if (pattern[feature.Position + 3] == '*')
                {
                    FeatureEnabled = true;
                }
                else
                {
                    FeatureEnabled = false;
                }
            }
            else
            {
                // Without a name, "?" and hidden values are dropped and the lowest remaining value
                // is preselected; an empty list leaves the selection null.
                FeatureValues = feature.FeatureValues.Where(featureValue => featureValue.Value != "?").OrderBy(x => x.Value).Where(x => x.IsHidden != true).ToList();
                // Setting the property here fires SelectedItem during construction, but only if a
                // handler was attached first, which cannot happen yet.
                SelectedFeatureValue = FeatureValues.FirstOrDefault();
                FeatureEnabled = true;
            }
        }
    }
}
