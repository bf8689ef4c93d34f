using Aldavo.Labs.Data.YardImportsEntities;
using Aldavo.Labs.Data.YardImportsEntities.Entities;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace YardImportsTests;

public class YardImportsContextTests
{
    /// <summary>
    /// Uses connection name Yard and app name YardApp. It only reads metadata and script text, so
    /// no database server is needed.
    /// </summary>
    private static DatabaseFacade Registered() => new ServiceCollection()
        .AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(
            new Dictionary<string, string?> { ["ConnectionStrings:Yard"] = "Server=localhost;Database=Yard" }).Build())
        .AddYardImportsDbContext("YardApp", "Yard")
        .BuildServiceProvider().CreateScope().ServiceProvider.GetRequiredService<YardImportsContext>().Database;

    // Stands in for SQL Server, which can't run here: an in-memory SQLite database with a newid()
    // function and the schema that EnsureCreated makes from the context's own model.
    private static YardImportsContext StandIn()
    {
        var context = new YardImportsContext(
            new DbContextOptionsBuilder<YardImportsContext>().UseSqlite("Data Source=:memory:").Options);
        // An in-memory SQLite database lives only while its connection is open. Opening it here
        // keeps EnsureCreated's schema for the whole test.
        context.Database.OpenConnection();
        ((SqliteConnection)context.Database.GetDbConnection())
            .CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant());
        context.Database.EnsureCreated();
        return context;
    }

    [Fact]
    public void RegistersOnSqlServerWithNamedConnectionAndAppName()
    {
        var database = Registered();
        Assert.Equal("Microsoft.EntityFrameworkCore.SqlServer", database.ProviderName);
        // The registered string is read back in the builder's own keywords: Server becomes Data
        // Source, Database becomes Initial Catalog, and Application Name is added.
        Assert.Equal("Data Source=localhost;Initial Catalog=Yard;Application Name=YardApp", database.GetConnectionString());
    }

    [Fact]
    public void MapsTheThreeTablesForSqlServer()
    {
        var script = Registered().GenerateCreateScript();
        // Splits the script on GO and keeps the one batch that creates the named table. Single
        // throws if no batch matches or more than one does.
        string Table(string name) => script.Split("GO").Single(s => s.Contains($"CREATE TABLE [{name}]"));

        Assert.Contains("[ID] uniqueidentifier NOT NULL DEFAULT ((newid()))", Table("FollowApp"));
        Assert.Contains("[ID] uniqueidentifier NOT NULL DEFAULT ((newid()))", Table("EcocentriApp"));
        Assert.DoesNotContain("PRIMARY KEY", Table("EcocentriApp"));
        Assert.Contains("[ID] int NOT NULL IDENTITY", Table("Queue"));
        Assert.Contains("CONSTRAINT [PK_Queue_1] PRIMARY KEY ([ID])", Table("Queue"));
        Assert.Contains("[Scope] varchar(50) NULL", Table("Queue"));
        Assert.Contains("[SentAt] datetime NOT NULL", Table("Queue"));
        Assert.Contains("[ErrorDetail] varchar(250) NULL", Table("FollowApp"));
        // The index statements sit in batches of their own, so they are checked against the whole
        // script.
        Assert.Contains("CREATE INDEX [IX_FollowApp] ON [FollowApp] ([ProcessedAt])", script);
        Assert.Contains("CREATE INDEX [IX_FollowApp_1] ON [FollowApp] ([SentAt])", script);
    }

    [Fact]
    public void FollowAppGetsDatabaseIdsAndIsMarkedProcessed()
    {
        using var context = StandIn();
        var first = new FollowApp { JsonContent = "1" };
        var second = new FollowApp { JsonContent = "2" };
        context.FollowApps.AddRange(first, second);
        // The id is still Guid.Empty after Add because the database's newid() default fills it
        // during SaveChanges.
        Assert.Equal(Guid.Empty, first.Id);
        context.SaveChanges();
        Assert.NotEqual(first.Id, second.Id);
        // Clearing the tracker makes the next query read rows from the database rather than reuse
        // the tracked objects.
        context.ChangeTracker.Clear();

        // Ordering by JsonContent puts "1" before "2", so the first unprocessed row is the one
        // added first.
        var row = context.FollowApps.Where(f => f.ProcessedAt == null).OrderBy(f => f.JsonContent).First();
        Assert.Equal(first.Id, row.Id);
        (row.ProcessedAt, row.HasError, row.ErrorDetail) = (DateTime.UtcNow, true, "bad");
        context.SaveChanges();
        context.ChangeTracker.Clear();

        // With the first row now stamped, exactly one row has a null ProcessedAt.
        Assert.Equal(second.Id, context.FollowApps.Single(f => f.ProcessedAt == null).Id);
    }

    [Fact]
    public void QueueNumbersRowsAndFiltersOnProviderAndScope()
    {
        using var context = StandIn();
        context.Queues.AddRange(new Queue { Provider = "Yard", Scope = "In" }, new Queue { Provider = "Yard", Scope = "Out" });
        context.SaveChanges();
        context.ChangeTracker.Clear();

        var row = context.Queues.Single(q => q.Provider == "Yard" && q.Scope == "Out");
        // In the fresh database the rows are numbered in the order added, so In gets 1 and Out
        // gets 2.
        Assert.Equal(2, row.Id);
        row.ProcessedAt = DateTime.UtcNow;
        context.SaveChanges();
        context.ChangeTracker.Clear();

        Assert.Equal(1, context.Queues.Single(q => q.ProcessedAt == null).Id);
    }

    [Fact]
    public void EcocentriAppIsReadButNeverTracked()
    {
        using var context = StandIn();
        foreach (var json in new[] { "x", "y" })
        {
            // The rows go in through raw SQL because the context cannot add this type. The
            // interpolated values are sent as parameters, and ID is left to its default.
            context.Database.ExecuteSql($"INSERT INTO EcocentriApp (SentAt, JsonContent, HasError) VALUES ({DateTime.UtcNow}, {json}, {false})");
        }

        Assert.Equal(new[] { "x", "y" }, context.EcocentriApps.OrderBy(e => e.JsonContent).Select(e => e.JsonContent));
        // Add throws, so EcocentriApp can be queried but not inserted through the context.
        Assert.Throws<InvalidOperationException>(() => context.EcocentriApps.Add(new EcocentriApp()));
    }
}
