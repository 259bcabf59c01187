using System;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
    /// <summary>
    /// Read afresh on each use through Game.Penny, so it always refers to whichever Move object is
    /// current, including after a scene change.
    /// </summary>
    static Animator PennyAnimator => Game.Penny.GetComponent<Animator>();

    /// <summary>
    /// Signed shortest turn in degrees, in -180 to 180: from 350 to 10, -340 % 360 is -340, plus
    /// 540 is 200, % 360 is 200, minus 180 gives 20; from 10 to 350 it gives -20. The +540 keeps
    /// C#'s % from going negative for angles in 0 to 360.
    /// </summary>
    static float Turn(float from, float to) => ((to - from) % 360 + 540) % 360 - 180;

    [Fact]
    public void L1_LevelStart()
    {
        Host host = Game.Start();
        Game.Play(host, "click Play", "wait 1");
        Assert.Equal(new Vector3(0, 0, 0), Game.Penny.transform.position);
        Assert.Equal("Checkpoint1", Game.Penny.GetComponent<SpawnAtCheckpoint>().currentCheckpoint.name);
        Assert.True(PennyAnimator.GetBool("isLevelStarting"));
        Assert.Equal("0 / 3", Game.Text("TrashText"));
        Assert.Equal("0 / 3", Game.Text("BabiesText"));
        // Three seconds after Play she is still inside the 6 s input lock, so D must leave her at
        // x 0 even though the level-start flag has cleared by then.
        host.Do("hold D 2");
        Assert.False(PennyAnimator.GetBool("isLevelStarting"));
        Assert.Equal(0, Game.Penny.transform.position.x);
    }

    [Fact]
    public void L2_Walk()
    {
        Host host = Game.StartLevel();
        host.Do("hold D 1");
        // One second of D moves her 5 units, about 5 units per second; the 0.1 tolerance allows
        // roughly one frame's 5/60 of motion more or less.
        Assert.Equal(5f, Game.Penny.transform.position.x, 0.1f);
        Assert.True(Game.Penny.isFacingRight);
        Assert.True(Game.Playing("walkAudio"));
        host.Do("hold A 1");
        Assert.Equal(0f, Game.Penny.transform.position.x, 0.1f);
        Assert.False(Game.Penny.isFacingRight);

        // The joystick appears where the finger first touched, (100, 100), and a drag 50 px to the
        // right walks her right; after 1 s she is back near x 5 from x 0, with a wider 0.2
        // tolerance than the keyboard.
        Game.Play(host, "touch 100 100", "drag 150 100", "wait 1");
        Assert.Equal(new Vector3(100, 100, 0), Game.Find("P_VirtualJoystick").transform.position);
        Assert.Equal(5f, Game.Penny.transform.position.x, 0.2f);
        host.Do("release");
        Assert.False(Game.Shown("P_VirtualJoystick"));
    }

    [Fact]
    public void L3_Climb()
    {
        Host host = Game.StartLevel();
        // From x 0, 2 s of D reaches x 10, E teleports her to x 20 (as L5 checks), and 1.2 s more
        // brings her to about x 26, where the Use button shows the climb image.
        Game.Play(host, "hold D 2", "press E", "hold D 1.2");
        Assert.Equal("ClimbImage", Game.Get<Button>("Use").image.sprite.name);
        // Climbing runs at 2 units per second here: 1 s of W lifts her to y 2, and 0.5 s of S
        // brings her back to y 1.
        Game.Play(host, "press E", "hold W 1");
        Assert.True(Game.Penny.m_isClimbing);
        Assert.Equal(2f, Game.Penny.transform.position.y, 0.1f);
        host.Do("hold S 0.5");
        Assert.Equal(1f, Game.Penny.transform.position.y, 0.1f);
        // A long climb takes her above y 10, and by the end of it she is no longer climbing.
        host.Do("hold W 5");
        Assert.True(Game.Penny.transform.position.y > 10);
        Assert.False(Game.Penny.m_isClimbing);
    }

    [Fact]
    public void L4_Hide()
    {
        Host host = Game.StartLevel();
        // E at the start point, x 0, finds nothing to hide in.
        Game.Play(host, "press E", "wait 0.1");
        Assert.False(Game.Penny.GetComponent<Hide>().isHiding);

        // 1.6 s of D reaches x 8, where E hides her: her sprite and collider, the young she
        // carries and the Hiss button all go, and the camera widens from 5 to 8.
        Game.Play(host, "hold D 1.6", "press E", "wait 0.1");
        Assert.True(Game.Penny.GetComponent<Hide>().isHiding);
        Assert.False(Game.Penny.GetComponent<SpriteRenderer>().enabled);
        Assert.False(Game.Penny.GetComponent<Collider2D>().enabled);
        Assert.False(Game.Get<SpriteRenderer>("Baby1").enabled);
        Assert.False(Game.Shown("Hiss"));
        Assert.Equal(8, Object.FindObjectOfType<Camera>().orthographicSize);

        // An enemy on top of her does her no harm while she hides.
        Transform sleeper = Game.Find("Sleeper").transform;
        sleeper.position = Game.Penny.transform.position;
        host.Do("wait 0.1");
        Assert.False(Game.Penny.GetComponent<SpawnAtCheckpoint>().isDying);

        // Leaving the hide with the Sleeper still on her: the camera returns to 5, Hiss comes
        // back, and within 0.1 s the contact kills her.
        Game.Play(host, "press E", "wait 0.1");
        Assert.False(Game.Penny.GetComponent<Hide>().isHiding);
        Assert.Equal(5, Object.FindObjectOfType<Camera>().orthographicSize);
        Assert.True(Game.Shown("Hiss"));
        Assert.True(Game.Penny.GetComponent<SpawnAtCheckpoint>().isDying);
    }

    [Fact]
    public void L5_Teleport()
    {
        Host host = Game.StartLevel();
        Game.Play(host, "hold D 2", "press E");
        // At x 10, E sends her to exactly (20, 0, 0), and only the destination teleporter's splash
        // plays.
        Assert.Equal(new Vector3(20, 0, 0), Game.Penny.transform.position);
        Assert.True(Game.Get<Teleporter>("TeleporterB").waterSploosh.isPlaying);
        Assert.False(Game.Get<Teleporter>("TeleporterA").waterSploosh.isPlaying);
        Assert.True(Game.Playing("teleportAudio"));

        // In a level with no Teleport, E still climbs at the wall.
        host = Game.Start();
        // Engine.Frame ends by running any queued scene switch, so one frame after the click the
        // level and Penny exist and her Teleport can be removed before the 6 s lock ends.
        Game.Click("Play");
        Engine.Frame();
        Object.Destroy(Game.Penny.GetComponent<Teleport>());
        host.Do("wait 6");
        // Put straight at x 26, the climb spot used in L3, she climbs when E is pressed.
        Game.Penny.transform.position = new Vector3(26, 0, 0);
        Game.Play(host, "wait 0.1", "press E");
        Assert.True(Game.Penny.m_isClimbing);
    }

    [Fact]
    public void L6_Hiss()
    {
        Host host = Game.StartLevel();
        // Facing right, the Sleeper is behind her and the Guard out of range.
        host.Do("press Q");
        Assert.True(Game.Get<SpriteRenderer>("HissSprite").enabled);
        Assert.True(PennyAnimator.GetBool("isHissing"));
        Assert.Equal(Patrol.EnemyState.Static, Game.Get<Patrol>("Sleeper").state);
        Assert.Equal(Patrol.EnemyState.Patrolling, Game.Get<Patrol>("Guard").state);
        // The hiss sprite lasts less than 0.3 s.
        host.Do("wait 0.3");
        Assert.False(Game.Get<SpriteRenderer>("HissSprite").enabled);

        // Turning left (0.1 s of A, 0.5 units) puts the Sleeper in front of her; the on-screen
        // Hiss button then starts its chase and shows its exclamation, which is gone 1.1 s later.
        Game.Play(host, "hold A 0.1", "click Hiss");
        Assert.Equal(Patrol.EnemyState.Chasing, Game.Get<Patrol>("Sleeper").state);
        Assert.True(Game.Get<SpriteRenderer>("Exclamation").enabled);
        host.Do("wait 1.1");
        // Every ExclamationAnim's sprite is checked, not only the Sleeper's.
        Assert.DoesNotContain(Object.FindObjectsOfType<ExclamationAnim>(), e => e.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void L6_HissScaresTheGuardAndDoesNothingWhileDying()
    {
        Host host = Game.StartLevel();
        // From x 10 the Guard, which patrols x 12 to 16, is within range of the hiss.
        Game.Play(host, "hold D 2", "press Q");
        Patrol guard = Game.Get<Patrol>("Guard");
        Assert.Equal(Patrol.EnemyState.Fleeing, guard.state);

        // Teleporting to x 20 and walking left 0.4 s, to x 18, kills her, as L9 shows; a Q press
        // while dying shows no hiss.
        Game.Play(host, "press E", "hold A 0.4", "wait 0.1");
        Assert.True(Game.Penny.GetComponent<SpawnAtCheckpoint>().isDying);
        host.Do("press Q");
        Assert.False(Game.Get<SpriteRenderer>("HissSprite").enabled);
    }

    [Fact]
    public void L7_Enemies()
    {
        Host host = Game.StartLevel();
        Transform guard = Game.Find("Guard").transform;
        float min = 99, max = -99;
        // 480 frames are 8 s; the Guard's x is tracked to find the two ends of its patrol.
        for (int i = 0; i < 480; i++)
        {
            host.Run(Engine.frameSeconds);
            min = Math.Min(min, guard.position.x);
            max = Math.Max(max, guard.position.x);
        }
        // Ends at 12 and 16 make a 4-unit leg; with the chase at 2 units per second being twice
        // the patrol speed, a leg takes 4 s and 8 s covers one round trip.
        Assert.Equal(12f, min, 0.1f);
        Assert.Equal(16f, max, 0.1f);
        Patrol sleeper = Game.Get<Patrol>("Sleeper");
        Assert.Equal(Patrol.EnemyState.Static, sleeper.state);
        Assert.True(Game.Shown("ZZZ"));

        // A chase runs toward her at twice the speed and ends after 5 s.
        Game.Play(host, "hold A 0.1", "press Q", "hold D 2");
        Assert.Equal(Patrol.EnemyState.Chasing, sleeper.state);
        Assert.Equal(2f, sleeper.GetComponent<Rigidbody2D>().velocity.x);
        // Q came about 2 s before this wait, so 3.2 s more passes the 5 s chase limit and the
        // Sleeper goes back to Static.
        host.Do("wait 3.2");
        Assert.Equal(Patrol.EnemyState.Static, sleeper.state);

        // An enemy falling faster than its threshold is falling.
        guard.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
        host.Run(Engine.frameSeconds);
        Assert.True(guard.GetComponent<Animator>().GetBool("isFalling"));
    }

    [Fact]
    public void L7_ChaserSearchesWhileSheHidesAndFleeEnds()
    {
        Host host = Game.StartLevel();
        Patrol sleeper = Game.Get<Patrol>("Sleeper");
        // A then Q starts the Sleeper's chase from x -0.5; 1.7 s of D reaches x 8, the hiding spot
        // of L4, where hiding turns the chase into a search and leaving the hide resumes it.
        Game.Play(host, "hold A 0.1", "press Q", "hold D 1.7", "press E", "wait 0.1");
        Assert.Equal(Patrol.EnemyState.Searching, sleeper.state);
        Game.Play(host, "press E", "wait 0.1");
        Assert.Equal(Patrol.EnemyState.Chasing, sleeper.state);

        // From the right of the Guard, once it is in range, it flees left at twice the speed for 5 s.
        host = Game.StartLevel();
        Game.Play(host, "hold D 2", "press E", "hold A 0.1");
        Patrol guard = Game.Get<Patrol>("Guard");
        // Frames run one at a time until the Guard passes x 14.6, capped at 600 frames (10 s) so
        // the loop ends even if it never gets there.
        for (int i = 0; i < 600 && guard.transform.position.x < 14.6f; i++)
        {
            host.Run(Engine.frameSeconds);
        }
        host.Do("press Q");
        Assert.Equal(Patrol.EnemyState.Fleeing, guard.state);
        // Fleeing is -2 on x: leftward, at twice the patrol speed.
        Assert.Equal(-2f, guard.GetComponent<Rigidbody2D>().velocity.x);
        // Still fleeing at 4.9 s and patrolling at 5.1 s, so the flee lasts 5 s to within the 0.1
        // s steps.
        host.Do("wait 4.9");
        Assert.Equal(Patrol.EnemyState.Fleeing, guard.state);
        host.Do("wait 0.2");
        Assert.Equal(Patrol.EnemyState.Patrolling, guard.state);
    }

    [Fact]
    public void L8_DeathAndRespawn()
    {
        Host host = Game.StartLevel();
        // 0.7 s of A takes her to about x -3.5, into the Sleeper at x -4.
        host.Do("hold A 0.7");
        Assert.True(Game.Penny.GetComponent<SpawnAtCheckpoint>().isDying);
        Assert.True(PennyAnimator.GetBool("isDying"));
        // Dying lasts more than 0.5 s and less than 0.7 s; then she is back at the start, and the
        // Sleeper is back at x -4 and Static.
        host.Do("wait 0.5");
        Assert.True(Game.Penny.GetComponent<SpawnAtCheckpoint>().isDying);
        host.Do("wait 0.2");
        Assert.False(Game.Penny.GetComponent<SpawnAtCheckpoint>().isDying);
        Assert.Equal(new Vector3(0, 0, 0), Game.Penny.transform.position);
        Assert.Equal(-4f, Game.Find("Sleeper").transform.position.x, 0.05f);
        Assert.Equal(Patrol.EnemyState.Static, Game.Get<Patrol>("Sleeper").state);
    }

    [Fact]
    public void L9_Hazard()
    {
        Host host = Game.StartLevel();
        // The hissed Guard flees into the hazard and is gone until her next respawn.
        Game.Play(host, "hold D 2", "press Q", "wait 2.5");
        Assert.False(Game.Shown("Guard"));

        // From x 20, 0.4 s of A brings her to x 18, the hazard: she is dying, her collider is off
        // and the falling sound plays.
        Game.Play(host, "press E", "hold A 0.4");
        Assert.True(Game.Penny.GetComponent<SpawnAtCheckpoint>().isDying);
        Assert.False(Game.Penny.GetComponent<Collider2D>().enabled);
        Assert.True(Game.Playing("fallingAudio"));
        // 0.8 s later she has respawned at x 0 and the Guard is found again.
        host.Do("wait 0.8");
        Assert.Equal(new Vector3(0, 0, 0), Game.Penny.transform.position);
        Assert.True(Game.Shown("Guard"));
    }

    [Fact]
    public void L10_Checkpoints()
    {
        Host host = Game.StartLevel();
        // x 20 after the teleport plus 0.5 s of D is about 22.5, past Checkpoint2, which later
        // respawns her at (22, 0, 0).
        Game.Play(host, "hold D 2", "press E", "hold D 0.5");
        SpawnAtCheckpoint spawn = Game.Penny.GetComponent<SpawnAtCheckpoint>();
        Assert.Equal("Checkpoint2", spawn.currentCheckpoint.name);
        Assert.Equal("currentCheckpointSprite", Game.Get<SpriteRenderer>("Checkpoint2").sprite.name);
        Assert.Equal("notCurrentCheckpointSprite", Game.Get<SpriteRenderer>("Checkpoint1").sprite.name);
        Assert.True(Game.Playing("touchCheckpointAudio"));

        // The young picked up since Checkpoint2 come back on respawn; the earlier one stays.
        host.Do("hold D 1.6");
        Assert.Equal("2 / 3", Game.Text("BabiesText"));
        // Dropping the Sleeper onto her kills her; 1 s covers the death and the respawn.
        Game.Find("Sleeper").transform.position = Game.Penny.transform.position;
        host.Do("wait 1");
        Assert.Equal(new Vector3(22, 0, 0), Game.Penny.transform.position);
        Assert.Equal("1 / 3", Game.Text("BabiesText"));
        Assert.True(Game.Get<SpriteRenderer>("BabyPickup3").enabled);
        Assert.False(Game.Get<SpriteRenderer>("BabyPickup1").enabled);

        // An enemy that reaches a checkpoint does not make it hers.
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Enemy"), LayerMask.NameToLayer("Pickup"), false);
        Game.Find("Sleeper").transform.position = new Vector3(0, 0, 0);
        host.Do("wait 0.1");
        Assert.Equal("Checkpoint2", spawn.currentCheckpoint.name);
    }

    [Fact]
    public void L11_Trash()
    {
        Host host = Game.StartLevel();
        // 0.7 s of D, about x 3.5, passes Trash1, which is removed with the pickup sound.
        host.Do("hold D 0.7");
        Assert.False(Game.Shown("Trash1"));
        Assert.True(Game.Playing("pickupTrashAudio"));
        Assert.Equal("1 / 3", Game.Text("TrashText"));

        // Trash met by an enemy, which has no pickup sound, goes too.
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Enemy"), LayerMask.NameToLayer("Pickup"), false);
        // Put at x 24, the Sleeper meets Trash2 there.
        Game.Find("Sleeper").transform.position = new Vector3(24, 0, 0);
        host.Do("wait 0.1");
        Assert.False(Game.Shown("Trash2"));
    }

    [Fact]
    public void L12_Young()
    {
        Host host = Game.StartLevel();
        // Only the first young cries at the start, and a Stop made from outside is not undone over
        // the next 0.5 s.
        Assert.True(Game.Playing("BabyPickup1.cryingAudio"));
        Assert.False(Game.Playing("BabyPickup3.cryingAudio"));
        Game.Get<AudioSource>("BabyPickup1.cryingAudio").Stop();
        host.Do("wait 0.5");
        Assert.False(Game.Playing("BabyPickup1.cryingAudio"));
        // BabyPickup2 sits near (26, 5) with a small jitter: moved from that point by more than 0
        // but less than 0.02.
        Vector3 jitter = Game.Find("BabyPickup2").transform.position - new Vector3(26, 5, 0);
        Assert.True(jitter.magnitude > 0 && jitter.magnitude < 0.02f);

        // 1 s of D, to x 5, collects the first young: the count becomes 1 of 3, its pickup sprite
        // hides and the follower Baby1 shows, to be hidden again 3.1 s later.
        host.Do("hold D 1");
        Assert.Equal("1 / 3", Game.Text("BabiesText"));
        Assert.True(Game.Playing("pickupBabyAudio"));
        Assert.False(Game.Get<SpriteRenderer>("BabyPickup1").enabled);
        Assert.True(Game.Get<SpriteRenderer>("Baby1").enabled);
        Assert.False(Game.Get<SpriteRenderer>("Baby2").enabled);
        host.Do("wait 3.1");
        Assert.False(Game.Get<SpriteRenderer>("Baby1").enabled);
    }

    [Fact]
    public void L13_LevelComplete()
    {
        Host host = Game.Start();
        // The route of Game.FinishLevel without its last wait ends near x 34 with controls off and
        // the jump flag set.
        Game.Play(host, "click Play", "wait 6", "hold D 2", "press E", "hold D 2.8");
        Assert.False(Game.Penny.controlsEnabled);
        Assert.True(PennyAnimator.GetBool("isJumping"));
        host.Do("wait 2.5");
        // 2.5 s later the results show two of three trash, the second young's icon in white and
        // the third's not.
        Assert.Equal("LEVEL 1 COMPLETE!", Game.Text("Level Complete Text"));
        Assert.Equal("2/3", Game.Text("LC_TrashText"));
        Assert.Equal(Color.white, Game.Get<Image>("LC_Baby2").color);
        Assert.NotEqual(Color.white, Game.Get<Image>("LC_Baby3").color);
        Assert.True(Game.Shown("NextLevel"));
        Assert.False(Game.Shown("Credits") || Game.Shown("Pause") || Game.Shown("Use"));
        TotalProgressTracker progress = Object.FindObjectOfType<TotalProgressTracker>();
        // Progress is kept per level in arrays of three, index 0 for level 1.
        Assert.True(progress.hasCompletedLevel[0]);
        Assert.Equal(new[] { 2, 0, 0 }, progress.trashCollected);
        Assert.Equal(new[] { 3, 0, 0 }, progress.totalTrash);
        Assert.Equal(new[] { 2, 0, 0 }, progress.babiesCollected);
    }

    [Fact]
    public void L14_AfterALevel()
    {
        Host host = Game.Start();
        host.Do("click Play");
        // FinishLevel begins with its own 6 s wait, which covers the input lock after each level
        // load.
        Game.FinishLevel(host);
        // Restart reloads build index 1, level 1, with its trash back and the counter at zero.
        host.Do("click Restart");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Game.Shown("Trash1"));
        Assert.Equal("0 / 3", Game.Text("TrashText"));

        Game.FinishLevel(host);
        host.Do("click NextLevel");
        // NextLevel shows a hint first; the switch to index 2 comes after more than 1.4 s and by
        // 1.6 s.
        Assert.Equal("Opossum are great climbers!", Game.Text("Hint"));
        host.Do("wait 1.4");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        host.Do("wait 0.2");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        Game.FinishLevel(host);
        host.Do("click LevelSelect");
        // LevelSelect goes to the menu scene, index 0, with its level-select panel, and Level3 is
        // enabled once levels 1 and 2 are done.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Game.Shown("LevelSelectPanel"));
        Assert.True(Game.Get<Button>("Level3").enabled);

        Game.Play(host, "click Level1", "wait 0.1");
        Game.FinishLevel(host);
        host.Do("click MainMenu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Game.Shown("MainMenuPanel"));
        Assert.False(Game.Shown("LevelSelectPanel"));
    }

    [Fact]
    public void L15_GameComplete()
    {
        Host host = Game.Start();
        host.Do("click Play");
        Game.FinishLevel(host);
        // Levels 2 and 3 each follow a NextLevel click and 1.6 s, the delay measured in L14.
        for (int level = 2; level <= 3; level++)
        {
            Game.Play(host, "click NextLevel", "wait 1.6");
            Game.FinishLevel(host);
        }
        Assert.False(Game.Shown("LevelCompleteScreen"));
        // Two of three trash and two of three young in each of three levels give 6/9.
        Assert.Equal("6/9", Game.Text("GC_TrashText"));
        Assert.Equal("6/9", Game.Text("GC_BabyText"));
        // Young icons go three to a level, so bb1, bb2, bb4, bb5, bb7 and bb8 show; 6/9 is about
        // 0.667, above 0.66 but short of all, so trash33 and trash66 show and trash100 does not.
        string[] shown = { "bb1", "bb2", "bb4", "bb5", "bb7", "bb8", "trash33", "trash66" };
        string[] hidden = { "bb3", "bb6", "bb9", "trash100" };
        Assert.All(shown, icon => Assert.True(Game.Shown(icon)));
        Assert.All(hidden, icon => Assert.False(Game.Shown(icon)));
        Assert.True(Game.Playing("gameCompleteAudio"));
        Game.Get<AudioSource>("gameCompleteAudio").Stop();
        host.Do("wait 0.1");
        Assert.False(Game.Playing("gameCompleteAudio"));

        // Trash shares: above 0.33, above 0.66, and all of it.
        TotalProgressTracker progress = Object.FindObjectOfType<TotalProgressTracker>();
        progress.trashCollected = new[] { 1, 1, 1 };
        host.Do("wait 0.1");
        // 3 of 9 is 0.333, just above 0.33, which shows only the first trash icon.
        Assert.True(Game.Shown("trash33") && !Game.Shown("trash66"));
        progress.trashCollected = new[] { 3, 3, 3 };
        host.Do("wait 0.1");
        Assert.True(Game.Shown("trash66") && Game.Shown("trash100"));

        // Credits goes to the menu scene, where the end-game sound plays instead of the menu
        // music.
        host.Do("click Credits");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Game.Shown("CreditsPanel"));
        Assert.True(Game.Playing("End Game Sound"));
        Assert.False(Game.Playing("MainMenuMusic"));
    }

    [Fact]
    public void L16_Pause()
    {
        Host host = Game.StartLevel();
        host.Do("click Pause");
        Assert.True(Game.Shown("PauseMenu"));
        // While paused, a second of D and a second of waiting leave the Guard where it was and
        // Penny at x 0, and the crying stops.
        Vector3 guard = Game.Find("Guard").transform.position;
        Game.Play(host, "hold D 1", "wait 1");
        Assert.Equal(guard, Game.Find("Guard").transform.position);
        Assert.Equal(0, Game.Penny.transform.position.x);
        Assert.False(Game.Playing("BabyPickup1.cryingAudio"));
        // After Options, back and Resume, one second of D moves her 5 units again.
        Game.Play(host, "click Options", "click OptionsBack", "click Resume", "hold D 1");
        Assert.False(Game.Shown("PauseMenu"));
        Assert.Equal(5f, Game.Penny.transform.position.x, 0.1f);

        Game.Play(host, "click Pause", "click MainMenu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Game.Play(host, "click Play", "wait 6", "click Pause", "click Restart");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Game.Play(host, "click Play", "wait 6", "click Pause", "click Quit");
        // Quit from the pause menu is seen by the host.
        Assert.True(host.hasQuit);
    }

    [Fact]
    public void L17_AnimatorFlags()
    {
        Host host = Game.StartLevel();
        // She starts on Checkpoint1, so isAtCheckpoint is set; moving clears it and keeps timeIdle
        // at 0, and a second standing still brings timeIdle to about 1, within 0.05 s, three
        // frames.
        Assert.True(PennyAnimator.GetBool("isAtCheckpoint"));
        host.Do("hold D 0.5");
        Assert.True(PennyAnimator.GetBool("isMoving"));
        Assert.False(PennyAnimator.GetBool("isAtCheckpoint"));
        Assert.Equal(0, PennyAnimator.GetFloat("timeIdle"));
        host.Do("wait 1");
        Assert.False(PennyAnimator.GetBool("isMoving"));
        Assert.Equal(1f, PennyAnimator.GetFloat("timeIdle"), 0.05f);
        // -6 on y for one frame sets isFalling, as -5 does for the Guard in L7.
        Game.Penny.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -6);
        host.Run(Engine.frameSeconds);
        Assert.True(PennyAnimator.GetBool("isFalling"));
    }

    [Fact]
    public void L18_SecretArea()
    {
        Host host = Game.StartLevel();
        CinemachineVirtualCamera vcam = Object.FindObjectOfType<CinemachineVirtualCamera>();
        // At the L3 climb spot, 4 s of W reaches the secret area, where the climb speed is 5
        // instead of 2.
        Game.Play(host, "hold D 2", "press E", "hold D 1.2", "press E", "hold W 4");
        Assert.Equal(5f, Game.Penny.climbSpeed);
        host.Do("wait 0.5");
        // The lens grows toward 10: between 6 and 9 half a second in, and 10 after 2 s.
        Assert.InRange(vcam.m_Lens.OrthographicSize, 6f, 9f);
        host.Do("wait 1.5");
        Assert.Equal(10f, vcam.m_Lens.OrthographicSize);
        // Climbing down out of the area restores speed 2, and 2.1 s later the lens is back at 5.
        host.Do("hold S 1");
        Assert.Equal(2f, Game.Penny.climbSpeed);
        host.Do("wait 2.1");
        Assert.Equal(5f, vcam.m_Lens.OrthographicSize);
    }

    [Fact]
    public void L19_ThrowTrash()
    {
        Host host = Game.StartLevel();
        host.Do("press E");
        Rigidbody2D bullet = Object.FindObjectOfType<Trash>().GetComponent<Rigidbody2D>();
        // Thrown from (0, 0) facing right at (10, 10), it spawns at (1, 0.5) and has already moved
        // one frame, 10/60 on each axis, giving about (1.17, 0.67).
        Assert.Equal(new Vector3(10, 10, 0), (Vector3)bullet.velocity);
        Assert.Equal(new Vector3(1, 0.5f, 0) + new Vector3(1, 1, 0) * (10 / 60f), bullet.transform.position);
        Object.Destroy(bullet.gameObject);

        // Facing left, it flies left, and its first solid contact removes it.
        Game.Play(host, "hold A 0.1", "press E");
        bullet = Object.FindObjectOfType<Trash>().GetComponent<Rigidbody2D>();
        Assert.Equal(-10, bullet.velocity.x);
        // The Sleeper at (-2.5, 1.5) lies in the leftward throw's path; the hit removes the trash
        // but not the Sleeper.
        Game.Find("Sleeper").transform.position = new Vector3(-2.5f, 1.5f, 0);
        host.Do("wait 0.1");
        Assert.Null(Object.FindObjectOfType<Trash>());
        Assert.True(Game.Shown("Sleeper"));

        // It removes a Player-layer object that it hits.
        Game.Play(host, "press E");
        // Moving Penny onto the trash and running one frame removes her whole object, so no Move
        // is left.
        Game.Penny.transform.position = Object.FindObjectOfType<Trash>().transform.position;
        host.Run(Engine.frameSeconds);
        Assert.Null(Object.FindObjectOfType<Move>());
    }

    [Fact]
    public void L20_CatFight()
    {
        Host host = Game.Start();
        // At 2.5 s after Play the Cat and Officer are present; by 3.5 s both are gone and the
        // CatFight animation plays; by 5.5 s it is gone too.
        Game.Play(host, "click Play", "wait 2.5");
        Assert.True(Game.Shown("Cat") && Game.Shown("Officer"));
        host.Do("wait 1");
        Assert.False(Game.Shown("Cat") || Game.Shown("Officer"));
        Assert.True(Game.Get<Animation>("CatFight").isPlaying);
        host.Do("wait 2");
        Assert.False(Game.Shown("CatFight"));
    }

    [Fact]
    public void L21_Spin()
    {
        Host host = Game.Start();
        Game.Play(host, "click Play", "wait 0.3");
        Transform trash = Game.Find("Trash1").transform;
        // The z angle is measured as a signed turn from its start, so crossing 0/360 does not read
        // as a jump of nearly 360 degrees.
        float start = trash.eulerAngles.z;
        float low = 0, high = 0;
        for (int i = 0; i < 60; i++)
        {
            host.Run(Engine.frameSeconds);
            float turned = Turn(start, trash.eulerAngles.z);
            low = Math.Min(low, turned);
            high = Math.Max(high, turned);
        }
        // Over 60 frames, one second, it rocks through 2.5 degrees in all and ends where it began,
        // each within 0.2.
        Assert.Equal(2.5f, high - low, 0.2f);
        Assert.Equal(0f, Turn(start, trash.eulerAngles.z), 0.2f);
    }
}
