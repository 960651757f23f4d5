/*
 * Plays the game through Program's commands, one check per job. Each test starts from the freshly
 * booted menu that the Game base class sets up, then drives it with commands such as play, wait,
 * press and continue, and with helpers that place the lander directly. Results are read from scene
 * objects, HUD texts, PlayerPrefs and captured console output. Timings are checked by waiting just
 * short of an expected moment and then just past it, so a change to a delay or speed in the game
 * fails on one side of that window.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, in the order of the list in DESIGN.md.
public class JobTests : Game
{
    [Fact]
    public void MenuCameraCirclesItsTarget()
    {
        Transform camera = Program.menuCamera.transform, target = Program.menuCamera.target;
        Vector3 start = camera.position;
        Run("wait 5");
        // After five seconds the camera has moved more than 100 units, yet its distance to the
        // target is unchanged once both are rounded to whole units. That means it is orbiting
        // rather than drifting.
        Assert.True(Vector3.Distance(start, camera.position) > 100f);
        Assert.Equal(Vector3.Distance(start, target.position), Vector3.Distance(camera.position, target.position), 0);
        // Stepping along the camera's forward by the target distance lands within one unit of the
        // target, so the camera keeps facing it throughout the circle.
        Assert.True(Vector3.Distance(camera.position + camera.forward * Vector3.Distance(camera.position, target.position), target.position) < 1f);
    }

    [Fact]
    public void PlayLoadsTheGameWithAClick()
    {
        AudioSource click = Program.menuCamera.audioSource;
        Run("play");
        Assert.True(click.isPlaying);
        // The menu camera belonged to the menu scene, so it is gone after the load, while its
        // click sound is still playing.
        Assert.True(Program.menuCamera == null);
        Assert.NotNull(GameObject.Find("SceneController"));
        Assert.Equal(1, Program.scene);
    }

    [Fact]
    public void MoreGamesOpensTheStore()
    {
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", Run("moregames"));
    }

    [Fact]
    public void MenuCarDrivesToPoint2AndIsReplacedByASedan()
    {
        GameObject car = GameObject.Find("SM_Veh_Car_Sedan_01");
        float farthest = float.MinValue;
        int reference1 = -1;
        for (int frame = 0; frame < 1000 && car != null; frame++) {
            farthest = System.Math.Max(farthest, car.transform.position.x);
            // At Reference1 it sets off toward Point2 from rest, not with a jump.
            if (reference1 < 0 && farthest > -12f) reference1 = frame;
            // Twenty-five frames after that start it is still short of x = 20, so it builds up
            // speed from rest instead of jumping ahead.
            if (frame == reference1 + 25) Assert.True(farthest < 20f);
            Player.Frame();
        }
        Assert.True(car == null);
        Assert.True(farthest > 380f);
        // Exactly one of the three sedan names must exist after the first car is destroyed. Single
        // throws if there are none or more than one. The new car enters from the far left, beyond
        // x = -400.
        GameObject next = Enumerable.Range(1, 3).Select(n => GameObject.Find("SM_Veh_Car_Sedan_0" + n)).Single(g => g != null);
        Assert.True(next.transform.position.x < -400f);
    }

    [Theory]
    [InlineData("pt-BR", "Jogar | Mais Jogos")]
    [InlineData("es-ES", "Jugar | Más Juegos")]
    [InlineData("en-US", "Play | More Games")]
    public void LabelsInTheDeviceLanguage(string culture, string labels)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        // Boots again after setting the culture, because the menu labels are chosen at boot.
        Program.Boot(7);
        Assert.Equal("scene 0, menu: " + labels, Program.State());
    }

    [Fact]
    public void RoundStartsWithThreePlacesInPlay()
    {
        Run("play");
        DropOverASoldier();
        Run("wait 1");
        // A missile is in flight before continue, so the test can check that continue clears it.
        Assert.Single(GameObject.FindGameObjectsWithTag("Missile"));
        Drop(100f, 1200f);
        Run("continue");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Missile"));
        // Continue restarts mid-flight at height 1000, with x inside ±5162, half the 10324 map
        // width used in the wrap test.
        Assert.Equal(1000f, Lander.position.y, 0);
        Assert.InRange(Lander.position.x, -5162f, 5162f);
        Assert.Equal(3, InPlay.Length);
        Assert.All(InPlay, p => Assert.Equal(p.getPointValue() + "x", p.textObject.text));
        Assert.All(InPlay, p => Assert.InRange(p.getPointValue(), 2, 5));
        foreach (string city in new[] { "cityLeft", "cityRight" }) {
            // Reads the private city fields by reflection. Each copy's label must be enabled
            // exactly when the place at the same index is in play, and must show the same text.
            TextAnimation[] copies = ((GameObject)Field(Engine, city).GetValue(Engine)).GetComponent<UpdateCityValues>().textAnimationList;
            for (int i = 0; i < copies.Length; i++) {
                Assert.Equal(Engine.landingPlaces[i].isItInGame(), copies[i].textObject.enabled);
                if (copies[i].isItInGame()) Assert.Equal(Engine.landingPlaces[i].textObject.text, copies[i].textObject.text);
            }
        }
        Assert.False(Engine.goLandingScreen.activeSelf || Engine.goGameOverScreen.activeSelf);
    }

    [Fact]
    public void HudShowsTheFlight()
    {
        Run("play", "wait 2");
        // The altitude text is the height rounded to a whole number, and the label carried by the
        // lander agrees to two decimals.
        Assert.Equal(Lander.position.y, float.Parse(Engine.txtAltitude.text), 0);
        Assert.Equal(Lander.position.y, float.Parse(Program.lander.GetComponent<LanderInfo>().txtAltitude.text), 2);
        // Vertical speed shows the downward speed in two-digit format, white after 2 s of falling
        // and red after 4 s.
        Assert.Equal((-Velocity.y).ToString("00"), Engine.txtVerSpeed.text);
        Assert.Equal(Color.white, Engine.txtVerSpeed.color);
        Assert.Equal("0:02", Engine.txtTime.text);
        Assert.Equal("100 %", Engine.txtFuel.text);
        Assert.Equal("50.00 (50.00)", GameObject.Find("FPS").GetComponent<Text>().text);
        Assert.Equal(1f, GameObject.Find("HUD").transform.localScale.y);
        Run("wait 2");
        Assert.Equal(Color.red, Engine.txtVerSpeed.color);
    }

    [Fact]
    public void FlyingByButtonsAndKeys()
    {
        Run("play", "press both", "wait 1");
        Assert.True(Velocity.y > 5f);
        // One second of thrust with both controls burns down to the "099 %" fuel reading.
        Assert.Equal("099 %", Engine.txtFuel.text);
        Assert.Equal(2f, Program.lander.accelerateAudioSource.volume);
        Assert.Equal(0f, Program.lander.engineAudioSource.volume);
        Quaternion rotor = Program.lander.meshHelice1.transform.localRotation;
        Run("release", "right", "wait 1");
        Assert.True(Velocity.x > 50f);
        // A forward.y of -0.5 means the nose is pitched 30 degrees below level while flying right.
        // It returns to 0 once the controls are released.
        Assert.Equal(-0.5f, Program.lander.helicopter.forward.y, 2);
        Assert.NotEqual(rotor, Program.lander.meshHelice1.transform.localRotation);
        Run("none", "left", "wait 2");
        Assert.True(Velocity.x < -50f);
        Run("none", "wait 1");
        Assert.Equal(1f, Program.lander.engineAudioSource.volume);
        Assert.Equal(0f, Program.lander.helicopter.forward.y, 2);
    }

    [Fact]
    public void WrapsAroundTheMapEdges()
    {
        Run("play");
        DropOverASoldier();
        Run("wait 0.1");
        GameObject missile = GameObject.FindGameObjectsWithTag("Missile")[0];
        float before = missile.transform.localPosition.x;
        Lander.position = new Vector3(5170f, 900f, 0f);
        Run("wait 0.02");
        // Past the right edge the lander wraps by the map width: 5170 - 10324 = -5154.
        Assert.Equal(5170f - 10324f, Lander.position.x, 0);
        // The missile shifts by the same 10324, with 5 units of slack for its own flight during
        // the wait. This keeps its offset from the lander.
        Assert.InRange(missile.transform.localPosition.x - before, -10324f - 5f, -10324f + 5f);
        Assert.Equal(Lander.position.x, GameObject.Find("Main Camera").transform.position.x, 0);
    }

    [Fact]
    public void ZoomAndBannerFollowTheNearestPlace()
    {
        Run("play", "wait 2");
        Assert.Equal(350f, Engine.mainCamera.orthographicSize);
        Drop(InPlay[0].transform.position.x, 90f);
        // Hovering 90 units over a place zooms the camera to size 100 and logs the banner being
        // shown. Moving 900 units aside and 800 up restores size 350 and hides it.
        Assert.Contains("Banner shown", Run("wait 2"));
        Assert.Equal(100f, Engine.mainCamera.orthographicSize);
        Drop(InPlay[0].transform.position.x + 900f, 800f);
        Assert.Contains("Banner hidden", Run("wait 2"));
        Assert.Equal(350f, Engine.mainCamera.orthographicSize);
    }

    [Fact]
    public void SoftLandingScoresFiftyTimesThePlace()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("pt-BR");
        Run("play");
        TextAnimation place = InPlay[0];
        // Score is 50 times the place value, so values of 2 to 5 give 100 to 250 points.
        int points = 50 * place.getPointValue();
        Drop(place.transform.position.x, 40f);
        Run("wait 2.5");
        Assert.True(Engine.goLandingScreen.activeSelf);
        // Mid count-up, 2.5 s after the drop, the landing label shows a value strictly between 0
        // and the final score. Three seconds later it reaches the final score.
        Assert.InRange(int.Parse(Engine.lblLanding.text), 1, points - 1);
        Run("wait 3");
        Assert.Equal("50 x " + place.getPointValue(), Engine.txtLanding.text);
        Assert.Equal(points.ToString(), Engine.lblLanding.text);
        Assert.Equal(points.ToString(), Engine.txtPointsSucessful.text);
        Assert.Equal(points.ToString(), Engine.txtScore.text);
        // The culture is pt-BR here, so the new-record text comes out in Portuguese.
        Assert.Equal("Novo Recorde " + points, Engine.txtNewRecordSucessful.text);
        Assert.Equal(points, PlayerPrefs.GetInt("record", 0));
        Assert.False(Engine.goGameOverScreen.activeSelf);
    }

    [Fact]
    public void CrashExplodesThenShowsGameOver()
    {
        // The Game constructor clears PlayerPrefs, so the record is seeded after it. Crashing with
        // 0 points then leaves the record at 300.
        PlayerPrefs.SetInt("record", 300);
        Run("play");
        Drop(InPlay[0].transform.position.x, 40f, 40f);
        Run("wait 1");
        Assert.True(Program.lander.explodedHelicopter.activeSelf);
        Assert.False(Program.lander.meshHelicopter.enabled);
        Assert.True(Program.lander.psExplosion.isPlaying);
        // The wreck shows at once, but the game-over screen appears only between 1 s and 2 s after
        // the crash.
        Assert.False(Engine.goGameOverScreen.activeSelf);
        Run("wait 1");
        Assert.True(Engine.goGameOverScreen.activeSelf);
        Assert.Equal("0", Engine.txtPointsGameOver.text);
        Assert.Equal("Record 300", Engine.txtNewRecordGameOver.text);
        Assert.False(Engine.goLandingScreen.activeSelf);
    }

    [Fact]
    public void ContinueRetryAndMenu()
    {
        Run("play");
        TextAnimation place = InPlay[0];
        int points = 50 * place.getPointValue();
        Drop(place.transform.position.x, 40f);
        // Lands, continues, then thrusts for 6 s to climb back above 1000. The clock reads 0:08,
        // less than the 12 s waited.
        Run("wait 6", "continue", "press both", "wait 6");
        Assert.False(Engine.goLandingScreen.activeSelf);
        Assert.True(Lander.position.y > 1000f);
        Assert.Equal("0:08", Engine.txtTime.text);
        Drop(place.transform.position.x, 40f, 50f);
        Run("wait 2", "retry");
        Assert.False(Engine.goGameOverScreen.activeSelf);
        Assert.Equal(1000f, Lander.position.y, 0);
        Assert.Equal("0:00", Engine.txtTime.text);
        Assert.Equal("100 %", Engine.txtFuel.text);
        // Retry must zero the private score field as well as the visible time and fuel.
        Assert.Equal(0, Field(Engine, "actualScore").GetValue(Engine));
        Assert.True(GameObject.Find("HintText").GetComponent<Text>().color.a > 2f);
        Run("menu");
        Assert.Equal("scene 0, menu: Play | More Games", Program.State());
        // Returning to the menu keeps the record from the earlier soft landing.
        Assert.Equal(points, PlayerPrefs.GetInt("record", 0));
    }

    [Fact]
    public void SoldiersFireMissilesThatExplodeAndGo()
    {
        Run("play");
        DropOverASoldier();
        Run("wait 0.02");
        GameObject soldier = GameObject.Find("Soldier");
        Rocket rocket = GameObject.FindGameObjectsWithTag("Missile")[0].GetComponent<Rocket>();
        Vector3 aim = (Lander.position - rocket.transform.position).normalized;
        Assert.True(soldier.GetComponent<Animator>().GetBool("Shoot_b"));
        // The missile is launched pointing along the line to the lander, within 0.01.
        Assert.True(Vector3.Distance(aim, rocket.transform.forward) < 0.01f);
        // Out of both soldiers' reach, the missile misses and explodes after 10 s.
        Drop(1000f, 1500f);
        // Counting the 0.02 s wait, the missile still shows at about 9.9 s and has exploded by
        // about 10.1 s.
        Run("wait 9.9");
        Assert.True(rocket.meshRocket.enabled);
        Run("wait 0.2");
        Assert.False(rocket.meshRocket.enabled);
        Assert.True(rocket.psExplosion.isPlaying);
        // The object itself is destroyed roughly 3 s after the explosion, between the two waits.
        Run("wait 2.8");
        Assert.True(rocket != null);
        Run("wait 0.2");
        Assert.True(rocket == null);
        // On contact it explodes where it is.
        DropOverASoldier();
        Run("wait 0.02");
        rocket = GameObject.FindGameObjectsWithTag("Missile")[0].GetComponent<Rocket>();
        Run("wait 5");
        Assert.False(rocket.meshRocket.enabled);
        float height = rocket.transform.position.y;
        Run("wait 1");
        // After hitting the lander the missile stays where it exploded, and its height does not
        // change over the next second.
        Assert.Equal(height, rocket.transform.position.y);
    }

    [Fact]
    public void LandingLabelsBlinkAndHintsFade()
    {
        Run("play");
        Text label = InPlay[0].textObject, hint = GameObject.Find("HintText").GetComponent<Text>();
        Run("wait 0.7");
        // The place label blinks: invisible at 0.7 s, fully visible again at 1.3 s.
        Assert.Equal(0f, label.color.a);
        Run("wait 0.6");
        Assert.Equal(1f, label.color.a);
        Run("wait 2.2");
        // The hint is about half faded at 3.5 s and fully transparent by 4.5 s.
        Assert.InRange(hint.color.a, 0.4f, 0.6f);
        Run("wait 1");
        Assert.True(hint.color.a <= 0f);
    }
}
