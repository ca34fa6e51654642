/*
 * Applies the equipped skin material to the character mesh and sets the animator's speed and
 * animation number for a stage player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField] private Animator animator;
    [SerializeField] private SkinnedMeshRenderer meshRenderer;
    [SerializeField] private float maxX = 3;

    [SerializeField] private List<Material> characterSkins;

    private void Start()
    {
        // The handler is added here and removed in OnDestroy.
        GameManager.Instance.OnChangePlayerSkin += OnChangePlayerSkin;
        int index = GameManager.Instance.PlayerEquipSkinIndex;
        // Only the startup index is range-checked; indices from the skin change event go straight
        // into the list, so they must be valid material indexes.
        if (index >= 0 && index < characterSkins.Count)
        {
            OnChangePlayerSkin(index);
        }
    }

    private void OnDestroy()
    {
        GameManager.Instance.OnChangePlayerSkin -= OnChangePlayerSkin;
    }

    private void OnChangePlayerSkin(int index)
    {
        meshRenderer.sharedMaterial = characterSkins[index];
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
    }
    
    public void SetFloatAnimator(int progress, float currentScale)
    {
        animator.speed = currentScale;
    }

    public void Init(int animNumber)
    {
        // Puts the player at y 0 while keeping its x and z.
        transform.position = new Vector3(transform.position.x,0,transform.position.z);
        animator.SetInteger("AnimNumber", animNumber);
    }

    public void MovePlayer(float currentScale)
    {
        animator.speed = currentScale;
    }
}
