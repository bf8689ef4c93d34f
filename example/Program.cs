/*
 * Puts a connection string named YardImports in in-memory configuration, registers the context
 * with app name YardImportsExample, and prints the provider, connection string and SQL Server
 * create script.
 */
using Aldavo.Labs.Data.YardImportsEntities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
{
    ["ConnectionStrings:YardImports"] = "Server=localhost;Database=YardImports"
}).Build();

using var scope = new ServiceCollection()
    .AddSingleton<IConfiguration>(configuration)
    .AddYardImportsDbContext("YardImportsExample", "YardImports")
    .BuildServiceProvider().CreateScope();
// None of the three outputs opens a connection; they come from configuration and the model.
var database = scope.ServiceProvider.GetRequiredService<YardImportsContext>().Database;
Console.WriteLine(database.ProviderName);
Console.WriteLine(database.GetConnectionString());
Console.WriteLine(database.GenerateCreateScript());
