/*
 * Plays a particle effect tinted by color. PlayEffect sets the material texture to redTex for Red
 * and blueTex for any other color, then starts each listed particle system.
 */
using UnityEngine;

public class FallFx : MonoBehaviour
{
    [SerializeField] private Material mat;

    [SerializeField] private Texture2D redTex;

    [SerializeField] private Texture2D blueTex;

    [SerializeField] private ParticleSystem[] fxs;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void PlayEffect(ItemColor color)
    {
        if (color == ItemColor.Red)
        {
            mat.mainTexture = redTex;
        }
        else
        {
            mat.mainTexture = blueTex;
        }

        if (fxs != null)
        {
            for (int i = 0; i < fxs.Length; i++)
            {
                // An inactive system is only activated and not given Play; an active one is given
                // Play again.
                if (fxs[i].gameObject.activeSelf == false)
                {
                    fxs[i].gameObject.SetActive(true);
                }
                else
                {
                    fxs[i].Play();
                }
            }
        }
    }
}
