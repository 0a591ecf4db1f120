namespace Dalnonia.SICom.Domain.Core
{
    /// <summary>
    /// How a unit of work commits its changes. The contexts treat ClientWins apart (on a concurrency
    /// conflict the store values are refreshed and the client values saved again); every other
    /// option saves the changes and lets a conflict reach the caller.
    /// </summary>
    public enum CommitOption
    {
        SaveChanges,
        SaveOnly,
        SaveAll,
        CommitAll,
        ClientWins,
        AcceptAllChangesAfterSave,
        EnsureAtomicRecord,
        LocalOverwite,
        RollbackOnException,
        SaveAndCloseConnection,
        SaveAndRefreshChanges,
        SaveOnlyCurrentTransaction
    }
}
