/*
 * Holds a counter read whose value may be a uint, a 64-bit integer or a float. The constructor
 * picks the kind from the runtime type of the first list element and sets IsBigCounter or
 * IsFloatCounter, and those flags later steer Update to the matching private update method. Each
 * update parses the first element again, stores it in the matching nullable value and sets
 * IsChange to whether that value differs from before. CounterText formats whichever value is
 * active, using Decimals when set and a dash when there is no value.
 */
#region using

using System;
using System.Collections.Generic;
using Dalnonia.SICom.Infrastructure.Hardware;

#endregion

namespace Dalnonia.SICom.App.Engine.Dto
{
    public class CommandResponseCounter
    {
        #region Constructors and Destructors

        /// <summary>
        /// A null list throws even when error is true. IsChange starts true, so the first read
        /// always counts as a change.
        /// </summary>
        public CommandResponseCounter(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType)
        {
            if (dataResponse == null)
                throw new ArgumentNullException("dataResponse");

            IsChange = true;
            if (!error)
            {
                if (dataResponse.Count > 0)
                {
                    // The type test is on the boxed element itself. An int or double first element
                    // therefore matches none of the three branches, leaves all values null with
                    // both flags false, and makes later updates take the uint path.
                    if (dataResponse[0] is uint)
                    {
                        IsBigCounter = false;
                        IsFloatCounter = false;
                        uint valor = 0;
                        // Parsing the element's own text reads back the boxed uint, so this branch
                        // stores that value.
                        if (uint.TryParse(dataResponse[0].ToString(), out valor))
                            Counter = valor;
                        else
                            Counter = null;
                    }
                    else if (dataResponse[0] is Int64)
                    {
                        IsBigCounter = true;
                        IsFloatCounter = false;
                        Int64 valor2 = 0;
                        if (Int64.TryParse(dataResponse[0].ToString(), out valor2))
                            BigCounter = valor2;
                        else
                            BigCounter = null;
                    }
                    else if (dataResponse[0] is float)
                    {
                        IsBigCounter = false;
                        IsFloatCounter = true;
                        float valor2 = 0;
                        if (float.TryParse(dataResponse[0].ToString(), out valor2))
                            FloatCounter = valor2;
                        else
                            FloatCounter = null;
                    }
                }
                else
                {
                    // An empty successful read clears all three values and leaves both kind flags
                    // false.
                    Counter = null;
                    BigCounter = null;
                    FloatCounter = null;
                }
            }
            else
            {
                // On error every value stays null and the error details are kept for display.
                Counter = null;
                BigCounter = null;
                FloatCounter = null;
                ErrorDescription = errorDescription;
                ErrorType = errorType;
            }
        }
        #endregion

        #region Properties

        public uint? Counter { get; private set; }

        public Int64? BigCounter { get; private set; }

        public float? FloatCounter { get; private set; }

        /// <summary>
        /// Order matters here. When Decimals is set and Counter has a value, the uint is formatted
        /// as a float with that many places before the big or float kinds are looked at. For
        /// example, Counter 1234 with Decimals 2 gives "1,234.00" under an English culture.
        /// </summary>
        public string CounterText
        {
            get
            {
                if (Decimals != null)
                    if (Counter != null)
                        return ((float)Counter).ToString("N" + Decimals).Trim();
                // A big counter ignores Decimals and prints its plain digits, for example
                // 9876543210.
                if (IsBigCounter)
                {
                    if (BigCounter != null)
                        return BigCounter.ToString().Trim();
                    return "-";
                }

                // For a float counter, Decimals selects the N format, so 3.14159 with Decimals 2
                // gives "3.14". Without Decimals the default float text is used.
                if (IsFloatCounter)
                {
                    if (FloatCounter != null)
                        if (Decimals != null)
                            return ((float)FloatCounter).ToString("N" + Decimals).Trim();

                    if (FloatCounter != null)
                        return FloatCounter.ToString().Trim();
                    return "-";
                }


                if (Counter != null)
                    return Counter.ToString().Trim();


                return "-";
            }
        }
        #endregion

