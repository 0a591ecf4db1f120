/*
 * Declares two exception types with the standard four constructors. AgentModbus throws
 * ConfigPortException while building its serial port when a port setting is empty or does not
 * parse.
 */
using System;
using System.Runtime.Serialization;

namespace Dalnonia.SICom.Infrastructure.Hardware
{
    [Serializable]
    public class CommandNotFoundException : Exception
    {
        public CommandNotFoundException() { }
        public CommandNotFoundException(string message) : base(message) { }
        public CommandNotFoundException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Pairs with [Serializable] so the exception can be rebuilt from serialized data.
        /// </summary>
        protected CommandNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class ConfigPortException : Exception
    {
        public ConfigPortException() { }
        public ConfigPortException(string message) : base(message) { }
        public ConfigPortException(string message, Exception inner) : base(message, inner) { }
        protected ConfigPortException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
