/*
 * Runs equipment-data loads and configuration-file saves in the background, and reports each one's
 * end through an event that carries a GUID. Each public Async method makes a new GUID, starts the
 * matching private method through a delegate's BeginInvoke, and returns the GUID at once. The
 * worker method stores its outcome in the shared DataEquipment and Error properties instead of
 * throwing. The completion callback then raises LoadEquipmentDataCompleted or
 * SaveConfigurationOnLineCompleted with that same GUID. The five save variants differ only in
 * which configuration view model they build per child node and which lists they pass to it;
 * variant E can also write XML instead of binary.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

using TechNewLogic.GraphIT;

using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.App.Engine.Exceptions;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.ViewModel;
using Dalnonia.SICom.Presentation.ViewModelNode;

using Dalnonia.SICom.Presentation.Model;

namespace Dalnonia.SICom.Presentation.Worker
{
    /// <summary>
    /// Clase que gestiona la lectura del fichero de configuración
    /// </summary>
    public class ConfigurationsFileWorker
    {
        #region Atributos de Acceso Rápido (Auto-Implemented Properties)

        /// <summary>
        /// Set only by a LoadEquipmentData overload, on a worker thread, so it should be read after
        /// LoadEquipmentDataCompleted fires. If the EquipmentData constructor throws, the
        /// assignment never runs, so this keeps whatever an earlier successful load stored.
        /// </summary>
        public EquipmentData DataEquipment { get; private set; }
        /// <summary>
        /// Null after a successful operation and the caught exception after a failed one. Every
        /// load and save on this instance writes the same property. A completion handler therefore
        /// sees the outcome of whichever operation wrote it last, which is why it should read the
        /// property before starting another operation.
        /// </summary>
        public Exception Error { get; private set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Carga los datos del equipo
        /// </summary>
        /// <param name="productionEquipmentVersionId">id del equipo</param>
        /// <param name="equipmentName">nombre</param>
        /// <param name="model">modelo</param>
        private void LoadEquipmentData(int productionEquipmentVersionId, string equipmentName, string model)
        {
            // Any exception from the constructor is stored in Error rather than thrown, so the
            // completion event still fires. This method clears Error first, so a value left by an
            // earlier call does not remain after a successful load.
            try
            {
                this.Error = null;
                // Because a failed construction leaves DataEquipment unchanged, callers must test
                // Error rather than DataEquipment for null to detect a failure.
                this.DataEquipment = new EquipmentData(productionEquipmentVersionId, equipmentName, model);
            }
            catch (Exception ex)
            {
                this.Error = ex;
            }
        }

        /// <summary>
        /// Carga los datos del equipo
        /// </summary>
        /// <param name="productionEquipmentVersionId">id del equipo</param>
        /// <param name="equipmentName">nombre</param>
        /// <param name="model">modelo</param>
        /// <param name="culture">cultura</param>
        private void LoadEquipmentData(int productionEquipmentVersionId, string equipmentName, string model, string culture)
        {
            // Works like the three-argument overload, but also passes culture to the EquipmentData
            // constructor. This is the method bound by the four-string LoadEquipmentDataAsync, and
            // it clears and sets Error in the same way.
            try
            {
                this.Error = null;
                this.DataEquipment = new EquipmentData(productionEquipmentVersionId, equipmentName, model, culture);
            }
            catch (Exception ex)
            {
                this.Error = ex;
            }
        }

        /// <summary>
        /// Guarda la configuración enviada desde el equipo parametrizado en el fichero
        /// </summary>
        /// <param name="equipmentData">datos del equipo</param>
        /// <param name="configurationFileModel">fichero</param>
        /// <param name="fileConfigruationModel">fichero temporal para meter los datos</param>
        /// <param name="equipmentNode">EquipmentNodeViewModel</param>
        private void SaveConfigurationOnLineBusinessA(string fileName,
                                                       EquipmentData equipmentData,
                                                       ConfigurationFileModel configurationFileModel,
                                                       FileConfigurationModel fileConfigruationModel,
                                                       EquipmentNodeViewModel equipmentNode)
        {
            // Declared outside the try block so that the catch block can still reach and dispose
            // the stream when a later step throws.
            FileStream fileStream = null;
            try
            {
                // Cleared first, so an exception left by an earlier operation does not make this
                // save look failed.
                this.Error = null;

                // FileMode.Create makes a new file or empties an existing one. From this point the
                // previous contents of fileName are gone, even if a later step fails.
                fileStream = new FileStream(fileName, FileMode.Create);
                // BinaryFormatter walks the whole object graph of fileConfigruationModel. Any type
                // in it that is not marked serializable makes Serialize throw, and that exception
                // ends up in Error.
                BinaryFormatter formatter = new BinaryFormatter();

                // Loop through the groups
                foreach (INode child in equipmentNode.Children)
                {
                    // Every child of the equipment node must be a ConfigurationNodeViewModel. Any
                    // other node type throws InvalidCastException, which is stored in Error after
                    // the file has already been created.
                    var configurationNode = (ConfigurationNodeViewModel)child;

                    // The new view model is not kept. Whatever this loop adds to the saved file
                    // can only come through the objects passed in, here the
                    // ConfigurationItemOutputs list of the model that is serialized next. With no
                    // children, the model is written exactly as received, apart from
                    // Configurations being cleared.
                    ConfigurationBusinessAViewModel configurationBusinessAViewModel = new
                            ConfigurationBusinessAViewModel(configurationNode.SelectedConfiguration,
                                                            equipmentData,
                                                            configurationFileModel,
                                                            null,
                                                            fileConfigruationModel.ConfigurationItemOutputs,
                                                            false);
                }

                // Clear data demands
                fileConfigruationModel.Configurations = null;

                // Guardar configuración y datos
                formatter.Serialize(fileStream, fileConfigruationModel);
                // Closing the stream flushes the serialized bytes to disk. The caller's
                // fileConfigruationModel is the same object that was changed above, so its
                // Configurations property remains null after this method returns.
                fileStream.Dispose();
            }
            catch (Exception ex)
            {
                // Storing the exception instead of rethrowing it lets the method return normally.
                // The BeginInvoke callback then still raises SaveConfigurationOnLineCompleted, and
                // the handler learns of the failure only through Error.
                this.Error = ex;

                // fileStream is still null when the FileStream constructor itself fails, for
                // example on an invalid path or denied access, so it is checked before disposal.
                if (fileStream != null)
                {
                    fileStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Guarda la configuración enviada desde el equipo parametrizado en el fichero
        /// </summary>
        /// <param name="equipmentData">datos del equipo</param>
        /// <param name="configurationFileModel">fichero</param>
        /// <param name="fileConfigruationModel">fichero temporal para meter los datos</param>
        /// <param name="equipmentNode">EquipmentNodeViewModel</param>
        /// <param name="memoryAddresses">Lista de memoria/direcciones del equipo parametrizado</param>
        private void SaveConfigurationOnLineBusinessB(string fileName,
                                                       EquipmentData equipmentData,
                                                       ConfigurationFileModel configurationFileModel,
                                                       FileConfigurationModel fileConfigruationModel,
                                                       EquipmentNodeViewModel equipmentNode,
                                                       List<ConfigurationItemMemoryModel> memoryAddresses)
        {
            FileStream fileStream = null;
            try
            {
                // Same flow as the A variant: clear Error, create the file, walk the children,
                // clear Configurations, serialize.
                this.Error = null;

                fileStream = new FileStream(fileName, FileMode.Create);
                BinaryFormatter formatter = new BinaryFormatter();

                // Loop through the groups
                foreach (INode child in equipmentNode.Children)
                {
                    // As in the A variant, a child that is not a ConfigurationNodeViewModel throws
                    // here, and the exception is reported through Error.
                    var configurationNode = (ConfigurationNodeViewModel)child;

                    // Unlike the A variant, this view model also receives memoryAddresses and the
                    // ConfigurationItemDemand list. Demand items can therefore reach the file
                    // alongside the outputs. The same memoryAddresses list is passed for every
                    // child.
                    ConfigurationBusinessBViewModel configurationBusinessBViewModel = new ConfigurationBusinessBViewModel(
                                                     configurationNode.SelectedConfiguration,
                                                     equipmentData,
                                                     configurationFileModel,
                                                     memoryAddresses,
                                                     null,
                                                     fileConfigruationModel.ConfigurationItemOutputs,
                                                     fileConfigruationModel.ConfigurationItemDemand,
                                                     false);
                }

                // Added same data to the file because the object is grouped (all data equipment with all configurations)
                // Clear data demands
                fileConfigruationModel.Configurations = null;

                // Guardar configuración y datos
                formatter.Serialize(fileStream, fileConfigruationModel);
                // Disposing on the success path flushes and releases the file before the
                // completion callback runs.
                fileStream.Dispose();
            }
            catch (Exception ex)
            {
                // Reported through Error so that the completion event still fires; the catch block
                // then releases the handle if the file was opened.
                this.Error = ex;

                if (fileStream != null)
                {
                    fileStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Guarda la configuración enviada desde el equipo parametrizado en el fichero
        /// </summary>
        /// <param name="equipmentData">datos del equipo</param>
        /// <param name="configurationFileModel">fichero</param>
        /// <param name="fileConfigruationModel">fichero temporal para meter los datos</param>
        /// <param name="equipmentNode">EquipmentNodeViewModel</param>
        private void SaveConfigurationOnLineBusinessC(string fileName,
                                                       EquipmentData equipmentData,
                                                       ConfigurationFileModel configurationFileModel,
                                                       FileConfigurationModel fileConfigruationModel,
                                                       EquipmentNodeViewModel equipmentNode)
        {
            FileStream fileStream = null;
            try
            {
                // Same flow as the A variant; the difference lies only in the arguments given to
                // the per-child view model.
                this.Error = null;

                fileStream = new FileStream(fileName, FileMode.Create);
                BinaryFormatter formatter = new BinaryFormatter();

                // Loop through the groups
                foreach (INode child in equipmentNode.Children)
                {
                    var configurationNode = (ConfigurationNodeViewModel)child;

                    // This variant passes the ConfigurationItemInputs list in place of the demand
                    // list, and takes no memory-address list. So outputs and inputs are the lists
                    // that can gain content before serialization.
                    ConfigurationBusinessCViewModel configurationBusinessCViewModel = new
                            ConfigurationBusinessCViewModel(configurationNode.SelectedConfiguration,
                                                            equipmentData,
                                                            configurationFileModel,
                                                            null,
                                                            fileConfigruationModel.ConfigurationItemOutputs,
                                                            fileConfigruationModel.ConfigurationItemInputs,
                                                            false);
                }

                // Added same data to the file because the object is grouped (all data equipment with all configurations)
                // Clear data demands
                fileConfigruationModel.Configurations = null;

                // Guardar configuración y datos
                formatter.Serialize(fileStream, fileConfigruationModel);
                // Closes the file after a successful write; the catch block below covers the
                // failing path.
                fileStream.Dispose();
            }
            catch (Exception ex)
            {
                // A failure anywhere in the try block, including the cast or the serialization,
                // lands here and leaves the completion event to report it through Error.
                this.Error = ex;

                if (fileStream != null)
                {
                    fileStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Guarda la configuración enviada desde el equipo parametrizado en el fichero
        /// </summary>
        /// <param name="equipmentData">datos del equipo</param>
        /// <param name="configurationFileModel">fichero</param>
        /// <param name="fileConfigruationModel">fichero temporal para meter los datos</param>
        /// <param name="equipmentNode">EquipmentNodeViewModel</param>
        /// <param name="memoryAddresses">Lista de memoria/direcciones del equipo parametrizado</param>
        private void SaveConfigurationOnLineBusinessD(string fileName,
                                                       EquipmentData equipmentData,
                                                       ConfigurationFileModel configurationFileModel,
                                                       FileConfigurationModel fileConfigruationModel,
                                                       EquipmentNodeViewModel equipmentNode,
                                                       List<ConfigurationItemMemoryModel> memoryAddresses)
        {
            FileStream fileStream = null;
            try
            {
                // Same flow as the other binary variants.
                this.Error = null;

                fileStream = new FileStream(fileName, FileMode.Create);
                BinaryFormatter formatter = new BinaryFormatter();

                // Loop through the groups
                foreach (INode child in equipmentNode.Children)
                {
                    var configurationNode = (ConfigurationNodeViewModel)child;

                    // Takes memoryAddresses like the B variant, but only the
                    // ConfigurationItemOutputs list of the file model, with no demand or input
                    // list.
                    ConfigurationBusinessDViewModel configurationBusinessDViewModel = new ConfigurationBusinessDViewModel(
                                                     configurationNode.SelectedConfiguration,
                                                     equipmentData,
                                                     configurationFileModel,
                                                     memoryAddresses,
                                                     null,
                                                     fileConfigruationModel.ConfigurationItemOutputs,
                                                     false);
                }

                // Added same data to the file because the object is grouped (all data equipment with all configurations)
                // Clear data demands
                fileConfigruationModel.Configurations = null;

                // Guardar configuración y datos
                formatter.Serialize(fileStream, fileConfigruationModel);
                // Closes the file after a successful write.
                fileStream.Dispose();
            }
            catch (Exception ex)
            {
                // Reported through Error rather than thrown, as in the other variants.
                this.Error = ex;

                if (fileStream != null)
                {
                    fileStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Guarda la configuración enviada desde el equipo parametrizado en el fichero
        /// </summary>
        /// <param name="equipmentData">datos del equipo</param>
        /// <param name="configurationFileModel">fichero</param>
        /// <param name="fileConfigruationModel">fichero temporal para meter los datos</param>
        /// <param name="equipmentNode">EquipmentNodeViewModel</param>
        /// <param name="memoryAddresses">Lista de memoria/direcciones del equipo parametrizado</param>
        private void SaveConfigurationOnLineBusinessE(string fileName,
                                                       EquipmentData equipmentData,
                                                       ConfigurationFileModel configurationFileModel,
                                                       FileConfigurationModel fileConfigruationModel,
                                                       EquipmentNodeViewModel equipmentNode,
                                                       List<ConfigurationItemMemoryModel> memoryAddresses,
                                                       Boolean xml = false)
        {
            // Only one of fileStream and sw is opened in a given call, which depends on xml, so
            // both start as null and both are checked in the catch block.
            FileStream fileStream = null;
            StreamWriter sw = null;
            try
            {
                // The two branches build the same view models and clear Configurations in the same
                // way; they differ only in the serializer. BinaryFormatter writes an object's
                // fields, while XmlSerializer writes only public read/write properties and public
                // fields. The two file formats may therefore not hold the same data.
                if (xml == false)
                {
                    this.Error = null;

                    fileStream = new FileStream(fileName, FileMode.Create);
                    // Binary path, identical in behaviour to the D variant but also passing the
                    // ConfigurationItemDemand list.
                    BinaryFormatter formatter = new BinaryFormatter();

                    // Loop through the groups
                    foreach (INode child in equipmentNode.Children)
                    {
                        var configurationNode = (ConfigurationNodeViewModel)child;

                        ConfigurationBusinessEViewModel configurationBusinessEViewModel = new ConfigurationBusinessEViewModel(
                                                         configurationNode.SelectedConfiguration,
                                                         equipmentData,
                                                         configurationFileModel,
                                                         memoryAddresses,
                                                         null,
                                                         fileConfigruationModel.ConfigurationItemOutputs,
                                                         fileConfigruationModel.ConfigurationItemDemand,
                                                         false);
                    }

                    // Added same data to the file because the object is grouped (all data equipment with all configurations)
                    // Clear data demands
                    fileConfigruationModel.Configurations = null;

                    // Guardar configuración y datos
                    formatter.Serialize(fileStream, fileConfigruationModel);
                    // Closes the binary file after a successful write.
                    fileStream.Dispose();
                }
                else
                {
                    this.Error = null;

                    // XML
                    XmlSerializer x = new XmlSerializer(typeof(FileConfigurationModel));

                    // The XmlSerializer above is built before this file is opened, so a type it
                    // cannot handle throws before fileName is touched. Passing false for append
                    // overwrites an existing file. Encoding.UTF8 makes the writer emit a
                    // byte-order mark at the start.
                    sw = new StreamWriter(fileName, false, System.Text.Encoding.UTF8);

                    // Loop through the groups
                    foreach (INode child in equipmentNode.Children)
                    {
                        // Same cast rule as the binary branch: every child must be a
                        // ConfigurationNodeViewModel.
                        var configurationNode = (ConfigurationNodeViewModel)child;

                        // Builds the same view model with the same arguments as the binary branch,
                        // so both formats start from identical list contents.
                        ConfigurationBusinessEViewModel configurationBusinessEViewModel = new ConfigurationBusinessEViewModel(
                                                         configurationNode.SelectedConfiguration,
                                                         equipmentData,
                                                         configurationFileModel,
                                                         memoryAddresses,
                                                         null,
                                                         fileConfigruationModel.ConfigurationItemOutputs,
                                                         fileConfigruationModel.ConfigurationItemDemand,
                                                         false);
                    }

                    // Added same data to the file because the object is grouped (all data equipment with all configurations)
                    // Clear data demands
                    fileConfigruationModel.Configurations = null;

                    // Guardar configuración y datos
                    x.Serialize(sw, fileConfigruationModel);
                    // Disposing the StreamWriter flushes its buffered text. Without it, the end of
                    // the XML document may never be written.
                    sw.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any failure in either branch is stored here, and the completion callback still
                // fires.
                this.Error = ex;

                if (fileStream != null)
                {
                    fileStream.Dispose();
                }

                // Needed for the XML branch, where sw may have been opened before serialization
                // failed.
                if (sw != null)
                {
                    sw.Dispose();
                }
            }
        }

        /// <summary>
        /// Carga los datos de la configuración del equipo
        /// </summary>
        /// <param name="productionEquipmentVersionId">id del equipo</param>
        /// <param name="equipmentName">nombre</param>
        /// <param name="model">modelo</param>
        public event EventHandler<GuidEventArgs> LoadEquipmentDataCompleted;
        /// <summary>
        /// Starts the three-argument LoadEquipmentData on a thread-pool thread and returns before
        /// it runs. The GUID is passed as the async state, so LoadEquipmentDataDelegateCompleted
        /// can hand it back in the event, and callers can match each completion to its request.
        /// Both load overloads raise the same LoadEquipmentDataCompleted event.
        /// </summary>
        internal string LoadEquipmentDataAsync(int productionEquipmentVersionId, string equipmentName, string model)
        {
            // A new GUID per call keeps overlapping requests apart, since they all report through
            // a single event.
            string guid = Guid.NewGuid().ToString();
            LoadEquipmentDataDelegate workerDelegate = new LoadEquipmentDataDelegate(this.LoadEquipmentData);
            // The last two BeginInvoke arguments are the completion callback and the state object.
            // The callback receives that state back through AsyncResult.AsyncState.
            workerDelegate.BeginInvoke(productionEquipmentVersionId, equipmentName, model, new AsyncCallback(this.LoadEquipmentDataDelegateCompleted), guid);
            return guid;
        }

        /// <summary>
        /// Carga los datos de la configuración del equipo
        /// </summary>
        /// <param name="productionEquipmentVersionId">id del equipo</param>
        /// <param name="equipmentName">nombre</param>
        /// <param name="model">modelo</param>
        /// <param name="culture">cultura</param>
        internal string LoadEquipmentDataAsync(int productionEquipmentVersionId, string equipmentName, string model, string culture)
        {
            // A fresh GUID for this request, used to tell its completion apart from others on the
            // same event.
            string guid = Guid.NewGuid().ToString();
            // This delegate type is bound to the four-argument LoadEquipmentData overload, so
            // culture reaches the EquipmentData constructor. Completion uses the same callback and
            // event as the overload without culture.
            LoadEquipmentDataBusinessFDelegate workerDelegate = new LoadEquipmentDataBusinessFDelegate(this.LoadEquipmentData);
            workerDelegate.BeginInvoke(productionEquipmentVersionId, equipmentName, model, culture, new AsyncCallback(this.LoadEquipmentDataDelegateCompleted), guid);
            return guid;
        }

        /// <summary>
        /// Guarda la configuración enviada desde el equipo
        /// </summary>
        /// <param name="fileName">nombre del fichero</param>
        /// <param name="equipmentData">datos del equipo</param>
        /// <param name="configurationFileModel">fichero</param>
        /// <param name="fileConfigruationModel">fichero temporal para meter los datos</param>
        /// <param name="equipmentNode">EquipmentNodeViewModel</param>
        public event EventHandler<GuidEventArgs> SaveConfigurationOnLineCompleted;
        /// <summary>
        /// Its parameter list matches SaveConfigurationOnLineBusinessA exactly, which lets
        /// BeginInvoke take the same arguments plus the callback and state.
        /// </summary>
        internal delegate void SaveConfigurationOnLineBusinessADelegate(string fileName,
                                                                        EquipmentData equipmentData,
                                                                        ConfigurationFileModel configurationFileModel,
                                                                        FileConfigurationModel fileConfigruationModel,
                                                                        EquipmentNodeViewModel equipmentNode);
        /// <summary>
        /// Starts SaveConfigurationOnLineBusinessA on a thread-pool thread and returns its GUID at
        /// once. The objects passed in are used on that thread while the caller keeps running. The
        /// caller's fileConfigruationModel has its Configurations cleared during the save.
        /// </summary>
        internal string SaveConfigurationOnLineBusinessAAsync(string fileName,
                                                              EquipmentData equipmentData,
                                                              ConfigurationFileModel configurationFileModel,
                                                              FileConfigurationModel fileConfigruationModel,
                                                              EquipmentNodeViewModel equipmentNode)
        {
            // Identifies this save in SaveConfigurationOnLineCompleted, the event shared by all
            // five save variants.
            string guid = Guid.NewGuid().ToString();
            SaveConfigurationOnLineBusinessADelegate workerDelegate = new SaveConfigurationOnLineBusinessADelegate(this.SaveConfigurationOnLineBusinessA);
            workerDelegate.BeginInvoke(fileName,
                                        equipmentData,
                                        configurationFileModel,
                                        fileConfigruationModel,
                                        equipmentNode,
                                        new AsyncCallback(this.SaveConfigurationOnLineBusinessADelegateCompleted),
                                        guid);
            // Returned before the file is written. The file is complete only once the completion
            // event carrying this GUID has fired and Error is null.
            return guid;
        }

        /// <summary>
        /// Guarda la configuración enviada desde el equipo
        /// </summary>
        /// <param name="fileName">nombre del fichero</param>
        /// <param name="equipmentData">datos del equipo</param>
        /// <param name="configurationFileModel">fichero</param>
        /// <param name="fileConfigruationModel">fichero temporal para meter los datos</param>
        /// <param name="equipmentNode">EquipmentNodeViewModel</param>
        /// <param name="memoryAddresses">Lista de memoria/direcciones del equipo parametrizado</param>
        internal delegate void SaveConfigurationOnLineBusinessBDelegate(string fileName,
                                                                        EquipmentData equipmentData,
                                                                        ConfigurationFileModel configurationFileModel,
                                                                        FileConfigurationModel fileConfigruationModel,
                                                                        EquipmentNodeViewModel equipmentNode,
                                                                        List<ConfigurationItemMemoryModel> memoryAddresses);
        /// <summary>
        /// Background launcher for the B variant. It forwards memoryAddresses along with the common
        /// arguments, and reports through the shared save event.
        /// </summary>
        internal string SaveConfigurationOnLineBusinessBAsync(string fileName,
                                                              EquipmentData equipmentData,
                                                              ConfigurationFileModel configurationFileModel,
                                                              FileConfigurationModel fileConfigruationModel,
                                                              EquipmentNodeViewModel equipmentNode,
                                                              List<ConfigurationItemMemoryModel> memoryAddresses)
        {
            // A GUID unique to this save request.
            string guid = Guid.NewGuid().ToString();
            SaveConfigurationOnLineBusinessBDelegate workerDelegate = new SaveConfigurationOnLineBusinessBDelegate(this.SaveConfigurationOnLineBusinessB);
            // Arguments are forwarded in the delegate's parameter order, followed by the callback
            // and the GUID as state.
            workerDelegate.BeginInvoke(fileName,
                                        equipmentData,
                                        configurationFileModel,
                                        fileConfigruationModel,
                                        equipmentNode,
                                        memoryAddresses,
                                        new AsyncCallback(this.SaveConfigurationOnLineBusinessBDelegateCompleted),
                                        guid);
            return guid;
        }

        /// <summary>
        /// Guarda la configuración enviada desde el equipo
        /// </summary>
        /// <param name="fileName">nombre del fichero</param>
        /// <param name="equipmentData">datos del equipo</param>
        /// <param name="configurationFileModel">fichero</param>
        /// <param name="fileConfigruationModel">fichero temporal para meter los datos</param>
        /// <param name="equipmentNode">EquipmentNodeViewModel</param>
        internal delegate void SaveConfigurationOnLineBusinessCDelegate(string fileName,
                                                                        EquipmentData equipmentData,
                                                                        ConfigurationFileModel configurationFileModel,
                                                                        FileConfigurationModel fileConfigruationModel,
                                                                        EquipmentNodeViewModel equipmentNode);
        /// <summary>
        /// Background launcher for the C variant, with the same GUID and completion pattern as the
        /// A variant.
        /// </summary>
        internal string SaveConfigurationOnLineBusinessCAsync(string fileName,
                                                              EquipmentData equipmentData,
                                                              ConfigurationFileModel configurationFileModel,
                                                              FileConfigurationModel fileConfigruationModel,
                                                              EquipmentNodeViewModel equipmentNode)
        {
            // A GUID unique to this save request.
            string guid = Guid.NewGuid().ToString();
            SaveConfigurationOnLineBusinessCDelegate workerDelegate = new SaveConfigurationOnLineBusinessCDelegate(this.SaveConfigurationOnLineBusinessC);
            // The C callback raises the same SaveConfigurationOnLineCompleted event as every other
            // variant.
            workerDelegate.BeginInvoke(fileName,
                                        equipmentData,
                                        configurationFileModel,
                                        fileConfigruationModel,
                                        equipmentNode,
                                        new AsyncCallback(this.SaveConfigurationOnLineBusinessCDelegateCompleted),
                                        guid);
            return guid;
        }

        /// <summary>
        /// Guarda la configuración enviada desde el equipo
        /// </summary>
        /// <param name="fileName">nombre del fichero</param>
        /// <param name="equipmentData">datos del equipo</param>
        /// <param name="configurationFileModel">fichero</param>
        /// <param name="fileConfigruationModel">fichero temporal para meter los datos</param>
        /// <param name="equipmentNode">EquipmentNodeViewModel</param>
        /// <param name="memoryAddresses">Lista de memoria/direcciones del equipo parametrizado</param>
        internal delegate void SaveConfigurationOnLineBusinessDDelegate(string fileName,
                                                                        EquipmentData equipmentData,
                                                                        ConfigurationFileModel configurationFileModel,
                                                                        FileConfigurationModel fileConfigruationModel,
                                                                        EquipmentNodeViewModel equipmentNode,
                                                                        List<ConfigurationItemMemoryModel> memoryAddresses);
        /// <summary>
        /// Background launcher for the D variant, forwarding memoryAddresses.
        /// </summary>
        internal string SaveConfigurationOnLineBusinessDAsync(string fileName,
                                                              EquipmentData equipmentData,
                                                              ConfigurationFileModel configurationFileModel,
                                                              FileConfigurationModel fileConfigruationModel,
                                                              EquipmentNodeViewModel equipmentNode,
                                                              List<ConfigurationItemMemoryModel> memoryAddresses)
        {
            // A GUID unique to this save request.
            string guid = Guid.NewGuid().ToString();
            SaveConfigurationOnLineBusinessDDelegate workerDelegate = new SaveConfigurationOnLineBusinessDDelegate(this.SaveConfigurationOnLineBusinessD);
            // Completion goes through the D callback, which raises the shared save event.
            workerDelegate.BeginInvoke(fileName,
                                        equipmentData,
                                        configurationFileModel,
                                        fileConfigruationModel,
                                        equipmentNode,
                                        memoryAddresses,
                                        new AsyncCallback(this.SaveConfigurationOnLineBusinessDDelegateCompleted),
                                        guid);
            return guid;
        }

        /// <summary>
        /// Guarda la configuración enviada desde el equipo
        /// </summary>
        /// <param name="fileName">nombre del fichero</param>
        /// <param name="equipmentData">datos del equipo</param>
        /// <param name="configurationFileModel">fichero</param>
        /// <param name="fileConfigruationModel">fichero temporal para meter los datos</param>
        /// <param name="equipmentNode">EquipmentNodeViewModel</param>
        /// <param name="memoryAddresses">Lista de memoria/direcciones del equipo parametrizado</param>
        internal delegate void SaveConfigurationOnLineBusinessEDelegate(string fileName,
                                                                        EquipmentData equipmentData,
                                                                        ConfigurationFileModel configurationFileModel,
                                                                        FileConfigurationModel fileConfigruationModel,
                                                                        EquipmentNodeViewModel equipmentNode,
                                                                        List<ConfigurationItemMemoryModel> memoryAddresses,
                                                                        Boolean xml = false);
        /// <summary>
        /// The branches differ only in the literal passed for xml, so the effect is that xml is
        /// forwarded to SaveConfigurationOnLineBusinessE. true selects the XML writer and false the
        /// BinaryFormatter.
        /// </summary>
        internal string SaveConfigurationOnLineBusinessEAsync(string fileName,
                                                              EquipmentData equipmentData,
                                                              ConfigurationFileModel configurationFileModel,
                                                              FileConfigurationModel fileConfigruationModel,
                                                              EquipmentNodeViewModel equipmentNode,
                                                              List<ConfigurationItemMemoryModel> memoryAddresses,
                                                              Boolean xml = false)
        {
            if (xml == false)
            {
                string guid = Guid.NewGuid().ToString();
                // The optional xml parameter of the delegate still has to be given explicitly,
                // because it comes before the callback and state arguments in BeginInvoke.
                SaveConfigurationOnLineBusinessEDelegate workerDelegate = new SaveConfigurationOnLineBusinessEDelegate(this.SaveConfigurationOnLineBusinessE);
                workerDelegate.BeginInvoke(fileName,
                                            equipmentData,
                                            configurationFileModel,
                                            fileConfigruationModel,
                                            equipmentNode,
                                            memoryAddresses,
                                            false,
                                            new AsyncCallback(this.SaveConfigurationOnLineBusinessEDelegateCompleted),
                                            guid);
                // Returned immediately; the binary save runs in the background.
                return guid;
            }
            else
            {
                string guid = Guid.NewGuid().ToString();
                SaveConfigurationOnLineBusinessEDelegate workerDelegate = new SaveConfigurationOnLineBusinessEDelegate(this.SaveConfigurationOnLineBusinessE);
                workerDelegate.BeginInvoke(fileName,
                                            equipmentData,
                                            configurationFileModel,
                                            fileConfigruationModel,
                                            equipmentNode,
                                            memoryAddresses,
                                            true,
                                            new AsyncCallback(this.SaveConfigurationOnLineBusinessEDelegateCompleted),
                                            guid);
                // Returned immediately; the XML save runs in the background.
                return guid;
            }
        }

        /// <summary>
        /// Called on the thread-pool thread that ran LoadEquipmentData, after it has returned. Any
        /// handler that touches WPF or WinForms controls must marshal back to the UI thread itself.
        /// </summary>
        private void LoadEquipmentDataDelegateCompleted(IAsyncResult result)
        {
            // A delegate's BeginInvoke hands the callback an AsyncResult. Its AsyncState is the
            // GUID string given to BeginInvoke, and ToString returns that string unchanged.
            AsyncResult asyncResult = (AsyncResult)result;

            // Copying the event to a local first means an unsubscribe on another thread between
            // the null check and the call cannot leave a null delegate to invoke.
            EventHandler<GuidEventArgs> handler = this.LoadEquipmentDataCompleted;
            if (handler != null)
            {
                handler(this, new GuidEventArgs(asyncResult.AsyncState.ToString()));
            }
        }

        /// <summary>
        /// Raised on the worker thread once the A save has returned, whether it succeeded or stored
        /// an exception in Error.
        /// </summary>
        private void SaveConfigurationOnLineBusinessADelegateCompleted(IAsyncResult result)
        {
            AsyncResult asyncResult = (AsyncResult)result;

            // Local copy for the same reason as in the load callback.
            EventHandler<GuidEventArgs> handler = this.SaveConfigurationOnLineCompleted;
            if (handler != null)
            {
                handler(this, new GuidEventArgs(asyncResult.AsyncState.ToString()));
            }
        }

        /// <summary>
        /// Same as the A callback; only the async result it receives differs.
        /// </summary>
        private void SaveConfigurationOnLineBusinessBDelegateCompleted(IAsyncResult result)
        {
            AsyncResult asyncResult = (AsyncResult)result;

            EventHandler<GuidEventArgs> handler = this.SaveConfigurationOnLineCompleted;
            if (handler != null)
            {
                handler(this, new GuidEventArgs(asyncResult.AsyncState.ToString()));
            }
        }

        /// <summary>
        /// Same as the A callback, raising the shared save event with the GUID of the C request.
        /// </summary>
        private void SaveConfigurationOnLineBusinessCDelegateCompleted(IAsyncResult result)
        {
            AsyncResult asyncResult = (AsyncResult)result;

            EventHandler<GuidEventArgs> handler = this.SaveConfigurationOnLineCompleted;
            if (handler != null)
            {
                handler(this, new GuidEventArgs(asyncResult.AsyncState.ToString()));
            }
        }

        /// <summary>
        /// Same as the A callback, for the D request.
        /// </summary>
        private void SaveConfigurationOnLineBusinessDDelegateCompleted(IAsyncResult result)
        {
            AsyncResult asyncResult = (AsyncResult)result;

            EventHandler<GuidEventArgs> handler = this.SaveConfigurationOnLineCompleted;
            if (handler != null)
            {
                handler(this, new GuidEventArgs(asyncResult.AsyncState.ToString()));
            }
        }

        /// <summary>
        /// Same as the A callback, for the E request in either binary or XML mode. The event does
        /// not say which format was written.
        /// </summary>
        private void SaveConfigurationOnLineBusinessEDelegateCompleted(IAsyncResult result)
        {
            AsyncResult asyncResult = (AsyncResult)result;

            EventHandler<GuidEventArgs> handler = this.SaveConfigurationOnLineCompleted;
            if (handler != null)
            {
                // The GUID lets handlers find which save finished. Handlers must then read Error
                // for its outcome.
                handler(this, new GuidEventArgs(asyncResult.AsyncState.ToString()));
            }
        }

        #endregion
    }
}
