/*
 * Fills a caller-supplied ConfigurationModel from the application's generated Settings class and
 * writes it back. The constructor stores the model and loads into it at once, so the caller's
 * object is changed in place and shared with this service. SaveConfig later copies the model's
 * current values into a new Settings instance and persists them. Strings pass through unchanged,
 * the log flag is stored as "0"/"1", the speeds as decimal text and Flavour as GUID text, so a
 * saved value parses back to the same value on the next load.
 */
namespace Dalnonia.SICom.Infrastructure
{
  #region using

  using System;
  using System.Configuration;

  #endregion


	/// <summary>
	/// Module that provides de user settings
	/// </summary>
	public class AppConfigurationService
	{
		/// <summary>
		/// Any parse failure in LoadConfig escapes from here, so a malformed stored setting makes
		/// construction fail; a null model fails at the first assignment in LoadConfig.
		/// </summary>
		public AppConfigurationService(string appName, ConfigurationModel configurationModel)
		{
			try
			{
				this.ModelConfiguration = configurationModel;
				
				ConfigurationManager.OpenExeConfiguration(appName);
				
				this.LoadConfig();
			} catch (Exception) {				
				
				throw;
			}			
		}
		
		
		//Variables & Properties		
		private ConfigurationModel _ConfigurationModel;
		
		public ConfigurationModel ModelConfiguration {
			
			get { return _ConfigurationModel; }
			
			set { _ConfigurationModel = value;}
		}
		
		//Methods
		
		
		/// <summary>
		/// Load the application configurations
		/// </summary>		
		private void LoadConfig()
		{
			try {
				
				Infrastructure.Configuration.Properties.Settings config = new Infrastructure.Configuration.Properties.Settings();
				
				// Guid.Parse throws FormatException on anything that is not GUID text, including
				// an empty setting, so the stored Flavour must hold a valid GUID.
				this._ConfigurationModel.Flavour = Guid.Parse(config.Flavour);
				
				this._ConfigurationModel.DefaultLanguage = config.DefaultLanguage;
				this._ConfigurationModel.DefaultDataBits = config.DefaultDataBits;
				this._ConfigurationModel.DefaultParity = config.DefaultParity;
				this._ConfigurationModel.DefaultStopBits = config.DefaultStopBits;
				this._ConfigurationModel.DefaultFlow = config.DefaultFlow;
				this._ConfigurationModel.DefaultTimeOut = config.DefaultTimeOut;
				this._ConfigurationModel.DefaultAddress = config.DefaultAdress;
				
				// Only the exact string "0" disables logging; "1", an empty string or any other
				// text such as "false" turns it on.
				if (config.DefaultEnableLog == "0") {
					this._ConfigurationModel.EnabledLog = false;
				}
				else {
					this._ConfigurationModel.EnabledLog = true;
				}
				this._ConfigurationModel.PathLog = config.DefaultPathLog;
				
				// int.Parse throws on empty or non-numeric text and on values outside the int
				// range; for example "250" becomes 250.
				this._ConfigurationModel.DefaultSpeedMeasurements = int.Parse(config.DefaultSpeedMeasurements);
				this._ConfigurationModel.DefaultSpeedCounters = int.Parse(config.DefaultSpeedCounters);
				this._ConfigurationModel.DefaultSpeedStates = int.Parse(config.DefaultSpeedStates);
			} catch(Exception) {								
				throw;
			}
		}
		
		/// <summary>
		/// Save the application configurations
		/// </summary>		
		public void SaveConfig()
		{
			try {
				Dalnonia.SICom.Infrastructure.Configuration.Properties.Settings config = new Configuration.Properties.Settings();
				
				config.Flavour = this._ConfigurationModel.Flavour.ToString();
				// A null model string is written as an empty string so every setting gets a string
				// value; on the next load it comes back as "" rather than null.
				if (this._ConfigurationModel.DefaultLanguage == null) {
					config.DefaultLanguage = "";
				}
				else {
					config.DefaultLanguage = this._ConfigurationModel.DefaultLanguage;
				}
				if (this._ConfigurationModel.DefaultDataBits == null) {
					config.DefaultDataBits = "";
				}
				else {
					config.DefaultDataBits = this._ConfigurationModel.DefaultDataBits;
				}
				if (this._ConfigurationModel.DefaultParity == null) {
					config.DefaultParity = "";
				}
				else {
					config.DefaultParity = this._ConfigurationModel.DefaultParity;
				}
				if (this._ConfigurationModel.DefaultStopBits == null) {
					config.DefaultStopBits = "";
				}
				else {
					config.DefaultStopBits = this._ConfigurationModel.DefaultStopBits;
				}
				if (this._ConfigurationModel.DefaultFlow == null) {
					config.DefaultFlow = "";
				}
				else {
					config.DefaultFlow = this._ConfigurationModel.DefaultFlow;
				}
				if (this._ConfigurationModel.DefaultTimeOut == null) {
					config.DefaultTimeOut = "";
				}
				else {
					config.DefaultTimeOut = this._ConfigurationModel.DefaultTimeOut;
				}
				if (this._ConfigurationModel.DefaultAddress == null) {
					config.DefaultAdress = "";
				}
				else {
					config.DefaultAdress = this._ConfigurationModel.DefaultAddress;
				}
				// Written as "1"/"0" to match LoadConfig, where only "0" reads back as false.
				if (this._ConfigurationModel.EnabledLog) {
					config.DefaultEnableLog = "1";
				}
				else {
					config.DefaultEnableLog = "0";
				}
				if (this._ConfigurationModel.PathLog == null) {
					config.DefaultPathLog = "";
				}
				else {
					config.DefaultPathLog = this._ConfigurationModel.PathLog;
				}
				
				config.DefaultSpeedMeasurements = this._ConfigurationModel.DefaultSpeedMeasurements.ToString();
				
				config.DefaultSpeedCounters = this._ConfigurationModel.DefaultSpeedCounters.ToString();
				
				config.DefaultSpeedStates = this._ConfigurationModel.DefaultSpeedStates.ToString();
				
				// The values set above live only on this local Settings instance until this call
				// persists them.
				config.Save();
			} catch(Exception) {				
				
				throw;
			}
		}
	}
}
