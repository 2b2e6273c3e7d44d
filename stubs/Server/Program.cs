// Stand-in for the app's web server: the console program that runs the replacement
// (usage: Server [port] [datafolder]; env SERVER_PORT, SERVER_DATA; port 0 = a free port).
// Console commands: "company ID PASSWORD NAME [VERIFIED-EMAIL]" adds a company, "item NAME PRICE DAYS SEATS STOCK
// BUYLINK [VIP-TYPE] [CHECKPOINTS]" adds a store item and what a paid order of it grants, "set KEY VALUE" changes a
// setting (verBA, verUA, rules, freeseats, rootpassword), "quit" stops.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		string portstr = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SERVER_PORT");
		string folder = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("SERVER_DATA");
		if (!int.TryParse(portstr, out int port)) port = 8089;
		if (string.IsNullOrEmpty(folder)) folder = "serverdata";
		var server = new WorkServer();
		port = server.Start(port, folder);
		Console.WriteLine("listening on http://127.0.0.1:" + port);
		Console.WriteLine("data: " + System.IO.Path.GetFullPath(folder) + " (outbox: " + server.store.OutboxFolder + ")");
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Trim().Split(' ', 9, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "quit") break;
			if (w[0] == "company" && w.Length >= 4) Console.WriteLine("company " + server.store.AddCompany(w[1], w[2], w[3], w.Length > 4 ? w[4] : "").Get(0) + " added");
			else if (w[0] == "item" && w.Length >= 7) Console.WriteLine("item " + server.store.AddItem(w[1], w[2], w[3], w[4], w[5], w[6], w.Length > 7 ? w[7] : "", w.Length > 8 ? w[8] : "").id + " added");
			else if (w[0] == "set" && w.Length >= 3) server.store.Setting(w[1], line.Trim().Substring(line.Trim().IndexOf(w[2], 4)));
			else Console.WriteLine("commands: company ID PASSWORD NAME [EMAIL] | item NAME PRICE DAYS SEATS STOCK BUYLINK [VIP-TYPE] [CHECKPOINTS] | set KEY VALUE | quit");
		}
		if (line == null) System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		server.Stop();
		return 0;
	}
}
