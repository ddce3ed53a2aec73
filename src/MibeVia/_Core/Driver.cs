namespace MibeVia._Core
{
	internal static class Driver
	{
		private static void Main(string[] args)
		{
			// Dispose runs after Run returns, even if Run throws. The argument VincesTestWorld
			// starts the skills prototype instead of the game.
			using(XNACS1Lib.XNACS1Base _World = (args.Length > 0 && args[0] == nameof(VincesTestWorld)) ? new VincesTestWorld() : new World())
			{
				_World.Run();
			}
		}
	}
}
