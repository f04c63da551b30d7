using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[RequireComponent (typeof(Platform))]
public class InitialPlatform : MonoBehaviour
{
    public Platform platform;

    /// This class exist to override some platform settings in the initial platform, e.g. it should not contain RandomEquip objects

    private void OnEnable()
    {
        // The wait inside Delete lets the children finish their own setup first.
        StartCoroutine(Delete());
    }

    IEnumerator Delete()
    {
        yield return new WaitForSeconds(1f);

        // RandomEquip objects are kept when random equip is enabled for the game.
        if (RandomEquip.UseRandomEquipInGame())
            yield break;

        List<RandomEquip> equips = GetComponentsInChildren<RandomEquip>().ToList();
        equips.ForEach(
            child =>
            {
                Spawner.Destroy(child.gameObject);
            });
    }
}
