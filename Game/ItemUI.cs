/*
 * Serializable item UI settings plus two helpers that spawn through the particle pool of the given
 * SpawnPools. ShowIcon is a coroutine and must be run with StartCoroutine; it spawns the icon for
 * the item state, waits half a second and then despawns it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ItemUI
{
    public Transform[] itemIcons;
    public Vector3 itemIconPos = new Vector3(0f, -50f, 0f);
    public GameObject gogoBombBtn;
    public GameObject wildGogoBtn;
    public UIGrid itemBtnGrid;
    public GameObject shieldBtn;
    public GameObject feverPlusBtn;
    public UILabel shieldBtnLabel;
    public int moreFever = 2;
    public int useShieldMax = 3;
    public int moreSkill = 1;
    public float timePlus = 3f;

    public GameObject paintBubbleBtn;

    public Transform shieldItemEffect;
    public Vector3 shieldItemEffectOffset = new Vector3(0f, 2f, 2f);
    public Vector3 shieldItemEffectEular = new Vector3(0f, 0f, 0f);

    public IEnumerator ShowIcon(SpawnPools pools,ITEM_STATE itemState)
    {
        // Casting itemState to int indexes itemIcons, so the array order must match the enum.
        Transform spawnIcon = pools.spawnPoolParticle.Spawn(itemIcons[(int)itemState], itemIconPos, Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        pools.spawnPoolParticle.Despawn(spawnIcon);
    }

    public void SpawnShieldItemEffect(Transform parentTrans, SpawnPools pools)
    {
        Transform spawnTrans = pools.spawnPoolParticle.Spawn(shieldItemEffect, parentTrans.position+shieldItemEffectOffset, Quaternion.Euler(shieldItemEffectEular));
        spawnTrans.parent = parentTrans;
    }
}
