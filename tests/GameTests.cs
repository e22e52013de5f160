/*
 * Drives the game end to end with xUnit facts. Each test gets a fresh scene from the constructor,
 * moves it forward with Play, Hold and Click, and then checks positions, health, bars, screen
 * flags, texts and the error output that the constructor captures. That captured buffer is where
 * the asserted lines for animations, effects, sounds, ads and errors appear. Collect and Die give
 * a test a one-call way to gain a sword or to lose the game.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static: the tests run one at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// A short advance of 0.05 seconds, used after a spawn so that contacts and pickups are handled
    /// before the asserts run.
    /// </summary>
    private const float Moment = 0.05f;
    /// <summary>
    /// xUnit makes a new instance for each test, so Logged only ever counts the current test's
    /// lines.
    /// </summary>
    private readonly StringWriter log = new StringWriter();
    private readonly Scene scene;

    public GameTests()
    {
        // Clearing comes first so that no object from an earlier test leaks in. The seed 2 makes
        // the random spawn points repeat from run to run. Error output is redirected before Build
        // so that log lines written while building are also counted.
        Engine.Clear();
        UnityEngine.Random.InitState(2);
        Console.SetError(log);
        scene = Scene.Build();
        Engine.Frame(0f);
    }

    private Vector3 PlayerAt => scene.Player.transform.position;
    private PlayerHealth Health => scene.Player.GetComponent<PlayerHealth>();
    private int Swords => scene.Player.GetComponent<PlayerSwordHolder>().GetSwordsCount();
    private static Enemy[] Enemies => Object.FindObjectsOfType<Enemy>();
    /// <summary>
    /// The sword's local up vector turned by its rotation. Two opposite blades, such as (0,1) and
    /// (0,-1), give a distance of 0 once one of them is negated.
    /// </summary>
    private static Vector3 Blade(Sword sword) => sword.transform.rotation * new Vector3(0f, 1f);
    /// <summary>
    /// Counts matches through the piece count of a split: "a x b x" split on "x" gives 3 pieces,
    /// which is 2 matches.
    /// </summary>
    private int Logged(string text) => log.ToString().Split(text).Length - 1;
    /// <summary>
    /// Takes the flags between "screens: " and " camera", for example "game=on pause=off lose=off".
    /// It throws if "screens: " is missing.
    /// </summary>
    private string Screens => scene.Screen().Split("screens: ")[1].Split(" camera")[0];

    private void Collect()
    {
        // Half a unit right of the origin, where the player starts, so the bubble is picked up
        // within the moment.
        scene.BonusSpawner.Spawn(new Vector2(0.5f, 0f), scene.BubblePrefab);
        scene.Play(Moment);
    }

    private void Die()
    {
        // A body touch costs 25 health (see EnemyBodiesAndSwordsHurtThePlayer), so four touches
        // take 100 down to 0.
        for (int i = 0; i < 4; i++)
            scene.EnemySpawner.Spawn(PlayerAt, scene.EnemyPrefab);
        scene.Play(Moment);
    }

    [Fact]
    public void StartOfPlay()
    {
        Assert.True(scene.GameManager.IsGameActive());
        Assert.Equal("game=on pause=off lose=off", Screens);
        Assert.Equal(100f, Health.Health);
        Assert.Equal(1f, scene.HealthBar.fillAmount);
        Assert.Equal("0", scene.TimerText.text);
    }

    [Fact]
    public void WalkingAtMoveSpeedInsideTheBounds()
    {
        // At move speed 5, one second gives x = 5. The diagonal second also covers 5 units, not
        // 5√2, and three seconds upward stop at the bound y = 6.
        scene.Hold(1f, KeyCode.D);
        Assert.Equal(5f, PlayerAt.x, 2);
        scene.Hold(1f, KeyCode.W, KeyCode.D);
        Assert.Equal(5f, Vector3.Distance(new Vector3(5f, 0f), PlayerAt), 2);
        scene.Hold(3f, KeyCode.W);
        scene.Play(Moment);
        Assert.Equal(6f, PlayerAt.y);
        scene.Click(scene.GameManager.InvokeOnPausePressed);
        Vector3 paused = PlayerAt;
        scene.Hold(1f, KeyCode.A);
        Assert.Equal(paused, PlayerAt);
    }

    [Fact]
    public void CameraFollowsOnlyWhileActive()
    {
        scene.Hold(1f, KeyCode.D);
        float behind = scene.Camera.position.x;
        scene.Play(0.5f);
        // The camera trails the player: half a second later it has gained at least 0.5 but has not
        // passed the player's x of 5, and z stays at -10.
        Assert.InRange(scene.Camera.position.x, behind + 0.5f, 5f);
        Assert.Equal(-10f, scene.Camera.position.z);
        scene.Click(scene.GameManager.InvokeOnPausePressed);
        Vector3 still = scene.Camera.position;
        scene.Play(1f);
        Assert.Equal(still, scene.Camera.position);
    }

    [Fact]
    public void AnEnemyAppearsEveryMaxTimerAwayFromThePlayer()
    {
        // The area's bounds are the world's, wherever the spawner stands.
        scene.EnemySpawner.transform.position = new Vector3(30f, 0f);
        // Nothing exists at 4.9 s and one enemy exists by 5.1 s.
        scene.Play(4.9f);
        Assert.Empty(Enemies);
        scene.Play(0.2f);
        Vector3 at = Assert.Single(Enemies).transform.position;
        Assert.True(Vector3.Distance(at, PlayerAt) > 4f);
        Assert.InRange(at.x, -10f, 10f);
        Assert.InRange(at.y, -6f, 6f);
    }

    [Fact]
    public void ABubbleAppearsEveryMaxTimerAwayFromThePlayer()
    {
        // The bubble timer fires between 2.9 and 3.1 seconds.
        scene.Play(2.9f);
        Assert.Empty(Object.FindObjectsOfType<NewSwordApplier>());
        scene.Play(0.2f);
        Assert.True(Vector3.Distance(Assert.Single(Object.FindObjectsOfType<NewSwordApplier>()).transform.position, PlayerAt) > 2f);
    }

    [Fact]
    public void EnemiesChaseWithTheWalkAnimationOfTheirDirection()
    {
        scene.EnemySpawner.Spawn(new Vector2(0f, 5f), scene.EnemyPrefab);
        scene.EnemySpawner.Spawn(new Vector2(5f, 0f), scene.EnemyWithSwordsPrefab);
        scene.EnemySpawner.Spawn(new Vector2(-3f, -3f), scene.EnemyPrefab);
        scene.Play(1f);
        Assert.All(Enemies, enemy => Assert.True(Vector3.Distance(enemy.transform.position, PlayerAt) < 4.1f));
        // The enemy above walks down and the one to the right walks left. The diagonal enemy adds
        // no animation line, and an error line appears in the log.
        Assert.Equal(1, Logged("Enemy(Clone) animation: GoDown"));
        Assert.Equal(1, Logged("EnemyWithSwords(Clone) animation: GoLeft"));
        Assert.Equal(2, Logged("animation:"));
        Assert.Contains("error: ", log.ToString());
    }

    [Fact]
    public void SwordEnemyHasEvenlySpreadTurningSwordsAndIsGuardedByThem()
    {
        scene.EnemySpawner.Spawn(new Vector2(6f, 0f), scene.EnemyWithSwordsPrefab);
        scene.Play(Moment);
        Sword[] swords = Object.FindObjectsOfType<Sword>();
        Assert.Equal(2, swords.Length);
        // The two swords point in opposite directions.
        Assert.Equal(0f, Vector3.Distance(Blade(swords[0]), Blade(swords[1]) * -1f), 3);
        Vector3 before = Blade(swords[0]);
        scene.Play(0.5f);
        // A chord of √2 between unit vectors means a quarter turn, so the swords turn 90 degrees
        // in half a second.
        Assert.Equal(MathF.Sqrt(2f), Vector3.Distance(Blade(swords[0]), before), 1);
        // The enemy is still there after 100 damage.
        swords[0].Parent.GetComponent<EnemyHealth>().GetDamage(100f);
        scene.Play(Moment);
        Assert.Single(Enemies);
    }

    [Fact]
    public void CollectingABubbleGivesASwordWithEffectsAndSound()
    {
        Collect();
        Assert.Empty(Object.FindObjectsOfType<NewSwordApplier>());
        Assert.Equal(1, Swords);
        // A pickup plays a Burst effect instance and the NewSwordCollect effect, and logs the pop
        // sound at 0.5.
        Assert.Single(Object.FindObjectsOfType<ParticleSystem>(), effect => effect.name == "Burst(Clone)");
        Assert.Equal(1, Logged("effect: NewSwordCollect"));
        Assert.Equal(1, Logged("sound: pop at volume 0.5"));
        Collect();
        Sword[] swords = Object.FindObjectsOfType<Sword>();
        Assert.Equal(2, Swords);
        // The older sword turns once more in the step that respaces them.
        Assert.InRange(Vector3.Distance(Blade(swords[0]), Blade(swords[1]) * -1f), 0f, 0.1f);
    }

    [Fact]
    public void APlayerSwordCutsAnEnemyUntilItIsGone()
    {
        // With two swords, one cut halves the enemy's bar and plays Hit and the slice sound. A
        // further 1.2 s finishes the enemy.
        Collect();
        Collect();
        scene.EnemySpawner.Spawn(new Vector2(0f, 2f), scene.EnemyPrefab);
        scene.Play(Moment);
        Assert.Equal(0.5f, Assert.Single(Enemies).GetComponentInChildren<UnityEngine.UI.Image>().fillAmount);
        Assert.Single(Object.FindObjectsOfType<ParticleSystem>(), effect => effect.name == "Hit(Clone)");
        Assert.Equal(1, Logged("sound: slice at volume 0.6"));
        scene.Play(1.2f);
        Assert.Empty(Enemies);
        // An enemy with no bar is gone at 0 as well.
        scene.EnemySpawner.Spawn(new Vector2(0f, 2f), scene.EnemyPrefab);
        // Removes the enemy's bar reference so the test can check that death does not depend on
        // the bar.
        Scene.Set(Assert.Single(Enemies).GetComponent<EnemyHealth>(), "healthbar", null);
        scene.Play(3f);
        Assert.Empty(Enemies);
    }

    [Fact]
    public void ClashingSwordsAreBothGone()
    {
        Collect();
        // At 2.6 above, one enemy sword meets the player's only sword. Both swords go, so the
        // player is left with 0 and the enemy with 1, with two Clash effects and one clash sound.
        scene.EnemySpawner.Spawn(new Vector2(0f, 2.6f), scene.EnemyWithSwordsPrefab);
        scene.Play(Moment);
        Assert.Equal(0, Swords);
        Assert.Single(Object.FindObjectsOfType<Sword>());
        Assert.Equal(2, Object.FindObjectsOfType<ParticleSystem>().Count(effect => effect.name == "Clash(Clone)"));
        Assert.Equal(1, Logged("sound: clash at volume 0.8"));
    }

    [Fact]
    public void EnemyBodiesAndSwordsHurtThePlayer()
    {
        scene.EnemySpawner.Spawn(new Vector2(0.5f, 0f), scene.EnemyPrefab);
        scene.Play(Moment);
        // A body touch costs 25, so 100 becomes 75 and the bar shows 0.75.
        Assert.Equal(75f, Health.Health);
        Assert.Equal(0.75f, scene.HealthBar.fillAmount);
        // Its lower sword lies on the player and on the other enemy, which it leaves unhurt.
        scene.EnemySpawner.Spawn(new Vector2(0f, 1.2f), scene.EnemyWithSwordsPrefab);
        scene.Play(Moment);
        // The enemy sword costs 15, so 75 becomes 60, while the plain enemy's bar stays full.
        Assert.Equal(60f, Health.Health);
        Assert.All(Enemies, enemy => Assert.Equal(1f, enemy.GetComponentInChildren<UnityEngine.UI.Image>().fillAmount));
    }

    [Fact]
    public void AnySwordOfThePlayerBlocksAnEnemySword()
    {
        Collect();
        scene.EnemySpawner.Spawn(new Vector2(0f, -1.2f), scene.EnemyWithSwordsPrefab);
        scene.Play(Moment);
        // Both enemy swords survive and the player loses no health, so blocking destroys neither
        // side.
        Assert.Equal(2, Object.FindObjectsOfType<Sword>().Count(sword => sword.Parent != scene.Player.gameObject));
        Assert.Equal(100f, Health.Health);
    }

    [Fact]
    public void DeathStopsTheGameAndShowsTheScore()
    {
        scene.Play(2.1f);
        Die();
        Assert.False(scene.GameManager.IsGameActive());
        Assert.Equal("game=off pause=off lose=on", Screens);
        // 2.1 s plus the moment inside Die reads as a score of 2.
        Assert.Equal("Your score: 2", scene.ScoreText.text);
    }

    [Fact]
    public void PauseStopsPlayAndContinueSwapsBack()
    {
        Collect();
        scene.Play(1f);
        scene.Click(scene.GameManager.InvokeOnPausePressed);
        Assert.Equal("game=off pause=on lose=off", Screens);
        Vector3 blade = Blade(Object.FindFirstObjectByType<Sword>());
        // Six paused seconds would have passed the 5 s enemy timer, yet the timer, the position,
        // the enemy count and the sword's angle all stay frozen.
        scene.Hold(6f, KeyCode.D);
        Assert.Equal("1", scene.TimerText.text);
        Assert.Equal(0f, PlayerAt.x);
        Assert.Empty(Enemies);
        Assert.Equal(blade, Blade(Object.FindFirstObjectByType<Sword>()));
        scene.Click(scene.GameManager.InokeOnContinuePressed);
        Assert.True(scene.GameManager.IsGameActive());
        Assert.Equal("game=on pause=off lose=off", Screens);
    }

    [Fact]
    public void RestartClearsTheFieldAndPlaysOn()
    {
        // Waits past the 3 s bubble timer so that the restart also has a bubble to clear.
        scene.Play(3.1f);
        Die();
        scene.Click(scene.GameManager.RestartGame);
        Assert.Empty(Enemies);
        Assert.Empty(Object.FindObjectsOfType<NewSwordApplier>());
        Assert.Equal(100f, Health.Health);
        Assert.Equal(1f, scene.HealthBar.fillAmount);
        Assert.Equal("game=on pause=off lose=off", Screens);
        scene.Play(1.1f);
        Assert.Equal("1", scene.TimerText.text);
    }

    [Fact]
    public void TimerShowsWholeSecondsOfActivePlay()
    {
        // 1.6 s reads "2" here and 1.1 s reads "1" after a restart, so the time is rounded to the
        // nearest second rather than cut.
        scene.Play(1.6f);
        Assert.Equal("2", scene.TimerText.text);
    }

    [Fact]
    public void AnAdComesAfterMaxAddsDelayOfActivePlayOnly()
    {
        // A huge enemy timer keeps enemies away. 29 s plus 0.9 s of active play gives no ad, while
        // 30.1 s gives one, and the 2 paused seconds are not counted. The count then restarts: 0.1
        // + 29.8 gives no ad and 0.2 more gives the second.
        Scene.Set(scene.EnemySpawner, "maxTimer", 1000f);
        scene.Play(29f);
        scene.Click(scene.GameManager.InvokeOnPausePressed);
        scene.Play(2f);
        scene.Click(scene.GameManager.InokeOnContinuePressed);
        scene.Play(0.9f);
        Assert.Equal(0, Logged("ad: "));
        scene.Play(0.2f);
        Assert.Equal(1, Logged("ad: "));
        scene.Play(29.8f);
        Assert.Equal(1, Logged("ad: "));
        scene.Play(0.2f);
        Assert.Equal(2, Logged("ad: "));
    }

    [Fact]
    public void SpaceSlowsTimeUntilTheNextAd()
    {
        Scene.Set(scene.EnemySpawner, "maxTimer", 1000f);
        scene.Play(29.5f);
        // One frame holding Space sets the time scale to 0.3. The ad that follows within 2 s sets
        // it back to 1.
        scene.Hold(Scene.Frame, KeyCode.Space);
        Assert.Equal(0.3f, Time.timeScale);
        scene.Play(2f);
        Assert.Equal(1, Logged("ad: "));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SpawnPointsAtMinDisOrNearerAreRefused()
    {
        scene.Play(Moment);
        // With the player at the origin, a point exactly 4 away is refused and 4.01 is accepted.
        Assert.False(scene.EnemySpawner.CheckDistance(scene.Player.transform, 4f, new Vector2(0f, 4f)));
        Assert.True(scene.EnemySpawner.CheckDistance(scene.Player.transform, 4f, new Vector2(0f, 4.01f)));
        // No point inside the ±10 by ±6 area lies more than about 23.3 from the player, so a
        // minimum distance of 100 blocks every bubble.
        Scene.Set(scene.BonusSpawner, "minDis", 100f);
        scene.Play(3.1f);
        Assert.Empty(Object.FindObjectsOfType<NewSwordApplier>());
    }

    [Fact]
    public void PlainEnemiesRaiseTheSwordEnemyChanceAndASwordEnemySetsItBack()
    {
        // The first spawn has a chance of 0, so it is plain and raises the chance to 100. The
        // second is therefore a sword enemy, which resets the chance to 0, so the third is plain.
        // The counts read "011", and minDis 0 accepts any point.
        Scene.Set(scene.EnemySpawner, "increaseChance", 100);
        Scene.Set(scene.EnemySpawner, "defaultSpawnChance", 0);
        Scene.Set(scene.EnemySpawner, "minDis", 0f);
        scene.Play(Moment);
        string kinds = "";
        for (int i = 0; i < 3; i++)
        {
            scene.EnemySpawner.OnTimerReset();
            kinds += Object.FindObjectsOfType<EnemyWithSwords>().Length;
        }
        Assert.Equal("011", kinds);
        Assert.Equal(3, Enemies.Length);
    }
}
