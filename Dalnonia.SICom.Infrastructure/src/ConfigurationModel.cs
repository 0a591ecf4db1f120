/*
 * Holds the port, logging and speed settings that AppConfigurationService reads and writes, plus
 * an event-args type that carries one such model. DefaultInternalRepository, Company and Cloud are
 * not loaded or saved there, so they keep whatever the caller assigns.
 */
namespace Dalnonia.SICom.Infrastructure
{
  #region using

  using System;

  #endregion


  /// <summary>
  /// Represents the data for a configuration event
  /// </summary>
  public class ConfigurationEventArgs : EventArgs
  {
    public ConfigurationEventArgs(ConfigurationModel configurationModel)
    {
      this.Configuration = configurationModel;
    }

    public ConfigurationModel Configuration { get; private set; }

  }

  /// <summary>
  /// Represents the necesary configuration for use into the application
  /// </summary>
  public class ConfigurationModel
  {
    public String DefaultLanguage { get; set; }

    public String DefaultDataBits { get; set; }

    public String DefaultParity { get; set; }

    public String DefaultStopBits { get; set; }

    public String DefaultFlow { get; set; }

    public String DefaultTimeOut { get; set; }

    public String DefaultAddress { get; set; }

    /// <summary>
    /// Leading comma, then parity, data bits, stop bits, flow, timeout; for example
    /// "N","8","1","0","500" gives ",N,8,1,0,500". Null parts become empty, so a fresh model yields
    /// ",,,,,", and DefaultAddress is left out.
    /// </summary>
    public String PortConfig
    {
      get
      {
        return "," + this.DefaultParity + "," + this.DefaultDataBits + "," + this.DefaultStopBits
               + "," + this.DefaultFlow + "," + this.DefaultTimeOut;
      }
    }

    public bool EnabledLog { get; set; }

    public String PathLog { get; set; }

    public Guid Flavour { get; set; }

    public String DefaultInternalRepository { get; set; }

    public String Company { get; set; }

    public bool Cloud { get; set; }

    public int DefaultSpeedMeasurements { get; set; }

    public int DefaultSpeedCounters { get; set; }

    public int DefaultSpeedStates { get; set; }



    public ConfigurationModel()
    {

    }
  }
}
