/*
 * Each frame it tints every configured key sprite fullColor while its key is held and semiColor
 * otherwise. Keys marked hideOnTurn are shown only while their side is the attacker.
 */
using System;
using UnityEngine;

public class KeysManager : MonoBehaviour
{
    [Serializable]
    public class InputKey
    {
        public KeyCode keyCode;
        public SpriteRenderer renderer;
        public bool hideOnTurn;
        public PlayerBehaviour.PlayerSide whichOne;
    }

    public InputKey[] keys;
    public Color fullColor;
    public Color semiColor;

    void Update()
    {
        foreach (InputKey key in keys)
        {
            Color theColor = Input.GetKey(key.keyCode) ? fullColor : semiColor;
            key.renderer.color = theColor;
            if (key.hideOnTurn)
            {
                // attacker returns playerRight when nobody attacks, so hideOnTurn keys of the
                // right side stay shown while both are idle.
                key.renderer.enabled = TurnManager.Get().attacker.side == key.whichOne;
            }
            else
            {
                key.renderer.enabled = true;
            }
        }
    }
}
