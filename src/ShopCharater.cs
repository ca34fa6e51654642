/*
 * Drives a shop preview character: ShowSkin swaps the mesh's shared material to the skin at the
 * given list index, and the play methods start the Idle or ChangeSkin state through
 * PlayIfNotInPlace, using hashes computed once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopCharater : MonoBehaviour
{
    [SerializeField] Animator animator;
    [SerializeField] SkinnedMeshRenderer meshRenderer;
    [SerializeField] List<Material> characterSkins;
    static readonly int _ChangeSkin = Animator.StringToHash("ChangeSkin");
    static readonly int _Idle = Animator.StringToHash("Idle");

    public void ShowSkin(int index)
    {
        meshRenderer.sharedMaterial = characterSkins[index];
    }

    public void PlayIdleAnimation()
    {
        animator.PlayIfNotInPlace(_Idle);
    }

    public void PlayChangeSkin()
    {
        animator.PlayIfNotInPlace(_ChangeSkin);
    }
}
