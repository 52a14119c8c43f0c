/*
 * Plays script A from the Game fixture, whose four lines are a named line, a "/" comment line, a
 * line with a <br>, and a choice line that leads to B. The tests check line advance, choices, auto
 * and skip modes, the history panel and the log files written per advance. Jumped jumps to A and
 * presses Auto once before each test runs.
 */
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class StoryTests
{
    static Game Jumped() => new Game().Start("load StoryMain", "call InputManager JumpStoryTo A", "wait 0.2", "call InputManager AutoButtonClicked");

    [Fact]
    public void JumpShowsTheFirstLineAndSpaceTheNextPassingComments()
    {
        using var game = Jumped();
        Assert.Equal("Ann", Game.Text("Name"));
        Assert.Equal("Hello", Game.Text("Dialogue"));
        game.Run("key Space");
        Assert.Equal("Bob", Game.Text("Name"));
        // The <br> in the script arrives as two spaces and a newline.
        Assert.Equal("Hi  \nthere", Game.Text("Dialogue"));
        // Page 2 shows that the comment line at index 1 was passed over.
        Assert.Equal(2, StoryManager.instance.CurrentPage);
        game.Run("call DialogueSystem LoadLines Nope", "call StoryManager JumpTo Nope");
        Assert.Equal("Bob", Game.Text("Name"));
        // A script that does not exist leaves the current line and the four cached lines of A in
        // place.
        Assert.Equal(4, StoryManager.instance.GetCurrentScriptLinesCache.Count);
    }

    [Fact]
    public void ChoicesBlockTapsAndAClickJumps()
    {
        using var game = Jumped();
        game.Run("call InputManager SkipButtonClicked", "wait 1", "call InputManager SkipButtonClicked", "key Space");
        // Once the choice line is reached, the choices are up and taps that would advance are
        // blocked.
        Assert.Equal("True\nTrue\n", game.Run("call DialogueSystem get_ChoicesVisible", "call InputManager get_BlockNext"));
        Assert.Equal("Bob", Game.Text("Name"));
        game.Run("click Go on");
        Assert.False(DialogueSystem.instance.ChoicesVisible);
        Assert.Equal("The end.", Game.Text("Dialogue"));
        // B's only line has no speaker, so the name box is hidden.
        Assert.False(Game.Object("NameRoot").activeSelf);
        game.Run("call InputManager OnTap");
        Assert.Equal(0, StoryManager.instance.CurrentPage);
    }

    [Fact]
    public void AutoShowsTheNextLineAfterADelayAndTurnsSkipOff()
    {
        using var game = Jumped();
        game.Run("call InputManager AutoButtonClicked", "wait 1.5");
        Assert.Equal("Bob", Game.Text("Name"));
        game.Run("call InputManager AutoButtonClicked", "call InputManager SkipButtonClicked", "call InputManager AutoButtonClicked");
        // Pressing Auto after Skip leaves skip mode off.
        Assert.False(DialogueSystem.instance.isSkip);
    }

    [Fact]
    public void HistoryFadesInWithTheLinesSoFarAndOut()
    {
        using var game = Jumped();
        game.Run("key Space", "call InputManager HistoryButtonClicked", "wait 1");
        // Each history line is "name: text", and it keeps the converted <br>.
        Assert.Equal("Ann: Hello\nBob: Hi  \nthere\n", Game.Text("History"));
        Assert.Equal(1, Game.Get<CanvasGroup>().alpha);
        game.Run("call InputManager XButtonClicked", "wait 1");
        Assert.Equal(0, Game.Get<CanvasGroup>().alpha);
    }

    [Fact]
    public void EachSpacePressWithoutChoicesWritesALog()
    {
        using var game = Jumped();
        string[] Logs(int count)
        {
            var logs = new string[0];
            // The files are polled every 50 ms, up to 100 times, which is about 5 s, until enough
            // logs exist.
            for (int i = 0; i < 100 && logs.Length < count; i++, Thread.Sleep(50))
                logs = Directory.Exists(game.Data + "/Logs") ? Directory.GetFiles(game.Data + "/Logs") : logs;
            return logs;
        }
        game.Run("key Space");
        Logs(1); // the log's name is the time its write starts
        game.Run("key Space", "key Space");
        var logs = Logs(2);
        Assert.Equal(2, logs.Length);
        // The first log's text begins with "LinuxEditor".
        Assert.StartsWith("LinuxEditor", File.ReadAllText(logs[0]));
    }
}
