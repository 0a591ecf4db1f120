/*
 * Resolves display names for a Counter from two sources: its Translations, matched against the
 * current thread's culture, or fixed per-language columns selected by a culture string. Both fall
 * back to Name when no non-empty text is found.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Linq;
using System.Threading;
using Dalnonia.SICom.Domain.Core.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Entities
{
    // Counter
    [DataContract(IsReference = true)]
    [KnownType(typeof(CounterUnit))]
    [KnownType(typeof(DefinitionSetVersion))]
    [KnownType(typeof(Translation))]
    [KnownType(typeof(CounterGroup))]
    public partial class Counter : IObjectWithChangeTracker, INotifyPropertyChanged
    {

        private bool _UseInGroup=true;

        #region Traslado_Actualizar Nombre

        public string NameTranslated
        {
            get {
                // With no translations at all, the culture lookup is skipped and Name is returned
                // directly.
                if (this.Translations.Count == 0) return this.Name;

                // The match is on the exact culture name, so "en-GB" does not match an "en-US"
                // translation. If several translations share a culture, the first one wins.
                Translation translation = this.Translations.Where(x => x.Language.Culture == Thread.CurrentThread.CurrentCulture.Name).FirstOrDefault();
                string translated = translation == null ? null : translation.Translated;

                if ((translated == null) || (translated == "") || (translated == string.Empty))
                        return this.Name;
                    else
                        return translated; 
            }
        }

        /// <summary>
        /// Only es-ES, en-US and tr-TR map to a column here. Any other culture string, including
        /// one for another filled column, returns Name.
        /// </summary>
        public string CounterNameTranslated(string culture) {

            string vTranslated;

            switch (culture) {
                case "es-ES":
                    vTranslated = this.Lang_01_Es_es;
                    break;
                case "en-US":
                    vTranslated = this.Lang_02_EN_us;
                    break;
                case "tr-TR":
                    vTranslated = this.Lang_03_TR_tr;
                    break;
                default:
                    vTranslated = string.Empty;
                    break;
            }

            if ((vTranslated == null) || (vTranslated == "") || (vTranslated == string.Empty))
                return this.Name;
            else
                return vTranslated; 
                
        }


        #endregion

        public bool UseInGroup
        {
            get { return _UseInGroup; }
            set { _UseInGroup = value; }
        }
    }
}
