using Dalnonia.SICom.Domain.Core;

namespace Dalnonia.SICom.Infrastructure.Data.Core
{
    /// <summary>
    /// Access to a unit of work through its concrete context interface.
    /// </summary>
    public static class UnitOfWorkExtensions
    {
        /// <summary>
        /// The unit of work as T, or null when it is not one.
        /// </summary>
        public static T As<T>(this IUnitOfWork unitOfWork) where T : class
        {
            return unitOfWork as T;
        }
    }
}
