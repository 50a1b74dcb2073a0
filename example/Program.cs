using UnityEngine;

// The start: builds the scene named on the command line (SplashScreen when none is) and runs the
// engine stand-in on the commands typed on standard input.
public static class Program {

	public static void Main(string[] args) {
		Scenes.register();
		Engine.run(args.Length > 0 ? args[0] : "SplashScreen", System.Console.In, System.Console.Out);
	}
}
