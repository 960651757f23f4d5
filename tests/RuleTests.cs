/*
 * xUnit tests that drive the game through scripted command strings passed to Run, then check
 * screens, text labels and component state. Some tests set scene objects directly and step frames
 * themselves with Player. Tests touching process-wide settings such as the UI culture or screen
 * size set them before the scene runs.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : Game
{
    [Theory]
    [InlineData("too fast")]
    [InlineData("place not in play")]
    [InlineData("off the places")]
    [InlineData("missile")]
    public void LandingCrashes(string how)
    {
        Run("play");
        // Each case keeps the horizontal target at the first in-play place and changes one
        // condition.
        float x = InPlay[0].transform.position.x;
        Rocket missile = null;
        switch (how) {
            case "too fast": Drop(x, 40f, 40f); break;
            case "place not in play": Drop(NotInPlay.transform.position.x, 40f); break;
            case "off the places": Drop(x + 500f, 40f); break;
            case "missile":
                Drop(x, 600f);
                // The missile is spawned at the lander, which is dropped from 600 so the missile
                // meets it first.
                missile = ((GameObject)Object.Instantiate(Resources.Load("Missile"), Lander.position, Quaternion.identity)).GetComponent<Rocket>();
                break;
        }
        Run("wait 4");
        Assert.True(Engine.goGameOverScreen.activeSelf);
        Assert.False(Engine.goLandingScreen.activeSelf);
        Assert.Equal("0", Engine.txtPointsGameOver.text);
        // Only the missile case leaves this non-null, so the rocket mesh is checked just there.
        Assert.True(missile is null || !missile.meshRocket.enabled);
    }

    [Fact]
    public void NoThrustWithoutFuel()
    {
        Run("play");
        // Fuel is written by field name, emptying the tank before any thrust is applied.
        Field(Program.lander, "fuel").SetValue(Program.lander, 0f);
        Run("up", "press both", "wait 1");
        // Falling faster than 5 after one second shows the thrust commands had no effect.
        Assert.True(Velocity.y < -5f);
        Assert.Equal("000 %", Engine.txtFuel.text);
        Assert.Equal(Color.red, Engine.txtFuel.color);
        Assert.Equal(1f, Program.lander.engineAudioSource.volume);
    }

    [Fact]
    public void InterstitialWaitsForTheFourthLanding()
    {
        Run("play");
        for (int landing = 1; landing <= 4; landing++) {
            Drop(InPlay[0].transform.position.x + 500f, 15f, 10f);
            // Each pass lands off the places and retries. The interstitial message must appear on
            // pass 4 only, not on passes 1 to 3.
            Assert.Equal(landing == 4, Run("wait 0.5", "retry").Contains("Interstitial shown"));
        }
    }

    [Fact]
    public void PointsStopTogetherWhenOneArrives()
    {
        var screen = new GameObject("Screen");
        PointsAnimation points = screen.AddComponent<PointsAnimation>();
        points.audioSouce = screen.AddComponent<AudioSource>();
        Text landing = points.txtLandingPoints = screen.AddComponent<Text>();
        Text total = points.txtTotalPoints = new GameObject("Total").AddComponent<Text>();
        landing.text = "7";
        total.text = "20";
        // Animate first takes the landing points out of the total, so 20 - 7 = 13.
        points.Animate();
        Assert.Equal("13", total.text);
        Player.Run(0.06f);
        // After 0.06 s both labels have moved together to 6 and 19. After 0.04 s more, both reach
        // 7 and 20 and the sound stops.
        Assert.Equal("6 19", landing.text + " " + total.text);
        Player.Run(0.04f);
        Assert.Equal("7 20", landing.text + " " + total.text);
        Assert.False(points.audioSouce.isPlaying);
    }

    [Theory]
    [InlineData("pt-BR", "Score", "Score")]
    [InlineData("es-ES", "Sim|Yes", "Yes")]
    public void TranslateVariants(string culture, string text, string shown)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Text label = new GameObject("Label").AddComponent<Text>();
        label.text = text;
        label.gameObject.AddComponent<Translate>();
        Player.Frame();
        Assert.Equal(shown, label.text);
    }

    [Fact]
    public void FpsAveragesOverThreeSecondWindows()
    {
        dsFPS fps = new GameObject("Fps").AddComponent<dsFPS>();
        // A 0.5 s frame gives 1 / 0.5 = 2. Six such frames fill a 3 s window and still read 2, and
        // a following 0.25 s frame reads 3.
        Assert.Equal(2f, fps.compute(0.5f));
        for (int frame = 0; frame < 4; frame++) fps.compute(0.5f);
        Assert.Equal(2f, fps.compute(0.5f));
        Assert.Equal(3f, fps.compute(0.25f));
    }

    [Fact]
    public void RatioFixerIsCapped()
    {
        // A square screen must not push the HUD scale past 1.34.
        Screen.width = 800;
        Screen.height = 800;
        Run("play");
        Assert.Equal(1.34f, GameObject.Find("HUD").transform.localScale.y);
    }

    [Fact]
    public void RoundStartsWithoutTheAdsObject()
    {
        // With the ads object removed, the round must still start: three places are in play and
        // the timer shows 0:01.
        Object.Destroy(GameObject.Find("AdmobController"));
        Assert.Contains("Admob não inicializado", Run("play", "wait 1"));
        Assert.Equal(3, InPlay.Length);
        Assert.Equal("0:01", Engine.txtTime.text);
    }
}
