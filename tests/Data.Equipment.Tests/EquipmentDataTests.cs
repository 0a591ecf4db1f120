using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Xunit;

namespace Data.Equipment.Tests
{
    public class EquipmentDataTests
    {
        private const string Model = "SIAF";

        [Fact]
        public void Smoke()
        {
            var pev = IoCFactory.Resolve<IProductionEquipmentVersionService>(Model).FindProductionEquipmentVersionById(1);
            Assert.NotNull(pev);
        }
    }
}
