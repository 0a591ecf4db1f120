/*
 * Defines the event argument types the agents raise: CompletedAgentEventArgs carries a reply or
 * its parsed values, ErrorAgentEventArgs carries a failure, and InfoAgentEventArgs carries a plain
 * message. Each constructor fills only its own subset of properties. The rest keep their defaults
 * (null, false, DateTime.MinValue or the enum's zero value), so a reader must know which
 * constructor the raiser used.
 */
using System;
using System.Collections.Generic;

namespace Dalnonia.SICom.Infrastructure.Hardware
{
    public class CompletedAgentEventArgs : EventArgs 
    {
        #region Constructors

        public CompletedAgentEventArgs(string response)
        {
            this.Response = response;
        }

        /// <summary>
        /// AgentModbus calls this with a null response when a request needs no reply, so Response,
        /// ResponseList and CommandName are all null in that case.
        /// </summary>
        public CompletedAgentEventArgs(string response, string observation)
        {
            this.Response = response;
            this.Observation = observation;
        }

        public CompletedAgentEventArgs(List<object> response, bool error, string observation, DateTime dateTime)
        {
            this.ResponseList = response;
            this.Error = error;
            this.Observation = observation;
            this.ResponseDateTime = dateTime;
        }

        /// <summary>
        /// Both agents use this overload for parsed replies; when Error is true, the TCP agent
        /// reads the kind of failure from ResponseList[0].
        /// </summary>
        public CompletedAgentEventArgs(List<object> response, bool error, string observation, string commandName, DateTime dateTime)
        {
            this.ResponseList = response;
            this.Error = error;
            this.Observation = observation;
            this.CommandName = commandName;
            this.ResponseDateTime = dateTime;
        }

        /// <summary>
        /// This is the only overload that sets ErrorDescription and ErrorType; with the others,
        /// ErrorType keeps its default value.
        /// </summary>
        public CompletedAgentEventArgs(List<object> response, bool error, string observation, DateTime dateTime, string errorDescription, AgentModbusErrorType errorType)
        {
            this.ResponseList = response;
            this.Error = error;
            this.Observation = observation;
            this.ResponseDateTime = dateTime;

            this.ErrorDescription = errorDescription;
            this.ErrorType = errorType;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Respuesta del equipo
        /// </summary>
        public string Response { get; set; }

        /// <summary>
        /// Respuesta del porte
        /// </summary>
        public List<Object> ResponseList { get; private set; }

        /// <summary>
        /// Indica que existe un error
        /// </summary>
        public bool Error { get; private set; }

        /// <summary>
        /// Observación
        /// </summary>
        public string Observation { get; private set; }

        /// <summary>
        /// Nombre del comando
        /// </summary>
        public string CommandName { get; private set; }

        /// <summary>
        /// Fecha de la respuesta
        /// </summary>
        public DateTime ResponseDateTime { get; private set; }

        /// <summary>
        /// Descripción del error
        /// </summary>
        public string ErrorDescription { get; private set; }

        /// <summary>
        /// Tipo de error
        /// </summary>
        public AgentModbusErrorType ErrorType { get; private set; }
        #endregion
    }

    public class InfoAgentEventArgs : EventArgs
    {
        public InfoAgentEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public class ErrorAgentEventArgs : EventArgs
    {
        /// <summary>
        /// Timeout and TypeError are set independently: the AgentModbus timer reports true with the
        /// Timeout type, but the AgentModbusTCP timer passes false, so TypeError is the reliable
        /// test for a timeout.
        /// </summary>
        public ErrorAgentEventArgs(string message, bool timeout, AgentModbusErrorType typeError)
        {
            this.TypeError = AgentModbusErrorType.None;
            this.Message = message;
            this.Timeout = timeout;
            this.TypeError = typeError;
        }

        public string Message { get; private set; }

        public bool Timeout { get; private set; }

        public AgentModbusErrorType TypeError { get; private set; }
    }
}
