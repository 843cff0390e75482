// The host: plays Unity's part for the game's scripts. Starts the scene with its saves under the first argument
// (default: ./save), then reads commands from standard input (see Scene.Usage) until quit or the end of input.
using System.IO;

Scene.Start(args.Length > 0 ? args[0] : Path.GetFullPath("save"));
Scene.Run(System.Console.In, System.Console.Out);
