using System;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			if (args.Length > 0 && args[0] == "promot")
			{
				PromotExample.Run();
				return;
			}
			Console.WriteLine("usage: dotnet run --project Host -- promot");
		}
	}
}
