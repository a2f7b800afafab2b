// The program's start: does the engine host's part (builds each scene, drives frames and input).
public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
