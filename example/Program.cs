// The program's start: `dotnet run --project example [-- --seed N]`, then one command a line.
using System;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int? seed = null;
			int at = Array.IndexOf(args, "--seed");
			if (at >= 0 && at + 1 < args.Length)
				seed = int.Parse(args[at + 1]);
			Session session = new Session(seed, Console.Out);
			string line;
			while (!session.Ended && (line = Console.ReadLine()) != null)
				session.Run(line);
		}
	}
}
