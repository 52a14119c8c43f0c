// The start: dotnet run --project example [-- GAME_FOLDER [DATA_FOLDER]]
using System;
using System.IO;
using System.Threading;

var game = args.Length > 0 ? args[0] : Path.Combine("src", "Assets");
var data = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "ProgramData");
var player = new Player(game, data, Console.Out);
for (string line; (line = Console.ReadLine()) != null;)
    player.Run(line);

// The game's background work (the Space log's file writes) finishes before the process ends.
for (int i = 0; i < 500 && Busy(); i++)
    Thread.Sleep(10);

static bool Busy()
{
    ThreadPool.GetAvailableThreads(out int available, out _);
    ThreadPool.GetMaxThreads(out int max, out _);
    return available < max || ThreadPool.PendingWorkItemCount > 0;
}
