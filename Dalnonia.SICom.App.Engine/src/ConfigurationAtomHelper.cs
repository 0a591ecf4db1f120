/*
 * Loads configuration atoms on a thread-pool thread and collects them in a list that grows with
 * each load. LoadConfigurationsAtomAsync starts LoadConfigurationsAtom through a delegate's
 * BeginInvoke and returns at once. The worker refreshes each atom's items from the item service
 * and appends the atom to the list. The completion callback then raises LoadCompleted, after which
 * callers read the atoms through ConfigurationsAtom.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;

namespace Dalnonia.SICom.App.Engine
{
    public class ConfigurationAtomHelper
    {
        private List<ConfigurationAtom> _ConfigurationsAtom;
        private IConfigurationAtomService _ConfigurationAtomService;
        private IConfigurationAtomItemService _ConfigurationAtomItemService;

        public event EventHandler LoadCompleted;

        public ConfigurationAtomHelper(string equipmentName)
        {
            this._ConfigurationAtomService = IoCFactory.Resolve<IConfigurationAtomService>(equipmentName);
            this._ConfigurationsAtom = new List<ConfigurationAtom>();
            this._ConfigurationAtomItemService = IoCFactory.Resolve<IConfigurationAtomItemService>(equipmentName);
        }

        public List<ConfigurationAtom> ConfigurationsAtom
        {
            get { return this._ConfigurationsAtom; }
        }

        public string LoadConfigurationsAtomAsync(List<ConfigurationAtom> configurationsAtom)
        {
            // The GUID string is passed to BeginInvoke as the async state and returned to the
            // caller. The call returns before any atom is processed, so the caller's list must not
            // change until LoadCompleted fires.
            string itemId = Guid.NewGuid().ToString();
            LoadConfigurationsAtomDelegate loadConfigurationsAtomDelegate = new LoadConfigurationsAtomDelegate(LoadConfigurationsAtom);

            loadConfigurationsAtomDelegate.BeginInvoke(configurationsAtom, LoadConfigurationsAtomDelegateCompleted, itemId);
            return itemId;
        }

        private void LoadConfigurationsAtom(List<ConfigurationAtom> configurationsAtom)
        {
            try
            {
                foreach (ConfigurationAtom configurationAtom in configurationsAtom)
                {
                    if ((configurationAtom.ConfigurationAtomItems.Count > 0))
                    {
                        foreach (ConfigurationAtomItem configurationAtomItem in configurationAtom.ConfigurationAtomItems)
                        {
                            // Only the sub-items are copied from the stored item onto the caller's
                            // item, which changes the caller's object in place. An item whose Id
                            // is not found keeps its own sub-items.
                            ConfigurationAtomItem ConfigurationAtomItemUpdate = this._ConfigurationAtomItemService.FindConfigurationAtomItemById(configurationAtomItem.Id);
                            if (ConfigurationAtomItemUpdate != null)
                            {
                                configurationAtomItem.ConfigurationAtomSubItems = ConfigurationAtomItemUpdate.ConfigurationAtomSubItems;
                            }
                        }
                    }
                    // Atoms are appended even when they have no items. The lock keeps adds from
                    // concurrent loads apart, and loading the same atom again appends it a second
                    // time. If a lookup throws, the atoms already appended stay in the list.
                    lock (this._ConfigurationsAtom)
                    {
                        this._ConfigurationsAtom.Add(configurationAtom);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void LoadConfigurationsAtomDelegateCompleted(IAsyncResult result)
        {
            // EndInvoke rethrows any exception from the load. It is caught here, as a throw on this
            // pool thread would end the process, and LoadCompleted fires only when loading succeeded.
            AsyncResult asyncResult = (AsyncResult)result;
            try
            {
                ((LoadConfigurationsAtomDelegate)asyncResult.AsyncDelegate).EndInvoke(result);
            }
            catch (Exception)
            {
                return;
            }
            if (LoadCompleted != null)
            {
                LoadCompleted(this, new EventArgs());
            }
        }
    }
}
