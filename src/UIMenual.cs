/*
 * Chooses the instruction image at start: the web sprite when running as a WebGL player, otherwise
 * the PC sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenual : MonoBehaviour
{
    public Sprite pc_sprites;
    public Sprite web_sprites;

    Image img;

    void Start()
    {
        img = GetComponent<Image>();

        if (Application.platform == RuntimePlatform.WebGLPlayer)
            img.sprite = web_sprites;
        else
            img.sprite = pc_sprites;
    }
}
