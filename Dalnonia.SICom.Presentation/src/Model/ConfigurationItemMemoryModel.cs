/*
 * Holds an id and an address pair that is set once in the constructor and readable afterwards.
 */
namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationItemMemoryModel
    {
        #region Constructors

        public ConfigurationItemMemoryModel(int id, int address)
        {
            Id = id;
            Address = address;
        }

        #endregion

        #region Properties

        public int Id { get; private set; }
        public int Address { get; private set; }

        #endregion
    }
}
