// Stand-in for ElbeTra.Web.NorthwindDomainService, the web server's domain service behind
// ElbeTra-Web-NorthwindDomainService.svc, which NorthwindDomainContext calls. It answers the query
// operations ElbeTra loads and SubmitChanges for customers from the PostgreSQL database of
// 003_ElbeTraWebClientBin/northwind.sql, through Npgsql, every value a parameter.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Client;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;
using Npgsql;

namespace ElbeTra.Web
{
    [EnableClientAccess]
    public sealed class NorthwindDomainService : DomainService
    {
        /// <summary>
        /// The database: the NORTHWIND_DB environment variable, else the "Northwind" connection
        /// string of the application's configuration, else PostgreSQL on this machine.
        /// </summary>
        public static string ConnectionString =>
            Environment.GetEnvironmentVariable("NORTHWIND_DB")
            ?? ConfigurationManager.ConnectionStrings["Northwind"]?.ConnectionString
            ?? "Host=localhost;Port=5432;Username=postgres;Database=northwind";

        private static readonly Dictionary<string, string> queries = new Dictionary<string, string>
        {
            ["GetCustomers"] = "SELECT * FROM \"Customers\" ORDER BY \"CustomerID\"",
            ["GetInvoices"] = "SELECT * FROM \"Invoices\" ORDER BY \"OrderID\", \"ProductID\"",
            ["GetCategory_Sales_for_1997"] = "SELECT * FROM \"Category Sales for 1997\" ORDER BY \"CategoryName\"",
            ["GetDailySales1"] = "SELECT * FROM \"DailySales\" ORDER BY \"OrderDate\"",
        };

        // The tables SubmitChanges writes, by entity type.
        private static readonly Dictionary<string, string> tables = new Dictionary<string, string>
        {
            ["Customer"] = "Customers",
        };

        private NpgsqlConnection connection;

        private NpgsqlConnection Connection
        {
            get
            {
                if (connection == null)
                {
                    connection = new NpgsqlConnection(ConnectionString);
                    connection.Open();
                }
                return connection;
            }
        }

        public override IEnumerable<IDictionary<string, object>> Query(string queryName, IDictionary<string, object> parameters)
        {
            if (!queries.TryGetValue(queryName, out string sql))
                throw new DomainException($"The query operation '{queryName}' is not available.");
            var rows = new List<IDictionary<string, object>>();
            using (var command = new NpgsqlCommand(sql, Connection))
            using (NpgsqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new Dictionary<string, object>();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader.GetValue(i);
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>Applies the entries in one transaction: all of them or, on an error, none.</summary>
        public override IEnumerable<ChangeSetEntry> Submit(IEnumerable<ChangeSetEntry> changeSet)
        {
            List<ChangeSetEntry> entries = changeSet.ToList();
            using (NpgsqlTransaction transaction = Connection.BeginTransaction())
            {
                foreach (ChangeSetEntry entry in entries)
                {
                    using (NpgsqlCommand command = CreateCommand(entry))
                    {
                        command.Transaction = transaction;
                        command.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
            return entries;
        }

        private NpgsqlCommand CreateCommand(ChangeSetEntry entry)
        {
            Type type = entry.Entity.GetType();
            if (!tables.TryGetValue(type.Name, out string table))
                throw new DomainException($"Entities of type '{type.Name}' can't be changed through this service.");
            List<PropertyInfo> members = type.GetProperties().Where(p => p.IsDefined(typeof(DataMemberAttribute), true)).ToList();
            List<PropertyInfo> keys = members.Where(p => p.IsDefined(typeof(KeyAttribute), true)).ToList();
            var command = new NpgsqlCommand { Connection = Connection };
            Func<string, object, string> parameter = (prefix, value) =>
            {
                string name = prefix + command.Parameters.Count;
                command.Parameters.AddWithValue(name, value ?? DBNull.Value);
                return "@" + name;
            };
            // Deletes and updates find the row by the key's original value.
            Entity keyValues = entry.OriginalEntity ?? entry.Entity;
            Func<string> where = () => string.Join(" AND ", keys.Select(k => $"\"{k.Name}\" = {parameter("k", k.GetValue(keyValues, null))}"));
            switch (entry.Operation)
            {
                case EntityOperationType.Insert:
                    command.CommandText = $"INSERT INTO \"{table}\" ({string.Join(", ", members.Select(m => $"\"{m.Name}\""))}) " +
                        $"VALUES ({string.Join(", ", members.Select(m => parameter("p", m.GetValue(entry.Entity, null))))})";
                    break;
                case EntityOperationType.Update:
                    string set = string.Join(", ", members.Except(keys).Select(m => $"\"{m.Name}\" = {parameter("p", m.GetValue(entry.Entity, null))}"));
                    command.CommandText = $"UPDATE \"{table}\" SET {set} WHERE {where()}";
                    break;
                case EntityOperationType.Delete:
                    command.CommandText = $"DELETE FROM \"{table}\" WHERE {where()}";
                    break;
                default:
                    throw new DomainException($"The operation '{entry.Operation}' is not supported.");
            }
            return command;
        }

        public override void Dispose()
        {
            connection?.Dispose();
        }
    }
}
