/*
 * Toggles this object's material between two textures each time SwitchTexture is called.
 */
using System;
using UnityEngine;

[Serializable]
public class textur_switch_script : MonoBehaviour
{
    public Texture main_textur;
    public Texture sub_textur;

    public virtual void SwitchTexture()
    {
        // Any other current texture, even none, switches back to main_textur.
        if (gameObject.renderer.material.mainTexture == main_textur)
        {
            gameObject.renderer.material.mainTexture = sub_textur;
        }
        else
        {
            gameObject.renderer.material.mainTexture = main_textur;
        }
    }
}
