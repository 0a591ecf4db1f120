namespace Dalnonia.SICom.Infrastructure
{

    /// <summary>
    /// This class provides a model of the configuration parameters.
    /// </summary>
    public class ConfigurationModel
    {
        /// <summary>
        /// Gets or sets the name of the Flavour
        /// </summary>
        public Flavours Flavour { get; set; }

        /// <summary>
        /// Gets or sets the buffer size to cache the data.
        /// </summary>
        /// <value>The size of the buffer.</value>
        public int BufferSize { get; set; }

        /// <summary>
        /// Gets or sets the default language.
        /// </summary>
        /// <value>The default language.</value>
        public string DefaultLanguage { get; set; }

        /// <summary>
        /// Gets or sets the default Delta
        /// </summary>
        public double DefaultDelta { get; set; }

        /// <summary>
        ///  Gets or sets the Optional Demmand Processor
        /// </summary>
        public string DemandOption { get; set; }

        /// <summary>
        ///  Gets or sets the Optional Universal Compressor
        /// </summary>
        public string UCOption { get; set; }
        
        /// <summary>
        /// Gets or sets the RFNexus for SOE
        /// </summary>
        public string RfNexus { get; set; }

        /// <summary>
        /// Gets or sets the optional Rate
        /// </summary>
        public string RateOption { get; set; }

        /// <summary>
        /// Gets or sets the optional Oscillography
        /// </summary>
        public string OscilloOption { get; set; }

        /// <summary>
        /// Gets or sets the optional digital IO
        /// </summary>
        public string DigitalIOOption { get; set; }

        /// <summary>
        /// Gets or sets the optional analog IO
        /// </summary>
        public string AnalogIOOption { get; set; }

        /// <summary>
        ///  Gets or sets the Optional CDC-DNP/vIEDIO
        /// </summary>
        public string CdcVIEOption { get; set; }

        /// <summary>
        ///  Gets or sets the Optional SOE
        /// </summary>
        public string SOEOption { get; set; }

        /// <summary>
        ///  Gets or sets the Optional SOEDCC
        /// </summary>
        public string SOEDCCOption { get; set; }

        /// <summary>
        ///  Gets or sets the isRelay
        /// </summary>
        public bool IsRelay { get; set; }

        /// <summary>
        ///  Gets or sets the isSicomM
        /// </summary>
        public bool IsSicomM { get; set; }

        /// <summary>
        ///  Gets or sets the isSicomN or SicomS
        /// </summary>
        public bool IsSicomNorS { get; set; }

        /// <summary>
        ///  Gets or sets the isSicomS
        /// </summary>
        public bool IsSicomS { get; set; }
    }
}
