/*
 * Holds a state value read from a device. The value is kept as a signed int when the first
 * element's text parses as int, and as a uint when only uint parsing succeeds; ISuState tells
 * which of the two applies. CommandResponseState is built from a list and refreshed by Update,
 * while CommandResponseStateGroupOFF is built from a single nullable float with its Id and
 * refreshed by UpdateOFF. Each update compares the parsed value with the stored one to set
 * IsChange, and error details are kept only when the first read failed.
 */
#region using

using System;
using System.Collections.Generic;
using Dalnonia.SICom.Infrastructure.Hardware;

#endregion

namespace Dalnonia.SICom.App.Engine.Dto
{
    public class CommandResponseStateGroupOFF
    {
        #region Constructors and Destructors

        public CommandResponseStateGroupOFF(float? dataResponse, bool error, int id, string errorDescription, AgentModbusErrorType errorType)
        {
            // A null value throws even when error is true. Id is assigned before the error branch,
            // so it is kept in both cases.
            if (dataResponse == null)
                throw new ArgumentNullException("dataResponse");

            Id = id;

            IsChange = true;
            if (!error)
            {
                int value = 0;
                // Parsing the float's text as int succeeds only for whole numbers within int
                // range: 3 gives State 3, while 2.5 gives null.
                if (int.TryParse(dataResponse.ToString(), out value))
                    State = value;
                else
                    State = null;
            }
            else
            {
                ErrorDescription = errorDescription;
                ErrorType = errorType;
            }
        }
        #endregion

        #region Properties

        public int Id { get; set; }

        public int? State { get; set; }

        public uint? uState { get; set; }

        public bool ISuState { get; set; }

        /// <summary>
        /// Es cierto si hay diferencia entre la señalizacion actual y el que se había anteriormente.
        /// </summary>
        public bool IsChange { get; private set; }

        #region Error

        /// <summary>
        /// Se obtiene el mensaje de error
        /// </summary>
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Se obtiene el tipo de error
        /// </summary>
        public AgentModbusErrorType ErrorType { get; set; }

        #endregion
        #endregion

        /// <summary>
        /// Tries int first, then uint, so "7" updates State and "4000000000" updates uState. This
        /// path changes neither ISuState nor the other field. Unparsable or empty input sets State
        /// to null with IsChange true, and a null list clears only a present State.
        /// </summary>
        public void UpdateOFF(List<object> dataResponse)
        {
            if (dataResponse != null)
            {
                int value = 0;
                uint value2 = 0;
                if (dataResponse.Count > 0)
                {
                    if (int.TryParse(dataResponse[0].ToString(), out value))
                    {
                        if (value != State)
                        {
                            IsChange = true;
                            State = value;
                        }
                        else
                        {
                            IsChange = false;
                        }
                    }
                    else if (uint.TryParse(dataResponse[0].ToString(), out value2))
                    {
                        // value2 is lifted to a nullable uint, so a null uState always counts as a
                        // change.
                        if (value2 != uState)
                        {
                            IsChange = true;
                            uState = value2;
                        }
                        else
                        {
                            IsChange = false;
                        }
                    }
                    else
                    {
                        IsChange = true;
                        State = null;
                    }
                }
                else
                {
                    IsChange = true;
                    State = null;
                }
            }
            else
            {
                if (State != null)
                {
                    IsChange = true;
                    State = null;
                }
                else
                {
                    IsChange = false;
                }
            }
        }


    }

    public class CommandResponseState
    {
        #region Constructors and Destructors

        public CommandResponseState(List<object> dataResponse, bool error, int id, string errorDescription, AgentModbusErrorType errorType)
        {
            if (dataResponse == null)
                throw new ArgumentNullException("dataResponse");

            Id = id;
            IsChange = true;

            // Starts as a signed state. It becomes true only when the first element is too large
            // for int but still fits uint.
            ISuState = false;

            if (!error)
            {
                int value = 0;
                uint value2 = 0;
                if (dataResponse.Count > 0)
                {
                    // The int parse is tried first, so only texts above int range, such as
                    // "3000000000", reach the uint branch. Negative texts stay in State.
                    if (int.TryParse(dataResponse[0].ToString(), out value))
                        State = value;
                    else if (uint.TryParse(dataResponse[0].ToString(), out value2))
                    {
                        uState = value2;
                        ISuState = true;
                    }
                    else
                        State = null;
                }
                else
                {
                    State = null;
                }
            }
            else
            {
                State = null;
                ErrorDescription = errorDescription;
                ErrorType = errorType;
            }
        }
        #endregion

        #region Properties

        public int Id { get; set; }

        public int? State { get; set; }

        public uint? uState { get; set; }

        public bool ISuState { get; set; }

        /// <summary>
        /// Es cierto si hay diferencia entre la señalizacion actual y el que se había anteriormente.
        /// </summary>
        public bool IsChange { get; private set; }

        #region Error

        /// <summary>
        /// Se obtiene el mensaje de error
        /// </summary>
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Se obtiene el tipo de error
        /// </summary>
        public AgentModbusErrorType ErrorType { get; set; }

        #endregion
        #endregion

        #region Public Members

        /// <summary>
        /// Parsed input leaves at most one of State and uState set. Repeating State 5 with "5"
        /// gives IsChange false, but moving between the int and uint kinds always counts as a
        /// change and clears the other field.
        /// </summary>
        public void Update(List<object> dataResponse)
        {
            if (dataResponse != null)
            {
                int value = 0;
                uint value2 = 0;
                if (dataResponse.Count > 0)
                {
                    if (int.TryParse(dataResponse[0].ToString(), out value))
                    {
                        // The uState != null test makes a move from the uint kind back to int a
                        // change, even when State happened to match.
                        if (value != State || uState != null)
                        {
                            IsChange = true;
                            State = value;
                            uState = null;
                        }
                        else
                        {
                            IsChange = false;
                        }

                        ISuState = false;
                    }
                    else if (uint.TryParse(dataResponse[0].ToString(), out value2))
                    {
                        // The State != null test does the same for a move from the int kind to
                        // uint.
                        if (value2 != uState || State != null)
                        {
                            IsChange = true;
                            uState = value2;
                            State = null;
                        }
                        else
                        {
                            IsChange = false;
                        }

                        ISuState = true;

                    }
                    else
                    {
                        // Unparsable or empty input sets only State to null, with IsChange true;
                        // uState and ISuState keep their values.
                        IsChange = true;
                        State = null;
                    }
                }
                else
                {
                    IsChange = true;
                    State = null;
                }
            }
            else
            {
                // A null list checks only State, so a stored uState is kept, and IsChange is false
                // when State is already null.
                if (State != null)
                {
                    IsChange = true;
                    State = null;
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
