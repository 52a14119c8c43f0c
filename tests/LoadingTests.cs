/*
 * Drives the loading scene, the message box, the loading overlay, the alert and the audio manager
 * through a fresh Game, with text commands and direct calls, and checks texts, visibility and
 * component state. Each test builds its own temporary game folder, and the using statement deletes
 * it afterwards. Content counts as new when files sit under ServerData/Main. A second Start on the
 * same game makes a new Player over the same folder, so any data written by the first run is still
 * there.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void BothScenesBuildAndRunFrames()
    {
        // One screen dump is taken before the scene switch and one after it, so the output must
        // name both the loading controller and the phone root, and no exception may have been
        // printed.
        using var game = new Game().Start("wait 0.5");
        var screen = game.Run("screen", "load StoryMain", "wait 0.5", "screen");
        Assert.Contains("LoadingSceneController", screen);
        Assert.Contains("PhoneRoot", screen);
        Assert.DoesNotContain("Exception", screen);
    }

    [Fact]
    public void NewContentIsAskedForOnceAndDownloaded()
    {
        using var game = new Game();
        game.Write("ServerData/Main/theme.ogg", new string('x', 1000));
        game.Write("ServerData/Main/rain.ogg", new string('x', 536));
        game.Start("wait 0.1");
        // The two files hold 1000 + 536 = 1536 bytes, and 1536 / 1024 gives the 1.5 KB in both
        // texts.
        Assert.Equal("1.5 KB worth of new Data's Found, Downloading...", Game.Text("Details"));
        Assert.Equal("The game found 1.5 KB worth of new Data! Download now?", Game.Text("Message"));
        game.Run("click Download", "wait 0.1");
        Assert.Equal("100%", Game.Text("LargeTitle"));
        Assert.Equal("Starting from Scratch...", Game.Text("Details"));
        // 2^40 bytes is shown as 1024 GB, so the test expects GB to be the largest unit.
        Assert.Equal("512 B 1024 GB", LoadingSceneController.GetReadableBytes(512) + " " + LoadingSceneController.GetReadableBytes(1UL << 40));
        // The download above already happened in this folder, so a new start finds nothing new and
        // shows no message box.
        game.Start("wait 0.1");
        Assert.False(Game.Object("MessageBox").activeSelf);
        Assert.Equal("Starting from Scratch...", Game.Text("Details"));
        game.Write("ServerData/Main/wind.ogg", "x");
        // A single new byte brings the question back, and declining it still leads on to Loading
        // with the same details line.
        game.Start("wait 0.1", "click Not Now", "wait 0.1");
        Assert.StartsWith("The game found 1 B ", Game.Text("Message"));
        Assert.Equal("Loading", Game.Text("LargeTitle"));
        Assert.Equal("Starting from Scratch...", Game.Text("Details"));
    }

    [Fact]
    public void MissingRemoteContentFadesTitlesAndShowsContinue()
    {
        // No ServerData folder is written here, so the run has no remote content to find.
        using var game = new Game().Start("wait 1");
        Assert.True(Game.Object("ContinueBtn").activeInHierarchy);
        Assert.Equal(0, Game.Get<LoadingSceneController>().LargeTitleTmpro.color.a);
    }

    [Fact]
    public void MessageBoxAnswersFromItsButtonsOrIsCancelled()
    {
        using var game = new Game().Start();
        var box = Game.Get<MessageBox>();
        var answer = box.OpenMessageBoxBool("Sure?", "Yes", "No");
        Assert.Contains("Message \"Sure?\"", game.Run("screen", "click No"));
        // After No, the answer must be false and the box must be hidden.
        Assert.False(answer.Result || box.gameObject.activeSelf);
        answer = box.OpenMessageBoxBool("Sure?", "Yes", "No");
        game.Run("click Yes");
        Assert.True(answer.Result);
        var cancel = new CancellationTokenSource();
        // Cancelling the token before any click must end the task as cancelled rather than with an
        // answer.
        answer = box.OpenMessageBoxBool("Sure?", "Yes", "No", cancel.Token);
        cancel.Cancel();
        Assert.True(answer.IsCanceled);
        var sprite = Game.Get<MessageBoxSpriteController>();
        sprite.SetMessage("Only OK", false);
        sprite.FadeOut();
        game.Run("wait 0.5");
        // With the cancel button turned off and a 0.5 s fade, both the button and the group's
        // alpha must be gone.
        Assert.False(sprite.cancelButton.gameObject.activeSelf || sprite.canvasGroup.alpha > 0);
    }

    [Fact]
    public void LoadingOverlayComesBackAfterHideAndShowsInfo()
    {
        using var game = new Game().Start("load StoryMain", "call OverlaySystem ShowLoadingOverlay", "wait 1");
        var overlay = Game.Object("LoadingOverlay");
        var shown = overlay.transform.position;
        game.Run("call OverlaySystem HideLoadingOverlay", "wait 1");
        Assert.False(overlay.activeSelf);
        game.Run("call OverlaySystem ShowLoadingOverlay", "wait 1", "call OverlaySystem UpdateLoadingInfo {\"LoadingText\":\"Chapter 1\",\"Progress01\":0.5}");
        // After a hide and a second show, the overlay must be back at the same height as the first
        // time it was shown.
        Assert.Equal(shown.y, overlay.transform.position.y);
        Assert.Equal("Chapter 1", Game.Text("LoadingText"));
        Assert.Equal(0.5f, Game.Get<LoadingOverlayManager>().ProgressImage.fillAmount);
    }

    [Fact]
    public void AlertHidesAfterItsTimeout()
    {
        using var game = new Game().Start("load StoryMain", "call OverlaySystem DisplayAlert Hi 1", "wait 0.9");
        // The alert with a 1 s timeout is still up at 0.9 s. The default alert, given no timeout,
        // is still up at 1.9 s and gone by 2.1 s.
        Assert.Contains("Alert \"Hi\"", game.Run("screen", "wait 0.2", "call PopupAlertManager DisplayAlert Yo", "wait 1.9", "screen"));
        Assert.True(Game.Object("Alert").activeSelf);
        game.Run("wait 0.2");
        Assert.False(Game.Object("Alert").activeSelf);
    }

    [Fact]
    public void AudioPlaysTheClipLoopedAndStops()
    {
        using var game = new Game();
        game.Write("ServerData/Main/theme.ogg", "x");
        game.Start("load StoryMain", "call AudioManager PlayAudio theme", "wait 0.1");
        var audio = Game.Get<AudioSource>();
        Assert.True(audio.clip.name == "theme" && audio.isPlaying && audio.loop);
        // An empty run output means neither the stop nor the request for an unknown clip printed
        // anything.
        Assert.Equal("", game.Run("call AudioManager StopAudio", "call AudioManager PlayAudio nothing", "wait 0.1"));
        Assert.False(audio.isPlaying);
    }
}
