/*
 * Presents one configuration item and its template demand entry for binding. Id and the name
 * properties read from the item. LevelDemand and TimeDemand read and write the demand entry, raise
 * a property notification and then ChangedItem. InitData raises LoadedItem.
 */
using System;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;


namespace Dalnonia.SICom.Presentation.Model
{
	public class ConfigurationTemplateItemDemandBusinessEViewModel : ViewModelBase
	{
		EquipmentData _EquipmentData;
		ConfigurationItem _ConfigurationItem;
		ConfigurationFileItemTemplateDemand _ConfigurationFileItemTemplateDemand;

		public event EventHandler LoadedItem;
		public event EventHandler ChangedItem;

		public ConfigurationTemplateItemDemandBusinessEViewModel(ConfigurationItem configurationItem,EquipmentData equipmentData, ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand)
		{
			_ConfigurationItem = configurationItem;
			_ConfigurationFileItemTemplateDemand = configurationFileItemTemplateDemand;
			_EquipmentData = equipmentData;
		}

		public int Id
		{
			get { return _ConfigurationItem.Id; }
		}

		public string ItemName
		{
			get { return _ConfigurationItem.Name; }
		}

		public string TranslatedName
		{
			get { return _ConfigurationItem.NameTranlated; }
		}

		

		public ushort LevelDemand
		{
			get { return _ConfigurationFileItemTemplateDemand.Level; }
			set
			{
				// The value is stored before any notification, so bound views and ChangedItem
				// handlers read the new level.
				_ConfigurationFileItemTemplateDemand.Level = value;
				RaisePropertyChanged("LevelDemand");

				// ChangedItem fires on every assignment, even when the value is unchanged. With no
				// subscriber, nothing is raised.
				if(ChangedItem != null)
					ChangedItem(this, new EventArgs());
			}
		}

		public ushort TimeDemand
		{
			get { return _ConfigurationFileItemTemplateDemand.Time; }
			set
			{
				_ConfigurationFileItemTemplateDemand.Time = value;
				RaisePropertyChanged("TimeDemand");

				if(ChangedItem!=null)
					ChangedItem(this, new EventArgs());
			}
		}

		/// <summary>
		/// This only raises LoadedItem. Handlers subscribed after the call miss it.
		/// </summary>
		public void InitData()
		{
			if(LoadedItem!=null)
				LoadedItem(this, new EventArgs());

			
		}
	}
}
