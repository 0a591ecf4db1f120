/*
 * Loads settings on a thread-pool thread by looking each one up by Id and collecting the stored
 * copies in a list that grows with each load. LoadSettingsAsync starts LoadSettings through
 * BeginInvoke and returns a GUID string at once. The completion callback ends the call and raises
 * LoadCompleted, after which Settings holds the results.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;

namespace Dalnonia.SICom.App.Engine
{
    public class SettingHelper
    {
        private List<Setting> _Settings;
        private ISettingService _SettingService;

        public event EventHandler LoadCompleted;

        public SettingHelper(string equipmentName)
        {
            this._SettingService = IoCFactory.Resolve<ISettingService>(equipmentName);
            this._Settings = new List<Setting>();
        }

        public List<Setting> Settings
        {
            get { return this._Settings; }
        }

        public string LoadSettingsAsync(List<Setting> settings)
        {
            string itemId = Guid.NewGuid().ToString();
            LoadSettingsDelegate loadSettingsDelegate = new LoadSettingsDelegate(LoadSettings);

            loadSettingsDelegate.BeginInvoke(settings, LoadSettingsDelegateCompleted, itemId);
            return itemId;
        }

        private void LoadSettings(List<Setting> settings)
        {
            try
            {
                // The stored Setting from the service is added, not the caller's object, and
                // inputs with no match are dropped. For example, three inputs where one Id is
                // unknown add two entries.
                foreach (Setting setting in settings)
                {
                    Setting SettingUpdate = this._SettingService.FindSettingById(setting.Id);
                    if (SettingUpdate != null)
                    {
                        // The lock keeps adds from concurrent loads apart, and repeated loads of
                        // the same Id add duplicates. If a lookup throws, the entries added before
                        // it stay in the list.
                        lock (this._Settings)
                        {
                            this._Settings.Add(SettingUpdate);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Raised on the worker thread, only when LoadSettings did not throw.
        /// </summary>
        private void LoadSettingsDelegateCompleted(IAsyncResult result)
        {
            AsyncResult asyncResult = (AsyncResult)result;
            try
            {
                ((LoadSettingsDelegate)asyncResult.AsyncDelegate).EndInvoke(result);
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
