/*
 * An Entity Framework Core context over a SQLite file holding three sets of local data;
 * constructing it sets up SQLite and creates the schema if it is absent.
 */
using Microsoft.EntityFrameworkCore;
using SQLitePCL;
using Evmeria.Mobile.Core.Entity.Models;
using Evmeria.Mobile.Core.Helpers;
using Evmeria.Core.Configuration;

namespace Evmeria.Mobile.Core.Context;

internal class LocalStorageContext : DbContext
{
    #region definitions

    public DbSet<LocalMainData> LocalBaseData { get; set; }
    public DbSet<LocalProcessData> LocalProcessData { get; set; }
    public DbSet<LocalSynchronizationData> LocalSynchronizationData { get; set; }

    #endregion definitions

    #region constructors

    public LocalStorageContext()
    {
        // SQLite provider setup must run before EnsureCreated opens the database.
        Batteries_V2.Init();
        Database.EnsureCreated();
    }

    #endregion constructors

    #region events 

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // The file sits in the app data directory and is named after the configured system name
        // plus .db3.
        var dbName = System.IO.Path.Combine(FileSystemHelper.AppDataDirectory, $"{ConfigurationManager.AppSettings.SystemName}.db3");
        optionsBuilder.UseSqlite($"Filename={dbName}");
    }

    #endregion events
}
