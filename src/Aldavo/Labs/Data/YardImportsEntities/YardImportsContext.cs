/*
 * Exposes the three import tables as DbSets and adds mapping details the attributes lack: newid()
 * defaults for the GUID IDs and Queue's key constraint name.
 */
using Microsoft.EntityFrameworkCore;
using Aldavo.Labs.Data.YardImportsEntities.Entities;

namespace Aldavo.Labs.Data.YardImportsEntities;

public class YardImportsContext : DbContext
{
    public YardImportsContext(DbContextOptions<YardImportsContext> options) : base(options)
    {
        /* Empty */
    }

    public virtual DbSet<EcocentriApp> EcocentriApps { get; set; } = null!;

    public virtual DbSet<FollowApp> FollowApps { get; set; } = null!;

    public virtual DbSet<Queue> Queues { get; set; } = null!;
    
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<EcocentriApp>(entity =>
        {
            // SQL Server then fills ID when an insert omits it.
            entity.Property(e => e.Id).HasDefaultValueSql("(newid())");
        });

        modelBuilder.Entity<FollowApp>(entity =>
        {
            entity.Property(e => e.Id).HasDefaultValueSql("(newid())");
        });

        modelBuilder.Entity<Queue>(entity =>
        {
            // Queue's [Key] already sets the key; this only names its constraint.
            entity.HasKey(e => e.Id).HasName("PK_Queue_1");
        });
    }
}
