/*
 * Each test drives the loaded level through GameTest.Run, which holds the given keys for
 * round(seconds × 60) frames and then runs one more frame with none. Afterwards it checks the
 * scene objects, the animators and the printed "play" lines. Most tests call StartMatch first, so
 * their timings count from the first turn. Run calls add up, so lengthening or shortening one
 * shifts every later assertion in the same test. Attacker and Defender are read from TurnManager
 * on each access, so tests copy them into locals before a turn swap can exchange them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = PlayerBehaviour.PlayerState;

// One short test a job, through the example's levels as the program joins the scripts.
public class JobTests : GameTest
{
    [Fact]
    public void MatchStartsWithMusicCurtainsThenOneAttackerAndTheKeys()
    {
        // Run(1.1f) is 66 frames plus a keyless one, after the constructor's single frame. That is
        // early enough that the left player must still be IDLE, so a longer wait here would break
        // that assertion.
        Run(1.1f);
        Assert.Contains("play gameplay", Printed);
        Animator sheet = GameObject.Find("Sheet").GetComponent<Animator>();
        Assert.True(sheet.enabled);
        Assert.Equal(GameFlow.Get().sheetSpeed, sheet.speed);
        Assert.NotEqual(new Vector3(), Camera.main.transform.localPosition);
        Assert.Equal(State.IDLE, TurnManager.Get().playerLeft.state);

        // 61 more frames bring the total to about 2.1 s. By then the test expects one attacker,
        // one defender and an enabled KeysManager.
        Run(1);
        Assert.Equal(State.ATTACKING, Attacker.state);
        Assert.Equal(State.DEFENDING, Defender.state);
        Assert.True(GameObject.Find("Keys").GetComponent<KeysManager>().enabled);
    }

    [Fact]
    public void LegRisesWhileTheKeyIsHeldFallsBackAndShoots()
    {
        StartMatch();
        PlayerBehaviour attacker = Attacker;
        Animator leg = attacker.mainLegController.GetComponent<Animator>();
        // Holding the raise key for 12 frames must lift the leg animator's height past 0.5. The
        // following 0.6 s without keys must be long enough for it to drop back to exactly 0.
        Run(0.2f, attacker.raiseButton);
        Assert.True(leg.GetFloat("height") > 0.5f);
        Run(0.6f);
        Assert.Equal(0, leg.GetFloat("height"));
        // With both legs at rest, the attacker's feet collider is expected off and the defender's
        // on.
        Assert.False(attacker.mainLegController.transform.FindChild("feet").collider2D.enabled);
        Assert.True(Defender.mainLegController.transform.FindChild("feet").collider2D.enabled);

        // Shoot holds the attacker's shoot button for 3 frames (0.05 × 60) and then releases it.
        Shoot();
        Assert.True(FootShotGenerator.Get().shooting);
    }

    [Fact]
    public void FootShotFliesAlongTheFootStretchesTheLegBouncesAndComesBack()
    {
        StartMatch();
        PlayerBehaviour defender = Defender;
        Shoot();
        // Single() fails if the shot spawner created no FootShot or more than one.
        FootShot shot = Object.FindObjectsOfType<FootShot>().Single();
        Run(0.3f);
        Vector2 velocity = shot.rigidbody2D.velocity;
        // The launch angle of 19.3° is checked as sin/cos against vy/|vx| to 3 decimals. Taking
        // |vx| makes the check hold for a shot fired either left or right.
        Assert.Equal(Mathf.Sin(19.3f * Mathf.Deg2Rad) / Mathf.Cos(19.3f * Mathf.Deg2Rad), velocity.y / Mathf.Abs(velocity.x), 3);
        Run(0.3f);
        // 0.3 s later the shot must be faster than before, and the only stretch part's "top" child
        // must sit within 0.001 of the shot.
        Assert.True(shot.rigidbody2D.velocity.magnitude > velocity.magnitude);
        StretchPartBehaviour part = Object.FindObjectsOfType<StretchPartBehaviour>().Single();
        Assert.True(Vector2.Distance(part.transform.FindChild("top").position, shot.transform.position) < 0.001f);

        Run(0.6f);
        // After 0.6 s more a second stretch part exists and the shot is already falling, with a
        // negative y velocity.
        Assert.Equal(2, Count<StretchPartBehaviour>());
        Assert.True(shot.rigidbody2D.velocity.y < 0);

        // 2.5 s more lets the shot come back. The defender is down to 2 hp, shooting is off, and
        // no shot or stretch part remains.
        Run(2.5f);
        Assert.Equal(2, defender.characterController.hp);
        Assert.False(FootShotGenerator.Get().shooting);
        Assert.Equal(0, Count<FootShot>() + Count<StretchPartBehaviour>());
    }

    [Fact]
    public void DamageTakesHpAndShowsTheNextEffect()
    {
        StartMatch();
        PlayerBehaviour defender = Defender;
        SecondLegController leg = defender.characterController;
        // The calf is fetched before the shot so that its sprite and children can be compared
        // after the hit.
        Transform calf = leg.transform.FindChild("calf");
        Shoot();
        // 1.4 s after the shot the hit has landed. The asserts then check every part of
        // damageEffects[0]: the swapped calf sprite, blood particles under the calf, and the leg
        // animator's speed. They also check the hit2 sound, puddles, camera offset, the human's
        // hurted flag and shout, and a flyingPiece object.
        Run(1.4f);
        Assert.Equal(2, leg.hp);
        Assert.Contains("play hit2", Printed);
        Assert.True(Count<BloodPuddle>() > 0);
        Assert.Same(leg.damageEffects[0].spriteToSwap, calf.GetComponent<SpriteRenderer>().sprite);
        Assert.NotNull(calf.GetComponentInChildren<BloodParticlesOrdering>());
        Assert.Equal(leg.damageEffects[0].animatorSpeed, leg.GetComponent<Animator>().speed);
        Assert.NotEqual(new Vector3(), Camera.main.transform.localPosition);
        Assert.True(HumanAnimator(defender.side).GetBool("hurted"));
        Assert.Contains("play " + defender.side.ToString().ToLower() + "Hurt1", Printed);
        Assert.NotNull(GameObject.Find("flyingPiece"));

        // The flyingPiece object is expected gone 1.5 s later.
        Run(1.5f);
        Assert.Null(GameObject.Find("flyingPiece"));
    }

    [Fact]
    public void DeathSlowsTimeZoomsOnTheCalfThenRestartsTheMatch()
    {
        StartMatch();
        PlayerBehaviour defender = Defender;
        // Setting hp to 1 makes the single hit fatal, so the death path runs instead of a damage
        // effect.
        defender.characterController.hp = 1;
        Shoot();
        Run(1.4f);
        Assert.Equal(0, defender.characterController.hp);
        Assert.Contains("play hit0", Printed);
        Assert.Equal(State.IDLE, TurnManager.Get().playerLeft.state);
        Assert.Equal(State.IDLE, TurnManager.Get().playerRight.state);
        Assert.False(defender.transform.FindChild("character/feet").renderer.enabled);
        // After the death both players are IDLE, the defender's feet are hidden, and time runs at
        // TurnManager.slowmoScale.
        Assert.Equal(TurnManager.Get().slowmoScale, Time.timeScale);

        // 1.2 s later the camera size equals zoomTo. Its container sits at 0.7 × the calf's
        // position, compared as Vector2, which drops z, within 0.01.
        Run(1.2f);
        Assert.Equal(TurnManager.Get().zoomTo, Camera.main.orthographicSize);
        Vector3 calf = defender.transform.FindChild("character/calf").position;
        Assert.True(Vector2.Distance(CameraContainerBehaviour.Get().transform.position, calf * 0.7f) < 0.01f);

        // After 1 s more a Checkmate clone exists and the time scale is back to 1.
        Run(1);
        Assert.NotNull(GameObject.Find("Checkmate(Clone)"));
        Assert.Equal(1, Time.timeScale);

        // The level switches to "restart" and then back to "gameplay", where the freshly loaded
        // players each have 3 hp.
        Run(4.2f);
        Assert.Equal("restart", Application.loadedLevelName);
        Run(1.2f);
        Assert.Equal("gameplay", Application.loadedLevelName);
        Assert.Equal(3, TurnManager.Get().playerLeft.characterController.hp);
        Assert.Equal(3, TurnManager.Get().playerRight.characterController.hp);
    }

    [Fact]
    public void TurnsSwapWhenTheShotHasComeBack()
    {
        StartMatch();
        PlayerBehaviour attacker = Attacker, defender = Defender;
        Shoot();
        // 3.2 s covers the shot going out and coming back. The roles then trade, and the human
        // "state" integer is 2 on the new attacker's side and 1 on the new defender's.
        Run(3.2f);
        Assert.Same(defender, Attacker);
        Assert.Same(attacker, Defender);
        Assert.Equal(2, HumanAnimator(defender.side).GetInteger("state"));
        Assert.Equal(1, HumanAnimator(attacker.side).GetInteger("state"));
    }

    [Fact]
    public void AttackingHumanAnimatesAndShouts()
    {
        StartMatch();
        PlayerBehaviour attacker = Attacker;
        Shoot();
        // Right after Shoot, the attacker's human has its attacked flag set, and a
        // "<side>Attacking" shout plays with the side name lower-cased.
        Assert.True(HumanAnimator(attacker.side).GetBool("attacked"));
        Assert.Contains("play " + attacker.side.ToString().ToLower() + "Attacking", Printed);
    }

    [Fact]
    public void SoundsPlayOnTableTouchesAndOnAnimationEvents()
    {
        StartMatch();
        PlayerBehaviour attacker = Attacker, defender = Defender;
        // Both raise keys are held for 0.3 s, then the attacker shoots with both feet up, then
        // only the defender's stays raised for 1.6 s. Exactly two kickTable sounds are expected,
        // counted as the number of split pieces minus one.
        Run(0.3f, attacker.raiseButton, defender.raiseButton);
        Run(0.05f, attacker.shootButton, attacker.raiseButton, defender.raiseButton);
        Run(1.6f, defender.raiseButton);
        Assert.Equal(2, Printed.Split("play kickTable").Length - 1);

        // PlaySound is also reached through SendMessage on the Sheet and on a human's animator
        // object, the route animation events take.
        GameObject.Find("Sheet").SendMessage("PlaySound", "hit1");
        HumanAnimator(attacker.side).SendMessage("PlaySound", "leftDie");
        Assert.Contains("play hit1", Printed);
        Assert.Contains("play leftDie", Printed);
    }

    [Fact]
    public void CameraCentersAndScalesOnTheTestScriptAndBoundsFollow()
    {
        // There is no StartMatch here, so the bounds are read right after the constructor's single
        // frame.
        CameraBounds bounds = CameraBounds.Get();
        // The first bounds are 2 × DEFAULT_SCALE high and 16/9 of that wide. That is an
        // orthographic view of half-height DEFAULT_SCALE at a 16:9 aspect.
        Assert.Equal(2 * CameraContainerBehaviour.DEFAULT_SCALE, bounds.first.height, 3);
        Assert.Equal(2 * CameraContainerBehaviour.DEFAULT_SCALE * 16 / 9, bounds.first.width, 3);
        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(2, 1, 0);
        // A testScript on an object at (2, 1, 0) must bring the camera container there at size 1.5
        // within 0.5 s, with current bounds 3 high. 1.5 s later the camera is back at the origin
        // at DEFAULT_SCALE.
        target.AddComponent<testScript>();

        Run(0.5f);
        Assert.Equal(new Vector3(2, 1, 0), CameraContainerBehaviour.Get().transform.position);
        Assert.Equal(1.5f, Camera.main.orthographicSize);
        Assert.Equal(3, bounds.current.height, 3);

        Run(1.5f);
        Assert.Equal(new Vector3(), CameraContainerBehaviour.Get().transform.position);
        Assert.Equal(CameraContainerBehaviour.DEFAULT_SCALE, Camera.main.orthographicSize);
    }

    [Fact]
    public void TableShakesWhenTheShotBouncesOnIt()
    {
        StartMatch();
        Shoot();
        // One second after the shot, its bounce has played kickTable and left TableTop rotated
        // away from 0.
        Run(1);
        Assert.Contains("play kickTable", Printed);
        Assert.NotEqual(0, GameObject.Find("TableTop").transform.localRotation.eulerAngles.z);
    }

    [Fact]
    public void BloodPuddlesLandOnTheFloorAndGrowToTheirSize()
    {
        StartMatch();
        Shoot();
        // Two runs give 1.4 s for the hit and 0.5 s for the puddles to finish growing. Each puddle
        // must be a child of Floor, sorted one above it, and scaled uniformly between 0.4 and 1.
        Run(1.4f);
        Run(0.5f);
        Transform floor = GameObject.Find("Floor").transform;
        BloodPuddle[] puddles = Object.FindObjectsOfType<BloodPuddle>();
        Assert.NotEmpty(puddles);
        foreach (BloodPuddle puddle in puddles)
        {
            Vector3 scale = puddle.transform.localScale;
            Assert.Same(floor, puddle.transform.parent);
            Assert.Equal(floor.renderer.sortingOrder + 1, puddle.renderer.sortingOrder);
            Assert.Equal(scale.x, scale.y);
            Assert.InRange(scale.x, 0.4f, 1f);
        }
    }

    [Fact]
    public void KeysLightWhileHeldAndShootKeysShowOnTheAttackersTurn()
    {
        StartMatch();
        KeysManager manager = GameObject.Find("Keys").GetComponent<KeysManager>();
        Dictionary<KeyCode, KeysManager.InputKey> keys = manager.keys.ToDictionary(k => k.keyCode);
        // The key is held for one frame by hand rather than through Run, whose closing keyless
        // frame would read it as released before the asserts.
        Input.held.Add(Attacker.raiseButton);
        Application.RunFrame();
        Input.held.Clear();
        // The held raise key shows fullColor and the other semiColor. Both raise keys are visible,
        // but only the attacker's shoot key is.
        Assert.Equal(manager.fullColor, keys[Attacker.raiseButton].renderer.color);
        Assert.Equal(manager.semiColor, keys[Defender.raiseButton].renderer.color);
        Assert.True(keys[Attacker.shootButton].renderer.enabled);
        Assert.False(keys[Defender.shootButton].renderer.enabled);
        Assert.True(keys[Defender.raiseButton].renderer.enabled);
    }

    [Fact]
    public void HealthDependedObjectShowsOnlyInsideItsHpRange()
    {
        StartMatch();
        PlayerBehaviour attacker = Attacker, defender = Defender;
        // The object is found by "Wounded" plus the side enum's name, so the test depends on that
        // naming in the level.
        Transform wounded = GameObject.Find("Wounded" + defender.side).transform;
        Assert.False(wounded.renderer.enabled);
        Shoot();
        // Once the hit leaves the defender at 2 hp, that side's Wounded object shows while the
        // attacker's stays hidden.
        Run(1.4f);
        Assert.True(wounded.renderer.enabled);
        Assert.True(wounded.GetComponent<HealthDependedGameObject>().enabled);
        Assert.False(GameObject.Find("Wounded" + attacker.side).transform.renderer.enabled);

        // Run(0) runs no timed frames but one keyless frame, enough for hp 0 to hide the object
        // again.
        defender.characterController.hp = 0;
        Run(0);
        Assert.False(wounded.renderer.enabled);
    }

    [Fact]
    public void SingletonsGiveOneInstanceAndGlobalScaleComposesTheParents()
    {
        Assert.Same(Singleton<List<int>>.Get(), Singleton<List<int>>.Get());
        Players players = Players.Get();
        Assert.Same(GameObject.Find("Players").GetComponent<Players>(), players);
        // Clear does not lose the instance, so Get still finds the same component. Only after its
        // object is destroyed and a frame has run does Get return a new one named "Players".
        Players.Clear();
        Assert.Same(players, Players.Get());
        Object.Destroy(players.gameObject);
        Run(0);
        Assert.NotSame(players, Players.Get());
        Assert.Equal("Players", Players.Get().gameObject.name);

        GameObject parent = new GameObject("parent"), child = new GameObject("child");
        parent.transform.localScale = new Vector3(2, 3, 1);
        child.transform.parent = parent.transform;
        child.transform.localScale = new Vector3(0.5f, 2, 1);
        // Global scale multiplies component-wise up the parents: (2, 3, 1) × (0.5, 2, 1) = (1, 6,
        // 1).
        Assert.Equal(new Vector3(1, 6, 1), child.transform.GetGlobalScale());
    }
}
