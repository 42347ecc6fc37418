// The start: creates the first scene's object (GameRoot) and runs the frame loop, one command a
// line from standard input or from the script file given as the first argument.
using System;
using System.IO;

namespace Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			Host host = new Host();
			host.Boot();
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
