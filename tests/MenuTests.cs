/*
 * Drives the pause menu's settings, support and share panels and the debug script through
 * commands, checking the printed output and the objects left in the scene. Volumes set by the
 * sliders are checked both in play and after a second start on the same data folder, and the
 * support and share checks parse the printed Open URL and startActivity lines with regular
 * expressions.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SlidersChangeAndKeepTheVolumesAndPrivacyPolicyReturnsToSettings()
    {
        InGame("click Pause Button", "click Pause Settings", "slide Sounds Slider 0.5", "slide Music Slider 0.25");
        Run("click Privacy Policy");
        // Privacy Policy replaces the settings panel; closing it returns to settings, which are
        // then closed too.
        Assert.Null(GameObject.Find("Panel Settings"));
        Run("click Close Privacy Policy", "click Close Settings", "click Resume");
        Assert.Null(GameObject.Find("Panel Privacy Policy"));
        // The jump sound plays at the sounds slider's 0.5, and the music source's volume equals
        // the music slider's 0.25.
        Assert.Contains("Sound: JumpSound (volume 0.5,", Run("tap"));
        Assert.Equal(0.25f, Find<AudioSource>("Audio Source").volume);

        // Starting again on the same data folder, the sliders come back with the values set
        // before.
        InGame("click Pause Button", "click Pause Settings");
        Assert.Equal(0.5f, Find<UnityEngine.UI.Slider>("Sounds Slider").value);
        Assert.Equal(0.25f, Find<UnityEngine.UI.Slider>("Music Slider").value);
    }

    [Fact]
    public void SupportButtonsOpenTheirAddressesAndTheMailIsEscaped()
    {
        string output = InGame("click Pause Button", "click Pause Support", "click Rate", "click Patreon", "click Patronite", "click Email Us");
        // Each printed Open URL address, in click order: Rate, Patreon, Patronite, Email Us.
        string[] urls = Regex.Matches(output, "Open URL: (.*)").Select(m => m.Groups[1].Value).ToArray();
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", urls[0]);
        Assert.Equal("https://www.patreon.com/", urls[1]);
        Assert.Equal("https://patronite.pl/", urls[2]);
        // The mail link must be percent-encoded: the subject tag's brackets as %5B and %5D, spaces
        // as %20 and line breaks as %0A.
        Assert.Matches(@"^mailto:\S+@\S+\?subject=%5B[A-Z%0-9]+FEEDBACK%5D&body=Please%20Enter%20your%20message%20here%0A%0A%0A%0A$", urls[3]);
    }

    [Fact]
    public void ShareShowsTheChooserWithTheBestScoreOnceAtATime()
    {
        PlayerPrefs.SetInt("currentBestScore", 7);
        InGame("tap", "wait 2");
        string output = Run("click Share", "click Share", "wait 2");
        // Two clicks in a row open the chooser only once; after the share finishes, a later click
        // opens it again.
        Assert.Single(Regex.Matches(output, "startActivity"));
        Assert.Matches(@"startActivity android.content.Intent.createChooser\(android.content.Intent.setAction\(android.intent.action.SEND\)" +
            @".putExtra\(android.intent.extra.TEXT, My best score .* is 7. Can you beat it\? \S+\).setType\(text/plain\), Share your Best Score\)", output);
        Assert.Contains("SHARED", output);
        Assert.Contains("startActivity", Run("click Share", "wait 2"));
    }

    [Fact]
    public void DebugMessagesShowOnlyForEnabledScripts()
    {
        InGame();
        var debug = Find<DebugScript>("GameManager");
        // Only the message for the enabled GooglePlayScript is printed; the one naming
        // ShopManagerScript is not.
        Assert.Equal("shown\n", Capture(() =>
        {
            debug.DebugMsg("shown", "GooglePlayScript");
            debug.DebugMsg("hidden", "ShopManagerScript");
        }));
    }
}
