using System;
using System.ComponentModel;

namespace Dalnonia.SICom.App.Engine {
    /// <summary>
    /// Event's args of the operation completed of the DogTags
    /// </summary>
    public class DogTagsCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Carries the identified model, equipment, version and baudrate; the error, cancel flag
        /// and state go to AsyncCompletedEventArgs.
        /// </summary>
        public DogTagsCompletedEventArgs(string model, string equipment, int? equipmentVersionId, string baudrate, bool isFinishSuccessful, Exception ex, bool canceled, object state)
            : base(ex, canceled, state) {
            this.Model = model;
            this.Equipment = equipment;
            this.EquipmentVersionId = equipmentVersionId;
            // IsFinishSuccessful is stored apart from the base error, so a run with no exception
            // can still report an unsuccessful finish.
            this.IsFinishSuccessful = isFinishSuccessful;
            this.Baudrate = baudrate;
        }

        /// <summary>
        /// Models of equipment
        /// </summary>
        public string Model { get; private set; }

        /// <summary>
        /// Equipment's name
        /// </summary>
        public string Equipment { get; private set; }

        /// <summary>
        /// Equipment's version Id
        /// </summary>
        public int? EquipmentVersionId { get; private set; }

        /// <summary>
        /// Verify if the operation of dogTags is success
        /// </summary>
        public bool IsFinishSuccessful { get; private set; }

        /// <summary>
        /// Select the actual baudrate 
        /// </summary>
        public string Baudrate { get; private set; }
    }

    /// <summary>
    /// Event's args of the error of the operation of the DogTags
    /// </summary>
    public class DogTagsErrorEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Adds no members; the error, cancel flag and state are held by AsyncCompletedEventArgs.
        /// </summary>
        public DogTagsErrorEventArgs(Exception ex, bool canceled, object state)
            : base(ex, canceled, state) {
        }
    }
}
