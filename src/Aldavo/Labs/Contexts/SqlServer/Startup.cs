/*
 * Registers a DbContext on SQL Server with the connection string of the given name from the
 * host's configuration, tagged with the app name as the connection's application name.
 */
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;

namespace Aldavo.Labs.Contexts.SqlServer;

public static class Startup
{
    public static IServiceCollection AddSqlServer<TContext>(
        this IServiceCollection services,
        string appName,
        string connectionStringName)
        where TContext : DbContext
        => services.AddDbContext<TContext>((provider, options) =>
        {
            var configuration = provider.GetRequiredService<IConfiguration>();
            var builder = new SqlConnectionStringBuilder(configuration.GetConnectionString(connectionStringName))
            {
                ApplicationName = appName
            };
            options.UseSqlServer(builder.ConnectionString);
        });
}
