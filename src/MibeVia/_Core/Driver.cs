namespace MibeVia._Core
{
	internal static class Driver
	{
		private static void Main(string[] args)
		{
			// Dispose runs after Run returns, even if Run throws.
			using(World _World = new World())
			{
				_World.Run();
			}
		}
	}
}
