/*
 * These tests use the same GameTest helpers to reach branches the normal flow rarely shows. Some
 * call component methods directly (Shake, Action, PlaySound, Splash) instead of going through
 * keys. Results are read from components, animators and the printed text.
 */
using UnityEngine;
using Xunit;
using Action = HumansAnimatorsController.HumanActionType;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : GameTest
{
    [Fact]
    public void NoShotWhileOneFliesNorDuringTheBlockadeAfterATurnChange()
    {
        StartMatch();
        PlayerBehaviour first = Attacker;
        Shoot();
        // Holding the shoot key for 0.5 s while the first shot flies must not spawn a second
        // FootShot.
        Run(0.5f, first.shootButton);
        Assert.Equal(1, Count<FootShot>());

        // This steps single frames, capped at 300 (5 s), until the attacker changes, so the exact
        // swap time need not be known.
        for (int frame = 0; frame < 300 && Attacker == first; frame++)
            Application.RunFrame();
        PlayerBehaviour second = Attacker;
        Assert.NotSame(first, second);
        // 0.1 s after the swap, shooting is still refused by the blockade. Holding the key for 0.2
        // s more then fires.
        Run(0.1f, second.shootButton);
        Assert.False(FootShotGenerator.Get().shooting);
        Run(0.2f, second.shootButton);
        Assert.True(FootShotGenerator.Get().shooting);
    }

    [Fact]
    public void RaisedDefendingFootBlocksTheShotWithHit2()
    {
        StartMatch();
        PlayerBehaviour defender = Defender;
        Shoot();
        // The defender keeps the raise key held through the flight. hit2 plays, but hp stays 3,
        // only one stretch part exists, and the shot is back within a second.
        Run(1.5f, defender.raiseButton);
        Assert.Contains("play hit2", Printed);
        Assert.Equal(3, defender.characterController.hp);
        Assert.Equal(1, Count<StretchPartBehaviour>());
        Run(1);
        Assert.False(FootShotGenerator.Get().shooting);
    }

    [Fact]
    public void ShakesEndWithTheirDurationAndRemoveTheirTypeOrAll()
    {
        ShakeControl table = GameObject.Find("TableTop").GetComponent<ShakeControl>();
        Vector3 rest = table.transform.localPosition;
        table.Shake(new DirectionShake(new Vector2(1, 0), 0.5f, 0.5f));
        Run(0.5f);
        // After the 0.5 s x shake, localPosition.x is expected more than 0.9 from rest.
        Assert.True(table.transform.localPosition.x - rest.x > 0.9f);

        // With the second argument true, the earlier x shake stops: x returns to rest while y
        // moves.
        table.Shake(new DirectionShake(new Vector2(0, 1), 0.5f, 0.5f), true);
        Run(0.25f);
        Assert.Equal(rest.x, table.transform.localPosition.x);
        Assert.True(table.transform.localPosition.y > rest.y);

        // With the third argument true, the still-running y shake stops too, leaving the position
        // at rest while the new rotation shake turns z.
        table.Shake(new RotationShake(10, 0.5f, false), false, true);
        Run(0.1f);
        Assert.Equal(rest, table.transform.localPosition);
        Assert.NotEqual(0, table.transform.localRotation.eulerAngles.z);
        // 0.5 s later the rotation shake has ended and z is back to 0.
        Run(0.5f);
        Assert.Equal(0, table.transform.localRotation.eulerAngles.z);
    }

    [Fact]
    public void HumansIgnoreActionsAfterADeathAndWarnWithoutAnAnimator()
    {
        StartMatch();
        PlayerBehaviour attacker = Attacker, defender = Defender;
        defender.characterController.hp = 1;
        Shoot();
        Run(1.4f);
        // A fatal hit sets the defender's human state to 3 and the attacker's to 4. A later AIM on
        // the attacker leaves 4 unchanged.
        Assert.Equal(3, HumanAnimator(defender.side).GetInteger("state"));
        Assert.Equal(4, HumanAnimator(attacker.side).GetInteger("state"));
        Assert.Contains("play " + defender.side.ToString().ToLower() + "Die", Printed);
        HumansAnimatorsController.Get().Action(attacker.side, Action.AIM);
        Assert.Equal(4, HumanAnimator(attacker.side).GetInteger("state"));

        // Clear drops the stored animators, so the next Action prints the warning with the side.
        HumansAnimatorsController.Clear();
        HumansAnimatorsController.Get().Action(attacker.side, Action.AIM);
        Assert.Contains("animator not set yet! " + attacker.side, Printed);
    }

    [Fact]
    public void AudioManagerMissesUnknownClipsLowersDuplicatesAndFollowsThePitch()
    {
        AudioManager audio = AudioManager.Get();
        // An unknown clip name returns null and prints the miss message.
        Assert.Null(audio.PlaySound("nothing"));
        Assert.Contains("Audio: nothing wasnt found.", Printed);

        // With volumeDownIfDuplicated, a second hit1 while the first still plays gets volume 0.75.
        // Setting globalPitch changes both the playing sound and new ones.
        AudioManager.SoundConfig config = new AudioManager.SoundConfig { volumeDownIfDuplicated = true };
        AudioManager.Sound first = audio.PlaySound("hit1", config);
        Assert.Equal(1, first.source.volume);
        Assert.Equal(0.75f, audio.PlaySound("hit1", config).source.volume);
        audio.globalPitch = 0.5f;
        Assert.Equal(0.5f, first.source.pitch);
        Assert.Equal(0.5f, audio.PlaySound("hit0").source.pitch);

        // Two seconds later the first sound's source is expected destroyed.
        Run(2);
        Assert.True(first.source == null);
    }

    [Fact]
    public void BloodLandsOnlyOnTheLeaveBloodOnLayers()
    {
        // Five drops are splashed at each of two points. None land from y 0.25 and all five land
        // from y −2.25.
        BloodPuddleGenerator.Get().Splash(new Vector2(0, 0.25f), 0.1f, 5);
        Assert.Equal(0, Count<BloodPuddle>());
        BloodPuddleGenerator.Get().Splash(new Vector2(0, -2.25f), 0.1f, 5);
        Assert.Equal(5, Count<BloodPuddle>());
    }
}
