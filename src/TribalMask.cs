/*
 * An equipment item that, on activation, enlarges the glow on power-up and blessed-stone pickups,
 * recolors the glow material, sets the blessed-stone spawn interval and adds time to the nature's
 * essence. The interval and the added time come from the levels entry indexed by level.
 * Deactivation sets the interval to int.MaxValue and restores the color.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;


public class TribalMask : EquipInGame {
    public Material glowMaterial;
    public Color newGlowColor;
    public Vector3 newSize;
    public LevelFeatures[] levels;
    Color originalGlowColor;

    public int Interval { get { return levels[level].interval; } }
    public float TimeIncreased { get { return levels[level].timeIncreased; } }

    NaturesEssence naturesEssence;

    /// <summary>
    /// The material's color is saved on Awake and restored on disable, so the recolor does not
    /// outlast this component.
    /// </summary>
    void Awake() { originalGlowColor = glowMaterial.color; }

    void OnDisable() { glowMaterial.color = originalGlowColor; }

    public override bool Active(int level) {
        if (!base.Active(level))
            return false;

        var pickups = new List<GameObject>() ;
        pickups.AddRange(Spawner.All(PlatformController.GetStuff(Environment.Stuff.PowerUp)));
        pickups.AddRange(Spawner.All(PlatformController.GetStuff(Environment.Stuff.BlessedStone)));

        ChangeGlowSize(pickups, newSize);
        // Re-read just before the recolor, so Desactive and OnDisable restore the color present at
        // activation.
        originalGlowColor = glowMaterial.color;
        glowMaterial.color = newGlowColor;

        PlatformController.SetStuffInterval(Environment.Stuff.BlessedStone, Interval);
        // Looked up once and then cached.
        if (!naturesEssence)
            naturesEssence = (NaturesEssence) AvatarChangesManager.Instance.naturesEssence;
        // Added again on each successful activation.
        naturesEssence.time += TimeIncreased;
        return true;
    }

    public override bool Desactive() { 
        if ( !base.Desactive()) 
            return false;

        PlatformController.SetStuffInterval(Environment.Stuff.BlessedStone, int.MaxValue);
        glowMaterial.color = originalGlowColor;
        return true;
    }

    /// <summary>
    /// Each pickup needs a child named Glow; FindChild returns null otherwise, and setting the
    /// scale then throws.
    /// </summary>
    static void ChangeGlowSize(List<GameObject> pickups, Vector3 size) {
        foreach (var pickup in pickups)
            pickup.transform.FindChild("Glow").localScale = size;
    }


    /// <summary>
    /// One entry per level: the blessed-stone interval and the seconds added to the essence time.
    /// </summary>
    [Serializable]
    public class LevelFeatures {
        public int interval;
        public float timeIncreased;
    }

}