        #region Public Members

        public string Unit { get; set; }

        /// <summary>
        /// Number of decimal places appended to the N format string; null means the default text is
        /// shown.
        /// </summary>
        public int? Decimals { get; set; }

        public bool IsChange { get; private set; }

        public bool IsBigCounter { get; private set; }

        public bool IsFloatCounter { get; private set; }

        #region Error

        public string ErrorDescription { get; set; }

        public AgentModbusErrorType ErrorType { get; set; }

        #endregion
        /// <summary>
        /// The kind chosen at construction never changes, so a later value of another type is still
        /// parsed by the path of the original kind.
        /// </summary>
        public void Update(List<object> dataResponse)
        {
            if (IsBigCounter)
                UpdateBigCounter(dataResponse);
            else if (IsFloatCounter)
                UpdateFloatCounter(dataResponse);
            else
                UpdateCounter(dataResponse);
        }

        /// <summary>
        /// Parses the first element as text. An equal value sets IsChange false, a new value is
        /// stored, and unparsable or empty input sets the value to null with IsChange true. A null
        /// list clears a present value, or reports no change when the value was already null.
        /// </summary>
        private void UpdateBigCounter(List<object> dataResponse)
        {
            if (dataResponse != null)
            {
                Int64 valor = 0;
                if (dataResponse.Count > 0)
                {
                    if (Int64.TryParse(dataResponse[0].ToString(), out valor))
                    {
                        // valor is lifted to a nullable Int64 for this comparison, so a stored
                        // null always differs and the first parsed value counts as a change.
                        if (valor != BigCounter)
                        {
                            IsChange = true;
                            BigCounter = valor;
                        }
                        else
                        {
                            IsChange = false;
                        }
                    }
                    else
                    {
                        IsChange = true;
                        BigCounter = null;
                    }
                }
                else
                {
                    IsChange = true;
                    BigCounter = null;
                }
            }
            else
            {
                if (BigCounter != null)
                {
                    IsChange = true;
                    BigCounter = null;
                }
                else
                {
                    IsChange = false;
                }
            }
        }

        /// <summary>
        /// Same rules as UpdateBigCounter, applied to FloatCounter with float parsing; a text such
        /// as "abc" fails to parse and sets the value to null.
        /// </summary>
        private void UpdateFloatCounter(List<object> dataResponse)
        {
            if (dataResponse != null)
            {
                float valor = 0;
                if (dataResponse.Count > 0)
                {
                    if (float.TryParse(dataResponse[0].ToString(), out valor))
                    {
                        if (valor != FloatCounter)
                        {
                            IsChange = true;
                            FloatCounter = valor;
                        }
                        else
                        {
                            IsChange = false;
                        }
                    }
                    else
                    {
                        IsChange = true;
                        FloatCounter = null;
                    }
                }
                else
                {
                    IsChange = true;
                    FloatCounter = null;
                }
            }
            else
            {
                if (FloatCounter != null)
                {
                    IsChange = true;
                    FloatCounter = null;
                }
                else
                {
                    IsChange = false;
                }
            }
        }

        /// <summary>
        /// Same rules for the uint Counter. A negative text such as "-5" fails uint parsing, so
        /// Counter becomes null and IsChange becomes true.
        /// </summary>
        private void UpdateCounter(List<object> dataResponse)
        {
            if (dataResponse != null)
            {
                uint valor = 0;
                if (dataResponse.Count > 0)
                {
                    if (uint.TryParse(dataResponse[0].ToString(), out valor))
                    {
                        if (valor != Counter)
                        {
                            IsChange = true;
                            Counter = valor;
                        }
                        else
                        {
                            IsChange = false;
                        }
                    }
                    else
                    {
                        IsChange = true;
                        Counter = null;
                    }
                }
                else
                {
                    IsChange = true;
                    Counter = null;
                }
            }
            else
            {
                if (Counter != null)
                {
                    IsChange = true;
                    Counter = null;
                }
                else
                {
                    IsChange = false;
                }
            }
        }
        #endregion
    }
}
