using System;
using System.Linq;
using Dalnonia.SICom.Presentation.Core;


namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Holds twelve selectable transmission causes as one bit value: each cause owns a power of two
    /// from 1 (PERCYC) to 2048 (REQCO2), so the valid total range is 0 to 4095.
    /// </summary>
    public class COTSelectorViewModel:ViewModelBase
    {
        #region ATRIBUTOS PRIVADOS

        //Atributos de ENABLED
        private bool _IsEnabledPERCYC;
        private bool _IsEnabledBACK;
        private bool _IsEnabledSPONT;
        private bool _IsEnabledREQ;
        private bool _IsEnabledINROGEN;
        private bool _IsEnabledREQCOGEN;
        private bool _IsEnabledINRO1;
        private bool _IsEnabledINRO2;
        private bool _IsEnabledINRO3;
        private bool _IsEnabledINRO4;
        private bool _IsEnabledREQCO1;
        private bool _IsEnabledREQCO2;

        //Atributos de ACTIVO
        private bool _IsSelectedPERCYC;
        private bool _IsSelectedBACK;
        private bool _IsSelectedSPONT;
        private bool _IsSelectedREQ;
        private bool _IsSelectedINROGEN;
        private bool _IsSelectedREQCOGEN;
        private bool _IsSelectedINRO1;
        private bool _IsSelectedINRO2;
        private bool _IsSelectedINRO3;
        private bool _IsSelectedINRO4;
        private bool _IsSelectedREQCO1;
        private bool _IsSelectedREQCO2;       
        private int[] _ByteValues;
        private int _Value;
        private int? _COTTotalValue = 0;
        #endregion

        /// <summary>
        /// Constructor COTSelectorViewModel que dado un selectedTypeValue y un selectedCot
        /// habilita y activa la/s tarjeta/s correspondiente/s
        /// </summary>
        /// <param name="selectedTypeValue">Valor del tipo</param>
        /// <param name="selectedCot">Valor del COT que queremos cargar</param>
        public COTSelectorViewModel(int selectedTypeValue, int? selectedCot)
        {
            // The loaded value is decoded into selections by LoadCOTFinalValue, which resets the
            // total to zero and rebuilds it through the IsSelected setters; a null loads as 0, with
            // no cause selected.
            _COTTotalValue = selectedCot;
            //Carga el valor que nos viene por parámetro y lo transforma en tarjetas activadas o no.
            LoadCOTFinalValue();

            // Enabling only controls which cards the user may toggle; bits already set by the
            // loaded value stay selected even when their card is not enabled for this type.
            switch (selectedTypeValue)
            {
                // Single and double point types allow background, spontaneous, request and all
                // interrogation causes, but not periodic or counter causes.
                case ((int)SICom.App.Engine.Dto.DataType.DataTypes.M_SP_NA_1):
                case ((int)SICom.App.Engine.Dto.DataType.DataTypes.M_DP_NA_1):

                    IsEnabledBACK = true;
                    IsEnabledSPONT = true;
                    IsEnabledREQ = true;
                    IsEnabledINROGEN = true;
                    IsEnabledINRO1 = true;
                    IsEnabledINRO2 = true;
                    IsEnabledINRO3 = true;
                    IsEnabledINRO4 = true;
                    break;
                // Integrated totals types only allow the counter interrogation causes.
                case ((int)SICom.App.Engine.Dto.DataType.DataTypes.M_IT_NA_1):
                case ((int)SICom.App.Engine.Dto.DataType.DataTypes.M_IT_TB_1):

                    IsEnabledREQCOGEN = true;
                    IsEnabledREQCO1 = true;
                    IsEnabledREQCO2 = true;
                    break;
                    // Selección de COT para las primitivas de M_ME_..._1
                case ((int)SICom.App.Engine.Dto.DataType.DataTypes.M_ME_TD_1):
                case ((int)SICom.App.Engine.Dto.DataType.DataTypes.M_ME_TE_1):
                case ((int)SICom.App.Engine.Dto.DataType.DataTypes.M_ME_TF_1):
                    IsEnabledSPONT = true;
                    IsEnabledREQ = true;
                    break;
                case ((int)SICom.App.Engine.Dto.DataType.DataTypes.M_ME_NA_1):
                case ((int)SICom.App.Engine.Dto.DataType.DataTypes.M_ME_NB_1):
                case ((int)SICom.App.Engine.Dto.DataType.DataTypes.M_ME_NC_1):
                    IsEnabledPERCYC = true;
                    IsEnabledBACK = true;
                    IsEnabledSPONT = true;
                    IsEnabledREQ = true;
                    IsEnabledINROGEN = true;
                    IsEnabledINRO1 = true;
                    IsEnabledINRO2 = true;
                    IsEnabledINRO3 = true;
                    IsEnabledINRO4 = true;
                    break;
                // Time-tagged point types allow only spontaneous and request causes.
                case ((int)SICom.App.Engine.Dto.DataType.DataTypes.M_SP_TB_1):
                case ((int)SICom.App.Engine.Dto.DataType.DataTypes.M_DP_TB_1):
                    IsEnabledSPONT = true;
                    IsEnabledREQ = true;
                    break;
                // Any other type leaves every card disabled.
                default:
                    break;
            }
        }

        #region ENABLED

        /// <summary>
        /// Habilitar o deshabilitar tarjeta
        /// </summary>
        public bool IsEnabledPERCYC
        {
            get { return _IsEnabledPERCYC; }
            set { _IsEnabledPERCYC = value; }
        }

        /// <summary>
        /// Habilitar o deshabilitar tarjeta
        /// </summary>
        public bool IsEnabledBACK
        {
            get { return _IsEnabledBACK; }
            set { _IsEnabledBACK = value; }
        }

        /// <summary>
        /// Habilitar o deshabilitar tarjeta
        /// </summary>
        public bool IsEnabledSPONT
        {
            get { return _IsEnabledSPONT; }
            set { _IsEnabledSPONT = value; }
        }

        /// <summary>
        /// Habilitar o deshabilitar tarjeta
        /// </summary>
        public bool IsEnabledREQ
        {
            get { return _IsEnabledREQ; }
            set { _IsEnabledREQ = value; }
        }

        /// <summary>
        /// Habilitar o deshabilitar tarjeta
        /// </summary>
        public bool IsEnabledINROGEN
        {
            get { return _IsEnabledINROGEN; }
            set { _IsEnabledINROGEN = value; }
        }

        /// <summary>
        /// Habilitar o deshabilitar tarjeta
        /// </summary>
        public bool IsEnabledREQCOGEN
        {
            get { return _IsEnabledREQCOGEN; }
            set { _IsEnabledREQCOGEN = value; }
        }

        /// <summary>
        /// Habilitar o deshabilitar tarjeta
        /// </summary>
        public bool IsEnabledINRO1
        {
            get { return _IsEnabledINRO1; }
            set { _IsEnabledINRO1 = value; }
        }

        /// <summary>
        /// Habilitar o deshabilitar tarjeta
        /// </summary>
        public bool IsEnabledINRO2
        {
            get { return _IsEnabledINRO2; }
            set { _IsEnabledINRO2 = value; }
        }

        /// <summary>
        /// Habilitar o deshabilitar tarjeta
        /// </summary>
        public bool IsEnabledINRO3
        {
            get { return _IsEnabledINRO3; }
            set { _IsEnabledINRO3 = value; }
        }


        /// <summary>
        /// Habilitar o deshabilitar tarjeta
        /// </summary>
        public bool IsEnabledINRO4
        {
            get { return _IsEnabledINRO4; }
            set { _IsEnabledINRO4 = value; }
        }

        /// <summary>
        /// Habilitar o deshabilitar tarjeta
        /// </summary>
        public bool IsEnabledREQCO1
        {
            get { return _IsEnabledREQCO1; }
            set { _IsEnabledREQCO1 = value; }
        }

        /// <summary>
        /// Habilitar o deshabilitar tarjeta
        /// </summary>
        public bool IsEnabledREQCO2
        {
            get { return _IsEnabledREQCO2; }
            set { _IsEnabledREQCO2 = value; }
        }
        #endregion

        #region ACTIVO

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public bool IsSelectedPERCYC
        {
            get { return _IsSelectedPERCYC; }
            set
            {
                // Each setter adds or subtracts its own bit weight only when its selection really
                // changes, so setting the same value twice leaves the total as it is.
                if (value == _IsSelectedPERCYC) return;
                if (value)
                    _COTTotalValue += 1;
                else
                    if(_COTTotalValue !=0)
                        _COTTotalValue -= 1;
                // The combination text is refreshed after every toggle so the bound summary stays
                // in step with the selection.
                _IsSelectedPERCYC = value;
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public bool IsSelectedBACK
        {
            get { return _IsSelectedBACK; }
            set
            {
                // Weight 2 corresponds to element 10 of the bit array in LoadCOTFinalValue.
                if (value == _IsSelectedBACK) return;
                if (value)
                    _COTTotalValue += 2;
                else
                    if (_COTTotalValue != 0)
                        _COTTotalValue -= 2;
                _IsSelectedBACK = value;
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public bool IsSelectedSPONT
        {
            get { return _IsSelectedSPONT; }
            set
            {
                // Weight 4 corresponds to element 9 of the bit array.
                if (value == _IsSelectedSPONT) return;
                if (value)
                    _COTTotalValue += 4;
                else
                    if (_COTTotalValue != 0)
                        _COTTotalValue -= 4;
                _IsSelectedSPONT = value;
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public bool IsSelectedREQ
        {
            get { return _IsSelectedREQ; }
            set
            {
                // Weight 8 corresponds to element 8 of the bit array.
                if (value == _IsSelectedREQ) return;
                if (value)
                    _COTTotalValue += 8;
                else
                    if (_COTTotalValue != 0)
                        _COTTotalValue -= 8;
                _IsSelectedREQ = value;
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public bool IsSelectedINROGEN
        {
            get { return _IsSelectedINROGEN; }
            set
            {
                // Weight 16 corresponds to element 7 of the bit array.
                if (value == _IsSelectedINROGEN) return;
                if (value)
                    _COTTotalValue += 16;
                else
                    if (_COTTotalValue != 0)
                        _COTTotalValue -= 16;
                _IsSelectedINROGEN = value;
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public bool IsSelectedREQCOGEN
        {
            get { return _IsSelectedREQCOGEN; }
            set
            {
                // Weight 32 corresponds to element 6 of the bit array.
                if (value == _IsSelectedREQCOGEN) return;
                if (value)
                    _COTTotalValue += 32;
                else
                    if (_COTTotalValue != 0)
                        _COTTotalValue -= 32;
                _IsSelectedREQCOGEN = value;
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public bool IsSelectedINRO1
        {
            get { return _IsSelectedINRO1; }
            set
            {
                // Weight 64 corresponds to element 5 of the bit array.
                if (value == _IsSelectedINRO1) return;
                if (value)
                    _COTTotalValue += 64;
                else
                    if (_COTTotalValue != 0)
                        _COTTotalValue -= 64;
                _IsSelectedINRO1 = value;
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public bool IsSelectedINRO2
        {
            get { return _IsSelectedINRO2; }
            set
            {
                // Weight 128 corresponds to element 4 of the bit array.
                if (value == _IsSelectedINRO2) return;
                if (value)
                    _COTTotalValue += 128;
                else
                    if (_COTTotalValue != 0)
                        _COTTotalValue -= 128;
                _IsSelectedINRO2 = value;
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public bool IsSelectedINRO3
        {
            get { return _IsSelectedINRO3; }
            set
            {
                // Weight 256 corresponds to element 3 of the bit array.
                if (value == _IsSelectedINRO3) return;
                if (value)
                    _COTTotalValue += 256;
                else
                    if (_COTTotalValue != 0)
                        _COTTotalValue -= 256;
                _IsSelectedINRO3 = value;
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public bool IsSelectedINRO4
        {
            get { return _IsSelectedINRO4; }
            set
            {
                // Weight 512 corresponds to element 2 of the bit array.
                if (value == _IsSelectedINRO4) return;
                if (value)
                    _COTTotalValue += 512;
                else
                    if (_COTTotalValue != 0)
                        _COTTotalValue -= 512;
                _IsSelectedINRO4 = value;
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public bool IsSelectedREQCO1
        {
            get { return _IsSelectedREQCO1; }
            set
            {
                // Weight 1024 corresponds to element 1 of the bit array.
                if (value == _IsSelectedREQCO1) return;
                if (value)
                    _COTTotalValue += 1024;
                else
                    if (_COTTotalValue != 0)
                        _COTTotalValue -= 1024;
                _IsSelectedREQCO1 = value;
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public bool IsSelectedREQCO2
        {
            get { return _IsSelectedREQCO2; }
            set
            {
                // Weight 2048 is the highest bit and corresponds to element 0 of the bit array.
                if (value == _IsSelectedREQCO2) return;
                if (value)
                    _COTTotalValue += 2048;
                else
                    if (_COTTotalValue != 0)
                        _COTTotalValue -= 2048;
                _IsSelectedREQCO2 = value;
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }


        #endregion
       
        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public int? COTTotalValue
        {
            get { return _COTTotalValue; }
            set { _COTTotalValue = value; }
        }

        /// <summary>
        /// Propiedad necesaria para la funcionalidad de las slectiondev
        /// </summary>
        public string SelectedCOTCombination
        {
            // Builds a display string of the cause numbers in bit order, not numeric order; with
            // PERCYC and SPONT selected it yields " 1 | 3 |", and with nothing selected an empty
            // string.
            get
            {
                string selcot = "";

                if (IsSelectedPERCYC) { selcot += " 1 |"; }
                if (IsSelectedBACK) { selcot += " 2 |"; }
                if (IsSelectedSPONT) { selcot += " 3 |"; }
                if (IsSelectedREQ) { selcot += " 5 |"; }
                if (IsSelectedINROGEN) { selcot += " 20 |"; }
                if (IsSelectedREQCOGEN) { selcot += " 37 |"; }
                if (IsSelectedINRO1) { selcot += " 21 |"; }
                if (IsSelectedINRO2) { selcot += " 22 |"; }
                if (IsSelectedINRO3) { selcot += " 23 |"; }
                if (IsSelectedINRO4) { selcot += " 24 |"; }
                if (IsSelectedREQCO1) { selcot += " 38 |"; }
                if (IsSelectedREQCO2) { selcot += " 39 |"; }

                return selcot;
            }
            // The assigned value is ignored; setting only forces the view to re-read the getter.
            set
            {
                RaisePropertyChanged("SelectedCOTCombination");
            }
        }


        /// <summary>
        /// Funcionalidad agregada para la pantalla Programación de periodos
        /// Obtiene el valor final del COT a partir de el total
        /// </summary>
        /// <returns></returns>
        public int[] GetCOTFinalValue()
        {
            // Returns the total as 12 binary digits, most significant first; a total of 5 gives
            // 000000000101. The total must not be null.
            _ByteValues = new int[12];
            string binaryValue = Convert.ToString(_COTTotalValue.Value, 2);

            for (int i = 0; i < _ByteValues.Length; i++)
            {
                // Leading positions are zero-filled so the last digit always lands at index 11.
                if (i < (_ByteValues.Length - binaryValue.Length))
                {
                    _ByteValues[i] = 0;
                }
                else
                {
                    _ByteValues[i] = Int32.Parse(binaryValue[i - (_ByteValues.Length - binaryValue.Length)].ToString());
                }
            }

            return _ByteValues;
        }

        /// <summary>
        /// Carga el valor final del COT recuperado en BD en la interfaz para mostrarlo a su usuario
        /// con los checkbox correspondientes
        /// Funcionalidad utilizada inicialmente para la pantalla de Programación de periodos.
        /// </summary>
        public void LoadCOTFinalValue()
        {

            // Element 0 holds the highest bit (REQCO2) and element 11 the lowest (PERCYC).
            _ByteValues = new int[12]; //array de bits que muestra las tarjetas activadas/desactivadas en la consola


            // The total is read before being reset, because the setters called below add their
            // weights back onto it. Only its twelve cause bits are read; a relay's 16-bit COT
            // register may hold higher bits, which no cause card stands for.
            string binaryValue = Convert.ToString(_COTTotalValue.GetValueOrDefault() & 0xFFF, 2); //Lo transforma a base 2 

            //Force string to be 12 chars long
            _COTTotalValue = 0;
            // Pads to exactly 12 digits; the twelve bits read above never give more.
            while (binaryValue.Count() != 12)
                binaryValue = "0" + binaryValue;

            //Byte array for bit filters
            //order is 0 to 11
            for (int i = 0; i <= 11; i++)
            {
                // Example: a stored total of 6 pads to 000000000110, setting elements 9 and 10,
                // which select SPONT and BACK and rebuild the total as 4 + 2 = 6.
                if (binaryValue[i] == '1') { _ByteValues[i] = 1; }
                else { _ByteValues[i] = 0; }
            }

            // Byte 12 (PERCYC)
            if (_ByteValues[11] == 1) { IsSelectedPERCYC = true; }

            // Byte 11 (BACK)
            if (_ByteValues[10] == 1) { IsSelectedBACK = true; }

            // Byte 10 (SPONT)
            if (_ByteValues[9] == 1) { IsSelectedSPONT = true; }

            //Byte 9 (REQ)
            if (_ByteValues[8] == 1) { IsSelectedREQ = true; }

            // Byte 8 (INROGEN)
            if (_ByteValues[7] == 1) { IsSelectedINROGEN = true; }

            // Byte 7 (REQCOGEN)
            if (_ByteValues[6] == 1) { IsSelectedREQCOGEN = true; }

            // Byte 6 (INRO1)
            if (_ByteValues[5] == 1) { IsSelectedINRO1 = true; }

            // Byte 5 (INRO2)
            if (_ByteValues[4] == 1) { IsSelectedINRO2 = true; }

            // Byte 4 (INRO3)
            if (_ByteValues[3] == 1) { IsSelectedINRO3 = true; }

            // Byte 3 (INRO4)
            if (_ByteValues[2] == 1) { IsSelectedINRO4 = true; }

            // Byte 2 (REQCO1)
            if (_ByteValues[1] == 1) { IsSelectedREQCO1 = true; }

            // Byte 1 (REQCO2)
            if (_ByteValues[0] == 1) { IsSelectedREQCO2 = true; }
        }
    }
}
