// The start: creates the first scene's object (GameRoot) and runs the frame loop, one command a
// line from standard input or from the script file given as the argument. With --staff first, the
// staff's revenue screen (MoneyUI) opens in place of the login screen.
using System;
using System.IO;

namespace Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			bool staff = args.Length > 0 && args[0] == "--staff";
			if (staff)
				args = args[1..];
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			Host host = new Host();
			host.Boot(staff);
			Console.WriteLine(Host.Help);
			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (args.Length > 0)
					Console.WriteLine("> " + line);
				string output = host.Run(line);
				if (output == null)
					break;
				if (output.Length > 0)
					Console.WriteLine(output);
			}
			return 0;
		}
	}
}
