using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkinManager : MonoBehaviour
{
    Sprite[] pokerunners;
    public SpriteRenderer spriteWill;
    private Sprite[] Willsprites = new Sprite[4];
    private int skindef;
    private int frame;
    private float vel = 0.1f;
    private int i;

    private void Awake()
    {
        //The defoult skin is the one that is currently selected.
        skindef = PlayerPrefs.GetInt("SkinDefault");
        // Each skin owns four consecutive sprites in the sheet, so skin 2 starts at index 8; a
        // missing key reads as 0 and picks the first skin.
        frame = skindef * 4;

        pokerunners = Resources.LoadAll<Sprite>("pokerunners");

        Willsprites[0] = pokerunners[frame];
        Willsprites[1] = pokerunners[frame + 1];
        Willsprites[2] = pokerunners[frame + 2];
        Willsprites[3] = pokerunners[frame + 3];
        StartCoroutine("Animate", vel);
    }

    //Secuence of images to represent the animation.
    IEnumerator Animate(float vel)
    {
        spriteWill.sprite = Willsprites[i];
        // Wraps back to the first sprite after the fourth, so frames go 0,1,2,3,0.
        if (i < Willsprites.Length - 1)
            i++;
        else
            i = 0;

        Debug.Log(spriteWill.sprite.name);
        yield return new WaitForSeconds(vel);
        // The coroutine restarts itself instead of looping, so each frame lasts vel seconds and
        // the cycle repeats for as long as the object runs it.
        StartCoroutine("Animate", vel);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
