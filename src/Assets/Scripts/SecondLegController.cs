/*
 * Handles one player's hittable leg. A collision from the Legs layer costs one hp, plays a "hit"
 * sound named with the hp left and applies the next DamageEffect. While hp stays above zero it
 * triggers damage and reports HURTED; at zero it triggers death, runs the death effects, reports
 * DEATH and calls TurnManager.PlayerDead. DamageEffects are used in array order, one per hit,
 * until the array runs out.
 */
using UnityEngine;

public class SecondLegController : MonoBehaviour
{
    /// <summary>
    /// Per-hit visual settings; a zero bloodCount or a null sprite or prefab skips that part.
    /// </summary>
    [System.Serializable]
    public class DamageEffect
    {
        public float bloodRadius;
        public int bloodCount;
        public Sprite spriteToSwap;
        public Sprite flyingPieceSprite;
        public GameObject particlesPrefab;
        public float animatorSpeed = 1;
    }

    public DamageEffect[] damageEffects;
    public GameObject brokenFeetPrefab;

    /// <summary>
    /// Index of the next DamageEffect; it advances only when an effect is applied.
    /// </summary>
    private int lastDamageEffectIndex = 0;

    [HideInInspector]
    public PlayerBehaviour parentPlayer;

    private Animator animator;
    private SpriteRenderer calfRenderer;

    [HideInInspector]
    public int hp = 3;

    void Awake()
    {
        animator = GetComponent<Animator>();

        Transform calfTransform = transform.FindChild("calf");

        calfRenderer = calfTransform.GetComponent<SpriteRenderer>();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (LayerMask.LayerToName(col.gameObject.layer) == "Legs")
        {
            // Only the first contact point sets the effect position and direction.
            Damage(col.contacts[0]);
        }
    }

    public void Damage(ContactPoint2D contactPoint)
    {
        hp--;

        // Uses hp after the decrement, so from 3 the hits play "hit2", "hit1", then "hit0".
        AudioManager.Get().PlaySound("hit" + hp);

        if (hp > 0)
        {
            animator.SetTrigger("damage");
            DamageEffects(contactPoint.point, contactPoint.normal);
            HumansAnimatorsController.Get().Action(parentPlayer.side, HumansAnimatorsController.HumanActionType.HURTED);
        }
        // Exactly one of the two branches runs; the death branch also applies the last
        // DamageEffect.
        if (hp <= 0)
        {
            animator.SetTrigger("death");
            DamageEffects(contactPoint.point, contactPoint.normal);
            DeathEffects(contactPoint.point, contactPoint.normal);
            HumansAnimatorsController.Get().Action(parentPlayer.side, HumansAnimatorsController.HumanActionType.DEATH);
        }
    }

    void DamageEffects(Vector2 position, Vector2 normal)
    {
        CameraShakes.Get().Shake(new SimpleShake(0.7f, 0.4f));


        // Equivalent to index < Length; with two effects, hits one and two use entries 0 and 1 and
        // the third uses none.
        if (damageEffects != null && damageEffects.Length >= lastDamageEffectIndex + 1)
        {
            DamageEffect de = damageEffects[lastDamageEffectIndex];
            if (de.bloodCount > 0)
            {
                BloodPuddleGenerator.Get().Splash(position, de.bloodRadius, de.bloodCount);
            }
            if (de.spriteToSwap != null)
            {
                calfRenderer.sprite = de.spriteToSwap;
            }
            if (de.flyingPieceSprite != null)
            {
                Transform flyingPiece = (new GameObject("flyingPiece")).transform;
                flyingPiece.position = position;
                flyingPiece.rotation = calfRenderer.transform.rotation;
                SpriteRenderer flyingPieceRenderer = flyingPiece.gameObject.AddComponent<SpriteRenderer>();
                flyingPieceRenderer.sprite = de.flyingPieceSprite;
                flyingPieceRenderer.sortingOrder = 10;
                Rigidbody2D flyingPieceBody = flyingPiece.gameObject.AddComponent<Rigidbody2D>();
                // The piece is pushed along the contact normal with a force of 1000.
                flyingPieceBody.AddForce(normal*1000);
                flyingPiece.gameObject.AddComponent<DestroyIfNotVisible>();
            }
            if (de.particlesPrefab != null)
            {
                Transform particles = (Instantiate(de.particlesPrefab, calfRenderer.transform.position, new Quaternion()) as GameObject).transform;
                particles.parent = calfRenderer.transform;
                // Rotating 180 degrees about y mirrors the particles for the RIGHT side.
                if (parentPlayer.side == PlayerBehaviour.PlayerSide.RIGHT)
                {
                    particles.Rotate(Vector3.up, 180);
                }
            }
            

            // The speed stays in effect until a later DamageEffect changes it.
            animator.speed = de.animatorSpeed;

            lastDamageEffectIndex++;
        }

        

    }

    void DeathEffects(Vector2 position, Vector2 normal)
    {
        // This also stops the shake that DamageEffects started moments earlier in the death
        // branch.
        CameraShakes.Get().StopShakes();

        Transform feet = transform.FindChild("feet");
        feet.renderer.enabled = false;
        // The broken feet replace the hidden feet with the same position and scale.
        Transform brokenFeet = (Instantiate(brokenFeetPrefab) as GameObject).transform;

        brokenFeet.position = feet.position;
        brokenFeet.localScale = feet.localScale;


        TurnManager.Get().PlayerDead(parentPlayer);
    }
}
