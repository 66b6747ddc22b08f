// SQL Server stand-in (not SQL Server): serves System.Data.SqlClient over TDS on 127.0.0.1 and runs its T-SQL
// in an in-memory SQLite database. Usage: dotnet run --project stubs/SqlServerStandIn -- <port> <schema.sql>
using System;
using System.IO;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn <port> <schema.sql>");
                Environment.Exit(2);
            }
            StandInServer server = new StandInServer(File.ReadAllText(args[1]));
            server.Start(int.Parse(args[0]));
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
