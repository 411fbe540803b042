// Stands in for the animation clips, which are art, in two ways only: each main leg's "feet" follows its
// animator's "height" in y, and once a shot has come back while a side still attacks, that side's human gets
// the animation event ForceTurnSwap.
using UnityEngine;

public class AnimationClips : MonoBehaviour
{
    const float FEET_LIFT = 0.9f; // a fully raised foot stands at the height of a shot from a foot at rest
    bool shotFlying;

    void Update()
    {
        foreach (PlayerBehaviour player in FindObjectsOfType<PlayerBehaviour>())
        {
            float height = player.mainLegController.GetComponent<Animator>().GetFloat("height");
            player.mainLegController.transform.FindChild("feet").localPosition = new Vector3(0, height * FEET_LIFT, 0);
        }
        PlayerBehaviour attacker = TurnManager.Get().attacker;
        bool shooting = FootShotGenerator.Get().shooting;
        if (shotFlying && !shooting && attacker.state == PlayerBehaviour.PlayerState.ATTACKING)
        {
            foreach (ThisIsHuman human in FindObjectsOfType<ThisIsHuman>())
                if (human.side == attacker.side)
                    human.SendMessage("ForceTurnSwap");
        }
        shotFlying = shooting;
    }
}
