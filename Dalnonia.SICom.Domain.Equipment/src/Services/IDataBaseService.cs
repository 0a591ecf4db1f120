/*
 * Looks up a DataBase entity by id or by name and updates one, returning a string; no delete is
 * declared.
 */
using Dalnonia.SICom.Domain.Equipment.Entities;
namespace Dalnonia.SICom.Domain.Equipment.Services
{
    public interface IDataBaseService
    {
        DataBase FindDataBase(int id);
        DataBase FindDataBaseByName(string name);
        string UpdateDataBase(DataBase dataBase);
        
    }
}
