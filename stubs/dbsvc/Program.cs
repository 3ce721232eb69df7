/*
 * STAND-IN for SQL Anywhere's service tool dbsvc.exe, which cannot be had here. It keeps the
 * services of this machine in a small file under the temp folder and takes the command lines that
 * DataProvider.AddDbService and RemoveDbService write:
 *   -w NAME <command line>  creates the service (with -s start type), keeping its command line
 *   -u NAME  starts it      -x NAME  stops it      -d NAME  deletes it      (-q quiet, -y yes)
 * Starting a service whose command line runs dbsrv16 starts that network server in the
 * SQL Anywhere provider stand-in: the server named by -n, serving the .db file named there.
 */
using iAnywhere.Data.SQLAnywhere;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DbService
{
    public static class Program
    {
        private static readonly string ListPath = Path.Combine(Path.GetTempPath(), "dbsvc.services");

        public static int Main(string[] args)
        {
            var quiet = args.Contains("-q");
            var services = File.Exists(ListPath) ? File.ReadAllLines(ListPath).Select(x => x.Split('\t')).ToList() : new List<string[]>();
            string message;
            int create = Array.IndexOf(args, "-w");
            if (create >= 0 && create + 1 < args.Length)
            {
                var name = args[create + 1];
                int type = Array.IndexOf(args, "-s");
                var startType = type >= 0 && type + 1 < args.Length ? args[type + 1] : "Manual";
                services.RemoveAll(x => x[0] == name);
                services.Add(new[] { name, startType, "Stopped" }.Concat(args.Skip(create + 2)).ToArray());
                message = "Service \"" + name + "\" created.";
            }
            else
            {
                var action = new[] { "-u", "-x", "-d" }.FirstOrDefault(x => Array.IndexOf(args, x) >= 0 && Array.IndexOf(args, x) + 1 < args.Length);
                var name = action == null ? null : args[Array.IndexOf(args, action) + 1];
                var service = services.FirstOrDefault(x => x[0] == name);
                if (service == null)
                {
                    Console.Error.WriteLine(name == null ? "Usage: dbsvc [-q] [-y] {-w NAME command | -u NAME | -x NAME | -d NAME}" : "Service \"" + name + "\" not found.");
                    return 1;
                }
                var server = ServerOf(service);
                if (action == "-u")
                {
                    if (server != null)
                    {
                        SAServers.Start(server[0], server[0], server[1]);
                    }
                    service[2] = "Running";
                    message = "Service \"" + name + "\" started.";
                }
                else
                {
                    if (server != null && service[2] == "Running")
                    {
                        SAServers.Stop(server[0]);
                    }
                    service[2] = "Stopped";
                    if (action == "-d")
                    {
                        services.Remove(service);
                    }
                    message = "Service \"" + name + (action == "-d" ? "\" deleted." : "\" stopped.");
                }
            }
            File.WriteAllLines(ListPath, services.Select(x => string.Join("\t", x)).ToArray());
            if (!quiet)
            {
                Console.WriteLine(message);
            }
            return 0;
        }

        /// <summary>
        /// For a dbsrv16 command line, the server name (-n) and the database file (.db).
        /// </summary>
        private static string[] ServerOf(string[] service)
        {
            var command = service.Skip(3).ToList();
            if (command.Count == 0 || !Path.GetFileName(command[0]).StartsWith("dbsrv", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            int name = command.LastIndexOf("-n");
            var file = command.Skip(1).FirstOrDefault(x => x.EndsWith(".db", StringComparison.OrdinalIgnoreCase));
            return name < 0 || name + 1 >= command.Count || file == null ? null : new[] { command[name + 1], file };
        }
    }
}
