/*
 * Registers YardImportsContext by passing the app name and connection string name straight to
 * AddSqlServer, returning its result for chaining.
 */
using Microsoft.Extensions.DependencyInjection;
using Aldavo.Labs.Contexts.SqlServer;

namespace Aldavo.Labs.Data.YardImportsEntities;

public static class Startup
{
    public static IServiceCollection AddYardImportsDbContext(
        this IServiceCollection services,
        string appName,
        string connectionStringName)
        => services.AddSqlServer<YardImportsContext>(appName, connectionStringName);
}
