// The host's part: configuration and DI. It never connects, so no SQL Server is needed.
using Aldavo.Labs.Data.YardImportsEntities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

var configuration = new ConfigurationBuilder()
    .AddInMemoryCollection(new Dictionary<string, string?>
    {
        ["ConnectionStrings:YardImports"] = "Server=localhost;Database=YardImports;Integrated Security=true"
    })
    .Build();

using var provider = new ServiceCollection()
    .AddSingleton<IConfiguration>(configuration)
    .AddYardImportsDbContext("YardImportsExample", "YardImports")
    .BuildServiceProvider();

using var scope = provider.CreateScope();
var context = scope.ServiceProvider.GetRequiredService<YardImportsContext>();
Console.WriteLine(context.Database.ProviderName);
Console.WriteLine(context.Database.GetConnectionString());
Console.WriteLine(context.Database.GenerateCreateScript());
