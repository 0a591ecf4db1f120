/*
 * Names the engine's internal operation states as an enum. Sleep is fixed at zero, so it is the
 * value of any field of this type that has not been assigned.
 */
namespace Dalnonia.SICom.App.Engine
{
    internal enum SIComEngineOperations
    {            
        Sleep = 0,        
        InitSession,        
        InitSessionEncrypt,        
        DogTags,                       
        DogTagsTwo,        
        DogTagsAlias,        
        LevelAccess,        
        Permission,        
        InProgress,        
        InSleepProgress,        
        Reboot,        
        Idle,        
        Repeat,        
        Exit        
    };
}
