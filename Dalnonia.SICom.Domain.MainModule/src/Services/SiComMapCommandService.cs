using System;
using System.Linq;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Domain.MainModule.Contracts;
using Dalnonia.SICom.Domain.MainModule.Properties;


namespace Dalnonia.SICom.Domain.MainModule.Services
{
    /// <summary>
    /// This service define the business logic for MapCommand.
    /// </summary>  
	public class SiComMapCommandService: ISiComMapCommandService
    {
        #region SiComMapCommandService

		/// <summary>
		/// This constructor creates a new instance with a repository.
        /// <param name="mapCommandRepository">Repository, interface ISiComModbusMapCommandRepository.</param>
        /// </summary>  
        public SiComMapCommandService(ISiComModbusMapCommandRepository mapCommandRepository)
        {
          // A null repository is rejected here, so the lookup below needs no null check.
          if (mapCommandRepository == null)
    			throw new ArgumentNullException(Resources.ExceptionDependenciesAreNotInitialized);

            this._MapCommandRepository = mapCommandRepository;
        }    

        #endregion

        #region ISiComMapCommandService Members

		/// <summary>
		/// This method gets the Map Command By Name.
        /// <param name="name">String.</param>
		/// <returns>MapCommand</returns>
		/// </summary> 	
        public SiComModbusMapCommand FindMapCommandByName(string name)
        {
            var specMapCommandByName = new SiComModbusMapCommandByNameSpecification(name);

            // The repository may return several commands for one name; only the first is kept, and
            // the result is null when none match.
            return _MapCommandRepository.FindMapCommandsByName(specMapCommandByName).ToList().FirstOrDefault();    			    		
        }
		
        #endregion   

        #region IDisposable Members

		/// <summary>
		/// This method confirm dispose the class.
		/// </summary> 	
        public void Dispose()
        {
            try
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                throw;
            }
        }

        ~SiComMapCommandService()
        {
            // With disposing false nothing is released, so the finalizer never touches the managed
            // context.
            this.Dispose(false);
        }

		/// <summary>
		/// This method heredity or sub class force the disposing.
        /// <param name="disposing">bool. True dispose, otherwise False. </param>
		/// </summary> 	
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Disposing the service disposes the repository's store context, which is
                    // shared by anything else holding the same repository.
                    if (this._MapCommandRepository != null && this._MapCommandRepository.StoreContext != null)
                        this._MapCommandRepository.StoreContext.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Private members.

        private ISiComModbusMapCommandRepository _MapCommandRepository;
        #endregion
    }
}
