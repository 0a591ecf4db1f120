/*
 * Wraps the value list returned by a maneuver command, together with an error type and a change
 * flag.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    using System;
    using System.Collections.Generic;
    using Dalnonia.SICom.Infrastructure.Hardware;

    public class CommandResponseManeuver
    {
        /// <summary>
        /// Throws on a null list. With error set, only ErrorType is stored; without error, a
        /// non-empty list is kept and an empty one leaves DataResponse null. errorDescription is
        /// not stored, and IsChange starts true in every case.
        /// </summary>
        public CommandResponseManeuver(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType)
        {
            if (dataResponse == null)
                throw new ArgumentNullException("dataResponse");
            this.IsChange = true;
            if (error)
                this.ErrorType = errorType;
            else
                if (dataResponse.Count > 0)
                    this.DataResponse = dataResponse;
                else
                    dataResponse = null;
        }

        public List<object> DataResponse { get; set; }

        public bool IsChange { get; private set; }

        public AgentModbusErrorType ErrorType { get; set; }

        /// <summary>
        /// Ignores null. Any non-null list, even an empty one, replaces DataResponse and sets
        /// IsChange.
        /// </summary>
        public void Update(List<object> dataResponse)
        {
            if (dataResponse != null)
            {
                this.DataResponse = dataResponse;
                this.IsChange = true;
            }
        }
    }
}
