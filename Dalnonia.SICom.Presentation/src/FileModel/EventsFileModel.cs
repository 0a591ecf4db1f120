/*
 * Describes the XML shape of an exported event list. The equipment's name, serial and identifier
 * are attributes of the root element, and the events are child elements.
 */
namespace Dalnonia.SICom.Presentation.FileModel
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// The events (or fault events) of an equipment exported to XML.
    /// </summary>
    [Serializable]
    public class EventsFileModel
    {
        [XmlAttribute]
        public string EquipmentName { get; set; }

        [XmlAttribute]
        public string Serial { get; set; }

        [XmlAttribute]
        public string Identifier { get; set; }

        /// <summary>
        /// Without an XmlElement attribute, XmlSerializer writes Events as a wrapper element
        /// holding one EventFileModel element per item.
        /// </summary>
        public List<EventFileModel> Events { get; set; }
    }

    /// <summary>
    /// One exported event.
    /// </summary>
    [Serializable]
    public class EventFileModel
    {
        public int Id { get; set; }

        /// <summary>
        /// XmlElement renames these properties in the XML: EventTime is written as Date, EventState
        /// as State, and EventDescription as Event.
        /// </summary>
        [XmlElement(ElementName = "Date")]
        public string EventTime { get; set; }

        [XmlElement(ElementName = "State")]
        public string EventState { get; set; }

        [XmlElement(ElementName = "Event")]
        public string EventDescription { get; set; }

        public string Function { get; set; }

        public string Measure { get; set; }
    }
}
