/*
 * Routes configuration commands from the main window to the configuration or states workspace that
 * is currently active, and opens configuration files into new workspaces. Each command method
 * tests the runtime type of _CurrentWorkspace and forwards the call to that workspace's own send,
 * refresh, save, open or initial-values method. The A to E workspaces and the F to H workspaces
 * use differently named methods, and the states commands reach only a StatesBusinessC workspace.
 * Closing a configuration workspace returns the ribbon to monitoring, releases and disposes the
 * workspace, removes it from Areas, and hides the area host once Areas is empty. Opening a file
 * deserializes it through a restricted binder, asks the equipment-version service for its
 * configuration type, and then either calls the matching Show method or shows an error and returns
 * the ribbon to monitoring.
 */
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;
using Dalnonia.SICom.Presentation.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.IO;
using System.Windows.Threading;
using Dalnonia.SICom.Infrastructure.Data.File;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    internal partial class MainWindowViewModel : ViewModelBase,IDisposable
    {
        /// <summary>
        /// Closes a D configuration workspace. The ribbon goes back to the monitoring tab and every
        /// context tab is deselected first, so no context tab stays selected for a workspace that
        /// is about to be removed.
        /// </summary>
        private void CloseConfigurationBusinessD(WorkspaceViewModel workspace)
        {
            // The configuration context group is hidden along with the tab reset because no
            // configuration workspace will be active after this close.
            VisibilityConfigurationContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((ConfigurationsBusinessDViewModel)workspace).Free();
            // The workspace has just released its data through Free, and it is disposed before it
            // leaves Areas. The cast before this requires a D workspace; any other type throws
            // after the tab state has already changed, and the workspace is then neither disposed
            // nor removed.
            workspace.Dispose();
            Areas.Remove(workspace);
            // The area host is hidden only when this was the last open workspace; while other
            // workspaces remain in Areas it stays visible.
            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }

        }
        /// <summary>
        /// Uses the same closing sequence as D, applied to an E workspace, which is also released
        /// through Free.
        /// </summary>
        private void CloseConfigurationBusinessE(WorkspaceViewModel workspace)
        {
            VisibilityConfigurationContext = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((ConfigurationsBusinessEViewModel)workspace).Free();
            workspace.Dispose();
            // The workspace is removed from Areas only after it has been disposed, so Areas never
            // holds a disposed E workspace once this returns normally.
            Areas.Remove(workspace);
            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }

        }
        /// <summary>
        /// Closes an F workspace. Unlike D and E, it also hides the initial-values ribbon group,
        /// and it releases the workspace through FreeData instead of Free.
        /// </summary>
        private void CloseConfigurationBusinessF(WorkspaceViewModel workspace)
        {
            VisibilityConfigurationContext = Visibility.Collapsed;
            // Only the F, G and H workspaces offer a reset to initial values, so only their close
            // methods collapse this group.
            VisibilitySetInitialValuesConfiguration = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((ConfigurationsBusinessFViewModel)workspace).FreeData();
            // The FreeData call before this needs an F workspace; a workspace of another type
            // makes the cast throw before Dispose or removal from Areas.
            workspace.Dispose();
            Areas.Remove(workspace);
            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }

        }
        /// <summary>
        /// Closes a G workspace with the same steps as F: the initial-values group is hidden and
        /// the workspace is released through FreeData.
        /// </summary>
        private void CloseConfigurationBusinessG(WorkspaceViewModel workspace)
        {
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilitySetInitialValuesConfiguration = Visibility.Collapsed;
            IsSelectedMonitoring = true;
            
            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((ConfigurationsBusinessGViewModel)workspace).FreeData();
            workspace.Dispose();
            // Removal from Areas comes after Dispose, and the host-visibility check below sees the
            // count without this workspace.
            Areas.Remove(workspace);
            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }

        }
        /// <summary>
        /// Closes an H workspace with the same steps as F and G, including hiding the
        /// initial-values group and releasing the workspace through FreeData.
        /// </summary>
        private void CloseConfigurationBusinessH(WorkspaceViewModel workspace)
        {
            VisibilityConfigurationContext = Visibility.Collapsed;
            VisibilitySetInitialValuesConfiguration = Visibility.Collapsed;
            IsSelectedMonitoring = true;

            IsSelectedSettingContext = false;
            IsSelectedConfigurationContext = false;
            IsSelectedEventsContext = false;
            IsSelectedFaultsContext = false;
            IsSelectedOscillosContext = false;
            IsSelectedDemandsContext = false;
            IsSelectedCurveHelpContext = false;
            IsSelectedStatesConfigurationContext = false;

            ((ConfigurationsBusinessHViewModel)workspace).FreeData();
            workspace.Dispose();
            Areas.Remove(workspace);
            if (Areas.Count == 0)
            {
                VisibilityAreas = Visibility.Collapsed;
            }

        }
        #region Send configuration from file
        /// <summary>
        /// Sends the active workspace's configuration to the equipment. Each check is an
        /// independent type test on _CurrentWorkspace, so nothing is sent when it is null or of
        /// another type. A to E use SendConfigurationToEquipment, and F to H use
        /// ConfigurationsSend.
        /// </summary>
        private void SendConfigurationToEquipment()
        {
            if (_CurrentWorkspace is ConfigurationsBusinessAViewModel)
            {
                ((ConfigurationsBusinessAViewModel)_CurrentWorkspace).SendConfigurationToEquipment();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessBViewModel)
            {
                ((ConfigurationsBusinessBViewModel)_CurrentWorkspace).SendConfigurationToEquipment();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessCViewModel)
            {
                ((ConfigurationsBusinessCViewModel)_CurrentWorkspace).SendConfigurationToEquipment();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessDViewModel)
            {
                ((ConfigurationsBusinessDViewModel)_CurrentWorkspace).SendConfigurationToEquipment();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessEViewModel)
            {
                ((ConfigurationsBusinessEViewModel)_CurrentWorkspace).SendConfigurationToEquipment();
            }
            // From here on, the F, G and H workspaces use their own method naming for the same
            // send command.
            if (_CurrentWorkspace is ConfigurationsBusinessFViewModel)
            {
                ((ConfigurationsBusinessFViewModel)_CurrentWorkspace).ConfigurationsSend();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessGViewModel)
            {
                ((ConfigurationsBusinessGViewModel)_CurrentWorkspace).ConfigurationsSend();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessHViewModel)
            {
                ((ConfigurationsBusinessHViewModel)_CurrentWorkspace).ConfigurationsSend();
            }

        }
        /// <summary>
        /// Sends the state configuration only when the active workspace is a StatesBusinessC
        /// workspace, handing it _UserSettingHelper. With any other active workspace the call does
        /// nothing.
        /// </summary>
        private void SendConfigurationStateToEquipment()
        {
            if (_CurrentWorkspace is StatesBusinessCViewModel)
            {
                ((StatesBusinessCViewModel)_CurrentWorkspace).ConfigurationStatesSend(_UserSettingHelper);
            }

        }
        #endregion
        #region Refresh configuration
        /// <summary>
        /// Reloads the configuration shown in the active workspace, using the same type dispatch as
        /// sending. A to E use RefreshConfiguration, and F to H use ConfigurationsRefresh.
        /// </summary>
        private void RefreshConfiguration()
        {
            if (_CurrentWorkspace is ConfigurationsBusinessAViewModel)
            {
                ((ConfigurationsBusinessAViewModel)_CurrentWorkspace).RefreshConfiguration();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessBViewModel)
            {
                ((ConfigurationsBusinessBViewModel)_CurrentWorkspace).RefreshConfiguration();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessCViewModel)
            {
                ((ConfigurationsBusinessCViewModel)_CurrentWorkspace).RefreshConfiguration();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessDViewModel)
            {
                ((ConfigurationsBusinessDViewModel)_CurrentWorkspace).RefreshConfiguration();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessEViewModel)
            {
                ((ConfigurationsBusinessEViewModel)_CurrentWorkspace).RefreshConfiguration();
            }
            // The F, G and H workspaces refresh through ConfigurationsRefresh instead.
            if (_CurrentWorkspace is ConfigurationsBusinessFViewModel)
            {
                ((ConfigurationsBusinessFViewModel)_CurrentWorkspace).ConfigurationsRefresh();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessGViewModel)
            {
                ((ConfigurationsBusinessGViewModel)_CurrentWorkspace).ConfigurationsRefresh();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessHViewModel)
            {
                ((ConfigurationsBusinessHViewModel)_CurrentWorkspace).ConfigurationsRefresh();
            }
        }
        /// <summary>
        /// Refreshes state configuration only for a StatesBusinessC workspace; with any other
        /// active workspace nothing is reloaded.
        /// </summary>
        private void RefreshConfigurationState()
        {
            if (_CurrentWorkspace is StatesBusinessCViewModel)
            {
                ((StatesBusinessCViewModel)_CurrentWorkspace).ConfigurationStateRefresh();
            }
        }

        #endregion
        #region Export and Import configuration
        /// <summary>
        /// Exports the configuration to equipment.
        /// </summary>
        private void ExportConfigurationToEquipment()
        {
            // For every workspace type the call is a save to file. A to E use
            // SaveConfigurationToFile, F to H use ConfigurationsExport, and with no matching
            // workspace nothing is written.
            if (_CurrentWorkspace is ConfigurationsBusinessAViewModel)
            {
                ((ConfigurationsBusinessAViewModel)_CurrentWorkspace).SaveConfigurationToFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessBViewModel)
            {
                ((ConfigurationsBusinessBViewModel)_CurrentWorkspace).SaveConfigurationToFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessCViewModel)
            {
                ((ConfigurationsBusinessCViewModel)_CurrentWorkspace).SaveConfigurationToFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessDViewModel)
            {
                ((ConfigurationsBusinessDViewModel)_CurrentWorkspace).SaveConfigurationToFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessEViewModel)
            {
                ((ConfigurationsBusinessEViewModel)_CurrentWorkspace).SaveConfigurationToFile();
            }
            // F, G and H save through ConfigurationsExport.
            if (_CurrentWorkspace is ConfigurationsBusinessFViewModel)
            {
                ((ConfigurationsBusinessFViewModel)_CurrentWorkspace).ConfigurationsExport();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessGViewModel)
            {
                ((ConfigurationsBusinessGViewModel)_CurrentWorkspace).ConfigurationsExport();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessHViewModel)
            {
                ((ConfigurationsBusinessHViewModel)_CurrentWorkspace).ConfigurationsExport();
            }

        }
        /// <summary>
        /// Imports the configuration from equipment.
        /// </summary>
        private void ImportConfigurationToEquipment()
        {
            // Loading from a file goes through OpenConfigurationFromFile for A to E and
            // ConfigurationsImport for F to H; with no matching workspace nothing is opened.
            if (_CurrentWorkspace is ConfigurationsBusinessAViewModel)
            {
                ((ConfigurationsBusinessAViewModel)_CurrentWorkspace).OpenConfigurationFromFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessBViewModel)
            {
                ((ConfigurationsBusinessBViewModel)_CurrentWorkspace).OpenConfigurationFromFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessCViewModel)
            {
                ((ConfigurationsBusinessCViewModel)_CurrentWorkspace).OpenConfigurationFromFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessDViewModel)
            {
                ((ConfigurationsBusinessDViewModel)_CurrentWorkspace).OpenConfigurationFromFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessEViewModel)
            {
                ((ConfigurationsBusinessEViewModel)_CurrentWorkspace).OpenConfigurationFromFile();
            }
            // F, G and H load through ConfigurationsImport.
            if (_CurrentWorkspace is ConfigurationsBusinessFViewModel)
            {
                ((ConfigurationsBusinessFViewModel)_CurrentWorkspace).ConfigurationsImport();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessGViewModel)
            {
                ((ConfigurationsBusinessGViewModel)_CurrentWorkspace).ConfigurationsImport();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessHViewModel)
            {
                ((ConfigurationsBusinessHViewModel)_CurrentWorkspace).ConfigurationsImport();
            }

        }

        /// <summary>
        /// Imports the configuration by default to equipment.
        /// </summary>
        private void ImportConfigurationDefaultToEquipment()
        {
            // Only F, G and H workspaces have a reset to initial values. With an A to E workspace
            // active, this method does nothing.
            if (_CurrentWorkspace is ConfigurationsBusinessFViewModel)
            {
                ((ConfigurationsBusinessFViewModel)_CurrentWorkspace).ConfigurationsSetInitialValues();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessGViewModel)
            {
                ((ConfigurationsBusinessGViewModel)_CurrentWorkspace).ConfigurationsSetInitialValues();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessHViewModel)
            {
                ((ConfigurationsBusinessHViewModel)_CurrentWorkspace).ConfigurationsSetInitialValues();
            }

        }
          /// <summary>
        /// Imports the configuration state by default to equipment.
        /// </summary>
        private void ImportConfigurationStateDefaultToEquipment()
        {
          
            // The state reset to initial values applies only to a StatesBusinessC workspace.
            if (_CurrentWorkspace is StatesBusinessCViewModel)
            {
                ((StatesBusinessCViewModel)_CurrentWorkspace).ConfigurationStateSetInitialValues();
            }

        }
        /// <summary>
        /// Exports the configuration base to equipment.
        /// </summary>
        private void ExportConfigurationBaseToEquipment()
        {
            // Base configuration files are handled only for A to E. With an F, G or H workspace
            // active, nothing is saved here.
            if (_CurrentWorkspace is ConfigurationsBusinessAViewModel)
            {
                ((ConfigurationsBusinessAViewModel)_CurrentWorkspace).SaveConfigurationBaseToFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessBViewModel)
            {
                ((ConfigurationsBusinessBViewModel)_CurrentWorkspace).SaveConfigurationBaseToFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessCViewModel)
            {
                ((ConfigurationsBusinessCViewModel)_CurrentWorkspace).SaveConfigurationBaseToFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessDViewModel)
            {
                ((ConfigurationsBusinessDViewModel)_CurrentWorkspace).SaveConfigurationBaseToFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessEViewModel)
            {
                ((ConfigurationsBusinessEViewModel)_CurrentWorkspace).SaveConfigurationBaseToFile();
            }
        }
         /// <summary>
        /// Exports the configuration state from equipment.
        /// </summary>
        private void ExportConfigurationStateToEquipment()
        {
            // The state configuration is saved to file only from a StatesBusinessC workspace.
            if (_CurrentWorkspace is StatesBusinessCViewModel)
            {
                ((StatesBusinessCViewModel)_CurrentWorkspace).SaveConfigurationStateToFile();
            }
           
        }
        /// <summary>
        /// Imports the configuration base to equipment.
        /// </summary>
        private void ImportConfigurationBaseToEquipment()
        {
            // Loads a base configuration file into an A to E workspace; F, G and H have no
            // base-file handling here.
            if (_CurrentWorkspace is ConfigurationsBusinessAViewModel)
            {
                ((ConfigurationsBusinessAViewModel)_CurrentWorkspace).OpenConfigurationBaseFromFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessBViewModel)
            {
                ((ConfigurationsBusinessBViewModel)_CurrentWorkspace).OpenConfigurationBaseFromFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessCViewModel)
            {
                ((ConfigurationsBusinessCViewModel)_CurrentWorkspace).OpenConfigurationBaseFromFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessDViewModel)
            {
                ((ConfigurationsBusinessDViewModel)_CurrentWorkspace).OpenConfigurationBaseFromFile();
            }
            if (_CurrentWorkspace is ConfigurationsBusinessEViewModel)
            {
                ((ConfigurationsBusinessEViewModel)_CurrentWorkspace).OpenConfigurationBaseFromFile();
            }

        }
        /// <summary>
        /// Imports the configuration state from equipment.
        /// </summary>
        private void ImportConfigurationStateToEquipment()
        {
            // The state configuration is loaded from file only into a StatesBusinessC workspace.
            if (_CurrentWorkspace is StatesBusinessCViewModel)
            {
                ((StatesBusinessCViewModel)_CurrentWorkspace).OpenConfigurationStateFromFile();
            }
            
        }
        #endregion
        /// <summary>
        /// Opens the configuration file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        private void OpenConfigurationFile(string fileName)
        {
            // A null fileName skips everything, including the error dialog and the ribbon reset.
            // Any exception raised while reading, casting, verifying or rewriting the file lands
            // in the catch below.
            try
            {
                if (fileName != null)
                {
                    // FileMode.Open requires an existing file; a missing one throws
                    // FileNotFoundException, which leads to the error dialog.
                    FileStream objFileStream = new FileStream(fileName, FileMode.Open);
                    BinaryFormatter objBinaryFormatter = new BinaryFormatter();
                    // The binder limits which types the formatter may create while reading the
                    // stream; a type outside its allow list makes Deserialize throw
                    // SerializationException.
                    objBinaryFormatter.Binder = new ConfigurationFileBinder();
                    int? configurationType;

                    Object fileReaded = (objBinaryFormatter.Deserialize(objFileStream));
                    // The two file models are told apart by full type name. Anything that is not a
                    // DeviceSetupFileModel is cast to FileConfigurationModel, so a stream holding
                    // some third type fails that cast with InvalidCastException and reaches the
                    // catch.
                    if (fileReaded.GetType().ToString() == "Dalnonia.SICom.Infrastructure.Data.File.DeviceSetupFileModel")
                    {

                        DeviceSetupFileModel fileLoaded = (DeviceSetupFileModel)fileReaded;
                        bool updateFile = false;
                        // The verify step returns the configuration type, or null when it cannot
                        // be determined, and reports through updateFile whether the file should be
                        // written back.
                        configurationType = VerifyConfigurationFile(fileLoaded, out updateFile);
                        // The read stream is closed before any rewrite because the rewrite opens
                        // the same path with FileMode.Create, which truncates the file.
                        objFileStream.Close();
                        objFileStream.Dispose();
                        // The loaded model is written back over the original file only when the
                        // verify step sets updateFile.
                        if (updateFile == true)
                        {
                            BinaryFormatter objBinaryFormatterWrite = new BinaryFormatter();
                            using (FileStream objFileStreamWrite = new FileStream(fileName, FileMode.Create))
                                objBinaryFormatterWrite.Serialize(objFileStreamWrite, fileLoaded);
                        }
                        fileLoaded = null;

                    }
                    else
                    {
                        FileConfigurationModel fileLoaded = (FileConfigurationModel)fileReaded;
                        bool updateFile = false;
                        // Uses the FileConfigurationModel overload, which parses the string
                        // Version instead of reading an integer id.
                        configurationType = VerifyConfigurationFile(fileLoaded, out updateFile);
                        objFileStream.Close();
                        objFileStream.Dispose();
                        // Uses the same write-back as for a DeviceSetupFileModel, with the read
                        // stream already closed.
                        if (updateFile == true)
                        {
                            BinaryFormatter objBinaryFormatterWrite = new BinaryFormatter();
                            using (FileStream objFileStreamWrite = new FileStream(fileName, FileMode.Create))
                                objBinaryFormatterWrite.Serialize(objFileStreamWrite, fileLoaded);
                        }
                        fileLoaded = null;
                    }
                    // A null type means the version was missing, unparsable or unknown, or the
                    // lookup threw. The user sees the error dialog, and the ribbon returns to
                    // monitoring with file operations hidden.
                    if (configurationType == null)
                    {
                        // Dispatcher.Invoke creates and shows the dialog on the UI thread,
                        // whichever thread runs this method, and returns only after the delegate
                        // has finished.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                        {
                            ErrorWindowViewModel errorWindow = new ErrorWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationOpenError);
                            _DialogService.ShowDialog<ErrorWindow>(this, errorWindow);
                        }));
                        // The ribbon is put back into its connected-monitoring state and the
                        // file-operations tab is deselected, so the user is not left on a file tab
                        // with nothing opened.
                        CheckRibbonStatus(StatusSelector.EnabledCom);
                        VisibilityMonitoring = Visibility.Visible;
                        VisibilityFileOperations = Visibility.Collapsed;
                        IsSelectedFileOperations = false;
                        IsSelectedMonitoring = true;
                    }
                    else
                    {
                        // Each configuration type opens its own workspace and passes only
                        // fileName, so the workspace loads from the file. For example, a version
                        // record whose ConfigurationType equals ConfigurationBusiness.D opens a D
                        // workspace. A value that matches no case opens nothing and shows no
                        // error.
                        switch (configurationType.Value)
                        {
                            case ConfigurationBusiness.A:
                                ShowFileConfigurationsBusinessA(null, null, null, null, fileName);
                                break;
                            case ConfigurationBusiness.D:
                                ShowFileConfigurationsBusinessD(null, null, null, null, fileName);
                                break;
                            case ConfigurationBusiness.B:
                                ShowFileConfigurationsBusinessB(null, null, null, null, fileName);
                                break;
                            case ConfigurationBusiness.C:
                                ShowFileConfigurationsBusinessC(null, null, null, null, fileName);
                                break;
                            case ConfigurationBusiness.E:
                                ShowFileConfigurationsBusinessE(null, null, null, null, fileName);
                                break;
                            case ConfigurationBusiness.F:
                                ShowFileConfigurationsBusinessF(null, null, null, null, fileName);
                                break;
                            case ConfigurationBusiness.G:
                                ShowFileConfigurationsBusinessG(null, null, null, null, fileName);
                                break;
                            case 8:
                                ShowFileConfigurationsBusinessH(null, null, null, null, fileName);
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures get the same recovery as an unknown configuration type: the error
                // dialog, then the ribbon back to monitoring with file operations hidden.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    ErrorWindowViewModel errorWindow = new ErrorWindowViewModel(Resources.XamlConfigurationTitle, Resources.MessageConfigurationOpenError);
                    _DialogService.ShowDialog<ErrorWindow>(this, errorWindow);
                }));
                CheckRibbonStatus(StatusSelector.EnabledCom);
                VisibilityMonitoring = Visibility.Visible;
                VisibilityFileOperations = Visibility.Collapsed;
                IsSelectedFileOperations = false;
                IsSelectedMonitoring = true;
            }
        }

        /// <summary>
        /// A serialization binder that lets the formatter create only allow-listed types. It admits
        /// types from the configuration model's assembly or from any assembly whose name starts
        /// with the application's root namespace prefix, plus primitives, enums, strings,
        /// core-library value types and System.Collections types.
        /// </summary>
        internal sealed class ConfigurationFileBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Assembly.Load throws if the named assembly cannot be found. GetType with
                // throwOnError true throws when the assembly has no such type, so an unknown name
                // fails here rather than returning null.
                Type type = Assembly.Load(assemblyName).GetType(typeName, true);
                if (!IsAllowed(type))
                {
                    // Throwing here stops Deserialize, and OpenConfigurationFile's catch turns it
                    // into the error dialog.
                    throw new SerializationException(typeName);
                }
                return type;
            }

            /// <summary>
            /// Checks a type recursively. For example, int[] checks int, a primitive, and passes;
            /// List&lt;string&gt; passes because string passes and its namespace,
            /// System.Collections.Generic, starts with System.Collections; Dictionary&lt;string,
            /// Action&gt; fails because Action is a delegate.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                // An array is judged only by its element type, so string[][] reduces to string.
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                // Delegate types are refused whatever assembly they come from, and this check runs
                // before the assembly test.
                if (typeof(Delegate).IsAssignableFrom(type))
                {
                    return false;
                }
                // A generic type passes only if every type argument passes, and this is checked
                // before the type's own assembly or namespace is considered.
                if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
                {
                    return false;
                }
                Assembly assembly = type.Assembly;
                // Application types are accepted on their assembly alone, with no check of their
                // kind or namespace.
                if (assembly == typeof(FileConfigurationModel).Assembly || assembly.GetName().Name.StartsWith("Dalnonia."))
                {
                    return true;
                }
                // Types without a namespace get an empty string, so the prefix test below fails
                // for them instead of throwing.
                string typeNamespace = type.Namespace ?? string.Empty;
                // Other types pass only as primitives, enums or string, as value types from the
                // core library such as DateTime or Decimal, or as types in a namespace starting
                // with System.Collections.
                return type.IsPrimitive || type.IsEnum || type == typeof(string)
                    || (type.IsValueType && assembly == typeof(object).Assembly)
                    || typeNamespace.StartsWith("System.Collections");
            }
        }

        /// <summary>
        /// Finds the configuration type of a FileConfigurationModel by looking up its version id in
        /// the equipment-version service resolved for the file's Equipment value. It returns null
        /// when Version is null, when no record has that id, or when anything throws. For example,
        /// a Version of "12" is parsed to 12, and the record with id 12 supplies its
        /// ConfigurationType.
        /// </summary>
        private int? VerifyConfigurationFile(FileConfigurationModel fileLoaded,out bool updateFile)
        {
            try
            {
                updateFile = false;
                int? configurationType = null;
                // A null Version leaves configurationType null, so the caller shows the open
                // error.
                if (fileLoaded.Version == null)
                {
                    updateFile = false;
                }
                else
                {
                    // int.Parse throws FormatException for a non-numeric Version and
                    // OverflowException for one outside the int range; both reach the catch and
                    // give null.
                    ProductionEquipmentVersion prodEquipVersion = IoCFactory.Resolve<IProductionEquipmentVersionService>(fileLoaded.Equipment).FindProductionEquipmentVersionById(int.Parse(fileLoaded.Version));
                    // An id with no matching record also gives null rather than an exception.
                    if (prodEquipVersion != null)
                    {
                        configurationType = prodEquipVersion.ConfigurationType;
                    }
                }
                return configurationType;
            }
            catch (Exception exception)
            {
                updateFile = false;
                return null;
            }
        }
        /// <summary>
        /// Does the same lookup for a DeviceSetupFileModel. Its VersionId is already an integer, so
        /// there is no parsing and no null-version check; an unknown id or any exception gives
        /// null.
        /// </summary>
        private int? VerifyConfigurationFile(DeviceSetupFileModel fileLoaded, out bool updateFile)
        {
            try
            {
                updateFile = false;
                int? configurationType = null;
                // The service is resolved for this file's Equipment value before the version id is
                // looked up, the same way as for the other file model.
                ProductionEquipmentVersion prodEquipVersion = IoCFactory.Resolve<IProductionEquipmentVersionService>(fileLoaded.Equipment).FindProductionEquipmentVersionById(fileLoaded.VersionId);
                if (prodEquipVersion != null)
                {
                    configurationType = prodEquipVersion.ConfigurationType;
                }
                return configurationType;
            }
            catch (Exception exception)
            {
                updateFile = false;
                return null;
            }
        }
    }
}
